/*
 * Flies a player helicopter by turning touch-joystick or accelerometer input into forces on a
 * Rigidbody, and runs its guns, missiles and cameras. Update reads the axes into XAxis, YAxis and
 * the steering vector hMove, whose components stay within -1 to 1. FixedUpdate then applies lift,
 * thrust and torque, and the tilt, in that order, and runs the fire timers. UI button handlers
 * only set flags (IsShooting, IsShootingMissile, CurrentHeliDirection, IsControllingEnginePower)
 * that these loops read each step. SwitchCameras cycles three cameras and leaves a one-shot pitch
 * offset for TiltProcess. Start must run first, because it fetches CrossHairTargeting and
 * subscribes to ControlPanel.KeyPressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class HelicopterController : MonoBehaviour {
    public Slider AngleControllerSlider;
    public Text AngleSliderValueText;
    public Text AltitudeSliderValueText;
    public Text ThirdPersonRocketText;
    /// <summary>
    /// FireMissile decrements this count and refuses to fire at zero or below;
    /// ThirdPersonRocketText shows it after every launch.
    /// </summary>
    public int NoOfRocketsLeft;
    /// <summary>
    /// Captured from the accelerometer once in Start as its resting reading.
    /// </summary>
    public float DefaultX;
    public float DefaultY;
    /// <summary>
    /// While false, Update returns before reading input, but FixedUpdate keeps applying lift,
    /// thrust and tilt from the last hMove.
    /// </summary>
    public bool IsPilot;
    public AudioSource HelicopterSound, BulletFiringSound, MissileFiringSound;
    public AudioClip[] Firing;
    public ControlPanel ControlPanel;

    public Rigidbody HelicopterModel;
    public HeliRotorController MainRotorController;
    public HeliRotorController SubRotorController;

    public Slider EnginPowerController;

    public GameObject MissilePrefab, BulletPrefab, bulletPrefabLarge;
    /// <summary>
    /// Loop condition of the ControllEnginePower coroutine; the pointer-up handlers clear it so the
    /// loop ends.
    /// </summary>
    bool IsControllingEnginePower;
    public GameObject CockpitGunNozel, CockpitGunNozel2, CockpitGunTarget;
    public GameObject GunShipNozel, GunShipNozel2, GunShipTarget;
    public GameObject hudIndicators;
    public GameObject gunningEffect;

    public float TurnForce = 3f;
    public float ForwardForce = 10f;
    public float ForwardTiltForce = 20f;
    public float TurnTiltForce = 30;
    public bool UseAccelerometer = false;
    public bool UseTouchScreen;

    /// <summary>
    /// Altitude at which LiftProcess gives zero lift; lift falls off linearly below it.
    /// </summary>
    public float EffectiveHeight = 100f;

    public float xAngle;
    /// <summary>
    /// Used by MoveProcess to scale the turn as forward input grows.
    /// </summary>
    public float turnTiltForcePercent = 1.5f;
    public float turnForcePercent = 1.3f;
    /// <summary>
    /// Only the upper bound reaches ClampAngle's limit; ClampAngle also caps at 30 and 330 degrees.
    /// </summary>
    public float maxZTiltAngle = 30f;
    public float minZTiltAngle = -30f;

    public HelliCameras CurrentHelliCameraIndex = HelliCameras.ThirdPersonCamera;

    public HelliDirection CurrentHeliDirection = HelliDirection.Still;

    /// <summary>
    /// x is steering and y is forward or back; Update and OnKeyPressed both write it, and each
    /// write is clamped to -1 to 1.
    /// </summary>
    private Vector2 hMove = Vector2.zero;
    /// <summary>
    /// x is the smoothed roll in degrees and y the clamped pitch; TiltProcess writes both each
    /// physics step.
    /// </summary>
    public Vector2 hTilt = Vector2.zero;

    /// <summary>
    /// Set by any non-boundary collision and cleared on collision exit; Update skips all steering
    /// while it is true.
    /// </summary>
    public bool IsOnGround = true, IsDeaad;

    public bool IsMissileFollowing = false, IsGuidedMissileSystemOn;
    /// <summary>
    /// Launched missiles not yet reported by MissilHit; the target lock is released when it reaches
    /// zero.
    /// </summary>
    int NoOfMissilesFollowing;

    private float _engineForce, timerMissile, timer, hTurn;
    /// <summary>
    /// Alternates the missile launch side on each shot.
    /// </summary>
    bool right;
    public GameObject GunShipCrosshair;
    public Camera activeCamera;
    public CrossHairTargeting crossHairTargeting;
    /// <summary>
    /// The getter always returns 30, whatever was set. The setter drives the rotor speeds and the
    /// engine pitch, e.g. value 20 gives rotor speeds 1600 and 800 and pitch 0.5, while 60 gives
    /// 60/40 = 1.5, which is clamped to 1.2.
    /// </summary>
    public float EngineForce {
        get {
            return 30f;
        }
        set {
            MainRotorController.RotarSpeed = value * 80;
            SubRotorController.RotarSpeed = value * 40;
            HelicopterSound.pitch = Mathf.Clamp(value / 40f, 0, 1.2f);
            _engineForce = 30f;
        }
    }
    public Camera GunShipCamera, CockpitCamera, ThirdPersonCamera;
    public bool IsShooting, IsShootingMissile;

    private float temp = 5f;

    public float MinEffectiveHeight = 10f;
    public float MaxEffectiveHeight = 50f;
    public float DeltaRotaion = 15;

    void Start() {
		ThirdPersonRocketText.text = NoOfRocketsLeft.ToString ();
        GameState.GetInstance.shouldFinishLevel = false;
        // A missing "guided" key counts as 1, so guided missiles are on by default; FireMissile
        // reads the same key again on every shot.
        if(PlayerPrefs.GetInt("guided",1) == 1) {
            IsGuidedMissileSystemOn = true;
        } else {
            IsGuidedMissileSystemOn = false;
        }
        // Starting lift ceiling taken from the engine slider, without the Min/Max clamp that
        // OnEnginePowerChanged applies.
        EffectiveHeight = EnginPowerController.value;
        DefaultX = Input.acceleration.x;
        DefaultY = Input.acceleration.y;
        float angle = Vector3.Angle(CockpitGunNozel.transform.position, CockpitGunNozel2.transform.position);
        // From here on, every ControlPanel key event decays hMove toward zero through
        // OnKeyPressed.
        ControlPanel.KeyPressed += OnKeyPressed;
        hudIndicators.SetActive(false);
        crossHairTargeting = GetComponent<CrossHairTargeting>();
        // Steering gain from the SensitivityManager singleton; Update and TiltProcess scale with
        // it, and the joystick horizontal path uses it squared.
        HellicopterSpeedMultiplyerForJoyStick = SensitivityManager.Instance.gyrosensitivity;
        ForwardForce = SensitivityManager.Instance.enginePowersensitivity;
        activeCamera = ThirdPersonCamera;
        // Forces the joystick path on start, whatever the inspector value.
        UseAccelerometer = false;
    }

    /// <summary>
    /// Ends player control: the three flight cameras give way to MissionEndCamera, the HUD and
    /// crosshair are hidden, and the cargo helicopter is told to deploy.
    /// </summary>
    public void DisableCameraAndControl() {
        GameController.Instance.mi17.GetComponent<CargoHelliControl>().ClearToDeploye();
        IsPilot = false;
        CockpitCamera.enabled = false;
        ThirdPersonCamera.enabled = false;
        GunShipCamera.enabled = false;
        MissionEndCamera.enabled = true;
        hudIndicators.SetActive(false);
        GunShipCrosshair.SetActive(false);
    }

    /// <summary>
    /// Drops the vertical component without rescaling, e.g. (3, 4, 2) becomes (3, 0, 2).
    /// </summary>
    public Vector3 NormalizeYAxis(Vector3 ToNormalize) {
        return new Vector3(ToNormalize.x, 0f, ToNormalize.z);
    }

    public float HellicopterSpeedMultiplyerForJoyStick;

    public float XAxis, YAxis;
    bool controll;

    void Update() {
        // The mute state follows the "soundfx" preference every frame, so changing it takes effect
        // at once.
        if (PlayerPrefs.GetInt("soundfx", 1) == 1) {
            HelicopterSound.mute = false;
        } else {
            HelicopterSound.mute = true;
        }

        // Both branches return, so without a pilot no input is read.
        if (IsPilot == false) {
            if (this.PlayMissionEndSequence) {
                return;
            }
            return;
        }

        XAxis = CnControls.CnInputManager.GetAxis("Horizontal");
        YAxis = CnControls.CnInputManager.GetAxis("Vertical");
        if (UseAccelerometer) {
            XAxis = Input.acceleration.x;
            YAxis = Input.acceleration.y;
            controll = true;
        } else if (XAxis > .15f || YAxis > .15f || XAxis < -.15f || YAxis < -.15f) {
            controll = true;
        } else {
            controll = false;
        }
        if (controll) {
            if (UseAccelerometer) {
                // Remaps the accelerometer pitch around a resting band, e.g. -0.8 becomes -0.25,
                // -0.4 (inside the band) becomes 0, and -0.2 becomes 0.15.
                if (YAxis < -.55f) {
                    YAxis = YAxis + .55f;
                } else if (YAxis > -.35f) {
                    YAxis = YAxis + 0.35f;
                } else {
                    YAxis = 0f;
                }
            }

            float verticalForce = 0f, horizontalForce = 0;

            // Default decay that pulls hMove.y back toward zero by one fixed step; the joystick
            // branch below overwrites it.
            if (hMove.y > 0) {
                verticalForce = -Time.fixedDeltaTime;
            } else if (hMove.y < 0) {
                verticalForce = Time.fixedDeltaTime;
            }

            if (UseAccelerometer) {
                // While grounded, return before hMove changes, so the helicopter keeps its last
                // steering until it lifts off.
                if (IsOnGround) {
                    return;
                }
                // Uses XAxis before the 0.2 dead-zone adjustment below, which only affects tilt.
                horizontalForce = Time.fixedDeltaTime * HellicopterSpeedMultiplyerForJoyStick * XAxis;

                float force = (turnForcePercent - Mathf.Abs(hMove.y)) * HelicopterModel.mass;
                if (force < 5 || force > -5) {
                    force = 0;
                }
                // The forward and back buttons set hMove.y directly; at 60 fps forward gives 50/60
                // ≈ 0.83 before the decay and clamp.
                if (CurrentHeliDirection == HelliDirection.forward) {
                    hMove.y = 50 * Time.deltaTime;
                } else if (CurrentHeliDirection == HelliDirection.Backward) {
                    hMove.y = -50 * Time.deltaTime;
                } else if (CurrentHeliDirection == HelliDirection.Still) {
                    hMove.y = 0;
                }

                // Dead zone of 0.2 that shifts larger values toward zero, so 0.5 becomes 0.3;
                // ztiltBool records whether the tilt is held.
                if (XAxis < 0.2f && XAxis > -0.2f) {
                    ztiltBool = false;
                    XAxis = 0;
                } else if (XAxis < 0) {
                    ztiltBool = true;
                    XAxis = XAxis + 0.2f;
                } else if (XAxis > 0) {
                    ztiltBool = true;
                    XAxis = XAxis - 0.2f;
                }
            } else {
                if (IsOnGround) {
                    return;
                }
                if (XAxis < 0.2f && XAxis > -0.2f) {
                    XAxis = 0;
                }
                // With a sensitivity of 2, XAxis 0.5 and a fixed step of 0.02, this gives 0.5 ×
                // 0.02 × 4 = 0.04 added to hMove.x this frame.
                horizontalForce = (XAxis) * Time.fixedDeltaTime * (HellicopterSpeedMultiplyerForJoyStick * HellicopterSpeedMultiplyerForJoyStick);

                // Yaw torque weakens with forward speed, e.g. turnForcePercent 1.3 and hMove.y 0.5
                // give 0.8 × mass × XAxis.
                float turnForce = (turnForcePercent - Mathf.Abs(hMove.y)) * HelicopterModel.mass;
                turnForce *= XAxis;
                HelicopterModel.AddTorque(0, turnForce, 0);
                if (YAxis < 0.2f && YAxis > -0.2f) {
                    YAxis = 0;
                }
                verticalForce = (YAxis) * Time.fixedDeltaTime * HellicopterSpeedMultiplyerForJoyStick;
            }
            // Accumulates and clamps, so holding a stick ramps hMove to ±1 over several frames.
            hMove.x += horizontalForce;
            hMove.x = Mathf.Clamp(hMove.x, -1, 1);
            hMove.y += verticalForce;
            hMove.y = Mathf.Clamp(hMove.y, -1, 1);
        }
    }

    /// <summary>
    /// Clamps a 0–360 Euler pitch to within `to` degrees of level on either side. clampinNegative
    /// keeps which side the angle was last on across calls, so an angle outside both bands clamps
    /// to that side: with to = 30, 350 stays 350, 40 after a positive reading becomes 30, and 200
    /// after a negative reading becomes 330.
    /// </summary>
    float ClampAngle(float angle, float from, float to) {
        if (angle < 360 && angle > 360 - to) {
            clampinNegative = true;
        } else if (angle > 0 && angle < to) {
            clampinNegative = false;
        }

        if (clampinNegative && angle < 360 - to) {
            angle = 360 - to;
        } else if (!clampinNegative && angle > to) {
            angle = to;
        }
        if (clampinNegative && angle < (330)) {
            angle = 330;
        } else if (!clampinNegative && angle > 30) {
            angle = 30;
        }
        return angle;
    }
    bool ztiltBool;
    public bool clampinNegative;

    /// <summary>
    /// Sets the follow camera to look at the helicopter only; IsDeaad makes LiftProcess push
    /// downward.
    /// </summary>
    public void EnableIsDead() {
        ThirdPersonCamera.transform.parent.GetComponent<FollowTargetCamera>().EnableOnlyLookAt();
        IsDeaad = true;
    }

    public bool AddRotationDelta = false;
    public bool SubRotationDelta = false;
    public bool AutoAdjustAim = false;

    /// <summary>
    /// Each physics step, eases the roll toward hMove.x × TurnTiltForce × 5, e.g. 0.4 × 30 × 5 = 60
    /// degrees, moving by a fraction of Time.deltaTime each step.
    /// </summary>
    void TiltProcess() {
        hTilt.x = Mathf.Lerp(hTilt.x, hMove.x * TurnTiltForce * 5, Time.deltaTime);

        if (UseAccelerometer) {
            // With the accelerometer and no tilt held, a second ease pulls the roll back toward
            // level.
            if (!ztiltBool) {
                hTilt.x = Mathf.Lerp(hTilt.x, 0, Time.deltaTime);
            }
        }

        // Pitch moves from the current angle toward the current angle plus YAxis × sensitivity,
        // then goes through ClampAngle.
        hTilt.y = Mathf.Lerp(HelicopterModel.transform.localEulerAngles.x, HelicopterModel.transform.localEulerAngles.x + (YAxis * HellicopterSpeedMultiplyerForJoyStick), Time.deltaTime);
        hTilt.y = ClampAngle(hTilt.y, minZTiltAngle, maxZTiltAngle);

        hTiltX = Mathf.Lerp(HelicopterModel.transform.localEulerAngles.y, HelicopterModel.transform.localEulerAngles.y + (XAxis * HellicopterSpeedMultiplyerForJoyStick), Time.deltaTime);

        // The delta flags from SwitchCameras are used up only when AutoAdjustAim is on; otherwise
        // they stay set until it is.
        if (UseAccelerometer) {
            if (AutoAdjustAim) {
                if (AddRotationDelta) {
                    hTilt.y += DeltaRotaion;
                    AddRotationDelta = false;
                } else if (SubRotationDelta) {
                    hTilt.y -= DeltaRotaion;
                    SubRotationDelta = false;
                } 
                HelicopterModel.transform.localRotation = Quaternion.Euler(hTilt.y, hTiltX, -hTilt.x);
            } else {
                HelicopterModel.transform.localRotation = Quaternion.Euler(hTilt.y, hTiltX, -hTilt.x);
            }
        } else {
            // Without the accelerometer, pitch comes from AngleControllerSlider, so the
            // camera-switch delta shifts the slider value and the yaw is kept.
            if (AutoAdjustAim) {
                if (AddRotationDelta) {
                    AngleControllerSlider.value += DeltaRotaion;
                    AddRotationDelta = false;
                } else if (SubRotationDelta) {
                    AngleControllerSlider.value -= DeltaRotaion;
                    SubRotationDelta = false;
                }
                HelicopterModel.transform.localRotation = Quaternion.Euler(AngleControllerSlider.value, HelicopterModel.transform.localEulerAngles.y, -hTilt.x);
            } else {
                HelicopterModel.transform.localRotation = Quaternion.Euler(AngleControllerSlider.value, HelicopterModel.transform.localEulerAngles.y, -hTilt.x);
            }
        }
    }

    public float hTiltX;

    void MoveProcess() {
        float newForce;
        // Turn
        if (controll) {
            // Blends the turn between hMove.x and hMove.x × (turnTiltForcePercent − |hMove.y|) by
            // forward input, e.g. x = 1, y = 1 and 1.5 give 0.5, so the turn force is 1.5 with
            // TurnForce 3.
            newForce = TurnForce * Mathf.Lerp(hMove.x, hMove.x * (turnTiltForcePercent - Mathf.Abs(hMove.y)), Mathf.Max(0, hMove.y));
        } else {
            newForce = 0;
        }
        // Smooths the yaw so a turn ramps in and out rather than jumping.
        hTurn = Mathf.Lerp(hTurn, newForce, Time.fixedDeltaTime * TurnForce);
        if (!UseAccelerometer) {
            HelicopterModel.AddTorque(0, hTurn * HelicopterModel.mass, 0);
        }
        // Move Forward / Backwards
        HeliSpeed = Mathf.Max(-1, hMove.y * ForwardForce * HelicopterModel.mass);
        if (HeliSpeed < 0) {
            // Backward motion changes velocity directly, independent of mass, e.g. y -0.5,
            // ForwardForce 10 and a step of 0.02 give -0.05 per step.
            HelicopterModel.velocity += transform.forward * (hMove.y * (ForwardForce / 2f) * Time.deltaTime);
        } else {
            HelicopterModel.AddForce(transform.forward * HeliSpeed);
        }
    }
    public float HeliSpeed;

    /// <summary>
    /// With altitude 25 and EffectiveHeight 50, the factor is 0.5, so lift is 15 × mass; at or
    /// above 50 it is zero, and below the origin it is the full 30 × mass.
    /// </summary>
    void LiftProcess() {
        // Reduce lift force when we go higher than effective height.
        float force = 1f - Mathf.Clamp(HelicopterModel.transform.position.y / EffectiveHeight, 0, 1);
        force = Mathf.Lerp(0, EngineForce, force) * HelicopterModel.mass;
        if (!IsDeaad) {
            HelicopterModel.AddForce(Vector3.up * force);
        } else {
            HelicopterModel.AddForce(Vector3.up * -force);
           
        }
    }
    /// <summary>
    /// Cycles third person to cockpit to gunship and back. Entering the cockpit queues
    /// +DeltaRotaion and returning to third person queues −DeltaRotaion, so the pitch offset is
    /// removed again.
    /// </summary>
    public void SwitchCameras() {
        if (CurrentHelliCameraIndex == HelliCameras.ThirdPersonCamera) {
            CurrentHelliCameraIndex = HelliCameras.CockpitCamera;
            CockpitCamera.enabled = true;
            ThirdPersonCamera.enabled = false;
            GunShipCamera.enabled = false;
            hudIndicators.SetActive(true);
            activeCamera = CockpitCamera;
            GunShipCrosshair.SetActive(false);
            crossHairTargeting.crossHair.enabled = true;
            AddRotationDelta = true;
        } else if (CurrentHelliCameraIndex == HelliCameras.GunShipCamera) {
            CurrentHelliCameraIndex = HelliCameras.ThirdPersonCamera;
            CockpitCamera.enabled = false;
            ThirdPersonCamera.enabled = true;
            GunShipCamera.enabled = false;
            hudIndicators.SetActive(false);
            activeCamera = ThirdPersonCamera;
            GunShipCrosshair.SetActive(false);
            crossHairTargeting.crossHair.enabled = true;
            SubRotationDelta = true;
        } else if (CurrentHelliCameraIndex == HelliCameras.CockpitCamera) {
            CurrentHelliCameraIndex = HelliCameras.GunShipCamera;
            CockpitCamera.enabled = false;
            ThirdPersonCamera.enabled = false;
            GunShipCamera.enabled = true;
            hudIndicators.SetActive(false);
            activeCamera = GunShipCamera;
            GunShipCrosshair.SetActive(true);
            crossHairTargeting.crossHair.enabled = false;
        }
    }

    /// <summary>
    /// Shows the HUD only in the cockpit camera.
    /// </summary>
    public void EnableHudIndicators() {
        if (CurrentHelliCameraIndex == HelliCameras.ThirdPersonCamera) {
            hudIndicators.SetActive(false);
        } else if (CurrentHelliCameraIndex == HelliCameras.GunShipCamera) {
            hudIndicators.SetActive(false);
        } else if (CurrentHelliCameraIndex == HelliCameras.CockpitCamera) {
            hudIndicators.SetActive(true);
        }
    }
    public void DisableHudIndicators() {
        hudIndicators.SetActive(false);
    }
    /// <summary>
    /// FixedUpdate waits half of this between bullets, e.g. 0.2 gives a shot every 0.1 seconds.
    /// </summary>
    public float Timertoshoot;
    /// <summary>
    /// Spawns from the cockpit nozzle whatever the camera, using the large prefab in third person.
    /// It aims at the crosshair's hit point, or at CockpitGunTarget when nothing was hit.
    /// </summary>
    public void FireBullets() {
        GameObject newBullet;
        if (CurrentHelliCameraIndex == HelliCameras.ThirdPersonCamera) {
            newBullet = Instantiate(bulletPrefabLarge, CockpitGunNozel.transform.position - transform.right / 2f, Quaternion.identity);
        } else {
            newBullet = Instantiate(BulletPrefab, CockpitGunNozel.transform.position - transform.right / 2f, Quaternion.identity);
        }

        if (crossHairTargeting.hitSuccess) {
            newBullet.transform.LookAt(crossHairTargeting.lastPoint);
            if (crossHairTargeting.lastTarget != null) {
                Debug.Log(crossHairTargeting.lastTarget.name);
            }
        } else {
            newBullet.transform.LookAt(CockpitGunTarget.transform);
        }
    }
    public void FireMissile() {
        if (NoOfRocketsLeft <= 0) {
            return;
        }
        if (PlayerPrefs.GetInt("soundfx", 1) == 1) {
            MissileFiringSound.Play();
        }
        NoOfRocketsLeft--;
		GameObject newMissile;
        // Third person launches ±0.5 sideways and 0.4 back from the nozzles; the other cameras
        // launch a full unit sideways.
        if (CurrentHelliCameraIndex == HelliCameras.ThirdPersonCamera) {
            if (right) {
                newMissile = Instantiate(MissilePrefab, CockpitGunNozel.transform.position + transform.right * .5f - transform.forward * .4f, Quaternion.identity);
                right = false;
            } else {
                newMissile = Instantiate(MissilePrefab, CockpitGunNozel2.transform.position - transform.right * .5f - transform.forward * .4f, Quaternion.identity);
                right = true;
            }
        } else {
            if (right) {
                newMissile = Instantiate(MissilePrefab, CockpitGunNozel.transform.position + transform.right, Quaternion.identity);
                right = false;
            } else {
                newMissile = Instantiate(MissilePrefab, CockpitGunNozel2.transform.position - transform.right, Quaternion.identity);
                right = true;
            }
        }

        if( PlayerPrefs.GetInt("guided", 1) == 1) {
            IsGuidedMissileSystemOn = true;
        } else {
            IsGuidedMissileSystemOn = false;
        }
        if (IsGuidedMissileSystemOn) {
            crossHairTargeting.EnableTargetlockState();
        }

        MissileController missleController = newMissile.GetComponent<MissileController>();
        if (IsGuidedMissileSystemOn) {
            missleController.type = MissileController.MissileType.Guided;
        } else {
            missleController.type = MissileController.MissileType.FNF;
        }

        // Default heading, replaced below when the crosshair has a target or hit point.
        newMissile.transform.LookAt(CockpitGunTarget.transform);

        missleController.heli = this;
        NoOfMissilesFollowing++;
        IsMissileFollowing = true;
        // Guided missiles home on the last destroyable object; otherwise both missile types just
        // point at the hit point.
        if (missleController.type == MissileController.MissileType.Guided) {
            if (crossHairTargeting.lastDestroyable) {
                missleController.target = crossHairTargeting.lastDestroyable.transform;
            } else if (crossHairTargeting.hitSuccess) {
                newMissile.transform.LookAt(crossHairTargeting.lastPoint);
            }
        } else if (crossHairTargeting.hitSuccess) {
            newMissile.transform.LookAt(crossHairTargeting.lastPoint);
        } else {
            Debug.Log("NO HIT");
        }
		ThirdPersonRocketText.text = NoOfRocketsLeft.ToString ();
    }
    /// <summary>
    /// Called once for each missile that finishes; the lock stays on until every launched missile
    /// has reported back.
    /// </summary>
    public void MissilHit() {
        NoOfMissilesFollowing--;
        if (NoOfMissilesFollowing <= 0) {
            IsMissileFollowing = false;
            crossHairTargeting.DisableTargetLockedState();
        }
    }

    public void EngineUpPointerDown() {
        IsControllingEnginePower = true;
        // Started and stopped by name, so the pointer-up handlers stop it and no reference is
        // kept.
        StartCoroutine("ControllEnginePower", 25f);
    }
    public void EngingUpPointerUp() {
        IsControllingEnginePower = false;
        StopCoroutine("ControllEnginePower");
    }
    public void EngineDownPointerDown() {
        IsControllingEnginePower = true;
        StartCoroutine("ControllEnginePower", -25f);
    }
    public void EngingDownUpPointerUp() {
        IsControllingEnginePower = false;
        StopCoroutine("ControllEnginePower");
        // The down button also zeroes the engine slider on release.
        EnginPowerController.value = 0;
    }
    IEnumerator ControllEnginePower(float change) {
        while (IsControllingEnginePower) {
            Debug.Log(EnginPowerController.value.ToString());
            // Adds change × deltaTime once per 0.1 seconds, e.g. 25 × 0.0167 ≈ 0.42 per tick,
            // about 4.2 units per second, clamped to Min/Max.
            EffectiveHeight += change * Time.deltaTime;
            EffectiveHeight = Mathf.Clamp(EffectiveHeight, MinEffectiveHeight, MaxEffectiveHeight);
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Logs what a forward ray from the active camera hits. It then takes two trail bullets from
    /// the pool, places them at the nozzles for that camera and hands them back to the pool with a
    /// delay argument of 3. Third person returns before any pooling.
    /// </summary>
    void Shoot() {
        Vector3 direction = Vector3.zero;
        if (CurrentHelliCameraIndex == HelliCameras.CockpitCamera) {
            int Ran = UnityEngine.Random.Range(0, 100);
            Vector3 fwd = CockpitCamera.transform.TransformDirection(Vector3.forward);
            RaycastHit hit;
            if (Physics.Raycast(CockpitCamera.transform.position, fwd, out hit)) {
                print("I'm shooting at " + hit.transform.name);
            } else {
                print("I'm shooting at nothing!");
            }
        } else if (CurrentHelliCameraIndex == HelliCameras.GunShipCamera) {
            int Ran = UnityEngine.Random.Range(0, 100);
            // Picks one of the two gunship nozzles with about even odds.
            if (Ran < 50) {
                direction = GunShipTarget.transform.position - GunShipNozel.transform.position;
            } else {
                direction = GunShipTarget.transform.position - GunShipNozel2.transform.position;
            }
            Vector3 fwd = CockpitCamera.transform.TransformDirection(Vector3.forward);
            RaycastHit hit;
            if (Physics.Raycast(GunShipCamera.transform.position, fwd, out hit)) {
                print("I'm shooting at " + hit.transform.name);
            } else {
                print("I'm shooting at nothing!");
            }
        } else {
            return;
        }
		GameObject TrailBullet = HelliBulletTrailManager.Instance.GetBulletFromPool();
		GameObject TrailBullet2 = HelliBulletTrailManager.Instance.GetBulletFromPool();
		
		if ( TrailBullet ) {
			TrailBullet.SetActive(true);
			if (CurrentHelliCameraIndex == HelliCameras.GunShipCamera) {
				TrailBullet.transform.position = GunShipNozel.transform.position;
			} else if (CurrentHelliCameraIndex == HelliCameras.CockpitCamera) {
				TrailBullet.transform.position = CockpitGunNozel.transform.position;
				TrailBullet.transform.LookAt(CockpitGunTarget.transform);
				TrailBullet.GetComponent<HelliBulletMovement>().Target = CockpitGunTarget.transform.position;
			}
			TrailBullet.SetActive(true);
			HelliBulletTrailManager.Instance.ReturnBulletToPool(TrailBullet, 3);
		}
		if ( TrailBullet2 ) {
			if (CurrentHelliCameraIndex == HelliCameras.GunShipCamera) {
				TrailBullet2.transform.position = GunShipNozel2.transform.position;
				TrailBullet2.transform.LookAt(GunShipTarget.transform);
			} else if (CurrentHelliCameraIndex == HelliCameras.CockpitCamera) {
				TrailBullet2.transform.position = CockpitGunNozel2.transform.position;
				TrailBullet2.GetComponent<HelliBulletMovement>().Target = CockpitGunTarget.transform.position;
				TrailBullet2.transform.LookAt (CockpitGunTarget.transform);
			}
			TrailBullet2.SetActive(true);
			HelliBulletTrailManager.Instance.ReturnBulletToPool(TrailBullet2, 3);
		}
    }
    /// <summary>
    /// Lift, thrust and tilt run every physics step, even without a pilot; the fire timers follow.
    /// </summary>
    private void FixedUpdate() {
        LiftProcess();
        MoveProcess();
        TiltProcess();

        if (IsShootingMissile) {
            // The timer starts at 0, so the first press fires on the next step; it is not reset on
            // release, so a later press may wait out the rest of the interval.
            timerMissile -= Time.deltaTime;
            if (timerMissile < 0f) {
                FireMissile();
                timerMissile = TimertoshootMissile;
            }
        }
        if (IsShooting) {
            if (!BulletFiringSound.isPlaying) {
                if (PlayerPrefs.GetInt("soundfx", 1) == 1) {
                    BulletFiringSound.Play();
                }
            }
            timer -= Time.deltaTime;
            if (timer < 0f) {
                FireBullets();
                timer = Timertoshoot / 2f;
            }
        } else {
            // Firing stopped, so hide the muzzle effect and end the looping sound.
            if (gunningEffect.activeSelf) {
                gunningEffect.SetActive(false);
            }
            if (BulletFiringSound.isPlaying) {
                BulletFiringSound.Stop();
            }
        }
    }
    public float TimertoshootMissile;

    public void ShootMissilePressed() {
        IsShootingMissile = true;
    }
    public void ShootMissilePointerUp() {
        IsShootingMissile = false;
    }
    public void ShootPressed() {
        IsShooting = true;
    }
    public void ShootPointerUp() {
        IsShooting = false;
        gunningEffect.SetActive(false);
    }

    /// <summary>
    /// Clamps the slider value into range, e.g. 5 with MinEffectiveHeight 10 becomes 10.
    /// </summary>
    public void OnEnginePowerChanged(Slider slider) {
        EffectiveHeight = slider.value;
        if (EffectiveHeight < MinEffectiveHeight) {
            EffectiveHeight = MinEffectiveHeight;
        } else if (EffectiveHeight > MaxEffectiveHeight) {
            EffectiveHeight = MaxEffectiveHeight;
        }
    }

    public void OnAngleontrollerValueChanged(Slider slider) {
        // Shows the angle truncated to an integer, e.g. 12.9 is shown as 12.
        AngleSliderValueText.text = ((int)slider.value).ToString();
    }

    /// <summary>
    /// Ignores which keys were pressed and nudges both hMove axes toward zero by one fixed step; a
    /// small value can cross zero, e.g. 0.01 with a step of 0.02 becomes -0.01.
    /// </summary>
    void OnKeyPressed( PressedKeyCode[] obj ) {
        float verticalForce = 0f, horizontalForce = 0;

        if (hMove.y > 0) {
            verticalForce = -Time.fixedDeltaTime;
        } else if (hMove.y < 0) {
            verticalForce = Time.fixedDeltaTime;
        }
        if (hMove.x > 0) {
            horizontalForce = -Time.fixedDeltaTime;
        } else if (hMove.x < 0) {
            horizontalForce = Time.fixedDeltaTime;
        }
        hMove.x += horizontalForce;
        hMove.x = Mathf.Clamp(hMove.x, -1, 1);
        hMove.y += verticalForce;
        hMove.y = Mathf.Clamp(hMove.y, -1, 1);
    }

    void OnCollisionEnter( Collision collision ) {
        // Boundary colliders are ignored; any other contact counts as a crash and applies 999
        // damage.
        if (collision.collider.tag == "BoundryColliders") {
            return;
        }
        IsOnGround = true;
        GetComponent<HeliDamage>().ApplyDamage(999);
    }

    void OnCollisionExit() {
        // Leaving contact re-enables steering in Update.
        IsOnGround = false;
    }

    public void ForwardPointerDown() {
        // Direction buttons feed hMove.y only on the accelerometer path in Update.
        CurrentHeliDirection = HelliDirection.forward;
    }

    public void ForwardPointerUp() {
        CurrentHeliDirection = HelliDirection.Still;
    }
    public void BackWardPointerDown() {
        CurrentHeliDirection = HelliDirection.Backward;
    }
    public void BackWardPointerUp() {
        CurrentHeliDirection = HelliDirection.Still;
    }

    public enum HelliCameras {
        GunShipCamera,
        CockpitCamera,
        ThirdPersonCamera
    }
    public enum HelliDirection {
        forward,
        Still,
        Backward
    }

    public bool IsCaliberated;
    /// <summary>
    /// Checked by Update when there is no pilot.
    /// </summary>
    public bool PlayMissionEndSequence;
    public Camera MissionEndCamera;
    public GameObject[] DeployPath;
    public GameObject Target;
    public int DeployeCheckpointIndex;
}
