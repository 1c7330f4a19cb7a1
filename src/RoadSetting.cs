/*
 * Recycles a ring of road segments. Each SetNextRoad call moves the current segment one distance
 * along z, forward or, when b is set, backward, then advances a wrapping index. The track never
 * needs new segments.
 */
using UnityEngine;

public class RoadSetting : MonoBehaviour
{
    public static RoadSetting Instance;

    public GameObject[] roads;
    public float[] roadWay;
    int currentRoad = 0;
    private float temp;
    public float distance;
    GameObject map1, map2;
    private Vector3 v;
    public bool b = false;

    void Awake()
    {
        Instance = this;
        v = Vector3.zero;
    }

	public void SetNextRoad()
    {
        if (roads.Length > 4)
        {
            for (int i = 0; i < roads.Length; i++)
            {
                roads[i].gameObject.SetActive(true);
            }
            // With more than four roads, everything is shown except the segment about to move and
            // the one before it. At index 0, the one before it is the last segment.
            roads[currentRoad].gameObject.SetActive(false);

            if (currentRoad - 1 < 0)
            {
                roads[roads.Length - 1].gameObject.SetActive(false);
            }
            else
            {
                roads[currentRoad - 1].gameObject.SetActive(false);
            }
        }

        if (b)
        {
            v.z = roads[currentRoad].transform.localPosition.z - distance;
        }
        else
        {
            v.z=roads[currentRoad].transform.localPosition.z + distance;
        }
        // v keeps x and y at zero, so the moved segment is also placed at local x=0, y=0. Example:
        // z=200 with distance=600 puts it at z=800.
        roads[currentRoad].transform.localPosition = v;

        currentRoad++;
        // Wraps back to the first segment after the last one, so the ring cycles forever.
        if (currentRoad > roads.Length - 1)
            currentRoad = 0;
	}
}
