using UnityEngine;
using System.Collections;
using PreviewLabs;

/// <summary>
/// Engine loop whose pitch follows LineCarControl.Revs; needs LineCarControl on the same object and
/// an assigned source.
/// </summary>
public class LineCarAudio : MonoBehaviour
{
    public AudioClip m_AudioClip;               // The clip to loop while the engine is running.
    private LineCarControl lineCarControl;          // Reference to the Car Controller, required to determine the pitch of the engine sound.
    public AudioSource source;                       // A reference to the audio source used to play engine sounds.
    private float pitch;                        // Used to modify the pitch of the audio source.
    public float p;
    public float pitchMultiplier = 1f;                // Used to modify the pitch of the audio source.
    public float pitchMin = 1f;                        // Used to modify the pitch of the audio source.
    public float pitchMax = 2f;                        // Used to modify the pitch of the audio source.
    WaitForSeconds ws = new WaitForSeconds(0.1f);
    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        lineCarControl = GetComponent<LineCarControl>();
        
        SetUpEngineAudioSource(m_AudioClip);
    }

    // Update is called every frame
    private void Update()
    {
        // Revs is expected in 0..1, so pitch lands between pitchMin and pitchMax before the clamp;
        // p adds the throttle offset set by LineCarControl.Move.
        pitch = lineCarControl.ULerp(pitchMin, pitchMax, lineCarControl.Revs);
        pitch = Mathf.Min(pitchMax, pitch);
        source.pitch = pitch * pitchMultiplier + p;

    }

    // sets up the engine audio source and starts playing it
    private void SetUpEngineAudioSource(AudioClip clip)
    {
        // set up the properties of the audio source
        source.playOnAwake = false;
        source.clip = clip;
        source.loop = true;
        // start the clip from a random point
        source.time = Random.Range(0f, clip.length);
        source.Play();
        source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    /// <summary>
    /// Briefly dips volume by 0.25 for 0.1 s to mark an upshift; the same amount is added back, so
    /// overlapping runs still net to zero.
    /// </summary>
    IEnumerator Change()
    {
        source.volume -= 0.25f;
        yield return ws;
        source.volume += 0.25f;
    }

    public void OnGearChange(int gear, bool up)
    {
        // No dip when arriving in first gear or on a downshift.
        if (up && gear != 1)
        {
            StartCoroutine(Change());
           
     
        }
        // Gears outside 1..5 keep the previous multiplier.
        switch (gear)
        {
            case 1:
                pitchMultiplier = 0.6f;
                break;
            case 2:
                pitchMultiplier = 0.75f;
                break;
            case 3:
                pitchMultiplier = 0.7f;
                break;
            case 4:
                pitchMultiplier = 0.75f;
                break;
            case 5:
                pitchMultiplier = 0.8f;
                break;
        }
    }
}
