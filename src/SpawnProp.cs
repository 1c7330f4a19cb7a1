/*
 * Drops a random pooled prop at this point whenever accumulated time passes a random delay. The
 * first delay is 5–10 s and later ones are 0.3–10 s.
 */
using UnityEngine;

public class SpawnProp : MonoBehaviour
{
	float restime;
	float time;

	string[] prefabName ={ "Prop0","Prop1","Prop2"};

	void Awake()
	{
		restime=UnityEngine.Random.Range(5f,10f);
	}

	public void Spawn()
	{
		time+=Time.deltaTime;
		if(time>restime)
		{
				// Integer Range excludes the upper bound, so the index is 0, 1 or 2.
				GameObject go= PoolManager.Instance.GetObject(prefabName [UnityEngine.Random.Range( 0, 3 )]);
                go.transform.position = transform.position;
                go.transform.rotation = transform.rotation;
				restime=UnityEngine.Random.Range(0.3f,10);
			time=0;
		}
	}
}
