/*
 * Scores a Lata-tagged object once when it enters this trigger, retagging it so it cannot count
 * again.
 */
using UnityEngine;

public class TriggerFailSafe : MonoBehaviour {
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Lata"){
			Debug.Log ("is on the Table");
			col.gameObject.tag = "latafall";
			GameV.pontos++;
			GameV.lata--;
			
		}
	}

}
