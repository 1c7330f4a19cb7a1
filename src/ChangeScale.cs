using UnityEngine;

/// <summary>
/// While enabled, its object pulses in size about its own scale.
/// </summary>
public class ChangeScale : MonoBehaviour
{
    public float speed = 6f;
    public float amplitude = 0.2f;

    Vector3 scale;
    float timer;

    void Awake()
    {
        scale = transform.localScale;
    }

    void Update()
    {
        timer += Time.deltaTime;
        transform.localScale = scale * (1 + amplitude * Mathf.Abs(Mathf.Sin(timer * speed)));
    }
}
