/// <summary>
/// The three top-level game states; GameData.IsPaused is true only in Pause.
/// </summary>
public enum GameState
{
    MainMenu,
    Playing,
    Pause
}
