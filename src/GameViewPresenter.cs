/*
 * Turns presses and releases on the race buttons into driving input. Awake attaches an
 * EventTriggerListener to each button. Its down and up callbacks both go to BTN, with true or
 * false, which picks the action by the button's GameObject name. The actions set steering,
 * throttle and brake state on InputSystem, start the boost on GameMgr, switch the camera or pause
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameViewPresenter : PanelBase<GameViewPresenter>
{
    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFull;
    public Button btnBrakeW;
    public Button btnThrottleW;
    public Button btnBrakeG;
    public Button btnThrottleG;
    public Button btnThrottleA;
    public Button btnBrakeA;
    public Button btnCamera;
    public Button btnPause;
    public Image imgFull;
    protected override void Awake()
    {
        base.Awake();
        AddListener(btnSteerLeft);
        AddListener(btnSteerRight);
        AddListener(btnFull);
        AddListener(btnBrakeW);
        AddListener(btnThrottleW);
        AddListener(btnBrakeG);
        AddListener(btnThrottleG);
        AddListener(btnThrottleA);
        AddListener(btnBrakeA);
        AddListener(btnCamera);
        AddListener(btnPause);
    }
    /// <summary>
    /// AddComponent adds a new listener on each call, so Awake must stay the only caller or a
    /// button's actions would fire twice.
    /// </summary>
    private void AddListener(Button btn)
    {
        EventTriggerListener el = btn.gameObject.AddComponent<EventTriggerListener>();
        el.onDown = OnDown;
        el.onUp = OnUp;
    }
    /// <summary>
    /// Dispatch depends on the scene object names matching these strings exactly; a renamed button
    /// matches no case and does nothing. The W, G and A throttle and brake buttons all map to the
    /// same input.
    /// </summary>
    private void BTN(GameObject go,bool b)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                UseLeftController(b);
                break;
            case "btnSteerRight":
                UseRightController(b);
                break;
            case "btnFull":
                UseFull(b);
                break;
            case "btnBrakeW":
                SetBrakeState(b);
                break;
            case "btnThrottleW":
                SetThrottle(b);
                break;
            case "btnBrakeG":
                SetBrakeState(b);
                break;
            case "btnThrottleG":
                SetThrottle(b);
                break;
            case "btnThrottleA":
                SetThrottle(b);
                break;
            case "btnBrakeA":
                SetBrakeState(b);
                break;
            // The view switches only on press, but the click sound plays on both press and
            // release.
            case "btnCamera":
                if (b)
                {
                    GameMgr.Instance.SetCameraParent();
                }
                SoundManager.Instance.PlayAudio("click");
                break;
            // On press the HUD hides itself and hands AppManager.GamePause the pause panel's
            // ShowPanel as a callback.
            case "btnPause":
                if (b)
                {
                    UIGameObject.SetActive(false);
                    AppManager.GamePause(PanelBase<PauseViewPresenter>.Instance.ShowPanel);
                }
                break;

        }
    }
    private void OnUp(GameObject go)
    {
        BTN(go, false);
    }
    private void OnDown(GameObject go)
    {
        BTN(go, true);
    }
    private void UseFull(bool flag)
    {
        // Boost only turns on here, and not again while it runs. Releasing the button does not turn
        // it off.
        if (flag && !GameMgr.Instance.useFull)
        {
            GameMgr.Instance.useFull = flag;
            GameMgr.Instance.CarFull(flag);
        }
    }
    /// <summary>
    /// Steering stays true while the button is held and goes false on release.
    /// </summary>
    private void UseRightController(bool flag)
    {
        InputSystem.Instance.right = flag;
    }
    private void UseLeftController(bool flag)
    {
        InputSystem.Instance.left = flag;
    }

    public void SetBrakeState(bool flag)
    {
        InputSystem.Instance.Brake(flag);
    }
    private void SetThrottle(bool flag)
    {
        InputSystem.Instance.Accel(flag);
    }
    /// <summary>
    /// Resets Time.timeScale to 1 on every show.
    /// </summary>
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        Time.timeScale = 1;
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }
    /// <summary>
    /// Fill fraction, which the Image clamps to 0..1.
    /// </summary>
    public void UpdateFull(float f)
    {
        imgFull.fillAmount = f;
    }
}
