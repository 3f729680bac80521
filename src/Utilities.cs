/*
 * Static conversions from strings to colors, integers and dates, plus helpers that change one
 * field of a transform or of a particle-system module.
 */
using System;
using UnityEngine;

public static class Utilities
{
    // "#RRGGBB" or "#RRGGBBAA", the '#' optional.
    public static Color ToColor(string hex)
    {
        return hex.ToColor32();
    }

    public static Color32 ToColor32(this string hex)
    {
        hex = hex.TrimStart('#');
        // Alpha is read only when at least eight digits remain after the '#'. For example,
        // "#FF000080" gives red at alpha 128, and "#FF0000" gives alpha 255.
        byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
        return new Color32(Convert.ToByte(hex.Substring(0, 2), 16), Convert.ToByte(hex.Substring(2, 2), 16), Convert.ToByte(hex.Substring(4, 2), 16), a);
    }

    // 0 when the text is not a number.
    public static int ToInt(string text)
    {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }

    // Reads what DateTime.ToString() wrote; empty or unreadable text gives DateTime.MinValue.
    public static DateTime ToDateTime(this string text)
    {
        DateTime value;
        return DateTime.TryParse(text, out value) ? value : DateTime.MinValue;
    }

    public static void SetLocalX(this Transform transform, float x)
    {
        // localPosition gives a copy of the vector, so the copy must be written back for the
        // change to take effect.
        var position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        // The module is a struct, but Unity's module properties write straight to the particle
        // system, so setting the local copy is enough.
        var emission = particleSystem.emission;
        emission.enabled = enabled;
    }

    public static void SetStopAction(this ParticleSystem particleSystem, ParticleSystemStopAction stopAction)
    {
        var main = particleSystem.main;
        main.stopAction = stopAction;
    }
}
