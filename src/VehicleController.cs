/*
 * Drives a four-wheel Unity vehicle from one of three sources: player keyboard, touch or tilt
 * input; AI calls to Move; or replay, which leaves the inputs untouched. For player cars, Update
 * turns raw input into steer, accel, footbrake and handbrake, optionally blends in steering toward
 * a waypoint target, tunes the sideways friction of the wheels, and sets the front wheel angles.
 * CustomFixedUpdate reads those same fields once per physics step. It caps speed, picks a gear
 * from the keys of motorCurve, applies brake, reverse or drive torque, handles slow-down and stop,
 * and measures each wheel's slip to decide drift state. OnEnable must run before either update,
 * because it caches the Rigidbody, builds the wheel data and reads the friction templates.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{

    //for debug
    public bool debug;

	/// <summary>
	/// Chosen once in OnEnable: Android and iPhone players map to Mobile, and every other runtime
	/// maps to PC.
	/// </summary>
	private enum Platform
	{
		Mobile,
		PC
    }

    /// <summary>
    /// Current NORMAL steering angle in degrees
    /// this variable have no change with assist
    /// </summary>
    private float CurrentSteerAngle;

    //=============================
    // MOTOR
    //=============================
    #region MOTOR
    [Header("-- MOTOR --")]

    public Transform com;

    /// <summary>
    /// Evaluated at the frame's deltaTime and scaled by 0.1 to give the fraction by which velocity
    /// is pulled toward zero while braking forward above 2 m/s.
    /// </summary>
    [SerializeField]
    AnimationCurve footbrakeCurve;
    /// <summary>
    /// Point where AddDownForce pushes down after a gear change up; when it is null, no force is
    /// added.
    /// </summary>
    [SerializeField]
    private Transform gearUpPos;
    /// <summary>
    /// Set in OnEnable from the arena flag. It enables the front friction extremum changes and
    /// lowers the drift threshold to 80% of driftLimit.
    /// </summary>
    private bool isDriftMode;

    /// <summary>
    /// Rear sideways extremumSlip read in OnEnable; Update eases currentSlip back toward it
    /// whenever steering is not near full lock.
    /// </summary>
    private float orgSlip;
    /// <summary>
    /// Struct copies of the sideways friction of wheels[2] and wheels[0]. Edits only reach the
    /// colliders when Update assigns them back.
    /// </summary>
    private WheelFrictionCurve backWheel, frontWheel;

    private float orgExtremum;

    /// <summary>
    /// requested by design team to know turbo state
    /// </summary>
    public bool stopThrottle;

    /// <summary>
    /// when true, force data is saved in WheelData in each frame. used for replay
    /// </summary>
    [System.NonSerialized] 
    public bool computeExtendedTireData;

    /// <summary>
    /// While Replaying, Update skips PlatformInputs and Move ignores its arguments, so the input
    /// fields keep whatever values they already hold.
    /// </summary>
    public enum PlayMode {Playing, Replaying };

    public PlayMode playMode;

    /// <summary>
    /// This class never sets Playing again; playMode is public, so only a caller can switch it
    /// back.
    /// </summary>
    public void SwitchToReplayMode()
    {
        playMode = PlayMode.Replaying;
    }

    /// <summary>
    /// Reset to zero at each CustomFixedUpdate, then incremented once per grounded wheel in
    /// GetWheelGroundMaterial.
    /// </summary>
    private int m_GroundedWheelCount;

    [HideInInspector]
    public VehicleLevelSpec vehicleLevelSpec;

    /// <summary>
    /// Index into m_GearFrames chosen from speed, or -1 while the footbrake is held during
    /// reversing.
    /// </summary>
    private int m_GearNum;
    /// <summary>
    /// Overwritten in OnEnable and SetVehicleSpec with the number of motorCurve keys, so the
    /// default of 5 only lasts until enable.
    /// </summary>
    private int m_GearCount = 5;

    /// <summary>
    /// Keys of motorCurve. Each key's time is the normalised speed (km/h divided by maxSpeed) at
    /// which that gear begins.
    /// </summary>
    private Keyframe[] m_GearFrames;
    /// <summary>
    /// currentSpeedKMH / maxSpeed, for example 75 / 150 = 0.5. It is reset to 0 on a gear change up
    /// above gear 1, so that step's torque is read from the start of motorCurve.
    /// </summary>
    private float m_CurveSpeed;

    /// <summary>
    /// While true, gasPressed is false and reverse drive is skipped. OnEnable clears it, whatever
    /// the inspector value.
    /// </summary>
    [SerializeField]
    private bool m_ThrottleLocked = true;

    /// <summary>
    /// The m_ pressed flags are set only through the property setters and are ORed with the axis
    /// values in the getters.
    /// </summary>
    private bool m_FootbrakePressed;
    private bool m_GasPressed;
    private bool m_HandbrakePressed;

    private Rigidbody m_Rigidbody;
    private Transform m_Transform;
    private WheelData[] m_WheelData;

    private PhysicMaterial m_LastImpactedMaterial;
    #endregion

    /// <summary>
    /// While true, CustomFixedUpdate bleeds off horizontal velocity, cuts all torque, and requests
    /// a full stop once speed drops below 1.3 m/s.
    /// </summary>
    [SerializeField]
    private bool slowDown;

    /// <summary>
    /// Zeroes velocity at each physics step; CustomFixedUpdate clears it whenever slowDown is
    /// false.
    /// </summary>
    private bool stopVehicle;

    /// <summary>
    /// Blocks the footbrake and handbrake, and blocks gas unless autoStart is set.
    /// </summary>
    [SerializeField]
    private bool m_InputsLocked;
    /// <summary>
    /// When set, steering is zeroed each frame, PlatformInputs is skipped, gas ignores the input
    /// lock, the speed cap is skipped and AddDownForce does nothing.
    /// </summary>
    private bool autoStart;

    public int groundedWheelCount
    {
        get { return m_GroundedWheelCount; }
    }

    /// <summary>
    /// Multiplier on idleCurve(deltaTime) that sets how fast slow-down removes velocity;
    /// SlowDownCar replaces it.
    /// </summary>
    private float slowDownSpeed = 45;

    /// <summary>
    /// The torque, brake and mesh loops use this fixed count of 4, with wheels 0 and 1 steered at
    /// the front and 2 and 3 at the rear. The per-wheel data loop uses wheels.Length instead.
    /// </summary>
    private int wheelCount = 4;

    //=============================
    // WHEELS
    //=============================
    [Header("-- WHEELS --")]

    [SerializeField]
    Wheel[] wheels = new Wheel[4];

    //=============================
    // STEERING
    //=============================
    #region STEERING
    [Header("-- STEERING --")]

    [SerializeField]
    private float easyMaxSteerAngle = 25f;
    /// <summary>
    /// Becomes maxSteerAngle for player cars when the driving assist is off; easyMaxSteerAngle is
    /// used when it is on.
    /// </summary>
    [SerializeField]
    private float proMaxSteerAngle = 35f;
    /// <summary>
    /// Degrees per second that CurrentSteerAngle may move. It is scaled toward
    /// maxSpeedSteerResponse times itself as speed rises.
    /// </summary>
    [SerializeField]
    private float steeringResponseSpeed = 200f;
    [SerializeField]
    private float maxSpeedSteerResponse = 0.5f;
    [SerializeField]
    private float maxSpeedSteerAngle = 0.23f;
    /// <summary>
    /// Applied when steer is exactly 0. Because Mathf.Sign(0) is 1, centring from a negative angle
    /// also gets the opposite-lock factor: 200 × 2 × 4 = 1600 °/s.
    /// </summary>
    [SerializeField]
    private float steeringCorrection = 2f;
    [SerializeField]
    private float oppositeLockSteeringCorrection = 4f;
    /// <summary>
    /// Rate per second at which steer moves toward -1, 0 or 1 under key or touch input, further
    /// scaled by steeringSens.
    /// </summary>
    [SerializeField]
    private float inputSpeed = 10f;
    #endregion

    //=============================
    // SPEED
    //=============================
    #region SPEED

    public float maxTorque = 4000f;
	private float maxTorqueMultiplier = 1f;

    /// <summary>
    /// Top speed in km/h, used both for the velocity cap and to normalise m_CurveSpeed.
    /// </summary>
    public float maxSpeed = 150f;
    /// <summary>
    /// Evaluated at m_CurveSpeed to scale drive torque; its keys also define the gear thresholds.
    /// </summary>
    public AnimationCurve motorCurve = AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// Speedometer value: floor(|km/h| × hizGostergeCarpani), for example 100 km/h × 1.5 = 150.
    /// </summary>
    public float visualSpeed
    {
        get
        {
            return Mathf.Floor(Mathf.Abs(currentSpeedKMH) * hizGostergeCarpani);
        }
    }
	/// <summary>
	/// Set true when idle or braking forward. The first reversing step with the footbrake consumes
	/// it to add one backward push.
	/// </summary>
	private bool firstPress = true;
    public bool turnOnStopLight
    {
        get
        {
            return isVehicleBraking;
        }
    }


    /// <summary>
    /// Replaced by spec.speedMultiplier in SetVehicleSpec.
    /// </summary>
    private float hizGostergeCarpani = 1.5f;

    /// <summary>
    /// Ceiling on accel. All input paths end in [0, maxHiz], so drive torque per wheel never
    /// exceeds 0.6 × maxTorque / wheelCount times the motorCurve value.
    /// </summary>
    private float maxHiz = 0.6f;

    public int gearNum
    {
        get
        {
            return m_GearNum;
        }
    }

    public int gearCount
    {
        get
        {
            return m_GearCount;
        }
    }

    public Keyframe[] gearFrames
    {
        get
        {
            return m_GearFrames;
        }
    }

    public float curveSpeed
    {
        get
        {
            return m_CurveSpeed;
        }
    }
    #endregion

    //=============================
    // ASSIST SYSTEM
    //=============================
    #region ASSIST SYSTEM
    [Header("--- ASSIST AYARLARI ---")]
    [SerializeField]
    private bool assistActive = true;
    /// <summary>
    /// Assistance system get angle of correcting vehicle and scale with this to send to steer angle
    /// </summary>
    [Range(0.01f, 1f), SerializeField]
    private float assistSteeringSensitivity = 0.1f;
    /// <summary>
    /// FInal angle of vehicle. Normal range is +-30-40 degree. If too much input is created by assistant, note that taking it down.
    /// </summary>
    [SerializeField]
    private float assistMaxAngle = 35f;
    /// <summary>
    /// Weight given to the assist while the user is steering (|input| &gt; 0.05); the user's own
    /// input then adds half its value.
    /// </summary>
    [SerializeField]
    private float kullaniciDahilEtki = 0.1f;
    /// <summary>
    /// Target weight that the assist eases toward while the user is not steering. It is forced to 1
    /// while the throttle is cut by a sharp target angle.
    /// </summary>
    [SerializeField]
    private float tekBasinaEtki = 0.5f;
    /// <summary>
    /// angle for turning turbo off if angle bigger than this value
    /// </summary>
    [SerializeField]
    private float throttleAngleLimit = 25f;
    /// <summary>
    /// MaxSpeed(KMH) / 2.5 = KMH limit for turning assistance turbo off
    /// </summary>
    [SerializeField]
    private float speedRatio = 2.5f;
    /// <summary>
    /// if user don't move, after this many second, sleep the assist
    /// </summary>
    [SerializeField]
    private float sleepAfterSeconds = 2f;
    /// <summary>
    /// if assist is in sleep mode, scale assist with this factor
    /// </summary>
    [SerializeField]
    private float sleepAssistFactor = 0.15f;

    /// <summary>
    /// Overwritten in OnEnable with the inspector value of tekBasinaEtki, and used to restore it
    /// after a throttle cut ends.
    /// </summary>
    private float orgTekBasinaEtki = 0.7f;

    /// <summary>
    /// Recomputed every assist frame as maxSpeed / speedRatio, for example 150 / 2.5 = 60 km/h.
    /// </summary>
    public float throttleSpeedLimitKMH = 90;
    #endregion

    //=============================
    // REVERSE
    //=============================
    #region REVERSE
    [Header("-- REVERSE --")]

    [SerializeField]
    private float reverseTopSpeed = 50f;
    /// <summary>
    /// Split across wheels in OnEnable: 50 / 4 = 12.5 per wheel. Multiplied by footbrake (-1), that
    /// gives a motorTorque of -12.5.
    /// </summary>
    [SerializeField]
    private float reverseTorque = 50f;
    [SerializeField]
    private float reverseSteerAngle = 20f;
    #endregion

    //=============================
    // BRAKE
    //=============================
    #region BRAKE
    [Header("-- BRAKE --")]

    [SerializeField]
    private float footbrakeTorque = 100f;
    #endregion

    //=============================
    // DOWNFORCE
    //=============================
    #region DOWNFORCE
    [Space(15)]
    [Header("-- DOWFORCE --")]

    [SerializeField]
    private float downForce = 5f;
    /// <summary>
    /// for replay mode, force vector of suspension is computed at the end of each update via ComputeExtendedTireData()
    /// </summary>
    private float referenceDownforce;

    #endregion

    //=============================
    // IDLE
    //=============================
    #region IDLE
    [Header("-- IDLE --")]

    [SerializeField]
    private float yavaslamaCarpan = 4;
    /// <summary>
    /// Evaluated at deltaTime to get the lerp fraction for coasting, for braking a reverse roll
    /// under gas, and for slow-down.
    /// </summary>
    [SerializeField]
    private AnimationCurve idleCurve = AnimationCurve.Linear(0, 0, 1, 1);
    #endregion

    //=============================
    // DRIFT
    //=============================
    #region DRIFT
    [Header("-- DRIFT AYARLARI --")]

    [SerializeField]
    private float driftLimit = 1.5f;
    /// <summary>
    /// Target rear extremumSlip while steering is beyond 0.9; driftModeExtremum is the matching
    /// front target in drift mode.
    /// </summary>
    [SerializeField]
    private float driftSlip = 0.5f;
    [SerializeField]
    private float driftModeExtremum = .7f;
    #endregion

    /// <summary>
    /// Reassigned every frame for player cars. Non-player cars keep 25, so their wheel angle is
    /// steer × 25.
    /// </summary>
    private float maxSteerAngle = 25f;
    /// <summary>
    /// 1 while the user gave input within sleepAfterSeconds, otherwise sleepAssistFactor; it scales
    /// the assist steer.
    /// </summary>
    private float assistFactor = 0.3f;

    #region Properties
    public float speedMeterVal
    {
        get 
        {
            return _speedMeterVal;
        }
    }

    public bool isDrifting
    {
        get
        {
            return m_IsDrifting;
        }
    }

    public float driftAmount
    {
        get
        {
            return m_DriftAmount;
        }
    }

    /// <summary>
    /// Set by entering contact with the offroad or car layer, and cleared on leaving it.
    /// </summary>
    public bool driftFailed
    {
        get
        {
            return m_DriftFailed;
        }
    }

    public bool crashed
    {
        get
        {
            return m_Crashed;
        }
    }

    #endregion

    #region Variables
    private float _speedMeterVal;

    private bool m_IsDrifting;
    private float m_DriftAmount;
    private bool m_DriftFailed;
    private bool m_Crashed;

    /// <summary>
    /// Touch button states, held until the matching callback reports a release.
    /// </summary>
    private bool touchHandbrake;
    private bool touchAccel;
    private bool touchFootbrake1;
    private bool touchFootbrake2;
    private bool touchSteerLeft;
    private bool touchSteerRight;

    /// <summary>
    /// Accumulates deltaTime while braking forward above 2 m/s. Brake torque is reapplied at 0, at
    /// every step from 0.1 on, and after a reset at 0.2.
    /// </summary>
    private float frenSayaci;

    /// <summary>
    /// steer is in [-1,1], accel in [0,maxHiz], footbrake in [-1,0] where negative means pressed,
    /// and handbrake in [0,1].
    /// </summary>
    private float steer;
    private float accel;
    private float handbrake;
    private float footbrake;

    private bool brakePressed;

    private float lastDrift;

    /// <summary>
    /// Last drive torque applied to each driven wheel.
    /// </summary>
    private float wheelTorque;

    /// <summary>
    /// Final front wheel angle for player cars: either the assist result or CurrentSteerAngle.
    /// </summary>
    [HideInInspector]
    public float steerAngle;

    [HideInInspector]
    public int prevGearNum;
    private bool gearUp;
    private bool gearDown;

    private float lerpedTorque;
    /// <summary>
    /// reverseTorque / wheelCount, computed in OnEnable.
    /// </summary>
    private float reverseTorquePerWheel;
    private float vel;
    private int speedText;
    /// <summary>
    /// Coasting deceleration applies only once Time.time exceeds this by 0.2 s.
    /// </summary>
    private float lastButtonPressTime;

    /// <summary>
    /// Supplies the waypoint target for the assist; Refreshed is called on it every frame the car
    /// reverses with the assist active.
    /// </summary>
    private WaypointProgressTracker tracker;

    /// <summary>
    /// Signed sum of sidewaysSlip over the grounded wheels, so opposite slips cancel before the
    /// absolute value is taken.
    /// </summary>
    private float totalSlip;
    private bool isVehicleBraking;

    private float extremum;
    /// <summary>
    /// Time of the last forward brake application; reverse drive at low speed waits until 0.5 s
    /// after it.
    /// </summary>
    private float frenZamani;
    private float frenYapiyor;
    /// <summary>
    /// Blended assist and user steer in [-1,1]; multiplied by assistMaxAngle it becomes steerAngle.
    /// </summary>
    private float sonSteering;

    /// <summary>
    /// Friction values eased frame by frame in Update and written into the friction structs.
    /// </summary>
    private float currentExtremum;
    private float currentSlip;

    #endregion

    #region Properties
    private float driftAccel;

    public bool isIdle
    {
        get
        {
            return !gasPressed && !footbrakePressed;
        }
    }

    /// <summary>
    /// True when there is axis accel or the set flag, unless an assist throttle cut, the throttle
    /// lock, or an input lock without autoStart blocks it. The setter changes only the flag, so the
    /// getter can stay true from accel.
    /// </summary>
    public bool gasPressed
    {
        get
        {
            return ((accel > 0) || m_GasPressed) && !stopThrottle && !throttleLocked && (autoStart || !m_InputsLocked);
        }
        set
        {
            m_GasPressed = value;
        }
    }

    /// <summary>
    /// footbrake below zero means pressed, from the axis, touch or AI input.
    /// </summary>
    public bool footbrakePressed
    {
        get
        {
            return ((footbrake < 0) || m_FootbrakePressed) && !m_InputsLocked;
        }
        set
        {
            m_FootbrakePressed = value;
        }
    }

    /// <summary>
    /// CustomFixedUpdate writes m_IsDrifting through this setter every step, so the flag follows
    /// the drift state.
    /// </summary>
    public bool handbrakePressed
    {
        get
        {
            return ((handbrake > 0) || m_HandbrakePressed) && !m_InputsLocked;
        }
        set
        {
            m_HandbrakePressed = value;
        }
    }

    /// <summary>
    /// Reversing means local forward velocity below -1 m/s; a slower backward roll counts as
    /// forward.
    /// </summary>
    public bool isReversing
    {
        get
        {
            var velA = m_Transform.InverseTransformDirection(m_Rigidbody.velocity);
            return velA.z < -1;
        }
    }

    public float steering
    {
        get
        {
            return steer;
        }
        set
        {
            steer = value;
        }
    }

    public Vector3 currentVelocity
    {
        get
        {
            return m_Rigidbody.velocity;
        }
    }

    public float currentVelocityMagnitude
    {
        get
        {
            return Mathf.Sqrt(currentVelocity.sqrMagnitude);
        }
    }

    public float currentSpeedKMH
    {
        get
        {
            // m/s to km/h.
            return currentVelocityMagnitude * 3.6f;
        }
    }

    public float currentSpeedMPH
    {
        get
        {
            // m/s to mph.
            return currentVelocityMagnitude * 2.23693629f;
        }
    }

    public Rigidbody cachedRigidbody
    {
        get
        {
            return m_Rigidbody;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            return m_Transform;
        }
    }

    public WheelData[] wheelData
    {
        get
        {
            return m_WheelData;
        }
    }

    public PhysicMaterial lastImpactedMaterial
    {
        get
        {
            return m_LastImpactedMaterial;
        }
    }

    public bool throttleLocked
    {
        get { return m_ThrottleLocked; }
    }

    public void LockThrottle(bool _throttleLocked)
    {
        m_ThrottleLocked = _throttleLocked;
    }
  
    /// <summary>
    /// Passing false for _slowDown also unlocks the throttle, because the lock is slowDown
    /// &amp;&amp; _lockThrottle.
    /// </summary>
    public void SlowDownCar(bool _slowDown, bool _lockThrottle = true, float _slowDownSpeed = 45)
    {
        slowDownSpeed = _slowDownSpeed;
        slowDown = _slowDown;
        LockThrottle(slowDown && _lockThrottle);
    }
    
    /// <summary>
    /// A stop request is applied at the next physics step and then cleared there unless slowDown is
    /// set.
    /// </summary>
    public void StopVehicle(bool stop)
    {
        stopVehicle = stop;
    }

    void LockInputs(bool locked)
    {
        m_InputsLocked = locked;
    }

    /// <summary>
    /// This method is generaly used for player controlled cars that is in divert/stop mode
    /// </summary>
    /// <param name="m_autoStart">
    /// Lock player inputs (gas and footbrake) if true for this use. True value also slow down vehicle
    /// </param>
    public void StartAuto(bool m_autoStart)
    {
        // Clears slow-down and the throttle lock before switching auto mode.
        SlowDownCar(false);
        autoStart = m_autoStart;
        LockInputs(m_autoStart);

        // When auto mode ends under a manual gas control, the held gas flag is cleared so the car
        // does not keep accelerating.
        if (!m_autoStart && control != Control.TiltAuto && control != Control.SemiAuto)
        {
            gasPressed = false;
        }
    }

    private bool isAutoGas
    {
        get
        {
            return control == Control.TiltAuto || control == Control.SemiAuto;
        }
    }
    #endregion

    /// <summary>
    /// Make all spec change. Called from vehicle level positioner
    /// </summary>
    /// <param name="spec"></param>
    public void SetVehicleSpec(VehicleLevelSpec spec)
    {
        // Gears come from the new curve's keys, so a curve with n keys gives n gears whose start
        // speeds are the key times.
        motorCurve = spec.motorCurve;

        m_GearFrames = motorCurve.keys;
        m_GearCount = motorCurve.length;
        maxSpeed = spec.maxSpeed;
        driftLimit = spec.driftLimit;
        maxTorque = spec.maxTorque;
        hizGostergeCarpani = spec.speedMultiplier;
        vehicleLevelSpec = spec;
        specsSetted = true;
    }

  
    [HideInInspector]
    public bool specsSetted = false;




    /// <summary>
    /// Reading this also turns the gyro on or off to match the tilt option, so every read can
    /// change sensor state.
    /// </summary>
    private Control control
    {
        get
        {
            if (GameManager.Instance == null)
            {
                return Control.Manual;
            }

            var option = GameManager.Instance.options;
            var tiltActive = option.TiltActive();
            if(tiltActive != Input.gyro.enabled)
            {
                Input.gyro.enabled = tiltActive;
                Input.compensateSensors = tiltActive;
            }

            return option.ctrl;
        }
    }

    /// <summary>
    /// Options value halved with a floor of 0.1, for example 1 → 0.5; 0.8 when there is no
    /// GameManager.
    /// </summary>
    private float steeringSens
    {
        get
        {
            if (GameManager.Instance == null)
            {
                return 0.8f;
            }

            return Mathf.Max(0.1f, GameManager.Instance.options.steeringSens * 0.5f);
        }
    }

    /// <summary>
    /// Options value × 1.25 with a floor of 0.2; 1 when there is no GameManager.
    /// </summary>
    private float tiltSens
    {
        get
        {
            if (GameManager.Instance == null)
            {
                return 1f;
            }

            return Mathf.Max(0.2f, GameManager.Instance.options.tiltSens * 1.25f);
        }
    }

    /// <summary>
    /// True for the TiltAuto and SemiAuto controls, which hold accel at maxHiz without a gas press.
    /// </summary>
    private bool autoThrottle
    {
        get
        {
            if (GameManager.Instance == null)
            {
                return false;
            }

            return GameManager.Instance.options.ctrl == Control.TiltAuto || GameManager.Instance.options.ctrl == Control.SemiAuto;
        }
    }

    /// <summary>
    /// UI callback; the state holds until it is called again with false.
    /// </summary>
    public void Handbrake(bool pressed)
    {
        touchHandbrake = pressed;
    }

    public void MoveForward(bool pressed)
    {
        touchAccel = pressed;
    }

    public void MoveBackward(bool pressed)
    {
        touchFootbrake1 = pressed;
    }

    public void MoveBackward2(bool pressed)
    {
        touchFootbrake2 = pressed;
    }

    public void SteerLeft(bool pressed)
    {
        touchSteerLeft = pressed;
    }

    public void SteerRight(bool pressed)
    {
        touchSteerRight = pressed;
    }

    public float steeringInput
    {
        get
        {
            return steer;
        }
    }


    /// <summary>
    /// 0.02 for the first two frames, otherwise the unscaled frame time capped at
    /// Time.maximumDeltaTime.
    /// </summary>
    float unscaledDeltaTime
    {
        get
        {
            if (Time.frameCount <= 2)
                return 0.02f;
            else return Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }


    /// <summary>
    /// Class that handle sound effects of the vehicle
    /// </summary>
    VehicleAudioController m_vehicleAudioController;
    /// <summary>
    /// Looked up lazily on first use and cached.
    /// </summary>
    private VehicleAudioController vehicleAudioController
    {
        get
        {
            if (m_vehicleAudioController == null) m_vehicleAudioController = GetComponent<VehicleAudioController>();
            return m_vehicleAudioController;
        }
    }

    /// <summary>
    /// Class that handle visual effec of the vehicle (Darting effect)
    /// </summary>
    VehicleVisualsFX fx;
    private VehicleVisualsFX vehicleVisualsFX { get
        {
            if (fx == null) fx = GetComponent<VehicleVisualsFX>();
            return fx;
        } 
    }

    #region Enable/Disable

    #region Initiliaze
    /// <summary>
    /// Builds one WheelData per wheel. On a missing collider it logs, disables the component and
    /// returns before referenceDownforce is set.
    /// </summary>
    void SetWheelsData()
    {
        m_WheelData = new WheelData[wheels.Length];

        for (var i = 0; i < m_WheelData.Length; i++)
        {
            var w = wheels[i];
            var wd = new WheelData();

            if (w.wheelCollider == null)
            {
                Debug.LogError("A WheelCollider is missing in the list of wheels for this vehicle: " + gameObject.name);
                enabled = false;
                return;
            }

            wd.collider = w.wheelCollider;
            wd.transform = w.wheelCollider.transform;
            wd.wheel = w;

            m_WheelData[i] = wd;
        }

        m_LastImpactedMaterial = new PhysicMaterial();

        // Static load per wheel, for example 1000 kg × 9.81 / 4 ≈ 2452.5 N; used to normalise
        // hit.force.
        referenceDownforce = (m_Rigidbody.mass * Physics.gravity.magnitude) / m_WheelData.Length;
    }

    /// <summary>
    /// The Rigidbody is cached before SetWheelsData because the downforce reference needs its mass;
    /// com must be assigned or the centre-of-mass line throws.
    /// </summary>
    void OnEnable()
    {
        m_Transform = transform;
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.centerOfMass = com.localPosition;
        reverseTorquePerWheel = reverseTorque / wheelCount;


        m_GearFrames = motorCurve.keys;
        m_GearCount = motorCurve.length;


        groundMaterialManager = FindObjectOfType<GroundMaterialManager>();
        SetWheelsData();
        slowDown = false;
        m_ThrottleLocked = false;

        currentPlatform = ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) ? Platform.Mobile : Platform.PC;
        isPlayer = gameObject.tag.Equals("Player");
        tracker = GetComponent<WaypointProgressTracker>();


        // Rear and front sideways friction are read as templates, and later written back with
        // adjusted slip and extremum.
        backWheel = wheels[2].wheelCollider.sidewaysFriction;
        frontWheel = wheels[0].wheelCollider.sidewaysFriction;

        orgExtremum = frontWheel.extremumValue;
        orgSlip = backWheel.extremumSlip;
        currentExtremum = orgExtremum;
        currentSlip = orgSlip;

        orgTekBasinaEtki = tekBasinaEtki;

        isDriftMode = GameManager.Instance != null && GameManager.Instance.isArenaMode;
    }
    #endregion Initiliaze
    #endregion Enable/Disable

    #region Inputs
    [HideInInspector]
    public bool isPlayer = true;
    private Platform currentPlatform;
    #endregion Inputs

    /// <summary>
    /// On PC the Vertical axis gives gas and brake and the keys ramp steer. On mobile, touch gives
    /// gas and brake and either tilt or buttons give steer. The inputs are clamped, then
    /// CurrentSteerAngle moves toward steer times a speed-reduced maximum angle.
    /// </summary>
    private void PlatformInputs(Platform platform)
    {
		if (platform.Equals(Platform.PC))
		{
            handbrake = Input.GetKey(KeyCode.Space) ? 1 : 0;
            var vertical = Input.GetAxis("Vertical");
            footbrake = vertical < 0 ? -1 : 0;

            if (autoThrottle)
            {
                // In auto throttle, accel is always maxHiz whether or not forward is pressed.
                float v = vertical > 0 ? maxHiz : 0;
                accel = Mathf.Max(maxHiz, v);
            }
            else
            {
                // Negative values are clamped to 0 later, so reverse input never becomes
                // acceleration.
                accel = Mathf.Min(vertical, maxHiz);
            }
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                steer = Mathf.MoveTowards(steer, -1, Time.deltaTime * inputSpeed * steeringSens);
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                steer = Mathf.MoveTowards(steer, 1, Time.deltaTime * inputSpeed * steeringSens);
            }
            else
            {
                steer = Mathf.MoveTowards(steer, 0, Time.deltaTime * inputSpeed * steeringSens);
            }
        }
        else if(platform.Equals(Platform.Mobile))
		{
            handbrake = touchHandbrake ? 1 : 0;
            footbrake = touchFootbrake1 || touchFootbrake2 ? -1 : 0;

            if (autoThrottle)
            {
                accel = maxHiz;
            } else
            {
                accel = touchAccel ? maxHiz : 0;
            }
            

            if (control.Equals(Control.TiltAuto) || control.Equals(Control.TiltManual))
            {
                // Tilt steer is the low-passed accelerometer x times deltaTime × tiltSens × 100,
                // for example 0.3 × 0.016 × 125 = 0.6. It is not ramped like key steering.
                var accEval = LowPassFilterAccelerometer();
                Vector3 dir = new Vector3(accEval.x, 0, 0);
                if (dir.sqrMagnitude > 1)
                {
                    dir.Normalize();
                }

                dir *= Time.deltaTime * tiltSens * 100;

                steer = dir.x;
            }
            else
            {
                if (touchSteerLeft)
                {
                    steer = Mathf.MoveTowards(steer, -1, Time.deltaTime * inputSpeed * steeringSens);
                    
                }
                else if (touchSteerRight)
                {
                    steer = Mathf.MoveTowards(steer, 1, Time.deltaTime * inputSpeed * steeringSens);
                }
                else
                {
                    steer = Mathf.MoveTowards(steer, 0, Time.deltaTime * inputSpeed * steeringSens);
                }
            }
        }

        accel = Mathf.Clamp(accel, 0f, maxHiz);
        steer = Mathf.Clamp(steer, -1f, 1f);
        footbrake = Mathf.Clamp(footbrake, -1f, 0f);
        handbrake = Mathf.Clamp01(handbrake);

        //steering smoothing parameters
        float velocity = m_Transform.InverseTransformDirection(m_Rigidbody.velocity).z;
        // 0 when stopped, rising to 1 at the top speed used for InverseLerp; reversing uses
        // reverseTopSpeed.
        float speedFactor = Mathf.InverseLerp(0, isReversing ? reverseTopSpeed : maxSpeed, Mathf.Abs(velocity));
        // Ease-out curve, for example 0.5 → 0.75; it is 0 in reverse, so reverse keeps full
        // response and angle.
        float curveFactor = isReversing ? 0 : CurveFactor(speedFactor);

        // At curveFactor 0.75: response lerp(200, 100, 0.75) = 125 °/s, and angle lerp(25, 5.75,
        // 0.75) ≈ 10.56°.
        float finalSteeringResponseSpeed = Mathf.Lerp(steeringResponseSpeed, steeringResponseSpeed * maxSpeedSteerResponse, curveFactor);
        float finalMaxSteerAngle = Mathf.Lerp(maxSteerAngle, maxSteerAngle * maxSpeedSteerAngle, curveFactor);

        if (steer == 0)
        {
            finalSteeringResponseSpeed *= steeringCorrection;
        }

        if (Mathf.Sign(steer) != Mathf.Sign(CurrentSteerAngle))
        {
            finalSteeringResponseSpeed *= oppositeLockSteeringCorrection;
        }

        CurrentSteerAngle = Mathf.MoveTowards(CurrentSteerAngle, steer * finalMaxSteerAngle, Time.deltaTime * finalSteeringResponseSpeed);
    }


    /// <summary>
    /// SlowDownCar(false) unlocks the throttle, so LockThrottle(true) must come after it to leave
    /// the car locked.
    /// </summary>
    public void Init()
    {
        SlowDownCar(false);
        LockThrottle(true);
        Clear();
    }

    /// <summary>
    /// The setters clear only the m_ flags; accel, footbrake and handbrake keep their values until
    /// the next input.
    /// </summary>
    public void Pause(bool setPaused = true)
    {
        if (setPaused)
        {
            m_Rigidbody.velocity = Vector3.zero;
            m_Rigidbody.angularVelocity = Vector3.zero;
            gasPressed = false;
            footbrakePressed = false;
            handbrakePressed = false;
        }

        if (vehicleAudioController) vehicleAudioController.PauseFMOD(setPaused);
    }

    /// <summary>
    /// AI input path. A positive aiFootbrake becomes a negative footbrake, accel is scaled so 1 →
    /// 0.6, and aiHandbrake sets m_IsDrifting, which CustomFixedUpdate later overwrites.
    /// </summary>
    public void Move(float aiSteer, float aiAccel, float aiFootbrake, float aiHandbrake)
    {
        if (playMode.Equals(PlayMode.Playing))
        {
            steer = aiSteer;
            accel = aiAccel < 0 ? 0 : aiAccel;
            footbrake = aiFootbrake > 0 ? -aiFootbrake : 0;
            m_IsDrifting = aiHandbrake > 0;

            accel = Mathf.Clamp01(accel);
            accel *= maxHiz;
            steer = Mathf.Clamp(steer, -1f, 1f);
            footbrake = Mathf.Clamp(footbrake, -1f, 0f);
        }
    }

    float m_RandomPerlin
    {
        get
        {
            // Value in [0,100].
            return Random.value * 100;
        }
    }

    /// <summary>
    /// Counts as user activity for the assist sleep timer; tilt controls need |steer| &gt; 0.3, the
    /// other controls 0.1, and any footbrake counts.
    /// </summary>
    private bool anyInput
    {
        get
        {
            if(control == Control.Manual)
            {
                return Mathf.Abs(steer) > 0.1f || footbrakePressed;
            } else if(control == Control.TiltAuto || control == Control.TiltManual)
            {
                return Mathf.Abs(steer) > 0.3f || footbrakePressed;
            }

            return Mathf.Abs(steer) > 0.1f || footbrakePressed;
        }
    }

    /// <summary>
    /// Player cars go through inputs, then assist, then drift friction, then the wheel angles, in
    /// that order, because each stage reads the previous one's result. Other cars only turn steer
    /// into a wheel angle.
    /// </summary>
    private void Update()
    {
        if (isPlayer)
        {
            assistActive = GameManager.Instance != null && GameManager.Instance.drivingAssistActive;
            maxSteerAngle = assistActive ? easyMaxSteerAngle : proMaxSteerAngle;

            if (autoStart) steering = 0;
            if (!autoStart && playMode.Equals(PlayMode.Playing))
            {
                PlatformInputs(currentPlatform);
            }

            if (assistActive && tracker != null)
            {
                if (anyInput)
                {
                    lastInputTime = Time.time;
                }

                // With no input for sleepAfterSeconds, the assist drops to sleepAssistFactor
                // strength.
                if (lastInputTime + sleepAfterSeconds < Time.time)
                {
                    assistFactor = sleepAssistFactor;
                }
                else
                {
                    assistFactor = 1f;
                }

                if (isReversing)
                {

                    //reset (progress and no assist) while backing
                    //otherwise if you were to drift while traveling in reverse
                    //you would end up initiating assist by driving forward, because the direction to 
                    //drive (the waypoint direction) doesn't change when driving in reverse
                    //the assist is meant to influence the steering in forward driving mode

                    tracker.Refreshed();

                    steerAngle = CurrentSteerAngle;
                }
                else
                {
                    var target = tracker.target.position;
                    var localTarget = m_Transform.InverseTransformPoint(target);
                    // Bearing to the target in degrees: 0 is straight ahead and positive is to the
                    // right, for example local (1,0,1) → 45°.
                    var angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
                    throttleSpeedLimitKMH = maxSpeed / speedRatio;
                    // A sharp bearing at speed cuts the throttle and gives the assist full weight,
                    // for example ≥ 25° at ≥ 60 km/h.
                    if (Mathf.Abs(angle) >= throttleAngleLimit && currentSpeedKMH >= throttleSpeedLimitKMH)
                    {
                        stopThrottle = true;
                        tekBasinaEtki = 1;
                    }
                    else
                    {
                        stopThrottle = false;
                        tekBasinaEtki = orgTekBasinaEtki;
                    }

                    //transform the angle to [-1, 1]
                    var assist = Mathf.Clamp(angle * assistSteeringSensitivity, -1, 1);
                    assist *= assistFactor;

                    //steeringInput is steering by user. Range is [-1 1].
                    if (Mathf.Abs(steeringInput) > 0.05f)
                    {
                        assistEtkisi = kullaniciDahilEtki;
                        // Example: assist 1 and input 1 give 0.1 + 0.5 = 0.6, so steerAngle is 0.6
                        // × 35 = 21°.
                        sonSteering = assist * assistEtkisi + steeringInput * 0.5f;
                    }
                    else
                    {
                        userInput = 0f;
                        // assistEtkisi persists between frames, so the assist's weight eases in
                        // gradually after the user lets go.
                        assistEtkisi = Mathf.Lerp(assistEtkisi, tekBasinaEtki, Time.deltaTime * 0.7f);
                        sonSteering = assist * assistEtkisi;
                    }

                    sonSteering = Mathf.Clamp(sonSteering, -1, 1);

                    //steering angle is resulting steer angle times sensitivity
                    steerAngle = sonSteering * assistMaxAngle;
                }


                

            }
            else
            {
                steerAngle = CurrentSteerAngle;
            }

            //drift change
            if (Mathf.Abs(steeringInput) > .9f)
            {
                if (isDriftMode)
                {
                    currentExtremum = Mathf.Lerp(currentExtremum, driftModeExtremum, Time.deltaTime * 6f);
                }

                currentSlip = Mathf.Lerp(currentSlip, driftSlip, Time.deltaTime * 6f);
            }
            else
            {
                if (isDriftMode)
                {
                    currentExtremum = Mathf.Lerp(currentExtremum, orgExtremum, Time.deltaTime * 4f);
                }

                currentSlip = Mathf.Lerp(currentSlip, orgSlip, Time.deltaTime * 4f);
            }

            // Rear friction is written every frame, and front friction only in drift mode.
            backWheel.extremumSlip = currentSlip;
            if (isDriftMode)
            {
                frontWheel.extremumValue = currentExtremum;

                // Front friction is written only in drift mode. currentExtremum starts at the
                // original value read in OnEnable.
                wheels[0].wheelCollider.sidewaysFriction =
                    wheels[1].wheelCollider.sidewaysFriction = frontWheel;
            }


            wheels[2].wheelCollider.sidewaysFriction =
                wheels[3].wheelCollider.sidewaysFriction = backWheel;

            wheels[0].wheelCollider.steerAngle =
                wheels[1].wheelCollider.steerAngle = steerAngle;
        }
        else
        {
            wheels[0].wheelCollider.steerAngle =
                wheels[1].wheelCollider.steerAngle = steer * maxSteerAngle;
        }
    }

    #region Physics Updates
    /// <summary>
    /// 1 - (1 - f)²: 0 → 0, 0.5 → 0.75, 1 → 1.
    /// </summary>
    private float CurveFactor(float factor)
    {
        return 1 - (1 - factor) * (1 - factor);
    }

    private float userInput;
    private float lastInputTime;
    private float steerVel;

    /// <summary>
    /// Current weight of the assist; it starts at 0.
    /// </summary>
    float assistEtkisi;
    float steerSayac;

	/// <summary>
	/// Not a Unity message, so it runs only when called. It caps speed, syncs the wheel meshes,
	/// picks a gear, applies brake, reverse or drive torque, handles slow-down, then updates the
	/// wheel data and drift state.
	/// </summary>
	public void CustomFixedUpdate()
	{
		m_CurveSpeed = currentSpeedKMH / maxSpeed;
	
		// Over maxSpeed, velocity is rescaled to maxSpeed, or to reverseTopSpeed when reversing,
		// converted to m/s: 150 km/h → 41.67 m/s.
		if (!autoStart && currentSpeedKMH > maxSpeed)
			m_Rigidbody.velocity = (isReversing ? reverseTopSpeed : maxSpeed) / 3.6f * m_Rigidbody.velocity.normalized;

		for (int i = 0; i < wheelCount; i++)
		{
			Quaternion quat;
			Vector3 position;

			wheels[i].wheelCollider.GetWorldPose (out position, out quat);

			if (isPlayer)
            {
				wheels[i].wheelMeshTransform.position = position;
				wheels[i].wheelMeshTransform.rotation = quat;
			}
            else
            {
				wheels[i].wheelMeshTransform.position = position;
			
				// Non-player meshes turn 12% toward the collider pose per step.
				wheels[i].wheelMeshTransform.rotation = Quaternion.Lerp(wheels[i].wheelMeshTransform.rotation, quat, 0.12f);
			}
		}

		if (!isReversing) {
			// Scans from the top gear down and takes the first key whose time is at or below
			// m_CurveSpeed. With key times 0, 0.2, 0.4 and speed 0.45, the gear is 2.
			for (int i = m_GearCount - 1; i >= 0; --i)
			{
				if (m_CurveSpeed >= m_GearFrames [i].time)
				{
					if (m_GearNum != i)
					{

							// gearUp and gearDown compare the new gear i against the one being left.
							gearUp = i > m_GearNum;
							gearDown = i < m_GearNum;

							prevGearNum = m_GearNum;
							m_GearNum = i;
					}

					break;
				}
			}

			if (gearUp)
			{
				gearUp = false;

				// A change up above gear 1 resets m_CurveSpeed, fires the exhaust effects for the
				// player, and pushes the car down.
				if (m_GearNum > 1)
				{
					m_CurveSpeed = 0;

					if (isPlayer)
					{
						vehicleVisualsFX.ExhaustBump();
						vehicleAudioController.ExhaustBump();
					}

					AddDownForce();
				}
			}

		
			if (gearDown)
			{
				if (isPlayer && gearNum > 1)
                {
					vehicleVisualsFX.ExhaustBump();
					vehicleAudioController.ExhaustBump();
				}

				gearDown = false;
			}
			
		}
		else if (footbrakePressed)
		{
			// While reversing with the brake held, the gear shows -1; the forward scan reassigns
			// it.
			m_GearNum = -1;
		}


        if (footbrakePressed)
		{



			if (!isReversing)
            {

                // Moving forward above 2 m/s: brake. Front wheels get the full footbrakeTorque and
                // rear wheels half (100 and 50), and velocity is pulled toward zero.
                if (currentVelocityMagnitude > 2)
				{
					isVehicleBraking = true;

                    for (int i = 0; i < wheelCount; i++)
					{
						wheelData[i].isBraking = true;
						wheels[i].wheelCollider.motorTorque = 0;
					}

					m_Rigidbody.velocity = Vector3.Lerp (m_Rigidbody.velocity, Vector3.zero, footbrakeCurve.Evaluate (Time.deltaTime) * 0.1f);
				
                    {
						if (frenSayaci == 0 || frenSayaci >= 0.1)
						{
							if (frenSayaci >= 0.2f)
							{
								frenSayaci = 0;
							}

							isVehicleBraking = true;
							frenZamani = Time.time;
                      
							firstPress = true;

							for (int x = 0; x < 4; x++)
							{
								wheelData[x].isBraking = true;
								wheels[x].wheelCollider.motorTorque = 0;
							}

							wheels[0].wheelCollider.brakeTorque =
							wheels[1].wheelCollider.brakeTorque = footbrakeTorque;
							wheels[2].wheelCollider.brakeTorque =
							wheels[3].wheelCollider.brakeTorque = footbrakeTorque / 2;
						}

						frenSayaci += Time.deltaTime;
					}
					

				}
				else
				{
                    // Slow forward motion turns the brake into reverse drive, but only 0.5 s after
                    // the last brake application and only without a throttle lock.
                    frenSayaci = 0;

					frenYapiyor = 0;

					if (!throttleLocked && (frenZamani + 0.5f) < Time.time)
					{
						firstPress = false;

						// Backward force of mass × 10, about 10 m/s² for this step.
						m_Rigidbody.AddForce (m_Transform.forward * m_Rigidbody.mass * -10);

						for (int i = 0; i < wheelCount; i++)
						{
							wheels[i].wheelCollider.motorTorque = footbrake * reverseTorquePerWheel;
							wheels[i].wheelCollider.brakeTorque = 0;
							wheelData[i].isBraking = false;
						}
					}
				}
			}
			else
			{
				frenYapiyor = 0;
				isVehicleBraking = false;

				if (!throttleLocked)
				{
					// Only the first reversing step after a brake or idle gets the extra backward
					// push.
					if (firstPress)
					{
						firstPress = false;
						m_Rigidbody.AddForce (m_Transform.forward * m_Rigidbody.mass * -10);
					}

					for (int i = 0; i < wheelCount; i++)
					{
						wheels[i].wheelCollider.motorTorque = footbrake * reverseTorquePerWheel;
						wheels[i].wheelCollider.brakeTorque = 0;
						wheelData[i].isBraking = false;
					}
				}
			}
		}
		else if (gasPressed)
		{
            frenYapiyor = 0;
            firstPress = false;

            // Gas while rolling backward brakes every wheel and pulls velocity down instead of
            // driving.
            if (isReversing)
            {
                isVehicleBraking = true;

                for (int i = 0; i < wheelCount; i++)
                {
                    wheels[i].wheelCollider.motorTorque = 0;
                    wheels[i].wheelCollider.brakeTorque = footbrakeTorque;
                    wheelData[i].isBraking = true;
                }

                m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime) * 4);
            }
            else
            {
                isVehicleBraking = false;

                float forceTorque = motorCurve.Evaluate(m_CurveSpeed);
                // Example: 4000 / 4 × curve 0.8 × accel 0.6 = 480 per wheel.
                wheelTorque = maxTorque / wheelCount * forceTorque * accel;
				
                for (int i = 0; i < wheelCount; i++)
                {
                    if (i == 2 || i == 3)
                    {
                        // With the handbrake (drift) flag set, the rear wheels get neither torque
                        // nor brake.
                        if (!handbrakePressed)
                        {
                            wheels[i].wheelCollider.motorTorque = wheelTorque;
                            wheels[i].wheelCollider.brakeTorque = 0;
                            wheelData[i].isBraking = false;
                        }
                        else
                        {
                            wheels[i].wheelCollider.motorTorque = 0;
                            wheels[i].wheelCollider.brakeTorque = 0;
                        }
                    }
                    else
                    {
                        wheels[i].wheelCollider.motorTorque = wheelTorque;
                        wheels[i].wheelCollider.brakeTorque = 0;
                        wheelData[i].isBraking = false;
                    }
                }
            }
        }
		else if (isIdle || stopThrottle) {
            frenYapiyor = 0;
			firstPress = true;
			isVehicleBraking = false;

			for (int i = 0; i < wheelCount; i++)
			{
				wheels[i].wheelCollider.brakeTorque = 0;
				wheels[i].wheelCollider.motorTorque = 0;
				wheelData[i].isBraking = false;

				// This deceleration sits inside the wheel loop, so it is applied wheelCount times
				// per step.
				if (Time.time - 0.2f > lastButtonPressTime)
					m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime) * yavaslamaCarpan);
			}
		}

		if (stopVehicle)
			m_Rigidbody.velocity = Vector3.zero;

		if (slowDown)
        {
            // Keeps vertical velocity, so gravity and landing are unaffected while the horizontal
            // motion bleeds off.
            m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, new Vector3(0, m_Rigidbody.velocity.y, 0), idleCurve.Evaluate(Time.deltaTime) * slowDownSpeed);

            for (int i = 0; i < wheelCount; ++i)
            {
                wheelData[i].isBraking = false;
                wheels[i].wheelCollider.motorTorque = 0;
                wheels[i].wheelCollider.brakeTorque = 0;
            }

            if (Mathf.Abs(currentVelocityMagnitude) < 1.3f)
            {
                StopVehicle(true);
            }
        }
        else {
            StopVehicle(false);
        }
            

		m_GroundedWheelCount = 0;

		totalSlip = 0f;
		// For each wheel, hit data comes first because velocity needs it. Extended data is
		// computed before ComputeTireSlip, so it uses the previous step's tireSlip.
		for (int i = 0; i < m_WheelData.Length; i++)
		{
			var wd = m_WheelData [i];

			wd.origin = wd.transform.TransformPoint (wd.collider.center);
			GetWheelHit (wd);
			ComputeTireVelocity (wd);
			GetWheelGroundMaterial (wd);
			if (computeExtendedTireData)
				ComputeExtendedTireData (wd, referenceDownforce);
			ComputeTireSlip (wd);

			//calculate drift amount
			if (wd.grounded)
			{
				totalSlip += wd.hit.sidewaysSlip;
			}
		}

		//update stats
		m_DriftAmount = Mathf.Abs (totalSlip);
		// Drift is total slip above driftLimit, or above 80% of it in drift mode, for example 1.5
		// → 1.2.
		m_IsDrifting = m_DriftAmount > (isDriftMode ? driftLimit * .8f : driftLimit);


		// The drift state feeds handbrakePressed, which the next step's rear wheel torque reads.
		handbrakePressed = m_IsDrifting;
    }
    #endregion

    /// <summary>
    /// Unless the footbrake is held, clears accel and all motor torque; the next input frame can
    /// restore accel.
    /// </summary>
    private void BreakTorque()
    {
        if (footbrakePressed) return;

        accel = 0;
        foreach (WheelData wd in m_WheelData)
        {
            wd.collider.motorTorque = 0;
        }
    }


    #region Collision Detection
    void OnCollisionEnter(Collision col)
    {
        if (vehicleAudioController) vehicleAudioController.CollisionEnter(col);

        var layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad))
        {
            m_Crashed = true;
        }

        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            m_DriftFailed = true;
        }

        if (layer.Equals(Layers.offroad))
        {
            var velocity = col.relativeVelocity;
            // Relative speed above 20 m/s (squared 400) into the offroad layer also cuts drive
            // torque.
            if (velocity.sqrMagnitude > 400f)
            {
                BreakTorque();
            }
        }
    }

    [HideInInspector]
    public bool hasCollision;
    [HideInInspector]
    public bool hasOffroadCollision;

    void OnCollisionStay(Collision col)
    {
        hasCollision = true;
        if (vehicleVisualsFX) vehicleVisualsFX.CollisionStay(col);
        if (vehicleAudioController) vehicleAudioController.CollisionStay(col);

        if (col.gameObject.layer.Equals(Layers.offroad))
        {
            hasOffroadCollision = true;
            BreakTorque();
        }
    }

    void OnCollisionExit(Collision col)
    {
        // Cleared on any exit, even if other contacts remain; the next OnCollisionStay sets it
        // again.
        hasCollision = false;
        if (vehicleAudioController) vehicleAudioController.CollisionExit(col);

        var layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad))
        {
            m_Crashed = false;
            hasOffroadCollision = false;
        }

        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            m_DriftFailed = false;
        }
    }
    #endregion

    #region Wheel Computation Methods
    /// <summary>
    /// x is lateral velocity. y is forward speed minus the previous step's rolling speed, which
    /// equals the change in forward speed since the last grounded step, for example 10 → 10.5 m/s
    /// gives 0.5.
    /// </summary>
    private void ComputeTireSlip(WheelData wd)
    {
        if (wd.grounded)
        {
            wd.tireSlip.x = wd.localVelocity.x;
            wd.tireSlip.y = wd.localVelocity.y - wd.angularVelocity * wd.collider.radius;
            wd.angularVelocity = wd.localVelocity.y / wd.collider.radius;
        }
        else
        {
            wd.tireSlip = Vector2.zero;
        }
    }

    /// <summary>
    /// When airborne, the contact point is placed at full suspension extension. Velocity is taken
    /// relative to any moving ground body, flattened onto the ground plane, then split into forward
    /// (y) and sideways (x).
    /// </summary>
    private void ComputeTireVelocity(WheelData wd)
    {
        if (!wd.grounded)
        {
            wd.hit.point = wd.origin - wd.transform.up * (wd.collider.suspensionDistance + wd.collider.radius);
            wd.hit.normal = wd.transform.up;
            wd.hit.collider = null;
        }

        Vector3 tireVelocity = m_Rigidbody.GetPointVelocity(wd.hit.point);

        if (wd.hit.collider != null)
        {
            var attachedBody = wd.hit.collider.attachedRigidbody;
            if (attachedBody != null)
            {
                tireVelocity -= attachedBody.GetPointVelocity(wd.hit.point);
            }
        }

        wd.velocity = tireVelocity - Vector3.Project(tireVelocity, wd.hit.normal);

        wd.localVelocity.y = Vector3.Dot(wd.hit.forwardDir, wd.velocity);
        wd.localVelocity.x = Vector3.Dot(wd.hit.sidewaysDir, wd.velocity);
    }

    /// <summary>
    /// Above 0.01 m/s, lateral slip is weighted by the lateral share of speed. For velocity (3,4)
    /// and slip (2,1): x = 2 × 3 / 5 = 1.2, y = 1, giving √2.44 ≈ 1.56.
    /// </summary>
    private static float ComputeCombinedSlip(Vector2 localVelocity, Vector2 tireSlip)
    {
        float v = localVelocity.magnitude;

        if (v > 0.010f)
        {
            var slipRatioX = (tireSlip.x * localVelocity.x) / v;
            var slipRatioY = tireSlip.y;

            return Mathf.Sqrt(slipRatioX * slipRatioX + slipRatioY * slipRatioY);
        }

        return tireSlip.magnitude;
    }

    /* compute combined slip and downforce ratio for replay slow motion effects */
    private void ComputeExtendedTireData(WheelData wd, float referenceDownforce)
    {
        wd.combinedTireSlip = ComputeCombinedSlip(wd.localVelocity, wd.tireSlip);
        // For example, a hit.force of 2452.5 against a reference of 2452.5 gives 0.9.
        wd.downforceRatio = (wd.hit.force * 0.9f) / referenceDownforce;

        //if car is in idle state still downforce leaks to grand.
        //this block is compansating this.
        if (isIdle && !handbrakePressed)
        {
            // Idle damping of the ratio: curveSpeed 0.3 → factor 0.51; the factor is capped at 1
            // from about 0.59 upward.
            var downforceFactor = curveSpeed * 1.7f;
            if (downforceFactor > 1f) downforceFactor = 1f;
            wd.downforceRatio *= downforceFactor;
        }
    }

    #endregion

    #region Wheel Computation Methods
    private void GetWheelHit(WheelData wd)
    {
        wd.grounded = wd.collider.GetGroundHit(out wd.hit);
        // Copies the contact point and normal into rayHit.
        wd.rayHit.point = wd.hit.point;
        wd.rayHit.normal = wd.hit.normal;
    }

    private void GetWheelGroundMaterial(WheelData wd)
    {
        if (wd.grounded)
        {
            m_GroundedWheelCount++;
            UpdateGroundMaterialCached(wd.hit.collider.sharedMaterial, ref wd.lastPhysicMaterial, ref wd.groundMaterial);
        }
    }
    
    /// <summary>
    /// Queries the manager only when the collider's material changes; with no manager, the ground
    /// material is null.
    /// </summary>
    private void UpdateGroundMaterialCached(PhysicMaterial colliderMaterial, ref PhysicMaterial cachedMaterial, ref GroundMaterial groundMaterial)
    {
        if (groundMaterialManager != null)
        {
            if (colliderMaterial != cachedMaterial)
            {
                cachedMaterial = colliderMaterial;
                groundMaterial = groundMaterialManager.GetGroundMaterial(colliderMaterial);
            }
        }
        else
        {
            groundMaterial = null;
        }
    }
    #endregion

    #region Control


    /// <summary>
    /// Found once in OnEnable.
    /// </summary>
    private GroundMaterialManager groundMaterialManager;
    #endregion

    #region DownForce

    void AddDownForce()
    {
        if (gearUpPos != null && !autoStart)
        {
            // Downward force grows with speed, for example 5 × 60 km/h = 300 at gearUpPos.
            m_Rigidbody.AddForceAtPosition (Vector3.up * -downForce * currentSpeedKMH, gearUpPos.position);
        }
    }
    #endregion

    #region Accelerometer
    /// <summary>
    /// Filter factor (1/6) / 1 ≈ 0.167. The filter is seeded with the current acceleration while
    /// the gyro is briefly enabled.
    /// </summary>
    void Start()
    {
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds; // tweakable
        Input.gyro.enabled = true;
        lowPassValue = Input.acceleration;
        Input.gyro.enabled = false;
    }

    private float AccelerometerUpdateInterval = 1.0f / 6.0f;
    private float LowPassKernelWidthInSeconds = 1.0f;


    private float LowPassFilterFactor;

    [HideInInspector]
    public Vector3 lowPassValue;

    /// <summary>
    /// Each call moves the stored reading one sixth of the way toward the live accelerometer value.
    /// </summary>
    Vector3 LowPassFilterAccelerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
        return lowPassValue;
    }
    #endregion

    /// <summary>
    /// Resets gears, touch states, steering and the front wheel angles. gasPressed = false clears
    /// only the flag; accel is zeroed separately.
    /// </summary>
    public void Clear()
	{

        gearUp = false;
        gearDown = false;
        m_GearNum = 0;
        prevGearNum = 0;

        touchAccel = false;
        touchFootbrake1 = false;
        touchFootbrake2 = false;
        touchHandbrake = false;
        touchSteerLeft = false;
        touchSteerRight = false;

        steer = 0;

        steerAngle = 0;
        CurrentSteerAngle = 0;
        wheels[0].wheelCollider.steerAngle = 0;
        wheels[1].wheelCollider.steerAngle = 0;

        brakePressed = false;
        gasPressed = false;

        handbrake = 0;
        accel = 0;

        m_IsDrifting = false;
        m_CurveSpeed = 0;
    }
}
