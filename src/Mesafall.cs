using UnityEngine;

/// <summary>
/// Retags an object as "latafall" once it touches the floor.
/// </summary>
public class Mesafall : MonoBehaviour {



	void OnCollisionEnter(Collision som){
		GameObject t = som.gameObject;
		if (t.gameObject.CompareTag("Floor")){
			this.tag = "latafall";
		}
	}

}
