/*
 * Collects every SpawnCar and SpawnProp below this object once at Awake. It forwards each SpawnCar
 * or SpawnProp call to all of them, so one caller can drive every spawn point per frame.
 */
using UnityEngine;

public class SpawnParent : MonoBehaviour
{
	[HideInInspector]
	public GameObject play;

	SpawnCar[] spawnCars;
	SpawnProp[] spawnProp;

	void Awake()
	{
		spawnCars=transform.GetComponentsInChildren<SpawnCar>();
		spawnProp=transform.GetComponentsInChildren<SpawnProp>();
	}	

	public void SpawnCar()
    {
        for (int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].Spawn();
        }
	}
	public void SpawnProp()
	{
		for(int i=0;i<spawnProp.Length;i++)
        {
            spawnProp[i].Spawn();
        }
	}
}
