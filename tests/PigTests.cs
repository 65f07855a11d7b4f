/*
 * Drives the pig through stage 1 as a continued climb and checks its flight, its textures and what
 * each touched object does. Most tests start from Climb, pin the pig with Put at a height where
 * the stage 1 map has an object, run one frame and then read the printed sound lines and the
 * static counters of stageControl.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class PigTests {

	// Stage 1, continued, in the climb (State 3).
	private static Session Climb(params (string, int)[] saved) {
		// Passing true loads the stage as continued, which starts in State 2; after 3.1 seconds
		// the climb (State 3) is expected to have begun, and the assertion keeps a test from
		// running in the wrong state.
		Session s = new Session(saved);
		s.Stage(1, true);
		s.Do("wait 3.1");
		Assert.Equal(3, stageControl.State);
		return s;
	}

	// Holds the pig still at (x, y), the camera level with it.
	private static void Put(float x, float y) {
		GameObject pig = GameObject.Find("pig");
		// Gravity off and speed cleared keep the pig where it is put; the camera looks along +z
		// from z -150, so the pig stays 100 in front of it and in view.
		pig.rigidbody.useGravity = false;
		pig.rigidbody.velocity = Vector3.zero;
		pig.transform.position = new Vector3(x, y, -50);
		GameObject.Find("Camera").transform.localPosition = new Vector3(0, y, -150);
	}

	private static string Texture(GameObject o) {
		return o.renderer.material.mainTexture.name;
	}

	[Fact]
	public void FlickThrowsThePigAndSidewaysDragsTurnIt() {
		using Session s = Climb();
		GameObject pig = GameObject.Find("pig");
		// Speed is a third of the drag in pixels: 600 to 540 is 60 up, giving 20; 150 to 300 gives
		// 50; 300 to 100 gives -200/3, about -66.67.
		s.Do("down 150 600");
		// The speed is read between the press and the release, so only the release changes it; the
		// assertion allows 9.81/30 for gravity.
		float before = pig.rigidbody.velocity.y;
		Assert.Contains("sound seFly", s.Do("up 150 540"));
		Assert.Equal(20 - 9.81 / 30, pig.rigidbody.velocity.y - before, 0.01);
		s.Do("wait 0.5");
		Assert.True(pig.transform.position.y > 33);
		s.Do("down 150 600", "up 300 600", "wait 0.3");
		Assert.Equal(50, pig.rigidbody.velocity.x, 0.01);
		Assert.StartsWith("pig3_", Texture(pig));
		// Put clears the rightward drift, so the next drag's speed is measured from zero.
		Put(0, 40);
		s.Do("down 300 600", "up 100 600");
		Assert.Equal(-66.67, pig.rigidbody.velocity.x, 0.01);
		s.Do("wait 1.2");
		Assert.StartsWith("pig2_", Texture(pig));
	}

	[Fact]
	public void AndroidBuildFlicksByTouch() {
		string prefs = Path.GetTempFileName();
		// highStage 2 lets the stage select offer stage 2, which 170,160 picks after the play
		// button at 130,790.
		File.WriteAllText(prefs, "highStage 2\n");
		string output = Android.Play(prefs, "down 130 790", "up 130 790", "wait 0.04", "down 170 160", "up 170 160", "wait 10.6",
			"screen", "down 150 600", "up 150 480", "wait 1", "screen");
		File.Delete(prefs);
		// Object lines read object, name, tag, x, y, z, texture, so field 4 is y; y[0] is from
		// before the 120-pixel upward flick and y[1] from one second after it.
		string[] pig = output.Split('\n').Where(l => l.StartsWith("object pig ")).ToArray();
		float[] y = pig.Select(l => float.Parse(l.Split(' ')[4], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.True(y[1] > y[0] + 20, string.Join("\n", pig));
		Assert.Contains("sound seFly", output);
	}

	[Fact]
	public void FruitScoresWithCombosAndGoesAway() {
		using Session s = Climb();
		// Each touch adds 100, 200, 200 and then 300, so the score goes 100, 300, 500, 800.
		Put(0, 95);
		Assert.Contains("sound seFruit1", s.Do("wait 0.04"));
		Assert.Equal(100, stageControl.Score);
		string shown = s.Do("wait 0.1", "screen");
		Assert.Contains("guitext \"+100\" 0.5 0.51", shown);
		Put(0, 105);
		s.Do("wait 0.04");
		Assert.Equal(300, stageControl.Score);
		// Both Fruit1 pieces are gone once touched.
		Assert.Equal(0, Engine.scene.Count(o => o.tag == "Fruit1"));
		Put(0, 115);
		s.Do("wait 0.04");
		Assert.Equal(500, stageControl.Score);
		shown = s.Do("wait 0.5", "screen");
		Assert.Contains("guitext \"+100\" 0.5 0.57", shown);
		Assert.Contains("guitext \"+100 x2\"", shown);
		Assert.Contains("guitext \"+200\"", shown);
		Assert.True(GameObject.Find("message(Clone)").guiText.material.color.a < 0.5f);
		Put(0, 140);
		shown = s.Do("wait 0.4", "screen");
		Assert.Equal(800, stageControl.Score);
		Assert.DoesNotContain("\"+100\"", shown);
		Assert.Contains("guitext \"+300\"", shown);
	}

	[Fact]
	public void EachBirdCountsOnce() {
		using Session s = Climb();
		Put(0, 130);
		// The bird at 130 counts once: coming back from 150 plays no sound, and only the bird at
		// 390 brings the count to 2 and the score to 2000.
		string touched = s.Do("wait 0.04");
		Assert.Contains("sound seBird", touched);
		Assert.Equal("+1000", stageControl.messageStr);
		Put(0, 150);
		s.Do("wait 0.04");
		Put(0, 130);
		Assert.DoesNotContain("seBird", s.Do("wait 0.04"));
		Put(0, 390);
		s.Do("wait 0.04");
		Assert.Equal(2, stageControl.Bird);
		Assert.Equal(2000, stageControl.Score);
		Assert.Equal(2, Session.Count(s.Screen(), "texture birdMIcon "));
	}

	[Fact]
	public void ThornKillsThePig() {
		using Session s = Climb();
		GameObject pig = GameObject.Find("pig");
		// The thorn sits at 0,192; State 99 is game over.
		Put(0, 192);
		Assert.Contains("sound seDead1", s.Do("wait 0.04"));
		Assert.Equal(99, stageControl.State);
		Assert.Equal("pig4_1Texture", Texture(pig));
		Assert.Contains("label \"GAME OVER\" 0 0", s.Screen());
		string fall = s.Do("wait 1.2");
		Assert.Contains("sound seDead2\nmusic bgmGameover", fall);
		Assert.Equal(-60, pig.transform.position.z);
		Assert.True(pig.rigidbody.velocity.y <= -75);
		Assert.StartsWith("pig4_", Texture(pig));
	}

	[Fact]
	public void SpiderStopsThePig() {
		using Session s = Climb();
		GameObject pig = GameObject.Find("pig");
		// Rising at 30 from 165, the pig meets the spider at -10,180 within 0.2 seconds.
		Put(-10, 165);
		pig.rigidbody.velocity = new Vector3(0, 30, 0);
		Assert.Contains("sound seSpider", s.Do("wait 0.2"));
		Assert.Equal(Vector3.zero, pig.rigidbody.velocity);
		Assert.True(Engine.scene.Single(o => o.tag == "Spider").animation.IsPlaying("Armature_001Action"));
	}

	[Fact]
	public void FlowerOpens() {
		using Session s = Climb();
		Put(10, 170);
		Assert.Contains("sound seFlower", s.Do("wait 0.04"));
		Assert.True(Engine.scene.Single(o => o.tag == "Flower").animation.IsPlaying("alower_hiraku"));
	}

	[Fact]
	public void LeafAndBlockSound() {
		using Session s = Climb();
		// The leaf is at -10,100 and the block at 10,100.
		Put(-10, 100);
		Assert.Contains("sound seLeaf", s.Do("wait 0.04"));
		Put(10, 100);
		Assert.Contains("sound seBlock", s.Do("wait 0.04"));
	}

	[Fact]
	public void PigOutOfViewEndsTheGame() {
		using(Session s = Climb()) {
			// With no flick the pig falls out of view within 2.5 seconds.
			Assert.Contains("sound seDead3\nmusic bgmGameover", s.Do("wait 2.5"));
			Assert.Equal(99, stageControl.State);
			Assert.Contains("label \"GAME OVER\" 0 0", s.Screen());
			Assert.Contains("level Stage", s.Click(290, 530));
			Assert.True(stageControl.passFlag);
		}
		using(Session s = Climb()) {
			s.Do("wait 2.5");
			// The fade image appears between 8.5 and 9.5 seconds after the climb starts, and the
			// title then loads at State 0.
			Assert.DoesNotContain("fadeinoutImage", s.Do("wait 6", "screen"));
			Assert.Contains("texture fadeinoutImage", s.Do("wait 1", "screen"));
			Assert.Contains("level Title", s.Do("wait 10"));
			Assert.Equal(0, titleControl.State);
		}
	}
}
