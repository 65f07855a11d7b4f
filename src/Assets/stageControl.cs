using UnityEngine;
using System.Collections;

public class stageControl : MonoBehaviour {

	static public int Stage = 1;
	static public int PF = 0;   // PF=0:PC(MouseDrag Operation) , PF=1:iOS/Android , PF=2:Console

	private float baseW = 640;
	private float baseH = 960;
	public GUIStyle labelStyle;
	public GUIStyle labelStyleS;

	static public Vector3 msCalibration = new Vector3(0,0,0);
	static public Vector3 motionSensor;

	public GameObject messagePrefab;
	static public string messageStr;

	public Texture2D fadeinoutImage;
	private float fadeinoutAlpha = 1;

	void Awake() {
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXDashboardPlayer || Application.platform == RuntimePlatform.NaCl ||
		   Application.platform == RuntimePlatform.FlashPlayer) {
			PF = 0;
		} else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			PF = 1;
		} else if(Application.platform == RuntimePlatform.WiiPlayer || Application.platform == RuntimePlatform.PS3 || Application.platform == RuntimePlatform.XBOX360) {
			PF = 2;
		}
	}

	static public int State = 0;
	private float captionTimer = 3.0f;

	private int highStage = 0;
	static public int Score = 0;
	static public int Bird = 0;
	private int highScore = 0;
	private int highBird = 0;
	static public bool passFlag = false;

	public GameObject player;
	public Camera playerCamera;
	public GameObject wolfMessage;
	public GameObject stageCenter;
	private int mapRows = 100;
	private int mapCols = 9;
	public TextAsset mapCSV01;
	public TextAsset mapCSV02;
	public TextAsset mapCSV03;
	public TextAsset mapCSV04;
	public TextAsset mapCSV05;
	public TextAsset mapCSV06;
	public TextAsset mapCSV07;
	public TextAsset mapCSV08;
	public TextAsset mapCSV09;
	public TextAsset mapCSV10;
	public TextAsset mapCSV11;
	public TextAsset mapCSV12;
	public TextAsset mapCSV13;
	public TextAsset mapCSV14;
	public TextAsset mapCSV15;
	public TextAsset mapCSV16;
	public TextAsset mapCSV17;
	public TextAsset mapCSV18;
	public TextAsset mapCSV19;
	public TextAsset mapCSV20;
	public TextAsset mapCSV21;
	public TextAsset mapCSV22;
	public TextAsset mapCSV23;
	public TextAsset mapCSV24;
	public TextAsset mapCSV25;
	public TextAsset mapCSV26;
	public TextAsset mapCSV27;
	public TextAsset mapCSV28;
	public TextAsset mapCSV29;
	public TextAsset mapCSV30;
	public GameObject leafPrefab;
	public GameObject togePrefab;
	public GameObject block1Prefab;
	public GameObject block2_1Prefab;
	public GameObject block2_2Prefab;
	public GameObject block3_1Prefab;
	public GameObject block3_2Prefab;
	public GameObject block4Prefab;
	public GameObject fruit1Prefab;
	public GameObject fruit2Prefab;
	public GameObject fruit3Prefab;
	public GameObject birdPrefab;
	public GameObject flowerPrefab;
	public GameObject spiderPrefab;

	public Material bigbirdMaterial;
	public Texture2D bigbird1_1Texture;
	public Texture2D bigbird1_2Texture;
	public Texture2D bigbird1_3Texture;
	public Texture2D bigbird2_1Texture;
	public Texture2D bigbird2_2Texture;
	public Texture2D bigbird2_3Texture;
	public Texture2D bigbird3_1Texture;
	public Texture2D bigbird3_2Texture;
	public Texture2D bigbird3_3Texture;

	public Material wolfMaterial;
	public Texture2D wolf1_1Texture;
	public Texture2D wolf1_2Texture;
	public Texture2D wolf1_3Texture;

	/*
	0	無し
	1	葉っぱないもの
	2	葉っぱあるもの
	3	石ブロック1_1
	4	石ブロック1_2
	5	石ブロック1_3
	6	石ブロック1_4
	7	氷ブロック1_1
	8	氷ブロック1_2
	9	氷ブロック1_3
	10	氷ブロック1_4
	11	氷ブロック2_1
	12	氷ブロック2_2
	13	氷ブロック2_3
	14	氷ブロック2_4
	15	木ブロック1_1
	16	木ブロック1_2
	17	キャベツ1
	18	キャベツ2
	19	キャベツ3
	20	小鳥
	21	お花
	22	クモ
		*/

	void Start () {
		TextAsset myCSV = null;

		switch(Stage) {
		case 1:
			myCSV = mapCSV01;
			break;
		case 2:
			myCSV = mapCSV02;
			break;
		case 3:
			myCSV = mapCSV03;
			break;
		case 4:
			myCSV = mapCSV04;
			break;
		case 5:
			myCSV = mapCSV05;
			break;
		case 6:
			myCSV = mapCSV06;
			break;
		case 7:
			myCSV = mapCSV07;
			break;
		case 8:
			myCSV = mapCSV08;
			break;
		case 9:
			myCSV = mapCSV09;
			break;
		case 10:
			myCSV = mapCSV10;
			break;
		case 11:
			myCSV = mapCSV11;
			break;
		case 12:
			myCSV = mapCSV12;
			break;
		case 13:
			myCSV = mapCSV13;
			break;
		case 14:
			myCSV = mapCSV14;
			break;
		case 15:
			myCSV = mapCSV15;
			break;
		case 16:
			myCSV = mapCSV16;
			break;
		case 17:
			myCSV = mapCSV17;
			break;
		case 18:
			myCSV = mapCSV18;
			break;
		case 19:
			myCSV = mapCSV19;
			break;
		case 20:
			myCSV = mapCSV20;
			break;
		case 21:
			myCSV = mapCSV21;
			break;
		case 22:
			myCSV = mapCSV22;
			break;
		case 23:
			myCSV = mapCSV23;
			break;
		case 24:
			myCSV = mapCSV24;
			break;
		case 25:
			myCSV = mapCSV25;
			break;
		case 26:
			myCSV = mapCSV26;
			break;
		case 27:
			myCSV = mapCSV27;
			break;
		case 28:
			myCSV = mapCSV28;
			break;
		case 29:
			myCSV = mapCSV29;
			break;
		case 30:
			myCSV = mapCSV30;
			break;
		}

		string[] tempCSV = myCSV.text.Split('\n');
		int[,] myMap = new int[mapRows, tempCSV.Length];
		for(int i=0; i<tempCSV.Length; i++) {
			string[] cols = tempCSV[i].Split(',');
			if(cols.Length > 1) {
				for(int j=0; j<cols.Length; j++)
					myMap[j,i] = int.Parse(cols[j]);
			}
		}

		for(int x=0; x<mapRows; x++) {
			for(int z=0; z<mapCols; z++) {
				if(myMap[z,x] != 0) {
					GameObject blockObject = null;
					int height = 0;
					int displace = 0;
					switch(myMap[z,x]) {
					case 1:
						blockObject = leafPrefab;
						height = 0;
						displace = 0;
						break;
					case 2:
						blockObject = togePrefab;
						height = 2;
						displace = 0;
						break;
					case 3:
					case 4:
					case 5:
					case 6:
						blockObject = block1Prefab;
						height = 0;
						displace = -2;
						break;
					case 7:
					case 8:
						blockObject = block2_1Prefab;
						height = 0;
						displace = -2;
						break;
					case 9:
					case 10:
						blockObject = block2_2Prefab;
						height = 0;
						displace = -2;
						break;
					case 11:
					case 12:
						blockObject = block3_1Prefab;
						height = 0;
						displace = -2;
						break;
					case 13:
					case 14:
						blockObject = block3_2Prefab;
						height = 0;
						displace = -2;
						break;
					case 15:
					case 16:
						blockObject = block4Prefab;
						height = 0;
						displace = -2;
						break;
					case 17:
						blockObject = fruit1Prefab;
						height = 0;
						displace = 0;
						break;
					case 18:
						blockObject = fruit2Prefab;
						height = 0;
						displace = 0;
						break;
					case 19:
						blockObject = fruit3Prefab;
						height = 0;
						displace = 0;
						break;
					case 20:
						blockObject = birdPrefab;
						height = 0;
						displace = 0;
						break;
					case 21:
						blockObject = flowerPrefab;
						height = 0;
						displace = 0;
						break;
					case 22:
						blockObject = spiderPrefab;
						height = 0;
						displace = -5;
						break;
					}
					
					GameObject _object = (GameObject)Instantiate(blockObject, new Vector3((z-mapCols/2) * 10, -(x-mapRows/2-4) * 10 + height + 550, -50+displace), transform.rotation);
					_object.transform.parent = stageCenter.transform;
					
					switch(myMap[z,x]) {
					case 1:
						_object.transform.Rotate(270+Random.Range(-15,15), 180+Random.Range(-45,45), 0);
						break;
					case 2 :
						_object.transform.Rotate(270+Random.Range(-45,45), 0, 0);
						break;
					case 3:
						_object.tag = "Block1_1";
						break;
					case 4:
						_object.tag = "Block1_2";
						break;
					case 5:
						_object.tag = "Block1_3";
						break;
					case 6:
						_object.tag = "Block1_4";
						break;
					case 7:
						_object.tag = "Block2_1";
						break;
					case 8:
						_object.tag = "Block2_2";
						break;
					case 9:
						_object.tag = "Block2_3";
						break;
					case 10:
						_object.tag = "Block2_4";
						break;
					case 11:
						_object.tag = "Block3_1";
						break;
					case 12:
						_object.tag = "Block3_2";
						break;
					case 13:
						_object.tag = "Block3_3";
						break;
					case 14:
						_object.tag = "Block3_4";
						break;
					case 15:
						_object.tag = "Block4_1";
						break;
					case 16:
						_object.tag = "Block4_2";
						break;
					case 17 :
						_object.transform.Rotate(90, 180, 0);
						break;
					case 18 :
						_object.transform.Rotate(90, 180, 0);
						break;
					case 19 :
						_object.transform.Rotate(90, 180, 0);
						break;
					case 20 :
						_object.transform.Rotate(90, 180, 0);
						break;
					case 21 :
						_object.transform.Rotate(270, 0, 0);
						break;
					case 22 :
						_object.transform.Rotate(90, 180, 0);
						break;
					}
				}
			}
		}

		highStage = PlayerPrefs.GetInt("highStage");
		Score = 0;
		highScore = PlayerPrefs.GetInt("highScore"+Stage);
		Bird = 0;
		highBird = PlayerPrefs.GetInt("highBird"+Stage);
		StartCoroutine(PlayBigBirdAnimation());
		StartCoroutine(PlayWolfAnimation());

		State = 0;

		if(passFlag) {
			Vector3 cameraPosition = playerCamera.transform.localPosition;
			cameraPosition.y = 40;
			playerCamera.transform.localPosition = cameraPosition;
		}

		if(Stage >= 1 && Stage <= 10) {
			audio.clip = bgmStage1;
			audio.loop = true;
			audio.Play();
		} else if(Stage >= 11 && Stage <= 20) {
			audio.clip = bgmStage2;
			audio.loop = true;
			audio.Play();
		} else if(Stage >= 21 && Stage <= 30) {
			audio.clip = bgmStage3;
			audio.loop = true;
			audio.Play();
		}

		#if UNITY_ANDROID
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.BOTTOM_CENTER);
		#endif
	}


	void Update () {
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			audio.PlayOneShot(seBack);
			passFlag = false;
			Application.LoadLevel("Title");
			titleControl.State = 1;

			#if UNITY_ANDROID
			AdMobAndroid.destroyBanner();
			#endif
		}

		switch(State) {
		case 0:
			if(playerCamera.transform.localPosition.y > 40) {
				playerCamera.transform.Translate(0, -150 * Time.deltaTime, 0);
				Vector3 cameraPosition = playerCamera.transform.localPosition;
				cameraPosition.z = -150;
				playerCamera.transform.localPosition = cameraPosition;
			} else {
				State = 2;
			}
			break;
		case 2:
			captionTimer -= Time.deltaTime;
			if(captionTimer < 0) {
				State = 3;
				player.rigidbody.useGravity = true;
				wolfMessage.renderer.enabled = false;
			}
			break;
		case 3:
			playerCamera.transform.Translate(0, 13.5f * Time.deltaTime, 0);
			break;
		case 99:
			if(playerCamera.transform.localEulerAngles.x >= 300) {
				playerCamera.transform.Rotate(-3 * Time.deltaTime, 0, 0);
			} else {
				passFlag = false;
				Application.LoadLevel("Title");
				titleControl.State = 0;
				#if UNITY_ANDROID
				AdMobAndroid.destroyBanner();
				#endif
			}
			break;
		}

		if(State == 3) {
			if(playerCamera.transform.localPosition.y >= 1160) {
				player.rigidbody.useGravity = false;
				State = 98;
				Score += 1000 * Bird;
				messageStr = "1000*"+Bird;
				DrawMessage(player);
				audio.clip = bgmClear;
				audio.loop = false;
				audio.Play();
			}
		}
	}

	void OnGUI() {
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / baseW, Screen.height / baseH, 1));

		switch(State) {
		case 0:
			if((int)(Time.time * 3) % 2 == 0) {
				GUI.Label(new Rect(2, 2, baseW, baseH), "STAGE " + Stage + "\n\n", labelStyleS);
				GUI.Label(new Rect(0, 0, baseW, baseH), "STAGE " + Stage + "\n\n", labelStyle);
			}
			if(fadeinoutAlpha > 0) {
				fadeinoutAlpha += -0.1f * Time.deltaTime;
				var prevColor1 = GUI.color;
				prevColor1.a = Mathf.Clamp01(fadeinoutAlpha);
				GUI.color = prevColor1;	//これが半透明画像給のキモ
				GUI.DrawTexture(new Rect(0,0, baseW,baseH), fadeinoutImage);

				var prevColor3 = GUI.color;
				prevColor3.a = Mathf.Clamp01(1.0f);
				GUI.color = prevColor3; //必ず忘れずに元に戻す
			}
			break;
		case 1: case 2:
			if(captionTimer > 1.0f) {
				GUI.Label(new Rect(2, 2, baseW, baseH), "STAGE " + Stage + "\n\n", labelStyleS);
				GUI.Label(new Rect(0, 0, baseW, baseH), "STAGE " + Stage + "\n\n", labelStyle);
				if((int)(Time.time * 3) % 2 == 0) {
					GUI.Label(new Rect(2, 2, baseW, baseH), "\n\n- PLEASE HELP THE LITTLE BIRDS -", labelStyleS);
					GUI.Label(new Rect(0, 0, baseW, baseH), "\n\n- PLEASE HELP THE LITTLE BIRDS -", labelStyle);
				}
			} else {
				wolfMessage.renderer.enabled = true;
				GUI.Label(new Rect(2, 2, baseW, baseH), "GOOD LUCK!", labelStyleS);
				GUI.Label(new Rect(0, 0, baseW, baseH), "GOOD LUCK!", labelStyle);
			}
			break;
		case 98:
			var prevColor4 = GUI.color;
			prevColor4.a = Mathf.Clamp01(0.5f);
			GUI.color = prevColor4;	//これが半透明画像給のキモ
			GUI.DrawTexture(new Rect(0,0, baseW,baseH), fadeinoutImage);

			var prevColor5 = GUI.color;
			prevColor5.a = Mathf.Clamp01(0.5f);
			GUI.color = prevColor5;	//これが半透明画像給のキモ
			GUI.DrawTexture(new Rect(0,240, baseW,480), fadeinoutImage);

			var prevColor6 = GUI.color;
			prevColor6.a = Mathf.Clamp01(1.0f);
			GUI.color = prevColor6; //必ず忘れずに元に戻す

			GUI.Label(new Rect(0,300,baseW,28), "STAGE CLEARED!", labelStyle);
			for(int i=0; i<3; i++) {
				if(i < Bird) GUI.DrawTexture(new Rect(190+(i*100),380,birdLIcon.width,birdLIcon.height), birdLIcon);
				else GUI.DrawTexture(new Rect(190+(i*100),380,birdLEmptyIcon.width,birdLEmptyIcon.height), birdLEmptyIcon);
			}
			if(GUI.Button(new Rect(230,520,continueButton.width,continueButton.height), continueButton, labelStyle)) {
				audio.PlayOneShot(seButton);
				passFlag = true;
				Application.LoadLevel("Stage");
			}
			if(GUI.Button(new Rect(350,520,nextButton.width,nextButton.height), nextButton, labelStyle)) {
				audio.PlayOneShot(seButton);
				if(Score > highScore) {
					highScore = Score;
					PlayerPrefs.SetInt("highScore"+Stage, highScore);
				}
				if(Bird > highBird) {
					highBird = Bird;
					PlayerPrefs.SetInt("highBird"+Stage, Bird);
				}

				Stage = Stage + 1;
				if(Stage > highStage) PlayerPrefs.SetInt("highStage", Stage);

				if(Stage >= 31) {
					passFlag = false;
					Application.LoadLevel("Title");
					titleControl.State = 5;
				} else {
					passFlag = false;
					Application.LoadLevel("Stage");
				}

				#if UNITY_ANDROID
				AdMobAndroid.destroyBanner();
				#endif
			}
			break;
		case 99:
			if(playerCamera.transform.localEulerAngles.x <= 330) {
				fadeinoutAlpha += 0.1f * Time.deltaTime;
				var prevColor7 = GUI.color;
				prevColor7.a = Mathf.Clamp01(fadeinoutAlpha);
				GUI.color = prevColor7;	//これが半透明画像給のキモ
				GUI.DrawTexture(new Rect(0,0, baseW,baseH), fadeinoutImage);

				var prevColor8 = GUI.color;
				prevColor8.a = Mathf.Clamp01(1.0f);
				GUI.color = prevColor8; //必ず忘れずに元に戻す
			}
			GUI.Label(new Rect(2, 2, baseW, baseH), "GAME OVER", labelStyleS);
			GUI.Label(new Rect(0, 0, baseW, baseH), "GAME OVER", labelStyle);
			if(GUI.Button(new Rect(280,520,continueButton.width,continueButton.height), continueButton, labelStyle)) {
				audio.PlayOneShot(seButton);
				passFlag = true;
				Application.LoadLevel("Stage");
			}
			break;
		}

		if(GUI.Button(new Rect(550,10,backButton.width,backButton.height), backButton, labelStyle)) {
			audio.PlayOneShot(seBack);
			passFlag = false;
			Application.LoadLevel("Title");
			titleControl.State = 1;

			#if UNITY_ANDROID
			AdMobAndroid.destroyBanner();
			#endif
		}

		if(State == 3) {
			if(GUI.Button(new Rect(550,100,continueButton.width,continueButton.height), continueButton, labelStyle)) {
				audio.PlayOneShot(seBack);
				passFlag = true;
				Application.LoadLevel("Stage");
			}
		}

		string dispStr = ("00000000"+Score).Substring(("00000000"+Score).Length - 8);
		string dispStr2;
		if(Score > highScore) dispStr2 = ("00000000"+Score).Substring(("00000000"+Score).Length - 8);
		else dispStr2 = ("00000000"+highScore).Substring(("00000000"+highScore).Length - 8);

		GUI.DrawTexture(new Rect(10,10,scoreIcon.width,scoreIcon.height), scoreIcon);
		GUI.Label(new Rect(47,12,180,28), dispStr, labelStyleS);
		GUI.Label(new Rect(45,10,180,28), dispStr, labelStyle);
		GUI.DrawTexture(new Rect(245,10,highscoreIcon.width,highscoreIcon.height), highscoreIcon);
		GUI.Label(new Rect(282,12,180,28), dispStr2, labelStyleS);
		GUI.Label(new Rect(280,10,180,28), dispStr2, labelStyle);

		for(int i=0; i<3; i++) {
			if(i < Bird) GUI.DrawTexture(new Rect(10+i*32,42,birdMIcon.width,birdMIcon.height), birdMIcon);
			else GUI.DrawTexture(new Rect(10+i*32,42,birdMEmptyIcon.width,birdMEmptyIcon.height), birdMEmptyIcon);
		}
	}

	public Texture2D referenceButton;
	public Texture2D nextButton;
	public Texture2D backButton;
	public Texture2D continueButton;
	public Texture2D scoreIcon;
	public Texture2D highscoreIcon;
	public Texture2D birdMIcon;
	public Texture2D birdMEmptyIcon;
	public Texture2D birdLIcon;
	public Texture2D birdLEmptyIcon;

	public AudioClip bgmStage1;
	public AudioClip bgmStage2;
	public AudioClip bgmStage3;
	public AudioClip bgmClear;
	public AudioClip seButton;
	public AudioClip seBack;

	public void DrawMessage(GameObject go) {
		GameObject star = (GameObject)Instantiate(messagePrefab, transform.position, transform.rotation);
		star.guiText.text = messageStr;
		star.transform.position = playerCamera.WorldToViewportPoint(go.transform.position + Vector3.up);
	}

	IEnumerator PlayBigBirdAnimation() {
		int loopCount = 0;
		while( true ) {
			if(player.transform.localPosition.x < -20) {
				switch(loopCount) {
				case 0:
					bigbirdMaterial.mainTexture = bigbird1_1Texture;
					yield return new WaitForSeconds(2f);
					break;
				case 1:
					bigbirdMaterial.mainTexture = bigbird1_2Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				case 2:
					bigbirdMaterial.mainTexture = bigbird1_3Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				}
			} else if(player.transform.localPosition.x > 20) {
				switch(loopCount) {
				case 0:
					bigbirdMaterial.mainTexture = bigbird3_1Texture;
					yield return new WaitForSeconds(2f);
					break;
				case 1:
					bigbirdMaterial.mainTexture = bigbird3_2Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				case 2:
					bigbirdMaterial.mainTexture = bigbird3_3Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				}
			} else {
				switch(loopCount) {
				case 0:
					bigbirdMaterial.mainTexture = bigbird2_1Texture;
					yield return new WaitForSeconds(2f);
					break;
				case 1:
					bigbirdMaterial.mainTexture = bigbird2_2Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				case 2:
					bigbirdMaterial.mainTexture = bigbird2_3Texture;
					yield return new WaitForSeconds(0.2f);
					break;
				}
			}
			loopCount++;
			if(loopCount >= 3) loopCount = 0;
		}
	}

	IEnumerator PlayWolfAnimation() {
		int loopCount = 0;
		while( true ) {
			switch(loopCount) {
			case 0:
				wolfMaterial.mainTexture = wolf1_1Texture;
				yield return new WaitForSeconds(0.5f);
				break;
			case 1:
				wolfMaterial.mainTexture = wolf1_2Texture;
				yield return new WaitForSeconds(0.2f);
				break;
			case 2:
				wolfMaterial.mainTexture = wolf1_3Texture;
				yield return new WaitForSeconds(0.2f);
				break;
			case 3:
				wolfMaterial.mainTexture = wolf1_2Texture;
				yield return new WaitForSeconds(0.2f);
				break;
			}
			loopCount++;
			if(loopCount >= 4) loopCount = 0;
		}
	}

}
