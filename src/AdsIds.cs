/*
 * Holds ad network identifiers as public static fields, readable and reassignable from anywhere
 * without creating an instance.
 */
using DG.Tweening;
public class AdsIds
{
    public static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
    public static string admobFullId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string admobRewardId = "YOUR_ADMOB_REWARDED_ID";
    public static string unityId = "YOUR_UNITY_GAME_ID";

    public const string developer = "";
}
