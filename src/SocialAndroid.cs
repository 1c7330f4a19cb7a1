/*
 * Connects the game to Google Play Games on Android so it can post a level score to a leaderboard,
 * report level-based achievements, and then open the matching built-in screen. Start registers the
 * static instance and activates the Play Games platform, which must happen before any request is
 * made. The two request entry points store their input in fields and set a showType flag. If the
 * player is not signed in, they start authentication, and SignInCallback later reads those fields
 * to finish the same request.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SocialAndroid : MonoBehaviour
{
    public static SocialAndroid socialAndroid = null;

    /// <summary>
    /// These fields carry request input from an entry point to a possibly delayed sign-in callback,
    /// and each new request overwrites them.
    /// </summary>
    public int tmpscore, tmptype, cjmaxLevel;

    public int showType; // 0 rank , 1 cj

    private void Start()
    {
        socialAndroid = this;
        SetPlayGame();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void SetPlayGame()
    {
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .Build();

        // 选择是否启动日志记录调试
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // 激活 Google Play 游戏登陆
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.Activate();
    }
    /// <summary>
    /// 登录回调
    /// </summary>
    /// <param name="success"></param>
    public void SignInCallback(bool success)
    {
        // A failed sign-in drops the pending request. showType records which request started the
        // sign-in, so a request of the other kind made before this callback runs changes what gets
        // submitted.
        if (success)
        {
            //手动登录进来的，要执行任务
            if (showType == 0)
            {
                submitScorex();
            }
            else
            {
                SubmitAchievementE();
            }
        }
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void SignIn()
    {
        Debug.Log("clicked:SignIn");
        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback);
    }
    /// <summary>
    /// 发布分数
    /// </summary>
    /// <param name="score"></param>
    /// <param name="gpgid"></param>
    public void DoPostScore(int score, string gpgid)
    {
        // The leaderboard screen opens whether or not the report succeeded.
        Social.ReportScore(score, gpgid, success =>
        {
            DoLeaderboardUI();
        });
    }
    /// <summary>
    /// 显示排行ui
    /// </summary>
    public void DoLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// 解锁成就
    /// </summary>
    /// <param name="gpgid"></param>
    /// <param name="score"></param>
    public void DoAchievementUnlock(string gpgid, float score)
    {
        Social.ReportProgress(gpgid, score, success =>
        {
        });
    }
    /// <summary>
    /// 显示成就列表
    /// </summary>
    public void DoAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// 入口
    /// </summary>
    /// <param name="maxlevel"></param>
    /// <param name="type"></param>
    public void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        showType = 0;
        tmpscore = maxlevel;
        tmptype = type;
        // When the player is not signed in, SignInCallback finishes the request using the fields
        // set above.
        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback);
            return;
        }
        submitScorex();
    }

    private void submitScorex()
    {
        // Only type 1 posts a score, and any other type does nothing.
        switch (tmptype)
        {
            case 1:
                DoPostScore(tmpscore, "YOUR_LEADERBOARD_ID");
                break;
        }
    }

    public void ShowAchievementsRequested(int maxLevel)
    {
        showType = 1;
        cjmaxLevel = maxLevel;
        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback);
            return;
        }
        SubmitAchievementE();
    }

    public void SubmitAchievementE()
    {
        // The thresholds are strict and checked independently, so every threshold below the level
        // is reported. For example, cjmaxLevel 25 reports the 5, 10 and 20 achievements, while
        // exactly 5 reports none. The level itself is passed as the progress value.
        if (cjmaxLevel > 5)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_5", cjmaxLevel);
        }
        if (cjmaxLevel > 10)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_10", cjmaxLevel);
        }
        if (cjmaxLevel > 20)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_20", cjmaxLevel);
        }
        if (cjmaxLevel > 30)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_30", cjmaxLevel);
        }
        if (cjmaxLevel > 50)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_50", cjmaxLevel);
        }
        // The achievements list opens even when no threshold was passed.
        DoAchievementUI();
    }
    static System.Action<bool> gp;
}
