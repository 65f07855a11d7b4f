// The player: the host program in Unity's place. It builds the scenes "Title" and "Stage" as their scene files would
// hold them, runs frames from the commands on standard input and prints what the game does.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		string prefs = "PlayerPrefs.prefs";
		for(int i = 0; i + 1 < args.Length; i++) {
			if(args[i] == "--prefs") prefs = args[i + 1];
		}
		Start(prefs);
		string line;
		while(!Application.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start(string prefs) {
		#if UNITY_ANDROID
		Application.platform = RuntimePlatform.Android;
		#endif
		PlayerPrefs.path = prefs;
		Engine.Reset();
		Engine.sceneBuilder = Build;
		Engine.LoadLevel("Title");
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		switch(words[0]) {
		case "down":
		case "up":
			Engine.Press(words[0] == "down", Number(words[1]), Number(words[2]));
			break;
		case "key":
			Engine.Key(words[1]);
			break;
		case "wait":
			for(int n = (int)Math.Round(Number(words[1]) / Engine.step); n > 0 && !Application.quit; n--) Engine.Frame();
			break;
		case "screen":
			ShowScreen();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void ShowScreen() {
		foreach(string line in Engine.drawn) Console.WriteLine(line);
		foreach(GameObject o in Engine.scene) {
			Vector3 p = o.transform.position;
			GUIText text = o.GetComponent<GUIText>();
			if(text != null) Console.WriteLine("guitext " + Engine.Quote(text.text) + " " + Engine.Number(p.x) + " " + Engine.Number(p.y));
			GUITexture picture = o.GetComponent<GUITexture>();
			if(picture != null && picture.texture != null) {
				Rect r = picture.pixelInset;
				Console.WriteLine("guitexture " + picture.texture.name + " " + Engine.Number(r.x) + " " + Engine.Number(r.y) + " " + Engine.Number(r.width) + " " + Engine.Number(r.height));
			}
			Renderer shown = o.renderer;
			if(shown != null && shown.isVisible) {
				Texture t = shown.material.mainTexture;
				Console.WriteLine("object " + o.name + " " + o.tag + " " + Engine.Number(p.x) + " " + Engine.Number(p.y) + " " + Engine.Number(p.z) + " " + (t == null ? "none" : t.name));
			}
		}
	}

	private static void Build(string level) {
		if(level == "Title") BuildTitle();
		else if(level == "Stage") BuildStage();
	}

	private static void BuildTitle() {
		GameObject title = new GameObject("Title");
		titleControl control = title.AddComponent<titleControl>();
		title.AddComponent<AudioSource>();
		Fill(control);
		for(int i = 1; i <= 5; i++) {
			GUITexture story = new GameObject("storyTexture" + i).AddComponent<GUITexture>();
			typeof(titleControl).GetField("storyTexture" + i).SetValue(control, story);
		}
	}

	private static void BuildStage() {
		GameObject control = new GameObject("Control");
		stageControl stage = control.AddComponent<stageControl>();
		control.AddComponent<AudioSource>();
		Fill(stage);
		GameObject pig = Place(new GameObject("pig"), 0, 30, -50);
		stagePig pigScript = pig.AddComponent<stagePig>();
		Fill(pigScript);
		pig.AddComponent<Rigidbody>().useGravity = false;
		pig.AddComponent<Collider>();
		Show(pig, pigScript.pig1Material);
		pig.AddComponent<AudioSource>();
		GameObject eye = Place(new GameObject("Camera"), 0, 1160, -150);
		eye.transform.localEulerAngles = new Vector3(350, 0, 0);
		Camera camera = eye.AddComponent<Camera>();
		Show(Place(new GameObject("wolf"), 30, 10, -50), stage.wolfMaterial);
		GameObject wolfMessage = Show(Place(new GameObject("wolfMessage"), 30, 30, -50), Blank("wolfMessage"));
		Show(Place(new GameObject("bigbird"), 0, 1120, -50), stage.bigbirdMaterial);
		stage.player = pig;
		stage.playerCamera = camera;
		stage.wolfMessage = wolfMessage;
		stage.stageCenter = new GameObject("stageCenter");
		pigScript.playerCamera = camera;
		pigScript.pigParticle = Prefab("pigParticle");

		stage.leafPrefab = Prefab("leaf", "Leaf", false);
		stage.togePrefab = Prefab("toge", "Toge", false);
		stage.block1Prefab = Prefab("block1", "Untagged", false);
		stage.block2_1Prefab = Prefab("block2_1", "Untagged", false);
		stage.block2_2Prefab = Prefab("block2_2", "Untagged", false);
		stage.block3_1Prefab = Prefab("block3_1", "Untagged", false);
		stage.block3_2Prefab = Prefab("block3_2", "Untagged", false);
		stage.block4Prefab = Prefab("block4", "Untagged", false);
		stage.fruit1Prefab = Prefab("fruit1", "Fruit1", true);
		stage.fruit2Prefab = Prefab("fruit2", "Fruit2", true);
		stage.fruit3Prefab = Prefab("fruit3", "Fruit3", true);
		stage.birdPrefab = Prefab("bird", "Bird1", true);
		stage.flowerPrefab = Prefab("flower", "Flower", false);
		stage.flowerPrefab.AddComponent<Animation>();
		stage.spiderPrefab = Prefab("spider", "Spider", true);
		stage.spiderPrefab.AddComponent<Animation>();
		stage.messagePrefab = Prefab("message");
		stage.messagePrefab.AddComponent<GUIText>().material = new Material { name = "message" };
		stage.messagePrefab.AddComponent<stageMessage>();
	}

	// Every texture, sound and material field gets a blank placeholder named after it; each map its stage's file.
	private static void Fill(MonoBehaviour script) {
		foreach(FieldInfo f in script.GetType().GetFields()) {
			if(f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(80, 80) { name = f.Name });
			else if(f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			else if(f.FieldType == typeof(Material)) f.SetValue(script, new Material { name = f.Name });
			else if(f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
			else if(f.FieldType == typeof(TextAsset)) {
				string map = Path.Combine(AppContext.BaseDirectory, "Maps", "stage" + f.Name.Substring(6) + ".csv");
				f.SetValue(script, new TextAsset { name = f.Name, text = File.ReadAllText(map) });
			}
		}
	}

	private static GameObject Place(GameObject o, float x, float y, float z) {
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	private static GameObject Show(GameObject o, Material material) {
		o.AddComponent<Renderer>().material = material;
		return o;
	}

	private static Material Blank(string name) {
		return new Material { name = name, mainTexture = new Texture2D(80, 80) { name = name } };
	}

	// Prefabs are not in the scene until instantiated.
	private static GameObject Prefab(string name) {
		GameObject o = new GameObject(name);
		Engine.scene.Remove(o);
		return o;
	}

	private static GameObject Prefab(string name, string tag, bool trigger) {
		GameObject o = Show(Prefab(name), Blank(name));
		o.tag = tag;
		o.AddComponent<Collider>().isTrigger = trigger;
		return o;
	}
}
