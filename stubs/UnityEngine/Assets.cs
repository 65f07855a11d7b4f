// Stand-in for Unity's assets: textures, materials, sound clips and text files.
namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object {
	}

	public class TextAsset : Object {
		public string text;
	}
}
