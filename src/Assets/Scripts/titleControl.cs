/*
 * Runs the title scene as a small state machine on the static State: 0 is the title, 1 the stage
 * grid, 2 the opening story, 5 the ending story and 99 the credits. Start loads saved progress
 * from PlayerPrefs into highStage, highBird and the two totals. OnGUI draws the screen for the
 * current state on each GUI pass and uses those values to decide which stage buttons and bird
 * icons appear. Update handles only the Android back key. States 2 and 5 each start a coroutine
 * once, guarded by a flag. The coroutine animates five GUITextures, then either loads the Stage
 * scene or switches to the credits and reloads progress by calling Start again.
 */
using UnityEngine;
using System.Collections;

public class titleControl : MonoBehaviour{

	/// <summary>
	/// Design resolution of the layout. Every Rect in OnGUI is in these 640×960 units, and the GUI
	/// matrix scales them to the real screen.
	/// </summary>
	private float baseW = 640;
	private float baseH = 960;
	public GUIStyle labelStyle;
	public GUIStyle labelStyleS;
	/// <summary>
	/// Counts presses on the invisible corner button of the stage grid; the 30th and 60th presses
	/// change saved progress. It is an instance field, so each new load of the scene starts it
	/// again at 0.
	/// </summary>
	private int urawaza = 0;
	
	/// <summary>
	/// Current screen of the title state machine. Being static, it keeps its value across scene
	/// loads, so whatever it holds when this scene starts decides which screen appears first.
	/// </summary>
	static public int State;
	/// <summary>
	/// Highest stage whose button is shown, clamped to 1–30 in Start; the grid draws this stage and
	/// every lower one.
	/// </summary>
	private int highStage = 1;
	/// <summary>
	/// Per-stage bird counts, with index 0 for stage 1, loaded from the keys highBird1 to
	/// highBird32. Each value is also the number of bird icons drawn under that stage's button.
	/// </summary>
	static public int[] highBird = new int[32];
	/// <summary>
	/// Sum of the saved highScore1 to highScore32 values, shown as an eight-digit total on the
	/// stage grid.
	/// </summary>
	private int totalScore = 0;
	/// <summary>
	/// Sum of all highBird entries, shown as TOTAL-BIRD on the stage grid.
	/// </summary>
	private int totalBird = 0;
	
	/// <summary>
	/// titleImage1 is the title background; titleImage2 is shared by the stage grid and the
	/// credits.
	/// </summary>
	public Texture2D titleImage1;
	public Texture2D titleImage2;
	
	public Texture2D playButton;
	public Texture2D backButton;
	public Texture2D informationButton;
	
	public Texture2D stageButton;
	public Texture2D gamecenterButton;
	
	public Texture2D birdSIcon;
	
	public Texture2D openingImage1_1;
	public Texture2D openingImage1_2;
	public Texture2D openingImage1_3;
	public Texture2D openingImage1_4;
	public Texture2D openingImage1_5;

	public Texture2D endingImage1_1;
	public Texture2D endingImage1_2;
	public Texture2D endingImage1_3;
	public Texture2D endingImage1_4;
	
	/// <summary>
	/// Five full-screen GUITextures shared by both story coroutines. Each coroutine clears and
	/// re-centres them before filling them one by one.
	/// </summary>
	public GUITexture storyTexture1;
	public GUITexture storyTexture2;
	public GUITexture storyTexture3;
	public GUITexture storyTexture4;
	public GUITexture storyTexture5;

	/// <summary>
	/// Set while the opening coroutine runs, so that OnGUI, which is called many times per frame,
	/// starts it only once. It is cleared when the opening ends or is skipped.
	/// </summary>
	private bool storyFlag1 = false;
	private bool storyFlag2 = false;
	private bool storyFlag3 = false;
	/// <summary>
	/// Same guard for the ending coroutine in state 5.
	/// </summary>
	private bool storyFlag4 = false;

	public AudioClip bgmOpening;
	public AudioClip bgmEnding;
	public AudioClip seButton;
	public AudioClip seBack;

