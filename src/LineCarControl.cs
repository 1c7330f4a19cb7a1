//引用
using UnityEngine;
using UnityEngine.SceneManagement;
using PreviewLabs;
//汽车类
public class LineCarControl : MonoBehaviour
{
    //是否是摩托车
    public bool isMoto;
    //摄像机位置
    public Transform cameraTransform;
    //第3视角
    public Transform cameraFollow1;
    //第1视角
    public Transform cameraFollow2;
    //第2视角
    public Transform cameraFollow3;
    //摄像机的集合对象
    public Transform cameraContnier;
    //摄像机自带的后期特效脚本
    public SimpleColorCorrection simpleColorCorrection;
    //摄像机
    [HideInInspector]
    public Camera carCamera;
    //车里的灯
    public GameObject carLight;
    /// <summary>
    /// Looked up in Awake as the child "Light" and destroyed there outside the "Garage" scene.
    /// </summary>
    private GameObject light;
    //后视镜
    public GameObject backCamera;
    //阴影
    public Transform shadowTran;
    //第1视角时的脚本
    public TriggerStar[] ts;
    //第3视角时的脚本
    [HideInInspector]
    public TriggerStarFont tsf;
    //声音脚本
    [HideInInspector]
    public LineCarAudio lineCarAudio;
    //手扶摆动脚本
    [HideInInspector]
    public HandAniController handAniController;
    //刚体组件
    [HideInInspector]
    public Rigidbody rigi;
    //碰撞器组件
    [HideInInspector]
    public Collider collider;
    //身体
    public Transform Body;
    //手
    [SerializeField]
    private GameObject hand;
    //刹车灯光
    public GameObject rearLight;
    //外界光（在游戏默认关闭）
    [HideInInspector]
    public GameObject fontLight;
    //漂移脚本
    public LineWheel leftSkid;           
    public LineWheel rightSkid;
    //车轮网格
    public Transform[] wheelMesh;

	//方向盘变换
	public Transform steeringWheel;
    //方向盘角度变换
    float steeringRotationX;
    //速度的指针
    public Transform speedPointer;
    //档处的指针
    public Transform gearPointer;
    //车发动机的声音
    [HideInInspector]
    public AudioSource fullAudioSource;
    //车喷火
    public GameObject flame;
    //车速
    public float CurrentSpeed;
    /// <summary>
    /// Set to 1 while the boost (useFull) is running and back to 0 when fuel runs out; it is added
    /// into tiltWeight so boosting tilts the body as fully as holding the accelerator.
    /// </summary>
    int full;
    /// <summary>
    /// Forward speed in metres per second. CurrentSpeed and MaxSpeed are in km/h, so conversions
    /// use 3.6 and 0.27778.
    /// </summary>
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;
    [HideInInspector]
    public float Fuel;
    [HideInInspector]
    public float MaxSpeed;
    //是否启动
    [HideInInspector]
    public bool start;
    //加速
    [HideInInspector]
    public float acc;
    //档位
    public int m_GearNum;         // The current gear num.
    /// <summary>
    /// Smoothed in CalculateGearFactor and read by CalculateRevs and SetPointerAngle, so revs and
    /// the gear needle glide instead of jumping on a shift.
    /// </summary>
    float m_GearFactor;          // A value between 0 and 1 that represents how between gear grind points the current revs are.
    public float Revs;            // The engines revs, 0 is min revs, 1 is max revs.
    //车身歪斜轴
    float overZ;
    //加速时摄像机后退
    [HideInInspector]
    public bool useFull;
    //车身倾斜参数
    public int bodyRotationY;
    public int bodyRotationX;
    public float bodyRotationZ;
    //引擎声音参数
    public float pitch;
    //参数
    float cameraMaxZ;
    float targetCameraZ;
    float targetCameraZGear;
    int cameraspeed;
    int cameraspeedGear;
    /// <summary>
    /// Target camera pitch in degrees (0 or 5) and the rate used to lerp towards it in Move.
    /// </summary>
    private float targetAngleCameraX;
    private float targetAngleCameraXspeed;
    /// <summary>
    /// Sum of accel, brake and full clamped to 0..1; it scales the forward/back body tilt so the
    /// body only pitches while an input or boost is active.
    /// </summary>
    float tiltWeight;

