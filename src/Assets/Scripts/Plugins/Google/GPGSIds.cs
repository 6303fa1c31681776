// This file is auto-generated. Order of strings is not important.
public static class GPGSIds {
	/// <summary>
	/// Each constant holds an identifier string, and callers refer to it by the constant's name.
	/// Keep the names stable; the order of declarations has no meaning.
	/// </summary>
	public const string achievement_5000_chips = "ACHIEVEMENT_5000_CHIPS_ID";
	public const string achievement_100000_chips = "ACHIEVEMENT_100000_CHIPS_ID";
	public const string achievement_50000_chips = "ACHIEVEMENT_50000_CHIPS_ID";
	public const string achievement_500_chips = "ACHIEVEMENT_500_CHIPS_ID";
	public const string achievement_1000_chips = "ACHIEVEMENT_1000_CHIPS_ID";
	/// <summary>
	/// Leaderboard identifiers are mixed in with the achievement ones. The name's prefix tells them
	/// apart, not its position.
	/// </summary>
	public const string leaderboard_the_richiest = "LEADERBOARD_THE_RICHIEST_ID";
	/// <summary>
	/// This name and achievement_1000000 have no chips suffix, unlike the other achievement names.
	/// </summary>
	public const string achievement_10000000 = "ACHIEVEMENT_10000000_ID";
	public const string leaderboard_biggest_winner = "LEADERBOARD_BIGGEST_WINNER_ID";
	public const string achievement_10000_chips = "ACHIEVEMENT_10000_CHIPS_ID";
	public const string achievement_50_chips = "ACHIEVEMENT_50_CHIPS_ID";
	public const string achievement_100_chips = "ACHIEVEMENT_100_CHIPS_ID";
	public const string achievement_500000_chips = "ACHIEVEMENT_500000_CHIPS_ID";
	public const string achievement_1000000 = "ACHIEVEMENT_1000000_ID";	
}
