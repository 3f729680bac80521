/// <summary>
/// Twelve language values, English first; as an int English is 0.
/// </summary>
public enum GameLanguage
{
    English,
    Korean,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
    French,
    German,
    Spanish,
    Portugues,
    Italian,
    Russian,
    Arabic
}
