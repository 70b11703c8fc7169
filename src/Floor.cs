/*
 * Runs a level's ball supply and can count. Awake counts Lata-tagged objects into GameV.lata and
 * resets throws, and Start grants 10 balls and spawns the first. A ball hitting this floor is
 * destroyed and replaced until the allowance is used; after that, GameOver waits for cans to
 * settle before raising GameV.menukey. A can landing here is retagged and scored.
 */
using UnityEngine;
using System.Collections;

public class Floor : MonoBehaviour {

	public GameObject bolas;
	
	public static int fase = 1;
	
	GameObject[] latas;
	
	int count;
	
	bool pont = true;
	
	void Awake()
	{
		fase = Application.loadedLevel;
		
		GameV.bolasjogadas = 0;
	
		GameV.menukey = false;
		
		 latas = GameObject.FindGameObjectsWithTag("Lata");
	
		GameV.lata = latas.Length;
		
	}

	// Use this for initialization
	void Start () 
	{
		GameV.totalbolas = 10;
		
		Instantiate(bolas, GameV.posbolainicial, Quaternion.identity);
		
		GameV.loadkey = false;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(GameV.lata == 0 && pont)
		{
		
			// Adds 10 points per unused ball, so 4 throws out of 10 adds 60; clearing pont makes
			// the bonus apply once.
			GameV.pontos = GameV.pontos + (GameV.totalbolas - GameV.bolasjogadas)*10;
			
			
			if(Application.levelCount > fase+2) 
			{
				
				if(!Fases.nextlevel && !Application.isLoadingLevel) {
					fase = fase + 1;
					Fases.nextlevel = true;
					Fases.bolas = GameV.bolasjogadas;
					Fases.fase = fase;
				}
				
				 pont = false;
			}
			else 
			{
				pont = false;
				GameV.menukey = true;
			
			}
			 
			
		}
		
	}
	
	void OnCollisionEnter (Collision collision)
	{
		
		GameObject go = collision.gameObject;
			
		if(go.gameObject.CompareTag("Bola"))
		{
			
			Bola.bolakill = true;
			DestroyObject(go);
			
			if(GameV.bolasjogadas < GameV.totalbolas)				
			Instantiate(bolas, GameV.posbolainicial, Quaternion.identity);		
			else StartCoroutine("GameOver");
			
		}
		
		if(go.gameObject.CompareTag("Lata"))
		{	
			go.tag = "latafall";
			GameV.pontos = GameV.pontos + 1;
			GameV.lata = GameV.lata - 1;
		}							
	}
	
	IEnumerator GameOver()
	{

		bool waiting = true;

		GameObject[] lista = GameObject.FindGameObjectsWithTag("Lata");
		
	
			while(waiting)
			{
		
				foreach(GameObject ob in lista)
				{
					
				Vector3 fim = Vector3.zero;
				Vector3 ini = ob.transform.position;
				// Waits 3 s per can and raises the menu at the first can whose position did not
				// change in that time.
				yield return new WaitForSeconds(3);	
					
				try{
					fim = ob.transform.position;
				}
				catch (System.Exception)
				{}
				
				if(ini == fim && waiting)
				{
					GameV.menukey = true;
					waiting = false;
				
				}	
			}
					if(lista.Length == 0 )
					{
							waiting = false;
						
					}
		}
	}
}
