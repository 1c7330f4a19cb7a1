using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI车辆对象池: the traffic cars of one race, driving (caraiActive) or idle (caraiNoActive).
/// </summary>
public class PoolW : Single<PoolW>
{
    public List<CarAI> caraiActive = new List<CarAI>();
    public List<CarAI> caraiNoActive = new List<CarAI>();

    GameObject[] ais;

    /// <summary>
    /// Starts a race's pool; the cars of the last race went with its scene.
    /// </summary>
    public void Init(GameObject[] ais)
    {
        this.ais = ais;
        caraiActive.Clear();
        caraiNoActive.Clear();
    }

    /// <summary>
    /// An idle car, or a new one from a random prefab, shown and listed as driving.
    /// </summary>
    public CarAI GetAICar()
    {
        CarAI ai;
        if (caraiNoActive.Count > 0)
        {
            ai = caraiNoActive[0];
            caraiNoActive.RemoveAt(0);
        }
        else
        {
            GameObject go = Object.Instantiate(ais[Random.Range(0, ais.Length)]);
            ai = go.GetComponent<CarAI>();
        }
        ai.gameObject.SetActive(true);
        caraiActive.Add(ai);
        return ai;
    }

    public void HideAICar(GameObject go)
    {
        CarAI ai = go.GetComponent<CarAI>();
        go.SetActive(false);
        if (caraiActive.Remove(ai))
        {
            caraiNoActive.Add(ai);
        }
    }
}
