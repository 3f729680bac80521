/*
 * Block kinds; None is first, so it is the default value.
 */
namespace stageeditor
{
    public enum BlockType
    {
        None,
        Square,
        Octa,
        Coin,
        Upgrade
    }
}
