/*
 * Spawns and animates 3D star markers for the group of stages the camera faces. The lists are
 * static, so every Stars component and subclass shares one set of stars, positions and locked
 * stages across scenes. Update picks the group from the y component of the camera's rotation
 * quaternion: the start rotation gives stages 1 to 10, near zero gives 11 to 20, and above 0.2
 * gives 21 to 30, each with its own offsets. After that, loaded blocks further spawning until
 * something clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stars : MonoBehaviour {
	
	internal static List<GameObject> lockeds = new List<GameObject>();
	/// <summary>
	/// starsg[i] flies to positions[i], so both lists must grow and be cleared together.
	/// </summary>
	internal static List<GameObject> starsg = new List<GameObject>();
	internal static List<Vector3> positions = new List<Vector3>();
	internal static bool loaded = false;
	float rotation;
	public GameObject stare;
	
	void Start () {
		rotation = Camera.main.transform.rotation.y;
		
	}
	
	void Update () {
		int i = -1;
		Debug.Log (loaded);
		// rotation.y is a quaternion component, not an angle in degrees.
		if (Camera.main.transform.rotation.y == rotation && !loaded) {
			Estrelas (1, 0, 0, 0);
			Debug.Log ("TRE");
		} else {
			if (Camera.main.transform.rotation.y > -0.1 && Camera.main.transform.rotation.y < 0.1 && !loaded){
					float corr = -0.1f;
					float corry = -0.4f;
					float corrx = -0.1f;
					Estrelas (11, corr,corry,corrx);
			}else {
				if (Camera.main.transform.rotation.y > 0.2 && !loaded){
					float corr = 0.4f;
					float corry = -0.8f;
					float corrx = -0.4f;
					Estrelas (21, corr,corry,corrx);
				
				}
				
			}	
			
		}
		if (loaded){
			foreach (GameObject star in starsg) {

				i++;
				// A destroyed Unity object tests false here, so it is not moved.
				if (star){
				
						star.transform.position = Vector3.MoveTowards (star.transform.position,
																positions [i], 5 * Time.deltaTime);
				}
				star.transform.Rotate (Vector3.up, 360 * Time.deltaTime);
			
			}
		}
	}
	void Estrelas (int first, float corr, float corry, float corrx) {
		loaded = true;
		// Ten stages per view, first to first+9.
		for (int i=first; i<=first+9; i++) {
		GameObject fase = GameObject.Find (i.ToString ());
		
			int ests = PlayerPrefs.GetInt ("Fase" + i, -1);
			//escrever estrelas
			for (int j=1; j<=ests; j++) {
				GameObject star = (GameObject)Instantiate (stare, Camera.main.transform.position, Camera.main.transform.rotation);
				starsg.Add (star);
				Vector3 position = new Vector3 (fase.transform.position.x + corrx,
										 fase.transform.position.y + (j - (0.6f + corry)) * 0.2f,
										 fase.transform.position.z - 0.4f + corr);
				positions.Add (position);
			}
			if (ests == -1) {
				// Stage 1 is never locked, and it is removed again if an earlier pass locked it.
				if (!lockeds.Contains (fase) && fase.name != "1") {
					lockeds.Add (fase);
				}
				if (lockeds.Contains (GameObject.Find ("1"))) {
					lockeds.Remove (GameObject.Find ("1"));
				}
			}
		}
	}
}
