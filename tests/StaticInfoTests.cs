/*
 * Calls StaticInfo directly, reading a level result back through PlayerPrefs and checking the rank
 * pairs that GetIndexRank returns.
 */
using UnityEngine;
using Xunit;

public class StaticInfoTests {
	[Fact]
	public void LevelSavedThroughPlayerPrefsIsReadBack() {
		using (new Play()) {
			StaticInfo.LoadAllInfo();
			StaticInfo.Current_Level = 3;
			// At level 3 the result lands in entry 2, with one win recorded.
			StaticInfo.SaveLevel(5, 8, 2);
			StaticInfo.CompleteSaveLevels();
			StaticInfo.LoadAllInfo();
			StaticInfo.LevelInfo l = StaticInfo.Mas_LevelsInfo[2];
			Assert.Equal(new[] { 5, 8, 1, 2 }, new[] { l.Money, l.MaxMoney, l.Prohod, l.CountStars });
			Assert.Equal(2, StaticInfo.GetCountStars(2));
			Assert.Equal(0, StaticInfo.GetCountStars(1));
		}
	}

	[Fact]
	public void RankNeedsMoreThanEachQuota() {
		// 7 stars keep rank 0, while 8 reach rank 1.
		Assert.Equal(new Vector2(0, 7), StaticInfo.GetIndexRank(7));
		Assert.Equal(new Vector2(1, 1), StaticInfo.GetIndexRank(8));
		Assert.Equal(new Vector2(2, 6), StaticInfo.GetIndexRank(25));
		Assert.Equal(new Vector2(9, 41), StaticInfo.GetIndexRank(1000));
	}
}
