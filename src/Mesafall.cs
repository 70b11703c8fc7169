/*
 * Retags this object latafall when it collides with an object tagged Floor.
 */
using UnityEngine;

public class Mesafall : MonoBehaviour {



	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.CompareTag("Floor")){
			this.tag = "latafall";
		}
	}

}
