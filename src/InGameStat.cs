/// <summary>
/// Lists the in-game phases from Ready through AttackMove and OpenMove to GameOver; UiManager's
/// Escape handling checks for GameOver.
/// </summary>
public enum InGameStat {
    Ready,
    AttackMove,
    OpenMove,
    GameOver
}
