/*
 * Shows a QUIT dialog with Yes, which quits the application, and No, which hides it.
 * ShowPanelAndMore shows the same panel titled MORE with both buttons hidden. Escape asks
 * AppManager.ExitGame to show the QUIT version.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ShareViewPresenter : PanelBase<ShareViewPresenter>
{
    public Button btnYes;
    public Button btnNo;

    public Text txtTitle;


    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnNo, HidePanel);
        RegisterBtn(btnYes, Application.Quit);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppManager.ExitGame(ShowPanel);
        }
    }

    private void HidePanel()
    {
        SoundManager.Instance.PlayAudio("click");
        UIGameObject.SetActive(false);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // Both modes set the buttons explicitly because they share the same objects.
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
        txtTitle.text = "QUIT";
    }

    public void ShowPanelAndMore()
    {
        UIGameObject.SetActive(true);
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
        txtTitle.text = "MORE";
    }
}
