/*
 * Runs a stage-select scene by raycasting clicks. A hit on Voltar clears the stars and loads
 * Fases, and a hit on a numbered, unlocked stage loads that build index. Each frame UpdateStars
 * animates the star objects, which Estrelas spawns once for stages 31 to 45 from PlayerPrefs.
 * Estrelas also fills lockeds from stages with no saved count, so clicks are only blocked after
 * the first Update.
 */
using UnityEngine;
using System.Collections.Generic;
public class Mundo2 : MonoBehaviour {
	/// <summary>
	/// Stage objects with no saved star count; clicks on these are ignored.
	/// </summary>
	List<GameObject> lockeds = new List<GameObject>();
	bool go;
	Vector3 hits;
	int level;
	List<GameObject> starsg = new List<GameObject>();
	List<Vector3> positions = new List<Vector3>();
	float rotation;
	public GameObject stare;
	/// <summary>
	/// Makes Estrelas spawn stars only once; ZeroStar clears it.
	/// </summary>
	bool loaded;
	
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
				case "Voltar":
					ZeroStar();
					Application.LoadLevel("Fases");
					break;
				default:
					try{
						// Collider names that are not integers parse to 0 and are treated as
						// non-stage objects.
						i = int.Parse (hit.collider.name);
					}catch(System.Exception) {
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
			Application.LoadLevel (level);
	}
	UpdateStars();
	}
	void ZeroStar(){
	
		foreach (GameObject star in starsg){
			Destroy (star);
		}
		// starsg and positions are parallel lists read by index in UpdateStars, so both must be
		// cleared together.
		starsg.Clear ();
		positions.Clear ();
		loaded = false;
	
	}
	
	void Start () {
		rotation = Camera.main.transform.rotation.y;
	}
	
	void UpdateStars () {
		int i = -1;
		if (!loaded){
		Estrelas (31, 0f, 0f, 0f);
		}
		foreach (GameObject star in starsg) {
			i++;
			// Star i moves toward positions[i] at 5 units per second and spins a full turn per
			// second.
			star.transform.position = Vector3.MoveTowards (star.transform.position,
									positions[i],5*Time.deltaTime);
			star.transform.Rotate (Vector3.up, 360 * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Builds stars for 15 stages, first to first+14. A star is spawned at the camera and flies to
	/// a slot stacked above its stage, 0.2 apart in y; with corry 0 the offsets run -0.3, -0.1, 0.1
	/// for stars 1 to 3.
	/// </summary>
	void Estrelas (int first, float corr, float corry, float corrx) {
		loaded = true;
		for (int i=first; i<=first+14; i++) {
		GameObject fase = GameObject.Find (i.ToString ());
		
			// A missing key gives -1, so no stars are spawned and the stage is locked; 0 means
			// played with no stars and leaves it unlocked.
			int ests = PlayerPrefs.GetInt ("Fase" + i, -1);
			//escrever estrelas
			for (int j=1; j<=ests; j++) {
				GameObject star = (GameObject)Instantiate (stare, Camera.main.transform.position, Camera.main.transform.rotation);
				starsg.Add (star);
				Vector3 position = new Vector3 (fase.transform.position.x + corrx,
										 fase.transform.position.y + (j - (2.5f + corry)) * 0.2f,
										 fase.transform.position.z - 2.5f + corr);
				positions.Add (position);
			}
			if (ests == -1) {
				if (!lockeds.Contains (fase)) {
					lockeds.Add (fase);
				}
			}
		}
	}
}
