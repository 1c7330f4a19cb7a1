/*
 * Drives the main menu panel. It wires its buttons to the sound, car-selection and quit handlers,
 * and fits the parent canvas to the screen shape. On Start it either jumps straight to the car
 * panel or shows itself. Exit and More both go through AppManager.ExitGame, and each passes a
 * different ShareViewPresenter method as the callback that shows the dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MenuViewPresenter : PanelBase<MenuViewPresenter>
{
    public Button btnMore; //更多游戏
    public Button btnPlay; //开始游戏
    public Button btnExit; //退出游戏

    public MenuViewPresenter()
    {

    }

    protected override void Awake()
    {
        //base.Awake（）在awake函数前面，影响单例模式的执行顺序
        base.Awake();
        RegisterBtn(btnExit, OnBtnExitClick); //退出游戏按钮
        RegisterBtn(btnMore, OnBtnMoreClick); //更多游戏按钮

        //以下与分辨率有关
        float designWidth = 854; //设计分辨率宽高
        float designHeight = 480;

        float curWidth = 0; //当前分辨率宽高
        float curHeight = 0;

        float matchValue = 0; //中间值
        curWidth = Screen.width;
        curHeight = Screen.height;

        // The design aspect is 854/480 ≈ 1.779. A 1024×768 screen (1.333) is narrower, and so is
        // even 1920×1080 (1.7778), so matchValue becomes nonzero and the scaler matches width (0).
        // A 2340×1080 screen (≈2.167) leaves matchValue at 0 and matches height (1). Only whether
        // matchValue is zero matters.
        float designAspect = designWidth / designHeight;
        float curAspect = curWidth / curHeight;

        if (curAspect < designAspect) //当前分辨率小于设计分辨率，则以宽度为准，保证水平方向的图片完整
        {
            matchValue = designAspect / curAspect;
        }

        // The panel's parent must carry the CanvasScaler.
        CanvasScaler cs = transform.parent.GetComponent<CanvasScaler>();

        if (matchValue == 0) //当前分辨率不小于设计分辨率，以高度为准
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
    }

    void Start()
    {
        RegisterBtn(btnPlay, OnBtnPlayClick); //开始游戏按钮
        // Time.timeScale is global and survives scene loads, so it is put back to normal speed
        // before the menu shows.
        Time.timeScale = 1;
        ShowPanel();
    }

    public void ShowPanel() //主界面显示
    {
        //MenuBack
        if (!GameMgr.Instance.menuBack)
        {
            PanelBase<CarsViewPresenter>.Instance.ShowPanel(); 
        }
        else
        {
            UIGameObject.SetActive(true);
        }

        AppManager.GameStart();
    }

    private void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("click");
        UIGameObject.SetActive(false);
        PanelBase<CarsViewPresenter>.Instance.ShowPanel();
    }

    private void OnBtnExitClick()
    {
        SoundManager.Instance.PlayAudio("click");
        AppManager.ExitGame(PanelBase<ShareViewPresenter>.Instance.ShowPanel);
    }

    private void OnBtnMoreClick()
    {
        SoundManager.Instance.PlayAudio("click");
        AppManager.ExitGame(PanelBase<ShareViewPresenter>.Instance.ShowPanelAndMore);
    }

    private void OnBtnRankClick()
    {
        SoundManager.Instance.PlayAudio("click");
        AppManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
    }

    private void OnBtnLevelClick()
    {
        SoundManager.Instance.PlayAudio("click");
        AppManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
    }

    private void OnBtnSetClick()
    {
        SoundManager.Instance.PlayAudio("click");
        PanelBase<SetViewPresenter>.Instance.ShowSetting();
    }

    private void OnBtnFreeCoinsClick()
    {
        SoundManager.Instance.PlayAudio("click");
        GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
        AppManager.GetFreeCoins();
    }
}
