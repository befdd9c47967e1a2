/*
 * Holds a fixed table of public string constants, each named for an achievement or a leaderboard,
 * so callers can refer to an entry by name instead of repeating its literal. The class has no
 * state or methods, and nothing here reads the values.
 */
namespace TorraRen {
	/// <summary>
	/// Because the members are const, C# copies each value into every assembly that uses it at
	/// compile time, so changing a value requires rebuilding those callers.
	/// </summary>
	public static class GPGS {
		/// <summary>
		/// The numeric suffixes in names like this one only tell entries apart; the code gives them
		/// no other meaning.
		/// </summary>
		public const string achievement_weapon_collector_1 = "CgkI3M3B490aEAIQAw";
		public const string achievement_weapon_collector_2 = "CgkI3M3B490aEAIQBA";
		public const string achievement_weapon_collector_3 = "CgkI3M3B490aEAIQBQ";
		public const string achievement_weapon_collector_4 = "CgkI3M3B490aEAIQBg";
		public const string achievement_weapon_collector_5 = "CgkI3M3B490aEAIQBw";
		/// <summary>
		/// Members are not grouped by kind, and their order affects nothing.
		/// </summary>
		public const string leaderboard_total_kill = "CgkI3M3B490aEAIQAg";
		public const string achievement_400_new_record = "CgkI3M3B490aEAIQEA";
		public const string achievement_fury_level_20 = "CgkI3M3B490aEAIQCg";
		public const string achievement_max_power_5 = "CgkI3M3B490aEAIQFg";
		public const string achievement_fury_level_10 = "CgkI3M3B490aEAIQCQ";
		public const string achievement_200_new_record = "CgkI3M3B490aEAIQDg";
		public const string achievement_100_new_record = "CgkI3M3B490aEAIQDQ";
		public const string achievement_500_new_record = "CgkI3M3B490aEAIQEQ";
		public const string leaderboard_fury_level = "CgkI3M3B490aEAIQFw";
		public const string achievement_fury_level_2 = "CgkI3M3B490aEAIQCA";
		public const string achievement_max_power_1 = "CgkI3M3B490aEAIQEg";
		public const string achievement_max_power_2 = "CgkI3M3B490aEAIQEw";
		public const string achievement_max_power_3 = "CgkI3M3B490aEAIQFA";
		public const string achievement_max_power_4 = "CgkI3M3B490aEAIQFQ"; 
		public const string achievement_300_new_record = "CgkI3M3B490aEAIQDw";
		public const string achievement_fury_level_40 = "CgkI3M3B490aEAIQDA";
		public const string achievement_fury_level_30 = "CgkI3M3B490aEAIQCw";
		public const string leaderboard_best_score = "CgkI3M3B490aEAIQAA";
	}
}
