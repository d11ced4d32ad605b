/*
 * Positions a rig of transforms each frame to suit the current camera mode: this object, a tilt
 * pivot that is its first child, and a child camera. In the chase view (TPS) the rig follows
 * behind the car with damping, in the cockpit view (FPS) and the rear view it is fixed to an
 * anchor on the car, and in REPLAY it sits at a fixed point in the world. Update first rolls the
 * pivot, then DoMode picks what to run for the mode and resets the chase state once whenever the
 * mode changes. DoCameraSettings must run before this is used, because it supplies the player and
 * the CameraSettings anchors that every mode reads. SetCamMode and ChangeCamera switch vibration,
 * the static shadow and the vehicle effects together, and the shadow and effects are only on
 * outside FPS.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    enum IntroSide { Random, Right, Left }
    IntroSide introSide;
    /// <summary>
    /// When false, DoSmoothFollow aims along the car's own yaw; when true, along the smoothed
    /// horizontal velocity.
    /// </summary>
    bool followVelocity;

    [SerializeField]
    private CameraSettings settings;
    [SerializeField]
    private float fwdDistance = 15f;
    [SerializeField]
    private float movementSpeed = 1f;
    [SerializeField]
    private float zoomSpeed = 90f;
    [SerializeField]
    private float maxFOV = 95f;

    /// <summary>
    /// Distance the chase view keeps behind the target; ResetCamera copies it to orgDistance, which
    /// the look-forward view eases toward.
    /// </summary>
    [SerializeField]
    private float distance = 4f;
    // the height we want the camera to be above the target
    [SerializeField]
    private float m_height = 1.5f;
    [SerializeField]
    private float driftViewHeightRatio = 0.35f;
    /// <summary>
    /// The chase view looks at a point height × this ratio above the target: 1.5 × 0.5 = 0.75
    /// units.
    /// </summary>
    [SerializeField]
    private float m_viewHeightRatio = 0.5f;       // Default viewHeightRatio value is 0.5F
    /// <summary>
    /// Rate for easing the camera's y toward target y + height; 10 × deltaTime at 60 fps closes
    /// about a sixth of the gap per frame.
    /// </summary>
    [SerializeField]
    [Space(5)]
    private float heightDamping = 10f;

    /// <summary>
    /// Inspector value; rotationDamping below is the live rate, which drifting lowers toward 1,
    /// look-forward and game-over set to 0, and which otherwise eases back here.
    /// </summary>
    [SerializeField]
    private float m_rotationDamping = 4f;
    private float rotationDamping = 4f;
    /// <summary>
    /// Rate at which the smoothed velocity follows the measured one.
    /// </summary>
    private float velocityDamping = 5f;
    [SerializeField]
    private bool lookAtFwd = false;
    [SerializeField]
    private float lookAtFwdSpeed = 3f;

    [SerializeField]
    private bool gameOver = false;
    [SerializeField]
    private float gameOverSpeed = 3f;

    // If this is a backCam
    [HideInInspector]
    public bool isBackCameraActive = false;
    /// <summary>
    /// Returns the player's controller only when both the player's self and its controller are
    /// non-null.
    /// </summary>
    private VehicleController vehicleController
    {
        get
        {
            if (player.self != null && player.vehicleController != null)
            {
                return player.vehicleController;
            }

            return null;
        }
    }

    private Transform m_cameraTransform;
    /// <summary>
    /// Cached transform of the child Camera; it is shifted in local space for the drift side offset
    /// and zeroed in the fixed and replay views.
    /// </summary>
    private Transform cameraTransform
    {
        get
        {
            if (m_cameraTransform == null)
            {
                m_cameraTransform = cam.transform;   // get the cam transform
            }

            return m_cameraTransform;
        }
    }

    /// <summary>
    /// Velocity tracking state for the chase view: the last target position, the smoothed
    /// horizontal velocity and the yaw derived from it.
    /// </summary>
    private Vector3 m_smoothLastPos = Vector3.zero;
    private Vector3 m_smoothVelocity = Vector3.zero;
    private float m_smoothTargetAngle;

    private Transform m_pivotTilt;
    /// <summary>
    /// Takes the first child of this object as the pivot; steering roll and replay shake are
    /// applied to its local rotation.
    /// </summary>
    private Transform pivotTilt
    {
        get
        {
            if (m_pivotTilt == null)
            {
                m_pivotTilt = self.GetChild(0);
            }

            return m_pivotTilt;
        }
    }

    private Camera m_cam;
    /// <summary>
    /// The first access also records the camera's starting field of view as orgFOV, the baseline
    /// every zoom returns to, so orgFOV stays 0 until cam has been read once.
    /// </summary>
    private Camera cam
    {
        get
        {
            if (m_cam == null)
            {
                m_cam = GetComponentInChildren<Camera>();
                orgFOV = m_cam.fieldOfView;
            }

            return m_cam;
        }
    }

    private Transform mySelf;
    private Transform self
    {
        get
        {
            if (mySelf == null)
            {
                mySelf = this.transform;
            }

            return mySelf;
        }
    }


    float orgDistance;      // Default distance value is set to 4
    float orgFOV;
    float height;           // Default height value is set the mHeight as default
    float viewHeightRatio;  // Default viewHeightRatio value is 0.5F
    [SerializeField]
    private CamMode mode;
    [SerializeField]
    private CamMode m_prevMode;

    /// <summary>
    /// Rolls the pivot only in the chase view during a started level. With tilt controls on, the
    /// roll is -45° per unit of lowPassValue.x, so 0.5 gives -22.5°. Otherwise, once speed passes 5
    /// km/h, the roll is half the steer angle clamped to ±7°. In every other case the roll eases
    /// back to level.
    /// </summary>
    private void TiltCamera()
    {
        if (mode != CamMode.TPS)
        {
            ResetTiltRotation();
            return;
        }

        if (LevelManager.Instance == null)
        {
            return;
        }

        if (LevelManager.Instance.levelState != LevelState.Started)
        {
            ResetTiltRotation();
            return;
        }

        var controller = vehicleController;
        if (player.vehicleController != null)
        {
            controller = player.vehicleController;
        }

        if (GameManager.Instance.options.TiltActive())
        {
            var v = controller.lowPassValue;
            var newRot = Quaternion.Euler(0, 0, -v.x * 45f);
            // A factor of deltaTime × 2 covers about 3% of the remaining angle per frame at 60
            // fps, so the roll trails the input.
            pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, newRot, Time.deltaTime * 2f);
        }
        else if (controller.currentSpeedKMH > 5f)
        {
            var range = 7f;
            // For example a steer angle of 20° gives 10°, which the clamp cuts to 7°.
            var st = controller.steerAngle * 0.5f;
            st = Mathf.Clamp(st, -range, range);
            var newRot = Quaternion.Euler(0, 0, st);
            pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, newRot, Time.deltaTime * 1.4f);
        }
        else
        {
            ResetTiltRotation();
        }
    }

    /// <summary>
    /// Eases the roll toward identity instead of snapping to it, so it has to run over many frames
    /// to finish.
    /// </summary>
    private void ResetTiltRotation()
    {
        if (pivotTilt == null)
        {
            return;
        }

        pivotTilt.localRotation = Quaternion.Lerp(pivotTilt.localRotation, Quaternion.identity, Time.deltaTime * 1.6f);
    }

    private Transform finishPos;

    /// <summary>
    /// Builds a new CameraSettings whose follow, front and back anchors are looked up by name under
    /// the target through Custom.SearchHierarchyForBone; the whole settings object is replaced.
    /// </summary>
    private void SetAutoTarget()
    {
        if (target != null)
        {
            settings = new CameraSettings();
            // The driver-front anchor becomes the chase follow point.
            settings.smoothFollowPos = Custom.SearchHierarchyForBone(target, driverFrontPos);
            settings.frontViewPos = Custom.SearchHierarchyForBone(target, frontViewPos);
            settings.backViewPos = Custom.SearchHierarchyForBone(target, backViewPos);
        }
    }

    Vector3 camPosTemp;
    Quaternion camRotTemp;

    /// <summary>
    /// Pressing stores the rig's pose and releasing puts it back, so the chase view picks up where
    /// it was rather than from the rear anchor.
    /// </summary>
    public void BackCamera(bool isPressed)
    {
        isBackCameraActive = isPressed;
        if (self == null)
        {
            return;
        }

        if (!isPressed)
        {
            self.position = camPosTemp;
            self.rotation = camRotTemp;
        }
        else
        {
            camPosTemp = self.position;
            camRotTemp = self.rotation;
        }
    }

    [SerializeField]
    private ReplayCameraPoint replayCamPoint;
    const string driverFrontPos = "DriverFrontPos";
    const string frontViewPos = "FrontViewPos";
    const string backViewPos = "BackViewPos";

    /// <summary>
    /// In replay mode the rig jumps to the point at once and faces half a unit above the target, so
    /// a cut shows no lag; in other modes the point is only stored.
    /// </summary>
    public void SetReplayCamPoint(ReplayCameraPoint m_replayCamPoint)
    {
        replayCamPoint = m_replayCamPoint;
        if (mode == CamMode.REPLAY)
        {
            self.position = replayCamPoint.position;
            self.LookAt(target.position + Vector3.up * 0.5f);
        }
    }

    /// <summary>
    /// Binds the player and its vehicle's CameraSettings, releases the rear view and clears
    /// game-over. Replay mode is kept; otherwise the saved option index, cast to CamMode, is
    /// applied, or TPS when there is no GameManager.
    /// </summary>
    public void DoCameraSettings(ref PlayerComponent m_player)
    {
        player = m_player;
        settings = player.vehicle.cameraSettings;

        BackCamera(false);
        gameOver = false;

        if (mode == CamMode.REPLAY)
        {
            return;
        }

        if (GameManager.Instance != null)
        {
            SetCamMode((CamMode)GameManager.Instance.options.currentCamInd);
        }
        else
        {
            SetCamMode(CamMode.TPS);
        }
    }

    /// <summary>
    /// DoMode runs before gameOver is set: if the mode was not already TPS, ResetCamera clears
    /// gameOver, so setting the flag first would lose it.
    /// </summary>
    public void GameOver()
    {
        SetCamMode(CamMode.TPS);
        DoMode();
        lookAtFwd = false;
        gameOver = true;
    }

    /// <summary>
    /// Restores the inspector defaults for distance, height, field of view, view ratio and damping,
    /// and takes the heading from the target's current yaw.
    /// </summary>
    private void ResetCamera()
    {
        if (target == null)
        {
            return;
        }

        gameOver = false;
        lookAtFwd = false;
        m_smoothLastPos = target.position;
        m_smoothVelocity = target.forward * 10;
        m_smoothTargetAngle = target.eulerAngles.y;
        orgDistance = distance;
        height = m_height;
        cam.fieldOfView = orgFOV;
        viewHeightRatio = m_viewHeightRatio;
        rotationDamping = m_rotationDamping;
        movementSpeed = 2;
    }

    /// <summary>
    /// Sets a mode without cycling or saving; the view itself changes on the next DoMode, which
    /// sees the new mode and resets. settings must already be assigned. OnCameraChanged receives
    /// true only for TPS.
    /// </summary>
    public void SetCamMode(CamMode _mode)
    {
        mode = _mode;

        if (mode == CamMode.FPS || mode == CamMode.REPLAY)
        {
            pivotVibration.Disable();
        }
        else
        {
            pivotVibration.Enable();
        }

        bool isTPS = mode != CamMode.FPS;
        settings.staticShadow.SetActive(isTPS);

        if (player.exists)
        {
            player.vehicleFx.enabled = isTPS;
            player.vehicleTireFx.enabled = isTPS;
        }

        if (Delegates.OnCameraChanged != null)
        {
            Delegates.OnCameraChanged(mode == CamMode.TPS);
        }
    }

    /// <summary>
    /// Moves to the next CamMode by incrementing the enum, so the cycle follows the declared order.
    /// Demo players outside LicenseMode cycle through REPLAY and back to TPS; everyone else wraps
    /// from FPS to TPS. With save set, the choice is stored through SaveCamera; otherwise only the
    /// in-memory option index changes.
    /// </summary>
    public CamMode ChangeCamera(bool save = false)
    {
        if (LevelManager.Instance == null)
        {
            return CamMode.TPS;
        }

        if (player.demo && player.gameMode != typeof(LicenseMode))
        {
            if (mode == CamMode.REPLAY)
            {
                mode = CamMode.TPS;
            }
            else
            {
                mode++;
            }
        }
        else if (mode == CamMode.FPS)
        {
            mode = CamMode.TPS;
        }
        else
        {
            mode++;
        }

        // Catches an increment that lands a non-demo player on REPLAY.
        if (!player.demo && mode == CamMode.REPLAY)
        {
            mode = CamMode.TPS;
        }

        if (mode == CamMode.FPS || mode == CamMode.REPLAY)
        {
            pivotVibration.Disable();
        }
        else
        {
            pivotVibration.Enable();
        }

        bool isTPS = mode != CamMode.FPS;
        settings.staticShadow.SetActive(isTPS);

        if (player.exists)
        {
            player.vehicleFx.enabled = isTPS;
            player.vehicleTireFx.enabled = isTPS;
        }

        if (Delegates.OnCameraChanged != null)
        {
            Delegates.OnCameraChanged(mode == CamMode.TPS);
        }

        if (GameManager.Instance != null)
        {
            if (save)
            {
                GameManager.Instance.SaveCamera((int)mode);
            }
            else
            {
                GameManager.Instance.options.currentCamInd = (int)mode;
            }
        }
        return mode;
    }

    /// <summary>
    /// Runs the positioning for this frame. The rear view overrides everything, then a changed mode
    /// resets once, then the mode's own positioning runs. A replay with no camera point falls back
    /// to the chase view and switches the mode, so later frames stay in TPS.
    /// </summary>
    void DoMode()
    {
        // Update does not run on a disabled component, but GameOver calls this method directly, so
        // the check is made here.
        if (!enabled)
            return;

        if (isBackCameraActive)
        {
            DoBackCam();
            return;
        }

        if (mode != m_prevMode)
        {
            ResetCamera();
            m_prevMode = mode;
        }

        switch (mode)
        {
            case CamMode.FPS:
                DoFixedCam(settings.frontViewPos);
                break;
            case CamMode.TPS:
                DoSmoothFollow(settings.smoothFollowPos);
                break;
            case CamMode.REPLAY:
                if (replayCamPoint == null)
                {
                    SetCamMode(CamMode.TPS);
                    DoSmoothFollow(settings.smoothFollowPos);
                }
                else
                {
                    DoReplayCam();
                }
                break;
        }
    }

    /// <summary>
    /// TiltCamera runs in every mode, so outside the chase view the roll eases back to level.
    /// </summary>
    void Update()
    {
        TiltCamera();
        DoMode();
    }

    float distanceToPlayer;
    /// <summary>
    /// Counts time spent within 9 units of the player; the shake plays only in the first 0.3 s and
    /// starts again after the player moves farther away.
    /// </summary>
    float shakeTimer;

    /// <summary>
    /// Places the rig at a fixed world point, can zoom and shake by distance to the player, and can
    /// turn to follow the player.
    /// </summary>
    private void DoReplayCam()
    {
        ResetTiltRotation();

        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;

        self.position = replayCamPoint.position;

        if (replayCamPoint.zoom || replayCamPoint.shake)
        {
            distanceToPlayer = Vector3.Distance(self.position, player.m_transform.position);
        }

        if (replayCamPoint.zoom)
        {
            // The zoom narrows the view by 1.7° per unit of distance: with orgFOV 60 and the
            // player 20 units away the goal is 26°, and beyond about 29 units the goal drops below
            // 10.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, orgFOV - (distanceToPlayer * 1.7f), Time.deltaTime * replayCamPoint.fovDamp);
        }
        else
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, orgFOV, Time.deltaTime * replayCamPoint.fovDamp);
        }

        // The clamp keeps the field of view between 10 and orgFOV.
        cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 10, orgFOV);

        if (replayCamPoint.shake)
        {
            if (distanceToPlayer < 9)
            {
                shakeTimer += Time.deltaTime;

                if (shakeTimer < 0.3f)
                {
                    // PingPong swings the pitch between 0 and 3° with a 0.2 s period, five swings
                    // per second; ResetTiltRotation at the top eases it back each frame.
                    pivotTilt.localRotation = Quaternion.Euler(Mathf.PingPong(Time.time * 30f, 3), 0, 0);
                }
            }
            else
            {
                shakeTimer = 0;
            }
        }

        if (replayCamPoint.lookAtPlayer)
        {
            self.LookAt(player.m_transform.position + Vector3.up * 0.5f);
        }
    }

    /// <summary>
    /// Zeroes the pivot and camera offsets, then snaps the rig to the anchor's pose, or to the
    /// target's when no anchor is set; there is no damping, so the view moves rigidly with the car.
    /// </summary>
    private void DoFixedCam(Transform anchor)
    {
        pivotTilt.localPosition = Vector3.zero;
        pivotTilt.localRotation = Quaternion.identity;

        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;

        Transform pose = (anchor != null) ? anchor : target;
        if (pose == null)
        {
            return;
        }

        self.position = pose.position;
        self.rotation = pose.rotation;
    }

    /// <summary>
    /// Snaps to the rear anchor or the target. Unlike DoFixedCam it leaves the pivot and camera
    /// local offsets as they are, so any tilt or drift offset carries over.
    /// </summary>
    private void DoBackCam()
    {
        Transform pose = (settings.backViewPos != null) ? settings.backViewPos : target;

        if (pose == null)
        {
            return;
        }

        self.position = pose.position;
        self.rotation = pose.rotation;
    }

    private void DoGameOverCam()
    {
        pivotVibration.Disable();

        cam.fieldOfView = orgFOV;
        Vector3 pos = target.position + target.forward * 5 + target.right * 2.5f + target.up * 1.2f;

        self.position = Vector3.Lerp(self.position, pos, Time.deltaTime * gameOverSpeed);
        self.LookAt(target.position);
    }

    /// <summary>
    /// Chase view. Each frame it updates the drift state and picks damping, then measures the
    /// target's horizontal velocity from its movement since the last frame. It eases yaw and height
    /// toward the target, places the rig relativeDistance behind along the eased yaw, and aims just
    /// above the target.
    /// </summary>
    private void DoSmoothFollow(Transform followTarget)
    {
        target = followTarget;

        if (followTarget == null)
        {
            SetAutoTarget();
        }

        // Without a follow anchor the rig is left where it is this frame.
        if (target == null)
        {
            return;
        }

        // When LevelManager exists, its drift flag takes the place of the controller's.
        bool isDrifting = vehicleController.isDrifting;
        if (LevelManager.Instance != null)
        {
            isDrifting = LevelManager.Instance.isDrifting;
        }

        // Drift latch: the side is taken from the steering sign on the first frame of a drift, and
        // driftLatched stays set until 0.3 s after drifting stops, so short gaps keep the drift
        // view.
        // Reversing never counts.
        if (!vehicleController.isReversing && isDrifting)
        {
            if (driftDuration == 0)
            {
                // Gives -1 or 1, since Mathf.Sign returns 1 for 0.
                xDir = Mathf.Sign(vehicleController.steering);
            }

            driftDuration += Time.deltaTime;

            if (driftDuration > 0)
            {
                driftLatched = true;
                lastDriftTime = Time.time;
            }
        }
        else if (lastDriftTime + 0.3f < Time.time)
        {
            driftDuration = 0f;
            driftLatched = false;
        }

        if (driftLatched)
        {
            // Lowers rotation damping toward 1, so the camera's yaw lags the car more while it
            // slides.
            rotationDamping = Mathf.Lerp(rotationDamping, 1, Time.deltaTime * 15);
            Vector3 driftTargetPos = target.position + target.right * xDir * 20f + target.up * -1f;
            // Moves the camera 0.3 units toward the drift side in local space.
            cameraTransform.localPosition = Vector3.Lerp(cam.transform.localPosition, new Vector3(xDir * 0.3f, 0, 0), Time.deltaTime * 3);

            newPos = driftTargetPos;
        }
        else
        {
            cameraTransform.localPosition = Vector3.Lerp(cam.transform.localPosition, Vector3.zero, Time.deltaTime);
            rotationDamping = Mathf.Lerp(rotationDamping, m_rotationDamping, Time.deltaTime);
        }

        // Height and view ratio are applied again from the inspector values every frame.
        height = m_height;
        viewHeightRatio = m_viewHeightRatio;

        if (lookAtFwd)
        {
            rotationDamping = 0;
            newPos = target.position + target.forward * 5f - lookForwardSide * 0.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * lookAtFwdSpeed);
            Vector3 p = self.position;
            p.y = currentHeight;
            self.position = p;
            self.LookAt(target.position);
        }
        else if (gameOver)
        {
            rotationDamping = 0;
            newPos = target.position + target.forward * 4 + target.right * 2.5f + target.up * 1.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * gameOverSpeed);
            Vector3 p = self.position;
            p.y = currentHeight;
            self.position = p;
            self.LookAt(target.position);
        }
        else
        {
            // Outside the playing state, rotation damping is held at 3.
            if (LevelManager.Instance != null && !LevelManager.Instance.isPlayingState)
            {
                rotationDamping = 3;
                movementSpeed = 100;
            }
            else
            {
                movementSpeed = 3;
            }
        }

        // Velocity is the target's movement divided by deltaTime: 0.5 units in a 1/60 s frame
        // gives 30 units/s.
        Vector3 velo = (target.position - m_smoothLastPos) / Time.deltaTime;
        m_smoothLastPos = target.position;

        velo.y = 0f; // ignore velocity on the Y axis

        // Above 1 unit/s the smoothed velocity and its heading update; when the car is nearly
        // still the last heading is kept, so Atan2 never receives a zero vector.
        if (velo.sqrMagnitude > 1f)
        {
            m_smoothVelocity = Vector3.Lerp(m_smoothVelocity, velo, velocityDamping * Time.deltaTime);
            // Atan2(x, z) measures yaw from world +Z, as eulerAngles.y does: moving along +X gives
            // 90°.
            m_smoothTargetAngle = Mathf.Atan2(m_smoothVelocity.x, m_smoothVelocity.z) * Mathf.Rad2Deg;
        }

        Vector3 dir = self.InverseTransformDirection(velo);
        // +1 when moving along the camera's forward, -1 when moving backward, and +1 when standing
        // still.
        float goingToFront = Mathf.Sign(dir.z);

        if (!followVelocity)
        {
            m_smoothTargetAngle = target.eulerAngles.y;
        }

        // The height the camera aims for: target y plus height, so 1.5 above the car by default.
        float dHeight = target.position.y + height;
        float currentAngle = self.eulerAngles.y;

        currentHeight = self.position.y;
        // Lerp between camera's current angle and the target angle
        currentAngle = Mathf.LerpAngle(currentAngle, m_smoothTargetAngle, rotationDamping * Time.deltaTime);
        // Lerp the height between camera's current height and the target height
        currentHeight = Mathf.Lerp(currentHeight, dHeight, heightDamping * Time.deltaTime);

        // Only yaw is kept, so the offset behind the car stays level.
        Quaternion currentRotAngle = Quaternion.Euler(0f, currentAngle, 0f);

        newPos = target.position;

        float sqrMag = velo.sqrMagnitude;
        bool isMoving = sqrMag > 1f;

        if (isMoving)
        {
            // Squared speed rising since the last frame widens the view toward maxFOV; holding
            // steady or slowing returns it toward orgFOV.
            if (goingToFront > 0)
            {
                if (sqrMag > lastVel)
                {
                    distFactor = Mathf.SmoothDamp(distFactor, 1, ref sVel, Time.deltaTime * 13);
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, maxFOV, ref fVel, Time.deltaTime * zoomSpeed);
                }
                else
                {
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
                }
            }

            // Moving backward drives distFactor toward -1 and restores the field of view.
            if (goingToFront < 0)
            {
                distFactor = Mathf.SmoothDamp(distFactor, -1, ref sVel, Time.deltaTime * 13);
                cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
            }
            else
            {
                distFactor = Mathf.SmoothDamp(distFactor, 0, ref sVel, Time.deltaTime * 13);
            }
        }
        else
        {
            distFactor = Mathf.SmoothDamp(distFactor, 0, ref sVel, Time.deltaTime * 13);
            cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
        }

        lastVel = sqrMag;

        // distFactor in [-1, 1] gives distance ±1, which is then clamped to 95%–110% of distance:
        // with distance 4 that is 3.8 to 4.4.
        distFactor = Mathf.Clamp(distFactor, -1, 1);
        dist = distance + distFactor;
        dist = Mathf.Clamp(dist, distance * 0.95f, distance * 1.1f);

        relativeDistance = Mathf.Lerp(relativeDistance, dist, Time.deltaTime * movementSpeed);

        if (lookAtFwd)
        {
            // The look-forward distance eases toward orgDistance at 0.6 per second.
            lookFwdDistance = Mathf.Lerp(lookFwdDistance, orgDistance, Time.deltaTime * 0.6f);
            relativeDistance = lookFwdDistance;
        }

        // Steps back from the target along the eased yaw: at yaw 90° and distance 4 the rig lands
        // 4 units on the target's -X side.
        newPos -= currentRotAngle * Vector3.forward * relativeDistance;

        self.position = newPos;
        Vector3 _p = self.position;
        // The camera's y comes from the damped currentHeight, not from the target's y.
        _p.y = currentHeight;
        self.position = _p;

        self.LookAt(target.position + Vector3.up * height * viewHeightRatio);
    }

    PivotVibration m_pivotVibration;
    /// <summary>
    /// Found lazily among the children; SetCamMode and ChangeCamera turn it off in FPS and REPLAY.
    /// </summary>
    private PivotVibration pivotVibration
    {
        get
        {
            if (m_pivotVibration == null)
            {
                m_pivotVibration = GetComponentInChildren<PivotVibration>();
            }

            return m_pivotVibration;
        }
    }

    private Vector3 lookForwardSide;

    float relativeDistance;
    float dist;
    float distFactor;
    /// <summary>
    /// sVel and fVel are the SmoothDamp velocity references for distFactor and field of view and
    /// must keep their values between frames; lastVel holds last frame's squared speed, used to
    /// detect speeding up.
    /// </summary>
    float sVel;
    float lastVel;
    float fVel;

    Vector3 newPos;

    float currentHeight;
    float lookFwdDistance;

    /// <summary>
    /// Starts as an empty component so player itself is never null before DoCameraSettings;
    /// player.exists guards access to its vehicle effects.
    /// </summary>
    PlayerComponent player = new PlayerComponent();

    /// <summary>
    /// Drift latch state: the time of the last drift frame, the latched flag, the time spent
    /// drifting and the locked side sign.
    /// </summary>
    float lastDriftTime;
    bool driftLatched;
    float driftDuration;
    float xDir;
}
