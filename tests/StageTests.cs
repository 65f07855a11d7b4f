/*
 * Loads stages through Session and checks what each stage builds, the descent and captions before
 * the climb, the HUD and clear screens and what their buttons load and save. Positions come from
 * the stage map files, and timings from waits run frame by frame, so each check lands inside a
 * window the test reads between two waits.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class StageTests {

	private static Vector3 At(string tag) {
		// Single throws unless exactly one object in the scene has the tag.
		return Engine.scene.Single(o => o.tag == tag).transform.position;
	}

	[Fact]
	public void StageStartBuildsTheMapThenDescendsAndShowsTheCaptions() {
		using Session s = new Session(("highScore1", 4000));
		string start = s.Stage(1);
		Assert.Contains("music bgmStage1", start);
		Assert.Equal(new Vector3(-10, 100, -50), At("Leaf"));
		Assert.Equal(new Vector3(0, 192, -50), At("Toge"));
		Assert.Equal(new Vector3(10, 100, -52), At("Block1_1"));
		Assert.Equal(new Vector3(-10, 180, -55), At("Spider"));
		Assert.Equal(3, Engine.scene.Count(o => o.tag == "Bird1"));
		// The saved high score of 4000 is shown padded to eight digits.
		Assert.Contains("label \"00004000\" 280 10", s.Screen());
		// The caption is expected within 0.34 seconds of the first screen.
		Assert.Contains("label \"STAGE 1\\n\\n\" 0 0", s.Do("screen", "wait 0.34", "screen"));
		// The descent holds State 0 through 7 seconds, then moves to State 2 by 7.5.
		s.Do("wait 7");
		Assert.Equal(0, stageControl.State);
		s.Do("wait 0.5");
		Assert.Equal(2, stageControl.State);
		Assert.Contains("PLEASE HELP THE LITTLE BIRDS", s.Do("screen", "wait 0.34", "screen"));
		Assert.Contains("label \"GOOD LUCK!\" 0 0", s.Do("wait 2.2", "screen"));
		Assert.Contains("object wolfMessage", s.Screen());
		s.Do("wait 1");
		Assert.Equal(3, stageControl.State);
		// Only from State 3 does the pig feel gravity, and the wolf's message is hidden.
		Assert.True(GameObject.Find("pig").rigidbody.useGravity);
		Assert.DoesNotContain("object wolfMessage", s.Screen());

		// A map of exactly 100 lines, without the final newline, builds the same.
		Engine.LoadLevel("Stage");
		// Fill gives each map field its file by the name's tail: mapCSV01 becomes stage01.csv in
		// Maps, read again at each build, so the trim touches only this loaded copy before its
		// frame runs.
		TextAsset map = GameObject.Find("Control").GetComponent<stageControl>().mapCSV01;
		map.text = map.text.TrimEnd('\n');
		s.Do("wait 0.04");
		Assert.Equal(new Vector3(-10, 100, -50), At("Leaf"));
		Assert.Equal(3, Engine.scene.Count(o => o.tag == "Bird1"));
	}

	[Fact]
	public void ContinuedStageSkipsTheDescentAndPlaysItsRangesMusic() {
		using Session s = new Session();
		// Stage 11, continued, plays bgmStage2 and starts at State 2 with the camera at 40; stage
		// 30 from the start plays bgmStage3 in State 0.
		Assert.Contains("music bgmStage2", s.Stage(11, true));
		Assert.Equal(2, stageControl.State);
		Assert.Equal(40, GameObject.Find("Camera").transform.position.y);
		Assert.Contains("music bgmStage3", s.Stage(30));
		Assert.Equal(0, stageControl.State);
	}

	// The climb takes 83 seconds: the camera and the pig start near its top.
	private static void NearTheTop(Session s, int stage, int birds) {
		s.Stage(stage, true);
		s.Do("wait 3.1");
		stageControl.Bird = birds;
		GameObject.Find("Camera").transform.localPosition = new Vector3(0, 1150, -150);
		GameObject.Find("pig").transform.position = new Vector3(0, 1150, -50);
		// The bird count is set directly and the pig rises at 10 from 1150 to the big bird at 1120
		// to clear the stage within 0.8 seconds.
		GameObject.Find("pig").rigidbody.velocity = new Vector3(0, 10, 0);
		s.Do("wait 0.8");
	}

	[Fact]
	public void StageClearCountsTheBirdsAndNextSavesAndOpensTheNextStage() {
		using(Session s = new Session(("highStage", 2), ("highScore2", 1500), ("highBird2", 1))) {
			NearTheTop(s, 2, 2);
			Assert.Equal(98, stageControl.State);
			// State 98 is the clear screen; the score is 1000 for each of the 2 birds.
			Assert.Equal(2000, stageControl.Score);
			string screen = s.Screen();
			Assert.Contains("guitext \"1000*2\"", screen);
			Assert.Contains("label \"STAGE CLEARED!\" 0 300", screen);
			Assert.Equal(2, Session.Count(screen, "texture birdLIcon "));
			// 360,530 is next: the stage moves to 3 and the better results replace the saved 1500
			// and 1.
			Assert.Contains("level Stage", s.Click(360, 530));
			Assert.Equal(3, stageControl.Stage);
			string saved = File.ReadAllText(s.prefs);
			Assert.Contains("highStage 3", saved);
			Assert.Contains("highScore2 2000", saved);
			Assert.Contains("highBird2 2", saved);
		}
		using(Session s = new Session(("highStage", 30), ("highScore30", 5000), ("highBird30", 3))) {
			NearTheTop(s, 30, 1);
			// After stage 30, next loads the title in State 5, the ending, and the lower results
			// leave the saved 5000 and 3 as they were.
			Assert.Contains("level Title", s.Click(360, 530));
			Assert.Equal(5, titleControl.State);
			Assert.Contains("highScore30 5000", File.ReadAllText(s.prefs));
			Assert.Contains("highBird30 3", File.ReadAllText(s.prefs));
		}
	}

	[Fact]
	public void ContinueAfterTheClearReplaysTheStage() {
		using Session s = new Session();
		NearTheTop(s, 4, 0);
		// 240,530 replays the same stage as continued.
		Assert.Contains("level Stage", s.Click(240, 530));
		Assert.Equal(4, stageControl.Stage);
		Assert.True(stageControl.passFlag);
	}

	[Fact]
	public void HudShowsScoresAndBirdsAndItsButtonsLeaveOrRetry() {
		using Session s = new Session(("highScore5", 123));
		s.Stage(5, true);
		stageControl.Score = 456;
		stageControl.Bird = 1;
		string screen = s.Do("wait 0.04", "screen");
		Assert.Contains("label \"00000456\" 45 10", screen);
		// The high score label shows 456, beating the saved 123.
		Assert.Contains("label \"00000456\" 280 10", screen);
		Assert.Contains("texture birdMIcon 10 42", screen);
		// One bird makes one filled icon and two empty ones.
		Assert.Equal(2, Session.Count(screen, "texture birdMEmptyIcon"));
		s.Do("wait 3");
		// 560,110 retries as continued; 560,20 leaves for the title in State 1 and clears
		// passFlag.
		Assert.Contains("level Stage", s.Click(560, 110));
		Assert.True(stageControl.passFlag);
		Assert.Contains("level Title", s.Click(560, 20));
		Assert.Equal(1, titleControl.State);
		Assert.False(stageControl.passFlag);
	}

	[Fact]
	public void BigBirdLooksTowardsThePigAndTheWolfLoops() {
		using Session s = new Session();
		s.Stage(2);
		stageControl stage = GameObject.Find("Control").GetComponent<stageControl>();
		Assert.Contains("object bigbird Untagged 0 1120 -50 bigbird2_1Texture", s.Screen());
		string wolf = stage.wolfMaterial.mainTexture.name;
		foreach(string t in new[] { "0.5", "0.2", "0.2", "0.2" }) {
			s.Do("wait " + t);
			wolf += " " + stage.wolfMaterial.mainTexture.name;
		}
		// The wolf cycles 1, 2, 3, 2, 1 over the waits.
		Assert.Equal("wolf1_1Texture wolf1_2Texture wolf1_3Texture wolf1_2Texture wolf1_1Texture", wolf);
		// A pig to the left turns the big bird to bigbird1_ textures, and one to the right to
		// bigbird3_.
		GameObject.Find("pig").transform.position = new Vector3(-30, 30, -50);
		s.Do("wait 1");
		Assert.Equal("bigbird1_2Texture", stage.bigbirdMaterial.mainTexture.name);
		s.Do("wait 0.2");
		Assert.Equal("bigbird1_3Texture", stage.bigbirdMaterial.mainTexture.name);
		GameObject.Find("pig").transform.position = new Vector3(30, 30, -50);
		s.Do("wait 0.2");
		Assert.Equal("bigbird3_1Texture", stage.bigbirdMaterial.mainTexture.name);
	}

	[Fact]
	public void AndroidBuildShowsTheBannerInTheStage() {
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "highStage 2\n");
		string output = Android.Play(prefs, "down 130 790", "up 130 790", "wait 0.04", "down 170 160", "up 170 160", "wait 1", "down 560 20", "up 560 20");
		File.Delete(prefs);
		// The banner appears after the stage music and is removed by the back button before the
		// title loads.
		Assert.Contains("level Stage\nmusic bgmStage1\nad banner shown\nsound seBack\nad banner removed\nlevel Title\n", output);
	}
}
