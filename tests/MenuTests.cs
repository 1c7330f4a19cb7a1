/*
 * Checks the menu: what the first Session builds and plays, the Exit and More prompts, the
 * promotion on early menu visits, and the buttons that reach the store and the Social calls. The
 * stubs print those calls as lines of output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartBuildsTheManagersAndPlaysTheMenuMusic()
    {
        new Session();
        Assert.Equal(44, GameDataGet.Instance.carInfoSet.CarInfoConfigs.Length);
        Assert.Equal(61, MapManager.Instance.mapList.Count);
        Assert.Equal(11, CarManager.Instance.carList.Count);
        Assert.Equal(GameData.defaultCoins, Session.Player.Coins);
        Assert.Equal(1, Session.Player.CurLevel);
        Assert.False(SetManager.Instance.SoundMute);
        Assert.Equal("BGM0", SoundManager.Instance.musicAudioCSource.clip.name);
        Assert.True(SoundManager.Instance.musicAudioCSource.isPlaying);
        // Startup must record no exception.
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayOpensTheGarageAndExitAsksBeforeQuitting()
    {
        var s = new Session();
        Assert.Contains("[btnPlay]", s.Show());
        Assert.Contains("[btnNextCar]", s.Run("click btnPlay", "show"));

        var m = new Session();
        string quit = m.Run("click btnExit", "show");
        Assert.Contains("txtTitle: QUIT", quit);
        Assert.Contains("[btnYes]", quit);
        m.Run("click btnNo");
        Assert.False(Session.Visible("btnYes"));
        // Escape opens the quit prompt just as btnExit does; Yes then prints quit and ends the
        // host.
        m.Run("key Escape");
        Assert.True(Session.Visible("btnYes"));
        Assert.Contains("quit", m.Run("click btnYes"));
        Assert.True(m.Host.Done);
    }

    [Fact]
    public void MoreOpensTheMorePromptWithoutQuitChoices()
    {
        var s = new Session();
        string more = s.Run("click btnMore", "show");
        Assert.Contains("txtTitle: MORE", more);
        Assert.DoesNotContain("[btnYes]", more);
    }

    [Fact]
    public void PromotionShowsOnTheFirstThreeMenuVisitsAndCloses()
    {
        var s = new Session();
        Assert.True(Session.Visible("btnGame3"));
        s.Run("click btnClose");
        Assert.False(Session.Visible("btnGame3"));
        // Visit 1 was the start. Each pass plays a career race and pauses back to the menu in the
        // Garage scene, and the promotion shows on visits 2 and 3 but not 4.
        for (int visit = 2; visit <= 4; visit++)
        {
            s.StartCareer();
            s.Run("press btnPause", "click btnMenu");
            Assert.Equal("Garage", Session.Scene);
            Assert.Equal(visit <= 3, Session.Visible("btnGame3"));
        }
    }

    [Fact]
    public void RateShareAndTheSocialButtonsReachTheStoreAndThePlatform()
    {
        var s = new Session();
        s.Run("click btnPlay");
        Assert.StartsWith("url: market://details?id=", s.Run("click btnRate").Trim());
        Assert.StartsWith("url: market://details?id=", s.Run("click btnShare").Trim());
        string rank = s.Run("click btnRank");
        // btnRank reports a score before it opens the leaderboard.
        Assert.Contains("social: report score 1", rank);
        Assert.Contains("social: show leaderboard", rank);
        Assert.Contains("social: show achievements", s.Run("click btnLevel"));
    }

    [Fact]
    public void TipsShowTheMessageAndHideAgain()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnNextCar", "click btnColor");
        Assert.Contains("txtMessage: Locked", s.Show());
        s.Run("wait 0.5");
        Assert.False(Session.Visible("txtMessage"));
    }
}
