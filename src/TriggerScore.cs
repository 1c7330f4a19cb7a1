/*
 * Detects the player overtaking AI cars.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour
{
    AudioSource audioSource;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Registers this object with GameMgr before the scale change below uses that reference.
        GameMgr.Instance.triggerScoreCar = this.gameObject;
        audioSource.clip = ResManager.Instance.LoadPrefab("Audio/CC") as AudioClip;

        if (GameMgr.Instance.lineCarControl != null)
        {
            if (!GameMgr.Instance.lineCarControl.isMoto)
            {
                // A moto narrows the trigger to 0.6 on x. Any other vehicle keeps full width.
                GameMgr.Instance.triggerScoreCar.transform.localScale = new Vector3(1, 1, 1);

            }
            else
            { 
                GameMgr.Instance.triggerScoreCar.transform.localScale = new Vector3(.6f, 1, 1);
            }
        }

    }

    void OnTriggerExit(Collider col)
    {
        // Counts as a pass only when an AI car leaves the trigger at speed 80 or more and the game
        // is not over. The car's x position is reported to GameMgr.
        if (col.tag == "AI" && GameMgr.Instance.currentSpeed >= 80&&!GameMgr.Instance.over)
        {
            GameMgr.Instance.ShowPass(col.transform.position.x);
            audioSource.Play();
        }
    }
}
