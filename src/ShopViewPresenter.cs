/*
 * Shows the shop panel with a free-coins button. The carpos object is hidden while the shop is
 * open, and the back button shows it again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopViewPresenter : PanelBase<ShopViewPresenter> {
    public Button btnNos0;
    public Button btnResume;
	public GameObject carpos;
    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnNos0, OnBtnNos0Click);
        RegisterBtn(btnResume, OnBtnResumeClick);
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
		if (carpos.activeSelf) {
			carpos.SetActive (false);
		}
    }

    private void OnBtnNos0Click()// free button
    {
        SoundManager.Instance.PlayAudio("click");
        // Sets the free reward kind to coins before asking AppManager for the reward.
        GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
        AppManager.GetFreeCoins();
    }

    private void OnBtnResumeClick()// back button
    {
        SoundManager.Instance.PlayAudio("click");
        UIGameObject.SetActive(false);
		if (!carpos.activeSelf) {
			carpos.SetActive (true);
		}
    }
}
