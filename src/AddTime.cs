/*
 * While a collider is inside this trigger, GameMgr's addTime flag is set and the info panel
 * background turns green; leaving clears the flag and restores white.
 */
using UnityEngine;

public class AddTime : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		GameMgr.Instance.addTime = true;
		GameInfoViewPresenter.Instance.SetImgColorBgColor (Color.green);
	}
	void OnTriggerExit(Collider col){
		GameMgr.Instance.addTime = false;
		GameInfoViewPresenter.Instance.SetImgColorBgColor (Color.white);
	}
	
	// Update is called once per frame
	void Update () {
		// Deactivates itself once it is more than 50 units behind the player car along z.
		if (transform.position.z - GameMgr.Instance.lineCarControl.transform.position.z < -50f) {
			gameObject.SetActive (false);
		}
	}
}
