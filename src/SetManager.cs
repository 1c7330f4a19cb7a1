using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 设置管理: the settings of Set, and the audio sources and mirrors they apply to.
/// </summary>
public class SetManager
{
    public static SetManager Instance;

    public Set set;

    /// <summary>
    /// Sources muted and unmuted with SoundMute, besides SoundManager's own Mute.
    /// </summary>
    public List<AudioSource> audioList = new List<AudioSource>();

    /// <summary>
    /// Mirror objects shown or hidden by SetUseMirrors.
    /// </summary>
    public List<GameObject> mirrorList = new List<GameObject>();

    public SetManager()
    {
        Instance = this;

        set = new Set();
    }

    public bool SoundMute
    {
        get { return set.Mute; }
        set
        {
            set.Mute = value;
            for (int i = 0; i < audioList.Count; i++)
            {
                if (audioList[i])
                {
                    audioList[i].mute = value;
                }
            }
            if (SoundManager.Instance)
            {
                SoundManager.Instance.Mute = value;
            }
        }
    }

    public bool UseMirrors
    {
        get { return set.UseMirrors; }
        set { set.UseMirrors = value; }
    }

    public int ControlType
    {
        get { return set.ControlType; }
        set { set.ControlType = value; }
    }

    /// <summary>
    /// The camera view, kept as Set.CameraPoint.
    /// </summary>
    public int CameraType
    {
        get { return set.CameraPoint; }
        set { set.CameraPoint = value; }
    }

    public void SetUseMirrors(bool b)
    {
        for (int i = 0; i < mirrorList.Count; i++)
        {
            if (mirrorList[i])
            {
                mirrorList[i].SetActive(b);
            }
        }
    }
}
