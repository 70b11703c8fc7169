/*
 * Controls stage selection on top of Stars, sharing its static star lists and lockeds. Clicks are
 * raycast: the arrow colliders clear the stars and rotate the camera 50 degrees either way, and
 * Next31 loads Faseb. A numbered, unlocked stage starts the ball moving toward it, and the stage's
 * build index loads once the ball arrives.
 */
using UnityEngine;

public class SelectLevel : Stars {
	public GameObject bola;
	bool go;
	Vector3 hits;
	int level;
	
	
	void Start () {
		// The static lists outlive scene loads, so stars left from an earlier visit are cleared on
		// entry.
		ZeroStar ();
	}
	
	void Update () {
		RaycastHit hit;
		int i;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
		if (Input.GetButtonDown("Fire1")){
			if (Physics.Raycast(ray,out hit,Mathf.Infinity)){
				switch (hit.collider.name) {
				case "Next11":
					ZeroStar();
					Camera.main.transform.Rotate (Vector3.up,50);
					break;
				case "Next21":
					ZeroStar();
					Camera.main.transform.Rotate (Vector3.up,50);
					break;
				case "Previus20":
					ZeroStar();
					Camera.main.transform.Rotate (Vector3.up,-50);
					break;
				case "Previus10":
					ZeroStar();
					Camera.main.transform.Rotate (Vector3.up,-50);
					break;
				case "Next31":
					ZeroStar();
					Fase31();
					break;
				default:
					try {
						i = int.Parse (hit.collider.name);
					}catch(System.Exception){
						i = 0;
					}
					if (i != 0 && !lockeds.Contains(GameObject.Find(hit.collider.name))){
							go = true;
							hits = new Vector3 (hit.collider.transform.position.x,
										hit.collider.transform.position.y + hit.barycentricCoordinate.y,
										hit.collider.transform.position.z);
							level = int.Parse(hit.collider.name);
					}
					break;
					
				}
			}
		}
		if (go){
			// The ball moves 10 units per second. The exact equality check works because
			// MoveTowards returns the target itself once it is within reach.
			bola.transform.position = Vector3.MoveTowards (bola.transform.position,hits,10*Time.deltaTime);
			if (bola.transform.position == hits){
				Application.LoadLevel (level);
			}
		}
	}
	
	void ZeroStar(){
	
		foreach (GameObject star in starsg){
			Destroy (star);
		}
		starsg.Clear ();
		positions.Clear ();
		loaded = false;
	
	}
	
	void Fase31(){
	
		Application.LoadLevel ("Faseb");
	
	}
	
}
