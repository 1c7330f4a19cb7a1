/*
 * Sets up a play session: Awake detaches the spawn parent and camera-follow objects from this
 * object, and Start spawns the selected car at this transform, registers it and its audio with the
 * managers, adds looping countdown and money-counter sounds when a SoundManager exists, then has
 * GameMgr init the player and load maps. Each frame then goes to GameMgr, and AI cars update in
 * FixedUpdate.
 */
using UnityEngine;


public class GamePlay : MonoBehaviour {
  public static GamePlay Instance;

  public SpawnParent spawnParent;

  public Transform CameraFollow3;

  public Vector3 follow;

  public Transform roads;

  public Transform[] roadWay;

  public AudioSource countDown;
  public AudioSource moneyCounter;

  Transform cameraTran;
  void Awake () {
    // Unparenting keeps these objects where they are in the world instead of moving with this
    // transform.
    spawnParent.transform.parent = null;
    CameraFollow3.transform.parent = null;
  }

  // Use this for initialization
  void Start () {
    // Instance is only set once Start runs, so it is not yet this object during any Awake.
    Instance = this;



    // The follow point sits 7 units above this object at a fixed z of 8.05; from a position of (2,
    // 0, 0) it is (2, 7, 8.05).
    follow.x = this.transform.position.x;
    follow.y = this.transform.position.y + 7f;
    follow.z = 8.05f;

    GameMgr.Instance.over = false;

    // The prefab index is the current car's id.
    GameObject go = Instantiate (GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject, this.transform.position, this.transform.rotation);
    spawnParent.play = go;

    GameMgr.Instance.lineCarControl = go.GetComponent<LineCarControl>();
    GameMgr.Instance.spawnParent = spawnParent;

    // This must come after lineCarControl is assigned two steps above.
    SetManager.Instance.audioList.Add (GameMgr.Instance.lineCarControl.lineCarAudio.source);

    if (SoundManager.Instance != null) {
      SoundManager.Instance.StopBGM();
      countDown = gameObject.AddComponent<AudioSource>();
      countDown.playOnAwake = false;
      countDown.loop = true;
      countDown.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "ClockTicking") as AudioClip;

      moneyCounter = gameObject.AddComponent<AudioSource>();
      moneyCounter.playOnAwake = false;
      moneyCounter.loop = true;
      moneyCounter.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "MoneyCounter") as AudioClip;
    }

    GameMgr.Instance.InitPlayer();

    GameMgr.Instance.LoadMaps();

  }
  

  // Update is called once per frame
  void Update () {

    GameMgr.Instance.GameUpdate();

  }

  void FixedUpdate()
  {
    // Count is read on each pass, so it follows the active list's size if that size changes.
    for (int i = 0; i < PoolW.Instance.caraiActive.Count; i++) {
      PoolW.Instance.caraiActive[i].AIUpdate();
    }
  }

  void LateUpdate()
  {

    GameMgr.Instance.GameLateUpdate();


  }



  
  public void CameraShake()
  {
    UIAnimation.Instance.StartShake(GameMgr.Instance.lineCarControl.cameraTransform, 1f, 0f);
  }
}
