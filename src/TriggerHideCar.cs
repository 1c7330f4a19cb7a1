/*
 * Clears objects entering this trigger by tag. AI cars and props return to their pools, and
 * add-time pickups are just deactivated.
 */
using UnityEngine;

public class TriggerHideCar : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
    {
		if(col.tag=="AI")
		{
            PoolW.Instance.HideAICar(col.gameObject);
		}

		if(col.tag=="Prop")
		{
            PoolManager.Instance.HideObject(col.gameObject);
		}
        if (col.tag == "AddTime")
        {
            col.gameObject.SetActive(false);
        }
	}
}
