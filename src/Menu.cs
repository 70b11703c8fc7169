/*
 * Shows the end-of-run screen when GameV.menukey is raised and handles the flag buttons. Menus
 * spawns the menu object and, in survival mode, clones the Level text into points and record
 * lines, then saves the audio flags.
 */
using UnityEngine;
using System.Collections;


public class Menu : MonoBehaviour {
	
	
	public GUISkin Stats;
	
	public GUIText Level;
	
	int level;
	public GameObject menuentrefases;
	
	public string publisherId = "YOUR_PUBLISHER_ID";	
	
	public float refreshRate = 60f;
	
	public string testDevice = "YOUR_TEST_DEVICE_ID";
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	/// <summary>
	/// Keeps the larger of the stored record and the current points for the difficulty, saves it
	/// and returns it: a record of 40 and 55 points gives 55. Any difficulty other than "easy" uses
	/// the hard record.
	/// </summary>
	float UpdateRecord()
	{
		
		if(GameV.dificulty == "easy"){
		if(GameV.recordeasy < GameV.pontos)
			GameV.recordeasy = GameV.pontos; 
		PlayerPrefs.SetFloat("recordeasy", GameV.recordeasy);
		return GameV.recordeasy;
		}
		
		else{
			if(GameV.recordhard < GameV.pontos)
			GameV.recordhard = GameV.pontos; 
			PlayerPrefs.SetFloat("recordhard", GameV.recordhard);
			return GameV.recordhard;
		}
		
	}
	
	
	
		
	IEnumerator Menus(){
		
			Instantiate(menuentrefases);
			
			if(GameV.mode == "survival")
			{
				Level.fontSize = 70;
				
				Level.transform.position = new Vector3(0.61f, -5.31f, Level.transform.position.z); 
				
				GUIText pontos = (GUIText) Instantiate(Level);
				
				pontos.text = "Points: " + GameV.pontos;
				
				pontos.transform.position = new Vector3(0.52f, 0.71f, pontos.transform.position.z);
				
				GUIText Record = (GUIText) Instantiate(Level);
				
				Record.transform.position = new Vector3(0.52f, 0.61f, Record.transform.position.z);
				
				Record.text = "Record: " + UpdateRecord();
				
			}
			PlayerPrefs.SetString("music", System.Convert.ToString(GameV.music));
			PlayerPrefs.SetString("sound", System.Convert.ToString(GameV.sound));
			
		yield return null;
	}
	
	void Update(){
		
		level = Application.loadedLevel;
		
		if(GameV.menukey){		
			Level.text = "Level: " + level;	
			StartCoroutine("Menus");
			// Clearing the flag here keeps the coroutine from starting again next frame.
			GameV.menukey = false;
		
		}
		
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		
		if( Input.GetButtonDown("Fire1"))
		
		if( Physics.Raycast(ray, out hit, Mathf.Infinity) )
		{
			
			if(hit.collider.name == "BandeirinhaMenu"){
				GameV.pontos = 0;
				Application.LoadLevel(0);}
		
			if(hit.collider.name == "BandeirinhaRestart")
			{
				// Restart sends survival back to scene 1 and level mode to the current scene,
				// clearing points either way.
				if(GameV.mode == "survival"){
				GameV.pontos = 0;
				Application.LoadLevel(1);
				}
				else {GameV.pontos = 0;
				Application.LoadLevel(Application.loadedLevel);}
			}
		}
		
	}
}
