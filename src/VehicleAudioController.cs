/*
 * Runs one FMOD Studio event as the car's whole engine sound and steers it through named
 * parameters: RPM, TireRolling, Crash, MetalScrape, Gear and Load. Initialize or Prepare first
 * looks up those parameters and reshapes the RPM curve around the VehicleController's gear frames.
 * Prepare then restarts the event after a one-second wait. Until that wait ends, CustomUpdate only
 * zeroes the parameters. After that, each call to CustomUpdate eases RPM toward a target and sets
 * tyre noise. The Collision* methods, called from outside, fire short crash pulses and ramp a
 * scrape level that CustomUpdate clears once it goes stale.
 */
using UnityEngine;
using System.Collections;
using FMOD.Studio;

public class VehicleAudioController : MonoBehaviour
{
    /// <summary>
    /// Values sent to the Crash parameter in turn, one per accepted hit; after the last one the
    /// cycle wraps back to the first.
    /// </summary>
    [SerializeField] float[] crashValues;
    [SerializeField] AnimationCurve engineCurve;
    /// <summary>
    /// Whatever is serialized here is replaced in CacheFmod by the retimed keys of engineCurve.
    /// </summary>
    [SerializeField] Keyframe[] gearRPMLimits;
    [Header("-- MOTOR --")] public string engineSoundPath;
    [Range(0.0f, 1f)]
    [SerializeField]float tireRollingStartVal = 0.26f;
    [Range(0.0f, 1f)]
    [SerializeField]float tireRollingEndVal = 0.31f;
    [Range(0.0f, 1f)]
    [SerializeField]float driftingStartVal = 0.32f;
    [Range(0.0f, 1f)]
    [SerializeField]float driftingEndVal = 0.52f;
    float soundRPM;
    Transform trans;
    Rigidbody rigid;

    Transform m_Transform
    {
        get
        {
            if (trans == null)
            {
                trans = transform;
            }
            return trans;
        }
    }

    Rigidbody m_Rigidbody
    {
        get
        {
            if (rigid == null)
            {
                rigid = GetComponent<Rigidbody>();
            }
            return rigid;
        }
    }
    EventInstance engineSound;

    ParameterInstance motor; //means RPM
    ParameterInstance loadParam;
    ParameterInstance tireRolling;
    ParameterInstance crash;
    ParameterInstance handbrake;
    ParameterInstance gear;
    ParameterInstance metalScrape;
    float engineSoundRPM;
    float load;
    float curveSpeed;
    GearValue gearValue;
    float soundRpm;
    float lastSpeed;
    float smoothSpeed;
    float scrapeStartTime;

    [SerializeField] bool readyToPlaySound;

    [Header("-- SMOOTH --")]
    [Range(0.01f, 10f)] [SerializeField] float loadSmooth = 2;
    [Range(0.01f, 10f)]
    [SerializeField] float rpmUpSmooth = 0.7f;
    [Range(0.01f, 10f)]
    [SerializeField] float rpmDownSmooth = 1.5f;
    [SerializeField]GearValue[] gearValues = new GearValue[3];

    int gearValInd = -1;
    VehicleController m_controller;
    public bool cached;
    float lastCrashTime = float.NegativeInfinity;
    bool isScraping;
    float scrapeVal;
    bool collisionDetected;
    bool m_canPlayGearUp = true;
    /// <summary>
    /// Drift noise level while drifting; it is set back to driftingStartVal on every frame that is
    /// not a drift.
    /// </summary>
    float driftingVal = 0.32f;

    public void Initialize()
    {
        CacheFmod();
    }

