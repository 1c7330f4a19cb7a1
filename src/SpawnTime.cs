/*
 * Keeps one add-time pickup cycling. The pickup is created hidden, and every 5 s it is placed in a
 * random lane at this object's y and z, but only if it is not already active.
 */
using UnityEngine;

public class SpawnTime : MonoBehaviour
{
    [HideInInspector]
    public GameObject go;

    float timer;
    float[] roadWay;
    private Vector3 pos;

    [SerializeField]
    GameObject addTime;
    float restartime = 5;
    void Awake()
    {
        
    }
    void Start()
    {
        go = Instantiate(addTime);
        go.SetActive(false);

        // This is read in Start so that RoadSetting's Awake, which sets Instance, has already run.
        roadWay = RoadSetting.Instance.roadWay;
    }
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > restartime)
        {
            if (!go.activeSelf)
            {
                // Range(0, 4) picks lanes 0–3, so roadWay needs at least four entries.
                pos.x = roadWay[UnityEngine.Random.Range(0, 4)];
                pos.y = transform.position.y;
                pos.z = transform.position.z;
                go.SetActive(true);
                go.transform.position = pos;
                // The timer resets only after placing. While the pickup stays active, the check
                // repeats every frame.
                timer=0;
            }
        }
    }

}