	public void Awake(){
	}
	
	static public void ProcessGamecenter(bool success){
	}
	
	public void Start(){
		// GetInt returns 0 for a missing key, so a fresh install reads 0 here and the clamp below
		// turns it into 1; a stored 45 would become 30.
		highStage=PlayerPrefs.GetInt("highStage");
		if(highStage <= 0){highStage = 1;}else if(highStage >= 31){highStage = 30;}
		totalScore = 0;
		totalBird = 0;
		// Scores and birds are read for all 32 array slots with 1-based keys, so slot i uses the
		// key suffix i+1.
		for(var i=0;i<highBird.Length;i++){
			totalScore = totalScore + PlayerPrefs.GetInt("highScore"+(i+1));	
		}
		for(var i=0;i<highBird.Length;i++){
			highBird[i] = PlayerPrefs.GetInt("highBird"+(i+1));
			totalBird = totalBird + highBird[i];
		}
	}
	
	/// <summary>
	/// Only the Android back key is handled here; all taps go through OnGUI.
	/// </summary>
	public void Update(){
		switch(State){
			case 0:
				// On the title screen, back plays the back sound and quits the application.
				if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown("escape")){
					audio.PlayOneShot(seBack);
					Application.Quit();
				}
			break;
			
			case 1:
			// The stage grid and the credits share the same back behaviour: return to the title.
			case 99:
				if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown("escape")){
					audio.PlayOneShot(seBack);
					State=0;
				}
			break;
		}
	}
	
	public void OnGUI(){
		//拡大用
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,
				new Vector3(Screen.width/baseW,Screen.height/baseH,1.0f)	);
		// GUI.matrix above scales the 640×960 layout to the screen. On a 1280×1920 display both
		// factors are 2, so a button at (120,780) lands at (240,1560). Everything below is given
		// in layout units.
		switch(State){
			case 0:
				GUI.DrawTexture(new Rect(0,0,baseW,baseH),titleImage1);
				// Play leads to the stage grid (1), and the information button leads to the
				// credits (99).
				if(GUI.Button(new Rect(120,780,playButton.width,playButton.height),playButton,labelStyle)){
					audio.PlayOneShot(seButton);
					State=1;
				}
				if(GUI.Button(new Rect(550,10,informationButton.width,informationButton.height),informationButton,labelStyle)){
					audio.PlayOneShot(seButton);
					State=99;
				}
				// Each label is drawn twice: first with labelStyleS two units down and right, then
				// with labelStyle at the base position, so the second copy overlays the first.
				GUI.Label(new Rect(2,922,baseW,28),"RALVAZA / MELRETRA INTERNATIONAL",labelStyleS);
				GUI.Label(new Rect(0,920,baseW,28),"RALVAZA / MELRETRA INTERNATIONAL",labelStyle);
			break;
			
			case 1:
				GUI.DrawTexture(new Rect(0,0,baseW,baseH),titleImage2);
				if(GUI.Button(new Rect(550,10,backButton.width,backButton.height),backButton,labelStyle)){
					audio.PlayOneShot(seBack);
					State=0;
				}
				GUI.Label(new Rect(2,42,baseW,28),"SELECT STAGE",labelStyleS);
				GUI.Label(new Rect(0,40,baseW,28),"SELECT STAGE",labelStyle);
				
				// j is shared by every icon loop below because the cases run into one another
				// through goto.
				int j;
				// Cases fall through with goto from highStage down to 1, so stages 1..highStage
				// are drawn; with highStage 7 the switch enters case 7 and draws 7, 6, 5, 4, 3, 2,
				// 1. Buttons sit in rows of five at x 50, 160, 270, 380 and 490, starting at y 150
				// for stages 1–5, each row 110 units lower than the one before.
				switch(highStage){
					case 30:
						if(GUI.Button(new Rect(490,700,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							// Choosing a stage stores its number in stageControl.Stage before the
							// scene named Stage is loaded.
							stageControl.Stage = 30;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,710,90,28),"30",labelStyle);
						// highBird[29] holds stage 30's count. One icon is drawn per bird at x 494
						// + 27·j, 50 units below the button top, so 3 birds put icons at 494, 521
						// and 548.
						for(j=0;j<highBird[29];j++){
							GUI.DrawTexture(new Rect(494+(j*27),750,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						// goto case 29 continues with the next lower stage; the same pattern
						// repeats down to case 1.
						goto case 29;
					case 29:
						if(GUI.Button(new Rect(380,700,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 29;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,710,90,28),"29",labelStyle);
						for(j=0;j<highBird[28];j++){
							GUI.DrawTexture(new Rect(384+(j*27),750,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 28;
					case 28:
						if(GUI.Button(new Rect(270,700,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 28;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,710,90,28),"28",labelStyle);
						for(j=0;j<highBird[27];j++){
							GUI.DrawTexture(new Rect(274+(j*27),750,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 27;
					case 27:
						if(GUI.Button(new Rect(160,700,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 27;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,710,90,28),"27",labelStyle);
						for(j=0;j<highBird[26];j++){
							GUI.DrawTexture(new Rect(164+(j*27),750,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 26;
					case 26:
						if(GUI.Button(new Rect(50,700,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 26;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(50,710,90,28),"26",labelStyle);
						for(j=0;j<highBird[25];j++){
							GUI.DrawTexture(new Rect(54+(j*27),750,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 25;
					// Stages 21–25 form the row at y 590, 110 units above the row for 26–30 at y
					// 700.
					case 25:
						if(GUI.Button(new Rect(490,590,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 25;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,600,90,28),"25",labelStyle);
						for(j=0;j<highBird[24];j++){
							GUI.DrawTexture(new Rect(494+(j*27),640,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 24;
					case 24:
						if(GUI.Button(new Rect(380,590,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 24;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,600,90,28),"24",labelStyle);
						for(j=0;j<highBird[23];j++){
							GUI.DrawTexture(new Rect(384+(j*27),640,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 23;
					case 23:
						if(GUI.Button(new Rect(270,590,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 23;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,600,90,28),"23",labelStyle);
						for(j=0;j<highBird[22];j++){
							GUI.DrawTexture(new Rect(274+(j*27),640,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 22;
					case 22:
						if(GUI.Button(new Rect(160,590,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 22;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,600,90,28),"22",labelStyle);
						for(j=0;j<highBird[21];j++){
							GUI.DrawTexture(new Rect(164+(j*27),640,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 21;
					case 21:
						if(GUI.Button(new Rect(50,590,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 21;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(50,600,90,28),"21",labelStyle);
						for(j=0;j<highBird[20];j++){
							GUI.DrawTexture(new Rect(54+(j*27),640,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 20;
					case 20:
						if(GUI.Button(new Rect(490,480,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 20;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,490,90,28),"20",labelStyle);
						for(j=0;j<highBird[19];j++){
							GUI.DrawTexture(new Rect(494+(j*27),530,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 19;
					case 19:
						if(GUI.Button(new Rect(380,480,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 19;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,490,90,28),"19",labelStyle);
						for(j=0;j<highBird[18];j++){
							GUI.DrawTexture(new Rect(384+(j*27),530,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 18;
					case 18:
						if(GUI.Button(new Rect(270,480,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 18;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,490,90,28),"18",labelStyle);
						for(j=0;j<highBird[17];j++){
							GUI.DrawTexture(new Rect(274+(j*27),530,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 17;
					case 17:
						if(GUI.Button(new Rect(160,480,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 17;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,490,90,28),"17",labelStyle);
						for(j=0;j<highBird[16];j++){
							GUI.DrawTexture(new Rect(164+(j*27),530,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 16;
					case 16:
						if(GUI.Button(new Rect(50,480,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 16;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(50,490,90,28),"16",labelStyle);
						for(j=0;j<highBird[15];j++){
							GUI.DrawTexture(new Rect(54+(j*27),530,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 15;
					case 15:
						if(GUI.Button(new Rect(490,370,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 15;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,380,90,28),"15",labelStyle);
						for(j=0;j<highBird[14];j++){
							GUI.DrawTexture(new Rect(494+(j*27),420,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 14;
					case 14:
						if(GUI.Button(new Rect(380,370,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 14;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,380,90,28),"14",labelStyle);
						for(j=0;j<highBird[13];j++){
							GUI.DrawTexture(new Rect(384+(j*27),420,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 13;
					case 13:
						if(GUI.Button(new Rect(270,370,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 13;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,380,90,28),"13",labelStyle);
						for(j=0;j<highBird[12];j++){
							GUI.DrawTexture(new Rect(274+(j*27),420,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 12;
					case 12:
						if(GUI.Button(new Rect(160,370,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 12;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,380,90,28),"12",labelStyle);
						for(j=0;j<highBird[11];j++){
							GUI.DrawTexture(new Rect(164+(j*27),420,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 11;
					case 11:
						if(GUI.Button(new Rect(50,370,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 11;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(50,380,90,28),"11",labelStyle);
						for(j=0;j<highBird[10];j++){
							GUI.DrawTexture(new Rect(54+(j*27),420,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 10;
					case 10:
						if(GUI.Button(new Rect(490,260,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 10;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,270,90,28),"10",labelStyle);
						for(j=0;j<highBird[9];j++){
							GUI.DrawTexture(new Rect(494+(j*27),310,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 9;
					case 9:
						if(GUI.Button(new Rect(380,260,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 9;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,270,90,28),"9",labelStyle);
						for(j=0;j<highBird[8];j++){
							GUI.DrawTexture(new Rect(384+(j*27),310,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 8;
					case 8:
						if(GUI.Button(new Rect(270,260,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 8;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,270,90,28),"8",labelStyle);
						for(j=0;j<highBird[7];j++){
							GUI.DrawTexture(new Rect(274+(j*27),310,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 7;
					case 7:
						if(GUI.Button(new Rect(160,260,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 7;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,270,90,28),"7",labelStyle);
						for(j=0;j<highBird[6];j++){
							GUI.DrawTexture(new Rect(164+(j*27),310,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 6;
					case 6:
						if(GUI.Button(new Rect(50,260,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 6;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(50,270,90,28),"6",labelStyle);
						for(j=0;j<highBird[5];j++){
							GUI.DrawTexture(new Rect(54+(j*27),310,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 5;
					case 5:
						if(GUI.Button(new Rect(490,150,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 5;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(490,160,90,28),"5",labelStyle);
						for(j=0;j<highBird[4];j++){
							GUI.DrawTexture(new Rect(494+(j*27),200,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 4;
					case 4:
						if(GUI.Button(new Rect(380,150,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 4;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(380,160,90,28),"4",labelStyle);
						for(j=0;j<highBird[3];j++){
							GUI.DrawTexture(new Rect(384+(j*27),200,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 3;
					case 3:
						if(GUI.Button(new Rect(270,150,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 3;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(270,160,90,28),"3",labelStyle);
						for(j=0;j<highBird[2];j++){
							GUI.DrawTexture(new Rect(274+(j*27),200,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 2;
					case 2:
						if(GUI.Button(new Rect(160,150,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							stageControl.Stage = 2;
							Application.LoadLevel("Stage");
						}
						GUI.Label(new Rect(160,160,90,28),"2",labelStyle);
						for(j=0;j<highBird[1];j++){
							GUI.DrawTexture(new Rect(164+(j*27),200,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
						goto case 1;
					case 1:
						if(GUI.Button(new Rect(50,150,stageButton.width,stageButton.height),stageButton,labelStyle)){
							audio.PlayOneShot(seButton);
							// Stage 1 does not load the scene directly. It sets State 2 so the
							// opening story plays first, and the Stage scene is loaded when the
							// story ends or is skipped.
							State = 2;
							stageControl.Stage = 1;
						}
						GUI.Label(new Rect(50,160,90,28),"1",labelStyle);
						for(j=0;j<highBird[0];j++){
							GUI.DrawTexture(new Rect(54+(j*27),200,birdSIcon.width,birdSIcon.height),birdSIcon);
						}
					// Case 1 is the only case that breaks, so every path through this switch ends
					// here.
					break;
				}
				// Left-pads totalScore to eight digits by prefixing zeros and keeping the last
				// eight characters: 1234 gives "000000001234", length 12, and the substring from
				// index 4 gives "00001234". A total with more than eight digits keeps only its
				// last eight.
				var Score = ("00000000"+totalScore).Substring(("00000000"+totalScore).Length-8);
				// Shows totalBird against a fixed 90.
				GUI.Label(new Rect(2,882,baseW,28),"TOTAL-BIRD "+totalBird+"/90",labelStyleS);
				GUI.Label(new Rect(0,880,baseW,28),"TOTAL-BIRD "+totalBird+"/90",labelStyle);
				GUI.Label(new Rect(2,922,baseW,28),"TOTAL-SCORE "+Score,labelStyleS);
				GUI.Label(new Rect(0,920,baseW,28),"TOTAL-SCORE "+Score,labelStyle);
				
				// Transparent 80×80 button in the bottom-right corner, at (560,880) in layout
				// units.
				if(GUI.Button(new Rect(baseW-80,baseH-80,80,80),"",labelStyle)){
						urawaza++;
						switch(urawaza){
							// On the 30th press all 30 stages unlock and the value is saved.
							// highStage changes at once, so the grid shows every stage on the next
							// GUI pass.
							case 30:
								audio.PlayOneShot(seButton);
								highStage = 30;
								PlayerPrefs.SetInt("highStage",highStage);
							break;
							
							// On the 60th press every highBird slot is set to 3 and saved, and
							// totalBird is rebuilt as 32 × 3 = 96. Presses past 60 match no case
							// and change nothing.
							case 60:
								audio.PlayOneShot(seButton);
								totalBird = 0;
								for(j=0;j<highBird.Length;j++){
									highBird[j] = 3;
									PlayerPrefs.SetInt("highBird"+(j+1),highBird[j]);
									totalBird = totalBird + highBird[j];
								}
							break;
						}
				}
			break;
			
			case 2:
				// StartCoroutine runs the coroutine up to its first yield before returning.
				// storyFlag1 is therefore already true on the next OnGUI call, and the coroutine
				// is started only once.
				if(!storyFlag1){StartCoroutine(PlayStoryOpening());}
				// A full-screen invisible button lets any tap skip the opening. It loads Stage and
				// clears the flag so the story can start again if state 2 is entered later.
				if(GUI.Button(new Rect(0,0,baseW,baseH),"",labelStyle)){
					audio.PlayOneShot(seButton);
					Application.LoadLevel("Stage");
					storyFlag1 = false;
				}
				// Blink: Time.time*3, truncated and taken mod 3, is 0 only for the first third of
				// each second. At 0.2 s it gives 0 and the text shows; at 0.5 s (1) and 0.8 s (2)
				// it is hidden.
				if((int)(Time.time*3)%3==0){
					GUI.Label(new Rect(4,4,baseW,28),"PRESS SKIP",labelStyleS);
					GUI.Label(new Rect(2,2,baseW,28),"PRESS SKIP",labelStyle);
				}
			break;
			
			case 5:
				// The ending is drawn only by the GUITextures, so OnGUI draws nothing else in this
				// state.
				if(!storyFlag4){StartCoroutine(PlayStoryEnding());}
			break;
			
			case 99:
				// The credits reuse the stage-grid background and back button.
				GUI.DrawTexture(new Rect(0,0,baseW,baseH),titleImage2);
				if(GUI.Button(new Rect(550,10,backButton.width,backButton.height),backButton,labelStyle)){
					audio.PlayOneShot(seBack);
					State=0;
				}
				// Multi-line credits text, drawn twice with the same two-unit offset as the other
				// labels.
				GUI.Label(new Rect(2,2,baseW,baseH),"CREDITS\n\n\n"+
					"GAME DESIGN\nKAITO MORI & RYO HAYASHI\n\n"+
					"GAME PROGRAM & SYSTEM DESIGN\nKAITO MORI\n\n"+
					"2D/3D GRAPHICS\nRYO HAYASHI\n\n"+
					"MUSIC & SOUND EFFECTS\nTEAM DALDATEC\n\n"+
					"SPECIAL THANKS TO\nSHIN OKADA\n\n\n"+
					"RALVAZA / MELRETRA INTERNATIONAL",labelStyleS);
				GUI.Label(new Rect(0,0,baseW,baseH),"CREDITS\n\n\n"+
					"GAME DESIGN\nKAITO MORI & RYO HAYASHI\n\n"+
					"GAME PROGRAM & SYSTEM DESIGN\nKAITO MORI\n\n"+
					"2D/3D GRAPHICS\nRYO HAYASHI\n\n"+
					"MUSIC & SOUND EFFECTS\nTEAM DALDATEC\n\n"+
					"SPECIAL THANKS TO\nSHIN OKADA\n\n\n"+
					"RALVAZA / MELRETRA INTERNATIONAL",labelStyle);
			break;
		}
	}

	//スタートイベントシーン
	public IEnumerator PlayStoryOpening() {
		// Set first, before any yield, so the OnGUI guard sees it immediately.
		storyFlag1 = true;
		// The opening music loops for the whole sequence.
		audio.clip = bgmOpening;
		audio.loop = true;
		audio.Play();

		// All five textures are cleared before any is filled, so images from an earlier run do not
		// show.
		storyTexture1.texture = null;
		// pixelInset returns a Rect, which is a struct. Each change is made on a copy and written
		// back, because assigning to a field of the property directly would not compile.
		Rect pi = storyTexture1.pixelInset;
		pi.width = Screen.width;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		pi.height = Screen.height;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		// An inset the size of the screen with x and y at minus half the screen centres the image
		// on the GUITexture's position. On a 640×960 screen the inset is (-320,-480,640,960).
		pi.x = -Screen.width/2;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture1.pixelInset = pi;
		
		storyTexture2.texture = null;
		pi = storyTexture2.pixelInset;
		pi.width = Screen.width;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.height = Screen.height;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture2.pixelInset = pi;
		
		storyTexture3.texture = null;
		pi = storyTexture3.pixelInset;
		pi.width = Screen.width;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.height = Screen.height;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture3.pixelInset = pi;

		storyTexture4.texture = null;
		pi = storyTexture4.pixelInset;
		pi.width = Screen.width;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.height = Screen.height;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture4.pixelInset = pi;

		storyTexture5.texture = null;
		pi = storyTexture5.pixelInset;
		pi.width = Screen.width;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.height = Screen.height;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture5.pixelInset = pi;
		
		// Images appear one at a time over the earlier ones, three seconds apart, with five
		// seconds on the last.
		storyTexture1.texture = openingImage1_1;
		yield return new WaitForSeconds(3.0f);

		storyTexture2.texture = openingImage1_2;
		yield return new WaitForSeconds(3.0f);

		storyTexture3.texture = openingImage1_3;
		yield return new WaitForSeconds(3.0f);

		storyTexture4.texture = openingImage1_4;
		yield return new WaitForSeconds(3.0f);

		storyTexture5.texture = openingImage1_5;
		yield return new WaitForSeconds(5.0f);

		// Slide-out: textures 1 and 3 move right, 2 and 4 move left and 5 moves down, 40 pixels
		// every 0.05 s, until texture 1's x reaches twice the screen width. With a 640-pixel-wide
		// screen, x goes from -320 to 1280, which takes 40 steps, about two seconds plus frame
		// time.
		while(storyTexture1.pixelInset.x < Screen.width*2){
			pi = storyTexture1.pixelInset;
			pi.x += 40;
			storyTexture1.pixelInset = pi;

			pi = storyTexture2.pixelInset;
			pi.x -= 40;
			storyTexture2.pixelInset = pi;

			pi = storyTexture3.pixelInset;
			pi.x += 40;
			storyTexture3.pixelInset = pi;

			pi = storyTexture4.pixelInset;
			pi.x -= 40;
			storyTexture4.pixelInset = pi;

			pi = storyTexture5.pixelInset;
			pi.y -= 40;
			storyTexture5.pixelInset = pi;

			yield return new WaitForSeconds(0.05f);
		}
		// After a one-second pause the Stage scene load is requested. The flag is cleared after
		// that request, so the opening can be started again if state 2 is shown later.
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("Stage");
		storyFlag1 = false;
	}

	//エンディングイベントシーン
	public IEnumerator PlayStoryEnding() {
		// Set before the first yield for the same reason as storyFlag1 in the opening.
		storyFlag4 = true;
		audio.clip = bgmEnding;
		// The ending music plays once, unlike the looping opening.
		audio.loop = false;
		audio.Play();
		
		// The same clearing and centring as the opening, so each run starts from the centred
		// full-screen layout.
		storyTexture1.texture = null;
		Rect pi = storyTexture1.pixelInset;
		pi.width = Screen.width;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		pi.height = Screen.height;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture1.pixelInset = pi;
		pi = storyTexture1.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture1.pixelInset = pi;
		
		storyTexture2.texture = null;
		pi = storyTexture2.pixelInset;
		pi.width = Screen.width;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.height = Screen.height;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture2.pixelInset = pi;
		pi = storyTexture2.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture2.pixelInset = pi;
		
		storyTexture3.texture = null;
		pi = storyTexture3.pixelInset;
		pi.width = Screen.width;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.height = Screen.height;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture3.pixelInset = pi;
		pi = storyTexture3.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture3.pixelInset = pi;

		storyTexture4.texture = null;
		pi = storyTexture4.pixelInset;
		pi.width = Screen.width;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.height = Screen.height;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture4.pixelInset = pi;
		pi = storyTexture4.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture4.pixelInset = pi;

		storyTexture5.texture = null;
		pi = storyTexture5.pixelInset;
		pi.width = Screen.width;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.height = Screen.height;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.x = -Screen.width/2;
		storyTexture5.pixelInset = pi;
		pi = storyTexture5.pixelInset;
		pi.y = -Screen.height/2;
		storyTexture5.pixelInset = pi;
		
		// Four images are shown here, the last held for five seconds.
		storyTexture1.texture = endingImage1_1;
		yield return new WaitForSeconds(3.0f);

		storyTexture2.texture = endingImage1_2;
		yield return new WaitForSeconds(3.0f);

		storyTexture3.texture = endingImage1_3;
		yield return new WaitForSeconds(3.0f);

		storyTexture4.texture = endingImage1_4;
		yield return new WaitForSeconds(5.0f);

		// Mirror of the opening slide: textures 1 and 3 move left while 2, 4 and 5 move right,
		// until texture 1's x falls to minus twice the screen width. With a width of 640, x goes
		// from -320 to -1280, which is 24 steps of 40.
		while(storyTexture1.pixelInset.x > -Screen.width*2){
			pi = storyTexture1.pixelInset;
			pi.x -= 40;
			storyTexture1.pixelInset = pi;
			
			pi = storyTexture2.pixelInset;
			pi.x += 40;
			storyTexture2.pixelInset = pi;
			
			pi = storyTexture3.pixelInset;
			pi.x -= 40;
			storyTexture3.pixelInset = pi;
			
			pi = storyTexture4.pixelInset;
			pi.x += 40;
			storyTexture4.pixelInset = pi;
			
			pi = storyTexture5.pixelInset;
			pi.x += 40;
			storyTexture5.pixelInset = pi;
			
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1.0f);
		// Instead of loading a scene, the ending switches to the credits. It then calls Start to
		// reload the saved progress and totals, so the grid shows the latest values when the
		// player goes back to it.
		State = 99; 
		Start();
		storyFlag4 = false;
	}
}
