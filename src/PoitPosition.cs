using UnityEngine;

/// <summary>
/// Holds a GUITexture reference; its methods do nothing.
/// </summary>
public class PoitPosition : MonoBehaviour {
	public GUITexture point;
	
	void Start () {
	}
	
	void Update () {
	}
	void OnGUI(){
	}
}
