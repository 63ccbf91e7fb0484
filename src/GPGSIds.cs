/// <summary>
/// Holds string constants naming achievement and leaderboard identifiers: twenty-two begin with
/// achievement_ and one with leaderboard_. Because each is const, the compiler copies its value
/// into every caller, so changing a value needs every referencing assembly rebuilt, while renaming
/// a constant breaks each caller at compile time. The class is static and holds no state, so
/// reading a constant needs no instance and no initialization order. The values pass unchanged as
/// id strings to whatever call receives them.
/// </summary>
public static class GPGSIds {
	public const string achievement_beggar="YOUR_ACHIEVEMENT_ID_BEGGAR";
	public const string achievement_wealth_2="YOUR_ACHIEVEMENT_ID_WEALTH_2";
	public const string achievement_thrifty="YOUR_ACHIEVEMENT_ID_THRIFTY";
	public const string achievement_guru="YOUR_ACHIEVEMENT_ID_GURU";
	public const string achievement_elite="YOUR_ACHIEVEMENT_ID_ELITE";
	public const string achievement_wealth_1="YOUR_ACHIEVEMENT_ID_WEALTH_1";
	public const string achievement_professional="YOUR_ACHIEVEMENT_ID_PROFESSIONAL";
	public const string achievement_last_word="YOUR_ACHIEVEMENT_ID_LAST_WORD";
	public const string leaderboard_top_star_collectors="YOUR_LEADERBOARD_ID_TOP_STAR_COLLECTORS";
	public const string achievement_clone_tycoon="YOUR_ACHIEVEMENT_ID_CLONE_TYCOON";
	public const string achievement_advanced="YOUR_ACHIEVEMENT_ID_ADVANCED";
	public const string achievement_experienced="YOUR_ACHIEVEMENT_ID_EXPERIENCED";
	public const string achievement_beginner="YOUR_ACHIEVEMENT_ID_BEGINNER";
	public const string achievement_expert="YOUR_ACHIEVEMENT_ID_EXPERT";
	public const string achievement_magic_of_time="YOUR_ACHIEVEMENT_ID_MAGIC_OF_TIME";
	public const string achievement_in_dreams="YOUR_ACHIEVEMENT_ID_IN_DREAMS";
	public const string achievement_master_depth="YOUR_ACHIEVEMENT_ID_MASTER_DEPTH";
	public const string achievement_trainee="YOUR_ACHIEVEMENT_ID_TRAINEE";
	public const string achievement_master_bets="YOUR_ACHIEVEMENT_ID_MASTER_BETS";
	public const string achievement_master="YOUR_ACHIEVEMENT_ID_MASTER";
	public const string achievement_time_to_think="YOUR_ACHIEVEMENT_ID_TIME_TO_THINK";
	public const string achievement_mr_donate="YOUR_ACHIEVEMENT_ID_MR_DONATE";
	public const string achievement_master_standart="YOUR_ACHIEVEMENT_ID_MASTER_STANDART";
}
