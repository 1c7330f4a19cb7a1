using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car's front zone: keeps the AI cars inside it, and shows its star as TriggerStar does.
/// </summary>
public class TriggerStarFont : MonoBehaviour
{
    public GameObject prefab;

    public List<GameObject> cars = new List<GameObject>();

    void Start()
    {
        prefab.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
            cars.Add(col.gameObject);
        }
        if (col.tag == "AI" || col.tag == "Wall" || col.tag == "Police")
        {
            prefab.SetActive(true);
            prefab.transform.position = transform.position;
        }
    }

    void OnTriggerExit(Collider col)
    {
        cars.Remove(col.gameObject);
        if (col.tag == "AI" || col.tag == "Wall" || col.tag == "Police")
        {
            prefab.SetActive(false);
        }
    }

    /// <summary>
    /// True for an AI car inside the zone.
    /// </summary>
    public bool Check(GameObject car)
    {
        return cars.Contains(car);
    }
}
