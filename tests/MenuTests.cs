/*
 * Drives the game from the title to the campaign screen through Play. It checks the title's timing
 * and service start-up, what a new save shows, and buying a campaign with coins and keeping it
 * after a restart. It also checks the stake a series game takes and leaving with Escape.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void TitleStartsTheServicesAndATapAfterTwoSecondsOpensTheCampaigns() {
		using (var p = new Play()) {
			// A tap at one second does not leave the title, and the start prompt is not shown yet.
			p.Do("wait 1", "tap 640 360");
			Assert.Equal("Title", p.Scene);
			Assert.Null(GameObject.Find("Text_Start"));
			// Counts the font's character entries whose index is nonzero, which the title must
			// have brought to 95.
			Assert.Equal(95, StaticInfo.Font4.characterInfo.Length - System.Array.FindAll(StaticInfo.Font4.characterInfo, c => c.index == 0).Length);
			Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
			Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
			Assert.Equal(new[] { "$0.99", "$0.99", "$1.99", "$3.49", "$5.99" }, StaticInfo.ListPrice);
			// The prompt shows at 2.2 seconds and is hidden again by 2.7. A tap after that opens
			// the campaigns with the music playing.
			p.Do("wait 1.2");
			Assert.Equal("Touch to start", p.TextOf("Text_Start"));
			p.Do("wait 0.5");
			Assert.Null(GameObject.Find("Text_Start"));
			p.Do("tap 640 360");
			Assert.Equal("Select_Campany", p.Scene);
			Assert.True(p.Find<AudioSource>("MGForever").isPlaying);
		}
	}

	[Fact]
	public void NewSaveShowsNormalAndLocksLabAndSeries() {
		// A new save starts at 0 coins and 20 PS, and both the Lab and series cards show Unlock
		// with no play button.
		using (var p = new Play().ToCampaigns()) {
			Assert.Equal("0", p.TextOf("Money"));
			Assert.Equal("20", p.TextOf("PS"));
			Assert.Equal("Rank: Trainee", p.TextOf("Rank"));
			Assert.Equal("Stars to next rank: 7", p.TextOf("Stars"));
			Assert.Equal("0/90", p.TextOf("Card_Normal/Count_Stars_text"));
			foreach (string card in new[] { "Card_Lab", "Card_Isp" }) {
				Assert.Equal("Unlock", p.TextOf(card + "/Access/Text"));
				Assert.False(GameObject.Find(card).transform.FindChild("Button").gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void AccessBringsACardToTheMiddleThenBuysItAndTheUnlockIsKept() {
		string saved = Play.Saved("Count_MoneyPlayer", 150);
		using (var p = new Play(saved).ToCampaigns()) {
			// The first Access click only brings the Lab card to the middle and costs nothing. The
			// second buys it, 150 − 100 = 50 coins.
			p.Do("click Card_Lab/Access", "wait 0.5");
			Assert.Equal("150", p.TextOf("Money"));
			p.Do("click Card_Lab/Access", "wait 0.5");
			Assert.Equal("50", p.TextOf("Money"));
			Assert.True(GameObject.Find("Card_Lab").transform.FindChild("Button").gameObject.activeSelf);
			// Two left swipes reach the series card, where 50 coins are too few and the Access
			// click leaves its flag at 0.
			p.Do("swipe 900 360 300 360", "wait 0.5", "swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Access", "wait 0.5");
			Assert.Equal("50", p.TextOf("Money"));
			Assert.Equal(0, StaticInfo.Save_Access_Isp);
			p.Do("quit");
		}
		// A second run from the file saved on quit finds the Lab bought, its Access hidden and its
		// first level ready to pick.
		using (var p = new Play(saved).ToCampaigns()) {
			Assert.Equal(1, StaticInfo.Save_Access_Lab);
			Assert.Null(GameObject.Find("Card_Lab").transform.FindChild("Access").gameObject.activeSelf ? "locked" : null);
			p.Do("swipe 300 360 900 360", "wait 0.5", "click Card_Lab/Button", "wait 0.5");
			Assert.Equal("Select_Scene", p.Scene);
			Assert.Equal("Lab 1", p.TextOf("Card_Level2/TitleLevel"));
		}
	}

	[Fact]
	public void SeriesPlayTakesTheStakeAndAchievementsAreReported() {
		// Opening the campaigns with this save reports two achievements. A series game then takes
		// the 25 stake, 600 − 25 = 575, and sets campaign type 2.
		using (var p = new Play(Play.Saved("Count_MoneyPlayer", 600, "Save_AccessIsp", 1)).ToCampaigns()) {
			Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_11", p.Output);
			Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_10", p.Output);
			Assert.Equal("Stake: 25", p.TextOf("Stavka"));
			p.Do("swipe 900 360 300 360", "wait 0.5", "click Card_Isp/Button", "wait 0.5");
			Assert.Equal("Game_Scene", p.Scene);
			Assert.Equal(575, StaticInfo.CountMoneyPlayer);
			Assert.Equal(2, StaticInfo.Type_Campany);
		}
	}

	[Fact]
	public void EscapeOnTheCampaignsQuitsAndSaves() {
		using (var p = new Play().ToCampaigns()) {
			// After a trip to the shop and back, Escape on the campaign screen ends the run.
			p.Do("click but_Skills", "wait 0.5", "click but_Back", "wait 0.5");
			Assert.Equal("Select_Campany", p.Scene);
			p.Do("key escape");
			Assert.True(p.Finished);
		}
	}
}
