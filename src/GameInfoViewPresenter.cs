/*
 * Updates the race HUD: speed needle and readouts, gear, distance, timer, and the yellow, green
 * and blue pickup counters. Start caches the start positions and scale of the floating pass texts
 * and the pickup icon. ShowPass and GetProp reset to or animate from those cached values through
 * UIAnimation, so each effect replays from the same place. Each counter update plays the pickup
 * animation before writing the new count.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameInfoViewPresenter : PanelBase<GameInfoViewPresenter>
{
    public Text txtScore;
    public Text txtDis;
    public Text txtCurrentSpeed;
    public Text txtCurrentGear;
    public Text txtTime;
    public Text txtYellow;
    public Text txtGreen;
    public Text txtBlue;
    public Text txtMiss;
    public Text txtovertakes;
    public Text txtHighSpeed;
    public Text txtPassScoreRight;
    public const string txtPassScoreRightName = "txtPassScoreRight";
    public Text txtPassScoreLeft;
    public const string txtPassScoreLeftName = "txtPassScoreLeft";

    public Image imgGetProp;
    public const string prop = "imgGetProp";
    public Image imgProp;
    public Image imgDis;
    public Image imgSpeed;
    public Image imgIndic;
    public Image imgHighSpeed;
    public Image imgTime;

    public ChangeScale cs;
    /// <summary>
    /// Cached in Start as the start points for ShowPass and GetProp.
    /// </summary>
    private Vector3 txtPassScoreRightPos;
    private Vector3 txtPassScoreLeftPos;
    private Vector3 propPos;
    private Vector3 propScale;
    void Start()
    {
        txtPassScoreRightPos = txtPassScoreRight.transform.position;
        txtPassScoreLeftPos = txtPassScoreLeft.transform.position;
        propPos = imgGetProp.rectTransform.position;
        propScale = imgGetProp.rectTransform.localScale;
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    /// <summary>
    /// Snaps the text back to its cached start before animating it 200 units up. Without this,
    /// repeated passes would continue from wherever the last animation left the text.
    /// </summary>
    public void ShowPass(bool isRight){
        if (isRight)
        {
            txtPassScoreRight.gameObject.SetActive(true);
            txtPassScoreRight.rectTransform.position = txtPassScoreRightPos;
            UIAnimation.Instance.TransformPosition(txtPassScoreRight.rectTransform, txtPassScoreRightPos, new Vector3(txtPassScoreRightPos.x, txtPassScoreRightPos.y + 200, txtPassScoreRightPos.z), 1, 0);
        }
        else
        {
            txtPassScoreLeft.gameObject.SetActive(true);
            txtPassScoreLeft.rectTransform.position = txtPassScoreLeftPos;
            UIAnimation.Instance.TransformPosition(txtPassScoreLeft.rectTransform, txtPassScoreLeftPos, new Vector3(txtPassScoreLeftPos.x, txtPassScoreLeftPos.y + 200, txtPassScoreLeftPos.z), 1, 0);
        }


    }
    /// <summary>
    /// The needle angle goes from 130 degrees at speed 0 to -90 at 200. Mathf.Lerp clamps, so a
    /// speed of 100 gives 20, and anything at or above 200 stays at -90. The int casts truncate, so
    /// a speed of 87.9 shows 87.
    /// </summary>
    public void UpdateInfo(float speed, int gear, float dis)
    {
        Vector3 v3 = Vector3.zero;
        v3.z =Mathf.Lerp(130,-90, speed/200);
    
        imgIndic.transform.localEulerAngles = v3;
        txtCurrentSpeed.text = ((int)speed).ToString();
        txtCurrentGear.text = gear.ToString();
        txtDis.text = ((int)dis).ToString();
    }
    public void UpdateTime(int t)
    {
        txtTime.text = t.ToString();
    }
    public void UpdateMiss(int num)
    {
        txtMiss.text = num.ToString();
    }
    public void ShowTimeOrDistance(bool b)
    {
        imgTime.gameObject.SetActive(b);
    }
    public void SetImgColorBgColor(Color c)
    {
        imgTime.color = c;
    }
    public void InitTargetYGB(int yellow, int green, int blue, int miss)
    {
        txtYellow.text = yellow.ToString();
        txtGreen.text = green.ToString();
        txtBlue.text = blue.ToString();
        txtMiss.text = miss.ToString();
    }
    /// <summary>
    /// A count of 0 or below shows DONE: 3 shows 3, while 0 and -1 both show DONE. The green and
    /// blue updates follow the same rule.
    /// </summary>
    public void UpdateYellow(int yellow)
    {
        GetProp(0);
        if (yellow <= 0)
        {
            txtYellow.text = "DONE";
        }
        else
        {
            txtYellow.text = yellow.ToString();
        }
    }
    public void UpdateGreen(int green)
    {
        GetProp(1);
        if (green <= 0)
        {
            txtGreen.text = "DONE";
        }
        else
        {
            txtGreen.text = green.ToString();
        }
    }
    public void UpdateBlue(int blue)
    {
        GetProp(2);
        if (blue <= 0)
        {
            txtBlue.text = "DONE";
        }
        else
        {
            txtBlue.text = blue.ToString();
        }
    }
    /// <summary>
    /// True turns the timer red and enables the ChangeScale component; false turns it green and
    /// disables it.
    /// </summary>
    public void BeforeTen(bool b)
    {
        if (b)
        {
            cs.enabled = true;
            txtTime.color = Color.red;
        }
        else
        {
            cs.enabled = false;
            txtTime.color = Color.green;
        }
    }

    /// <summary>
    /// For example, 250 of 1000 fills a quarter of the bar.
    /// </summary>
    public void UpdateImgDis(float current, float target)
    {
        imgDis.fillAmount = current / target;
    }
    /// <summary>
    /// Indices 0, 1 and 2 tint the icon, then move and scale it from its cached start onto the
    /// parent of the matching counter text. Any other index only activates imgProp, with no
    /// animation.
    /// </summary>
    private void GetProp(int i)
    {
        imgProp.gameObject.SetActive(true);
        switch (i)
        {
            case 0:
                imgGetProp.color = Color.yellow;
                UIAnimation.Instance.TransformPosition(imgGetProp.rectTransform, propPos, txtYellow.transform.parent.position, 0.3f, 0f);
                UIAnimation.Instance.TransformScale(imgGetProp.rectTransform, propScale, txtYellow.transform.parent.localScale, 0.3f, 0f);
                break;
            case 1:
                imgGetProp.color = Color.green;
                UIAnimation.Instance.TransformPosition(imgGetProp.rectTransform, propPos, txtGreen.transform.parent.position, 0.3f, 0f);
                UIAnimation.Instance.TransformScale(imgGetProp.rectTransform, propScale, txtGreen.transform.parent.localScale, 0.3f, 0f);
                break;
            case 2:
                imgGetProp.color = Color.blue;
                UIAnimation.Instance.TransformPosition(imgGetProp.rectTransform, propPos, txtBlue.transform.parent.position, 0.3f, 0f);
                UIAnimation.Instance.TransformScale(imgGetProp.rectTransform, propScale, txtBlue.transform.parent.localScale, 0.3f, 0f);
                break;
        }
    }
}
