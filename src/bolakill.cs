/*
 * On a collision with a Bola-tagged object, clears Bola.bolakill and starts a coroutine that
 * checks the ball every 0.1 seconds. Once its x and z stop changing, or 25 checks have passed, it
 * destroys the ball. It then spawns a new ball at a fixed point, or sets GameV.menukey when all
 * balls are used.
 */
using UnityEngine;
using System.Collections;

public class bolakill : MonoBehaviour {

	public GameObject bola;


	void Update () {

	}
	void OnCollisionEnter(Collision collision){
		GameObject f = collision.gameObject;

		if (f.gameObject.CompareTag("Bola")){
			// Clearing the flag keeps the coroutine below polling until the ball is replaced or the
			// last one is gone.
			Bola.bolakill = false;
			StartCoroutine (Bolaparada(f));

		}
			


	
	}

	IEnumerator Bolaparada(GameObject quem){
		int count = 0;
		do{
			// 25 checks at 0.1 seconds cap the wait at about 2.5 seconds.
			count++;
			Vector3 pos = quem.transform.position;
			yield	return new WaitForSeconds (0.1f);
			if (!Bola.bolakill){
			if (Mathf.Approximately(pos.x,quem.transform.position.x) && 
				Mathf.Approximately (pos.z,quem.transform.position.z)
				|| count >= 25){


				DestroyObject(quem);
				if (GameV.bolasjogadas < GameV.totalbolas){

					Instantiate (bola, new Vector3 (-1.1629f, 0.1941f, -13.286f), Quaternion.identity);
				}else{
					GameV.menukey = true;
				}
				// Setting the flag ends this loop and any other Bolaparada still polling.
				Bola.bolakill = true;
			}
			}
		}while(!Bola.bolakill);

	}
}
