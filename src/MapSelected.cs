/*
 * Fills one mission entry from a Map and reports its id when clicked. Init must run first: it
 * hooks the button, picks the sprite by scene index, shows the lock overlay and reward, and
 * enables the panel that matches the game type. OnClick then passes the stored id to the delegate
 * given to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSelected : MonoBehaviour {
    DelegateMapSelected dms;
    int id;

    public Image img;
    public Button clikc;

    public GameObject GameTypeProp;
    public GameObject GameTypeDistance;
    public GameObject GameTypeMiss;

    public GameObject locked;

    public Text txtYellowNum;
    public Text txtGreenNum;
    public Text txtBuleNum;

    public Text txtMiss;

    public Text txtMapName;
    public Text txtAward;

    public void Init(Map currentMap, Sprite[] sp,DelegateMapSelected dms) {
        clikc.onClick.AddListener(OnClick);
        img.sprite = sp[currentMap.sceneId];
        locked.SetActive(currentMap.Locked);

        this.id = currentMap.Id;
        this.dms = dms;
        // Ids count from zero, so Id 0 shows as MISSION 1.
        txtMapName.text = "MISSION " + (currentMap.Id+1);
        txtAward.text = currentMap.award.ToString();
        // Only the panel for the matched type is switched on, and the others are left as they
        // were. A type with no case here enables none of them.
        switch (currentMap.gameType) {
            case GameType.Prop:
                GameTypeProp.gameObject.SetActive(true);
                txtYellowNum.text = currentMap.yellowCard.ToString();
                txtGreenNum.text = currentMap.greenCard.ToString();
                txtBuleNum.text = currentMap.blueCard.ToString();
                break;
            case GameType.Distance:
                GameTypeDistance.gameObject.SetActive(true);
                break;
            case GameType.Miss:
                GameTypeMiss.gameObject.SetActive(true);
                txtMiss.text = "OverTake <color=#28ff00ff>" + currentMap.missNum + "</color> Cars In <color=#28ff00ff>" + currentMap.passTime + "</color> Seconds";
                break;
        }
    }

    public void OnClick() {
        if (dms != null) {
            dms(id);
        }
    }
}
