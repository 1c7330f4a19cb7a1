/*
 * Checks the pause menu, the results panel, the rate prompt, time-trial best scores, progress kept
 * between runs, and the ViewMono and singleton base classes. Most tests drive an in-process
 * Session. The persistence test instead starts the host assembly twice under dotnet. Both runs
 * point at one data folder through GAME_DATA_PATH and receive their commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseAndResultsTests
{
    [Fact]
    public void PauseHidesTheRaceAndResumesMenusOrRestarts()
    {
        var s = new Session("STR_MAPLOCKED1=False");
        s.RaceCareer();
        // While paused, the speed text and the throttle are gone, and 3 seconds of waiting moves
        // neither the car nor the clock.
        s.Run("press btnThrottleG", "wait 2", "press btnPause");
        string shown = s.Show();
        Assert.Contains("[btnResume]", shown);
        Assert.DoesNotContain("txtCurrentSpeed", shown);
        Assert.DoesNotContain("[btnThrottleG]", shown);
        float z = Session.Game.lineCarControl.transform.position.z;
        int time = Session.Game.passTime;
        s.Run("wait 3");
        Assert.Equal(z, Session.Game.lineCarControl.transform.position.z);
        Assert.Equal(time, Session.Game.passTime);

        // The throttle pressed before the pause is still held, so one second after resuming the
        // car has moved more than 10 further.
        s.Run("click btnResume", "wait 1");
        shown = s.Show();
        Assert.Contains("txtCurrentSpeed", shown);
        Assert.Contains("[btnThrottleG]", shown);
        Assert.True(Session.Game.lineCarControl.transform.position.z > z + 10);

        // Restart reloads Play00 with the car back near z 0 and the race not started. Menu leads
        // to the Garage scene.
        s.Run("press btnPause", "click btnRestart");
        Assert.Equal("Play00", Session.Scene);
        Assert.Equal(0, Session.Game.lineCarControl.transform.position.z, 1);
        Assert.False(Session.Game.start);

        s.Run("wait 5", "press btnPause", "click btnMenu");
        Assert.Equal("Garage", Session.Scene);
        Assert.Contains("[btnNextCar]", s.Show());
    }

    [Fact]
    public void ResultsSlideInCountTheCoinsAndOfferTheNextMission()
    {
        var s = new Session();
        s.RaceCareer();
        s.Run("press btnThrottleG");
        s.Until(() => Session.Visible("txtOver"), 60);
        var results = PanelBase<OverViewPresenter>.Instance;
        Vector3 rest = Vector3.zero;
        s.Run("wait 1.5");
        Assert.Equal("FINISH", Session.Text("txtOver"));
        Assert.True(Session.Visible("txtOver"));
        s.Run("wait 1");
        // One second in, the total-coins image is still more than 100 off centre on x and btnMenu
        // is disabled. 1.5 seconds later it rests at (0, -100, 0), shows the race coins and the
        // button works.
        Assert.True(Math.Abs(results.imgTotalCoins.transform.position.x) > 100);
        Assert.False(results.btnMenu.interactable);
        s.Run("wait 1.5");
        Assert.Equal(new Vector3(0, -100, 0), results.imgTotalCoins.transform.position);
        Assert.Equal(Session.Game.coins.ToString(), results.txtCoins.text);
        Assert.True(results.btnMenu.interactable);
        // The level bar's x scale is the fraction CurrentExp / needExp, to 3 decimals.
        Assert.Equal(Session.Player.CurrentExp / Session.Player.needExp, results.imgLevel.transform.localScale.x, 3);
        Assert.Contains("[btnNext]", s.Show());

        int coins = Session.Player.Coins;
        // The free-coins button adds 5000. Rate and Share print a line starting with "url:".
        s.Run("click btnGetFreeCoins");
        Assert.Equal(coins + 5000, Session.Player.Coins);
        Assert.StartsWith("url:", s.Run("click btnRate").Trim());
        Assert.StartsWith("url:", s.Run("click btnShare").Trim());
        // Next opens mission Id 1, a distance mission, whose intro shows keepYourEyes after 2
        // seconds.
        s.Run("click btnNext");
        Assert.Equal("Play00", Session.Scene);
        Assert.Equal(1, Session.CurrentMap.Id);
        Assert.Equal(GameType.Distance, Session.CurrentMap.gameType);
        s.Run("wait 2");
        Assert.True(Session.Visible("keepYourEyes"));
    }

    [Fact]
    public void TheRatePromptRatesOrCloses()
    {
        var s = new Session();
        s.StartCareer();
        var results = PanelBase<OverViewPresenter>.Instance;
        // The prompt appears by chance: in 20 calls it must show between 2 and 18 times. Session
        // seeds Random with 7, so the count repeats from run to run.
        int shown = 0;
        for (int i = 0; i < 20; i++)
        {
            results.UpdateOverInfo(new OverArgs { showRatePanel = true });
            if (results.imgRate.gameObject.activeSelf) shown++;
            results.imgRate.gameObject.SetActive(false);
        }
        Assert.InRange(shown, 2, 18);
        results.UIGameObject.SetActive(true);
        results.imgRate.gameObject.SetActive(true);
        s.Run("click btnClose");
        Assert.False(results.imgRate.gameObject.activeSelf);
        results.imgRate.gameObject.SetActive(true);
        // Rating through btnRate2 sets GameRated, after which the prompt never shows in 20 more
        // calls.
        Assert.StartsWith("url:", s.Run("click btnRate2").Trim());
        Assert.True(PlayerManager.Instance.GameRated);
        results.imgRate.gameObject.SetActive(false);
        for (int i = 0; i < 20; i++) results.UpdateOverInfo(new OverArgs { showRatePanel = true });
        Assert.False(results.imgRate.gameObject.activeSelf);
    }

    [Fact]
    public void ATimeTrialKeepsItsBestScoreForTheRoadItRan()
    {
        // A one-way time-trial best of 5 is saved and the run uses the two-way road, so only
        // TimeTwoScore may change. passTime is cut to 2 so that the run ends quickly.
        var s = new Session("STR_LEVEL=30", "STR_TIME_ONE_SCORE=5");
        s.StartMode("TIMETRIAL", "btnTwoWay");
        s.SkipIntro();
        s.Run("press btnThrottleG", "wait 3");
        Session.Game.passTime = 2;
        s.Until(() => Session.Game.over, 5);
        s.Run("wait 1.5");
        Assert.Equal("FAILED", Session.Text("txtTitle"));
        Assert.Equal(5, Session.Player.TimeOneScore);
        Assert.True(Session.Player.TimeTwoScore > 5);
        // Back on the mode screen, choosing the two-way time trial shows the new best cut to an
        // integer.
        s.Run("wait 3", "click btnMenu", "click btnNext", "click btnTIMETRIAL", "click btnTwoWay");
        Assert.Contains("txtHighestScore: " + (int)Session.Player.TimeTwoScore, s.Show());
    }

    [Fact]
    public void ProgressIsKeptFromOneRunOfTheProgramToTheNext()
    {
        // Both host runs share this folder. The first takes the free coins, buys the next car and
        // toggles sound; the second reads the garage.
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Run(data, "click btnPlay", "click btnGetFree", "click btnNextCar", "click btnBuyCar", "click btnSet", "click btnSound");
        string second = Run(data, "click btnPlay", "click btnNextCar", "show");
        // The second run shows 3000 coins and no buy button on that car, so the purchase was
        // saved.
        Assert.Contains("txtPlayerCoin: 3000", second);
        Assert.DoesNotContain("[btnBuyCar]", second);
        Assert.Contains("[btnNext]", second);
    }

    static string Run(string data, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", typeof(GameHost).Assembly.Location)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        start.Environment["GAME_DATA_PATH"] = data;
        using Process host = Process.Start(start);
        foreach (string c in commands) host.StandardInput.WriteLine(c);
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.True(host.WaitForExit(60000));
        return output;
    }
}

public class BaseTests
{
    /// <summary>
    /// Records the last button passed to HandButton and then hands it on to ViewMono's own
    /// handling.
    /// </summary>
    class Panel : ViewMono
    {
        public GameObject clicked;
        protected override bool HandButton(GameObject btn) { clicked = btn; return base.HandButton(btn); }
    }

    [Fact]
    public void ViewMonoCollectsItsNamedControlsAndHearsItsButtons()
    {
        new Session();
        var root = new GameObject("root");
        // The children are added while root is inactive, and root is activated afterwards, so
        // ViewMono sees all three children when it collects its controls.
        root.SetActive(false);
        Panel panel = root.AddComponent<Panel>();
        panel.ViewObject = root;
        var btn = new GameObject("btnGo", typeof(RectTransform), typeof(UnityEngine.UI.Button));
        btn.transform.SetParent(root.transform);
        new GameObject("txtLabel", typeof(RectTransform), typeof(UnityEngine.UI.Text)).transform.SetParent(root.transform);
        new GameObject("other", typeof(RectTransform), typeof(UnityEngine.UI.Image)).transform.SetParent(root.transform);
        root.SetActive(true);
        Assert.Equal(new[] { "btnGo" }, panel.ButtonDict.Keys);
        Assert.Equal(new[] { "txtLabel" }, panel.TextDict.Keys);
        Assert.Empty(panel.ImgDict);
        // Invoking onClick reaches the override with the button's GameObject. HidePanel then
        // deactivates ViewObject, which is root here.
        btn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Same(btn, panel.clicked);
        panel.HidePanel();
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void SingleAndSingleMonoHandOutOneInstance()
    {
        new Session();
        Assert.Same(UIAnimation.Instance, UIAnimation.Instance);
        Assert.Same(PoolW.Instance, PoolW.Instance);
        var go = new GameObject("input", typeof(InputSystem));
        Assert.Same(go.GetComponent<InputSystem>(), InputSystem.Instance);
    }
}
