// Stand-in for the Unity engine's objects and components (Unity 4's legacy API): only the members
// that the scripts and the start call. Nothing is drawn or heard: each visible or audible effect
// prints one line instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 4 }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class GameObject {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public bool active = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			// No Awake or OnEnable runs when a component is added here, unlike Unity, which calls
			// them as the component is added.
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Animation animation => GetComponent<Animation> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			if (active != value) Console.WriteLine (name + (value ? " shown" : " hidden"));
			active = value;
		}

		public void SetActiveRecursively (bool value) {
			SetActive (value);
			foreach (var child in all.Where (o => o.transform.parent == transform).ToList ()) child.SetActiveRecursively (value);
		}

		// Like Unity's, finds active objects only.
		public static GameObject Find (string name) => all.Find (o => o.name == name && o.activeInHierarchy);

		public void SendMessage (string methodName) {
			// Every component gets the call by reflection, and one without the method is skipped
			// silently. Unity's SendMessage reaches only MonoBehaviours and logs an error when no
			// receiver is found.
			foreach (var component in components.ToList ()) PlayerLoop.Call (component, methodName);
		}
	}

	public class Component {
		public GameObject gameObject;
		public string tag => gameObject.tag;
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
	}

	public class Transform : Component {
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine (System.Collections.IEnumerator routine) => PlayerLoop.Resume (routine);
		public static void print (object message) => Debug.Log (message);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class AnimationClip { public float length; }
	public class AudioClip { public string name; }
	public class Material { public string name; }

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		internal float time;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		AnimationState playing, fading;

		public AnimationState this[string name] => states[name];
		public bool isPlaying => playing != null;
		// A clip that CrossFade replaces still plays while it fades out, the new clip's first 0.3 s.
		public bool IsPlaying (string name) => playing?.name == name || fading?.name == name && playing.time < 0.3f - 1e-4f;
		public AnimationClip GetClip (string name) => states[name].clip;
		public void AddClip (AnimationClip clip, string name) => states[name] = new AnimationState { name = name, clip = clip };

		public void CrossFade (string name) {
			fading = playing;
			playing = states[name];
			playing.time = 0;
			Console.WriteLine (gameObject.name + " plays " + name);
		}

		/// <summary>
		/// The queue mode is ignored and the clip cross-fades in at once. In Unity, CompleteOthers
		/// waits until the other clips have finished.
		/// </summary>
		public void PlayQueued (string name, QueueMode mode) => CrossFade (name);

		public void Stop () {
			if (playing != null) Console.WriteLine (gameObject.name + " stops " + playing.name);
			playing = fading = null;
		}

		internal void Advance (float deltaTime) {
			if (playing != null && (playing.time += deltaTime) >= playing.clip.length - 1e-4f && playing.wrapMode != WrapMode.Loop) Stop ();
		}
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) => Console.WriteLine (gameObject.name + " sounds " + clip.name);
		public void Stop () => Console.WriteLine (gameObject.name + " sound stopped");
	}

	public class Renderer : Component {
		Material worn;
		public Material material {
			get => worn;
			set { worn = value; Console.WriteLine (gameObject.name + " wears " + value.name); }
		}
	}

	public class BoxCollider : Component {
		public Vector3 center, size;
	}

	public class Camera : Component {
		public static Camera main => PlayerLoop.Active<Camera> ().Find (camera => camera.tag == "MainCamera");
		// The screen point is taken as the world's x and y, looking along z.
		public Ray ScreenPointToRay (Vector3 position) => new Ray { origin = position };
	}
}
