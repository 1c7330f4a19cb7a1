/*
 * Shows a randomly picked promotion and sets both pictures from icons and xcs at the same index,
 * so xcs needs at least as many entries as icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class PopularizeViewPresenter : PanelBase<PopularizeViewPresenter>
{
    public Button btnClose; //close
    public Button btnGame3;//download
    public Image TGIcon;// picture 3
    public Image TGXc; //icon
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    protected override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, OnCloseClick);
        RegisterBtn(btnGame3, OpenDownLoad, index);
    }
    public void ShowPanel()
    {
        // The counter rises before the check, so the panel opens on the first three calls and
        // never after.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
        {
            return;
        }
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        UIGameObject.SetActive(true);
    }

    void OpenDownLoad(int index)
    {
        
    }

    void OnCloseClick()
    {
        UIGameObject.SetActive(false);
    }
}
