/*
 * Runs one race session from setup to result. LoadMaps and InitPlayer must run before the
 * per-frame GameUpdate and GameLateUpdate, because those read the car stats, fuel capacity, camera
 * anchors and spawn position that the two setup methods fill in. Each frame adds to the score,
 * drains or refills boost fuel, measures distance, ticks the clock, spawns traffic and checks the
 * mission. A run ends through GameComplete, CarCollisionOver or CarTimeOver. Each of these pays
 * coins, may grant experience and levels, fills an OverArgs for the result screen and starts a
 * one-second coroutine on GameContext. MapManager, also here, builds the map list and picks the
 * current map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.Timers;

/// <summary>
/// 游戏管理器
/// </summary>
public class GameMgr
{
    /// <summary>
    /// Set by the constructor, so it points to whichever GameMgr was constructed last.
    /// </summary>
    public static GameMgr Instance;

    public GameMgr()
    {
        Instance = this;
    }

    public FreeGetType freeGt;

    public bool menuBack = true;
    public bool start;
    public float currentSpeed;

    public SpawnParent spawnParent;
    public float score; //分数

    public float distance; //距离
    public float highSpeedAll; //总共的高速时间

    float highSpeedOnce; //这局游戏的高速时间

    public int coins; //金币

    public bool police = true; //选择警车或赛车
    public string garageName = "Garage";
    public int aiNum;
    public float aiSpeed = 12;

    public LineCarControl lineCarControl; //玩家

    /// <summary>
    /// Moved onto the player's position at the start of every GameUpdate.
    /// </summary>
    public GameObject triggerScoreCar;

    /// <summary>
    /// 游戏的资源加载
    /// </summary>
    public void LoadMaps()
    {
        GameViewPresenter.Instance.ShowPanel();

        // The AI count is the map's own count plus 5.
        aiNum = MapManager.Instance.currentMap.aiNum + 5;
        passTime = MapManager.Instance.currentMap.passTime;
        GameInfoViewPresenter.Instance.UpdateTime(passTime);

        isProp = false;
        isDis = false;
        isMiss = false;
        // Only CAREER maps set a mission target. The three flags are cleared first so a previous
        // map's mission type never carries over.
        if (MapManager.Instance.currentMap.gameMode == GameMode.CAREER)
        {
            switch (MapManager.Instance.currentMap.gameType)
            {
                case GameType.Prop:
                    targetYellow = MapManager.Instance.currentMap.yellowCard;
                    targetGreen = MapManager.Instance.currentMap.greenCard;
                    targetBlue = MapManager.Instance.currentMap.blueCard;
                    isProp = true;
                    break;
                case GameType.Distance:
                    targetDistance = MapManager.Instance.currentMap.distance;
                    isDis = true;
                    break;
                case GameType.Miss:

                    targetMiss = MapManager.Instance.currentMap.missNum;
                    isMiss = true;
                    break;
            }
        }
        GameInfoViewPresenter.Instance.InitTargetYGB(targetYellow, targetGreen, targetBlue, targetMiss);

        // The AI pool is filled from the context's AI list before the other pools are built.
        PoolW.Instance.Init(GameContext.gameContext.ais);
        PoolManager.Instance.InitAllPool();

        // Physics is switched back on (non-kinematic body, solid collider). ContinueGame and
        // ReStartGame set the same two flags.
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        // Per-run reset. timer = 1 puts the first clock tick one second after the start. Clearing
        // Complete lets GameComplete run once in this run.
        passTime = MapManager.Instance.currentMap.passTime;
        beforeTen = true;
        timer = 1;
        score = 0;
        coins = 0;
        distance = 0;
        yellow = 0;
        green = 0;
        blue = 0;
        miss = 0;
        highSpeedAll = 0;
        highSpeedOnce = 0;
        missCoins = 0;
        distanceCoins = 0;
        highSpeedAllCoins = 0;
        awardCoins = 0;
        over = false;
        Complete = false;
    }

    /// <summary>
    /// 玩家数据初始化
    /// </summary>
    public void InitPlayer()
    {
        // These values are taken before the run, so the result screen can show them as the old
        // level and experience next to the new ones.
        lastLevel = PlayerManager.Instance.player.CurLevel;
        lastExp = PlayerManager.Instance.player.CurrentExp;
        lastNeedExp = PlayerManager.Instance.player.needExp;

        menuBack = false;
        start = false;
        useFull = false;

        // Fuel is measured in seconds of boost. fuelTime keeps the full-tank amount and is the
        // denominator of every fuel-bar ratio.
        lineCarControl.MaxSpeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
        lineCarControl.Brake = CarManager.Instance.currentCar.CurrentBrake;
        lineCarControl.Acc = CarManager.Instance.currentCar.CurrentAcc;
        lineCarControl.Fuel = CarManager.Instance.currentCar.CurrentFuel;
        lineCarControl.acc = lineCarControl.Acc;
        fuelTime = CarManager.Instance.currentCar.CurrentFuel;

        // The mirror list is reduced to this car's back camera, then the saved mirror setting is
        // applied again.
        SetManager.Instance.mirrorList.Clear();
        SetManager.Instance.mirrorList.Add(lineCarControl.backCamera);

        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);

        // Four camera anchors, index 0 to 3, matching the four cases of SetCarBodyRotate. The
        // start index comes from the saved camera type; a value outside 0 to 3 throws at the
        // indexer.
        cameraParent = new List<Transform>();

        cameraParent.Add(lineCarControl.cameraFollow1);
        cameraParent.Add(lineCarControl.cameraFollow2);
        cameraParent.Add(GamePlay.Instance.CameraFollow3);
        cameraParent.Add(lineCarControl.cameraFollow3);


        currentCameraParentIndex = SetManager.Instance.CameraType;
        tran = cameraParent[currentCameraParentIndex];
        SetCarBodyRotate(currentCameraParentIndex);

        // follow3 keeps the x and y of GamePlay.follow. GameLateUpdate only rewrites its z.
        follow3 = GamePlay.Instance.follow;


        GameViewPresenter.Instance.UpdateFull(lineCarControl.Fuel / fuelTime);

        PauseViewPresenter.Instance.SetDefController();
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        lineCarControl.useFull = false;

        InputSystem.Instance.lineCarControl = lineCarControl;

        // The spawner keeps the car's starting x and y. GameUpdate only moves its z.
        spawnParentTemp.x = lineCarControl.transform.position.x;
        spawnParentTemp.y = lineCarControl.transform.position.y;
        spawnParentTemp.z = lineCarControl.transform.position.z;

        // Weather value 2 turns on the car light, if the car has one.
        if (MapManager.Instance.currentMap.weather == 2 && lineCarControl.carLight)
        {
            lineCarControl.carLight.SetActive(true);
        }

        // Motorbikes hide the camera button. ChangeCameraPosition also skips them.
        if (lineCarControl.isMoto)
        {
            GameViewPresenter.Instance.btnCamera.gameObject.SetActive(false);
        }
    }

    #region 游戏更新

    public void GameUpdate()
    {
        // Frame order: score and high-speed time, fuel, distance, throttled HUD, clock, traffic
        // spawning, then mission checks.
        triggerScoreCar.transform.position = lineCarControl.transform.position;
        currentSpeed = lineCarControl.CurrentSpeed;

        CluScoreAndHighSpeed();


        // While boosting, fuel drains one unit per second. When it reaches zero the boost is ended
        // through CarFull(false) and the bar is drawn full.
        if (useFull)
        {
            if (lineCarControl.Fuel > 0)
            {
                lineCarControl.Fuel -= Time.deltaTime;
                GameViewPresenter.Instance.UpdateFull(lineCarControl.Fuel / fuelTime);
            }
            else
            {
                useFull = false;
                CarFull(false);
                GameViewPresenter.Instance.UpdateFull(1);
            }
        }
        else
        {
            // Without boost, fuel refills at 0.1 units per second and is clamped to fuelTime. For
            // example, with fuelTime 5, an empty tank takes 50 s to refill.
            lineCarControl.Fuel += Time.deltaTime * 0.1f;
            if (lineCarControl.Fuel > fuelTime)
            {
                lineCarControl.Fuel = fuelTime;
            }
            GameViewPresenter.Instance.UpdateFull(lineCarControl.Fuel / fuelTime);
        }

        // Distance is the car's z measured from the GamePlay object's z.
        distance = lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z;
        // The speed, gear, distance and score text refresh about every 0.1 s. Resetting to 0 drops
        // the overshoot instead of carrying it over.
        infoTimer += Time.deltaTime;
        if (infoTimer > 0.1f)
        {
            infoTimer = 0;
            GameInfoViewPresenter.Instance.UpdateInfo(lineCarControl.CurrentSpeed, lineCarControl.m_GearNum, distance);
            GameInfoViewPresenter.Instance.txtScore.text = ((int)score).ToString();
        }

        UpdateTime();

        // The spawner is placed 100 units ahead of the car on z before it spawns traffic.
        spawnParentTemp.z = lineCarControl.transform.position.z + 100;
        spawnParent.transform.position = spawnParentTemp;
        spawnParent.SpawnCar();

        // Prop maps spawn pickups here and are completed in CheckPass. Distance maps are completed
        // here, once the target distance is reached. Miss maps are completed in ShowPass.
        if (isProp)
        {
            spawnParent.SpawnProp();
        }
        else if (isDis)
        {
            GameInfoViewPresenter.Instance.UpdateImgDis(distance, targetDistance);

            if (distance >= targetDistance && !over)
            {
                GameComplete();
            }
            return;
        }
    }

    #endregion

    #region 游戏准备，游戏重置

    /// <summary>
    /// 重置游戏
    /// </summary>
    public void ReStartGame()
    {
        // GamePause(true) switches input, GamePlay and the AI cars on and shows the HUD panels. It
        // is called before the scene reload. The counters below are reset on this instance
        // straight away. Complete is not cleared here; LoadMaps clears it.
        GamePause(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        PauseViewPresenter.Instance.SetDefController();
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        passTime = MapManager.Instance.currentMap.passTime;
        beforeTen = true;
        timer = 1;
        score = 0;
        coins = 0;
        distance = 0;
        yellow = 0;
        green = 0;
        blue = 0;
        miss = 0;
        highSpeedAll = 0;
        highSpeedOnce = 0;
        missCoins = 0;
        distanceCoins = 0;
        highSpeedAllCoins = 0;
        awardCoins = 0;
        over = false;
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    /// <param name="isPause"></param>
    public void GamePause(bool isPause)
    {
        InputSystem.Instance.enabled = isPause;
        GamePlay.Instance.enabled = isPause;

        for (int i = 0; i < PoolW.Instance.caraiActive.Count; i++)
        {
            PoolW.Instance.caraiActive[i].State = isPause;
        }
        for (int i = 0; i < PoolW.Instance.caraiNoActive.Count; i++)
        {
            PoolW.Instance.caraiNoActive[i].State = isPause;
        }
        if (isPause)
        {
            GameViewPresenter.Instance.ShowPanel();
            GameInfoViewPresenter.Instance.ShowPanel();
        }
        else
        {
            GameViewPresenter.Instance.HidePanel();
            GameInfoViewPresenter.Instance.HidePanel();
        }
    }

    #endregion

    #region 玩家数据更新

    /// <summary>
    /// Fraction of the current clock second still left. Starts at 1.
    /// </summary>
    private float timer = 1;

    /// <summary>
    /// x is the passed car's x position. Comparing it with the player's x picks which side the pass
    /// notice shows on. miss is counted in every mode, but the HUD, the clock bonus and
    /// Miss-mission completion only happen in CAREER and TIME.
    /// </summary>
    public void ShowPass(float x)
    {
        miss++;
        if (MapManager.Instance.currentMap.gameMode == GameMode.CAREER || MapManager.Instance.currentMap.gameMode == GameMode.TIME)
        {
            // In CAREER and TIME each near-miss delays the next countdown tick by 0.15 s.
            timer += 0.15f;
            if (x > lineCarControl.transform.position.x)
            {
                GameInfoViewPresenter.Instance.ShowPass(true);
            }
            else
            {
                GameInfoViewPresenter.Instance.ShowPass(false);
            }
            // Shows how many misses remain. The value can go below zero once the target is passed.
            GameInfoViewPresenter.Instance.UpdateMiss(targetMiss - miss);
            if (miss >= targetMiss && isMiss && !over)
            {
                GameComplete();
            }
        }
    }

    /// <summary>
    /// Seconds left on the clock. It counts upward while addTime is set.
    /// </summary>
    public int passTime;
    public bool beforeTen = true;

    /// <summary>
    /// 更新计时器
    /// </summary>
    public void UpdateTime()
    {
        // passTime counts down one per second in CAREER and TIME. ENDLESS has no clock.
        if (MapManager.Instance.currentMap.gameMode == GameMode.ENDLESS)
        {
            return;
        }

        if (!addTime)
        {
            // When timer reaches zero, one second is taken off and timer++ keeps the remainder.
            // For example, timer 0.02 with a 0.05 s frame gives -0.03, then passTime drops by one
            // and timer becomes 0.97.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                passTime--;
                timer++;
                GameInfoViewPresenter.Instance.UpdateTime(passTime);
                // beforeTen makes the ten-second warning fire once per run, and only CAREER
                // plays it.
                if (passTime <= 10 && beforeTen)
                {
                    beforeTen = false;
                    if (MapManager.Instance.currentMap.gameMode == GameMode.CAREER)
                    {
                        GamePlay.Instance.countDown.Play();
                        // The warning image is shown only if the cs component is not already
                        // enabled.
                        if (!GameInfoViewPresenter.Instance.cs.enabled)
                        {
                            GameInfoViewPresenter.Instance.BeforeTen(true);
                        }
                    }
                }
                // At zero: the countdown sound stops, cs is disabled and CarTimeOver runs. over is
                // then set, so this branch fires only once.
                if (passTime <= 0 && !over)
                {
                    GamePlay.Instance.countDown.Stop();

                    GameInfoViewPresenter.Instance.cs.enabled = false;
                    CarTimeOver();
                    over = true;
                }
            }
        }
        else
        {
            // While adding time, the clock runs upward at five times speed: each real second adds
            // about five to passTime.
            timer += Time.deltaTime * 5;
            if (timer >= 1)
            {
                passTime++;
                timer--;
                GameInfoViewPresenter.Instance.UpdateTime(passTime);
            }
        }
    }

    public bool addTime; //增加时间
    public bool useFull; //是否加速
    public bool over; //游戏结束

    /// <summary>
    /// CarFull(true) starts a boost only if fuel remains: +20 max speed, flame and boost sound.
    /// With an empty tank it leaves the car's useFull false and changes nothing else.
    /// CarFull(false) stops the effects and removes the 20 only while fuel is above zero.
    /// </summary>
    public void CarFull(bool b)
    {
        lineCarControl.useFull = b;
        if (b)
        {
            if (lineCarControl.Fuel > 0)
            {
                lineCarControl.fullAudioSource.Play();
                lineCarControl.MaxSpeed += 20;
                lineCarControl.flame.SetActive(true);
            }
            else
            {
                lineCarControl.useFull = false;
                return;
            }

            return;
        }
         
        lineCarControl.fullAudioSource.Stop();
        lineCarControl.flame.SetActive(false);
        if (lineCarControl.Fuel > 0)
        {
            lineCarControl.MaxSpeed -= 20;
        }
    }

    #region 碰撞相关

    /// <summary>
    /// Resumes after a crash: reactivates the GamePlay object, clears over, recentres the car body,
    /// restores physics and restarts the engine sound.
    /// </summary>
    public void ContinueGame()
    {
        GamePlay.Instance.gameObject.SetActive(true);
        over = false;
        lineCarControl.Body.transform.localPosition = Vector3.zero;
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        lineCarControl.lineCarAudio.source.Play();
    }

    #endregion

    #endregion

    #region Game相机方向

    public List<Transform> cameraParent;
    [HideInInspector]
    public int currentCameraParentIndex;

    /// <summary>
    /// Runs every late update. The first frame after tran changes only reparents the camera
    /// container and returns. Later frames ease its local position toward zero and its rotation
    /// toward tran, each by a 10×deltaTime fraction, until it is within 0.001.
    /// </summary>
    private void ChangeCameraPosition()
    {
        if (lineCarControl.isMoto)
        {
            return;
        }
        if (lineCarControl.cameraContnier.parent != tran)
        {
            lineCarControl.cameraContnier.parent = tran;
            return;
        }
        else
        {
            if (Vector3.Distance(lineCarControl.cameraContnier.localPosition, Vector3.zero) > 0.001f)
            {
                lineCarControl.cameraContnier.localPosition = Vector3.Lerp(lineCarControl.cameraContnier.transform.localPosition, Vector3.zero, Time.deltaTime * 10);
                lineCarControl.cameraContnier.rotation = Quaternion.Lerp(lineCarControl.cameraContnier.rotation, tran.rotation, Time.deltaTime * 10);
            }
        }
    }

    /// <summary>
    /// The camera anchor currently in use, taken from cameraParent.
    /// </summary>
    public Transform tran;

    /// <summary>
    /// Cycles the anchor index 0→1→2→3→0 and updates the body tilt. GamePlay is disabled while the
    /// switch happens.
    /// </summary>
    public void SetCameraParent()
    {
        GamePlay.Instance.enabled = false;

        currentCameraParentIndex++;
        if (currentCameraParentIndex == cameraParent.Count)
        {
            currentCameraParentIndex = 0;
        }
        tran = cameraParent[currentCameraParentIndex];
        SetCarBodyRotate(currentCameraParentIndex);

        GamePlay.Instance.enabled = true;
    }

    /// <summary>
    /// Sets the anchor and the tilt by index but leaves currentCameraParentIndex unchanged.
    /// </summary>
    public void SetCameraParent(int index)
    {
        tran = cameraParent[index];
        SetCarBodyRotate(index);
    }

    #endregion

    #region 相机跟随

    private Vector3 follow3;

    /// <summary>
    /// Spawner position: x and y are set once in InitPlayer, z is set each frame.
    /// </summary>
    private Vector3 spawnParentTemp;

	public void GameLateUpdate()
	{
        // Keeps CameraFollow3 a fixed distance behind the car on z. For example, car z 500 and
        // follow.z 8 give 492.
        follow3.z = lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
        GamePlay.Instance.CameraFollow3.position = follow3;
        ChangeCameraPosition();
	}
    #endregion

    #region 设置车前进的方向旋转角度
    /// <summary>
    /// 设置赛车的旋转方向
    /// </summary>
    /// <param name="index">司机的位置</param>
    private void SetCarBodyRotate(int index)
    {
        // Each camera index gets its own body tilt. Motorbikes get different values, mostly a
        // stronger negative Z. Any other index leaves the tilt unchanged.
        switch (index)
        {
                case 0:
                    if (lineCarControl.isMoto)
                    {
                        lineCarControl.bodyRotationY = 3;
                        lineCarControl.bodyRotationX = -2;
                        lineCarControl.bodyRotationZ = -15;
                    }
                    else
                    {
                        lineCarControl.bodyRotationY = 3;
                        lineCarControl.bodyRotationX = 0;
                        lineCarControl.bodyRotationZ = 1.5f;
                    }
                break;
            case 1:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 4;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = -5;
                }
                else
                {
                    lineCarControl.bodyRotationY = 4;
                    lineCarControl.bodyRotationX = 2;
                    lineCarControl.bodyRotationZ = 4;
                }
                break;
            case 2:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 5;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = -15;
                }
                else
                {
                    lineCarControl.bodyRotationY = 5;
                    lineCarControl.bodyRotationX = 2;
                    lineCarControl.bodyRotationZ = 4;
                }
                break;
            case 3:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 4;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = -15;
                }
                else
                {
                    lineCarControl.bodyRotationY = 4;
                    lineCarControl.bodyRotationX = 2;
                    lineCarControl.bodyRotationZ = 4;
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region 计算分数

    int scoreRate;

    /// <summary>
    /// Points per second by speed band: below 60 gives 0, 60–100 gives 10, 100–150 gives 20,
    /// 150–200 gives 30, and 200 or more gives 50. High-speed time only runs from 100 up. For
    /// example, 2 s at 120 adds 40 points and 2 s of high-speed time.
    /// </summary>
    public void CluScoreAndHighSpeed()
    {
        if (lineCarControl.CurrentSpeed < 60)
        {
            HideHighSpeedOnce();
            scoreRate = 0;
        }
        else if (lineCarControl.CurrentSpeed >= 60 && lineCarControl.CurrentSpeed < 100)
        {
            HideHighSpeedOnce();
            scoreRate = 10;
        }
        else if (lineCarControl.CurrentSpeed >= 100 && lineCarControl.CurrentSpeed < 150)
        {
            ShowHighSpeedOnce();
            scoreRate = 20;
        }
        else if (lineCarControl.CurrentSpeed >= 150 && lineCarControl.CurrentSpeed < 200)
        {
            ShowHighSpeedOnce();
            scoreRate = 30;
        }
        else if (lineCarControl.CurrentSpeed >= 200)
        {
            ShowHighSpeedOnce();
            scoreRate = 50;
        }

        score += Time.deltaTime * scoreRate;
    }

    /// <summary>
    /// The current streak resets only while the high-speed badge is visible. Later slow frames do
    /// nothing.
    /// </summary>
    public void HideHighSpeedOnce()
    {
        if (GameInfoViewPresenter.Instance.imgHighSpeed.gameObject.activeSelf)
        {
            highSpeedOnce = 0;
            GameInfoViewPresenter.Instance.imgHighSpeed.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// deltaTime is added both to the run total and to the current streak. The streak is shown
    /// rounded to one decimal.
    /// </summary>
    public void ShowHighSpeedOnce()
    {
        highSpeedAll += Time.deltaTime;
        highSpeedOnce += Time.deltaTime;
        GameInfoViewPresenter.Instance.txtHighSpeed.text = System.Math.Round(highSpeedOnce, 1).ToString();
        if (!GameInfoViewPresenter.Instance.imgHighSpeed.gameObject.activeSelf)
        {
            GameInfoViewPresenter.Instance.imgHighSpeed.gameObject.SetActive(true);
        }
    }

    #endregion

    #region 游戏结束通知
    public bool isShowSign;
    /// <summary>
    /// Collected counts, compared with the target fields below in CheckPass.
    /// </summary>
    public int yellow;
    public int green;
    public int blue;
    public int miss;

    public int targetYellow;
    public int targetGreen;
    public int targetBlue;
    public int targetMiss;
    public float targetDistance;

    public bool isProp;
    public bool isDis;
    public bool isMiss;

    /// <summary>
    /// Level and experience taken in InitPlayer, before the run.
    /// </summary>
    private int lastLevel;
    private float lastExp;
    private float lastNeedExp;

    /// <summary>
    /// Completes a prop mission once all three counts meet their targets. A target of 0 is already
    /// met.
    /// </summary>
    public void CheckPass()
    {
        if (yellow >= targetYellow && green >= targetGreen && blue >= targetBlue && isProp && !over)
        {
            GameComplete();
        }
    }

    /// <summary>
    /// Set once by GameComplete. While true, CarCollisionOver and CarTimeOver do nothing. Only
    /// LoadMaps clears it.
    /// </summary>
    bool Complete;

    /// <summary>
    /// Winning ending. Sounds are muted, the HUD is hidden, coins including the map award are paid,
    /// first-clear experience is added and levels are applied. The result args are then filled
    /// while currentMap is still the finished map; the CAREER block at the end moves currentMap to
    /// the next map only after that.
    /// </summary>
    public void GameComplete()
    {
        if (Complete)
        {
            return;
        }
        Complete = true;

        GamePlay.Instance.countDown.enabled = false;

        lineCarControl.lineCarAudio.source.enabled = false;
        lineCarControl.fullAudioSource.enabled = false;
        lineCarControl.leftSkid.skidmarks.audio.enabled = false;

        GameViewPresenter.Instance.HidePanel();
        GameInfoViewPresenter.Instance.HidePanel();

        CluCoins(true);
        PlayerManager.Instance.AddCoins(coins);

        // A map's experience is granted only the first time it is completed.
        if (!MapManager.Instance.currentMap.Complete)
        {
            MapManager.Instance.currentMap.Complete = true;
            PlayerManager.Instance.player.CurrentExp+= MapManager.Instance.currentMap.exp;
        }

        UpPlayerLevel();


        OverArgs args = new OverArgs();
        args.showRatePanel = true;

        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;

        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;


        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;

        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;

        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;


        OverViewPresenter.Instance.UpdateOverInfo(args);
        OverViewPresenter.Instance.txtOver.text = "COMPLETE";
        OverViewPresenter.Instance.UIGameObject.SetActive(true);

        GameContext.gameContext.StartCoroutine(ShowWin());

        // Only CAREER unlocks the next map and makes it current. The last map in the list has no
        // successor.
        if (MapManager.Instance.currentMap.gameMode == GameMode.CAREER)
        {
            // The map Id is used as an index into mapList. If a next entry exists, it is unlocked
            // and becomes current.
            if (MapManager.Instance.currentMap.Id < MapManager.Instance.mapList.Count - 1)
            {
                MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1].Locked = false;
                MapManager.Instance.currentMap = MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1];
            }
        }
    }

    /// <summary>
    /// After one second, AppManager.GameOver is given Win, which shows the result view with (true,
    /// false).
    /// </summary>
    IEnumerator ShowWin()
    {
        yield return new WaitForSeconds(1);
        AppManager.GameOver(Win);
    }

    void Win()
    {
        OverViewPresenter.Instance.Show(true, false);
    }

    /// <summary>
    /// Crash ending. obj is the car that was hit; if it is non-null it goes back to the pool.
    /// Nothing happens once the run has been won.
    /// </summary>
    public void CarCollisionOver(GameObject obj)
    {
        if (Complete)
        {
            return;
        }

        over = true;

        // The colour-correction effect starts only for camera indices 0 and 1.
        if (currentCameraParentIndex < 2)
        {
            lineCarControl.simpleColorCorrection.StartUsing();
        }
        lineCarControl.lineCarAudio.source.enabled = false;
        CluCoins(false);
        PlayerManager.Instance.AddCoins(coins);

        if (MapManager.Instance.currentMap.gameMode == GameMode.ENDLESS)
        {
            // 10 experience per full 1000 distance. For example, 2750 gives 2 × 10 = 20; anything
            // under 1000 gives none.
            int exp = (int)(distance * 0.001f) * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp+=exp;

                UpPlayerLevel();
            }


            // Best scores are kept separately per game way. Other ways are not stored.
            if (MapManager.Instance.currentMap.gameWay == GameWay.One)
            {
                if (score > PlayerManager.Instance.player.EndLessOneScore)
                {
                    PlayerManager.Instance.player.EndLessOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.EndLessTwoScore)
                {
                    PlayerManager.Instance.player.EndLessTwoScore = score;
                }
            }
        }
        else if (MapManager.Instance.currentMap.gameMode == GameMode.TIME)
        {
            int exp = (int)(distance * 0.001f) * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp+=exp;

                UpPlayerLevel();
            }


            if (MapManager.Instance.currentMap.gameWay == GameWay.One)
            {
                if (score > PlayerManager.Instance.player.TimeOneScore)
                {
                    PlayerManager.Instance.player.TimeOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.TimeTwoScore)
                {
                    PlayerManager.Instance.player.TimeTwoScore = score;
                }
            }
        }

        OverArgs args = new OverArgs();
        args.showRatePanel = false;

        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;

        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;

        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;

        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;

        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;

        OverViewPresenter.Instance.UpdateOverInfo(args);

        if (obj)
            PoolW.Instance.HideAICar(obj);

        GamePlay.Instance.countDown.enabled = false;

        lineCarControl.lineCarAudio.source.enabled = false;
        SoundManager.Instance.StopLoopAudio();
		SoundManager.Instance.StopBGM();


        OverViewPresenter.Instance.txtOver.text = "FAILED";


        OverViewPresenter.Instance.UIGameObject.SetActive(true);
        GameContext.gameContext.StartCoroutine(ShowOver());
    }

    /// <summary>
    /// After one second, plays the failure sound and hands the result panel's ShowPanel to
    /// AppManager.GameOver.
    /// </summary>
    IEnumerator ShowOver()
    {
        yield return new WaitForSeconds(1);
		SoundManager.Instance.PlayAudio ("Failed");
        AppManager.GameOver(OverViewPresenter.Instance.ShowPanel);
    }

    /// <summary>
    /// Called from UpdateTime when the clock hits zero. Only TIME maps earn experience and best
    /// scores here. A CAREER time-out pays only the coins earned, without the map award.
    /// </summary>
    void CarTimeOver()
    {
        if (Complete)
        {
            return;
        }

        lineCarControl.lineCarAudio.source.enabled = false;
        CluCoins(false);
        PlayerManager.Instance.AddCoins(coins);

        if (MapManager.Instance.currentMap.gameMode == GameMode.TIME)
        {
            int exp = (int)(distance * 0.001f) * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp+= exp;
                UpPlayerLevel();
            }

            if (MapManager.Instance.currentMap.gameWay == GameWay.One)
            {
                if (score > PlayerManager.Instance.player.TimeOneScore)
                {
                    PlayerManager.Instance.player.TimeOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.TimeTwoScore)
                {
                    PlayerManager.Instance.player.TimeTwoScore = score;
                }
            }
        }


        OverArgs args = new OverArgs();
        args.showRatePanel = false;

        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;

        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;

        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;

        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;

        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;


        OverViewPresenter.Instance.UpdateOverInfo(args);


        OverViewPresenter.Instance.txtOver.text = "FAILED";



        OverViewPresenter.Instance.UIGameObject.SetActive(true);
        GameContext.gameContext.StartCoroutine(ShowTimeOver());
    }

    /// <summary>
    /// After one second, shows the result view directly with (false, true).
    /// </summary>
    IEnumerator ShowTimeOver()
    {
        yield return new WaitForSeconds(1);
        OverViewPresenter.Instance.Show(false, true);
    }

    /// <summary>
    /// Coins: 20 per miss, 1 per 10 distance (truncated), 10 per whole second of high speed, plus
    /// the map award on a win. For example, 3 misses, distance 1234.5, 7.8 s and award 100 give 60
    /// + 123 + 70 + 100 = 353.
    /// </summary>
    void CluCoins(bool isWin)
    {
        missCoins = miss * 20;
        distanceCoins = (int)(distance * 0.1f);
        highSpeedAllCoins = (int)highSpeedAll * 10;

        if (isWin)
        {
            awardCoins = MapManager.Instance.currentMap.award;
        }
        else
        {
            awardCoins = 0;
        }

        coins = missCoins + distanceCoins + highSpeedAllCoins + awardCoins;
    }

    #endregion


    /// <summary>
    /// Recursively takes needExp from the current experience and raises the level while the
    /// experience still covers needExp. It returns false on every path.
    /// </summary>
    public bool UpPlayerLevel()
    {
        if (PlayerManager.Instance.player.CurrentExp >= PlayerManager.Instance.player.needExp)
        {
            PlayerManager.Instance.player.CurrentExp-= PlayerManager.Instance.player.needExp;
            PlayerManager.Instance.player.CurLevel++;

            return UpPlayerLevel();
        }

        return false;
    }

    public int tgcount = 0;
    private float infoTimer = 0;
    float fuelTime;

    /// <summary>
    /// Coin breakdown filled by CluCoins and copied into OverArgs.
    /// </summary>
    public int missCoins;
    public int distanceCoins;
    public int highSpeedAllCoins;
    public int awardCoins;
}


    /// <summary>
    ///地图管理
    ///数据层
    /// </summary>
    public class MapManager
{
    public static MapManager Instance;
    /// <summary>
    /// A separate map (game way No, 100 s, 15 AI) that is not part of mapList.
    /// </summary>
    public Map Temp;
    public Map currentMap;

    public List<Map> mapList = new List<Map>();

    /// <summary>
    /// Builds 61 maps and unlocks only the first, then picks the current map.
    /// </summary>
    public MapManager()
    {
        Instance = this;

        for (int i = 0; i < 61; i++)
        {
            Map map = new Map(i);

            mapList.Add(map);
        }
        Temp = new Map();
        Temp.gameWay = GameWay.No;
        Temp.passTime = 100;
        Temp.aiNum = 15;

        mapList[0].Locked = false;

        InitIndex();
    }
    /// <summary>
    /// 当前地图记录
    /// </summary>
    public void InitIndex()
    {
        for (int i = 0; i < mapList.Count; i++)
        {
            if (!mapList[i].Locked)
            {
                currentMap = mapList[i];
            }
        }
    }
}
