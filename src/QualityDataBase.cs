/*
 * Base asset for one quality tier with an optional forced screen height; subclasses override
 * SetQuality.
 */
using UnityEngine;
using UnityEngine.Rendering;

// Base Quality Data
public class QualityDataBase : ScriptableObject
{
    public bool forceResolution;
    public GameQuality quality = GameQuality.Best;
    public int resolution = 1920;

    virtual public void SetQuality()
    {
    }
}
