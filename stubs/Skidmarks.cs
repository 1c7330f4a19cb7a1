// Stand-in for the Skidmarks component, written from its callers (LineWheel, LineCarControl,
// GameMgr). It keeps each mark section in a fixed ring, linked to the section before it, and plays
// the skid sound on `audio` while marks are being added. Drawing the marks is a renderer's work
// and is not rebuilt.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public AudioSource audio;
    public int maxMarks = 1024;

    public struct MarkSection
    {
        public Vector3 position, normal;
        public float intensity;
        public int lastIndex;
    }

    MarkSection[] marks;
    int next;

    /// <summary>Stores a section (lastIndex: the section it continues, or -1) and returns its index.</summary>
    public int AddSkidMark(Vector3 position, Vector3 normal, float intensity, int lastIndex)
    {
        if (marks == null) marks = new MarkSection[maxMarks];
        if (audio != null && !audio.isPlaying) audio.Play();
        int index = next;
        marks[index] = new MarkSection { position = position, normal = normal, intensity = Mathf.Clamp01(intensity), lastIndex = lastIndex };
        next = (next + 1) % maxMarks;
        return index;
    }
}
