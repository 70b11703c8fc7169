/*
 * Plays a can's impact sound and scores chain falls: after a ball strike, hits by moving non-floor
 * objects replay the sound, and a Lata touched by a fallen can falls and scores.
 */
using UnityEngine;

public class Hit : MonoBehaviour {
	
	public AudioSource audios;
	bool hit;
	
	// Update is called once per frame
	void Update () 
	{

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
		
		
	}
}
