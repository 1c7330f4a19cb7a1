/*
 * Walks the map screen's modes, their road, scene and weather choices, and the career mission
 * list. The tests check unlock prices, which Map counts as current, and how the list scrolls.
 * Session arguments such as STR_COINS=6000 set the starting state; otherwise coins start at 1000.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void ALockedRoadShowsItsLevelAndUnlocksForFiveThousand()
    {
        var s = new Session();
        s.ToMapScreen();
        string shown = s.Run("click btnENDLESS", "show");
        Assert.Contains("txtGameMode: ENDLESS", shown);
        Assert.Contains("txtOneWayLocked: " + GameData.endlessOneWayLockedLevel, shown);
        Assert.Contains("txtTwoWayLocked: " + GameData.endlessTwoWayLockedLevel, shown);
        // btnNext is listed but off while both roads are locked.
        Assert.Contains("[btnNext] off", shown);

        s.Run("click btnOneWayLocked");
        Assert.Equal("NOT Enough Coins", Session.Text("txtMessage"));
        Assert.True(Session.Player.EndlessOneWayLocked);

        // Free coins bring 1000 to 6000, and the one-way unlock spends 5000, leaving 1000 and
        // selecting that road.
        s.Run("click btnGetFree", "click btnOneWayLocked");
        Assert.False(Session.Player.EndlessOneWayLocked);
        Assert.True(Session.Player.EndlessTwoWayLocked);
        Assert.Equal(1000, Session.Player.Coins);
        Assert.Equal(GameWay.One, Session.CurrentMap.gameWay);
        shown = s.Show();
        Assert.DoesNotContain("[btnOneWayLocked]", shown);
        // Dropping \r makes the check work with either newline. A bare line end after [btnNext]
        // means it is no longer off.
        Assert.Contains("[btnNext]\n", shown.Replace("\r", ""));
    }

    [Fact]
    public void AWeatherUnlocksForFiveThousandAndOnlyAnOpenSceneCanBePlayed()
    {
        var s = new Session("STR_LEVEL=20", "STR_COINS=6000");
        s.ToMapScreen();
        string shown = s.Run("click btnTIMETRIAL", "click btnOneWay", "click btnNext", "click btnSecne2", "show");
        Assert.Contains("txtWeatherDayLocked: " + GameData.scene2dayLockedLevel, shown);
        Assert.Contains("[btnPlay] off", shown);
        s.Run("click btnWeatherDuskLocked");
        Assert.False(Session.Player.Scene2DuskLocked);
        Assert.True(Session.Player.Scene2DayLocked);
        // The 6000 set coins minus the 5000 dusk unlock leave 1000.
        Assert.Equal(1000, Session.Player.Coins);
        Assert.Equal(1, Session.CurrentMap.weather);
        Assert.Contains("txtWeather: DUSK", s.Show());
        s.Run("click btnPlay");
        Assert.True(Session.Visible("load"));
        // Play shows the loading screen. One second in, its bar is partly filled, and by three
        // seconds the scene has loaded.
        s.Run("wait 1");
        Assert.Matches(@"imgload fill 0\.\d+", s.Show());
        s.Run("wait 2");
        Assert.Equal("Play21", Session.Scene);
        Assert.Equal(GameMode.TIME, Session.CurrentMap.gameMode);
    }

    [Fact]
    public void EachSceneButtonShowsItsOwnSceneName()
    {
        var s = new Session("STR_LEVEL=20");
        s.ToMapScreen();
        s.Run("click btnFREERIDE", "click btnOneWay", "click btnNext");
        // Reads each SceneName text in the order Show lists them.
        string[] names = Regex.Matches(s.Show(), "SceneName: (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
        Assert.Equal(new[] { "CITY", "DESERT", "SNOW", "COAST" }, names);
    }

    [Fact]
    public void CareerListsEveryMissionAndOnlyAnOpenOneCanBePlayed()
    {
        var s = new Session();
        s.ToMapScreen();
        string shown = s.Run("click btnNext", "show");
        // Counts one mission name per map, matching the 61 maps in MapManager's list.
        Assert.Equal(61, Regex.Matches(shown, @"txtMapName: MISSION \d+").Count);
        Assert.Contains("txtMapName: MISSION 61", shown);
        Assert.Contains("txtAward: 500", shown);
        Assert.Contains("txtMiss: OverTake <color=#28ff00ff>5</color> Cars In <color=#28ff00ff>60</color> Seconds", shown);
        // Picking the locked second mission still makes it current, but Play is off; picking the
        // first mission turns Play back on.
        s.Run("click clikc 2");
        Assert.Equal(1, Session.CurrentMap.Id);
        Assert.Contains("[btnPlay] off", s.Show());
        s.Run("click clikc 1");
        Assert.Equal(0, Session.CurrentMap.Id);
        Assert.DoesNotContain("[btnPlay] off", s.Show());
    }

    [Fact]
    public void TheListScrollsToTheCurrentMissionAndPansByDrag()
    {
        // With mission index 10 opened, the session starts with it as the current map, and the
        // list scrolls so the selection marker sits at the panel's height.
        var s = new Session("STR_MAPLOCKED10=False");
        Assert.Equal(10, Session.CurrentMap.Id);
        s.ToMapScreen();
        s.Run("click btnNext", "wait 0.1");
        Transform list = Session.Find("mapContatiner").transform;
        Transform selected = Session.Find("imgSelected").transform;
        Assert.Equal(PanelBase<MapViewPresenter>.Instance.UIGameObject.transform.position.y, selected.position.y, 1);
        Assert.Equal(3 * 164, list.localPosition.y, 1);
        s.Run("drag mapContatiner 0 300", "wait 2");
        // After a drag of 300 and two seconds, the list stays more than 100 past its rest offset.
        Assert.True(list.localPosition.y > 3 * 164 + 100);
        s.Run("drag mapContatiner 0 -5000", "wait 5");
        // A long downward drag ends clamped at offset 0.
        Assert.Equal(0, list.localPosition.y, 1);

        // Re-entering career after picking mission 1 selects Id 10 again and scrolls back to it.
        s.Run("click clikc 1", "click btnBack", "click btnCAREER", "click btnNext", "wait 0.1");
        Assert.Equal(10, Session.CurrentMap.Id);
        Assert.Equal("MISSION 11", selected.parent.GetComponent<MapSelected>().txtMapName.text);
        Assert.Equal(3 * 164, list.localPosition.y, 5f);
    }

    [Fact]
    public void OtherModesPlayTheirOwnMapAndLeaveTheCareerMissionAlone()
    {
        var s = new Session("STR_LEVEL=20");
        Map mission = Session.CurrentMap;
        s.ToMapScreen();
        s.Run("click btnENDLESS", "click btnTwoWay", "click btnNext", "click btnSecne1", "click btnWeatherNight");
        // Other modes edit MapManager's Temp map, so the career mission keeps its own mode, road,
        // scene and weather.
        Assert.Same(MapManager.Instance.Temp, Session.CurrentMap);
        Assert.Equal(GameMode.CAREER, mission.gameMode);
        Assert.Equal((GameWay.One, 0, 0), (mission.gameWay, mission.sceneId, mission.weather));
        Assert.Equal((GameWay.Two, 1, 2), (Session.CurrentMap.gameWay, Session.CurrentMap.sceneId, Session.CurrentMap.weather));
        s.Run("click btnBack", "click btnCAREER");
        Assert.Same(mission, Session.CurrentMap);
    }
}