    /// <summary>
    /// Runs only once per component because of the cached flag. It needs engineCurve to have at
    /// least ten keys and gearFrames at least six. Missing parameters only log a message; the out
    /// parameters still get assigned.
    /// </summary>
    void CacheFmod()
    {
        if(cached)
            return;
        cached = true;
        readyToPlaySound = false;
        engineSound = FMODUnity.RuntimeManager.CreateInstance(engineSoundPath);
        if (engineSound.getParameter("RPM", out motor) != FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE RPM PARAMETRESİ BULUNAMADI");
        }
        if(engineSound.getParameter("TireRolling",out tireRolling) !=FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE TireRolling PARAMETRESİ BULUNAMADI");
        }
        else
        {
            tireRolling.setValue(0);
        }
        if (engineSound.getParameter("Crash", out crash) != FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE Crash PARAMETRESİ BULUNAMADI");
        }
        else
        {
            crash.setValue(0);
        }
        if(engineSound.getParameter("Handbrake",out handbrake)!=FMOD.RESULT.OK)
        {
        }
        if(engineSound.getParameter("MetalScrape",out metalScrape) !=FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE MetalScrape PARAMETRESİ BULUNAMADI");
        }
        else
        {
            metalScrape.setValue(0);
        }
        if(engineSound.getParameter("Load",out loadParam) !=FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE Load PARAMETRESİ BULUNAMADI");
        }
        if(engineSound.getParameter("Gear",out gear) !=FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE Gear PARAMETRESİ BULUNAMADI");
        }
        else
        {
            gear.setValue(0);
        }
        // Keeps each key's RPM value but moves its time. Key 1 sits at gear frame 1, and key 2
        // sits 0.02 later, so the curve falls steeply at each shift. For example, a frame time of
        // 0.2 puts the keys at 0.2 and 0.22.
        gearRPMLimits = engineCurve.keys;
        gearRPMLimits[1].time = gearFrames[1].time;
        gearRPMLimits[2].time = gearFrames[1].time + 0.02f;
        gearRPMLimits[3].time = gearFrames[2].time;
        gearRPMLimits[4].time = gearFrames[2].time + 0.02f;
        gearRPMLimits[5].time = gearFrames[3].time;
        gearRPMLimits[6].time = gearFrames[3].time + 0.02f;
        gearRPMLimits[7].time = gearFrames[4].time;
        gearRPMLimits[8].time = gearFrames[4].time + 0.02f;
        gearRPMLimits[9].time = gearFrames[5].time;
        engineCurve = new AnimationCurve(gearRPMLimits);
        engineSound.setProperty(FMOD.Studio.EVENT_PROPERTY.MINIMUM_DISTANCE, 10);
        engineSound.setProperty(FMOD.Studio.EVENT_PROPERTY.MAXIMUM_DISTANCE, 80);
    }

    int gearNum
    {
        get { return vehicleController.gearNum; }
    }

    int gearCount
    {
        get { return vehicleController.gearCount; }
    }



    Keyframe[] gearFrames
    {
        get { return vehicleController.gearFrames; }
    }

