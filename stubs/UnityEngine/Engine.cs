// Stand-in for Unity's player loop: what the host program (stubs/Player) drives the game with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float step = 1 / 30f;
		public const float gravity = -9.81f;

		// The objects of the loaded level, in their order of creation.
		public static List<GameObject> scene = new List<GameObject>();
		// The draw calls of the last OnGUI, as the player's screen lines.
		public static List<string> drawn = new List<string>();
		// Builds the objects of the level it is named.
		public static Action<string> sceneBuilder;

		internal static string pendingLevel;
		internal static List<(GameObject, float)> destroys = new List<(GameObject, float)>();
		private static List<Routine> routines = new List<Routine>();
		private static HashSet<(Rigidbody, Collider)> contacts = new HashSet<(Rigidbody, Collider)>();
		private static int frame;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		public static void Reset() {
			frame = 0;
			Time.time = 0;
			pendingLevel = null;
			drawn.Clear();
			Application.Reset();
			Unload();
		}

		private static void Unload() {
			scene.Clear();
			routines.Clear();
			contacts.Clear();
			destroys.Clear();
		}

		public static void LoadLevel(string name) {
			Unload();
			Console.WriteLine("level " + name);
			sceneBuilder(name);
			foreach(GameObject o in scene.ToArray()) Awake(o);
		}

		internal static void Awake(GameObject o) {
			foreach(MonoBehaviour b in o.Behaviours()) Call(b, "Awake", null);
		}

		// A press (or release) at screen pixel (x, y), origin top left: one frame.
		public static void Press(bool down, float x, float y) {
			Input.down = down;
			Input.up = !down;
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Frame();
		}

		public static void Key(string name) {
			Input.key = name;
			Frame();
		}

		public static void Frame() {
			frame++;
			Time.time = frame * step;
			GameObject[] objects = scene.ToArray();
			foreach(GameObject o in objects) {
				foreach(MonoBehaviour b in o.Behaviours()) {
					if(!b.started) {
						b.started = true;
						Call(b, "Start", null);
					}
				}
			}
			foreach(GameObject o in objects) {
				if(scene.Contains(o)) {
					foreach(MonoBehaviour b in o.Behaviours()) Call(b, "Update", null);
				}
			}
			foreach(Routine r in routines.ToArray()) {
				if(!scene.Contains(r.owner.gameObject)) routines.Remove(r);
				else if(r.frame < frame && r.time <= Time.time + 0.0001f) Advance(r);
			}
			Physics();
			Visibility();
			drawn.Clear();
			foreach(GameObject o in scene.ToArray()) {
				foreach(MonoBehaviour b in o.Behaviours()) Call(b, "OnGUI", null);
			}
			foreach((GameObject, float) d in destroys.ToArray()) {
				if(d.Item2 <= Time.time + 0.0001f) {
					// The object is only taken out of the scene; no OnDestroy is sent here, unlike
					// Unity, which calls it on the scripts of a destroyed object.
					scene.Remove(d.Item1);
					destroys.Remove(d);
				}
			}
			Input.down = false;
			Input.up = false;
			Input.key = null;
			if(pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				LoadLevel(name);
			}
		}

		// Runs to the first yield at once.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		private static void Advance(Routine r) {
			if(!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
		}

		// Gravity, impulses and contacts: a body touches a collider whose centre is less than 10 units away on each axis.
		private static void Physics() {
			foreach(GameObject o in scene.ToArray()) {
				Rigidbody body = o.rigidbody;
				if(body == null) continue;
				if(body.useGravity) body.velocity.y += gravity * step;
				o.transform.position = o.transform.position + new Vector3(body.velocity.x * step, body.velocity.y * step, body.velocity.z * step);
				foreach(GameObject other in scene.ToArray()) {
					Collider c = other.GetComponent<Collider>();
					if(c == null || other == o) continue;
					Vector3 d = other.transform.position - o.transform.position;
					if(Math.Abs(d.x) >= 10 || Math.Abs(d.y) >= 10 || Math.Abs(d.z) >= 10) {
						// Leaving a collider's range sends no OnTriggerExit or OnCollisionExit
						// here, unlike Unity, which sends the exit message when a contact ends.
						contacts.Remove((body, c));
					} else if(contacts.Add((body, c))) {
						foreach(MonoBehaviour b in o.Behaviours()) {
							if(c.isTrigger) Call(b, "OnTriggerEnter", c);
							else Call(b, "OnCollisionEnter", new Collision { gameObject = other });
						}
					}
				}
			}
		}

		// A renderer is visible while its object's centre is inside the camera's view.
		private static void Visibility() {
			Camera camera = null;
			foreach(GameObject o in scene) {
				if(camera == null) camera = o.GetComponent<Camera>();
			}
			foreach(GameObject o in scene.ToArray()) {
				Renderer r = o.renderer;
				if(r == null) continue;
				bool seen = false;
				if(camera != null && r.enabled) {
					Vector3 v = camera.WorldToViewportPoint(o.transform.position);
					seen = v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0;
				}
				// Only leaving the view is reported: a renderer coming into view gets no
				// OnBecameVisible here, unlike Unity, which sends it.
				if(r.isVisible && !seen) {
					foreach(MonoBehaviour b in o.Behaviours()) Call(b, "OnBecameInvisible", null);
				}
				r.isVisible = seen;
			}
		}

		// Message methods may be private.
		internal static void Call(MonoBehaviour b, string methodName, object arg) {
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
		}

		public static string Quote(string text) {
			return "\"" + text.Replace("\n", "\\n") + "\"";
		}

		public static string Number(float value) {
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
