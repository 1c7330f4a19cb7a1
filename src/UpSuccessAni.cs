using UnityEngine;

/// <summary>
/// An upgrade's success mark: shown, then hidden again.
/// </summary>
public class UpSuccessAni : MonoBehaviour
{
    public float showTime = 0.5f;

    public void Show()
    {
        gameObject.SetActive(true);
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
