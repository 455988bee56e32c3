// Stand-in for the Unity engine's player loop, input, physics, PlayerPrefs and Android bridge: only
// the members that the scripts and the start call. The start feeds it frames, touches and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public struct Touch { public TouchPhase phase; public Vector3 position; }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Transform transform; }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class PlayerLoop {
		static double time;
		static List<(IEnumerator routine, double at)> waiting = new List<(IEnumerator, double)> ();

		// One frame: clips advance, Start runs once before the first Update, then waiting coroutines resume.
		public static void Frame (float deltaTime) {
			time += deltaTime;
			foreach (var animation in Active<Animation> ()) animation.Advance (deltaTime);
			foreach (var behaviour in Active<MonoBehaviour> ().Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (var behaviour in Active<MonoBehaviour> ()) Call (behaviour, "Update");
			foreach (var wait in waiting.Where (w => w.at <= time + 1e-4).ToList ()) {
				waiting.Remove (wait);
				Resume (wait.routine);
			}
			Input.touches.Clear ();
			Input.released = KeyCode.None;
		}

		public static void Quit () {
			foreach (var behaviour in GameObject.all.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) Call (behaviour, "OnDestroy");
			GameObject.all.Clear ();
			waiting.Clear ();
			PlayerPrefs.prefs = null;
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) waiting.Add ((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static List<T> Active<T> () => GameObject.all.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();

		// Unity calls these methods whatever their access modifier.
		internal static void Call (object target, string method) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null);
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch> ();
		internal static KeyCode released;
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKeyUp (KeyCode key) => key == released;
	}

	public static class Physics {
		// Hits the nearest box collider under the ray's screen point.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			var box = PlayerLoop.Active<BoxCollider> ()
				.Where (b => Math.Abs (ray.origin.x - b.center.x) <= b.size.x / 2 && Math.Abs (ray.origin.y - b.center.y) <= b.size.y / 2)
				.OrderBy (b => b.center.z - b.size.z / 2).FirstOrDefault ();
			hit = new RaycastHit { transform = box?.gameObject.transform };
			return box != null;
		}
	}

	// Kept as key, tab, value lines in a plain text file, read again after each quit.
	public static class PlayerPrefs {
		const string Path = "PlayerPrefs.txt";
		internal static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists (Path)
			? File.ReadAllLines (Path).Select (line => line.Split ('\t', 2)).ToDictionary (pair => pair[0], pair => pair[1])
			: new Dictionary<string, string> ();

		public static bool HasKey (string key) => Prefs.ContainsKey (key);
		public static int GetInt (string key) => int.Parse (Prefs[key]);
		public static string GetString (string key) => Prefs[key];
		public static void SetInt (string key, int value) => Prefs[key] = value.ToString ();
		public static void SetString (string key, string value) => Prefs[key] = value;
		public static void Save () => File.WriteAllLines (Path, Prefs.Select (pair => pair.Key + "\t" + pair.Value));
	}

	// Static calls go by method name to JavaSide, which stands in for the app's own Java side.
	public class AndroidJavaClass {
		public AndroidJavaClass (string className) { }
		public void CallStatic (string methodName, params object[] args) => CallStatic<object> (methodName, args);
		public T CallStatic<T> (string methodName, params object[] args) => (T) typeof (JavaSide).GetMethod (methodName).Invoke (null, args);
	}

	public static class AndroidJNI {
		public static int AttachCurrentThread () => 0;
	}
}
