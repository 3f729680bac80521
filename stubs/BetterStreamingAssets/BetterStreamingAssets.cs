// Stand-in for the BetterStreamingAssets plug-in: there is no APK to index here, so Initialize
// does nothing.
public static class BetterStreamingAssets
{
    public static void Initialize()
    {
    }
}
