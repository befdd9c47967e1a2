namespace TorraRen {
	/// <summary>
	/// Level N takes 50 x N exp; level 1 starts at 0 exp.
	/// </summary>
	public static class Level {
		public static int currentLevel() {
			int exp = DataManager.instance.cData.exp;
			int level = 1;
			while (exp >= minExp(level + 1)) {
				level++;
			}
			return level;
		}

		public static int expVolume(int level) {
			return 50 * level;
		}

		public static int minExp(int level) {
			return 25 * level * (level - 1);
		}
	}
}
