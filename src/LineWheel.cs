/*
 * While skiding is set, each physics step adds a skid mark at the wheel through the Skidmarks
 * given to Init, passing each returned index into the next call. Init must run first.
 */
using UnityEngine;

public class LineWheel : MonoBehaviour {
  public bool skiding;
  [HideInInspector]
  public Skidmarks skidmarks;

  protected int lastSkidmark = -1;

	// Use this for initialization
  public void Init(Skidmarks skidmarks)
  {
    this.skidmarks = skidmarks;
  }

  void FixedUpdate()
  {
    SkidMarks();
  }

	
  void SkidMarks()
  {
    
    if (skiding)
    {

      lastSkidmark = skidmarks.AddSkidMark(transform.position, Vector3.up, 1f, lastSkidmark);

    }
    else
    {
      // Resetting to -1 means the next skid starts without a previous mark.
      lastSkidmark = -1;
    }
  

  }

  public void StopAudio()
  {
    if (skidmarks.audio.isPlaying)
    {
      skidmarks.audio.Stop ();
    }
  }


}
