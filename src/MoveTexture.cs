using UnityEngine;

public class MoveTexture : MonoBehaviour {
	public float moveSpeed;
	public float distance;
	
	// Update is called once per frame
	void Update () {
		// Both steps scale with Time.deltaTime, so slow motion slows the scroll.
		renderer.material.mainTextureOffset += new Vector2(0, moveSpeed * Time.deltaTime);//scroll the ground
		distance -= moveSpeed * Time.deltaTime;//a negative speed runs forward
	}
}
