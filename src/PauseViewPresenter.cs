/*
 * Runs the in-race pause panel. Opening it pauses the game, and the panel switches between a main
 * button group and a settings group. Camera, controller, mirror and sound choices are applied
 * straight to the running game through GameMgr, InputSystem and SetManager. Menu and Restart go
 * through AppManager or an interstitial ad, which call back into Load0 or Load1 to change scene,
 * while Resume undoes the pause and hands over to the game view.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PauseViewPresenter : PanelBase<PauseViewPresenter>
{
    public Button btnResume; //Back to the game
    public Button btnMenu; //Return to the main menu
    public Button btnRestart; //Restart game
    public Button btnShowSet;
    public Button btnMirrors; //Mirrors switch
    public Button btnSound; //Sound switch
    public Button btnClose; //close

    public Image imgContainer;
    public Image imgSet;
    public Dropdown dropCamera;
    public Dropdown dropControl;

    public GameObject load;

    public Sprite On;
    public Sprite Off;
    protected override void Awake()
    {
        base.Awake();
        // Fresh event objects drop any listeners set in the Inspector, so only the handlers added
        // here respond.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        //以下与分辨率有关
        float designWidth = 854; //设计分辨率宽高
        float designHeight = 480;

        float curWidth = 0; //当前分辨率宽高
        float curHeight = 0;

        float matchValue = 0; //中间值
        curWidth = Screen.width;
        curHeight = Screen.height;

        // Same fit as the main menu: screens narrower than 854/480 (≈1.779) match width (0), and
        // wider or equal ones match height (1). The parent must carry the CanvasScaler.
        float designAspect = designWidth / designHeight;
        float curAspect = curWidth / curHeight;

        if (curAspect < designAspect) //当前分辨率小于设计分辨率，则以宽度为准，保证水平方向的图片完整
        {
            matchValue = designAspect / curAspect;
        }

        CanvasScaler cs = transform.parent.GetComponent<CanvasScaler>();

        if (matchValue == 0) //当前分辨率不小于设计分辨率，以高度为准
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }

        RegisterBtn(btnResume, OnBtnResumeGame);
        // The int is handed to LoadScene: 0 leaves for the menu and 1 restarts.
        RegisterBtn(btnMenu, LoadScene, 0);
        RegisterBtn(btnRestart, LoadScene, 1);
        RegisterBtn(btnShowSet, ShowSet);
        RegisterBtn(btnMirrors, OnBtnMirrorsClick);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnClose, BtnCloseSet);
    }

    private void OnBtnResumeGame()
    {
        // Re-enables the countdown and the car's audio source before switching back to the game
        // view and unpausing.
        GamePlay.Instance.countDown.enabled = true;
        GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;
        UIGameObject.SetActive(false);
        PanelBase<GameViewPresenter>.Instance.ShowPanel();
        GameMgr.Instance.GamePause(true);
    }

    private void LoadScene(int i)
    {
        if (i == 0)
        {
            AppManager.ExitMenu(Load0);
        }
        else
        {
            // Either way the scene changes only inside the callback, Load0 or Load1, once
            // AppManager or the ad has run it.
            AdsBehaviour.Instance.showAdMobInterstitialOnly(Load1);
        }
    }
    public void ShowSet() {
        imgContainer.gameObject.SetActive(false);
        imgSet.gameObject.SetActive(true);
    }
    public void BtnCloseSet()
    {
        imgContainer.gameObject.SetActive(true);
        imgSet.gameObject.SetActive(false);
    }
    private void OnBtnMirrorsClick()
    {
        // The new value is flipped, shown on the button and passed to SetUseMirrors; the sound
        // toggle only flips and shows.
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
        UpdateMirrors(SetManager.Instance.UseMirrors);
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
    }

    private void OnBtnSoundClick()
    {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        UpdateSound(SetManager.Instance.SoundMute);
    }
    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
        SetDefController();
    }

    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
        SetDefCamera(i);
    }
    public void UpdateMirrors(bool b)
    {
        btnMirrors.image.sprite = b ? On : Off;
    }

    public void UpdateSound(bool b)
    {
        // Sound reads inverted: a muted game (true) shows the Off sprite.
        btnSound.image.sprite = b ? Off : On;
    }
    private void Load0()
    {
        SceneManager.LoadScene(0);
    }
    private void Load1()
    {
        load.gameObject.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void SetDefCamera(int ty)
    {
        // Indexes 0 to 3 reach SetCameraParent; any other value skips it but is still stored as
        // the current index.
        switch (ty)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
        }
        GameMgr.Instance.currentCameraParentIndex = ty;
    }
    public void SetDefController() {
// 0 is tilt, 1 is buttons and 2 is wheel. Only the wheel turns on wheelControl, and each passes
// its own index to InputSystem.SwitchController. Other values change nothing.
switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }
    private void SetMirrorsAndSound()
    {
        UpdateSound(SetManager.Instance.SoundMute);
        UpdateMirrors(SetManager.Instance.UseMirrors);
    }
    private void SetController(int ty) {
        InputSystem.Instance.SwitchController(ty);
    }
    private void SetTiltController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }
    private void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }
    private void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(1);
    }
    public void ShowPanel() //pause panel
    {
        UIGameObject.SetActive(true);
        imgContainer.gameObject.SetActive(true);
        imgSet.gameObject.SetActive(false);
        // Pauses first, then reapplies the stored controller and refreshes the toggle sprites.
        GameMgr.Instance.GamePause(false);
        SetDefController();
        SetMirrorsAndSound();
        // Setting Dropdown.value fires onValueChanged when the value differs, which reruns
        // DropCameraChange or DropControlChange with it.
        dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        dropControl.value = SetManager.Instance.ControlType;
    }
    public void ShowNos()
    {
        // Opens the panel fully, pausing and syncing settings, then hides both groups so only the
        // panel root remains.
        ShowPanel();
        imgContainer.gameObject.SetActive(false);
        imgSet.gameObject.SetActive(false);
    }
}
