/*
 * On a ball hit, plays the boom if sound is on and spawns the explosion prefab. It then pushes
 * every rigidbody whose collider overlaps a sphere of radius around this object, and the force
 * weakens with distance from the centre.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{

	public AudioSource boom;
	
	public GameObject explosion;
	public float radius = 5f;
	public float power = 10f;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter (Collision collision)
	{
		GameObject go = collision.gameObject;
		
		if(go.gameObject.CompareTag("Bola"))
		{
			if(GameV.sound)
			boom.Play();			
				
			Instantiate(explosion, transform.position, Quaternion.identity);
					
			
			Vector3 pos = transform.position;
        	Collider[] colliders = Physics.OverlapSphere(pos, radius);
        	foreach (Collider hit in colliders) 
			{
            	if (hit && hit.rigidbody)
                	hit.rigidbody.AddExplosionForce(power, pos, radius);
        	}		
			
		}
	}
}
