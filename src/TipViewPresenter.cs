using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TipViewPresenter : MonoBehaviour
    {
    public GameObject UIGameObject;
    public static TipViewPresenter Instance;

    public Text txtMessage;

    /// <summary>
    /// Instance is set only here, not in Awake, so Init must run before any caller uses Instance.
    /// </summary>
    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// show message
    /// </summary>
    public void UpdateTipMessage(string message)
    {
        UIAnimation.Instance.TipViewAni(UIGameObject.GetComponent<RectTransform>());
        txtMessage.text = message;
        //图片消失代码
        UIGameObject.SetActive(true);
        // Invoke finds Hide by name, so renaming Hide breaks this silently. A pending Hide from an
        // earlier tip is cancelled, so each tip stays up its full 0.5 s.
        CancelInvoke("Hide");
        Invoke("Hide", 0.5f); 
    }
    private void Hide()
    {
        UIGameObject.SetActive(false);
    }
}
