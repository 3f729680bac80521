// Indexes PlayerData.unlockedSkins 0..2.
public enum SkinTier
{
    Tier1,
    Tier2,
    Tier3
}
