/*
 * Exercises the shop and the record panels: the coin-to-PS exchange, in-app purchases through
 * OnePF.OpenIAB, the rewarded video and the leaderboard texts. Purchases credit nothing until the
 * test sets OpenIAB.paid. The last test swaps Social.Active for a platform that returns no user
 * profiles.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ShopTests {
	[Fact]
	public void ExchangeTurnsThirtyCoinsIntoAPsAndPricesShow() {
		using (var p = new Play(Play.Saved("Count_MoneyPlayer", 40)).ToCampaigns()) {
			p.Do("click but_Skills", "wait 0.5");
			Assert.Equal("1000 coins: $0.99", p.TextOf("but_Money/Text"));
			Assert.Equal("1000 PS: $5.99", p.TextOf("but_PS4/Text"));
			// The first exchange takes 30 of the 40 coins for one PS, and the second is refused
			// with 10 left. The new count is written to PlayerPrefs at once.
			p.Do("click but_Obmen", "click but_Obmen");
			Assert.Equal(new[] { "10", "21" }, new[] { p.TextOf("Money"), p.TextOf("PS") });
			Assert.Equal(10, PlayerPrefs.GetInt("Count_MoneyPlayer"));
			p.Do("key escape", "wait 0.1");
			Assert.Equal("Select_Campany", p.Scene);
		}
	}

	[Fact]
	public void PurchasesAreCreditedOnlyOncePaidAndConsumed() {
		using (var p = new Play().ToCampaigns()) {
			// Before paid is set, the coin and PS buttons credit nothing.
			p.Do("click but_Skills", "wait 0.5", "click but_Money", "click but_PS1");
			Assert.Equal(new[] { 0, 20 }, new[] { StaticInfo.CountMoneyPlayer, StaticInfo.CountPSPlayer });
			OnePF.OpenIAB.paid = true;
			// Once paid, the five packs give 1000 coins and raise PS from 20 to 1870. The PS count
			// is saved at once, while the coin label shows the new sum after about a second.
			foreach (string b in new[] { "but_Money", "but_PS1", "but_PS2", "but_PS3", "but_PS4" }) p.Do("click " + b);
			Assert.Equal(new[] { 1000, 1870 }, new[] { StaticInfo.CountMoneyPlayer, StaticInfo.CountPSPlayer });
			Assert.Equal(1870, PlayerPrefs.GetInt("Count_PSPlayer"));
			p.Do("wait 1.1");
			Assert.Equal("1000", p.TextOf("Money"));
		}
	}

	[Fact]
	public void WatchingTheVideoAddsAHundredCoinsAndBackReturnsToTheLevels() {
		using (var p = new Play(Play.Saved("Save_Last", 1)).ToCampaigns()) {
			p.Do("click Card_Normal/Button", "wait 0.5", "click but_Skills", "wait 0.5");
			// The video button appears only after a second. Watching adds 100 coins, and Back
			// returns to the level selection the shop was opened from.
			Assert.Null(GameObject.Find("but_Video"));
			p.Do("wait 1", "click but_Video", "wait 0.1");
			Assert.Equal("100", p.TextOf("Money"));
			Assert.Contains("rewarded video shown", p.Output);
			p.Do("click but_Back", "wait 0.1");
			Assert.Equal("Select_Scene", p.Scene);
		}
	}

	[Fact]
	public void RecordsAndRankPanelsReadTheReportedStars() {
		using (var p = new Play(Play.Saved("Save_Last", 1, "Stars1", 2)).ToCampaigns()) {
			Assert.Contains("Error retrieving leaderboardi", p.Output);
			p.Do("click Card_Normal/Button", "wait 0.5");
			// The record label shows place 1 and the 2 saved stars on both screens, and after a
			// second the rank panel has slid to x ≤ −90.
			Assert.Equal("Your place: 1\nStars: 2", p.TextOf("Info_Record"));
			p.Do("click but_Back", "wait 0.5");
			Assert.Equal("Your place: 1\nStars: 2", p.TextOf("Info_Record"));
			Assert.Equal("0", p.TextOf("Info_Change"));
			p.Do("wait 1");
			Assert.True(p.Find<RectTransform>("Panel_Rank").anchoredPosition.x <= -90);
			// The record button logs the board with the user name and 2 stars, and the panel
			// splits names and stars across two texts.
			p.Do("click but_Record");
			Assert.Contains("log: leaderboard " + GPGSIds.leaderboard_top_star_collectors + ": 1. " + Environment.UserName + " 2", p.Output);
			p.Do("click but_Skills", "wait 0.5");
			Assert.Equal("1. " + Environment.UserName + "\n", p.TextOf("Panel_Records/Text"));
			Assert.Equal("2\n", p.TextOf("Panel_Records/Text2"));
			p.Do("click but_BackRecord", "wait 0.1");
			Assert.Equal("Select_Campany", p.Scene);
			// With no profiles the name column stays empty, while the stars still show.
			Social.Active = new NoProfiles();
			p.Do("click but_Skills", "wait 0.5");
			Assert.Equal("1. \n", p.TextOf("Panel_Records/Text"));
			Assert.Equal("2\n", p.TextOf("Panel_Records/Text2"));
		}
	}

	// A platform whose accounts are gone: scores load, profiles do not.
	class NoProfiles : GooglePlayGames.PlayGamesPlatform, ISocialPlatform {
		/// <summary>
		/// Answers every profile lookup with an empty array.
		/// </summary>
		void ISocialPlatform.LoadUsers(string[] ids, Action<IUserProfile[]> callback) { callback(new IUserProfile[0]); }
	}
}
