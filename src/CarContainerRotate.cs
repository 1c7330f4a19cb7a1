/*
 * Spins this object around its vertical axis at speed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class CarContainerRotate : MonoBehaviour {

	public float speed;
	void Update () {
		transform.Rotate (Vector3.up * Time.deltaTime * speed);
	}
}
