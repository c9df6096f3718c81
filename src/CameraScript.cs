using UnityEngine;

public class CameraScript : MonoBehaviour {
	public bool fallen;
	public float cameraFOVSlowmo = 60.0f;
	public float dampToSlowmo = 0.5f;
	private float slowmoDampV;
	
	// Update is called once per frame
	void Update () {
		if (fallen) {//damp into the slow motion view
			// slowmoDampV carries the damping speed between frames, so it must persist.
			camera.fieldOfView = Mathf.SmoothDamp(camera.fieldOfView, cameraFOVSlowmo, ref slowmoDampV, dampToSlowmo);
		}
	}
}
