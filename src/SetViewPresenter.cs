/*
 * Runs the settings panel, which flips the sound and mirror flags in SetManager. It stores the
 * camera and control choices there without applying them to a running game. ShowSetting opens it
 * and syncs the buttons and dropdowns to the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SetViewPresenter : PanelBase<SetViewPresenter>
{
    public Button btnSound;
    public Button btnMirrors;
    public Button btnClose;

    public Image imgSet;

    public Dropdown dropCamera;
    public Dropdown dropControl;

    public Sprite On;
    public Sprite Off;
    protected override void Awake()
    {
        base.Awake();
        // New event objects replace any Inspector listeners before the store-only handlers are
        // added.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnMirrors, OnBtnMirrorsClick);
        RegisterBtn(btnSound, OnBtnSoundClick);
    }

    private void OnBtnSoundClick()//SoundSwitch
    {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        UpdateSound(SetManager.Instance.SoundMute);
        // PlayBGM is called after the mute flag has flipped, and the click sound follows.
        SoundManager.Instance.PlayBGM();
        SoundManager.Instance.PlayAudio("click");
    }

    private void OnBtnMirrorsClick()//ReverseViewModeswitch 
    {
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
        UpdateMirrors(SetManager.Instance.UseMirrors);
        SoundManager.Instance.PlayAudio("click");
    }

    private void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }

    private void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }


    private void UpdateSound(bool b) //initialize sound image
    {
        // Inverted: muted (true) shows Off, while UpdateMirrors shows On when true.
        btnSound.image.sprite = b ? Off : On;
    }

    private void UpdateMirrors(bool b) //Initialize reverse image
    {
        btnMirrors.image.sprite = b ? On : Off;
    }


    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowSetting()
    {
        UIGameObject.SetActive(true);
        UpdateSound(SetManager.Instance.SoundMute);
        UpdateMirrors(SetManager.Instance.UseMirrors);
        // Assigning the dropdown values can fire their listeners, which only write the same values
        // back to SetManager.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
    }
}
