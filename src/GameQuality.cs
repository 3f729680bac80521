/// <summary>
/// Four quality levels, from Best (0) down to Lowest (3).
/// </summary>
public enum GameQuality
{
    Best,
    Medium,
    Low,
    Lowest
}
