/*
 * Holds a GUI skin; its OnGui method has an empty body.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	
	public GUISkin skin;

	void OnGui()
	{
	}
	
	

}
