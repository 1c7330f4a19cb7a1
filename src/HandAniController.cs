/*
 * Animates the driver's hands for the LineCarControl on the same object: it eases the steering
 * value toward the car's steer input, and ChangeGear starts a timed shift that ends by setting
 * changeGearing. Motorcycles skip the animator and sound but still get changeGearing.
 */
using UnityEngine;

public class HandAniController : MonoBehaviour {
  LineCarControl carController;
  
  public Animator animator;
  
  public float steerInput;
  public float directionInput;
  float gearInput;
  bool _isShift;
  string driverSteeringParameter = "steer";
  string driverShiftingGearParameter = "shiftgear";

  void Awake()
  {
    animator = GetComponentInChildren<Animator>();
    carController = GetComponent<LineCarControl>();
  }

  void Update()
  {
    if (!carController.isMoto) {
      // The factor deltaTime * 5 is about 0.083 at 60 fps, so each frame closes about 8% of the
      // gap.
      steerInput = Mathf.Lerp (steerInput, carController.steerInput, Time.deltaTime * 5);
      animator.SetFloat (driverSteeringParameter, steerInput);
    }

    if (_isShift) {
      gearInput -= Time.deltaTime;
      // The timer starts at 1, so the shift ends after roughly 0.25 seconds.
      if (gearInput < 0.75f) {
        _isShift = false;
        carController.changeGearing = true;
        if (!carController.isMoto) {
          animator.SetBool (driverShiftingGearParameter, false);
          SoundManager.Instance.PlayAudio("gear");
        }
      }
    }
  }

  public void ChangeGear()
  {
    if (!carController.isMoto) {
      animator.SetBool (driverShiftingGearParameter, true);
    }
    // Calling again mid-shift restarts the timer.
    gearInput = 1;
    _isShift = true;
  }



}
