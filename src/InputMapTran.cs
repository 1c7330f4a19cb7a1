/*
 * Pans this object by dragging, with momentum, inside a rectangle. OnPointerDown records the press
 * point, each OnDrag stores the pointer movement since the last event as a velocity, and Update
 * moves by that velocity, decays it and clamps the local position to the bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputMapTran : MonoBehaviour,IPointerDownHandler,IPointerUpHandler, IDragHandler {
    public float speed;
    Vector3 dir;

    Vector2 lastPos;

    bool up;

    public float imgX;
    public float imgx;
    public float imgY;
    public float imgy;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame keeps a fraction of 1 - deltaTime of the velocity. At 50 fps, (100,0) becomes
        // (98,0), so the motion fades out after a drag ends.
        dir = Vector3.Lerp(dir,Vector3.zero,Time.deltaTime);
        this.transform.Translate(dir*Time.deltaTime*speed);
        Vector3 vec = this.transform.localPosition;
        if (vec.x > imgX) {
            vec.x = imgX;
        }
        if (vec.x < imgx) {
            vec.x = imgx;
        }
        if (vec.y > imgY) {
            vec.y = imgY;
        }
        if (vec.y < imgy) {
            vec.y = imgy;
        }
        this.transform.localPosition = vec;

    }

    public void OnPointerDown(PointerEventData eventData) {
        lastPos = eventData.position;
    }



    public void OnPointerUp(PointerEventData eventData) {

    }

    public void OnDrag(PointerEventData eventData) {
        dir = eventData.position - lastPos;
        lastPos = eventData.position;
    }
}
