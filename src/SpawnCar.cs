/*
 * Spawns pooled AI cars at this point on a random timer. An outside caller advances the timer by
 * calling Spawn each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCar : MonoBehaviour
{
	float timer;
	float restime;

	public  Way way ;
	bool can=true;
    List<GameObject> aiList = new List<GameObject>();

	void Awake()
	{
		restime=UnityEngine.Random.Range(2f,3f);
	}

	public void Spawn()
	{
		timer+=Time.deltaTime;
		// The can flag blocks spawning while any AI car is still inside this spawn point's
		// trigger.
		if(timer>restime&&can)
		{	
			// At the AI cap nothing spawns, but the timer below still resets and waits again.
			if(PoolW.Instance.caraiActive.Count<GameMgr.Instance.aiNum)
			{
				CarAI ai = PoolW.Instance.GetAICar();
				ai.transform.position=transform.position;
				ai.transform.rotation=transform.rotation;
                ai.way = way;
                ai.BeforeGetObject();
			}
			timer=0;
			restime=UnityEngine.Random.Range(2f,5f);
		}
	}

	void OnTriggerEnter(Collider col)
	{
        if (col.tag == "AI")
        {
            can = false;
            aiList.Add(col.gameObject);
        }
	}
	void OnTriggerExit(Collider col)
	{
		if(col.tag=="AI")
        {
            aiList.Remove(col.gameObject);
            // A list rather than a flag handles several overlapping cars. Spawning resumes only
            // after the last one leaves, with a shorter 1–2 s delay.
            if (aiList.Count == 0)
            { 
			    can = true;
                timer=0;
		        restime=UnityEngine.Random.Range(1f,2f);
            }
        }
	}
}
