// Stand-in for the Unity engine: only the members that src/ and example/ call.
// It draws nothing, simulates no physics and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	public string name;
	/// <summary>
	/// Only null converts to false here; Unity also gives false for a destroyed object.
	/// </summary>
	public static implicit operator bool(Object o) => o != null;
}
public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Renderer renderer => GetComponent<Renderer>();
	public Camera camera => GetComponent<Camera>();
}
public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { }
public class GameObject : Object {
	List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public Transform transform;
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
	public T AddComponent<T>() where T : Component, new() {
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}
public class Transform : Component {
	public Vector3 position;
	/// <summary>
	/// The Euler angles are kept exactly as given, negative values included; Unity's eulerAngles
	/// reports them as 0–360.
	/// </summary>
	public Quaternion rotation;
	public Transform parent;
}
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3();
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
}
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
}
public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	public static float Round(float f) => (float)Math.Round(f);
	public static float InverseLerp(float a, float b, float value) => Clamp((value - a) / (b - a), 0, 1);
	public static float MoveTowards(float current, float target, float maxDelta) =>
		Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	// A critically damped spring (rate 2 / smoothTime), solved exactly over one Time.deltaTime step.
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
		float rate = 2 / smoothTime, dt = Time.deltaTime, decay = (float)Math.Exp(-rate * dt);
		float change = current - target, push = (currentVelocity + rate * change) * dt;
		currentVelocity = (currentVelocity - rate * push) * decay;
		return target + (change + push) * decay;
	}
}
public static class Time { public static float deltaTime, timeScale = 1, fixedDeltaTime = 0.02f; }
// The host sets axes and buttons held now and last frame; the first finger is "mouse0".
public static class Input {
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
	public static Vector3 mousePosition;
	public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	public static bool GetButton(string name) => buttons.Contains(name);
	public static bool GetButtonDown(string name) => GetButton(name) && !lastButtons.Contains(name);
	public static bool GetButtonUp(string name) => !GetButton(name) && lastButtons.Contains(name);
	public static bool GetMouseButton(int button) => GetButton("mouse" + button);
	public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse" + button);
	public static bool GetMouseButtonUp(int button) => GetButtonUp("mouse" + button);
}
public static class PlayerPrefs {
	public static Dictionary<string, float> values = new Dictionary<string, float>();
	public static float GetFloat(string key) => values.GetValueOrDefault(key);
	public static void SetFloat(string key, float value) => values[key] = value;
}
public static class Application {
	public static int loadedLevel;
	public static bool loadRequested;
	/// <summary>
	/// The level number is ignored and nothing loads here; the host rebuilds the scene after the
	/// frame, while Unity loads the given scene itself.
	/// </summary>
	public static void LoadLevel(int level) => loadRequested = true;
}
public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public bool isKinematic, freezeRotation;
	/// <summary>
	/// The force is added straight to velocity with no mass or time step, unlike Unity's default
	/// force mode.
	/// </summary>
	public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z);
}
public class Animator : Behaviour {
	Dictionary<string, object> parameters = new Dictionary<string, object>();
	public void SetInteger(string name, int value) => parameters[name] = value;
	public void SetBool(string name, bool value) => parameters[name] = value;
	public void SetFloat(string name, float value) => parameters[name] = value;
	public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
	public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
}
public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
}
public class Material : Object { public Vector2 mainTextureOffset; }
public class TextMesh : Component { public string text; }
public class AudioClip : Object { }
public class AudioSource : Behaviour {
	public AudioClip clip;
	/// <summary>
	/// Only records the clip; Unity plays a one-shot without changing the clip property.
	/// </summary>
	public void PlayOneShot(AudioClip clip) => this.clip = clip;
}
public class CapsuleCollider : Component { }
public class Camera : Behaviour { public float fieldOfView = 60; }
public class Collision { public Transform transform; }
