/*
 * Plays background music, one-shot effects and a looping effect through three AudioSources that it
 * adds to its own GameObject. Clips are loaded from ResManager under ResDir plus a name, and the
 * mute flag gates every play call. Start hands the button and music sources to SetManager's audio
 * list, applies the saved mute setting and starts the BGM0 track.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public const string STR_MUTE = "Mute";
    public static SoundManager Instance;
    private bool mute;
    private AudioSource btnAudioSource;
    public AudioSource loopAudioSource;
    public AudioSource musicAudioCSource;
    public string ResDir;

    private void Awake()
    {
        if (SoundManager.Instance != null)
            return;
        SoundManager.Instance = this;
        this.musicAudioCSource = this.gameObject.AddComponent<AudioSource>();
        this.btnAudioSource = this.gameObject.AddComponent<AudioSource>();
        this.loopAudioSource = this.gameObject.AddComponent<AudioSource>();
        this.musicAudioCSource.loop = true;
        this.musicAudioCSource.playOnAwake = false;
        this.btnAudioSource.loop = false;
        this.btnAudioSource.playOnAwake = false;
        this.btnAudioSource.volume = 1f;
        // Looping for this source is switched on by PlayLoopAudio and off again by StopLoopAudio.
        this.loopAudioSource.loop = false;
        this.loopAudioSource.playOnAwake = false;
        this.loopAudioSource.volume = 1f;
    }

    private void Start()
    {
        // The loop source is not added, so only these two sources are visible to SetManager.
        SetManager.Instance.audioList.Add(this.btnAudioSource);
        SetManager.Instance.audioList.Add(this.musicAudioCSource);
        // Because mute is applied before PlayBGM, a muted start loads BGM0 as the clip without
        // playing it.
        this.Mute = SetManager.Instance.SoundMute;
        this.PlayBGM("BGM0");
    }

    public void PlayAudio(string name)
    {
        if (this.Mute)
            return;
        AudioClip audioClip = ResManager.Instance.LoadPrefab(this.ResDir + name) as AudioClip;
        if (audioClip != null)
        {
            // All effects share the single button source, so a new effect cuts off one that is
            // still playing.
            this.btnAudioSource.clip = audioClip;
            this.btnAudioSource.Play();
        }
        else
            Debug.LogError("path!");
    }

    public void PlayAudio(string name, Vector3 pos)
    {
        if (this.Mute)
            return;
        AudioClip audioClip = ResManager.Instance.LoadPrefab(this.ResDir + name) as AudioClip;
        // PlayClipAtPoint plays from a temporary source at pos, so overlapping calls don't cut
        // each other off and no shared source is touched.
        if (audioClip != null)
            AudioSource.PlayClipAtPoint(audioClip, pos);
        else
            Debug.LogError("path!");
    }

    public void PlayLoopAudio(string name)
    {
        if (this.Mute)
            return;
        AudioClip audioClip = ResManager.Instance.LoadPrefab(this.ResDir + name) as AudioClip;
        if (audioClip != null)
        {
            // Looping is set on each call because StopLoopAudio clears it.
            this.loopAudioSource.loop = true;
            this.loopAudioSource.clip = audioClip;
            this.loopAudioSource.Play();
        }
        else
            Debug.LogError("路径存在错误");
    }

    public void StopLoopAudio()
    {
        this.loopAudioSource.loop = false;
        this.loopAudioSource.Stop();
    }

    public float BGMVolume
    {
        get
        {
            return this.musicAudioCSource.volume;
        }
        set
        {
            this.musicAudioCSource.volume = value;
        }
    }

    public bool Mute
    {
        get
        {
            return this.mute;
        }
        set
        {
            // Muting stops the music and clears its clip, and stops the loop sound. Unmuting does
            // not restart music; PlayBGM(name) must be called again.
            this.mute = value;
            if (!value)
                return;
            this.StopBGM();
            this.StopLoopAudio();
        }
    }

    public bool isBGMPlaying()
    {
        return this.musicAudioCSource.isPlaying;
    }

    public void PlayBGM(string name)
    {
        AudioClip audioClip = ResManager.Instance.LoadPrefab(this.ResDir + name) as AudioClip;
        // The clip is set even while muted, so the parameterless PlayBGM can start it later. If
        // loading fails, the previous clip stays and is played.
        if (audioClip != null)
            this.musicAudioCSource.clip = audioClip;
        else
            Debug.LogError("path!");
        if (this.Mute)
            return;
        this.musicAudioCSource.Play();
    }

    public void StopBGM()
    {
        // Clearing the clip makes a later parameterless PlayBGM do nothing until a named track is
        // loaded again.
        this.musicAudioCSource.clip = null;
        this.musicAudioCSource.Stop();
    }

    public void PlayBGM()
    {
        // When not muted, this replays the current clip from the start; with mute on, it only
        // stops playback.
        if (!this.musicAudioCSource.clip)
            return;
        if (!this.Mute)
            this.musicAudioCSource.Play();
        else
            this.musicAudioCSource.Stop();
    }
}
