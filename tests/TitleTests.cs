/*
 * Walks the title scene's menus by pressing GUI buttons at fixed pixel spots and checks the
 * printed draw lines, sounds, loaded levels and saved prefs. 130,790 falls inside the play button
 * drawn at 120,780, 80 by 80, and 560,20 opens credits from the title and goes back from the stage
 * select and from the credits.
 */
using System.IO;
using UnityEngine;

public class TitleTests {

	[Fact]
	public void PlayOpensStageSelectAndInformationOpensCredits() {
		using Session s = new Session();
		Assert.Contains("button playButton 120 780 80 80", s.Do("wait 0.1", "screen"));
		s.Click(130, 790);
		Assert.Contains("label \"SELECT STAGE\" 0 40", s.Screen());
		Assert.Contains("sound seBack", s.Click(560, 20));
		s.Click(560, 20);
		Assert.Contains("label \"CREDITS\\n\\n\\nGAME DESIGN", s.Screen());
		s.Click(560, 20);
		Assert.Contains("button informationButton", s.Screen());
	}

	[Fact]
	public void StageSelectShowsSavedStagesAndLoadsTheChosenOne() {
		using(Session s = new Session(("highStage", 3), ("highBird2", 2), ("highScore1", 500), ("highScore2", 700))) {
			s.Click(130, 790);
			string screen = s.Screen();
			Assert.Equal(3, Session.Count(screen, "button stageButton"));
			Assert.Contains("button stageButton 270 150 80 80", screen);
			Assert.Equal(2, Session.Count(screen, "texture birdSIcon 1"));
			// Totals are the saved bird counts out of 90 and the sum of the saved scores, 500 plus
			// 700.
			Assert.Contains("label \"TOTAL-BIRD 2/90\"", screen);
			Assert.Contains("label \"TOTAL-SCORE 00001200\"", screen);
			Assert.Contains("level Stage", s.Click(170, 160));
			Assert.Equal(2, stageControl.Stage);
		}
		using(Session s = new Session()) {
			s.Click(130, 790);
			// Stage 1 with nothing saved plays the opening, State 2, instead of loading the stage.
			Assert.Contains("music bgmOpening", s.Click(60, 160));
			Assert.Equal(2, titleControl.State);
		}
	}

	[Fact]
	public void OpeningEndsByLoadingTheStage() {
		using Session s = new Session();
		s.Click(130, 790);
		s.Click(60, 160);
		Assert.Contains("guitexture openingImage1_1 -320 -480 640 960", s.Do("wait 1", "screen"));
		// The stage loads between 20 and 21 seconds into the opening.
		Assert.DoesNotContain("level", s.Do("wait 19"));
		Assert.Contains("level Stage", s.Do("wait 1"));
		Assert.Equal(1, stageControl.Stage);
	}

	[Fact]
	public void SkippedOpeningLoadsTheStageOnce() {
		using Session s = new Session();
		s.Click(130, 790);
		s.Click(60, 160);
		// A tap skips the opening; the stage must not load a second time when the opening's time
		// runs out.
		Assert.Contains("level Stage", s.Do("wait 2", "down 320 480", "up 320 480"));
		Assert.DoesNotContain("level", s.Do("wait 22"));
	}

	[Fact]
	public void EndingPlaysThenCreditsWithTheTotalsReadAgain() {
		using Session s = new Session(5, ("highBird1", 1));
		Assert.Contains("music bgmEnding", s.Do("wait 1"));
		Assert.Contains("guitexture endingImage1_1", s.Screen());
		// The saved birds change during the ending, and the stage select must read them again: 1
		// plus 3 gives 4.
		PlayerPrefs.SetInt("highBird2", 3);
		s.Do("wait 17");
		Assert.Equal(99, titleControl.State);
		Assert.Contains("CREDITS", s.Screen());
		s.Click(560, 20);
		s.Click(130, 790);
		Assert.Contains("TOTAL-BIRD 4/90", s.Screen());
	}

	[Fact]
	public void HiddenButtonUnlocksEveryStageThenGivesEachThreeBirds() {
		using Session s = new Session();
		s.Click(130, 790);
		// Thirty presses on the hidden spot unlock all 30 stages; thirty more save three birds for
		// each, 90 icons.
		for(int i = 0; i < 30; i++) s.Do("down 600 920", "up 600 920");
		Assert.Equal(30, Session.Count(s.Do("wait 0.04", "screen"), "button stageButton"));
		Assert.Contains("highStage 30", File.ReadAllText(s.prefs));
		for(int i = 0; i < 30; i++) s.Do("down 600 920", "up 600 920");
		Assert.Equal(90, Session.Count(s.Do("wait 0.04", "screen"), "texture birdSIcon"));
		Assert.Contains("highBird30 3", File.ReadAllText(s.prefs));
	}

	[Fact]
	public void AndroidBackKeyQuitsOnTheTitleAndLeavesSelectAndCredits() {
		string prefs = Path.GetTempFileName();
		string output = Android.Play(prefs, "down 130 790", "up 130 790", "key escape", "wait 0.04", "screen",
			"down 560 20", "up 560 20", "key escape", "wait 0.04", "screen", "key escape", "screen");
		File.Delete(prefs);
		// The play button is drawn on two screens: after backing out of the select and out of the
		// credits. The last screen never runs, since the player stops reading input once the third
		// escape quits.
		string[] parts = output.Split("button playButton");
		Assert.Equal(3, parts.Length);
		Assert.EndsWith("sound seBack\nquit\n", output);
	}
}
