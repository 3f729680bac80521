// LongBody can be paid with coins; RewardedVideo items only through a rewarded video.
public enum QuickItemType
{
    LongBody,
    RewardedVideo
}
