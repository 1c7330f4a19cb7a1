using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    static LineCarControl Car { get { return Session.Game.lineCarControl; } }

    /// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
    static void Until(Session s, Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) s.Run("wait 0.1");
        Assert.True(condition());
    }

    [Fact]
    public void TheCareerIntroShowsTheMissionGoalThenStartsTheRace()
    {
        var s = new Session();
        s.StartCareer();
        Assert.False(Session.Game.start);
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
        var s = new Session("STR_MAPLOCKED2=False");
        s.StartCareer();
        s.Run("wait 4");
        Assert.Equal("OVERTAKE <color=#28ff00ff>5</color> CARS IN <color=#28ff00ff>60</color> SECONDS", Session.Text("Txtovertake"));
    }

    [Fact]
    public void OtherModesCountDownThenStart()
    {
        var s = new Session("STR_LEVEL=20");
        s.ToMapScreen();
        s.Run("click btnENDLESS", "click btnOneWay", "click btnNext", "click btnPlay", "wait 3");
        Assert.Equal("Play00", Session.Scene);
        Assert.Contains("count3: 3", s.Show());
        s.Run("wait 1");
        Assert.Contains("count2: 2", s.Show());
        s.Run("wait 2.1");
        Assert.True(Session.Game.start);
        Assert.DoesNotContain("txtTime", s.Show());
    }

    [Fact]
    public void ThrottleBrakeAndSteeringDriveTheCar()
    {
        var s = new Session("STR_LEVEL=20");
        s.StartMode("ENDLESS");
        s.SkipIntro();
        float pitch = Car.lineCarAudio.source.pitch;
        s.Run("press btnThrottleG", "wait 8");
        string shown = s.Show();
        Assert.Contains("txtCurrentSpeed: 135", shown);
        Assert.Contains("txtCurrentGear: 5", shown);
        Assert.True(Session.Game.distance > 150);
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(shown, @"txtDis: (\d+)").Groups[1].Value), Session.Game.distance - 5, Session.Game.distance);
        Assert.True(Session.Visible("imgHighSpeed"));
        Assert.True(Car.lineCarAudio.source.pitch > pitch);

        float score = Session.Game.score;
        s.Run("wait 1");
        Assert.InRange(Session.Game.score - score, 19, 21);

        float x = Car.transform.position.x;
        s.Run("tilt 0.5", "wait 0.1", "tilt 0");
        Assert.True(Car.transform.position.x > x + 0.3f);
        s.Run("tilt -0.5", "wait 0.1", "tilt 0");
        Assert.Equal(x, Car.transform.position.x, 1);

        s.Run("release btnThrottleG", "press btnBrakeG");
        Assert.True(Car.rearLight.activeSelf);
        Assert.True(Car.leftSkid.skiding);
        s.Run("wait 0.1");
        Assert.True(Car.leftSkid.skidmarks.audio.isPlaying);
        s.Run("wait 1");
        Assert.True(Car.CurrentSpeed < 110);
        s.Run("release btnBrakeG");
        Assert.False(Car.rearLight.activeSelf);
        Assert.False(Car.leftSkid.skiding);
        Assert.False(Car.leftSkid.skidmarks.audio.isPlaying);
    }

    [Fact]
    public void ButtonAndWheelControlsSteerTheirOwnWay()
    {
        var s = new Session("STR_LEVEL=20", "STR_CONTROL=1");
        s.StartMode("ENDLESS");
        string shown = s.Show();
        Assert.Contains("[btnSteerLeft]", shown);
        Assert.DoesNotContain("[btnThrottleG]", shown);
        s.SkipIntro();
        float x = Car.transform.position.x;
        s.Run("tilt 1", "press btnThrottleA", "press btnSteerLeft", "wait 0.1", "release btnSteerLeft", "tilt 0");
        Assert.True(Car.transform.position.x < x - 0.2f);

        s.Run("press btnPause", "click btnShowSet", "pick dropControl 2", "click btnClose", "click btnResume");
        Assert.True(Car.wheelControl);
        Assert.Contains("[btnThrottleW]", s.Show());
        x = Car.transform.position.x;
        s.Run("tilt 1", "wait 0.2", "tilt 0");
        Assert.True(Car.transform.position.x > x + 0.4f);
    }

    [Fact]
    public void TrafficSpawnsAheadInTheLanesAndIsReusedOnceBehind()
    {
        var s = new Session("STR_LEVEL=20");
        s.StartMode("ENDLESS");
        s.SkipIntro();
        s.Run("press btnThrottleG", "wait 4");
        var pool = PoolW.Instance;
        Assert.NotEmpty(pool.caraiActive);
        Assert.All(pool.caraiActive, ai => Assert.Contains(ai.transform.position.x, RoadSetting.Instance.roadWay));
        CarAI first = pool.caraiActive[0];
        float z = first.transform.position.z;
        s.Run("wait 0.5");
        Assert.True(first.transform.position.z > z + 5);
        Until(s, () => pool.caraiNoActive.Count > 0, 30);
        Assert.All(pool.caraiNoActive, ai => Assert.False(ai.gameObject.activeSelf));
        int made = Engine.LiveObjects().Count(g => g.GetComponent<CarAI>() != null);
        s.Run("wait 20");
        Assert.True(pool.caraiActive.Count <= Session.Game.aiNum);
        Assert.True(Engine.LiveObjects().Count(g => g.GetComponent<CarAI>() != null) < made + 10);
        Assert.Contains(RoadSetting.Instance.roads, r => r.transform.position.z >= 500);
    }

    [Fact]
    public void TrafficSlowsBehindACarAndChangesLanesWithoutThePolice()
    {
        var s = new Session("STR_LEVEL=20");
        Session.Game.police = false;
        s.StartMode("ENDLESS");
        s.SkipIntro();
        s.Run("press btnThrottleG");
        Until(s, () => PoolW.Instance.caraiActive.Count >= 2, 20);
        CarAI back = PoolW.Instance.caraiActive[0], front = PoolW.Instance.caraiActive[1];
        front.transform.position = back.transform.position + new Vector3(0, 0, 6);
        s.Run("wait 0.3");
        Assert.True(back.minSpeed);
        Assert.True(front.addSpeed);
        Until(s, () => PoolW.Instance.caraiActive.Any(ai => ai.type == AIType.Chanage && !RoadSetting.Instance.roadWay.Contains(ai.transform.position.x)), 30);
    }

    [Fact]
    public void ThePoliceCarChasesThePlayer()
    {
        var s = new Session("STR_LEVEL=20");
        s.StartMode("ENDLESS");
        s.SkipIntro();
        Transform police = Session.Find("PoliceCar").transform;
        s.Run("press btnThrottleG", "wait 25");
        Assert.Same(Car, Session.Find<PoliceCar>("PoliceCar").player);
        Assert.InRange(police.position.z - Car.transform.position.z, -25, 25);
    }
}
