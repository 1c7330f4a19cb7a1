/*
 * Runs the level-select panel: the player picks a game mode and a road type, then either a career
 * map from a scrollable list or a scene and a weather, can unlock locked choices for coins, and
 * then starts the game. Every choice is written straight onto MapManager.Instance.currentMap. Each
 * button handler then calls ShowSelectByMode or ShowSelectByScene, which read that map and the
 * player's lock flags and redraw the highlights, lock overlays and the Next and Play buttons. The
 * panel has two steps: ShowSelectByCar opens the mode step with Next, and OnBtnNextClick moves on
 * to the map list (career) or to the scene step, which both use Play. Back reverses these steps.
 * Start builds the career list once, and ShowMap depends on it, since it looks up list entries by
 * map Id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MapViewPresenter : PanelBase<MapViewPresenter>
{

    public Sprite locked;
    public Sprite ok;

    /// <summary>
    /// Start writes entries 0 to 3 into the four scene buttons' labels, so this array needs at
    /// least four names.
    /// </summary>
    public string[] SceneName;

    /// <summary>
    /// Handed to every MapSelected entry in Start, together with the map it shows.
    /// </summary>
    public Sprite[] sceneSprite;

    /// <summary>
    /// Indexed by the modeIndex worked out in ShowSelectByMode, so the order must stay CAREER,
    /// ENDLESS, TIME TRIAL, FREE RIDE.
    /// </summary>
    string[] GameModeName = { "CAREER", "ENDLESS", "TIME TRIAL", "FREE RIDE" };

    /// <summary>
    /// Indexed directly by currentMap.weather (0 day, 1 dusk, 2 night), as is weatherSprite, so
    /// both need an entry for every weather value in use.
    /// </summary>
    public string[] WeatherName;
    public Sprite[] weatherSprite;

    /// <summary>
    /// Entry 0 is shown for GameWay.One and entry 1 for GameWay.Two, paired with TypeName0 and
    /// TypeName1.
    /// </summary>
    public Sprite[] gametype;

    public string TypeName0;
    public string TypeName1;

    public Sprite currentMap;

    /// <summary>
    /// One entry per MapManager mapList item, added in list order, so a map's index in mapList is
    /// also its index here.
    /// </summary>
    List<MapSelected> mapSelecteds = new List<MapSelected>();

    public RectTransform mapContatiner;
    public MapSelected mapselected;
    public GameObject load;

    public GameObject carContatiner;

    /// <summary>
    /// True until the first scroll-to-selection coroutine finishes. Choosing CAREER sets it again,
    /// so the list scrolls back onto the current mission.
    /// </summary>
    bool isFirstSet = true;

    #region 地图选择界面
    public Button btnBack;

    public Button btnGetFree;

    public Button btnPlay;

    public Button btnNext;

    public Button btnCAREER;
    public Button btnENDLESS;
    public Button btnTIMETRIAL;
    public Button btnFREERIDE;

    public Button btnOneWayLocked;
    public Button btnTwoWayLocked;

    public Button btnOneWay;
    public Button btnTwoWay;

    public Button btnWeatherDay;
    public Button btnWeatherDusk;
    public Button btnWeatherNight;

    public Button btnWeatherDayLocked;
    public Button btnWeatherDuskLocked;
    public Button btnWeatherNightLocked;

    public Button btnSecne0;
    public Button btnSecne1;
    public Button btnSecne2;
    public Button btnSecne3;


    public Button btnOpenShop1;

    public Image imgWeather;
    public Image imgMaps;
    public Image imgType;
    public Image imgModeSelect;
    public Image imgWaySelect;
    public Image imgLevel;
    public Image imgSelected;
    public Image imgSceneSelect;
    public Image imgWeatherSelect;
    public Image imgSelectScenePanel;
    public Image imgSelectModePanel;

    public Text txtPlayerCoin;

    public Text txtWeather;
    public Text txtType;

    public Text txtTwoWayLocked;
    public Text txtOneWayLocked;

    public Text txtHighestScore;
    public Text txtGameMode;

    public Text txtLevel;

    public Text txtWeatherDayLocked;
    public Text txtWeatherDuskLocked;
    public Text txtWeatherNightLocked;
    #endregion


    public RectTransform imgMapsRct;

    /// <summary>
    /// Wires every button once. The int given to RegisterBtn is passed to the handler, so one
    /// handler can serve a whole row of buttons.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnGetFree, OnBtnFreeCoinsClick);
        // These 0 to 3 values are cast straight to GameMode, and the scene buttons pass sceneId 0
        // to 3, so the numbering must match the enum and the switch cases.
        RegisterBtn(btnCAREER, OnBtnSelectedGAMEMODE, 0);
        RegisterBtn(btnENDLESS, OnBtnSelectedGAMEMODE, 1);
        RegisterBtn(btnTIMETRIAL, OnBtnSelectedGAMEMODE, 2);
        RegisterBtn(btnFREERIDE, OnBtnSelectedGAMEMODE, 3);

        RegisterBtn(btnOneWay, OnBtnSelectedGAMEWAY, 0);
        RegisterBtn(btnTwoWay, OnBtnSelectedGAMEWAY, 1);

        RegisterBtn(btnSecne0, OnBtnSelectedGAMESCENE, 0);
        RegisterBtn(btnSecne1, OnBtnSelectedGAMESCENE, 1);
        RegisterBtn(btnSecne2, OnBtnSelectedGAMESCENE, 2);
        RegisterBtn(btnSecne3, OnBtnSelectedGAMESCENE, 3);

        RegisterBtn(btnWeatherDay, OnBtnSelectedGAMEWEATHER, 0);
        RegisterBtn(btnWeatherDusk, OnBtnSelectedGAMEWEATHER, 1);
        RegisterBtn(btnWeatherNight, OnBtnSelectedGAMEWEATHER, 2);

        // Lock ids 0 and 1 unlock a road type for the current mode, and ids 2 to 4 unlock day,
        // dusk or night for the current scene. These numbers must match the cases in UnLockedMap.
        RegisterBtn(btnOneWayLocked, UnLockedMap, 0);
        RegisterBtn(btnTwoWayLocked, UnLockedMap, 1);

        RegisterBtn(btnWeatherDayLocked, UnLockedMap, 2);
        RegisterBtn(btnWeatherDuskLocked, UnLockedMap, 3);
        RegisterBtn(btnWeatherNightLocked, UnLockedMap, 4);


        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnOpenShop1, OnBtnOpenShopClick);

        imgMapsRct = imgMaps.rectTransform;
    }



    /// <summary>
    /// The callback passed to LoadGame turns on the load object.
    /// </summary>
    void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("click");
        AppManager.LoadGame(() => {
            load.SetActive(true);
        });
    }


    /// <summary>
    /// The active panel tells which step is showing. From the mode step, Back leaves this panel for
    /// the car panel. From the scene step or the map list, it goes back to the mode step and
    /// redraws it.
    /// </summary>
    void OnBtnBackClick()
    { 
        SoundManager.Instance.PlayAudio("click");
        if (imgSelectModePanel.IsActive())
        {
            UIGameObject.SetActive(false);
            CarsViewPresenter.Instance.ShowPanel();
            
        } else if (imgSelectScenePanel.IsActive() || imgMaps.gameObject.activeSelf)
        {
            ShowSelectByCar(); ShowSelectByMode();
        }
    }

    /// <summary>
    /// The chosen index is cast to GameMode. The mode is written after the branch, so it ends up on
    /// whichever map is now current.
    /// </summary>
    void OnBtnSelectedGAMEMODE(int i)
    {
        SoundManager.Instance.PlayAudio("click");
        // Career plays the highest open mission; the other modes play MapManager's Temp map.
        // Career also moves the list's highlight and scroll onto that mission.
        if ((GameMode)i == GameMode.CAREER)
        {
            MapManager.Instance.InitIndex();
            isFirstSet = true;
            ShowMap(MapManager.Instance.currentMap);
        }
        else
            MapManager.Instance.currentMap = MapManager.Instance.Temp;
        MapManager.Instance.currentMap.gameMode = (GameMode)i;
        ShowSelectByMode();
    }

    /// <summary>
    /// Stores the road type and then redraws. If that road is still locked for the mode,
    /// ShowSelectByMode resets gameWay to No.
    /// </summary>
    void OnBtnSelectedGAMEWAY(int i)
    {  
        SoundManager.Instance.PlayAudio("click");
        MapManager.Instance.currentMap.gameWay = (GameWay)i;
        ShowSelectByMode();
    }

    /// <summary>
    /// Only sceneId changes here. The weather already stored stays, and ShowSelectByScene then
    /// shows or hides its highlight according to the new scene's locks.
    /// </summary>
    void OnBtnSelectedGAMESCENE(int i)
    {
        SoundManager.Instance.PlayAudio("click");
        MapManager.Instance.currentMap.sceneId = i;
        ShowSelectByScene();
    }

    /// <summary>
    /// Weather values 0, 1 and 2 also index WeatherName and weatherSprite, so they must stay within
    /// those arrays.
    /// </summary>
    void OnBtnSelectedGAMEWEATHER(int i)
    {
        SoundManager.Instance.PlayAudio("click");
        MapManager.Instance.currentMap.weather = i;
        ShowSelectByScene();
    }


    /// <summary>
    /// Every unlock has the same price, 5000 coins. When GetCoins(5000) returns false, only the tip
    /// is shown and no lock flag changes.
    /// </summary>
    void UnLockedMap(int lockedid)
    {
        SoundManager.Instance.PlayAudio("click");
        if (!PlayerManager.Instance.GetCoins(5000))
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        // Refreshes the coin label right after the purchase so it matches the player's balance.
        UpdateCoins();


        // Each case clears one flag on the player, picked by the current mode or scene. It then
        // selects the option it just unlocked and redraws, so the lock overlay goes away.
        switch (lockedid)
        {
            //onewaylocked
            case 0:
                if (MapManager.Instance.currentMap.gameMode == GameMode.ENDLESS)
                {
                    PlayerManager.Instance.player.EndlessOneWayLocked = false;
                } else if (MapManager.Instance.currentMap.gameMode == GameMode.TIME)
                {
                    PlayerManager.Instance.player.TimeOneWayLocked = false;
                } else if (MapManager.Instance.currentMap.gameMode == GameMode.FREE)
                {
                    PlayerManager.Instance.player.FreeOneWayLocked = false;
                }
                // Choosing One right after the flag is cleared means ShowSelectByMode finds it
                // unlocked and keeps it selected, rather than resetting it to No.
                MapManager.Instance.currentMap.gameWay = GameWay.One;
                ShowSelectByMode();
                break;
            //twowaylocked
            case 1:
                if (MapManager.Instance.currentMap.gameMode == GameMode.ENDLESS)
                {
                    PlayerManager.Instance.player.EndlessTwoWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == GameMode.TIME)
                {
                    PlayerManager.Instance.player.TimeTwoWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == GameMode.FREE)
                {
                    PlayerManager.Instance.player.FreeTwoWayLocked = false;
                }
                MapManager.Instance.currentMap.gameWay = GameWay.Two;
                ShowSelectByMode();
                break;
            // Case 2 is day, 3 is dusk and 4 is night. For a sceneId outside 0 to 3 no flag
            // changes, but the weather is still set and the tip still reports success.
            case 2:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0DayLocked = false;
                } else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1DayLocked = false;
                } else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2DayLocked = false;

                }  else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3DayLocked = false;

                }
                // Selects the weather just bought so its highlight and image show at once.
                MapManager.Instance.currentMap.weather = 0;
                ShowSelectByScene();
                break;
            case 3:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3DuskLocked = false;
                }
                MapManager.Instance.currentMap.weather = 1;
                ShowSelectByScene();
                break;
            case 4:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3NightLocked = false;
                }
                MapManager.Instance.currentMap.weather = 2;
                ShowSelectByScene();
                break;
            default:
                break;
        }
        TipViewPresenter.Instance.UpdateTipMessage("Unlocked Succeed");

    }

    /// <summary>
    /// Leaves the mode step. Career goes to the map list and has no weather buttons. Other modes go
    /// to the scene step, where the road buttons are hidden and the weather buttons shown, and
    /// ShowSelectByScene draws its state. In both cases Next is swapped for Play.
    /// </summary>
    void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("click");

        if (MapManager.Instance.currentMap.gameMode== GameMode.CAREER)
        {
            imgMaps.gameObject.SetActive(true);
            imgSelectModePanel.gameObject.SetActive(false);
            imgSelectScenePanel.gameObject.SetActive(false);
            btnWeatherDay.gameObject.SetActive(false);
            btnWeatherDusk.gameObject.SetActive(false);
            btnWeatherNight.gameObject.SetActive(false);
        } else
        {
            imgMaps.gameObject.SetActive(false);
            imgSelectModePanel.gameObject.SetActive(false);
            imgSelectScenePanel.gameObject.SetActive(true);
            btnWeatherDay.gameObject.SetActive(true);
            btnWeatherDusk.gameObject.SetActive(true);
            btnWeatherNight.gameObject.SetActive(true);
            btnOneWay.gameObject.SetActive(false);
            btnTwoWay.gameObject.SetActive(false);
            ShowSelectByScene();
        }
        
        btnNext.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(true);
    }

    void OnBtnFreeCoinsClick()
    {
        SoundManager.Instance.PlayAudio("click");
        // freeGt is set before GetFreeCoins is called, so the reward is marked as a free-coins
        // grant.
        GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
        AppManager.GetFreeCoins();
    }


    void OnBtnOpenShopClick()
    {
        SoundManager.Instance.PlayAudio("click");
        ShopViewPresenter.Instance.ShowPanel();
    }



    // Use this for initialization
    void Start()
    {
        // The list is laid out three entries per row, each row 164 units tall, so its height is
        // the row count rounded up times 164. For example, 7 maps: 7 % 3 is 1, so 7 / 3 + 1 = 3
        // rows, giving 492. For 6 maps: 2 rows, 328.
        float Height = 0;
        float Unit = 164;
        if (MapManager.Instance.mapList.Count % 3 == 0)
        {
            Height = MapManager.Instance.mapList.Count / 3;
        }else
        {
            Height = MapManager.Instance.mapList.Count / 3 + 1;
        }
        Height = Height * Unit;
        mapContatiner.sizeDelta = new Vector2(mapContatiner.sizeDelta.x, Height);
        // Entries are created in mapList order and get SelectedMap as their click callback, which
        // ShowMap and SelectedMap rely on when they use the same index.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            MapSelected Ms = Instantiate<MapSelected>(mapselected, mapContatiner);
            mapSelecteds.Add(Ms);
            Ms.Init(MapManager.Instance.mapList[i], sceneSprite, SelectedMap);
        }

        // Each scene button needs a child named SceneName with a Text component, or Find or
        // GetComponent returns null and this line throws.
        btnSecne0.transform.Find("SceneName").GetComponent<Text>().text = SceneName[0];
        btnSecne1.transform.Find("SceneName").GetComponent<Text>().text= SceneName[1];
        btnSecne2.transform.Find("SceneName").GetComponent<Text>().text= SceneName[2];
        btnSecne3.transform.Find("SceneName").GetComponent<Text>().text = SceneName[3];
    }

    /// <summary>
    /// Opens the panel with the current coins, level progress and the current map's weather, road
    /// type and highlight.
    /// </summary>
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        txtPlayerCoin.text = PlayerManager.Instance.player.Coins.ToString();
        ShowPlayerLevel(PlayerManager.Instance.player.CurLevel,PlayerManager.Instance.player.CurrentExp, PlayerManager.Instance.player.needExp);
        ShowMap(MapManager.Instance.currentMap);
    }

    /// <summary>
    /// The bar fill is the share of the level's experience already earned, for example 250 of 1000
    /// gives 0.25.
    /// </summary>
    void ShowPlayerLevel(int level, float currentExp, float currentNeedExp)
    {
        txtLevel.text = level.ToString(); 
        imgLevel.fillAmount = currentExp / currentNeedExp;
    }


    /// <summary>
    /// Draws the weather, road type and list highlight for a map. For GameWay.No the type text and
    /// sprite keep their old values, but the type image is still shown.
    /// </summary>
    public void ShowMap(Map currentMap)
    {
        txtWeather.text = WeatherName[currentMap.weather];
        imgWeather.sprite = weatherSprite[currentMap.weather];
        imgWeather.gameObject.SetActive(true);

        switch (currentMap.gameWay)
        {
            case GameWay.One:
                txtType.text = TypeName0;
                imgType.sprite = gametype[0];
                break;
            case GameWay.Two:
                txtType.text = TypeName1;
                imgType.sprite = gametype[1];
                break;
            default:
                break;
        }
        imgType.gameObject.SetActive(true);

        // The highlight is reparented onto the entry for the current map and then zeroed locally,
        // so it sits centred on that entry. mapSelecteds is filled in Start, so this needs Start
        // to have run first.
        imgSelected.gameObject.transform.parent = mapSelecteds[currentMap.Id].transform;
        imgSelected.gameObject.transform.localPosition = Vector3.zero;
        // The container is scrolled to the selection only the first time and when CAREER is
        // chosen. Other selections move the highlight but leave the scroll position alone.
        if (isFirstSet)
        {
            StartCoroutine(SetMapContainerPos());
        }
    }

    /// <summary>
    /// Moves the list so the selected entry lines up with the panel's vertical position. After this
    /// it sets isFirstSet to false, so later selections do not scroll again.
    /// </summary>
    IEnumerator SetMapContainerPos()
    {
        // Yielding a plain value in a Unity coroutine waits one frame, so layout has placed the
        // new entries before their positions are read.
        yield return 1f;
        // The gap between the panel root and the selected entry, which now parents the highlight.
        // For example, panel at y 540 and entry at y 200 gives 340, so the container moves up 340
        // and the entry sits level with the panel.
        float dis = UIGameObject.transform.position.y - imgSelected.gameObject.transform.parent.transform.position.y;
        mapContatiner.transform.position = mapContatiner.transform.position + new Vector3(0, dis, 0);
        isFirstSet = false;
    }
    /// <summary>
    /// Click callback for a list entry. The index is the entry's position in mapList. That map
    /// becomes current, and Play is disabled when the map is locked.
    /// </summary>
    private void SelectedMap(int i)
    {
        SoundManager.Instance.PlayAudio("click");
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
        if (MapManager.Instance.mapList[i].Locked)
        {
            btnPlay.interactable = false;
        }
        else
        {
            btnPlay.interactable = true;
        }
        ShowMap(MapManager.Instance.currentMap);
    }

    /// <summary>
    /// Resets the panel to the mode step. The car container, Play button, weather buttons, map list
    /// and type image are hidden, and Next, the mode panel and the road buttons are shown.
    /// </summary>
    public void ShowSelectByCar()
    {
        carContatiner.SetActive(false);
        btnPlay.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(true);
        imgSelectModePanel.gameObject.SetActive(true);
        imgSelectScenePanel.gameObject.SetActive(false);


        btnWeatherDay.gameObject.SetActive(false);
        btnWeatherDusk.gameObject.SetActive(false);
        btnWeatherNight.gameObject.SetActive(false);
        btnOneWay.gameObject.SetActive(true);
        btnTwoWay.gameObject.SetActive(true);
        imgMaps.gameObject.SetActive(false);
        imgType.gameObject.SetActive(false);
    }
    

    /// <summary>
    /// Before redrawing, any selected road type that is locked for the mode is changed to
    /// GameWay.No, so a locked road is never left selected. The best score for the selected road is
    /// picked, and all of this is passed to the drawing overload below.
    /// </summary>
    public void ShowSelectByMode()
    {
        float currentScore = 0;
        switch (MapManager.Instance.currentMap.gameMode)
        {
            case GameMode.CAREER:
                ShowSelectByMode(false, false, 0, 0,0, MapManager.Instance.currentMap);
                break;
            case GameMode.ENDLESS:
                if (MapManager.Instance.currentMap.gameWay == GameWay.One)
                {
                    // The reset writes to currentMap, so it lasts after the redraw and Next stays
                    // disabled until the player picks an open road or unlocks one.
                    if (PlayerManager.Instance.player.EndlessOneWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                    }
                    currentScore = PlayerManager.Instance.player.EndLessOneScore;
                } else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
                {
                    if (PlayerManager.Instance.player.EndlessTwoWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                    }
                    currentScore = PlayerManager.Instance.player.EndLessTwoScore;
                }
                // The lock levels from GameData are only shown as labels on the lock overlays; the
                // check here uses just the player's flags.
                ShowSelectByMode(PlayerManager.Instance.player.EndlessOneWayLocked,
                    PlayerManager.Instance.player.EndlessTwoWayLocked, currentScore,
                    GameData.endlessOneWayLockedLevel,
                    GameData.endlessTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
            case GameMode.TIME:
                if (MapManager.Instance.currentMap.gameWay == GameWay.One)
                {
                    if (PlayerManager.Instance.player.TimeOneWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                    }
                    currentScore = PlayerManager.Instance.player.TimeOneScore;
                }
                else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
                {
                    if (PlayerManager.Instance.player.TimeTwoWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                    }
                    currentScore = PlayerManager.Instance.player.TimeTwoScore;
                }
                ShowSelectByMode(PlayerManager.Instance.player.TimeOneWayLocked,
                    PlayerManager.Instance.player.TimeTwoWayLocked, currentScore,
                    GameData.timeOneWayLockedLevel,
                    GameData.timeTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
            case GameMode.FREE:
                                // Free ride keeps no score, so it uses the same lock check but
                                // passes a score of 0.
                                if (MapManager.Instance.currentMap.gameWay == GameWay.One)
                                {
                                    if (PlayerManager.Instance.player.FreeOneWayLocked)
                                    {
                                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                                    }
                                }
                                else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
                                {
                                    if (PlayerManager.Instance.player.FreeTwoWayLocked)
                                    {
                                        MapManager.Instance.currentMap.gameWay = GameWay.No;
                                    }
                                }
                ShowSelectByMode(PlayerManager.Instance.player.FreeOneWayLocked,
                    PlayerManager.Instance.player.FreeTwoWayLocked, 0,
                    GameData.freeOneWayLockedLevel,
                    GameData.freeTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Picks the current scene's three weather lock flags and lock levels and draws them. For a
    /// sceneId outside 0 to 3 nothing is redrawn.
    /// </summary>
    public void ShowSelectByScene()
    {
        switch (MapManager.Instance.currentMap.sceneId)
        {
            case 0:
                ShowSelectByScene(0,
                    PlayerManager.Instance.player.Scene0DayLocked,
                    PlayerManager.Instance.player.Scene0DuskLocked,
                    PlayerManager.Instance.player.Scene0NightLocked,

                    GameData.scene0dayLockedLevel,
                    GameData.scene0duskLockedLevel,
                    GameData.scene0nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 1:
                ShowSelectByScene(1,
                    PlayerManager.Instance.player.Scene1DayLocked,
                    PlayerManager.Instance.player.Scene1DuskLocked,
                    PlayerManager.Instance.player.Scene1NightLocked,

                    GameData.scene1dayLockedLevel,
                    GameData.scene1duskLockedLevel,
                    GameData.scene1nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 2:
                ShowSelectByScene(2,
                    PlayerManager.Instance.player.Scene2DayLocked,
                    PlayerManager.Instance.player.Scene2DuskLocked,
                    PlayerManager.Instance.player.Scene2NightLocked,

                    GameData.scene2dayLockedLevel,
                    GameData.scene2duskLockedLevel,
                    GameData.scene2nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 3:
                ShowSelectByScene(3,
                    PlayerManager.Instance.player.Scene3DayLocked,
                    PlayerManager.Instance.player.Scene3DuskLocked,
                    PlayerManager.Instance.player.Scene3NightLocked,

                    GameData.scene3dayLockedLevel,
                    GameData.scene3duskLockedLevel,
                    GameData.scene3nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            default:
                break;
        }
    }

    public void UpdateCoins()
    {
        txtPlayerCoin.text = PlayerManager.Instance.player.Coins.ToString();
    }

    /// <summary>
    /// Draws the scene step for one scene, covering the play button, weather highlight, scene
    /// highlight, lock labels and lock overlays.
    /// </summary>
    void ShowSelectByScene(int sceneid,bool dayLocked, bool duskLocked, bool nightLocked, int dayLockedLevel, int duskLockedLevel, int nightLockedLevel, int weather)
    {
        txtHighestScore.gameObject.SetActive(false);

        // Play is enabled when at least one of the scene's three weathers is unlocked. For
        // example, day locked and dusk and night open gives true.
        btnPlay.interactable = !dayLocked || !duskLocked || !nightLocked;

        //切换地图
        imgWeatherSelect.gameObject.SetActive(false);
        // The highlight and weather image start hidden and come back only when the selected
        // weather is unlocked. A locked choice therefore shows no highlight.
        imgWeather.gameObject.SetActive(false);
        switch (weather)
        {
            case 0:
                if (!dayLocked)
                {
                    imgWeatherSelect.gameObject.SetActive(true);
                    imgWeatherSelect.transform.position = btnWeatherDay.transform.position;
                    imgWeather.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (!duskLocked)
                {
                    imgWeatherSelect.gameObject.SetActive(true);
                    imgWeatherSelect.transform.position = btnWeatherDusk.transform.position;

                    imgWeather.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (!nightLocked)
                {
                    imgWeatherSelect.gameObject.SetActive(true);
                    imgWeatherSelect.transform.position = btnWeatherNight.transform.position;
                    imgWeather.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }

        // The scene highlight moves onto the matching scene button. For any other id it stays
        // where it was.
        switch (sceneid)
        {
            case 0:
                imgSceneSelect.transform.position = btnSecne0.transform.position;
                break;
            case 1:
                imgSceneSelect.transform.position = btnSecne1.transform.position;
                break;
            case 2:
                imgSceneSelect.transform.position = btnSecne2.transform.position;
                break;
            case 3:
                imgSceneSelect.transform.position = btnSecne3.transform.position;
                break;
        }




        // These labels sit on the lock overlays and show the level each weather needs.
        txtWeatherDayLocked.text = dayLockedLevel.ToString();
        txtWeatherDuskLocked.text = duskLockedLevel.ToString();
        txtWeatherNightLocked.text = nightLockedLevel.ToString();

        // The weather text and sprite update even for a locked weather; the image itself stays
        // hidden in that case.
        txtWeather.text = WeatherName[weather];
        imgWeather.sprite = weatherSprite[weather];

        // A lock overlay button shows only over a locked weather, and clicking it reaches
        // UnLockedMap with id 2, 3 or 4.
        btnWeatherDayLocked.gameObject.SetActive(dayLocked);
        btnWeatherDuskLocked.gameObject.SetActive(duskLocked);
        btnWeatherNightLocked.gameObject.SetActive(nightLocked);
    }


    /// <summary>
    /// Draws the mode step for one mode. It sets the mode highlight, the best score label, the road
    /// highlight and the type image, Next, the road buttons and their lock overlays.
    /// </summary>
    public void ShowSelectByMode(bool onewayLocked, bool twowayLocked, float score, int OneWaylevel, int TwoWayLevel, Map current)
    {
        // Next starts enabled when either road type is open. CAREER then forces it on, and
        // GameWay.No turns it off for every other mode. For example, ENDLESS with two-way open but
        // gameWay No ends with Next disabled.
        btnNext.interactable = !onewayLocked || !twowayLocked;

        imgWaySelect.gameObject.SetActive(false);
        imgWeather.gameObject.SetActive(false);
        txtHighestScore.gameObject.SetActive(false);

        // modeIndex indexes GameModeName and mirrors the GameMode cases. It also decides whether
        // the road buttons appear, since they stay hidden for CAREER (modeIndex == 0).
        int modeIndex = 0;
        switch (current.gameMode)
        {
            case GameMode.CAREER:
                imgModeSelect.transform.position = btnCAREER.transform.position;
                imgWaySelect.gameObject.SetActive(false);
                imgType.gameObject.SetActive(false);
                imgWeather.gameObject.SetActive(false);
                modeIndex = 0;
                btnNext.interactable = true;
                break;
            case GameMode.ENDLESS:
                imgModeSelect.transform.position = btnENDLESS.transform.position;
                modeIndex = 1;
                // The best score is shown only for ENDLESS and TIME, cut to a whole number.
                // GameWay.No hides it again further down.
                txtHighestScore.gameObject.SetActive(true);
                txtHighestScore.text = ((int)score).ToString();
                break;
            case GameMode.TIME:
                imgModeSelect.transform.position = btnTIMETRIAL.transform.position;
                modeIndex = 2;
                txtHighestScore.gameObject.SetActive(true);
                txtHighestScore.text = ((int)score).ToString();
                break;
            case GameMode.FREE:
                imgModeSelect.transform.position = btnFREERIDE.transform.position;
                modeIndex = 3;
                break;
            default:
                break;
        }
        // The road highlight and type image show only for an unlocked selected road. The highlight
        // stays hidden in CAREER, where the road buttons themselves are hidden.
        switch (current.gameWay)
        {
            case GameWay.One:
                if (!onewayLocked)
                {
                    if (current.gameMode != GameMode.CAREER)
                    {
                        imgWaySelect.gameObject.SetActive(true);
                    }
                    imgWaySelect.transform.position = btnOneWay.transform.position;
                    txtType.text = TypeName0;
                    imgType.sprite = gametype[0];
                    imgType.gameObject.SetActive(true);
                }
                break;
            case GameWay.Two:
                if (!twowayLocked)
                {
                    if (current.gameMode != GameMode.CAREER)
                    {
                        imgWaySelect.gameObject.SetActive(true);
                    }
                    
                    imgWaySelect.transform.position = btnTwoWay.transform.position;                   
                    txtType.text = TypeName1;
                    imgType.sprite = gametype[1];
                    imgType.gameObject.SetActive(true);
                }
                break;
            // Reached when no road type is chosen or the chosen one was reset for being locked.
            // The player must pick an open road before Next works.
            case GameWay.No:
                if (current.gameMode != GameMode.CAREER)
                {
                    btnNext.interactable = false;
                }
                txtHighestScore.gameObject.SetActive(false);
                imgType.gameObject.SetActive(false);
                break;
            default:
                break;
        }


        txtGameMode.text = GameModeName[modeIndex];

        // Road buttons show only for modes after CAREER, which matches the CAREER case keeping the
        // road highlight hidden.
        btnOneWay.gameObject.SetActive(modeIndex > 0);
        btnTwoWay.gameObject.SetActive(modeIndex > 0);


        // Lock overlays follow the flags passed in. CAREER passes false for both, so neither shows
        // there.
        btnOneWayLocked.gameObject.SetActive(onewayLocked);
        btnTwoWayLocked.gameObject.SetActive(twowayLocked);
        txtOneWayLocked.text = OneWaylevel.ToString();
        txtTwoWayLocked.text = TwoWayLevel.ToString();
    }
}
