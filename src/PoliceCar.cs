/*
 * Chases the player's car. Each frame it either eases its speed toward the player's while well
 * ahead, or accelerates and, every 0.2 s, casts one forward ray per lane to find the emptiest
 * lane. Calu turns those ray distances into a target lane x. Move then drives forward, slides
 * toward that lane or toward the player's x depending on the gap, spins wheels and lights, and
 * tilts the body by the steer value.
 */
using UnityEngine;
using System.Collections;

public class PoliceCar : MonoBehaviour {
	
	public Transform road;
	public Transform body;
	public Transform Wheel1;
	public Transform Wheel2;
	public Transform BlueLight;
	public Transform RedLight;

	public Transform[] roadWays;
	public float speed = 0f;
	public float angle = 0;
	public float angleSpeed;
	public float gotoRoad = 0f;
	public int roadId = 0;
	private bool b;
	private bool change;

	/// <summary>
	/// One hit slot per lane ray, so roadWays must hold at most four entries.
	/// </summary>
	RaycastHit[] hit = new RaycastHit[4];
	/// <summary>
	/// Lead threshold with hysteresis: it stays 10 until the car gets more than 10 ahead, then
	/// becomes 0, so speed keeps tracking the player until the car falls back level.
	/// </summary>
	float d = 10f;
	float t ;
	public LineCarControl player;

	float steer;
	/// <summary>
	/// First lane index Calu considers; 2 on two-way maps, so only lanes 2 and 3 are candidates.
	/// </summary>
	int ro = 0;
	LayerMask lm = 1 << 2 | 1 << 10 | 1 << 13;
	public AudioSource audio;

	float dis;
	// Use this for initialization
	void Start () {
		if (MapManager.Instance.currentMap.gameWay == GameWay.Two) {
			ro = 2;
		} else {
			ro = 0;
		}
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {	
		player = GameMgr.Instance.lineCarControl;
		if (transform.position.z > player.transform.position.z + d) {
			
			// A player CurrentSpeed of 100 gives a target of 100*0.277-2 = 25.7, and each frame
			// closes a Time.deltaTime fraction of the gap.
			speed =  Mathf.Lerp (speed, GameMgr.Instance.lineCarControl.CurrentSpeed * 0.277f - 2, Time.deltaTime);
			d = 0;
		} else {
			d = 10;
			speed += Time.deltaTime * 5;

			// Moves the road object to 2 units behind the car, keeping the road's own x.
			Vector3 roads = transform.position;
			roads.x = road.transform.position.x;
			roads.z = transform.position.z - 2; 
			road.position = roads;
			t += Time.deltaTime;
			if (t > 0.2f) {
				t = 0;
				RayHit ();
			}
		}
		Calu ();
		Move ();
	}
	int Calu(){
		// Picks the candidate with the longest ray hit and keeps the lower index on ties:
		// distances [5,40,12,40] with ro 0 give index 1.
		float max = hit [ro].distance;
		int index = ro;
		for (int i = ro; i < hit.Length; i++) {
			if (hit [i].distance > max) {
				max = hit [i].distance;
				index = i;
			}
		}
		gotoRoad = roadWays [index].position.x;
		dis = hit [index].distance;		
		roadId = index;
		return index;
	}
	void Move(){
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
		Wheel1.transform.Rotate (Vector3.right, speed);
		Wheel2.transform.Rotate (Vector3.right, speed);
		BlueLight.transform.Rotate (Vector3.up, 10);
		RedLight.transform.Rotate (Vector3.up, 10);

		// Within 20 units ahead of the player it changes lanes at a fixed 5 units per second;
		// further ahead it steers toward the player's x at a tenth of its own speed.
		if (transform.position.z < player.transform.position.z + 20) {
			if (transform.position.x - gotoRoad >= 0.2f) {
				transform.Translate (-transform.right * Time.deltaTime * 5);				
				steer = -1f;
			} else if (transform.position.x - gotoRoad <= -0.2f) {
				transform.Translate (transform.right * Time.deltaTime * 5);
				steer = 1;
			} else {
				steer = 0;
			}
		} else {
			if (transform.position.x - player.transform.position.x >= 0.2f) {
				transform.Translate (-transform.right * Time.deltaTime * speed * 0.1f);
				steer = Mathf.Lerp (steer, -1, Time.deltaTime * 2);
			} else if (transform.position.x - player.transform.position.x <= -0.2f) {
				transform.Translate (transform.right * Time.deltaTime * speed * 0.1f);
				steer = Mathf.Lerp (steer, 1, Time.deltaTime * 2);
			} else {
				steer = Mathf.Lerp (steer, 0, Time.deltaTime * 2);
			}
		}
		Quaternion target = Quaternion.Euler (0, steer * angle, 0);
		body.rotation = Quaternion.Lerp (body.rotation, target, Time.deltaTime * angleSpeed);
	}		
	/// <summary>
	/// 往前射线测距离	
	/// </summary>
	void RayHit() {		
		for (int i = 0; i < roadWays.Length; i++) {			
			if (Physics.Raycast (roadWays[i].position,Vector3.forward, out hit[i], 1000, lm)) {				
				Debug.DrawRay (roadWays [i].position, Vector3.forward * hit[i].distance, Color.red);			
			}
		}
	}
	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "AI"){
			
		}
	}
	IEnumerator HideCar(GameObject go){
		go.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		go.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		go.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		go.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		// After the object blinks off and on twice, 0.2 s apart, it is handed back to the pool.
		PoolW.Instance.HideAICar (go);
	}
}
