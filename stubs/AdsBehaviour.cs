// Stand-in for the ad network's AdsBehaviour. Ads are a service and are not rebuilt: no ad is
// shown; an interstitial closes at once, and a rewarded video reports that it was watched.
using System;

public class AdsBehaviour
{
    static AdsBehaviour instance;

    public static AdsBehaviour Instance { get { return instance ?? (instance = new AdsBehaviour()); } }

    public void showAdMobInterstitialOnly(Action onClosed) { onClosed(); }

    public void showRewardVideo(Action<bool> onFinished) { onFinished(true); }
}
