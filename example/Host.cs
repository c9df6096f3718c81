// The example host does the engine's part: builds the scene, runs the frames, feeds typed input (README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host {
	public PlayerScript player;
	public int loads;
	/// <summary>
	/// Every GameObject made by the current Load; Send walks this list for Start and Update, and
	/// Load replaces it, so objects of an earlier scene get no further calls.
	/// </summary>
	List<GameObject> objects;
	
	/// <summary>
	/// Prefs and buttons are static and would carry over from an earlier Host (the tests make
	/// several), so they are emptied before the first scene is built.
	/// </summary>
	public Host() {
		PlayerPrefs.values.Clear();
		Input.buttons = new HashSet<string>();
		Load();
	}
	
	/// <summary>
	/// Runs one line of input per stdin line until end of input and prints the status or usage text
	/// for each.
	/// </summary>
	static void Main() {
		var host = new Host();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(host.Line(line));
	}
	
	/// <summary>
	/// Registering the object in objects is what makes it receive Start and Update from Send.
	/// </summary>
	T Add<T>(string name) where T : Component, new() {
		var gameObject = new GameObject(name);
		objects.Add(gameObject);
		return gameObject.AddComponent<T>();
	}
	
	T WithRenderer<T>(string name) where T : Component, new() {
		var component = Add<T>(name);
		component.gameObject.AddComponent<Renderer>();
		return component;
	}
	
	/// <summary>
	/// Called once by the constructor and again whenever a frame asks for a level load; loads
	/// counts both.
	/// </summary>
	void Load() {
		loads++;
		objects = new List<GameObject>();
		var swipe = Add<Swipe>("Swipe");
		player = Add<PlayerScript>("Player");
		swipe.playerScript = player;
		player.SwipeClass = swipe;
		var body = player.gameObject;
		body.AddComponent<Rigidbody>();
		player.animator = body.AddComponent<Animator>();
		body.AddComponent<CapsuleCollider>();
		body.AddComponent<AudioSource>();
		player.mesh = new GameObject("mesh");
		player.mesh.transform.parent = player.transform;
		// The method group makes one object per name, each also registered in objects; the three
		// bodies start kinematic and hang under the mesh.
		player.joints = new[] { "Hips", "Spine", "Head" }.Select(Add<Rigidbody>).ToArray();
		foreach (var joint in player.joints) {
			joint.isKinematic = true;
			joint.transform.parent = player.mesh.transform;
		}
		player.groundTextureScript = WithRenderer<MoveTexture>("Ground");
		player.groundTextureScript2 = WithRenderer<MoveTexture>("Ground2");
		var camera = Add<Camera>("Camera");
		camera.fieldOfView = 75;
		var view = camera.gameObject;
		player.cameraScript = view.AddComponent<CameraScript>();
		player.SepiaStuff = view.AddComponent<SepiaToneEffect>();
		// Send skips disabled behaviours, so the sepia effect gets no Start or Update until
		// something enables it.
		player.SepiaStuff.enabled = false;
		player.VignStuff = view.AddComponent<Vignetting>();
		player.scoreText = WithRenderer<TextMesh>("Score");
		player.highscoreText = WithRenderer<TextMesh>("Highscore");
		player.distanceText = WithRenderer<TextMesh>("Distance");
		player.JumpText = WithRenderer<TextMesh>("Jump");
		player.highJump = new AudioClip { name = "highJump" };
		// Start goes out only after every reference above is wired, so Start methods can use them.
		Send(objects, "Start");
	}
	
	// Calls the method by its name on every enabled behaviour of the objects, as the engine does.
	static void Send(IEnumerable<GameObject> targets, string method, params object[] args) {
		// ToList fixes the set before any call, so a behaviour disabled by an earlier one in the
		// same pass is still called; a missing method is skipped by the null check.
		foreach (var behaviour in targets.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList()) {
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}
	
	public string Line(string line) {
		var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var axes = new Dictionary<string, float>();
		var buttons = new HashSet<string>();
		// Without a touch token the old position stays, but mouse0 is not held, so the finger
		// counts as lifted.
		var touch = Input.mousePosition;
		string hit = null;
		int frames;
		try {
			frames = int.Parse(tokens[0]);
			foreach (var token in tokens.Skip(1)) {
				var pair = token.Split('=');
				if (token == "Jump" || token == "Fire1") buttons.Add(token);
				else if (pair[0] == "hit") hit = pair[1];
				else if (pair[0] == "touch") {
					var xy = pair[1].Split(',');
					touch = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
					buttons.Add("mouse0");
				} else axes.Add(pair[0] == "Vertical" || pair[0] == "Horizontal" ? pair[0] : throw new FormatException(), float.Parse(pair[1]));
			}
		} catch (Exception) {
			// On a parse error no frame runs and the static input is left as it was.
			return "usage: FRAMES [Vertical=V] [Horizontal=H] [Jump] [Fire1] [touch=X,Y] [hit=TAG]";
		}
		Input.axes = axes;
		Input.mousePosition = touch;
		for (var frame = 0; frame < frames; frame++) {
			// On frame 0 lastButtons is the previous line's set, so a newly held button is 'down'
			// only then; later frames see the same set twice.
			Input.lastButtons = Input.buttons;
			Input.buttons = buttons;
			// Scaled like the engine's: timeScale 0.3 gives 0.006 s per frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			// The collision comes before Update on the first frame only; its object is not in
			// objects, so it never updates.
			if (frame == 0 && hit != null) {
				Send(new[] { player.gameObject }, "OnCollisionEnter", new Collision { transform = new GameObject(hit) { tag = hit }.transform });
			}
			Send(objects, "Update");
			player.transform.position += player.rigidbody.velocity * Time.deltaTime;
			// Checked after the whole frame; the rest of the line's frames run in the new scene
			// with the input kept.
			if (Application.loadRequested) {
				Application.loadRequested = false;
				Load();
			}
		}
		return Status();
	}
	
	string Status() {
		var camera = player.cameraScript.camera;
		return $"lean {player.transform.rotation.eulerAngles} x {player.transform.position.x:F2} velocity {player.rigidbody.velocity}"
			+ $" fallen {player.fall} jump {player.animator.GetInteger("jump")} jumping {player.animator.GetBool("jumping")}"
			+ $" distance {player.groundTextureScript.distance:F2} texts {player.distanceText.renderer.enabled}/{player.JumpText.renderer.enabled}"
			+ $" score '{player.scoreText.text}' highscore '{player.highscoreText.text}' timeScale {Time.timeScale}"
			+ $" fov {camera.fieldOfView:F1} sepia {player.SepiaStuff.enabled} vignette {player.VignStuff.intensity}/{player.VignStuff.chromaticAberration}"
			+ $" sound {player.audio.clip?.name ?? "-"} loads {loads}";
	}
}
