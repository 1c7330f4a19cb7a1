/*
 * Drives one traffic car: AIUpdate runs only when something calls it, moves the car forward either
 * straight or with timed lane changes, and every 0.2 s probes ahead and behind to slow down or
 * speed up. BeforeGetObject rerolls speed, change timer and driving mode each time a car is
 * prepared. On two-way maps both it and Start face lanes One and Two opposite to lanes Three and
 * Four. Lane targets come from the shared RoadSetting lane x positions.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 车辆行驶方式 可以垂直行驶 或者变换车道行驶
/// </summary>
public enum AIType{Vertical,Chanage}

public class CarAI : AI {

	//行驶方式
	public AIType type = AIType.Vertical;

	public Way way = Way.One;
	/// <summary>
	/// Lane centre x positions from RoadSetting, indexed 0 to 3 in the order of lanes One to Four,
	/// as RandomWay reads them.
	/// </summary>
	private float[] roadWay;

	public float speed = 0f;
	/// <summary>
	/// 车辆行驶时间
	/// </summary>
	private float timer = 0f;
	/// <summary>
	/// 车辆行驶时间到达此数值换车道
	/// </summary>
	private float restimer = 0f;
	/// <summary>
	/// 是否正在换车道
	/// </summary>
	private bool change = false;
	/// <summary>
	/// 刚体
	/// </summary>
	private Rigidbody rig;


	/// <summary>
	/// 新 车道
	/// </summary>
	public Way newWay;

	private GameObject lightRed;
	private GameObject lightYellow;

	private Vector3 dir = Vector3.zero;
	/// <summary>
	/// Target x of the lane being changed into; MoveChange keeps sliding until the car is within
	/// 0.2 of it.
	/// </summary>
	public float temp = 0f;

	public bool addSpeed;
	public bool minSpeed;

	/// <summary>
	/// Raycast mask covering layers 2, 10 and 13 only, used by RayHit.
	/// </summary>
	LayerMask lm = 1 << 2 | 1 << 10 | 1 << 13;

	private float t = 0;

	/// <summary>
	/// Setting false freezes physics by making the rigidbody kinematic and disables the component;
	/// true restores both.
	/// </summary>
	public bool State{
		set
		{
			rig.isKinematic = !value;
			enabled = value;
		}
	}

	void Awake(){
		roadWay = RoadSetting.Instance.roadWay;
		rig  = GetComponent<Rigidbody> ();
	}

	void Start () {

		if (MapManager.Instance.currentMap.gameWay == GameWay.Two) {
			if (way == Way.One || way == Way.Two) {
				transform.eulerAngles = new Vector3 (0, 180, 0);
			} else {
				transform.eulerAngles = new Vector3 (0, 0, 0);
			}
		}
	}
	
	public void AIUpdate(){
		switch (type) {
		case AIType.Vertical:
			MoveVertical ();
			break;
		case AIType.Chanage:
			MoveChange ();
			break;
		}
		// Probes are throttled: t accumulates frame time, and once it passes 0.2 s RayHit runs and
		// t restarts from zero.
		t += Time.deltaTime;
		if (t > 0.2f) {
			t = 0;
			RayHit ();
		}
		// Both flags can be set at once, in which case the two 10-per-second changes cancel out.
		if (addSpeed) {
			speed += Time.deltaTime * 10;
		}
		if (minSpeed) {
			speed -= Time.deltaTime * 10;
		}
	}
	public void BeforeGetObject(){
		speed = Random.Range (GameMgr.Instance.aiSpeed, GameMgr.Instance.aiSpeed + 10);
		// Int overload, so the first lane change comes after 6 to 9 whole seconds.
		restimer = Random.Range (6, 10);
		timer = 0;
		//行驶方式
		switch (Random.Range (0, 2)) {
		case 1:
			type = AIType.Chanage;
			break;
		case 0:
			type = AIType.Vertical;
			break;
		}
		// Police mode overrides the coin flip, so no car changes lanes.
		if (GameMgr.Instance.police) {
			type = AIType.Vertical;
		}
		if (MapManager.Instance.currentMap.gameWay == GameWay.Two) {
			if (way == Way.One || way == Way.Two) {
				transform.eulerAngles = new Vector3 (0, 180, 0);
			} else {
				transform.eulerAngles = new Vector3 (0, 0, 0);
			}
		}

	}

	/// <summary>
	/// 垂直行走方式
	/// </summary>
	void MoveVertical(){
		transform.Translate (Vector3.forward * speed * Time.deltaTime);	
	}

	/// <summary>
	/// 变换车道行走方式
	/// </summary>
	void MoveChange(){
		timer += Time.deltaTime; 
		if (timer >= restimer) {
			change = true;
			// A large value keeps the timer check from firing again during the manoeuvre; it is
			// replaced with 3 or 4 seconds once the car reaches the lane.
			restimer = 10000; 	
			RandomWay ();

		} 
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
		if (change) {
			// Sideways correction with a 0.2 dead band: x 3.0 and temp 2.0 give 1.0 >= 0.2, so the
			// car shifts; once the gap falls between -0.2 and 0.2 the change ends and the timer
			// restarts.
			if (transform.position.x - temp >= 0.2f) {
				transform.Translate (-transform.right * Time.deltaTime * 0.25f);
			} else if (transform.position.x - temp < -0.2f) {
				transform.Translate (transform.right * Time.deltaTime * 0.25f);
			} else {
				change = false;
				timer = 0;
				restimer = Random.Range (3, 5);
			}

		} 
		 

	}

	/// <summary>
	/// 随机获取另外一条车道
	/// </summary>
	void RandomWay(){
		int r; 
		// On two-way maps the car stays on its own side: One and Two swap only with each other,
		// Three and Four likewise, and either of the pair may be picked, including the current
		// lane.
		if (MapManager.Instance.currentMap.gameWay == GameWay.Two) {
			r = Random.Range (0, 2);
			if (way == Way.One || way == Way.Two) {
				switch (r) {
				case 0:
					way = Way.One;
					temp = roadWay [0];
					break;
				case 1:
					way = Way.Two;
					temp = roadWay [1];
					break;
				}
			} else if (way == Way.Three || way == Way.Foure) {
				switch (r) {
				case 0:
					way = Way.Three;
					temp = roadWay [2];
					break;
				case 1:
					way = Way.Foure;
					temp = roadWay [3];
					break;
				}
			}
		} else {
			// Otherwise any of the four lanes may be chosen, including the current one, and r
			// doubles as the roadWay index.
			r = Random.Range (0, 4);
			switch (r) {
			case 0:
				way = Way.One;
				break;
			case 1:
				way = Way.Two;

				break;
			case 2:
				way = Way.Three;

				break;
			case 3:
				way = Way.Foure;

				break;
			}
			temp = roadWay [r];
		}
	}

	public void YellowLight(){
		StartCoroutine (Yellow ());
	}
	IEnumerator Yellow(){
		for (int i = 0; i < 4; i++) {
			lightYellow.SetActive (true);
			yield return new WaitForSeconds (0.1f);
			lightYellow.SetActive (false);
		}
	}

	void RayHit() {
		RaycastHit hit;
		// 10-unit rays along the car's forward axis: a hit ahead sets minSpeed, a hit behind sets
		// addSpeed, and a miss clears the flag.
		if (Physics.Raycast (transform.position, transform.forward, out hit, 10, lm)) {
			minSpeed = true;
		}else{
			minSpeed = false;
		}
		if (Physics.Raycast (transform.position, -transform.forward, out hit, 10, lm)) {
			addSpeed = true;
		}else{
			addSpeed = false;
		}
	}
}
