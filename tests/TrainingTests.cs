/*
 * Plays the tutorial from a new save through to its win, following the help text through the keys
 * of StaticInfo.RusEngText.
 */
using System;
using UnityEngine;
using Xunit;

public class TrainingTests {
	/// <summary>
	/// Steps one frame at a time, 60 to a second, until the condition holds or the time runs out,
	/// then fails if it still does not hold.
	/// </summary>
	static void WaitFor(Play p, Func<bool> done, float seconds = 60) {
		for (int i = 0; i < seconds * 60 && !done(); i++) p.Frames(1);
		Assert.True(done());
	}

	[Fact]
	public void TutorialPlaysThroughToTheWin() {
		using (var p = new Play()) {
			// On a new save, the normal campaign's Card_Level2 opens the training scene.
			p.Do("wait 3", "tap 640 360", "wait 1", "click Card_Normal/Button", "wait 1", "click Card_Level2/Button", "wait 2");
			Assert.Equal("Game_Training", p.Scene);
			Func<string> help = () => p.TextOf("Text_Help");
			Func<string, string> t = k => StaticInfo.RusEngText[k];
			Assert.Equal(t("Trai0"), help());
			p.Do("click but_Tap");
			Assert.Equal(t("Trai1"), help());
			// A tap on the wrong lane leaves the hint unchanged, and only the asked-for lane moves
			// it on.
			p.TapLane(5);
			Assert.Equal(t("Trai1"), help());
			p.TapLane(4);
			Assert.Equal(t("Trai2"), help());
			WaitFor(p, () => help() == t("Trai3"));
			p.Do("click but_Tap");
			Assert.Equal(t("Trai4"), help());
			p.TapLane(4);
			Assert.Equal(t("Trai4"), help());
			p.TapLane(1);
			Assert.Equal(t("Trai5"), help());
			WaitFor(p, () => help() == t("Trai6"));
			p.Do("click but_Tap", "click but_Tap");
			Assert.Equal(t("Trai8"), help());
			p.Do("click but_Tap");
			WaitFor(p, () => help() == t("Trai9"));
			p.Do("click but_Tap", "click but_Tap");
			Assert.Equal(t("Trai11"), help());
			p.TapLane(13);
			Assert.Equal(t("Trai5"), help());
			WaitFor(p, () => help() == t("Trai12"));
			p.Do("click but_Tap", "click but_Tap");
			Assert.Equal(t("Trai14"), help());
			p.TapLane(7);
			p.TapLane(13);
			Assert.Equal(t("Trai5"), help());
			WaitFor(p, () => help() == t("Trai15"));
			p.Do("click but_Tap", "click but_Tap", "click but_Tap");
			WaitFor(p, () => help() == t("Trai18"));
			p.Do("click but_Tap");
			Assert.Equal(t("Trai19"), help());
			// The last lane tap hides the help, and the round ends in a win that saves level 1.
			// Next then opens the second level in the game scene.
			p.TapLane(1);
			Assert.Null(GameObject.Find("Text_Help"));
			WaitFor(p, () => GameObject.Find("Menu_EndRound") != null);
			Assert.Equal(t("Menu_Win"), p.TextOf("Title_Menu"));
			Assert.Equal(1, StaticInfo.Save_LastLevel);
			p.Do("click But_Next", "wait 1");
			Assert.Equal("Game_Scene", p.Scene);
			Assert.Equal(StaticInfo.Mas_NameLevel[1], p.TextOf("Title_Level"));
		}
	}
}
