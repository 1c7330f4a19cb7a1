/*
 * Checks trigger entries for objects tagged AI and takes no action on them.
 */
using UnityEngine;

public class ScoreTirgger : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.tag=="AI")
        {
        }
    }
}
