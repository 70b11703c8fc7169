/*
 * Gives a hanging can the same sound and chain scoring as Hit.
 */
using UnityEngine;

public class HitPendulo : MonoBehaviour {
	
	public AudioSource audios;
	bool hit, fall;
	
	// Update is called once per frame
	void Update () 
	{
		// Once the can is tagged fallen, or after it touches a Mesa object, it is unparented so it
		// stops following its parent's motion.
		if(this.tag == "latafall") {this.transform.parent = null;}
		
		if(fall){ this.transform.parent = null;}
	}
	
	void OnCollisionEnter (Collision collision)
	{
		GameObject go = collision.gameObject;	
					
		if (go.gameObject.CompareTag("Bola") && GameV.sound == true){ 
			audios.Play();
			hit = true;
		}
		
		if(hit && !go.gameObject.isStatic && !go.gameObject.CompareTag("Floor"))
		{
			audios.Play();
		}	
		
		if(this.CompareTag("Lata") && go.gameObject.CompareTag("latafall"))
		{	
			this.tag = "latafall";
			GameV.lata = GameV.lata - 1;
			GameV.pontos = GameV.pontos + 1;
		
		}
		
		if(go.gameObject.CompareTag("Mesa"))
		{
			fall = true;
			
		}
		
		
	}
}
