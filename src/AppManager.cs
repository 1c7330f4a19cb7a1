using System;
using UnityEngine;

/// <summary>
/// 平台接口: the store page, the ad breaks, free coins, leaderboards and the promotion panel.
/// </summary>
public static class AppManager
{
    static string package;

    public static void SetPackage(string name)
    {
        package = name;
    }

    public static void RateGame()
    {
        Application.OpenURL("market://details?id=" + package);
    }

    public static void ShareOther()
    {
        Application.OpenURL("market://details?id=" + package);
    }

    /// <summary>
    /// The ad breaks: an interstitial, then the callback.
    /// </summary>
    public static void LoadGame(Action callback)
    {
        AdsBehaviour.Instance.showAdMobInterstitialOnly(callback);
    }

    public static void GameOver(Action callback)
    {
        AdsBehaviour.Instance.showAdMobInterstitialOnly(callback);
    }

    public static void GamePause(Action callback)
    {
        AdsBehaviour.Instance.showAdMobInterstitialOnly(callback);
    }

    public static void ExitMenu(Action callback)
    {
        AdsBehaviour.Instance.showAdMobInterstitialOnly(callback);
    }

    public static void ExitGame(Action callback)
    {
        AdsBehaviour.Instance.showAdMobInterstitialOnly(callback);
    }

    /// <summary>
    /// A rewarded video; once it was watched the registered GameInterface is paid.
    /// </summary>
    public static void GetFreeCoins()
    {
        AdsBehaviour.Instance.showRewardVideo(watched =>
        {
            if (watched)
            {
                GameInterface.Instance.AddCoins(5000);
            }
        });
    }

    public static void ShowLeaderboardsRequested(int maxLevel, int type)
    {
        SocialAndroid.socialAndroid.ShowLeaderboardsRequested(maxLevel, type);
    }

    public static void ShowAchievementsRequested(int maxLevel)
    {
        SocialAndroid.socialAndroid.ShowAchievementsRequested(maxLevel);
    }

    /// <summary>
    /// Each time the menu shows: the promotion panel.
    /// </summary>
    public static void GameStart()
    {
        PanelBase<PopularizeViewPresenter>.Instance.ShowPanel();
    }
}
