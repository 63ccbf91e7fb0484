/*
 * Checks the level-selection screen against saved progress: what each card shows, which cards are
 * open, and how swipes and the step buttons move the current level. It also checks how the Lab
 * campaign runs past level 30, how the star counter climbs, and that progress and language survive
 * a restart. The helpers reach a card through Manager_Select's Mas_Level, card n being entry n −
 * 1.
 */
using UnityEngine;
using Xunit;

public class SelectTests {
	static Transform Card(int n) { return GameObject.Find("Manager_Select").GetComponent<Manager_Select>().Mas_Level[n - 1].transform; }
	static string Text(int n, string child) { return Card(n).FindChild(child).GetComponent<UnityEngine.UI.Text>().text; }
	static bool Open(int n) { return Card(n).FindChild("Button").gameObject.activeSelf; }

	[Fact]
	public void WonLevelsShowOnTheirCardsAndTheCardsMoveByOne() {
		// Save_Last 2 opens the normal campaign at level 3. Card 1 shows the won level 2 with one
		// win, 5 of 20 coins and one star, card 2 the open but unwon level 3, and card 3 a locked
		// card.
		string saved = Play.Saved("Save_Last", 2, "Proh2", 1, "MSobr2", 5, "MMax2", 20, "Stars2", 1);
		using (var p = new Play(saved).ToCampaigns()) {
			p.Do("click Card_Normal/Button", "wait 0.5");
			Assert.Equal(3, StaticInfo.Current_Level);
			Assert.Equal(StaticInfo.Mas_NameLevel[1], Text(1, "TitleLevel"));
			Assert.Equal("Completed:\n1 times", Text(1, "Complete"));
			Assert.Equal("Coins collected:\n5/20", Text(1, "CountMoney"));
			Assert.True(Card(1).FindChild("Star1").gameObject.activeSelf);
			Assert.False(Card(1).FindChild("Star2").gameObject.activeSelf);
			Assert.Equal("Not completed", Text(2, "Complete"));
			Assert.True(Open(2));
			Assert.False(Open(3));
			// Two swipes right reach level 1, where card 3 is hidden and card 4 carries the first
			// level's name.
			p.Do("swipe 300 360 900 360", "wait 0.5", "swipe 300 360 900 360", "wait 0.5");
			Assert.Equal(1, StaticInfo.Current_Level);
			Assert.False(Card(3).gameObject.activeSelf);
			Assert.Equal(StaticInfo.Mas_NameLevel[0], Text(4, "TitleLevel"));
			// but_Right10 jumps ten levels, 1 to 11, and but_Left steps back one, to a level 10
			// card that stays locked.
			p.Do("click but_Right10", "wait 3");
			Assert.Equal(11, StaticInfo.Current_Level);
			p.Do("click but_Left", "wait 0.5");
			Assert.Equal(10, StaticInfo.Current_Level);
			Assert.Equal(StaticInfo.Mas_NameLevel[10], Text(2, "TitleLevel"));
			Assert.False(Open(2));
			// Two swipes without a pause between them move only one level, 10 to 9.
			p.Do("swipe 300 360 900 360", "swipe 300 360 900 360", "wait 0.5");
			Assert.Equal(9, StaticInfo.Current_Level);
			// This click keeps the level selection open, and Back returns to the campaigns.
			p.Do("click Card_Level4/Button", "wait 0.5");
			Assert.Equal("Select_Scene", p.Scene);
			p.Do("click but_Back", "wait 0.5");
			Assert.Equal("Select_Campany", p.Scene);
		}
	}

	[Fact]
	public void LabSwipesGoPastTheCampaignsThirtyLevels() {
		// With the Lab bought and its last level saved as 29, the Lab opens at level 30 and shows
		// a card for level 31, past the normal campaign's thirty. Level 31 is locked, while level
		// 30 starts a game.
		string saved = Play.Saved("Save_AccessLab", 1, "Save_Las\u0435_Lab", 29);
		using (var p = new Play(saved).ToCampaigns()) {
			p.Do("swipe 300 360 900 360", "wait 0.5", "click Card_Lab/Button", "wait 0.5");
			Assert.Equal(30, StaticInfo.Current_Level);
			Assert.True(Card(3).gameObject.activeSelf);
			Assert.Equal("Lab 31", Text(3, "TitleLevel"));
			p.Do("swipe 900 360 300 360", "wait 0.5");
			Assert.Equal(31, StaticInfo.Current_Level);
			Assert.False(Open(3));
			p.Do("swipe 300 360 900 360", "wait 0.5", "click Card_Level2/Button", "wait 0.5");
			Assert.Equal("Game_Scene", p.Scene);
			Assert.Equal("Lab 30", p.TextOf("Title_Level"));
		}
	}

	[Fact]
	public void TheStarBarClimbsToANewStarCount() {
		// Saved stars rise from 1 to 4 between two visits. On the first frame the counter shows 6
		// to the next rank, and after 1.5 seconds it has climbed to 3.
		using (var p = new Play(Play.Saved("Save_Last", 1, "Stars1", 1)).ToCampaigns()) {
			p.Do("click Card_Normal/Button", "wait 0.5", "click but_Back", "wait 0.5");
			PlayerPrefs.SetInt("Stars2", 3);
			p.Do("click Card_Normal/Button");
			p.Frames(1);
			Assert.Equal("Stars to next rank: 6", p.TextOf("Stars"));
			p.Do("wait 1.5");
			Assert.Equal("Stars to next rank: 3", p.TextOf("Stars"));
		}
	}

	[Fact]
	public void ProgressAndSettingsSurviveARestartAndRussianFollowsTheSystem() {
		// One exchange turns 90 coins into 60 and 20 PS into 21. Quitting saves both, and a run
		// under ru-RU reads them back with Russian labels.
		string saved = Play.Saved("Count_MoneyPlayer", 90);
		using (var p = new Play(saved).ToCampaigns()) {
			p.Do("click but_Skills", "wait 0.5", "click but_Obmen", "quit");
		}
		using (var p = new Play(saved, "ru-RU").ToCampaigns()) {
			Assert.Equal("60", p.TextOf("Money"));
			Assert.Equal("21", p.TextOf("PS"));
			Assert.Equal("Выберите кампанию", p.TextOf("Text_Campany"));
			Assert.Equal("Играть", p.TextOf("Card_Normal/Button/Text"));
		}
	}
}
