// Stand-ins for the engine's standard-asset image effects: their settings only, nothing is drawn.
using UnityEngine;

public class SepiaToneEffect : MonoBehaviour { }
public class Vignetting : MonoBehaviour {
	public float intensity;
	public float chromaticAberration;
}
