using UnityEngine;

public static class MathUtils
{
    // Rounds to the nearest whole number.
    public static int ToInt(this float value)
    {
        return Mathf.RoundToInt(value);
    }
}
