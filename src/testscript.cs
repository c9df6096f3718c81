using UnityEngine;

/// <summary>
/// Empty behaviour with no state; attaching it to an object changes nothing.
/// </summary>
public class testscript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
