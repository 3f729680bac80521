/*
 * One snake skin's sprites, id and color.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinData", menuName = "Data/SkinData")]
public class SkinData : ScriptableObject
{
    public Sprite headSprite;
    public Sprite[] bodySprites;

    public Sprite largeSprite;

    public string id = string.Empty;
    public Color skinColor = Color.white;

    /// <summary>
    /// Shifts by one, then wraps: with three sprites, indices 0, 1 and 2 give sprites 1, 2 and 0.
    /// </summary>
    public Sprite GetBodySpriteByIndex(int index)
    {
        index++;
        int i = index % (bodySprites.Length);
        return bodySprites[i];
    }
}
