/*
 * Holds four user settings, loading each from PreviewLabs.PlayerPrefs when constructed, with a
 * default when none is stored. Each property setter updates its cached field, stores the value
 * under its key constant and flushes, so a change is saved immediately.
 */
using UnityEngine;

public class Set
{
	/// <summary>
	/// Storage keys; changing any string makes previously saved values unreachable, so their
	/// defaults apply again.
	/// </summary>
	public const string STR_MUTE = "Mute";
    public const string STR_MIRRORS = "STR_MIRRORS";
    public const string STR_CONTROL = "STR_CONTROL";
    public const string STR_CAMERA = "STR_CAMERA";


	public bool isFirst;

	
	private bool mute;
    private bool useMirrors;
    private int controlType;
    private int cameraPoint;


	public Set()
	{
        mute = PreviewLabs.PlayerPrefs.GetBool(STR_MUTE, false);
        // Mirrors default to on when nothing is stored.
        useMirrors = PreviewLabs.PlayerPrefs.GetBool(STR_MIRRORS, true);
        controlType = PreviewLabs.PlayerPrefs.GetInt(STR_CONTROL, 0);
        // Assigns through the property rather than the field, so every construction also writes
        // and flushes the camera value.
        CameraPoint = PreviewLabs.PlayerPrefs.GetInt(STR_CAMERA, 0);
	}

    #region properties declarations
    public bool UseMirrors
    {
        get
        {
            return useMirrors;
        }
        set
        {
            useMirrors = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MIRRORS, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    public bool Mute
    {
        get
        {
            return mute;
        }
        set
        {
            mute = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MUTE, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    public int ControlType
    {
        get
        {
            return controlType;
        }
        set
        {
            controlType = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CONTROL, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    public int CameraPoint
    {
        get
        {
            return cameraPoint;
        }
        set
        {
            cameraPoint = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CAMERA, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    #endregion
}
