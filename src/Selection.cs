/*
 * Selects stages by scene name: a click loads the scene named after the hit collider unless that
 * collider is in lockeds, and Fase1 always loads. OnGUI looks up Fase1 to Fase18 each pass and
 * reads each star count from PlayerPrefs, with 20 as the missing-key default. It draws up to three
 * icons under the stage's screen position and adds stages with no saved count to lockeds.
 * Exceptions thrown during click handling are caught and ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class Selection : MonoBehaviour {
	public GameObject bola;
	public Texture stars;
	public Texture starfail;
	/// <summary>
	/// Star count of the stage being drawn; OnGUI sets it just before Estrelas reads it.
	/// </summary>
	int estrelas;
	List<GameObject> lockeds = new List<GameObject>();
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetButtonDown("Fire1")){
			try {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			 	 
				if (Physics.Raycast(ray,out hit,Mathf.Infinity)){
					
					if (!lockeds.Contains(hit.collider.gameObject)){
							Application.LoadLevel (hit.collider.name);
						
					}
					if (hit.collider.name == "Fase1"){
							Application.LoadLevel (hit.collider.name);
						
					}
						
				}
				
				
				
			}catch (System.Exception){
				//do nothing
			}
			
		}
	}
	void OnGUI () {
		
		for (int i=1; i<=18; i++) {
			GameObject fase = GameObject.Find ("Fase" + i);
			// 20 marks a stage with no saved count; it draws no icons and the stage is locked.
			estrelas = PlayerPrefs.GetInt ("Fase" + i, 20);
			// WorldToScreenPoint measures y from the bottom, so Estrelas flips it with
			// Screen.height minus y to get GUI coordinates.
			Vector3 position = Camera.main.WorldToScreenPoint (fase.transform.position);
			Estrelas (position);
			if (estrelas == 20) {
				if (!lockeds.Contains (fase)) {
					lockeds.Add (fase);
				}
			}
		}
	}
	
	void Estrelas (Vector3 position) {
		// Values other than 1 to 3, such as 0 and 20, draw nothing.
		switch (estrelas) {
		case 1:
			// Three 25-pixel icons sit at x offsets -30, -10 and +10, 5 pixels below the flipped
			// point; a stage at screen (400, 300) on a 600-high screen gets icons at x 370, 390
			// and 410, y 305.
			GUI.DrawTexture (new Rect (position.x - 30, Screen.height - position.y + 5, 25, 25), stars);
			GUI.DrawTexture (new Rect (position.x - 10, Screen.height - position.y + 5, 25, 25), starfail);
			GUI.DrawTexture (new Rect (position.x + 10, Screen.height - position.y + 5, 25, 25), starfail);
			break;
		case 2:
			GUI.DrawTexture (new Rect (position.x - 30, Screen.height - position.y + 5, 25, 25), stars);
			GUI.DrawTexture (new Rect (position.x - 10, Screen.height - position.y + 5, 25, 25), stars);
			GUI.DrawTexture (new Rect (position.x + 10, Screen.height - position.y + 5, 25, 25), starfail);
			break;
		case 3:
			GUI.DrawTexture (new Rect (position.x - 30, Screen.height - position.y + 5, 25, 25), stars);
			GUI.DrawTexture (new Rect (position.x - 10, Screen.height - position.y + 5, 25, 25), stars);
			GUI.DrawTexture (new Rect (position.x + 10, Screen.height - position.y + 5, 25, 25), stars);
			break;
		case 0:
			break;
		}
	}
}
