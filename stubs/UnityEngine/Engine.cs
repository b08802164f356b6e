// Stand-in for the Unity player's own work: scene loading, the frame loop with its physics and
// coroutines, and the few entries the host has (the build's scenes, running frames, pausing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		internal const float deltaTime = 0.02f;

		public static List<(string name, Action build)> scenes;
		public static readonly List<GameObject> objects = new ();
		internal static int frame;
		internal static int pendingLevel = -1;

		private static readonly List<(IEnumerator steps, float until)> routines = new ();
		private static readonly HashSet<(Collider2D, Collider2D)> touching = new ();

		/// <summary>
		/// All objects go, statics stay; every object of the new scene gets Awake before any gets Start.
		/// </summary>
		public static void Load (int index) {
			pendingLevel = -1;
			objects.Clear ();
			routines.Clear ();
			touching.Clear ();
			Application.loadedLevel = index;
			scenes[index].build ();
			Awake ();
		}

		public static void Run (float seconds) {
			for (int end = frame + Math.Max (1, (int)Math.Round (seconds / deltaTime)); frame < end; ) {
				frame++;
				Each ("FixedUpdate");
				Physics ();
				Each ("Update");
				Resume (false);
				Each ("LateUpdate");
				Resume (true);
				if (pendingLevel >= 0)
					Load (pendingLevel);
			}
		}

		public static void Pause (bool pause) {
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.enabled)
					Send (behaviour, "OnApplicationPause", pause);
		}

		internal static void Awake () {
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					Send (behaviour, "Awake");
				}
		}

		private static List<MonoBehaviour> Behaviours () {
			return objects.Where (obj => obj.activeInHierarchy).SelectMany (obj => obj.GetComponents<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Objects activated since the last frame get Awake, and new behaviours, with those that they
		/// make, Start before the message.
		/// </summary>
		private static void Each (string message) {
			Awake ();
			for (List<MonoBehaviour> fresh; (fresh = Behaviours ().FindAll (b => b.enabled && !b.started)).Count > 0; )
				foreach (MonoBehaviour behaviour in fresh) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.enabled && behaviour.started)
					Send (behaviour, message);
		}

		private static void Send (MonoBehaviour behaviour, string message, params object[] args) {
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (behaviour, args);
		}

		/// <summary>
		/// Moves each rigid body by its velocity, then sends the triggers of the colliders whose
		/// bounds began or stopped overlapping to the scripts of both objects.
		/// </summary>
		private static void Physics () {
			List<GameObject> active = objects.FindAll (obj => obj.activeInHierarchy);
			foreach (Rigidbody2D body in active.SelectMany (obj => obj.GetComponents<Rigidbody2D> ()))
				body.transform.position += (Vector3)(body.velocity * deltaTime);
			List<Collider2D> colliders = active.SelectMany (obj => obj.GetComponents<Collider2D> ()).ToList ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					bool overlap = Overlap (a.bounds, b.bounds);
					if (overlap ? touching.Add ((a, b)) : touching.Remove ((a, b))) {
						string message = overlap ? "OnTriggerEnter2D" : "OnTriggerExit2D";
						foreach (MonoBehaviour behaviour in a.gameObject.GetComponents<MonoBehaviour> ())
							Send (behaviour, message, b);
						foreach (MonoBehaviour behaviour in b.gameObject.GetComponents<MonoBehaviour> ())
							Send (behaviour, message, a);
					}
				}
		}

		private static bool Overlap (Bounds a, Bounds b) {
			return Math.Abs (a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs (a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
		}

		/// <summary>
		/// Runs a routine to its next wait: the next frame, its time to the nearest frame, or the end of
		/// the frame (NaN). All end with their scene.
		/// </summary>
		internal static void StartCoroutine (IEnumerator steps) {
			if (steps.MoveNext ())
				routines.Add ((steps, steps.Current is WaitForEndOfFrame ? float.NaN : Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds - deltaTime / 2 : 0)));
		}

		private static void Resume (bool endOfFrame) {
			foreach (var routine in routines.ToList ())
				if (endOfFrame ? float.IsNaN (routine.until) : Time.time > routine.until) {
					routines.Remove (routine);
					StartCoroutine (routine.steps);
				}
		}
	}

	public static class Application {

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel (Engine.scenes.FindIndex (scene => scene.name == name));
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	public static class Screen {

		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time {

		public static float time => Engine.frame * Engine.deltaTime;
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds {

		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
