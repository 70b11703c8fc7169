/*
 * Ends each level and routes clicks on the flag objects. Floor sets the static nextlevel, fase and
 * bolas when all cans are down. In level mode, Update then starts Menu, which removes the ball,
 * spawns the between-levels menu, shows star objects and stores the best star count per scene
 * name. In survival mode, it loads scene fase straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fases : MonoBehaviour {
	
	public GUISkin Stats;
	public static int fase;
	public static bool nextlevel;
	public GameObject menuentrefases;
	int level;
	public GameObject estrelas;
	
	public GUIText Level;
	
	public static int bolas = 0;
	
	/// <summary>
	/// Maps balls used (static bolas) and the scene index to 0–3 stars; muitas and indo group
	/// levels that rate the same count lower or higher. Example: 3 balls gives 3 stars in level 3
	/// (indo), 1 in level 9 (muitas) and 2 elsewhere.
	/// </summary>
	int starpoint()
	{
		
		int x = 0;
		
		int level = Application.loadedLevel;
		
		List<int> muitas = new List<int>();
		
		muitas.Add(1);
		muitas.Add(9);
		muitas.Add(14);
		muitas.Add(15);
		muitas.Add(17);
		muitas.Add(18);
		muitas.Add(20);
		muitas.Add(24);
		muitas.Add(29);
		muitas.Add(30);
		muitas.Add(31);
		muitas.Add(38);
		
		List<int> indo = new List<int>();
		
		indo.Add(3);
		indo.Add(5);
		indo.Add(7);
		indo.Add(11);
		indo.Add(13);
		indo.Add(16);
		indo.Add(19);
		indo.Add(35);
		indo.Add(40);
		indo.Add(41);
		indo.Add(42);
		indo.Add(44);
		indo.Add(21);
		indo.Add(32);
		indo.Add(45);
		indo.Add(37);
		indo.Add(23);
		indo.Add(25);
		
		switch (bolas)
		{
		case 1:
			x = 3;
			break;
		
		case 2:
			if(muitas.Contains(level))
			x = 2;
			else
			x = 3;
			break;
		
		case 3:
			if(indo.Contains(level))
			x = 3;
			else if(muitas.Contains(level))
			x = 1;
			else
			x = 2;
			
			break;
		
		case 4:
			if(level == 21 || level == 23 || level == 25 || level == 42 || level == 44 || level == 32 || level == 45 || level == 37)
			x = 3;
			else if(indo.Contains(level))
			x = 2;
			else 
			x = 1;
			break;
		
		case 5:
			if(level == 21 || level == 23 || level == 25 || level == 32 || level == 45 || level == 37)
			x = 3;
			else if(level == 42 || level == 44)
			x = 2;
			else
			x = 1;
			break;

		case 6:
			if(level == 25 || level == 45 || level == 37 || level == 23)
			x = 3;
			else if(level == 21 || level == 32)
			x = 2;
			else
			x=1;
			break;
		
		case 7:
			if(level == 25)
			x = 3;
			else if(level == 45 || level == 37 || level == 23)
			x = 2;
			else
			x = 1;
			break;
		
		case 8:
			if(level == 25)
			x = 2;
			else
			x= 1;
			break;
		
		// Ten balls, the full allowance Floor grants, gives no stars; any count without a case,
		// such as 0 or 9, falls to default and gives 1.
		case 10:
			x = 0;
			break;
			
		default:
			x = 1;
			break;
		}
		
		
		return x;
	}
	
	
	IEnumerator Menu(){
			Bola.bolakill = true;
			Destroy(GameObject.Find("Bola_Tennis(Clone)"));
			
			Instantiate(menuentrefases);
			
			
			// A result of 0 matches no case, so no star objects are spawned.
			switch (starpoint())
			{		
				case 1:
					GameObject estre = (GameObject) Instantiate(estrelas, new Vector3(-0.6833f, 4.58f, -21.474f), Quaternion.identity);
					estre.transform.localScale = estre.transform.localScale + new Vector3(1.28f, 1.28f, 11.28f);
					break;
				
				case 2:
					List<GameObject> estre1 = new List<GameObject>();
					
					estre1.Add((GameObject) Instantiate(estrelas, new Vector3(-0.6833f, 4.58f, -21.474f), Quaternion.identity));
					estre1.Add((GameObject) Instantiate(estrelas, new Vector3(-0.02668f, 4.58f, -21.474f), Quaternion.identity));
					
					foreach(GameObject estres in estre1){
						estres.transform.localScale = estres.transform.localScale + new Vector3(1.28f, 1.28f, 11.28f);
					}
					break;
				
				case 3:
					List<GameObject> estre2 = new List<GameObject>();
					
					estre2.Add((GameObject) Instantiate(estrelas, new Vector3(-0.6833f, 4.58f, -21.474f), Quaternion.identity));
					estre2.Add((GameObject) Instantiate(estrelas, new Vector3(-0.02668f, 4.58f, -21.474f), Quaternion.identity));
					estre2.Add((GameObject) Instantiate(estrelas, new Vector3(0.67719f, 4.58f, -21.474f), Quaternion.identity));
					
					foreach(GameObject estres in estre2){
						estres.transform.localScale = estres.transform.localScale + new Vector3(1.28f, 1.28f, 11.28f);
					}
					
					break;
			}		
		
			string name = Application.loadedLevelName;
			
			// PlayerPrefs.GetInt returns 0 for a scene never saved, so the first result above 0 is
			// stored and later runs can only raise it.
			if(PlayerPrefs.GetInt(name) < starpoint())
			{
				PlayerPrefs.SetInt(name, starpoint());
				PlayerPrefs.Save();
			}
		
		yield return null;
	}
	
	
	void Update(){
		level = Application.loadedLevel;
		// The loading check keeps the menu from starting during a scene load, and clearing
		// nextlevel makes it run once per finish.
		if(nextlevel && GameV.mode == "level" && !Application.isLoadingLevel) {		
			Level.text = "Level: " + level;
			StartCoroutine("Menu");
			
			nextlevel = false;
			
		}
		
		if(nextlevel && GameV.mode == "survival")
		{
			nextlevel = false;
			Application.LoadLevel(fase);
		}
		
				
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		
		if( Input.GetButtonDown("Fire1"))
		
		if( Physics.Raycast(ray, out hit, Mathf.Infinity))
		{
			
			if(hit.collider.name == "BandeirinhaMenu")
				Application.LoadLevel(0);
		
			if(hit.collider.name == "BandeirinhaRestart")
			Application.LoadLevel(Application.loadedLevel);
			
			if(hit.collider.name == "BandeirinhaNext"){
				// Next advances only while a scene two indices above the current one exists: with
				// 10 scenes, scene 7 loads 8, but scene 8 returns to scene 0.
				if(Application.levelCount > Application.loadedLevel + 2)
					Application.LoadLevel(Application.loadedLevel + 1);
				else
					Application.LoadLevel(0);
			}
			
			
			
			
		}
			
		
			
	}
}
