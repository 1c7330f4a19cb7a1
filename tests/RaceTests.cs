/*
 * Drives whole races through the Session helper, which sends text commands such as click, press,
 * tilt and wait to the game host and then reads the printed UI and live singletons like GameMgr,
 * PoolW and PlayerManager. RaceTests covers the intro, driving, traffic and the police car.
 * MissionTests covers mission goals, the clock, boost, camera views, crashes and payouts. Each
 * test starts a fresh Session with saved "KEY=VALUE" profile values and walks the menus with
 * Session's helpers. It then advances game time with wait or Until and checks the state. Because
 * these singletons are static, the tests depend on the assembly's disabled test parallelization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Waits count from the end of StartCareer's own 3-second load wait. At 2.3 seconds the yellow
    /// image and the clock are up but the race has not started. By 3.3 seconds start is set and
    /// UIGameStart is hidden.
    /// </summary>
    [Fact]
    public void TheCareerIntroShowsTheMissionGoalThenStartsTheRace()
    {
        var s = new Session();
        s.StartCareer();
        Assert.False(Session.Game.start);
        // A Session with no saved values starts from the first career mission, so txtMission shows
        // 1.
        Assert.Equal("1", Session.Text("txtMission"));
        s.Run("wait 2.3");
        Assert.True(Session.Visible("imgYellow") && Session.Visible("txtTime"));
        Assert.False(Session.Game.start);
        s.Run("wait 1");
        Assert.True(Session.Game.start);
        Assert.False(Session.Visible("UIGameStart"));
    }

    [Fact]
    public void TheOvertakeGoalIsTypedOut()
    {
        // With STR_MAPLOCKED2=False the current career mission becomes the overtake mission;
        // MissionTests uses the same setting to get GameType.Miss.
        var s = new Session("STR_MAPLOCKED2=False");
        s.StartCareer();
        s.Run("wait 4");
        // The goal text wraps its numbers in rich-text colour tags, so the check compares the full
        // markup string and not the plain words.
        Assert.Equal("OVERTAKE <color=#28ff00ff>5</color> CARS IN <color=#28ff00ff>60</color> SECONDS", Session.Text("Txtovertake"));
    }

    [Fact]
    public void OtherModesCountDownThenStart()
    {
        // A saved level of 20 gives a profile on which the ENDLESS button leads into a run;
        // StartMode requires the modes to be open.
        var s = new Session("STR_LEVEL=20");
        s.ToMapScreen();
        // This path clicks Play straight after the road choice, skipping StartMode's scene and
        // weather steps, and still lands in Play00.
        s.Run("click btnENDLESS", "click btnOneWay", "click btnNext", "click btnPlay", "wait 3");
        Assert.Equal("Play00", Session.Scene);
        // Show prints visible texts as "name: text", so the countdown is read from the digit
        // shown. The count shows 3 at 3 seconds after Play and 2 one second later.
        Assert.Contains("count3: 3", s.Show());
        s.Run("wait 1");
        Assert.Contains("count2: 2", s.Show());
        s.Run("wait 2.1");
        Assert.True(Session.Game.start);
        // Unlike a career mission, this mode shows no clock once the race has started.
        Assert.DoesNotContain("txtTime", s.Show());
    }

    [Fact]
    public void ThrottleBrakeAndSteeringDriveTheCar()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        // Pitch is read before the throttle is pressed, so the later check only proves that it
        // rose.
        float pitch = Session.Car.lineCarAudio.source.pitch;
        s.Run("press btnThrottleG", "wait 8");
        string shown = s.Show();
        // Eight seconds of throttle bring the car to 135 in fifth gear. Later tests treat 134 to
        // 136 as this cruising speed.
        Assert.Contains("txtCurrentSpeed: 135", shown);
        Assert.Contains("txtCurrentGear: 5", shown);
        Assert.True(Session.Game.distance > 150);
        // The printed txtDis is parsed as an integer. It may trail the live distance by up to 5
        // but must never be ahead of it.
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(shown, @"txtDis: (\d+)").Groups[1].Value), Session.Game.distance - 5, Session.Game.distance);
        Assert.True(Session.Visible("imgHighSpeed"));
        Assert.True(Session.Car.lineCarAudio.source.pitch > pitch);

        float score = Session.Game.score;
        s.Run("wait 1");
        // One second at cruising speed adds 19 to 21 to the score, which is about 20 per second
        // with frame timing allowed for.
        Assert.InRange(Session.Game.score - score, 19, 21);

        float x = Session.Car.transform.position.x;
        // Tilt 0.5 held for 0.1 seconds moves the car more than 0.3 to the right. The mirrored
        // tilt then brings x back to its start to one decimal place.
        s.Run("tilt 0.5", "wait 0.1", "tilt 0");
        Assert.True(Session.Car.transform.position.x > x + 0.3f);
        s.Run("tilt -0.5", "wait 0.1", "tilt 0");
        Assert.Equal(x, Session.Car.transform.position.x, 1);

        // The brake is pressed in the same step that the throttle is released. The rear light and
        // the skid flag switch on at once, while the skid audio needs one 0.1-second step before
        // it plays.
        s.Run("release btnThrottleG", "press btnBrakeG");
        Assert.True(Session.Car.rearLight.activeSelf);
        Assert.True(Session.Car.leftSkid.skiding);
        s.Run("wait 0.1");
        Assert.True(Session.Car.leftSkid.skidmarks.audio.isPlaying);
        s.Run("wait 1");
        // Braking takes speed from 135 to under 110 within a second. After 3 more seconds the gear
        // is back to 1 and acc equals Acc scaled by 0.95.
        Assert.True(Session.Car.CurrentSpeed < 110);
        s.Run("wait 3");
        Assert.Equal(1, Session.Car.m_GearNum);
        Assert.Equal(Session.Car.Acc * 0.95f, Session.Car.acc);
        // Releasing the brake clears the light, the skid flag and the skid sound in the same
        // command, with no wait.
        s.Run("release btnBrakeG");
        Assert.False(Session.Car.rearLight.activeSelf);
        Assert.False(Session.Car.leftSkid.skiding);
        Assert.False(Session.Car.leftSkid.skidmarks.audio.isPlaying);
    }

    [Fact]
    public void ButtonAndWheelControlsSteerTheirOwnWay()
    {
        // With STR_CONTROL=1 the layout shows steer buttons and has no btnThrottleG, so this test
        // drives with btnThrottleA.
        var s = new Session("STR_LEVEL=20", "STR_CONTROL=1");
        s.StartMode("ENDLESS");
        string shown = s.Show();
        Assert.Contains("[btnSteerLeft]", shown);
        Assert.DoesNotContain("[btnThrottleG]", shown);
        s.SkipIntro();
        float x = Session.Car.transform.position.x;
        // Tilt 1 is held while the left button is pressed, yet the car still moves more than 0.2
        // to the left. In this scheme the button steers, not the tilt.
        s.Run("tilt 1", "press btnThrottleA", "press btnSteerLeft", "wait 0.1", "release btnSteerLeft", "tilt 0");
        Assert.True(Session.Car.transform.position.x < x - 0.2f);

        // Picking option 2 in dropControl from the pause settings turns on wheelControl and shows
        // btnThrottleW. Tilt then steers again: tilt 1 for 0.2 seconds moves the car more than 0.4
        // to the right.
        s.Run("press btnPause", "click btnShowSet", "pick dropControl 2", "click btnClose", "click btnResume");
        Assert.True(Session.Car.wheelControl);
        Assert.Contains("[btnThrottleW]", s.Show());
        x = Session.Car.transform.position.x;
        s.Run("tilt 1", "wait 0.2", "tilt 0");
        Assert.True(Session.Car.transform.position.x > x + 0.4f);
    }

    [Fact]
    public void TrafficSpawnsAheadInTheLanesAndIsReusedOnceBehind()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG", "wait 4");
        var pool = PoolW.Instance;
        Assert.NotEmpty(pool.caraiActive);
        // Every active AI car must sit exactly on one of the lane x positions in
        // RoadSetting.roadWay.
        Assert.All(pool.caraiActive, ai => Assert.Contains(ai.transform.position.x, RoadSetting.Instance.roadWay));
        CarAI first = pool.caraiActive[0];
        float z = first.transform.position.z;
        s.Run("wait 0.5");
        Assert.True(first.transform.position.z > z + 5);
        // Until polls in steps of 0.1 seconds and fails the test if a returned car never appears
        // within 30 seconds.
        s.Until(() => pool.caraiNoActive.Count > 0, 30);
        Assert.All(pool.caraiNoActive, ai => Assert.False(ai.gameObject.activeSelf));
        // The number of live CarAI objects is counted here. Twenty seconds later the active cars
        // are still within aiNum and fewer than 10 new CarAI objects exist, so cars are reused
        // rather than built anew.
        int made = Engine.LiveObjects().Count(g => g.GetComponent<CarAI>() != null);
        s.Run("wait 20");
        Assert.True(pool.caraiActive.Count <= Session.Game.aiNum);
        Assert.True(Engine.LiveObjects().Count(g => g.GetComponent<CarAI>() != null) < made + 10);
        // The road pieces have also been moved forward, so at least one sits at z 500 or beyond.
        Assert.Contains(RoadSetting.Instance.roads, r => r.transform.position.z >= 500);
    }

    [Fact]
    public void TrafficSlowsBehindACarAndChangesLanesWithoutThePolice()
    {
        var s = new Session("STR_LEVEL=20");
        // Police is switched off before RaceMode, so the race begins with it already off.
        Session.Game.police = false;
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG");
        s.Until(() => PoolW.Instance.caraiActive.Count >= 2, 20);
        CarAI back = PoolW.Instance.caraiActive[0], front = PoolW.Instance.caraiActive[1];
        // The second car is placed 6 units ahead of the first in the same lane. Within 0.3 seconds
        // the car behind sets minSpeed and the car ahead sets addSpeed.
        front.transform.position = back.transform.position + new Vector3(0, 0, 6);
        s.Run("wait 0.3");
        Assert.True(back.minSpeed);
        Assert.True(front.addSpeed);
        // A lane change shows as a Chanage-type car whose x lies between lane positions, which
        // means it is partway across.
        s.Until(() => PoolW.Instance.caraiActive.Any(ai => ai.type == AIType.Chanage && !RoadSetting.Instance.roadWay.Contains(ai.transform.position.x)), 30);
    }

    [Fact]
    public void ThePoliceCarChasesThePlayer()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        // The transform is kept so that each later read gives the live position of the police car.
        Transform police = Session.Find("PoliceCar").transform;
        s.Run("press btnThrottleG");
        // For 25 seconds of throttle the police x stays within ±6.5 at every one-second check.
        // Afterwards it targets the player's car and is within 25 units of it along z.
        for (int i = 0; i < 25; i++)
        {
            s.Run("wait 1");
            Assert.InRange(police.position.x, -6.5f, 6.5f);
        }
        Assert.Same(Session.Car, Session.Find<PoliceCar>("PoliceCar").player);
        Assert.InRange(police.position.z - Session.Car.transform.position.z, -25, 25);
    }
}

/// <summary>
/// Mission goals, the clock, boost, camera views, crashes and the coins and experience paid after a
/// race.
/// </summary>
public class MissionTests
{
    [Fact]
    public void OvertakesAtSpeedCountShowAPopupAndCompleteAnOvertakeMission()
    {
        // With map 2 unlocked, the career mission is GameType.Miss with a goal of 5 overtakes, as
        // the typed goal shows.
        var s = new Session("STR_MAPLOCKED2=False");
        s.StartCareer();
        Assert.Equal(GameType.Miss, Session.CurrentMap.gameType);
        s.SkipIntro();
        s.Run("press btnThrottleG");
        s.Until(() => Session.Game.miss > 0, 20);
        // In this mission an overtake at speed pops up a score label on one side, and txtMiss
        // shows how many overtakes are still needed.
        Assert.True(Session.Visible("txtPassScoreRight") || Session.Visible("txtPassScoreLeft"));
        Assert.Equal((5 - Session.Game.miss).ToString(), Session.Text("txtMiss"));
        // The wait also stops on game over. A failure then shows up in the COMPLETE assertion
        // rather than as a timeout inside Until.
        s.Until(() => Session.Game.over || Session.Text("txtTitle") == "COMPLETE", 60);
        Assert.Equal("COMPLETE", Session.Text("txtTitle"));
        Assert.True(Session.Game.miss >= 5);
    }

    [Fact]
    public void EndlessOvertakesCountWithoutPopupOrClock()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG");
        s.Until(() => Session.Game.miss > 0, 20);
        // In endless mode the overtake counter still rises, but no popup shows and passTime keeps
        // the map's starting value.
        Assert.False(Session.Visible("txtPassScoreRight") || Session.Visible("txtPassScoreLeft"));
        Assert.Equal(Session.CurrentMap.passTime, Session.Game.passTime);
    }

    [Fact]
    public void SlowOvertakesDoNotCount()
    {
        var s = new Session("STR_MAPLOCKED2=False");
        s.RaceCareer();
        // After two seconds of throttle the car coasts below 80, and a short half-second burst
        // leaves it still under 80. Overtakes in that window must not count.
        s.Run("press btnThrottleG", "wait 2", "release btnThrottleG");
        s.Until(() => Session.Car.CurrentSpeed < 80, 10);
        s.Run("press btnThrottleG", "wait 0.5", "release btnThrottleG", "wait 5");
        Assert.True(Session.Car.CurrentSpeed < 80);
        Assert.Equal(0, Session.Game.miss);
    }

    [Fact]
    public void TheCardMissionCompletesOnlyWhenEveryColourReachesItsTarget()
    {
        var s = new Session();
        s.RaceCareer();
        // Raising targetBlue to 3 after the race has started makes blue the colour that finishes
        // last.
        Session.Game.targetBlue = 3;
        s.Run("press btnThrottleG");
        s.Until(() => Session.Game.yellow >= 1 && Session.Game.green >= 1 && Session.Game.blue >= 1, 60);
        // If blue had already reached 3 while the others were collected, txtOver may be showing;
        // otherwise it must be hidden.
        Assert.Equal(Session.Game.blue >= 3, Session.Visible("txtOver"));
        s.Until(() => Session.Game.blue >= 3, 60);
        Assert.Equal("COMPLETE", Session.Text("txtOver"));
        // A colour that has reached its target shows DONE in its label.
        Assert.Equal("DONE", Session.Text("txtYellow"));
    }

    [Fact]
    public void TheDistanceMissionCompletesAtItsTarget()
    {
        // With STR_MAPLOCKED1=False the current career mission is the distance mission, which has
        // a clock.
        var s = new Session("STR_MAPLOCKED1=False");
        s.StartCareer();
        Assert.Equal(GameType.Distance, Session.CurrentMap.gameType);
        s.SkipIntro();
        Assert.True(Session.Visible("txtTime"));
        s.Run("press btnThrottleG");
        // Past 900 the distance bar is more than 85% full and the mission is still running. It
        // completes within 5 more seconds, at a distance of 1000 or more.
        s.Until(() => Session.Game.distance > 900, 40);
        Assert.True(PanelBase<GameInfoViewPresenter>.Instance.imgDis.fillAmount > 0.85f);
        Assert.False(Session.Visible("txtOver"));
        s.Until(() => Session.Visible("txtOver"), 5);
        Assert.True(Session.Game.distance >= 1000);
        Assert.Equal("COMPLETE", Session.Text("txtOver"));
    }

    [Fact]
    public void CompletingPaysTheAwardLevelsUpAndOpensTheNextMission()
    {
        // The profile starts with 5 experience. Finishing the first mission pays 500 award coins
        // on top of the race's overtake, distance and high-speed coins. It also adds 10
        // experience, which covers upNeedExp[0] and carries the rest over.
        var s = new Session("STR_EXP=5");
        s.RaceCareer();
        s.Run("press btnThrottleG");
        s.Until(() => Session.Text("txtTitle") == "COMPLETE", 60);
        GameMgr g = Session.Game;
        Assert.Equal(500, g.awardCoins);
        Assert.Equal(g.missCoins + g.distanceCoins + g.highSpeedAllCoins + 500, g.coins);
        // The player's coins end at 1000 plus the race total, so this profile starts with 1000
        // coins.
        Assert.Equal(1000 + g.coins, Session.Player.Coins);
        Assert.Equal(2, Session.Player.CurLevel);
        Assert.Equal(5 + 10 - GameData.upNeedExp[0], Session.Player.CurrentExp);
        Assert.True(MapManager.Instance.mapList[0].Complete);
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.Equal(1, Session.CurrentMap.Id);
    }

    [Fact]
    public void ExperienceLevelsUpAsOftenAsItCoversAndCarriesTheRest()
    {
        new Session();
        // 38 experience at level 1 pays for two levels, 11 and then 22. That leaves 5 experience,
        // with 33 needed for the next level.
        Session.Player.CurrentExp = 11 + 22 + 5;
        Session.Game.UpPlayerLevel();
        Assert.Equal(3, Session.Player.CurLevel);
        Assert.Equal(5, Session.Player.CurrentExp);
        Assert.Equal(33, Session.Player.needExp);
    }

    [Fact]
    public void TheClockCountsDownWarnsAtTenSecondsAndTimesOut()
    {
        var s = new Session("STR_MAPLOCKED1=False");
        s.RaceCareer();
        // passTime counts whole seconds, so 2 seconds of waiting lowers it by one or two.
        int time = Session.Game.passTime;
        s.Run("wait 2");
        Assert.InRange(Session.Game.passTime, time - 2, time - 1);
        var info = PanelBase<GameInfoViewPresenter>.Instance;
        // Setting passTime to 12 jumps to just before the warning. The warning component cs is
        // still off at 11 and on at 10. After that the clock image grows and the clock text turns
        // red.
        Session.Game.passTime = 12;
        s.Until(() => Session.Game.passTime <= 11, 2);
        Assert.False(info.cs.enabled);
        s.Until(() => Session.Game.passTime <= 10, 10);
        Assert.True(info.cs.enabled);
        s.Run("wait 0.1");
        Assert.True(info.imgTime.transform.localScale.x > 1.01f);
        Assert.Equal(Color.red, info.txtTime.color);
        s.Until(() => Session.Visible("imgOver"), 30);
        Assert.Equal("FAILED", Session.Text("txtTitle"));
        // On timeout the title reads FAILED, the third map stays locked and the current map does
        // not move on.
        Assert.True(MapManager.Instance.mapList[2].Locked);
        Assert.Equal(1, Session.CurrentMap.Id);
    }

    [Fact]
    public void AddTimeZonesRunTheClockUpWhileInside()
    {
        var s = new Session("STR_MAPLOCKED1=False");
        s.RaceCareer();
        // A brief 0.3 tilt moves the car sideways before the wait for addTime. While the car is in
        // the zone the clock image is green and passTime climbs within a second. The image turns
        // white once the car leaves.
        s.Run("press btnThrottleG", "tilt 0.3", "wait 0.05", "tilt 0");
        s.Until(() => Session.Game.addTime, 30);
        Assert.Equal(Color.green, PanelBase<GameInfoViewPresenter>.Instance.imgTime.color);
        int time = Session.Game.passTime;
        s.Until(() => Session.Game.passTime > time, 1);
        s.Until(() => !Session.Game.addTime, 5);
        Assert.Equal(Color.white, PanelBase<GameInfoViewPresenter>.Instance.imgTime.color);
    }

    [Fact]
    public void BoostIsFasterWhileFuelLastsThenRefills()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG", "wait 6");
        // Six seconds of throttle leave the boost bar full.
        Assert.Equal(1, PanelBase<GameViewPresenter>.Instance.imgFull.fillAmount);
        // The first press and release come before any wait, and the second press holds the boost.
        // During the boost speed passes 140 and the flame shows. After one second the bar is
        // between 10% and 90%.
        s.Run("press btnFull", "release btnFull", "press btnFull", "wait 1");
        Assert.True(Session.Car.CurrentSpeed > 140);
        Assert.True(Session.Car.flame.activeSelf);
        Assert.InRange(PanelBase<GameViewPresenter>.Instance.imgFull.fillAmount, 0.1f, 0.9f);
        // When useFull clears, the flame hides and speed settles back to 134–136 within 3 seconds.
        // Fuel then refills by 0.15 to 0.25 over 2 seconds.
        s.Until(() => !Session.Game.useFull, 10);
        Assert.False(Session.Car.flame.activeSelf);
        s.Run("wait 3");
        Assert.InRange(Session.Car.CurrentSpeed, 134, 136);
        float fuel = Session.Car.Fuel;
        s.Run("wait 2");
        Assert.InRange(Session.Car.Fuel - fuel, 0.15f, 0.25f);
    }

    [Fact]
    public void TheCameraCyclesFourViewsAndMirrorsFollowTheSetting()
    {
        // With mirrors saved as off, backCamera starts inactive.
        var s = new Session("STR_LEVEL=20", "STR_MIRRORS=False");
        s.StartMode("ENDLESS");
        Assert.False(Session.Car.backCamera.activeSelf);
        Assert.Equal(Session.Car.cameraFollow1, Session.Car.cameraContnier.parent);
        // Each camera press moves cameraContnier under the next view in this order, ending back at
        // cameraFollow1. The third view belongs to GamePlay, not to the car.
        Transform[] views = { Session.Car.cameraFollow2, GamePlay.Instance.CameraFollow3, Session.Car.cameraFollow3, Session.Car.cameraFollow1 };
        foreach (Transform view in views)
        {
            s.Run("press btnCamera", "release btnCamera", "wait 1");
            Assert.Equal(view, Session.Car.cameraContnier.parent);
            Assert.True(Session.Car.cameraContnier.localPosition.magnitude < 0.01f);
        }
        // From pause, toggling mirrors turns backCamera on. Picking camera 2 sets CameraType to 2
        // and makes GameMgr.tran the GamePlay view.
        s.Run("press btnPause", "click btnShowSet", "click btnMirrors", "pick dropCamera 2");
        Assert.True(Session.Car.backCamera.activeSelf);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(GamePlay.Instance.CameraFollow3, Session.Game.tran);
    }

    [Fact]
    public void AGentleBumpSlowsTheCarAndAHardOneCrashes()
    {
        var s = new Session("STR_LEVEL=20");
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG", "wait 3");
        // The first AI car is moved 12 ahead in the lane at x 2, 5 slower than the player, and a
        // short right tilt steers into it. Speed must drop by more than 10 without ending the
        // game.
        CarAI ahead = PoolW.Instance.caraiActive.First();
        ahead.transform.position = new Vector3(2, 0, Session.Car.transform.position.z + 12);
        ahead.speed = Session.Car.speed - 5;
        s.Run("tilt 1", "wait 0.15", "tilt 0");
        float speed = Session.Car.speed;
        s.Until(() => Session.Car.speed < speed - 10, 5);
        Assert.False(Session.Game.over);

        s.Run("wait 3");
        // The same placement with the AI at speed 5 ends the game. 1.5 seconds later the failed
        // panel is up and the AI car is inactive.
        ahead.transform.position = new Vector3(2, 0, Session.Car.transform.position.z + 12);
        ahead.speed = 5;
        s.Until(() => Session.Game.over, 5);
        s.Run("wait 1.5");
        Assert.Equal("FAILED", Session.Text("txtTitle"));
        Assert.True(Session.Visible("imgOver"));
        Assert.False(ahead.gameObject.activeSelf);
    }

    [Fact]
    public void ACrashPaysCoinsExperiencePerThousandMetresAndKeepsTheBestScore()
    {
        // A one-way endless best of 50 is saved. 32 seconds of throttle put the distance between
        // 1000 and 2000, so the crash pays experience for one thousand metres, which is 10.
        var s = new Session("STR_LEVEL=20", "STR_ENDLESS_ONE_SCORE=50");
        s.RaceMode("ENDLESS");
        s.Run("press btnThrottleG", "wait 32");
        Assert.True(Session.Game.distance > 1000 && Session.Game.distance < 2000);
        float exp = Session.Player.CurrentExp;
        int coins = Session.Player.Coins;
        CarAI ahead = PoolW.Instance.caraiActive.First();
        // A stopped AI car 3 ahead in the player's lane forces a crash within 2 seconds.
        ahead.transform.position = Session.Car.transform.position + new Vector3(0, 0, 3);
        ahead.speed = 0;
        s.Until(() => Session.Game.over, 2);
        s.Run("wait 0.5");
        // Half a second after the crash the colour correction is on and desaturating the view.
        Assert.True(Session.Car.simpleColorCorrection.enabled);
        Assert.True(Session.Car.simpleColorCorrection.saturation < 0.5f);
        GameMgr g = Session.Game;
        // A crash pays no award coins, but the race's own coins are more than 100 and are added to
        // the player's coins.
        Assert.Equal(0, g.awardCoins);
        Assert.True(g.coins > 100);
        Assert.Equal(coins + g.coins, Session.Player.Coins);
        Assert.Equal(exp + 10, Session.Player.CurrentExp);
        // The new one-way best is above 50 and is shown cut to an integer. The two-way best stays
        // 0, which the +50 form checks.
        Assert.Equal(((int)Session.Player.EndLessOneScore).ToString(), PanelBase<OverViewPresenter>.Instance.txtScore.text);
        Assert.True(Session.Player.EndLessOneScore > 50);
        Assert.Equal(50, Session.Player.EndLessTwoScore + 50);
    }
}
