/*
 * Turns a drag on the ball into a throw. A press on the ball while its rigidbody is fully frozen
 * marks it grabbed. While the pointer stays in the lower 45% of the screen, the ball slides along
 * x under it. Crossing that line starts the timer and unfreezes the ball. On release, the
 * difficulty decides how angle and speed are found to reach the point under the pointer, and an
 * impulse is applied. Verification then refreezes a ball that has not moved.
 */
using UnityEngine;
using System.Collections;

public class Bola : MonoBehaviour {
	
	float pxf;
	public GameObject bola;
	public AudioSource audiobola;
	float result;
	Vector3 pxi;
	float startTime;
	float finalTime;
	float soma;
	float screenheight;
	float screenwidth;
	public GameObject bolas;
	public GUISkin Stats;
	bool inicio;
	float erro;
	float tfinal;
	/// <summary>
	/// pegou lasts from the press on the ball until the pointer crosses the 45% line; inicio stays
	/// true until release and gates the throw.
	/// </summary>
	bool pegou;
	public static bool bolakill;
	// Use this for initialization
	void Start () {
		GameV.posbolainicial = new Vector3(-0.7397931f, 3.68286f, -23.10164f);
		transform.position = GameV.posbolainicial;
	}
	
	// Update is called once per frame
	void Update () {
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		
		if(Input.GetButtonDown("Fire1"))
			if(Physics.Raycast(ray, out hit, Mathf.Infinity) )
				if(hit.collider.CompareTag("Bola"))
					if(bola.rigidbody.constraints == RigidbodyConstraints.FreezeAll)
					{
						pegou = true;
						inicio = true;
					}

		if(Input.GetButton("Fire1"))
		{	
			// Input.mousePosition starts at the bottom of the screen, so this is the lower part;
			// the ball follows the ray's world x while its y and z stay at the start position.
			if(Input.mousePosition.y <= Screen.height * 0.45 && pegou) {
				bola.transform.position = new Vector3(ray.origin.x, GameV.posbolainicial.y, GameV.posbolainicial.z);}
	
			if(Input.mousePosition.y > Screen.height*0.45 && pegou && inicio)
			{
				startTime = Time.time;	
				pegou = false;
				pxi = Input.mousePosition;
				
				bola.rigidbody.constraints = RigidbodyConstraints.None;		
			}
		}	
		if(Input.GetButtonUp("Fire1"))
		{
			if(inicio){
				inicio = false;	
			finalTime = Time.time - startTime;
				Vector3 d;
       			Ray ray2;
			float longD = 0;
				
		switch (GameV.dificulty) 
		{
			case "easy": 
				ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);

				if(Physics.Raycast(ray2, out hit, Mathf.Infinity))
				{	
					d = hit.point - bola.transform.position;
					longD = Mathf.Sqrt(Mathf.Pow(d.x, 2) + Mathf.Pow(d.z, 2));
					// The hold time is halved before picking the angle: a 1 s hold gives 0.5, so
					// teta = PI/18 * 5 ≈ 0.87 rad, clamped to PI/18..1.22173.
					finalTime = finalTime/2;			

					float teta;
					if((Mathf.PI/18 * finalTime * 10) <= 1.22173f && (Mathf.PI/18 * finalTime * 10) >= Mathf.PI/18)
					{
						teta = (Mathf.PI/18 * finalTime * 10);
					}

					else if	((Mathf.PI/18 * finalTime * 10) > 1.22173f)
					{
						teta = 1.2217306f;
					}
							
					else{
						teta = Mathf.PI/18;
					}

					float v1 = 0;

					while(true)
					{

						// Projectile launch speed that covers horizontal distance longD with
						// height change d.y at angle teta: v² = g·L² / (2L·cosθ·sinθ −
						// 2cos²θ·d.y).
						v1 = Mathf.Sqrt(Mathf.Pow(longD,2) * (-Physics.gravity.y) / (2*longD*Mathf.Cos(teta) * Mathf.Sin(teta) - Mathf.Pow(Mathf.Cos(teta), 2) * 2 * d.y));
						
						v1 = 0.56f * v1;					
		
						float p = Mathf.Atan(d.x/d.z);
						
						Vector3 force = new Vector3(Mathf.Cos(teta) * v1 * Mathf.Sin(p), Mathf.Sin(teta)*v1, Mathf.Cos(teta) * v1 * Mathf.Cos(p));
						
						if(v1 < 300) {
							try{
							bola.rigidbody.AddForce(force, ForceMode.Impulse);
							if(Input.mousePosition.y > Screen.height*0.45) {
							GameV.bolasjogadas = GameV.bolasjogadas+1;}
							}
							catch(System.Exception)
							{inicio = true;}

							break;}
						else {
							// A speed of 300 or more repeats the loop with the angle raised by 0.1
							// rad.
							teta = teta + 0.1f;}
					}
				}
				break;

			case "hard":
				ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);

				if(Physics.Raycast(ray2, out hit, Mathf.Infinity))							
				{	d = hit.point - bola.transform.position;
					longD = Mathf.Sqrt(Mathf.Pow(d.x, 2) + Mathf.Pow(d.z, 2));
					
					float teta = Mathf.PI/8;
								
					float v1 = 0;

						v1 = Mathf.Sqrt(Mathf.Pow(longD,2) * (-Physics.gravity.y) / (2*longD*Mathf.Cos(teta)*Mathf.Sin(teta) - Mathf.Pow(Mathf.Cos(teta), 2) * 2 * d.y));
						v1 = 0.56f * v1;

						// Short holds make erro negative and long ones approach 1: finalTime 2
						// gives erro 0.5 and noise within ±0.25, while 0.5 gives −1.
						erro = 1f-(1/finalTime);

						v1 = v1 + Random.Range(-0.5f, 0.5f)*erro;
						if(v1 <= 1f)
							v1 = 1f;
			
						float p = Mathf.Atan(d.x/d.z);
						
						Vector3 force = new Vector3(Mathf.Cos(teta) * v1 * Mathf.Sin(p), Mathf.Sin(teta)*v1, Mathf.Cos(teta) * v1 * Mathf.Cos(p));
						
						if(v1 < 300) {
						try{
							bola.rigidbody.AddForce(force, ForceMode.Impulse);
							if(Input.mousePosition.y > Screen.height*0.45){
							GameV.bolasjogadas++;}
							}
						catch(System.Exception)
						{inicio = true;}						
						}
				}	
				break;
		}}			
			Vector3 pos = bola.transform.position;
			StartCoroutine("Verification", pos);
		}
		tfinal = Time.time - startTime;
		}

	/// <summary>
	/// After 0.5 s only x is compared with the release position; an unchanged x refreezes the ball
	/// so it can be grabbed again.
	/// </summary>
	private IEnumerator Verification(Vector3 pos)
	{
			yield return new WaitForSeconds(0.5f);
			if(Mathf.Approximately(pos.x, bola.transform.position.x))
			{
				bola.rigidbody.constraints = RigidbodyConstraints.FreezeAll;	
			}

	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(audiobola.enabled == true && GameV.sound == true) { audiobola.Play();}
	}
}
