// The start: does the engine's part. It builds the scene on the scripts, then turns typed commands,
// one a line, into frames, touches, clicks and keys until the input ends (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Each frame is 0.1 s long. The wait command turns seconds into a count of frames at this
	/// step.
	/// </summary>
	const float Step = 0.1f;

	static void Main () {
		Build ();
		// When the input ends, ReadLine gives null, which is read as quit. That way the behaviours
		// still get OnDestroy and the loop ends, because Run returns false only for quit.
		while (Run (Console.ReadLine () ?? "quit")) { }
	}

	static GameObject Make (string name, GameObject parent = null) {
		var made = new GameObject (name);
		// A null parent makes a root object. Because activeInHierarchy walks up the parents, a
		// child of an inactive object is hidden from Find and from the frames.
		made.transform.parent = parent?.transform;
		return made;
	}

	static GameObject Box (string name, float x, float y, float width, float height, float z, GameObject parent) {
		// The box stands in screen pixels. Raycast picks the hit box with the lowest front face,
		// center.z minus half of size.z.
		var box = Make (name, parent).AddComponent<BoxCollider> ();
		box.center = new Vector3 (x, y, z);
		box.size = new Vector3 (width, height, 1);
		return box.gameObject;
	}

	// Builds the scene and runs its first frame.
	public static void Build () {
		// These statics outlive a quit, so resetting them here gives each rebuilt scene the same
		// starting state.
		JavaSide.listening = true;
		JavaSide.playing = false;
		var camera = Make ("Main Camera");
		// Camera.main finds its camera by this tag among active objects.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();

		var avatar = Make ("Avatar");
		var animation = avatar.AddComponent<Animation> ();
		foreach (var (clip, length) in new[] { ("Idle", 2f), ("Talking", 1f), ("NoNoNo", 1.5f), ("Falling", 2.5f), ("OhNo", 2f) })
			animation.AddClip (new AnimationClip { length = length }, clip);
		// Only Idle loops. Every other clip stops once its time reaches its length.
		animation["Idle"].wrapMode = WrapMode.Loop;
		var source = avatar.AddComponent<AudioSource> ();
		var sounds = new[] { "No", "Giggle", "Oops", "Scream" }.Select (name => new AudioClip { name = name }).ToArray ();
		var manager = avatar.AddComponent<AvatarManager> ();
		manager.avatar = avatar;
		(manager.audioClip1, manager.audioClip2, manager.audioClip3, manager.audioClip4) = (sounds[0], sounds[1], sounds[2], sounds[3]);
		// Each part is a box within the 480 by 800 background. The head covers x 160 to 320 and y
		// 540 to 700. A touch at 240, 620 hits the head, whose front face at z -0.5 comes before
		// the Background's at 9.5.
		foreach (var (tag, x, y, width, height) in new[] { ("Avatar_Head", 240f, 620f, 160f, 160f), ("Avatar_Spine", 240f, 420f, 120f, 240f),
				("Avatar_LeftArm", 360f, 420f, 120f, 240f), ("Avatar_RightArm", 120f, 420f, 120f, 240f),
				("Avatar_LeftLeg", 280f, 180f, 80f, 120f), ("Avatar_RightLeg", 200f, 180f, 80f, 120f) })
			Box (tag, x, y, width, height, 0, avatar).tag = tag;
		// The Background spans the whole 480 by 800 area, so a touch anywhere inside it hits at
		// least this box.
		Box ("Background", 240, 400, 480, 800, 10, null);

		var hat = Make ("Hat", avatar);
		hat.AddComponent<Renderer> ();
		var materials = new[] { "Red", "Blue", "Green" }.Select (name => new Material { name = name }).ToArray ();
		var preferences = Make ("Preferences").AddComponent<PreferenceManager> ();
		preferences.hat = hat;
		preferences.hatMaterials = materials;
		for (int i = 0; i < materials.Length; i++) {
			// Each button is named after its material, such as GreenHat, which is the name a click
			// command uses. It carries that material's index.
			var change = Make (materials[i].name + "Hat").AddComponent<ChangeHat> ();
			(change.materials, change.hat, change.idx) = (materials, hat, i);
		}

		foreach (var (name, clip, sound) in new[] { ("NoNoNoButton", "NoNoNo", 1), ("FallingButton", "Falling", 2) }) {
			var play = Make (name).AddComponent<PlayAnimation> ();
			(play.avatar, play.animation, play.audioClipIndex, play.audioSource) = (avatar, clip, sound, source);
			(play.audioClip1, play.audioClip2) = (sounds[0], sounds[1]);
		}

		var window = Make ("Window");
		var backdrop = Make ("Backdrop");
		// Both start hidden, so Find cannot reach CloseButton, a child of Window, until the window
		// has been opened.
		window.active = backdrop.active = false;
		var open = Make ("OpenButton").AddComponent<OpenWindow> ();
		var close = Make ("CloseButton", window).AddComponent<CloseWindow> ();
		open.window = close.window = window;
		open.modalDialog = close.modalDialog = backdrop;

		Make ("StartListeningButton").AddComponent<StartListening> ();
		Make ("StopListeningButton").AddComponent<StopListening> ();
		Make ("Ads").AddComponent<GoogleMobileAdsScript> ();
		Make ("AppBrain").AddComponent<AppbrainHelper> ();
		// This first frame runs Start on every active behaviour before any command is read.
		PlayerLoop.Frame (Step);
	}

	// Runs one command and the frames after it; false once it has quit.
	public static bool Run (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Every command, even one that is unknown or cannot be read, is followed by at least one
		// frame.
		int frames = 1;
		try {
			switch (words.Length == 0 ? "" : words[0]) {
			case "quit":
				PlayerLoop.Quit ();
				return false;
			case "wait":
				// The seconds are divided by Step, rounded, and raised to at least 1. For example,
				// wait 1.4 gives 14 frames, and wait 0.04 gives 0.4, which rounds to 0 and is
				// raised to 1.
				frames = Math.Max (1, (int) Math.Round (float.Parse (words[1]) / Step));
				break;
			case "touch":
				// A touch lasts only the next frame, because Frame clears Input.touches. Its phase
				// is optional and defaults to Began.
				Input.touches.Add (new Touch { position = new Vector3 (float.Parse (words[1]), float.Parse (words[2]), 0),
					phase = words.Length > 3 ? Enum.Parse<TouchPhase> (words[3]) : TouchPhase.Began });
				break;
			case "click":
				// Find sees only active objects, so clicking a hidden object prints a message
				// instead of sending anything.
				var target = GameObject.Find (words[1]);
				if (target == null) Console.WriteLine ("no object to click: " + words[1]);
				else target.SendMessage ("OnClick");
				break;
			case "key":
				// The key counts as released for the next frame only.
				Input.released = Enum.Parse<KeyCode> (words[1]);
				break;
			case "speak":
				JavaSide.Speak ();
				break;
			case "hush":
				JavaSide.Hush ();
				break;
			default:
				Console.WriteLine ("unknown command: " + line);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.WriteLine ("cannot read: " + line);
		}
		for (int i = 0; i < frames; i++) PlayerLoop.Frame (Step);
		return true;
	}
}
