/*
 * Base for MonoBehaviours that exposes the most recently awakened instance of T as a static
 * property.
 */
using UnityEngine;


public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { private set; get; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }

}
