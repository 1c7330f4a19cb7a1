/*
 * Gives each panel type a static handle to its component and helpers that bind a button click to a
 * callback. Awake stores the instance. Each RegisterBtn overload adds a listener that calls the
 * callback with nothing, a value given at registration, the button itself, or the button's name.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class PanelBase<T> : MonoBehaviour
{
    /// <summary>
    /// Because this is a static field in a generic class, there is one Instance per T. If several
    /// objects share T, the last one to run Awake is the one kept.
    /// </summary>
    public static T Instance;

    public GameObject UIGameObject;


    protected virtual void Awake()
    {
        Instance = GetComponent<T>();
    }



    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(() =>
        {
            register(go);
        });
    }


    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(() =>
        {
            register();
        });
    }

    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(() =>
        {
            register(btn.name);
        });
    }

    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(() =>
        {
            register(num);
        });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(() =>
        {
            register(b);
        });
    }

    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(() =>
        {
            register(btn);
        });
    }

    public void RegisterBtn(Button btn, RegisterColor register, Color col)
    {
        btn.onClick.AddListener(() =>
        {
            register(col);
        });
    }
}
