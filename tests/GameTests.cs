/*
 * Tests that drive the game frame by frame through Play. Each test loads a saved state, opens a
 * level from the campaign cards, taps lanes or buttons, and then checks on-screen texts, the
 * static fields of Manager_Game and StaticInfo, and PlayerPrefs. The helpers read the level grid
 * Manager_Game.Mas_Level, which is 15 columns wide and HeightLevel rows tall: Clear judges one
 * cell, Run counts the clear cells up a lane, Free compares that count with a row count, and
 * Autopilot uses them to steer a level to its end. All of this state is static, so each check
 * reads whatever the frames stepped so far have left in it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static Manager_Game M { get { return GameObject.Find("Manager_Game").GetComponent<Manager_Game>(); } }

	// A cell a clone can run into: empty or a coin, and out of a woken saw's way along its row.
	static bool Clear(int x, int y) {
		// Rows past the top of the grid count as clear, so a lane that runs to the end of the
		// level never stops the count.
		if (y >= Manager_Game.HeightLevel) return true;
		if (!Person.isWillMove(Manager_Game.Mas_Level[x, y].Type)) return false;
		for (int s = 0; s < 15; s++) {
			// Type 7 is stepped with d = -1 and type 8 with d = +1; every other type gives d = 0
			// and is skipped.
			int t = Manager_Game.Mas_Level[s, y].Type, d = t == 7 ? -1 : t == 8 ? 1 : 0;
			// The saw must be woken, and x must lie ahead of it in its direction. For example,
			// with s = 10 and d = -1, x = 6 gives (6-10)*-1 = 4 > 0 and is checked, while x = 12
			// gives -2 and is skipped.
			if (d == 0 || (x - s) * d <= 0 || !Manager_Game.Mas_Level[s, y].Obj.GetComponent<MoveCell>().Active_Move) continue;
			bool reach = true;
			// The saw reaches x only if every cell between them is passable; one wall in between
			// keeps the cell clear.
			for (int c = s + d; c != x; c += d) reach &= Person.isWillMove(Manager_Game.Mas_Level[c, y].Type);
			if (reach) return false;
		}
		return true;
	}
	static bool Free(int x, int y, int rows) { return Run(x, y) >= rows; }
	static int Run(int x, int y) {
		int r = 0;
		while (r < 20 && Clear(x, y + r)) r++;
		return r;
	}

	/// <summary>Plays the run as a careful player: a first clone in the lane free the longest, and a new one beside the line, in the lane free the longest, whenever every clone's lane is blocked ahead.</summary>
	static void Autopilot(Play p, float seconds = 120) {
		// The first clone goes to the lane with the longest run from row 2, and ties go to the
		// lowest column.
		p.TapLane(Enumerable.Range(0, 15).OrderByDescending(l => Run(l, 2)).First());
		// The loop allows 60 frames per second of the time budget, and it stops early once the
		// end-of-round menu shows.
		for (int f = 0; f < seconds * 60 && !M.Menu_EndRound.activeSelf; f++) {
			var alive = M.Mas_Player.Select(c => c.GetComponent<Person>()).Where(c => !c.ToDie).ToList();
			// A new clone is only considered when every living clone has fewer than 3 clear rows
			// ahead of the cell it last stood on.
			if (Manager_Game.Start_Game && alive.Count > 0 && alive.All(c => !Free((int)c.OldCoordCell.x, (int)c.OldCoordCell.y + 1, 3))) {
				// The row of the first living clone alone picks the new lane.
				int y = (int)alive[0].OldCoordCell.y, lane = Enumerable.Range(0, 15).OrderByDescending(l => Run(l, y)).First();
				// A lane whose run is only 0 or 1 is not worth a clone, so the tap is skipped.
				if (Run(lane, y) > 1) p.TapLane(lane);
			}
			p.Frames(1);
		}
	}

	static Play Level(string saved, int card = 2) {
		var p = new Play(saved).ToCampaigns();
		// The waits let the card and level transitions finish before the test goes on.
		p.Do("click Card_Normal/Button", "wait 0.5", "click Card_Level" + card + "/Button", "wait 1.5");
		return p;
	}

	// A lane clear at the start but blocked by a wall within the next rows.
	static int BlockedLane() { return Enumerable.Range(0, 15).First(l => Free(l, 2, 3) && !Free(l, 2, 14)); }

	[Fact]
	public void CampaignLevelIsWonSavedAndNextBuildsTheFollowingLevel() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			Assert.Equal("Game_Scene", p.Scene);
			int clones = Manager_Game.CountClones, first = Enumerable.Range(0, 15).First(l => Free(l, 2, 12));
			Assert.Equal("0/" + Manager_Game.MaxCountMoney, p.TextOf("Count_Money"));
			Assert.EndsWith("0m", p.TextOf("Text_Meters"));
			p.TapLane(first);
			// Each launch takes one clone from the count.
			Assert.Equal((clones - 1).ToString(), p.TextOf("Count_Clone"));
			p.TapLane(first);
			// A second tap on a lane that already has a clone, and a tap at world x = 40, beyond
			// the columns' span of -14..14 under (col-7)*2, must both add nothing.
			p.TapWorld(40, M.PlaneClone.transform.position.z);
			Assert.Single(M.Mas_Player);
			Autopilot(p);
			Assert.Equal("Victory!", p.TextOf("Title_Menu"));
			int coins = Manager_Game.CountMoney, stars = StaticInfo.Mas_LevelsInfo[1].CountStars;
			Assert.Equal("Coins: " + coins + "/ " + Manager_Game.MaxCountMoney, p.TextOf("Menu_EndRound/Text_Money"));
			Assert.Equal(coins, StaticInfo.CountMoneyPlayer);
			// For example, with MaxCountMoney 10 and 6 coins: 12 > 10 adds a star and 60 > 90 does
			// not, giving 2.
			Assert.Equal(1 + (coins * 2 > Manager_Game.MaxCountMoney ? 1 : 0) + (coins * 10 > Manager_Game.MaxCountMoney * 9 ? 1 : 0), stars);
			// The level in slot 1 of StaticInfo is saved under the key numbered 2.
			Assert.Equal(new[] { 2, 1, stars }, new[] { StaticInfo.Save_LastLevel, PlayerPrefs.GetInt("Proh2"), PlayerPrefs.GetInt("Stars2") });
			Assert.False(p.Find<Transform>("Menu_EndRound/Star1").gameObject.activeSelf);
			p.Do("wait 0.8");
			// The first star only appears after a delay, so the test checks it before and after
			// 0.8 seconds.
			Assert.True(p.Find<Transform>("Menu_EndRound/Star1").gameObject.activeSelf);
			Assert.Equal(stars, GooglePlayGames.PlayGamesPlatform.Instance.Scores(GPGSIds.leaderboard_top_star_collectors)[0].value);
			p.Do("click But_Next", "wait 0.1");
			Assert.Equal(3, StaticInfo.Current_Level);
			Assert.Equal(StaticInfo.Mas_NameLevel[2], p.TextOf("Title_Level"));
			Assert.Null(GameObject.Find("Menu_EndRound"));
			Assert.Contains("Your place: 1", p.TextOf("Info_Record"));
		}
	}

	[Fact]
	public void WhenEveryCloneIsDyingTimeSlowsOnceForAPsAndThenTheRoundIsLost() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			p.TapLane(BlockedLane());
			// Frames are stepped until the time scale leaves 1, for at most 600 frames.
			for (int f = 0; f < 600 && Time.timeScale == 1; f++) p.Frames(1);
			Assert.Equal(0.1f, Time.timeScale);
			Assert.Equal(19, StaticInfo.CountPSPlayer);
			Assert.Equal("Slow motion", p.TextOf("System_Buff/Buff(Clone)"));
			Assert.Equal("-1", p.TextOf("System_Indik/Indik(Clone)"));
			p.Do("wait 1.6");
			// Slow motion still holds after 1.6 seconds of waiting, and has ended after 0.5
			// seconds more.
			Assert.Equal(0.1f, Time.timeScale);
			p.Do("wait 0.5");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("Defeat", p.TextOf("Title_Menu"));
			Assert.Equal("All clones are lost", p.TextOf("Menu_EndRound/Text_Money"));
			Assert.Null(GameObject.Find("Buff(Clone)"));
			Assert.Null(GameObject.Find("Indik(Clone)"));
			p.Do("click But_Repead", "wait 0.1");
			Assert.Null(GameObject.Find("Menu_EndRound"));
			Assert.False(Manager_Game.Start_Game);
		}
	}

	[Fact]
	public void WithoutPsALostCloneEndsTheRound() {
		// With the slow-motion count saved as 0, the first lost clone ends the round at normal
		// speed.
		using (var p = Level(Play.Saved("Save_Last", 1, "Count_PSPlayer", 0))) {
			p.TapLane(BlockedLane());
			p.Do("wait 6");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("Defeat", p.TextOf("Title_Menu"));
			Assert.NotNull(GameObject.Find("Pre_DestroyPlayer(Clone)"));
			Assert.Equal("Clone lost!", p.TextOf("Pre_Boom(Clone)/Dead"));
		}
	}
	[Fact]
	public void ATappedBoxBreaksForACoinAndASawKillsTheCloneItReaches() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			int sx = 0, sy = 0, bx = 0, by = 0;
			for (int x = 0; x < 15; x++)
				for (int y = 0; y < Manager_Game.HeightLevel; y++) {
					int t = Manager_Game.Mas_Level[x, y].Type;
					if (t == 7 || t == 8) { sx = x; sy = y; }
					if (t == 9 && by == 0) { bx = x; by = y; }
				}
			int d = Manager_Game.Mas_Level[sx, sy].Type == 7 ? -1 : 1, lane = sx;
			while (Person.isWillMove(Manager_Game.Mas_Level[lane + d, sy].Type)) lane += d;
			// The lane is opened from row 2 up to the saw's row, except the box cell, so the clone
			// runs into the saw.
			for (int y = 2; y < sy; y++) if (y != by || lane != bx) Manager_Game.Mas_Level[lane, y].Type = 0;
			p.TapLane(lane);
			// A column maps to world x as (col-7)*2 and a row to z as (row - HeightLevel/2)*2; for
			// example, column 3 gives x = -8.
			p.TapWorld((bx - 7) * 2, (by - Manager_Game.HeightLevel / 2) * 2, 2);
			Assert.Equal(0, Manager_Game.Mas_Level[bx, by].Type);
			Assert.Equal("1/" + Manager_Game.MaxCountMoney, p.TextOf("Count_Money"));
			p.Do("wait 9");
			// The saw's cell now reports its column as the lane, so it has moved to where the
			// clone ran.
			Assert.Equal(lane, (int)Manager_Game.Mas_Level[lane, sy].Obj.GetComponent<MoveCell>().OldCoordCell.x);
			Assert.Equal(d < 0 ? 7 : 8, Manager_Game.Mas_Level[lane, sy].Type);
			Assert.Equal("Defeat", p.TextOf("Title_Menu"));
		}
	}

	[Fact]
	public void EscapeBlowsUpTheClonesInARunAndLeavesBeforeIt() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			int first = Enumerable.Range(0, 15).First(l => Free(l, 2, 12));
			p.TapLane(first);
			// The second clone goes in the lane beside the first, so the escape must blow up two
			// clones.
			p.TapLane(first == 0 ? 1 : first - 1);
			p.Do("wait 0.2");
			Assert.Equal(2, M.Mas_Player.Count);
			p.Do("key escape", "wait 0.1");
			Assert.Empty(M.Mas_Player);
			Assert.Equal("Defeat", p.TextOf("Title_Menu"));
			// After a restart, escape before any clone is launched leaves to the level select.
			p.Do("click But_Repead", "wait 0.1", "key escape", "wait 0.1");
			Assert.Equal("Select_Scene", p.Scene);
		}
	}

	[Fact]
	public void PauseMenuSwitchesAreSavedAtOnceAndGivingUpLeaves() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			p.Do("click but_SelfDestroy");
			Assert.Equal(0f, Time.timeScale);
			// The button label shows the setting the button switches to, so "Sound off" means
			// sound is on.
			Assert.Equal("Sound off", p.TextOf("Menu_Pause/Button/Text"));
			p.Do("click Menu_Pause/Button", "click Button2", "key escape");
			Assert.Equal("Sound on", p.TextOf("Menu_Pause/Button/Text"));
			Assert.Equal("Music on", p.TextOf("Menu_Pause/Button2/Text"));
			Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("MusicOn") });
			Assert.Equal(0f, p.Find<AudioSource>("MGForever").volume);
			p.Do("click Button3");
			Assert.Null(GameObject.Find("Menu_Pause"));
			Assert.Equal(1f, Time.timeScale);
			p.Do("click but_SelfDestroy", "click but_Close");
			Assert.Null(GameObject.Find("Menu_Pause"));
			p.TapLane(Enumerable.Range(0, 15).First(l => Free(l, 2, 4)));
			// Button4 gives up the level and leads back to the level select.
			p.Do("wait 0.3", "click but_SelfDestroy", "click Button4", "wait 0.1");
			Assert.Equal("Select_Scene", p.Scene);
		}
	}

	[Fact]
	public void LabLevelIsTheSameOnEveryVisitAndIsSavedUnderTheLabKeys() {
		using (var p = new Play(Play.Saved("Save_AccessLab", 1)).ToCampaigns()) {
			// The swipe from left to right brings the Lab card into reach.
			p.Do("swipe 300 360 900 360", "wait 0.5", "click Card_Lab/Button", "wait 0.5", "click Card_Level2/Button", "wait 1.5");
			Assert.Equal("Lab 1", p.TextOf("Title_Level"));
			string map = Map();
			Assert.Contains("2", map);
			Assert.Contains("6", map);
			p.Do("key escape", "wait 0.5", "click Card_Level2/Button", "wait 1.5");
			// The same grid on a second visit shows that the lab map is not random.
			Assert.Equal(map, Map());
			Autopilot(p);
			Assert.Equal("Victory!", p.TextOf("Title_Menu"));
			// Lab progress goes to its own keys, and the campaign's Proh1 stays 0.
			Assert.Equal(new[] { 1, 1, 0 }, new[] { StaticInfo.Save_LastLevel_Lab, PlayerPrefs.GetInt("Lab_Proh1"), PlayerPrefs.GetInt("Proh1") });
		}
	}

	static string Map() {
		var sb = new System.Text.StringBuilder();
		for (int y = 0; y < Manager_Game.HeightLevel; y++)
			for (int x = 0; x < 15; x++) sb.Append(Manager_Game.Mas_Level[x, y].Type);
		return sb.ToString();
	}

	[Fact]
	public void SeriesWinPaysTwiceTheStakeAndALossSetsItBack() {
		using (var p = new Play(Play.Saved("Count_MoneyPlayer", 100, "Save_AccessIsp", 1)).ToCampaigns()) {
			p.Do("swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Button", "wait 1.5");
			// Opening the series costs a stake of 25, taking 100 down to 75.
			Assert.Equal(75, StaticInfo.CountMoneyPlayer);
			Assert.Equal("Series, level 1", p.TextOf("Title_Level"));
			Assert.Equal(0, Manager_Game.MaxCountMoney);
			Autopilot(p);
			Assert.Equal("Prize: 50", p.TextOf("Menu_EndRound/Text_Money"));
			// The win pays 50: 75 + 50 = 125. WinMoney holds 25.
			Assert.Equal(new[] { 125, 25, 1 }, new[] { StaticInfo.CountMoneyPlayer, StaticInfo.Save_Seria_WinMoney, StaticInfo.Save_Seria_Complete });
			Assert.Null(GameObject.Find("But_Next"));
			p.Do("click But_Exit", "wait 0.5");
			Assert.Equal("Stake: 50", p.TextOf("Stavka"));
			p.Do("swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Button", "wait 1.5", "click but_SelfDestroy", "click Button4", "wait 0.5");
			// Giving up costs the raised stake of 50 (125 - 50 = 75) and resets the series count.
			Assert.Equal(new[] { 75, 0 }, new[] { StaticInfo.CountMoneyPlayer, PlayerPrefs.GetInt("Save_Las\u0435_Isp") });
			Assert.Equal("Stake: 25", p.TextOf("Stavka"));
		}
	}

	[Fact]
	public void TheTwentiethSeriesWinReportsTheSeriesAndKeepsTheCardPlayable() {
		using (var p = new Play(Play.Saved("Count_MoneyPlayer", 550, "Save_AccessIsp", 1, "Save_Las\u0435_Isp", 19)).ToCampaigns()) {
			// A series map is drawn at random; a fixed seed makes the run repeatable.
			UnityEngine.Random.seed = 2;
			p.Do("swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Button", "wait 1.5");
			Assert.Equal("Series, level 20", p.TextOf("Title_Level"));
			Autopilot(p);
			Assert.Contains("achievement unlocked: YOUR_ACHIEVEMENT_ID_SERIES", p.Output);
			p.Do("click But_Exit", "wait 0.5");
			Assert.Equal("Stake: 550", p.TextOf("Stavka"));
			p.Do("swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Button", "wait 0.5");
			// After the twentieth win, the series card still opens a game.
			Assert.Equal("Game_Scene", p.Scene);
		}
	}

	[Fact]
	public void AnInterstitialShowsAfterMoreThanTenLevelChanges() {
		using (var p = Level(Play.Saved("Save_Last", 1))) {
			// The first level load and 11 restarts must not yet show an advert.
			for (int i = 0; i < 11; i++) p.Do("click but_SelfDestroy", "click Button3");
			Assert.DoesNotContain("interstitial shown", p.Output);
			p.Do("click but_SelfDestroy", "click Button3");
			Assert.Contains("interstitial shown", p.Output);
			// Once the advert is shown, the change counter goes back to 0.
			Assert.Equal(0, StaticInfo.ToReklama);
		}
	}
}
