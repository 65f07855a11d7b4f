// Stand-in for Unity's components: physics bodies and colliders, renderer, camera, sound, animation, GUI text and textures.
using System;

namespace UnityEngine {

	public enum ForceMode { Impulse }

	// Mass 1: an impulse adds to the velocity; the engine moves the body each frame.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
		public bool isVisible { get; internal set; }
	}

	// Perspective, 60 degrees of vertical field of view, looking along +z; its rotation is left out.
	public class Camera : Component {
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 eye = transform.position;
			float depth = position.z - eye.z;
			float halfHeight = depth * (float)Math.Tan(Math.PI / 6);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3(0.5f + (position.x - eye.x) / (2 * halfWidth), 0.5f + (position.y - eye.y) / (2 * halfHeight), depth);
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public void PlayOneShot(AudioClip sound) {
			Console.WriteLine("sound " + sound.name);
		}

		public void Play() {
			Console.WriteLine("music " + clip.name);
		}
	}

	public class Animation : Component {
		private string playing;

		public void Play(string animationName) {
			playing = animationName;
		}

		public void Stop() {
			playing = null;
		}

		public bool IsPlaying(string animationName) {
			return playing == animationName;
		}
	}

	public class GUIText : Component {
		public string text = "";
		public Material material;
	}

	public class GUITexture : Component {
		public Texture texture;
		public Rect pixelInset;
	}
}
