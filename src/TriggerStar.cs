/*
 * Shows the prefab at this object's position while an AI, Wall or Police tagged collider is inside
 * the trigger, and hides it again as soon as any such collider leaves.
 */
using UnityEngine;

public class TriggerStar : MonoBehaviour {

	public GameObject prefab;
	// Use this for initialization
	void Start () {
		prefab.SetActive (false);
	}
	
	void OnTriggerEnter(Collider col){
		if (col.tag == "AI" || col.tag == "Wall" || col.tag == "Police") {
			if (!prefab.activeSelf) {
				prefab.SetActive (true);
			}
			prefab.transform.position = transform.position;
		}
	}
	void OnTriggerExit(Collider col){
		if (col.tag == "AI" || col.tag == "Wall" || col.tag == "Police") {
			prefab.SetActive (false);
		}
	}
}
