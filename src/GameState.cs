/// <summary>
/// Seven game states, from Idle (0) through Result (6).
/// </summary>
public enum GameState
{
    Idle,
    Home,
    Ready,
    Playing,
    Continue,
    Died,
    Result
}