    /// <summary>
    /// On the first two frames this returns a fixed 0.02. After that it returns the unscaled frame
    /// time, capped at Time.maximumDeltaTime.
    /// </summary>
    float unscaledDeltaTime
    {
        get
        {
            if (Time.frameCount <= 2)
            {
                return 0.02f;
            }
            return Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }

    bool footbrakePressed { get { return vehicleController.footbrakePressed; } }

    bool isIdle { get { return vehicleController.isIdle; } } 

    /// <summary>
    /// Keeps the last known answer, so it returns the previous result whenever no LevelManager
    /// exists.
    /// </summary>
    bool canPlayGearUp
    {
        get
        {
            if (LevelManager.Instance != null)
            {
                m_canPlayGearUp = LevelManager.Instance.levelState == LevelState.Started;  
            }
            return m_canPlayGearUp;
        }
    }

    /// <summary>
    /// The drift flag lives on LevelManager and is shared with it; without a LevelManager this
    /// reads false and writes are dropped.
    /// </summary>
    bool isDrifting
    {
        get
        {
            if (LevelManager.Instance != null)
            {
                return LevelManager.Instance.isDrifting;
            }
            return false;
        }
        set
        {
            if (LevelManager.Instance != null)
            {
                LevelManager.Instance.isDrifting = value;
            }
        }
    }

    VehicleController vehicleController
    {
        get
        {
            if (m_controller == null)
            {
                m_controller = GetComponent<VehicleController>();
            }
            return m_controller;
        }
    }

    /// <summary>
    /// Must be called every frame by the owner. While not ready, every call resets all parameters,
    /// which also keeps RPM at zero through the Prepare wait.
    /// </summary>
    public void CustomUpdate()
    {
        if (readyToPlaySound == false)
        {
            ResetFMOD();
            return;
        }
        float deltaTime = Time.deltaTime;
        // Speed as a fraction of maximum, for example 90 km/h with a max of 180 gives 0.5; it
        // drives both the RPM curve and tyre rolling.
        curveSpeed = vehicleController.currentSpeedKMH / vehicleController.maxSpeed;
        if (isIdle)
        {
            // Lerp by rpmDownSmooth*deltaTime moves a fixed share of the gap each frame, e.g.
            // 1.5*0.016 = 0.024, so RPM decays smoothly instead of jumping.
            engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value, rpmDownSmooth * deltaTime);
        }
        else if (footbrakePressed)
        {
            if (vehicleController.isReversing)
            {
                // Braking while reversing aims at key 1's value instead of key 0's.
                engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[1].value, rpmDownSmooth * deltaTime);
            }
            else
            {
                engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value, rpmDownSmooth * deltaTime);
            }
        }
        else if (vehicleController.isReversing)
        {
            engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value, rpmDownSmooth * deltaTime);
        }
        else
        {
            // Only when driving forward without braking is the RPM target taken from the retimed
            // curve, approached with rpmUpSmooth.
            soundRpm = engineCurve.Evaluate(curveSpeed);
            engineSoundRPM = Mathf.Lerp(engineSoundRPM, soundRpm, rpmUpSmooth * deltaTime);
        }
        motor.setValue(engineSoundRPM);
        if (isDrifting)
        {
            // Moves about deltaTime of the remaining gap per frame toward driftingEndVal, so the
            // drift noise builds up over roughly a second or more.
            driftingVal = Mathf.Lerp(driftingVal, driftingEndVal, deltaTime);
            tireRolling.setValue(driftingVal);
        }
        else
        {
            driftingVal = driftingStartVal;
            // The interpolation factor clamps at 1, so tyre noise tops out at about 83% of max
            // speed. At curveSpeed 0.5 it gives 0.26 + 0.6*0.05 = 0.29 with the default values.
            tireRolling.setValue(Mathf.Lerp(tireRollingStartVal, tireRollingEndVal, curveSpeed * 1.2f));
        }
        // Keeps the event's position and velocity on the car so FMOD can pan and attenuate it
        // between the min and max distances set in CacheFmod.
        engineSound.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(m_Transform, m_Rigidbody));

        float scrape = 0f;
        // Clears a leftover scrape level in two cases: when no metal contact is flagged, or when
        // three seconds have passed since scrapeStartTime.
        metalScrape.getValue(out scrape);
        if (scrape > 0)
        {
            if (collisionDetected == false)
            {
                metalScrape.setValue(0);
            }
            else if (scrapeStartTime + 3f < Time.time)
            {
                collisionDetected = false;
                metalScrape.setValue(0);
            }
        }
    }

    void StopFMOD()
    {
        try
        {
            engineSound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
        catch { }
    }

    int crashSoundInd = -1;

    public void StartFMOD()
    {
        try
        {
            engineSound.start();
        }
        catch { }
    }

    /// <summary>
    /// Calls setPaused only when the requested state differs from the current one.
    /// </summary>
    public void PauseFMOD(bool setPaused = true)
    {
        try
        {
            bool paused=false;
            engineSound.getPaused(out paused);
            if(paused!=setPaused)
                engineSound.setPaused(setPaused);
        }
        catch { }
    }
    void OnGamePaused(bool isPaused)
    {
        PauseFMOD(isPaused);
    }

    void OnEnable()
    {
        Delegates.OnGamePaused += OnGamePaused;
        Delegates.OnVolumeChanged += OnVolumeChanged;
    }

    public void Prepare()
    {
        engineSoundRPM = 0f;
        StartCoroutine(PrepareFMOD());
    }

    /// <summary>
    /// The steps run in order: cache parameters, zero them and block CustomUpdate, stop with
    /// fade-out, and apply the saved volume. After one second the controller is cleared, the event
    /// restarts and updates resume.
    /// </summary>
    IEnumerator PrepareFMOD()
    {
        CacheFmod();
        ResetFMOD();
        StopFMOD();
        if (GameManager.Instance != null)
        {
            OnVolumeChanged(GameManager.Instance.options.volume);
        }
        yield return Yielders.Get(1f);
        vehicleController.Clear();
        StartFMOD();
        readyToPlaySound = true;
    }

    void ResetFMOD()
    {
        engineSoundRPM = 0f;
        readyToPlaySound = false;
        StopGearUp();
        // This also writes the shared drift flag on LevelManager.
        isDrifting = false;
        tireRolling.setValue(0);
        motor.setValue(0);
        crash.setValue(0);
        metalScrape.setValue(0);
        gear.setValue(0);
    }

    void OnDestroy()
    {
        try
        {
            StopFMOD();
            engineSound.release();
        }
        catch { }
    }

    /// <summary>
    /// Unsubscribes the handlers that OnEnable added and fades the event out.
    /// </summary>
    void OnDisable()
    {
        Delegates.OnGamePaused -= OnGamePaused;
        Delegates.OnVolumeChanged -= OnVolumeChanged;
        StopFMOD();
    }

    void OnVolumeChanged(float vol)
    {
        engineSound.setVolume(vol);
    }

    public void ChangeListenerLocation(Transform location)
    {
        try
        {
            FMODUnity.RuntimeManager.SetListenerLocation(location);
        }
        catch { }
    }

    /// <summary>
    /// &amp;&amp; binds before ||, so offroad contacts always set scrapeStartTime. Car contacts set
    /// it only when the squared relative speed is over 49, which means a speed over 7.
    /// </summary>
    public void CollisionEnter(Collision col)
    {
        int layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car) && col.relativeVelocity.sqrMagnitude > 49)
        {
            scrapeStartTime = Time.time;
        }
        StartCoroutine(CollisionEnterRoutine(col));
    }

    /// <summary>
    /// A crash pulse is skipped while scraping and within 1.3 seconds of the last accepted crash.
    /// Offroad and car contacts need a squared relative speed of at least 25; any other layer needs
    /// at least 1000.
    /// </summary>
    IEnumerator CollisionEnterRoutine(Collision col)
    {
        if (isScraping)
        {
            yield break;
        }
        int objLayer = col.gameObject.layer;
        bool metalLayer = objLayer.Equals(Layers.offroad) || objLayer.Equals(Layers.car);
        float crashForce = col.relativeVelocity.sqrMagnitude;
        if (metalLayer)
        {
            if (crashForce < 25f || Time.time - 1.3f < lastCrashTime)
            {
                yield break;    
            }
        }
        else
        {
            if (crashForce < 1000f || Time.time - 1.3f < lastCrashTime)
            {
                yield break;    
            }
        }
        
        lastCrashTime = Time.time;
        // crashSoundInd starts at -1, so the first accepted crash uses index 0.
        crashSoundInd++;
        if(crashSoundInd>=crashValues.Length)
            crashSoundInd = 0;
        crash.setValue(crashValues[crashSoundInd]);
        // Crash is held for 0.1 seconds and then set back to 0, which makes one short pulse per
        // hit.
        yield return Yielders.Get(0.1f);
        crash.setValue(0);
        yield return null;
    }

    /// <summary>
    /// Below a squared relative speed of 49, scrape noise is zeroed. On offroad and car layers,
    /// scrapeVal eases toward 1 at a rate of deltaTime*2. Once it passes 0.05, isScraping blocks
    /// new crash pulses.
    /// </summary>
    public void CollisionStay(Collision col)
    {
        if (col.relativeVelocity.sqrMagnitude < 49)
        {
            metalScrape.setValue(0);
        }
        else
        {
            int layer = col.gameObject.layer;
            if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
            {
                collisionDetected = true;
                scrapeVal = Mathf.Lerp(scrapeVal, 1, Time.deltaTime * 2);
                isScraping = scrapeVal > 0.05f;
                metalScrape.setValue(scrapeVal);
            }
            else
            {
                collisionDetected = false;
            }
        }
    }

    /// <summary>
    /// Only offroad and car contacts clear the scrape state. scrapeVal itself is kept, so the next
    /// scrape resumes from the level it last reached.
    /// </summary>
    public void CollisionExit(Collision col)
    {
        int layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            isScraping = false;
            collisionDetected = false;
            metalScrape.setValue(0);
        }
    }

    public void ExhaustBump()
    {
       
        if (gearUpRoutine != null)
            StopCoroutine(gearUpRoutine);
        gearUpRoutine = StartCoroutine(GearUp());
    } 

    /// <summary>
    /// The start and end values of one Gear parameter sweep.
    /// </summary>
    [System.Serializable]
    class GearValue
    {
        public float start;
        public float end;
    }

    float finishInSec = 0.5f;
    Coroutine gearUpRoutine;
    
    void StopGearUp()
    {
    } 

    /// <summary>
    /// Each call takes the next entry of gearValues, wrapping to the first. It then sweeps Gear
    /// from start to end over finishInSec.
    /// </summary>
    IEnumerator GearUp()
    {
        if (gear == null)
        {
            yield break;
        }
        gearValInd++;
        if(gearValInd>=gearValues.Length)
            gearValInd = 0;
        gearValue = gearValues[gearValInd];
        m_ActualLerpTime = 0;
        while (true)
        {
            m_ActualLerpTime += Time.deltaTime;
            // The *100 and /100 cancel out, giving elapsed/finishInSec. For example, 0.25 s of 0.5
            // s gives 0.5, which is midway.
            float lerpPercentage = m_ActualLerpTime*100/ finishInSec / 100f;
            gear.setValue(Mathf.Lerp(gearValue.start, gearValue.end, lerpPercentage));
            // Lerp clamps at 1, so the last value sent is always gearValue.end.
            if (lerpPercentage >= 1f)
            {
                yield break;
            }
            yield return null;
        }
    }

    float m_ActualLerpTime;
}
