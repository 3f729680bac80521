/// <summary>
/// Two play modes: Normal (0) and Challenge (1).
/// </summary>
public enum GameMode
{
    Normal,
    Challenge
}
