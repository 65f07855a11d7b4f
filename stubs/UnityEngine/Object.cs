// Stand-in for Unity's object model: Object, GameObject, Component, Transform and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t) {
			// Only game objects can be destroyed here: a component fails this cast, unlike Unity,
			// which removes just that component from its object.
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			foreach(Component c in source.components) {
				// The copy is shallow, so a field that refers to another component or object of
				// the source still points at the source, unlike Unity, which remaps such
				// references to the clone.
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parent = null;
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			foreach(MonoBehaviour b in copy.Behaviours()) b.started = false;
			Engine.Awake(copy);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A new object is in the scene; the player takes prefabs out of it (Engine.scene).
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) {
				if(c is T t) return t;
			}
			return null;
		}

		internal List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(Component c in components) {
				if(c is MonoBehaviour b) list.Add(b);
			}
			return list;
		}

		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) {
			return Engine.scene.Find(o => o.name == name);
		}

		public void SendMessage(string methodName, object value) {
			// A message that no behaviour defines is passed over silently here, unlike Unity,
			// whose default requires a receiver and logs an error.
			foreach(MonoBehaviour b in Behaviours()) Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	// Positions add up along the parents; rotations are kept as angles only.
	public class Transform : Component {
		public Vector3 localPosition;
		private Vector3 angles;
		private Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}

		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		private static float Wrap(float a) {
			return a - 360 * (float)System.Math.Floor(a / 360);
		}

		public Quaternion rotation {
			get { return new Quaternion(angles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void Translate(float x, float y, float z) {
			localPosition = localPosition + new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z) {
			localEulerAngles = angles + new Vector3(x, y, z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine_Auto(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}
}