    //目标倾角
    Quaternion target;
    Quaternion wheelTarget;
    //转小轮
    public bool wheelControl;
    //横移的参数
    public int Xspeed;
    public Vector3 motoSteeringWheeAngleBC;

    //挡位变换的曲线
    public AnimationCurve bodyAnimationCurve;
    //获取方向
    public float steerInput;
    //是否处在变换挡位状态
    public bool changeGear;
    public bool changeGearing;
    //变换挡位时的总时间
    private float changeGearAmplitude = 1f;
    private float changeGearT = 3f;
    float changeGearTime;
    //速度指针的参数
    private float speedPointerAngleZ;
    //档指针的参数
    private float gearPointerAngleZ;
    private float targetPointAngleZ;
    //档是否上升
    bool gearUp;
    float timer;


   /// <summary>
   /// Steering angle in degrees for a full steer input of 1, used for the motorbike bars and
   /// wheelTarget.
   /// </summary>
   public float maxSteerAngle = 45f;


   /// <summary>
   /// Scratch vector shared by Move and SetPointerAngle. Each use writes the components it needs
   /// just before assigning it, so a later step's leftovers never matter.
   /// </summary>
   Vector3 temp = Vector3.zero;

    /// <summary>
    /// Wires up components before any Move call. Outside the "Garage" scene it prepares driving
    /// (audio, skid marks, camera). In the garage it strips the in-car camera rig, mirror and hand
    /// so the car is only displayed.
    /// </summary>
    void Awake()
    {
       
        //获取声音脚本
        lineCarAudio = GetComponent<LineCarAudio>();
        //获取手扶摆动脚本
        handAniController = GetComponent<HandAniController>();
        // Searched among children; OnCollisionEnter and GetLife rely on it being present.
        tsf = GetComponentInChildren<TriggerStarFont>();
        //速度指针参数
        speedPointerAngleZ = speedPointer.localEulerAngles.z;
        //添加
        fullAudioSource = gameObject.AddComponent<AudioSource>();
   
        // Extra source for the boost sound; its clip is filled later from ResManager when that
        // instance exists.
        fullAudioSource.playOnAwake = false;
        //获取刚体组件
        rigi = GetComponent<Rigidbody>();
        //获取碰撞器
        collider = GetComponent<Collider>();
        //加载不同场景一些属性
        if (SceneManager.GetActiveScene().name != "Garage")
        {

            //车内灯光
            Transform lighttran = transform.FindChild("Body/Light");
            // The front light is optional; when found it starts switched off and is toggled later
            // by OpenOrCloseFontLight.
            if (lighttran)
            {
                fontLight = lighttran.gameObject;

                fontLight.SetActive(false);

            }
            Transform lightChild = transform.FindChild("Light");
            light = lightChild ? lightChild.gameObject : null;
            if (light)
            {
                //销毁
                Destroy(light);
            }

            // Engine audio is enabled only for driving scenes; in the garage it is left as set on
            // the prefab.
            lineCarAudio.enabled = true;
            lineCarAudio.source.enabled = true;
            //获取漂移脚本
            Skidmarks skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
            // Both wheels must be assigned before they are initialised with the shared Skidmarks
            // object, which may itself be null if none exists in the scene.
            if ((leftSkid) && (rightSkid))
            {
                rightSkid.Init(skidmarks);
                leftSkid.Init(skidmarks);
            }

            //获取车内摄像机
            carCamera = simpleColorCorrection.GetComponent<Camera>();



        }
        else
        {
            //把车子里自带的后视镜关闭
            //ui内的后视镜代替
            backCamera.gameObject.SetActive(false);
            //把摄像机释放
            Destroy(cameraContnier.gameObject);
            //把手关闭
            if (hand)
            {
                hand.SetActive(false);
            }
        }
        // Sideways drift angle used in Move: a motorbike slides at up to 25° of steer, a car at
        // 15°.
        Xspeed = isMoto ? 25 : 15;
        //方向盘角度参数
        steeringRotationX = steeringWheel.eulerAngles.x;
        //根据路径获取引擎声音资源
        if (ResManager.Instance != null)
        {
            // The path is SoundManager's resource folder plus "dq"; if the load does not yield an
            // AudioClip, the cast gives null.
            fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "dq") as AudioClip;
        }

