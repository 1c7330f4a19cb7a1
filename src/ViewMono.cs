/*
 * Base view that indexes the controls under ViewObject by name prefix and offers helpers to toggle
 * them. Awake fills the button, text and image dictionaries before InitPanel, so overrides of
 * InitPanel can already look up controls by name. Every prefixed button is also wired to
 * HandButton, which subclasses can override to react to clicks. ShowPanel and HidePanel switch
 * ViewObject itself.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

public class ViewMono : MonoBehaviour {
    public const string BTN = "btn";
    public const string IMG = "img";
    public const string TXT = "txt";

    [SerializeField]
    public GameObject ViewObject;
    public ViewDelegate OnSendMessage;

    public Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    public Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    public Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();

    public delegate void ViewDelegate(ViewEvent ve, object o = null);

    protected virtual void Awake() {
        InitButton();
        InitText();
        InitImg();
        InitPanel();
    }






    protected virtual void InitPanel() {

    }

    protected virtual void InitButton() {
        // Passing true includes inactive children, so hidden buttons are registered too. A Button
        // on ViewObject itself would also be found.
        Button[] Buttons = ViewObject.transform.GetComponentsInChildren<Button>(true);

        foreach (Button b in Buttons) {
            // Only names starting with btn, such as btnStart, are indexed, and each key is the
            // object's name.
            if (b.name.StartsWith(BTN)) {
                // The error is only logged; a repeated name replaces the earlier entry, and the
                // remaining buttons are still registered.
                if (ButtonDict.ContainsKey(b.name)) {
                    Debug.LogError(" Button has key");
                }
                b.onClick.AddListener(() => {
                    // Each loop iteration has its own b, so every listener reports its own button.
                    HandButton(b.gameObject);
                });
                ButtonDict[b.name] = b;
            }
        }
    }

    /// <summary>
    /// Returns null instead of throwing for an unknown key, so callers must check the result.
    /// </summary>
    protected virtual Button GetButton(string key) {
        if (ButtonDict.ContainsKey(key)) {
            return ButtonDict[key];
        }
        return null;
    }

    protected virtual void InitText() {
        Text[] Texts = ViewObject.transform.GetComponentsInChildren<Text>(true);

        foreach (Text b in Texts) {
            if (b.name.StartsWith(TXT)) {
                if (TextDict.ContainsKey(b.name)) {
                    Debug.LogError(" TextDict has key:" + b.name);
                }
                TextDict[b.name] = b;
            }
        }
    }

    protected virtual void InitImg() {
        Image[] Images = ViewObject.transform.GetComponentsInChildren<Image>(true);

        foreach (Image b in Images) {
            if (b.name.StartsWith(IMG)) {
                if (ImgDict.ContainsKey(b.name)) {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict[b.name] = b;
            }
        }
    }




    protected virtual bool HandButton(GameObject btn) {
        // Reports true when nothing is subscribed to OnSendMessage and false otherwise. The base
        // class sends no message itself.
        if (OnSendMessage == null) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// These setters do nothing for a key that was not indexed.
    /// </summary>
    protected virtual void SetButtonInteractable(string key, bool flag) {
        if (ButtonDict.ContainsKey(key)) {
            Button b = ButtonDict[key];
            b.interactable = flag;
        }
    }
    protected virtual void SetButtonActive(string key, bool flag) {
        if (ButtonDict.ContainsKey(key)) {
            Button b = ButtonDict[key];
            b.gameObject.SetActive(flag);
        }
    }

    protected virtual void SetImageState(string key, bool flag) {
        if (ImgDict.ContainsKey(key)) {
            Image b = ImgDict[key];
            b.gameObject.SetActive(flag);
        }
    }




    public virtual void ShowPanel() {
        // The activeSelf checks make repeated calls no-ops.
        if (!ViewObject.activeSelf) {
            ViewObject.SetActive(true);
        }
    }
    public virtual void HidePanel() {
        if (ViewObject.activeSelf) {
            ViewObject.SetActive(false);
        }
    }
}
