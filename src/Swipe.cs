using UnityEngine;

public class Swipe : MonoBehaviour {
	public float SwipeVectorTempX;
	public float SwipeVectorTempY;
	public PlayerScript playerScript;
	private Vector3 lastPosition;
	
	// Update is called once per frame
	void Update () {
		// Reset each frame, so a frame without finger movement reports no swipe.
		SwipeVectorTempX = 0;
		SwipeVectorTempY = 0;
		if (Input.GetMouseButtonDown(0)) {//finger down: maybe a long tap
			playerScript.startedlongtap = true;
			} else if (Input.GetMouseButton(0)) {
			// Each axis moves at most one unit per frame: a 5-pixel move gives 1.
			SwipeVectorTempX = Mathf.Clamp(Input.mousePosition.x - lastPosition.x, -1, 1);
			SwipeVectorTempY = Mathf.Clamp(Input.mousePosition.y - lastPosition.y, -1, 1);
			if (SwipeVectorTempX != 0 || SwipeVectorTempY != 0) {//moving: a swipe, not a long tap
				playerScript.startedlongtap = false;
				playerScript.longtapduration = 0;
				} else if (playerScript.startedlongtap) {
				playerScript.longtapduration += Time.deltaTime;
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			playerScript.stoppedlongtap = playerScript.startedlongtap;
		}
		// Updated even while the finger is up, so the first held frame measures from the press
		// position.
		lastPosition = Input.mousePosition;
	}
}
