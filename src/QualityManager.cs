/*
 * Picks and applies a graphics quality tier from the qualityDatas assets. Start records the native
 * screen size and applies the tier that matches the CPU clock, and later ChangeQuality calls can
 * switch tiers. Each switch runs the tier's SetQuality and then sets the screen size, either back
 * to the native size or scaled to the tier's height. CurrentQuality reads the last applied tier,
 * so it needs at least one ChangeQuality call first.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour
{
    public QualityDataBase[] qualityDatas;

    int originWidth;
    int originHeight;
    QualityDataBase currentQualityData;

    // Start is called before the first frame update
    void Start()
    {
        // The native size must be captured before any tier is applied, because every later resize
        // scales from these values and reading Screen after a resize would compound the scaling.
        originWidth = Screen.width;
        originHeight = Screen.height;

        ChangeQuality(GetProperQualityData());
    }

    public void LogSystemInfo()
    {
        Debug.Log("[QualityManager] Processor Type : " + SystemInfo.processorType);
        Debug.Log("[QualityManager] Procesor Count : " + SystemInfo.processorCount);
        Debug.Log("[QualityManager] Processor Frequency : " + SystemInfo.processorFrequency);
        Debug.Log("[QualityManager] Screen Resolution : " + Screen.width + " x " + Screen.height);
        Debug.Log("[QualityManager] Graphics Device Name : " + SystemInfo.graphicsDeviceName);
        Debug.Log("[QualityManager] Graphics Device Type : " + SystemInfo.graphicsDeviceType);
        Debug.Log("[QualityManager] Graphics Shader Level : " + SystemInfo.graphicsShaderLevel);
        Debug.Log("[QualityManager] Graphics Memory Size : " + SystemInfo.graphicsMemorySize);
    }

    /// <summary>
    /// Cycles Best, Medium, Low, Lowest and back to Best; any other value also maps to Best.
    /// </summary>
    public GameQuality GetNextQuality()
    {
        if (CurrentQuality == GameQuality.Best)
        {
            return GameQuality.Medium;
        }
        else if (CurrentQuality == GameQuality.Medium)
        {
            return GameQuality.Low;
        }
        else if (CurrentQuality == GameQuality.Low)
        {
            return GameQuality.Lowest;
        }
        else if (CurrentQuality == GameQuality.Lowest)
        {
            return GameQuality.Best;
        }
        return GameQuality.Best;
    }

    /// <summary>
    /// Returns the first asset with the given tier, or null when there is none;
    /// ChangeQuality(GameQuality) would then fail on the null at its first log line.
    /// </summary>
    public QualityDataBase GetQualityData(GameQuality quality)
    {
        foreach (QualityDataBase qualityData in qualityDatas)
        {
            if (quality == qualityData.quality)
            {
                return qualityData;
            }
        }

        return null;
    }

    public void ChangeQuality(GameQuality quality)
    {
        ChangeQuality(GetQualityData(quality));
    }
    public void ChangeQuality(QualityDataBase qualityData)
    {
        Debug.Log("[QualityManager] Change quality to " + qualityData.quality);
        qualityData.SetQuality();
        currentQualityData = qualityData;

        // Resolution
        if (!qualityData.forceResolution)
        {
            // Without forced resolution, the native size is restored fullscreen at 60 Hz.
            Screen.SetResolution(originWidth, originHeight, true, 60);
            return;
        }

        // Width keeps the native aspect ratio: for a native 1080x2340 screen and a resolution of
        // 1280, ratio is about 0.547 and the width becomes MathUtils.ToInt of about 590.8.
        float ratio = qualityData.resolution / (float)originHeight;
        // The screen is never enlarged: a target height above the native height keeps the native
        // size.
        if (qualityData.resolution > originHeight)
        {
            Debug.Log("[QualityManager] Screen resolution changed to " + originWidth + "x" + originHeight);
            Screen.SetResolution(originWidth, originHeight, true, 60);
        }
        else
        {
            Debug.Log("[QualityManager] Screen resolution changed to " + MathUtils.ToInt(originWidth * ratio) + "x" + qualityData.resolution);
            Screen.SetResolution(MathUtils.ToInt(originWidth * ratio), qualityData.resolution, true, 60);
        }
    }

    public QualityDataBase GetProperQualityData()
    {
        GameQuality gameQuality = GetProperQuality();

        // An empty array throws, and a single entry is returned whatever its tier.
        if (qualityDatas.Length == 0)
        {
            throw new System.Exception("[QualityManager] There is no quality data.");
        }
        else if (qualityDatas.Length == 1)
        {
            return qualityDatas[0];
        }

        foreach (QualityDataBase qualityData in qualityDatas)
        {
            if (qualityData.quality == gameQuality)
            {
                return qualityData;
            }
        }

        // When no asset matches the detected tier, the first asset is used.
        return qualityDatas[0];
    }

    public GameQuality CurrentQuality
    {
        get
        {
            // Throws a NullReferenceException if read before any quality has been applied.
            return currentQualityData.quality;
        }
    }

    public GameQuality GetProperQuality()
    {
        // processorFrequency is in MHz: 1600 or below gives Low, 1601 to 1999 gives Medium, and
        // 2000 or above gives Best; Lowest is never chosen here.
        if (SystemInfo.processorFrequency <= 1600)
            return GameQuality.Low;
        else if (SystemInfo.processorFrequency < 2000)
            return GameQuality.Medium;
        else
            return GameQuality.Best;
    }
}
