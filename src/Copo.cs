/*
 * When a ball hits the intact cup, swaps in the broken-cup object, gives each of its rigidbodies
 * an impulse of half the ball's velocity in that piece's local axes, then destroys the intact cup.
 */
using UnityEngine;

public class Copo : MonoBehaviour {
	
	public GameObject copoquebrado;
	
	public GameObject copo;
	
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
			
			copoquebrado.SetActive(true);
	
			copo.SetActive(false);
			
			print("hit");
		
			Rigidbody[] lista = copoquebrado.GetComponentsInChildren<Rigidbody>();	
			
			
			foreach (Rigidbody child in lista)
			{
				child.AddRelativeForce(go.rigidbody.velocity/2, ForceMode.Impulse);	
			}	
			
			
			Destroy(copo);
			
		}		
	}
}
