/*
 * Runs the end-of-race results screen. A caller first feeds the race figures through
 * UpdateOverInfo, which fills the text fields and keeps the coin and experience values. The caller
 * then picks the win, crash or time-over layout through Show or ShowPanel. Those paths end in
 * UIAni, which slides the rows in, counts up the coins, grows the level bar through LevelChange
 * and only then re-enables the buttons. Start caches the resting positions and title size the
 * animation returns to, so they must be captured before any result animation runs.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class OverViewPresenter : PanelBase<OverViewPresenter>
{
    public Button btnNext; //next
    public Button btnMenu; //menu
    public Button btnRestart; //再来
    public Button btnRate; //red button 
    public Button btnShare;
    public Button btnCancel; //mini“close
    public Button btnFree; //free but read a movie
    public Button btnClose; //Mini close button for bottom window
    public Button btnRate2; //rate this game
    public Button btnGetFreeCoins;

    //crashed figures
    public Image imgCrashed;
    public Image imgBroken;
    public Image imgOver;
    //text image  and add any score
    public Image imgDis;
    public Image imgMiss;
    public Image imgHighSpeed;
    public Image imgTotalCoins;
    public Image imgAward;
    public Image imgLevel;
    public Image imgRate;

    public Image imgScore; //结果贴图

    //three cents wise introduction text
    public Text txtMiss;
    public Text txtScore;
    public Text txtDistance;
    public Text txtHighSpeed;
    public Text txtCoins;
    public Text txtTitle;

    //wise scores
    public Text txtdisc;
    public Text txtmissc;
    public Text txtCurrentLevel;
    public Text txthightspeedc;
    public Text txtAwardc;
    public Text txtLevel;
    public Text txtOver;

    //perations
    private Vector3 imgDisPos;
    private Vector3 imgMissPos;
    private Vector3 imgHighSpeedPos;
    private Vector3 imgTotalCoinsPos;
    private Vector3 imgAwardPos;
    private int txtTitleSize;
    private int coinsTemp;

    private int lastLevel;
    private float lastExp;
    private float lastNeedExp;

    private int currentLevel;
    private float currentExp;
    private float currentNeedExp;
    public GameObject load;

    public Sprite win;
    public Sprite fail;

    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnCancel, btnCancelClick);
        RegisterBtn(btnGetFreeCoins, OnBtnFreeClick);
        RegisterBtn(btnFree, OnBtnFreeClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        // Menu loads build index 0 directly, while Restart reloads the active scene by name.
        RegisterBtn(btnMenu, () => { SceneManager.LoadScene(0); });
        RegisterBtn(btnRestart, OnBtnRestartClick);
        RegisterBtn(btnShare, AppManager.ShareOther);
        RegisterBtn(btnRate, AppManager.RateGame);
        // The bottom rate button also records GameRated, which stops UpdateOverInfo from offering
        // the rate window again; the red rate button does not.
        RegisterBtn(btnRate2, OnBtnRateGameClick);
        RegisterBtn(btnClose, () => { imgRate.gameObject.SetActive(false); });

    }
    private IEnumerator Start()
    {
        // Yields one frame, so the resting positions and font size are read after the first frame
        // rather than during startup.
        yield return null;
        imgDisPos = imgDis.transform.position;
        imgMissPos = imgMiss.transform.position;
        imgHighSpeedPos = imgHighSpeed.transform.position;
        imgTotalCoinsPos = imgTotalCoins.transform.position;
        imgAwardPos = imgAward.transform.position;
        txtTitleSize = txtTitle.fontSize;
    }

    private void OnBtnRateGameClick()
    {
        PlayerManager.Instance.GameRated = true;
        AppManager.RateGame();
    }

    private void btnCancelClick()
    {
        // Moves from the crash picture to the regular results and starts the fail animation;
        // ShowFail leaves the crash view waiting for this button.
        imgCrashed.gameObject.SetActive(false);
        imgOver.gameObject.SetActive(true);
        CluAni(false);
        SoundManager.Instance.PlayAudio("Failed");
    }
    private void OnBtnFreeClick()
    {
        GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
        AppManager.GetFreeCoins();
    }
    private void OnBtnNextClick()
    {
        load.gameObject.SetActive(true);
        // Ids run from 0 to mapList.Count-1. With 5 maps, Ids 0 to 3 load the scene named "Play" +
        // sceneId + weather of currentMap, and Id 4, the last, returns to scene 0.
        if (MapManager.Instance.currentMap.Id < MapManager.Instance.mapList.Count-1)
        {
            SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.sceneId + MapManager.Instance.currentMap.weather);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
    private void OnBtnRestartClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void CluAni(bool win)
    {
        StartCoroutine(UIAni(win));
    }

    public void UpdateOverInfo(OverArgs oa)
    {
        // Distance and top speed are rounded to one decimal, so 123.46 shows as 123.5. The score
        // is cut to an integer by the cast, so 99.9 shows as 99.
        txtDistance.text = System.Math.Round(oa.dis, 1).ToString();
        txtdisc.text = oa.disCoins.ToString();

        txtHighSpeed.text = System.Math.Round(oa.highSpeed, 1).ToString();
        txthightspeedc.text = oa.highSpeedCoins.ToString();

        txtScore.text = ((int)(oa.score)).ToString();
        txtAwardc.text = oa.awardCoins.ToString();

        txtMiss.text = oa.miss.ToString();
        txtmissc.text = oa.missCoins.ToString();

        txtCurrentLevel.text = oa.currentMapID.ToString();
        txtLevel.text = oa.currentLevel.ToString();

        // These values are not shown here. UIAni uses them: it counts txtCoins up to coinsTemp and
        // turns the level and experience pairs into the bar's start and end fill.
        coinsTemp = oa.coins;
        lastLevel = oa.lastLevel;
        lastExp = oa.lastExp;
        lastNeedExp = oa.lastNeedExp;

        currentLevel = oa.currentLevel;
        currentExp = oa.currentExp;
        currentNeedExp = oa.currentNeedExp;

        // Random.Range with int bounds excludes the upper one, giving 0 to 9, so the rate window
        // appears on 6 to 9. That is a 40% chance, and only for an unrated game when the race asks
        // for it.
        if (!PlayerManager.Instance.GameRated && oa.showRatePanel && Random.Range(0, 10) > 5)
        {
            imgRate.gameObject.SetActive(true);
        }
    }

    public void ShowPanel()
    {
        // Shows the failed layout at once, with the broken image and no Next button, and runs the
        // fail animation without the one-second delay that Show uses.
        imgBroken.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(false);
        imgOver.gameObject.SetActive(true);
        CluAni(false);
        txtOver.gameObject.SetActive(false);
        txtTitle.text = "FAILED";
        // GamePause gets false here, as it does when PauseViewPresenter opens, and true when that
        // panel resumes play.
        GameMgr.Instance.GamePause(false);
    }

    /// <summary>
    /// txtOver is shown here and hidden again by ShowFinish or ShowFail.
    /// </summary>
    public void Show(bool isWin, bool isTimeOver)
    {
        UIGameObject.SetActive(true);
        txtOver.gameObject.SetActive(true);
        if (isWin)
        {
            txtOver.text = "FINISH";
            // The layout waits inside the coroutine, so the FINISH or FAIL banner stays alone on
            // screen for one second first.
            StartCoroutine(ShowFinish());
        }
        else
        {
            txtOver.text = "FAIL";
            StartCoroutine(ShowFail(isTimeOver));
        }
        SoundManager.Instance.StopBGM();
    }

    private IEnumerator ShowFinish()
    {
        yield return new WaitForSeconds(1);
        imgCrashed.gameObject.SetActive(false);
        imgOver.gameObject.SetActive(true);
        imgBroken.gameObject.SetActive(false);
        imgScore.sprite = win;
        txtTitle.text = "COMPLETE";
        txtTitle.color = Color.green;
        // btnNext is switched on here, but UIAni hides it again at once and shows it only after
        // the animation ends.
        btnNext.gameObject.SetActive(true);
        CluAni(true);
        SoundManager.Instance.PlayAudio("Success");
        txtOver.gameObject.SetActive(false);
    }

    /// <summary>
    /// On time-over, the results and animation follow a second later. On a crash, imgCrashed is
    /// shown with no animation until btnCancelClick hides it and runs CluAni(false).
    /// </summary>
    private IEnumerator ShowFail(bool isTimeOver)
    {
        // The red FAILED title is set before the delay, so it is ready whichever branch follows.
        txtTitle.text = "FAILED";
        txtTitle.color = Color.red;
        yield return new WaitForSeconds(1);
        SoundManager.Instance.PlayAudio("Failed");
        if (isTimeOver)
        {
            imgOver.gameObject.SetActive(true);
            imgCrashed.gameObject.SetActive(false);
            CluAni(false);
        }
        else
        {
            imgCrashed.gameObject.SetActive(true);
            imgOver.gameObject.SetActive(false);
        }
        imgScore.sprite = fail;
        btnNext.gameObject.SetActive(false);
        txtOver.gameObject.SetActive(false);
    }

    private IEnumerator UIAni(bool win)
    {
        btnNext.gameObject.SetActive(false);
        btnMenu.interactable = false;
        btnRestart.interactable = false;
        btnRate.interactable = false;
        btnShare.interactable = false;

        // Each row starts one screen width off to the side, alternating right and left, and later
        // slides back to its cached position.
        imgDis.rectTransform.position = new Vector3(imgDisPos.x + Screen.width, imgDisPos.y, imgDisPos.z);
        imgMiss.rectTransform.position = new Vector3(imgMissPos.x - Screen.width, imgMissPos.y, imgMissPos.z);
        imgHighSpeed.rectTransform.position = new Vector3(imgHighSpeedPos.x + Screen.width, imgHighSpeedPos.y, imgHighSpeedPos.z);
        imgAward.rectTransform.position = new Vector3(imgAwardPos.x - Screen.width, imgAwardPos.y, imgAwardPos.z);
        imgTotalCoins.rectTransform.position = new Vector3(imgTotalCoinsPos.x + Screen.width, imgTotalCoinsPos.y, imgTotalCoinsPos.z);

        // Bar fill is experience over experience needed: 30 of 100 gives startF 0.3, and 20 of 200
        // gives endF 0.1. Both need values must be nonzero for these fills to be finite.
        int upnum = currentLevel - lastLevel;
        float startF = lastExp / lastNeedExp;
        float endF = currentExp / currentNeedExp;
        StartCoroutine(LevelChange(imgLevel.gameObject, upnum, startF, endF));

        UIAnimation.Instance.TransFontSize(txtTitle, 100, txtTitleSize, 0.5f, 0);

        // Rows start 0.2 s apart and each slides for 0.3 s. After five rows the coins count from 0
        // to coinsTemp, and with the final 0.5 s wait the buttons return about 1.7 s after the
        // start.
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(imgDis.rectTransform, imgDis.rectTransform.position, imgDisPos, 0.3f, 0);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(imgMiss.rectTransform, imgMiss.rectTransform.position, imgMissPos, 0.3f, 0);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(imgHighSpeed.rectTransform, imgHighSpeed.rectTransform.position, imgHighSpeedPos, 0.3f, 0);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(imgAward.rectTransform, imgAward.rectTransform.position, imgAwardPos, 0.3f, 0);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(imgTotalCoins.rectTransform, imgTotalCoins.rectTransform.position, imgTotalCoinsPos, 0.3f, 0);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransFontNum(txtCoins, 0, coinsTemp, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        btnMenu.interactable = true;
        btnRestart.interactable = true;
        btnRate.interactable = true;
        btnShare.interactable = true;
        btnNext.gameObject.SetActive(win);
    }
    //levelup image();
    private IEnumerator LevelChange(GameObject levelImg, int num, float startF, float endF)
    {
        // Animates the bar's x scale in 0.5 s phases, one per gained level plus a final one. The
        // first phase fills from startF to 1, middle phases from 0 to 1, and the last from 0 to
        // endF. With num 2, startF 0.3 and endF 0.1 it runs 0.3→1, 0→1, 0→0.1. With num 0 it goes
        // from startF to endF, and with a negative num the loop never runs.
        float t = 0.5f;
        float timer = 0;
        Vector3 tempFrom = new Vector3(startF, 1, 1);
        Vector3 tempTo = new Vector3(endF, 1, 1);
        int n = num;
        while (num > -1)
        {
            if (num == 0)
            {
                // Yielding an ordinary value waits one frame. Vector3.Lerp clamps its fraction, so
                // once timer reaches t the scale equals the target, and Unity's tolerant Vector3
                // equality ends the phase.
                yield return 1f;
                timer += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(tempFrom, tempTo, timer / t);
                if (levelImg.transform.localScale == tempTo)
                {
                    timer = 0;
                    num--;
                }
            }
            else if (n == num)
            {
                yield return 1f;
                timer += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(tempFrom, Vector3.one, timer / t);
                if (levelImg.transform.localScale == Vector3.one)
                {
                    timer = 0;
                    num--;
                    tempFrom = new Vector3(0, 1, 1);
                }
            }
            else
            {
                yield return 1f;
                timer += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(new Vector3(0, 1, 1), Vector3.one, timer / t);
                if (levelImg.transform.localScale == Vector3.one)
                {
                    timer = 0;
                    num--;
                }
            }
        }
    }
}
