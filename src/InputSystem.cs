using UnityEngine;

/// <summary>
/// 输入控制: the race controls. Once the intro has ended (GameMgr.start) it drives the player's car
/// each frame with the pedals and the steering of the chosen control type.
/// </summary>
public class InputSystem : SingleMono<InputSystem>
{
    public LineCarControl lineCarControl;

    //左右转向按钮
    public bool left;
    public bool right;

    //0 重力感应 1 按钮 2 方向盘
    int controlType;
    float accel;
    int brake;

    public void Accel(bool b)
    {
        accel = b ? 1 : 0;
    }

    /// <summary>
    /// Braking also turns the brake lights and skid marks on and off.
    /// </summary>
    public void Brake(bool b)
    {
        brake = b ? 1 : 0;
        lineCarControl.OnBrakeSkid(b);
    }

    /// <summary>
    /// Keeps the control type and shows only that type's controls.
    /// </summary>
    public void SwitchController(int type)
    {
        controlType = type;
        GameViewPresenter view = PanelBase<GameViewPresenter>.Instance;
        view.btnThrottleG.gameObject.SetActive(type == 0);
        view.btnBrakeG.gameObject.SetActive(type == 0);
        view.btnThrottleA.gameObject.SetActive(type == 1);
        view.btnBrakeA.gameObject.SetActive(type == 1);
        view.btnSteerLeft.gameObject.SetActive(type == 1);
        view.btnSteerRight.gameObject.SetActive(type == 1);
        view.btnThrottleW.gameObject.SetActive(type == 2);
        view.btnBrakeW.gameObject.SetActive(type == 2);
    }

    void Update()
    {
        if (!GameMgr.Instance.start)
        {
            return;
        }
        // Buttons steer by the held arrows; tilt and wheel steer by the device's sideways tilt.
        float steer = Input.acceleration.x;
        if (controlType == 1)
        {
            steer = (right ? 1 : 0) - (left ? 1 : 0);
        }
        lineCarControl.Move(steer, accel, brake);
    }
}
