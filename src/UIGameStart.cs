/*
 * Runs the pre-race intro, then starts the game. Start records each element's final screen
 * position, moves it to a temp position, hides it and launches StartGame. In career mode the
 * coroutine slides in the mission number, then reveals the goal for the map's game type. In other
 * modes it flashes each sc object for a second. In every case it ends by setting GameMgr.start and
 * hiding itself, so gameplay waits for the whole intro.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIGameStart : MonoBehaviour
{
    public Text txtMission;
    public Text keepYourEyes;
    public Text Txtovertake;
    public RectTransform mission;
    public RectTransform missiontemp;
    public RectTransform missionScale;
    /// <summary>
    /// imgs and imgPos match by index. Each img starts at imgPos[i] and slides back to where it sat
    /// in the scene.
    /// </summary>
    public RectTransform[] imgs,imgPos;
    public RectTransform txtovertakes;
    public RectTransform time;
    public RectTransform timeTempPos;
    public RectTransform imgDisbg;

    public GameObject[] sc;

    /// <summary>
    /// Final positions are captured before the elements are moved away, then used as tween targets.
    /// </summary>
    private Vector3 missionGotoPos,timeGotoPos;
    /// <summary>
    /// This has room for only three positions, so imgs can have at most three entries. The Prop
    /// case indexes 0–2 directly, so that mode needs exactly three.
    /// </summary>
    private Vector3[] v = new Vector3[3];

    void Start()
    {
        // These positions must be read before the lines below overwrite them.
        missionGotoPos = mission.position;
        timeGotoPos = time.position;
        // Map Id is zero-based, so the shown number adds one: Id 0 displays 1.
        txtMission.text = (MapManager.Instance.currentMap.Id + 1).ToString();
        for (int i = 0; i < imgs.Length; i++)
        {

            v[i] = imgs[i].position;
            imgs[i].position = imgPos[i].position;
            imgs[i].gameObject.SetActive(false);
        }
        txtovertakes.gameObject.SetActive(false);
        keepYourEyes.gameObject.SetActive(false);

        imgDisbg.gameObject.SetActive(false);
        time.position = timeTempPos.position;
        time.gameObject.SetActive(false);

        mission.position = missiontemp.position;
        // Everything is hidden or moved before the coroutine runs, so the first frame shows
        // nothing early.
        StartCoroutine(StartGame());

    }
    IEnumerator StartGame()
    {
        if (MapManager.Instance.currentMap.gameMode == GameMode.CAREER)
        {
            // A 0.3 s slide followed by two 0.5 s waits means the goal reveal begins 1 s after
            // StartGame starts.
            UIAnimation.Instance.TransformPosition(mission, mission.position, missionGotoPos, 0.3f, 0f);            
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.5f);
            switch (MapManager.Instance.currentMap.gameType)
            {

                case GameType.Prop:
                    for (int i = 0; i < imgs.Length; i++)
                    {
                        imgs[i].gameObject.SetActive(true);
                    }
                    // The three icons slide home 0.5 s apart, then the timer slides in. The Prop
                    // reveal takes about 2 s.
                    UIAnimation.Instance.TransformPosition(imgs[0], imgs[0].transform.position, v[0], .5f, 0f);
                    yield return new WaitForSeconds(.5f);
                    UIAnimation.Instance.TransformPosition(imgs[1], imgs[1].transform.position, v[1], .5f, 0f);
                    yield return new WaitForSeconds(.5f);
                    UIAnimation.Instance.TransformPosition(imgs[2], imgs[2].transform.position, v[2], .5f, 0f);
                    yield return new WaitForSeconds(.5f);

                    time.gameObject.SetActive(true);
                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, .5f, 0f);
                    yield return new WaitForSeconds(.5f);
                    break;
                case GameType.Distance:
                    // The hint text appears first. After 0.7 s the timer slides in over 0.7 s,
                    // then the distance background shows.
                    keepYourEyes.gameObject.SetActive(true);
                    yield return new WaitForSeconds(.7f);
                    time.gameObject.SetActive(true);
                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, .7f, 0f);
                    yield return new WaitForSeconds(.7f);
                    imgDisbg.gameObject.SetActive(true);
                    break;
                case GameType.Miss:
                    // Types the goal one step every 0.1 s. That is 23 steps, about 2.3 s, before
                    // the timer slides in. The missNum and passTime values sit inside rich-text
                    // color tags, so Txtovertake needs rich text enabled.
                    Txtovertake.text = "O";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "V";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "R";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "T";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "A";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "K";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E ";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "<color=#28ff00ff>" + MapManager.Instance.currentMap.missNum + "</color>";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += " C";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "A";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "R";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "S ";
                    yield return new WaitForSeconds(0.1f);

                    Txtovertake.text += "I";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "N ";
                    yield return new WaitForSeconds(0.1f);

                    Txtovertake.text += "<color=#28ff00ff>" + MapManager.Instance.currentMap.passTime + "</color>";
                    yield return new WaitForSeconds(0.1f);

                    Txtovertake.text += " S";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "C";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "O";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "N";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "D";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "S";
                    yield return new WaitForSeconds(0.1f);

                    time.gameObject.SetActive(true);
                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, .6f, 0f);
                    yield return new WaitForSeconds(.6f);
                    // The overtake panel appears only after the typed goal and the timer slide
                    // have finished.
                    txtovertakes.gameObject.SetActive(true);
                    break;
            }
        }
        else
        {
            // Each sc object shows for one second, then hides before the next. Three entries take
            // 3 s in total.
            for (int i = 0; i < sc.Length; i++)
            {
                sc[i].SetActive(true);
                yield return new WaitForSeconds(1);
                sc[i].SetActive(false);
            }
            // Only TIME mode shows the timer, and it is placed at its final position with no
            // tween.
            if (MapManager.Instance.currentMap.gameMode == GameMode.TIME)
            {
                time.transform.position = timeGotoPos;
                time.gameObject.SetActive(true);
            }
        }
        // The start flag is set only here, so play begins after every intro branch has finished. A
        // career game type with no matching case reaches this line right after the mission slide.
        GameMgr.Instance.start = true;
        this.gameObject.SetActive(false);
    }
}
