/*
 * Drives the garage through the host's text commands and checks game state and the listed widgets
 * after each step. Each test builds a fresh Session at the menu with 1000 coins and clicks btnPlay
 * to reach the garage. Assertions read the singletons directly and read the screen through Show,
 * Text and Visible.
 */
using System;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static CarsViewPresenter Garage { get { return PanelBase<CarsViewPresenter>.Instance; } }

    /// <summary>
    /// Reads the body material of the car object now displayed, so it shows a previewed colour as
    /// well as an applied one.
    /// </summary>
    static Color ShownColor { get { return Garage.CurrCarObj.GetComponent<PlayShare>().bodyMaterial.GetColor("_Color"); } }

    [Fact]
    public void NextAndPreviousCarShowEachCarsStatsLevelsAndPrice()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnNextCar");
        Assert.Equal(1, CarManager.Instance.currentCar.id);
        Assert.Equal("Car1(Clone)", Garage.CurrCarObj.name);
        string shown = s.Run("click btnUp", "show");
        Assert.Contains("txtSpeed: 140", shown);
        Assert.Contains("txtCarCoin: 3000", shown);
        Assert.Contains("txtSpeedLevel: LV1", shown);
        Assert.Contains("txtSpeedUpCoins: 750", shown);
        Assert.Contains("[btnBuyCar]", shown);
        Assert.DoesNotContain("[btnNext]", shown);
        // Two steps back from car 1 wrap past car 0 to the last of the eleven cars, id 10.
        s.Run("click btnPreCar", "click btnPreCar");
        Assert.Equal(10, CarManager.Instance.currentCar.id);
        Assert.Contains("txtSpeed: 185", s.Show());
        Transform turntable = Session.Find("CarPos").transform;
        float before = turntable.localEulerAngles.y;
        s.Run("wait 1");
        // Adding 360 before the modulo keeps the change positive across the wrap. With 350 before
        // and 10 after, (10 - 350 + 360) % 360 = 20, which is about 20 degrees in the one second
        // waited.
        Assert.InRange((turntable.localEulerAngles.y - before + 360) % 360, 19, 21);
    }

    [Fact]
    public void BuyingALockedCarNeedsItsPriceInCoins()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnNextCar", "click btnBuyCar");
        Assert.Equal("NOT Enough Coins", Session.Text("txtMessage"));
        Assert.True(CarManager.Instance.currentCar.Locked);
        s.Run("click btnGetFree", "click btnBuyCar");
        Assert.Equal("Unlock Success", Session.Text("txtMessage"));
        Assert.False(CarManager.Instance.currentCar.Locked);
        // The 1000 starting coins plus 5000 free coins, minus the 3000 price, leave 3000.
        Assert.Equal(1000 + 5000 - 3000, Session.Player.Coins);
        Assert.Contains("[btnNext]", s.Show());
    }

    [Fact]
    public void ASwatchPreviewsApplyKeepsItForFiveHundredAndBackDropsThePreview()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnColor");
        Assert.DoesNotContain("[btnApplyColor]", s.Show());
        s.Run("click colorRed");
        Assert.Equal(Color.red, ShownColor);
        s.Run("click btnApplyColor");
        // Applying costs 500 of the 1000 starting coins and closes the colour panel.
        Assert.Equal(500, Session.Player.Coins);
        Assert.Equal(Color.red, CarManager.Instance.currentCar.Color);
        Assert.False(Session.Visible("imgColor"));

        s.Run("click btnColor", "click colorBlue");
        Assert.Equal(Color.blue, ShownColor);
        // Backing out drops the blue preview and shows the applied red again, without leaving the
        // Garage scene.
        s.Run("click btnBack");
        Assert.Equal(Color.red, ShownColor);
        Assert.False(Session.Visible("imgColor"));
        Assert.Equal("Garage", Session.Scene);

        // White is applied with the last 500 coins, so the green apply after it fails and the car
        // keeps white.
        s.Run("click btnColor", "click colorWhite", "click btnApplyColor", "click btnColor", "click colorGreen", "click btnApplyColor");
        Assert.Equal("NOT Enough Coins", Session.Text("txtMessage"));
        Assert.Equal(0, Session.Player.Coins);
        Assert.Equal(Color.white, CarManager.Instance.currentCar.Color);
    }

    [Fact]
    public void UpgradesCostCoinsUpToMaxAndALockedCarRefuses()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnUp", "click btnUpSpeed");
        Car car = CarManager.Instance.currentCar;
        Assert.Equal(1, car.SpeedLevel);
        // The first speed level costs 500 of the 1000 starting coins, and its success image is
        // gone 0.6 seconds later.
        Assert.Equal(500, Session.Player.Coins);
        Assert.True(Session.Visible("imgSpeedUpSucc"));
        Assert.Contains("txtSpeed: 140", s.Show());
        s.Run("wait 0.6");
        Assert.False(Session.Visible("imgSpeedUpSucc"));

        s.Run("click btnUp", "click btnUpSpeed");
        Assert.Equal("NOT Enough Coins", Session.Text("txtMessage"));
        Assert.Equal(1, car.SpeedLevel);

        s.Run("click btnUp", "click btnGetFree");
        // With 5500 coins, two more speed levels reach level 3, the maximum, and brake, fuel and
        // acceleration each rise one level. As with the first purchase, btnUp precedes each one.
        foreach (string up in new[] { "btnUpSpeed", "btnUpSpeed", "btnUpBrake", "btnUpFuel", "btnUpAcc" })
            s.Run("click btnUp", "click " + up);
        s.Run("click btnUp");
        Assert.Equal(3, car.SpeedLevel);
        Assert.True(car.SpeedMax);
        string shown = s.Show();
        Assert.Contains("txtSpeedLevel: MAX", shown);
        Assert.DoesNotContain("[btnUpSpeed]", shown);
        Assert.Contains("txtSpeed: 150", shown);
        Assert.Equal(1, car.BrakeLevel);
        Assert.Equal(1, car.FuelLevel);
        Assert.Equal(1, car.AccLevel);
        Assert.Contains("txtBrake: 22", shown);

        int coins = Session.Player.Coins;
        // The next car is locked, so its brake upgrade is refused and no coins are charged.
        s.Run("click btnNextCar", "click btnUp", "click btnUpBrake");
        Assert.Equal(0, CarManager.Instance.currentCar.BrakeLevel);
        Assert.Equal(coins, Session.Player.Coins);
        Assert.Contains("[btnUpSpeed]", s.Show());
    }

    [Fact]
    public void FreeCoinsAddFiveThousandInTheGarageMapScreenAndShop()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnGetFree");
        Assert.Equal(6000, Session.Player.Coins);
        Assert.Equal("Got 5000 Coins.", Session.Text("txtMessage"));
        Assert.Contains("txtPlayerCoin: 6000", s.Show());
        // The shop's btnNos0 and the map screen's btnGetFree each add 5000, which takes 6000 to
        // 16000.
        s.Run("click btnOpenShop1", "click btnNos0", "click btnResume", "click btnNext", "click btnGetFree");
        Assert.Equal(16000, Session.Player.Coins);
        Assert.Contains("txtPlayerCoin: 16000", s.Show());
    }

    [Fact]
    public void TheShopHidesTheCarWhileOpen()
    {
        var s = new Session();
        s.Run("click btnPlay", "click btnOpenShop1");
        Assert.Contains("[btnResume]", s.Show());
        // CarPos, the turntable, is hidden while the shop is open and shown again once btnResume
        // closes it.
        Assert.False(Session.Visible("CarPos"));
        s.Run("click btnResume");
        Assert.False(Session.Visible("btnResume"));
        Assert.True(Session.Visible("CarPos"));
    }

    [Fact]
    public void SettingsApplyAndAreKeptForTheNextRun()
    {
        var s = new Session();
        // Mutes sound, turns mirrors off, picks control type 1 and camera type 2, then closes
        // settings. Muting also stops the menu music.
        s.Run("click btnPlay", "click btnSet", "click btnSound", "click btnMirrors", "pick dropControl 1", "pick dropCamera 2", "click btnClose");
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        Assert.False(Session.Visible("btnSound"));

        // Points the data folder at the first session's folder; the appended /. still names that
        // folder. The GameHost built below therefore starts from what the first run saved.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", s.DataPath + "/.");
        Engine.Output = new System.IO.StringWriter();
        new GameHost();
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SetManager.Instance.UseMirrors);
        Assert.Equal(1, SetManager.Instance.ControlType);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
    }
}
