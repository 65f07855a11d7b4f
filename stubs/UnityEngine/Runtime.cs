// Stand-in for Unity's runtime services: time, screen, platform and level loading, input, saved ints and coroutine waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public enum RuntimePlatform {
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WiiPlayer, WindowsEditor,
		IPhonePlayer, XBOX360, PS3, Android, NaCl, FlashPlayer
	}

	public static class Application {
		// The player sets it: Android in the Android build.
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static bool quit { get; private set; }

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit() {
			Console.WriteLine("quit");
			quit = true;
		}

		internal static void Reset() {
			quit = false;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// The input of one frame, set by Engine.Press and Engine.Key.
	public static class Input {
		internal static bool down;
		internal static bool up;
		internal static string key;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(string name) {
			return key == name;
		}

		public static bool GetKeyDown(KeyCode code) {
			return key == code.ToString().ToLowerInvariant();
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}

		// As on a touch screen, a press and a release are also touch 0 in the Android build.
		public static int touchCount {
			get { return Application.platform == RuntimePlatform.Android && (down || up) ? 1 : 0; }
		}

		public static Touch GetTouch(int index) {
			return new Touch { position = mousePosition, phase = down ? TouchPhase.Began : TouchPhase.Ended };
		}
	}

	// Ints kept in a file of "key value" lines, written at each SetInt.
	public static class PlayerPrefs {
		private static string file;
		private static Dictionary<string, int> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		private static Dictionary<string, int> Values() {
			if(values == null) {
				values = new Dictionary<string, int>();
				if(File.Exists(file)) {
					foreach(string line in File.ReadAllLines(file)) {
						string[] kv = line.Split(' ');
						values[kv[0]] = int.Parse(kv[1], CultureInfo.InvariantCulture);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key) {
			int value;
			return Values().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> kv in values) lines.Add(kv.Key + " " + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
