// Stand-in for Unity's immediate-mode GUI: each draw call of the frame's OnGUI is kept as a line for the player's screen.
namespace UnityEngine {

	public class GUIStyle {
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static Color color = new Color(1, 1, 1, 1);

		// Pressed in the frame in which the button is released inside its rect.
		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return Pressed(position, image.name);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Pressed(position, Engine.Quote(text));
		}

		private static bool Pressed(Rect position, string shown) {
			Engine.drawn.Add("button " + shown + " " + Place(position, true));
			if(!Input.up) return false;
			float x = (Input.mousePosition.x - matrix.translation.x) / matrix.scale.x;
			float y = (Screen.height - Input.mousePosition.y - matrix.translation.y) / matrix.scale.y;
			return x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Engine.drawn.Add("label " + Engine.Quote(text) + " " + Place(position, false));
		}

		public static void DrawTexture(Rect position, Texture image) {
			Engine.drawn.Add("texture " + image.name + " " + Place(position, true));
		}

		private static string Place(Rect r, bool size) {
			string at = Engine.Number(matrix.translation.x + r.x * matrix.scale.x) + " " + Engine.Number(matrix.translation.y + r.y * matrix.scale.y);
			return size ? at + " " + Engine.Number(r.width * matrix.scale.x) + " " + Engine.Number(r.height * matrix.scale.y) : at;
		}
	}
}
