/// <summary>
/// Tells whether the game is on the title screen or in play; UiManager's Escape handling checks for
/// InGame.
/// </summary>
public enum SystemStat {
    Title,
    InGame
}