        // Resets any offset left by the gear-shift bounce animation in ChangeGear.
        Body.transform.localPosition = Vector3.zero;
        flame.SetActive(false);
    }






    //人操控车的方法()
    public void Move(float steer, float accel, int brake)
    {

        // Called once per frame with raw input. It updates speed from boost, accelerator or brake,
        // moves the transform, tilts body and camera, then recalculates revs and gears and updates
        // pointers and skid state.
        steer = Mathf.Clamp(steer, -1, 1);
        accel = Mathf.Clamp(accel, 0f, 1f);

        // steerInput only follows steer smoothly for other readers. Everything below uses the raw
        // clamped steer.
        steerInput = Mathf.Lerp(steerInput, steer, Time.deltaTime * 10);

       

        //转向
        if (!wheelControl)
        {

          
            if (isMoto)
            {
                
               // The motorbike's bars rotate about z by steer*maxSteerAngle plus a fixed offset,
               // e.g. full right with 45° gives 45 + motoSteeringWheeAngleBC.z.
               steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, transform.rotation * Quaternion.Euler(motoSteeringWheeAngleBC.x, motoSteeringWheeAngleBC.y, steer * maxSteerAngle + motoSteeringWheeAngleBC.z), Time.deltaTime * 5);
               temp.y = 0;
               temp.z = 0;
               // The camera leans up to 0.3 units sideways and rolls up to 8° against the steer.
               temp.x = Mathf.Lerp(cameraTransform.localPosition.x, steer * 0.3f, Time.deltaTime * 5);
               cameraTransform.localPosition = temp;
               cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(cameraTransform.localEulerAngles.x, cameraTransform.localEulerAngles.y, -steer * 8), Time.deltaTime * 5);
            }
            else
            {

               

            }
        }
        else
        {
            // With wheelControl set, only this target is computed.
            wheelTarget = transform.rotation * Quaternion.Euler(21, 0, steer * maxSteerAngle * -1);
          
        }


        //速度计算
        if (useFull)//是否加速按钮
        {
            // Boost adds 10 m/s per second and burns one unit of Fuel per second, regardless of
            // accel or brake.
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime;

            //以下均为歪斜车身的角度和后退距离的参数变化
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);

            //摄像机后退
            targetCameraZ = cameraMaxZ;
            full = 1;
            targetAngleCameraX = 0;
            //燃料燃尽
            if (Fuel <= 0)
            {
                // Running out of fuel permanently lowers the top speed by 20 km/h and ends the
                // boost state.
                MaxSpeed -= 20;
                useFull = false;
                fullAudioSource.Stop();
                full = 0;

                bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
                flame.SetActive(false);
            }
        }
        else
        {
            // Branches match exact 0/1 values. A partial accel such as 0.5, or a brake value other
            // than 0 or 1, matches none, so speed is unchanged that frame.
            if (accel == 1 && brake == 0)
            {

                speed += Time.deltaTime * acc;
                bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
                // Raises the engine pitch offset that LineCarAudio.Update adds to its pitch,
                // easing towards the pitch field.
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10);
                targetAngleCameraX = 0;
                targetAngleCameraXspeed = 5;
                targetCameraZ = cameraMaxZ;
                cameraspeed = 2;

            }
            else if (accel == 0 && brake == 1)
            {

                // Braking removes Brake m/s per second; coasting below loses only 2 m/s per
                // second.
                speed -= Time.deltaTime * Brake;
                bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                targetAngleCameraX = 5;
                targetAngleCameraXspeed = 5;
                targetCameraZ = 0;
                cameraspeed = 2;
            }
            else if (accel == 0 && brake == 0)
            {
                speed -= Time.deltaTime * 2;
                bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                targetAngleCameraX = 0;
                targetAngleCameraXspeed = 5;
                targetCameraZ = 0;
           
                cameraspeed = 1;
            }
            
            else if (accel == 1 && brake == 1)
            {
                speed -= Time.deltaTime * Brake;
                // Pressing both pedals brakes but tilts the body the opposite way to the other
                // branches (positive X).
                bodyRotationX = (bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
                lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
                targetAngleCameraX = 5;
                targetAngleCameraXspeed = 5;
             
                targetCameraZ = 0;
      
                cameraspeed = 2;
            }
        }

        // For example, accel 1 and brake 1 gives 2, clamped to 1; coasting without boost gives 0.
        tiltWeight = accel + brake + full;


        tiltWeight = Mathf.Clamp(tiltWeight, 0, 1);


        // Caps speed at MaxSpeed converted to m/s, e.g. MaxSpeed 200 km/h gives 55.56 m/s.
        if (speed * 3.6f >= MaxSpeed)
        {
            speed = MaxSpeed * 0.27778f;
        }
        else if (speed < 7.77778f)
        {
            // Minimum speed of 7.77778 m/s (28 km/h), so the vehicle never stops or reverses. Here
            // the camera pitch eases back slowly at 0.3.
            speed = 7.77778f;
            targetAngleCameraX = 0;
            targetAngleCameraXspeed = 0.3f;
        }
        if (GameMgr.Instance.currentCameraParentIndex == 0)
        {
            // In camera view 0, forward travel is scaled by cos(16°·steer)·1.3, e.g. full steer
            // gives 0.961·1.3 ≈ 1.25 × speed.
            transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Cos(Mathf.Deg2Rad * 16 * steer) * 1.3f);
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
            for (int i = 0; i < wheelMesh.Length; i++)
            {
                // Wheel meshes spin by speed degrees each frame, only in the other camera views.
                wheelMesh[i].Rotate(Vector3.right * speed);
            }
        }
        //横移


        transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Sin(Mathf.Deg2Rad * Xspeed * steer) * 1.3f);

      

        //计算车身歪斜(以下只是歪斜值的不同)
        target = Quaternion.Euler(bodyRotationX * tiltWeight, bodyRotationY * steer, bodyRotationZ * steer);

        // Moves 20% of the way to the target tilt each frame, independent of Time.deltaTime.
        Body.rotation = Quaternion.Lerp(Body.rotation, target, 0.2f);

        //后退
        targetCameraZGear = Mathf.Lerp(targetCameraZGear, 0, cameraspeedGear * Time.deltaTime);
        // The camera dolly target is the accel/brake distance plus the decaying gear-shift kick,
        // which GearChange sets to a negative value.
        temp.y = cameraTransform.localPosition.y;
        temp.x = cameraTransform.localPosition.x;
        temp.z = targetCameraZ + targetCameraZGear;
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, temp, cameraspeed * Time.deltaTime);
        temp.y = cameraTransform.localEulerAngles.y;
        temp.z = cameraTransform.localEulerAngles.z;
        temp.x = targetAngleCameraX;
        // Lerping Euler angles directly; angles near 360 can take the long way round towards
        // targetAngleCameraX.
        cameraTransform.localEulerAngles = Vector3.Lerp(cameraTransform.localEulerAngles, temp, targetAngleCameraXspeed * Time.deltaTime);
        //摄像机位置也变化


        CurrentSpeed = speed * 3.6f;//速度变成km
        //计算档位
        CalculateRevs();

        // Gear selection pauses while a shift animation is in progress, so only one shift runs at
        // a time.
        if (!changeGear)
        {
            Gear();
        }

        // After the game is over, shift animations and steer-based skids stop updating, but the
        // car still moves and pointers still update.
        if (!GameMgr.Instance.over)
        {
            ChangeGear();
            UpdateSteerSkid(steer, brake);

        }

        SetPointerAngle();


        temp.x = 0;
        temp.y = shadowTran.eulerAngles.y;
        temp.z = shadowTran.eulerAngles.z;
        shadowTran.eulerAngles = temp;



    }

    void SetPointerAngle()
    {
        temp.x = speedPointer.localEulerAngles.x;
        temp.y = speedPointer.localEulerAngles.y;

        // The needle turns from its rest angle by the speed fraction of 180°, e.g. 100 of 200 km/h
        // turns it 90°.
        temp.z = speedPointerAngleZ - (CurrentSpeed / MaxSpeed) * 180;


        speedPointer.localEulerAngles = temp;

        // m_GearFactor 0 puts the needle at 131, and 1 at the gear's target from GearChange. In
        // gear 2 (target 63), a factor of 0.5 gives 97.
        gearPointerAngleZ = Mathf.Lerp(targetPointAngleZ, 131, 1 - m_GearFactor);
        temp.x = gearPointer.transform.eulerAngles.x;
        temp.y = gearPointer.transform.eulerAngles.y;

        temp.z = gearPointerAngleZ;


        gearPointer.transform.rotation = Quaternion.Euler(temp);
    }

    void ChangeGear()
    {
        if (changeGearing)
        {
            // The shift bounce lasts about half a second because time advances at twice real time.
            // It offsets Body vertically by the curve value times the gear's amplitude.
            temp.x = temp.y = temp.z = 0;
            changeGearTime += (Time.deltaTime * 2);
            temp.y = bodyAnimationCurve.Evaluate(changeGearTime) * changeGearAmplitude;

            Body.localPosition = temp;
            // At the end of the animation the new gear's settings are applied and Gear() is
            // unblocked.
            if (changeGearTime >= 1)
            {
                changeGearTime = 0;
                changeGearing = false;
                GearChange();
                changeGear = false;
            }
        }


    }
    public void GearChange()
    {

        // Tells the audio the gear and direction; LineCarAudio dips volume only on upshifts above
        // first.
        lineCarAudio.OnGearChange(m_GearNum, gearUp);

        PanelBase<GameInfoViewPresenter>.Instance.txtCurrentGear.text = m_GearNum.ToString();

        switch (m_GearNum)
        {
            case 1:
                changeGearAmplitude = 1;
                changeGearT = 2;
                targetCameraZGear = -0.05f;
                cameraspeedGear = 2;
                // Acceleration falls with each gear, from 95% of Acc in first to 20% in fifth.
                // Gears outside 1..5 keep the previous values.
                acc = Acc * 0.95f;
                break;
            case 2:
                changeGearAmplitude = 2;
                changeGearT = 5;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.9f;
                break;
            case 3:
                changeGearAmplitude = 1.5f;
                changeGearT = 5;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.8f;
                break;
            case 4:
                changeGearAmplitude = 1.2f;
                changeGearT = 6;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.7f;
                break;
            case 5:
                changeGearAmplitude = 1;
                changeGearT = 7;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.2f;
                break;

        }
        // Needle target per gear, e.g. gear 1 gives 97 and gear 5 gives -39.
        targetPointAngleZ = 131 - m_GearNum * 34;
    }

    /// <summary>
    /// Each gear covers one fifth of MaxSpeed.
    /// </summary>
    static int NoOfGears = 5;

    void Gear()
    {

        // Gear limits in fractions of MaxSpeed, e.g. in gear 2 the car shifts up above 0.6 and
        // down below 0.4.
        float speedFactor = Mathf.Abs(CurrentSpeed / MaxSpeed);

        float upgearlimit = (1 / (float)NoOfGears) * (m_GearNum + 1);
        float downgearlimit = (1 / (float)NoOfGears) * m_GearNum;




        // Downshifts start the hand animation and set changeGear, so ChangeGear plays the bounce
        // before GearChange applies the new gear's values.
        if (m_GearNum > 0 && speedFactor < downgearlimit)
        {
            m_GearNum--;
            // Gear never falls below 1, and reaching first skips the shift animation: first
            // gear's settings are applied at once.
            if (m_GearNum <= 0)
            {
                m_GearNum = 1;
                return;
            }

            // Reaching first skips the animation, so first gear's acceleration takes effect at
            // once.
            if (m_GearNum == 1)
            {
                GearChange();
                return;
            }
            gearUp = false;
            handAniController.ChangeGear();
            changeGear = true;

        }
        else if (m_GearNum < NoOfGears && speedFactor > upgearlimit)
        {
            // Upshifts follow the same animated path; m_GearNum already shows the new gear while
            // the animation plays.
            m_GearNum++;
            if (m_GearNum == 1)
            {
                return;
            }
            gearUp = true;
            handAniController.ChangeGear();
            changeGear = true;

        }
    }


    /// <summary>
    /// Ease-out curve, e.g. 0.4 gives 1 − 0.6² = 0.64.
    /// </summary>
    float CurveFactor(float factor)
    {
        return 1 - (1 - factor) * (1 - factor);
    }

    /// <summary>
    /// Linear interpolation with no clamping, so values outside 0..1 extrapolate.
    /// LineCarAudio.Update uses it to map Revs onto its pitch range.
    /// </summary>
    public float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }

    void CalculateGearFactor()
    {
        var f = (1 / (float)NoOfGears);

        // gear factor is a normalised representation of the current speed within the current gear's range of speeds.
        // We smooth towards the 'target' gear factor, so that revs don't instantly snap up or down when changing gear.
        var targetGearFactor = Mathf.InverseLerp(f * m_GearNum, f * (m_GearNum + 1), CurrentSpeed / MaxSpeed);
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5f);
    }

    void CalculateRevs()
    {
        // calculate engine revs (for display / sound)
        // (this is done in retrospect - revs are not used in force/power calculations)
        CalculateGearFactor();
        // The lower rev bound rises with gear and the upper bound is always 1. In gear 2 with a
        // gear factor of 0.5, the minimum is 0.64 and Revs is 0.82.
        var gearNumFactor = m_GearNum / (float)NoOfGears;
        var revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1f, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);


    }


    /// <summary>
    /// Sets tilt strengths for a view index. Indices 2 and 4 leave cameraMaxZ unchanged, and any
    /// other index changes nothing.
    /// </summary>
    public void SetCarConfig(int index)
    {
        switch (index)
        {
            case 0:
                bodyRotationY = 3;
                bodyRotationX = 0;
                if (isMoto)
                {
                    bodyRotationZ = -15;
                }
                else
                {
                    bodyRotationZ = 1.5f;
                }
                cameraMaxZ = -.05f;
                break;
            case 1:
                bodyRotationY = 4;
                bodyRotationX = 2;
                bodyRotationZ = 2;
                cameraMaxZ = -0.5f;
                break;
            case 2:
                bodyRotationY = 5;
                bodyRotationX = 2;
                bodyRotationZ = 4;
                break;
            case 4:
                bodyRotationY = 4;
                bodyRotationX = 2;
                bodyRotationZ = 4;
                break;
            default:
                break;
        }
    }





    void OnCollisionEnter(Collision col)
    {
        //如果撞上ai
        if (col.gameObject.CompareTag("AI"))
        {          
            //播放声音
            int x = Random.Range(0, 2);
            // Random.Range with ints excludes the upper bound, so x is 0 or 1 and each horn plays
            // half the time.
            if (x == 1)
            {
                SoundManager.Instance.PlayAudio("medium_horn_0");
            }
            else
            {
                SoundManager.Instance.PlayAudio("medium_horn_1");
            }

            SoundManager.Instance.PlayAudio("ZQ",transform.position);
            //获取ai速度
            float AiSpeed = col.gameObject.GetComponent<CarAI>().speed;
            //如果自己的速度减去ai的速度
            if (speed - AiSpeed > 10 || Vector3.Angle(transform.forward, col.transform.forward) > 90)
            {

                // A crash ends the game only in maps whose gameType is not Nothing and only once,
                // since over is checked before being set.
                if (MapManager.Instance.currentMap.gameType != GameType.Nothing && !GameMgr.Instance.over)
                {
                    //播放声音
                    SoundManager.Instance.PlayAudio("Collsion");
                    //引擎声音关闭
                    lineCarAudio.source.Stop();
                    //游戏结束
                    GameMgr.Instance.over = true;
                    //相撞结束
                    GameMgr.Instance.CarCollisionOver(col.gameObject);

                    if (!isMoto)
                    {
                        // Only cars are frozen after a crash; a motorbike's rigidbody keeps
                        // simulating.
                        rigi.isKinematic = true;
                    }

                }
            }
            //如果速度差不大
            else
            {
                
                    // Minor contacts take 15 m/s off speed only when the font-view trigger
                    // confirms the AI car.
                    if (tsf.Check(col.gameObject))
                    {
                        //每次减少15的速度
                        speed -= 15;
                    }
                
              
            }
        }

        // The scrape loop starts on wall contact and is stopped in OnCollisionExit.
        if (col.gameObject.CompareTag("Wall") && !GameMgr.Instance.over)
        {
            SoundManager.Instance.PlayLoopAudio("Moca");

            
        }
    }


    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("Wall"))
        {
            SoundManager.Instance.StopLoopAudio();

        }
    }

    /// <summary>
    /// Re-enables this script so Move can run again; the argument is not read.
    /// </summary>
    public void CollisionOver(bool b)
    {
        enabled = true;
        simpleColorCorrection.StartUsing();
    }



    /// <summary>
    /// Restores the vehicle after a crash: physics and collider back to normal, trigger prefabs
    /// hidden, skids reset, the tracked list cleared, over cleared and the gear set to 1.
    /// </summary>
    public void GetLife()
    {
        this.enabled = false;

        InputSystem.Instance.enabled = true;


        simpleColorCorrection.enabled = false;
        Body.transform.localPosition = Vector3.zero;

        //刚体
        rigi.isKinematic = false;
        //碰撞器

        collider.isTrigger = false;

        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].prefab.SetActive(false);
        }

        leftSkid.skiding = false;
        rightSkid.skiding = false;
        leftSkid.enabled = true;
        rightSkid.enabled = true;

        leftSkid.StopAudio();



        // Clearing the tracked cars lets AI cars that were already counted be checked again.
        tsf.cars.Clear();

        GameMgr.Instance.over = false;

        m_GearNum = 1;

        PanelBase<GameInfoViewPresenter>.Instance.txtCurrentGear.text = m_GearNum.ToString();
     

    }
    //外面灯光
    public void OpenOrCloseFontLight(int i)
    {
        // Toggles the light on each call; the argument is ignored and fontLight must have been
        // found in Awake.
        fontLight.SetActive(!fontLight.activeSelf);
    }



    public void OnBrakeSkid(bool b)
    {
        //车尾灯
        rearLight.SetActive(b);
        // Brake skids start only above 27 m/s (about 97 km/h) and while the game is running.
        // Releasing the brake always clears both.
        if (b)
        {
            //速度大于27 
            if (speed > 27 && !GameMgr.Instance.over)
            {
                //打开摩擦
                leftSkid.skiding = true;
                rightSkid.skiding = true;
            }
        }
        else
        {
            //关闭摩擦
            leftSkid.skiding = false;
            rightSkid.skiding = false;
            leftSkid.StopAudio();
        }
    }

    void UpdateSteerSkid(float steer, float brake)
    {
        //速度高于27 向右转打开右摩擦
        if (speed > 27)
        {
            // Above 27 m/s a hard steer (|steer| ≥ 0.8) skids only the outer wheel on that side.
            if (steer >= 0.8f)
            {
                rightSkid.skiding = true;
                leftSkid.skiding = false;
            }
            //向左转 打开左摩擦
            else if (steer <= -0.8f)
            {
                leftSkid.skiding = true;
                rightSkid.skiding = false;
            }
            else
            {
                // While braking, moderate steering leaves the skid flags as OnBrakeSkid set them.
                if (brake == 0)
                {
                    //什么都没做关闭
                    leftSkid.skiding = false;
                    rightSkid.skiding = false;
                    leftSkid.StopAudio();
                }
            }
        }
    }

}
