/*
 * When the player enters this trigger, it asks RoadSetting to move the next road segment ahead.
 */
using UnityEngine;

public class TriggerNextRoad : MonoBehaviour
{

	void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
           
            RoadSetting.Instance.SetNextRoad();      
        }      
	}
}
