/*
 * A mounted enemy gunner that watches a single target, swings toward it and fires hitscan shots
 * with random sideways spread, then tallies its own death into mission objectives and kill
 * statistics. Start resolves the target through SetTarget and enters Idle. Update then runs a
 * three-state machine, and in Attack it starts one StartShooting coroutine at a time, guarded by
 * isShooting. Each coroutine raycasts, applies damage according to the hit layer, sends a pooled
 * tracer, waits fireRate and finally points the player's damage indicator. ApplyDamage lowers
 * hitPoints and, at zero, schedules Die, which records stats, ragdolls the body and destroys the
 * parent object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
using System.Linq;

public class EnemyGunnerAI : MonoBehaviour
{

    /// <summary>
    /// Transform the gunner aims at. It is set by SetTarget from Start, and while it is null the
    /// guard at the top of Update keeps the state at Idle every frame.
    /// </summary>
    public Transform target;
    public Transform shootPointObject;
    public GameState.EnemyDifficulty enemyDifficulty = GameState.EnemyDifficulty.Gunner1;
    public Animator animator;
    public float shootRange = 30f;
    public float rotationSpeed = 3f;
    public string targetTag = "Player";
    /// <summary>
    /// Full horizontal arc in degrees. Half of it bounds the yaw clamp in Update and the facing
    /// test in CanSeeTarget, so at 360 both are nearly unrestricted.
    /// </summary>
    public float viewAngle = 360f;
    /// <summary>
    /// Layer mask for the line-of-sight linecast. Start overwrites this default before any linecast
    /// runs.
    /// </summary>
    private LayerMask searchMask = 0;
    public GameObject muzzle;
    public float upLimit;
    public float downLimit;
    /// <summary>
    /// Seconds StartShooting waits after a shot before clearing isShooting, so it sets the time
    /// between shots.
    /// </summary>
    public float fireRate = 0.65f;
    public float damage = 10f;
    public float force = 20f;
    public AudioClip firesnd;
    public float fireSndRandPitch = 0.86f;
    public float hitPoints = 100f;
    public AudioClip dieSound;
    /// <summary>
    /// True while a StartShooting coroutine is running, so Update never starts a second one in
    /// parallel.
    /// </summary>
    bool isShooting;
    /// <summary>
    /// -1 means the gunner has not been hit yet. ApplyDamage replaces it with Time.time on the
    /// first hit, which lets it measure time to kill.
    /// </summary>
    float startTime = -1;

    public float bodyStayTime = 5f;
    public GameObject healthBar;
    public Image healthBarImage;
    public float maxHealth = 200f;
    public Transform gunnerBody;
    public Transform gunStandBody;
    public Transform gunBody;

    /// <summary>
    /// Gathered once in Start so that Die can fade or disable these components.
    /// </summary>
    MonoBehaviour[] scripts;

    /// <summary>
    /// Per-hit tallies from ApplyDamage. DieStats compares the two to decide whether the kill
    /// counts as a headshot kill.
    /// </summary>
    public int hitHeadShotCount;
    public int hitBodyShotCount;
    public int hitKillPoints;
    public float timeTakenToKillFromFirstHit;

    /// <summary>
    /// Target resolution happens before the state is set to Idle, so the first Update already has a
    /// target or null to test.
    /// </summary>
    void Start()
    {
        upLimit = viewAngle / 2;
        downLimit = -viewAngle / 2;

        scripts = GetComponentsInChildren<MonoBehaviour>();
    
        SetTarget(targetTag);
        // Replaces the serialized default, so any value set in the inspector for searchMask has no
        // effect.
        searchMask = 525312;
        enemyState = EnemyState.Idle;
        muzzle.SetActive(false);
    }

    /// <summary>
    /// Spread values from the most recent shot, recomputed in each StartShooting.
    /// </summary>
    public float inAccuracyFactor;
    public float inAccuracyFactorRand;
    /// <summary>
    /// The direction and origin of the last shot are kept between frames so the Attack case can
    /// draw that ray for debugging.
    /// </summary>
    Vector3 inAccuracy = Vector3.zero;
    Vector3 targetDir;
    Vector3 rayOrigin;
    public bool gunRigidbodiesOnDie;
    public float targetWidth = 1.5f;
    public float accuracy = 100f;
    public float damageX = 15f;
    /// <summary>
    /// Written in the Attack case just before a shot may start, and read by StartShooting for the
    /// distance damage bonus.
    /// </summary>
    private float distanceFromPlayer;

    void Update()
    {
        if (GameController.Instance.spotterEnabled)
        {
            // Marker scale follows distance: 125 or more gives 0.1, 50 or less gives 0.05, and in
            // between it is 0.1·dist/125. For example, 100 units gives 0.08.
            float minScale = 0.1f;
            float maxScale = 0.05f;
            float maxDistance = 125f;

            if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1 && target) 
            {
                float dist = Vector3.Distance(target.position, transform.position);

                Debug.Log("Distance " + dist);

                if (dist >= maxDistance)
                {
                    enemyMarker.transform.localScale = new Vector3(minScale, minScale, minScale);
                }
                else if (dist <= 50)
                {
                    enemyMarker.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                }
                else
                {
                    float marker_scale = minScale * (dist / maxDistance);
                    enemyMarker.transform.localScale = new Vector3(marker_scale, marker_scale, marker_scale);
                }
            }
        }

        // A dead player, helicopter or tank drops the gunner back to Idle each frame, which stops
        // fire, the muzzle flash and the loop sound, and keeps him from attacking again.
        if ((target == null) || (targetTag == "Player" && target.GetComponent<FPSPlayer>().hitPoints < 1) || (heliDamageScript && heliDamageScript.health < 1) || (tankDamageScript && tankDamageScript.health < 1))
        {
            enemyState = EnemyState.Idle;
            animator.SetInteger("state", 0);
            muzzle.SetActive(false);
            GetComponent<AudioSource>().Stop();
            return;
        }

        switch (enemyState)
        {


            // Stops the loop sound every idle frame. The switch to Attack happens only when the
            // target is within shootRange and CanSeeTarget passes.
            case EnemyState.Idle:
                GetComponent<AudioSource>().Stop();
                if (target == null || (targetTag == "Player" && target.GetComponent<FPSPlayer>().hitPoints < 1))
                {
                    return;
                }

                if (Vector3.Distance(transform.position, target.position) < shootRange && CanSeeTarget())
                {
                    // Animator state 10 is the level firing pose. The muzzle flash stays on for
                    // the whole time the gunner is in Attack.
                    animator.SetInteger("state", 10);
                    enemyState = EnemyState.Attack;
                    muzzle.SetActive(true);
                } 
                break;


            case EnemyState.Attack:
                Debug.DrawRay(rayOrigin, targetDir, Color.red);

                // Range and sight are checked again every frame, so losing either one drops the
                // gunner back to Idle in the else branch.
                if (Vector3.Distance(transform.position, target.position) < shootRange && CanSeeTarget())
                {
                    float height = target.position.y - shootPointObject.position.y;
                    float dist = Vector3.Distance(shootPointObject.position, target.position);
                    // Pitch toward the target in degrees, taken from the arcsine of height over
                    // distance. A target 5 below and 10 away gives asin(-0.5), which is about
                    // -30°, so the pose switches to 20.
                    float angle = Mathf.Asin(height / dist) * (180f / 3.14f);

                    distanceFromPlayer = dist;

                    if (angle < -22 && dist > 2)
                    {
                        // States 20/21 and 10/11 count as already being in the right pose, so the
                        // integer is only written when switching between the low and level groups.
                        if (animator.GetInteger("state") != 20 && animator.GetInteger("state") != 21)
                        {
                            animator.SetInteger("state", 20);
                        }
                    }
                    else
                    {
                        if (animator.GetInteger("state") != 10 && animator.GetInteger("state") != 11)
                        {
                            animator.SetInteger("state", 10);                          
                        }
                    }

                    // Only yaw is aimed; the vertical part of the direction is dropped before
                    // building the look rotation.
                    Vector3 lookDiff = target.position - transform.position;
                    lookDiff = new Vector3(lookDiff.x, 0, lookDiff.z);
                    Quaternion rot = Quaternion.LookRotation(lookDiff);
                    float rotSpeed = Mathf.Min(rotationSpeed * Time.deltaTime, 1.0f);

                    float angle1 = rot.eulerAngles.y;
                    // Yaw above 360 - viewAngle/2 is mapped to a negative angle before clamping to
                    // ±viewAngle/2. With viewAngle 180, a yaw of 300 becomes -60, while a yaw of
                    // 120 is clamped to 90. The limit is measured against world yaw.
                    if (angle1 > 360 - viewAngle / 2)
                    {
                        angle1 = -(360 - angle1);
                    }
                    angle1 = Mathf.Clamp(angle1, -viewAngle / 2, (viewAngle / 2));
                    rot.eulerAngles = new Vector3(rot.eulerAngles.x, angle1, rot.eulerAngles.z);
                    // rotSpeed is capped at 1 so a long frame snaps the gunner to the target
                    // rotation instead of overshooting it.
                    transform.rotation = Quaternion.Lerp(transform.rotation, rot, rotSpeed);
                    // The next shot starts only after the previous coroutine has finished its
                    // fireRate wait.
                    if (!isShooting)
                    {
                        StartCoroutine(StartShooting());

                        // This happens once per gunner and only in the two tunnel missions. It
                        // wakes every EnemyAI within actionRange that is not already attacking.
                        if (!alertOthers && (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1
                        || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2))
                        {                            
                            alertOthers = true;

                            EnemyAI[] enemies = FindObjectsOfType<EnemyAI>();

                            for (int i = 0; i < enemies.Length; i++)
                            {
                                if (enemies[i] == this)
                                    continue;

                                if (enemies[i].enemyState == EnemyAI.EnemyState.Attack)
                                    continue;

                                if (enemies[i].enemyState == EnemyAI.EnemyState.Attack)
                                    continue;

                                if (GameController.Instance.actionRange > Vector3.Distance(transform.position, enemies[i].transform.position))
                                {
                                    enemies[i].GoToAttack();
                                }
                            }
                        }
                    }
                }
                else
                {
                    animator.SetInteger("state", 0);
                    enemyState = EnemyState.Idle;
                    muzzle.SetActive(false);
                }
                break;


            // This state is set at the end of Die, right before the parent object is destroyed.
            case EnemyState.Dead:
                GetComponent<AudioSource>().Stop();
                muzzle.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Set the first time this gunner alerts nearby enemies, so the alert is never sent again.
    /// </summary>
    bool alertOthers;

    /// <summary>
    /// Fires one shot and holds isShooting for fireRate seconds. The target position is captured
    /// once at the start, so the ray, tracer and damage all use where the target stood when the
    /// shot began.
    /// </summary>
    IEnumerator StartShooting()
    {
        isShooting = true;

        LayerMask hitMask = 538447360;


        // Spread is scaled to the target's size. For the player it uses the BoxCollider width, and
        // for any tag containing "Target" a fixed 3.
        if (targetTag == "Player")
        {
            targetWidth = target.GetComponent<BoxCollider>().size.x;
        }
        else if (targetTag.Contains("Target"))
        {
            targetWidth = 3f;
        }

        if (targetTag == "Player")
        {
            targetWidth = target.GetComponent<BoxCollider>().size.x;
        }

        // The algebra reduces to targetWidth·50/accuracy. With width 1.5 and accuracy 100 the
        // offset range is ±0.75, and with accuracy 50 it is ±1.5.
        inAccuracyFactor = ((targetWidth / (accuracy / 100f) - targetWidth) / 2) + targetWidth / 2;
        inAccuracyFactorRand = UnityEngine.Random.Range(-inAccuracyFactor, inAccuracyFactor);
        inAccuracy = new Vector3(inAccuracyFactorRand, 0, 0);

        var targetPos = target.position;

        // The direction is taken from the centred shoot point, and only then is the point shifted
        // sideways. The ray is therefore parallel to the true aim line, offset by up to half the
        // target width at full accuracy.
        shootPointObject.localPosition = new Vector3(0, shootPointObject.localPosition.y, 0);
        targetDir = targetPos - shootPointObject.position;
        shootPointObject.localPosition = new Vector3(0, shootPointObject.localPosition.y, 0) + inAccuracy;

        rayOrigin = new Vector3(shootPointObject.position.x, shootPointObject.position.y, shootPointObject.position.z);


        RaycastHit hit;
        if (Physics.Raycast(rayOrigin, targetDir, out hit, shootRange, hitMask.value))
        {
            if (hit.rigidbody)
            {
                // targetDir is not normalized, so the push grows with distance. With
                // fixedDeltaTime 0.02 the divisor is 2.
                hit.rigidbody.AddForceAtPosition(force * targetDir / (Time.fixedDeltaTime * 100), hit.point);
            }

            // Closer shots hit harder. With damage 10, damageX 15, shootRange 30 and distance 10,
            // damageY is (1 - 1/3)·0.15 = 0.1, so damageZ is 11. At point-blank range it is 11.5,
            // falling to 10 at the edge of range.
            float damageY = (1 - distanceFromPlayer/shootRange) * (damageX / 100);
            float damageZ = damage * (1 + damageY);

            // The damage receiver is chosen by the layer of the hit collider. Hits on layers not
            // listed here only get the physics push.
            switch (hit.collider.gameObject.layer)
            {
                case 10:
                    // A hit C4 collider sets off the parent bomb at once, by activating it and
                    // setting its timer to -1.
                    if (hit.collider.tag == "C4" && hit.collider.transform.parent.GetComponent<BombScript>())
                    {
                        hit.collider.transform.parent.GetComponent<BombScript>().activated = true;
                        hit.collider.transform.parent.GetComponent<BombScript>().timerValue = -1;
                    }
                    break;

                case 13:
                    if (hit.collider.gameObject.GetComponent<CharacterDamage>())
                    {                        
                        hit.collider.gameObject.GetComponent<CharacterDamage>().ApplyDamage(damageZ, Vector3.zero, this.transform.position, false);
                    }
                    break;

                case 9:
                    if (hit.collider.gameObject.GetComponent<AppleFall>())
                    {
                        hit.collider.gameObject.GetComponent<AppleFall>().ApplyDamage(damageZ);
                    }
                    break;

                // Only the first matching component of the three receives damage.
                case 19:

                    if (hit.collider.gameObject.GetComponent<BreakableObject>())
                    {                        
                        hit.collider.gameObject.GetComponent<BreakableObject>().ApplyDamage(damageZ);
                    }
                    else if (hit.collider.gameObject.GetComponent<ExplosiveObject>())
                    {
                        hit.collider.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(damageZ);
                    }
                    else if (hit.collider.gameObject.GetComponent<MineExplosion>())
                    {
                        hit.collider.gameObject.GetComponent<MineExplosion>().ApplyDamage(damageZ);
                    }

                    break;

                // The same player and lean-collider handling is applied to both player layers.
                case 11:
                    // Apply damage to the character
                    if (hit.collider.gameObject.GetComponent<FPSPlayer>())
                    {     
                        hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damageZ, false);
                    }

                    if (hit.collider.gameObject.GetComponent<LeanColliderDamage>())
                    {
                        hit.collider.gameObject.GetComponent<LeanColliderDamage>().ApplyDamage(damageZ);
                    }
                    break;

                case 20:
                    // Apply damage to the character
                    if (hit.collider.gameObject.GetComponent<FPSPlayer>())
                    {
                        hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damageZ, false);
                    }

                    if (hit.collider.gameObject.GetComponent<LeanColliderDamage>())
                    {
                        hit.collider.gameObject.GetComponent<LeanColliderDamage>().ApplyDamage(damageZ);
                    }
                    break;

                // This layer takes the raw damage value with no distance bonus, and TargetScript
                // is always passed 0.
                case 29:

                    Debug.Log("OBJ:" + hit.collider.name + " & damage:" + damage);

                    if (hit.collider.gameObject.GetComponent<TargetScript>())
                    {
                        hit.collider.gameObject.GetComponent<TargetScript>().ApplyDamage(0);
                    }
                    else if (hit.collider.gameObject.GetComponent<CarDamage>())
                    {
                        hit.collider.gameObject.GetComponent<CarDamage>().Hit(damage);
                    }
                    else if (hit.collider.transform.GetComponent<HeliDamage>())
                    {
                        hit.collider.transform.GetComponent<HeliDamage>().ApplyDamage(damage);
                    }
                    else if (hit.collider.transform.GetComponent<TankDamage>())
                    {
                        hit.collider.transform.GetComponent<TankDamage>().ApplyDamage(damage);
                    }

                    break;
            }
        }

        // The fire clip only starts if the sound-effects setting is on and the clip is not already
        // playing, so it keeps looping across shots until Idle or Dead stops it.
        GetComponent<AudioSource>().clip = firesnd;
        if (PlayerPrefs.GetInt("soundfx") == 1 && !GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }

        Vector3 bulletDir = targetPos - shootPointObject.transform.position;

        GameObject bullet = HelliBulletTrailManager.Instance.GetBulletFromPool();

        if (bullet)
        {
            bullet.SetActive(true);
            bullet.transform.position = shootPointObject.transform.position;
            bullet.transform.rotation = Quaternion.identity;
            bullet.transform.LookAt(targetPos);

            // Negative trail lengths are flipped to positive first. Below 40 fps the trail then
            // lasts one frame, for example 1/24 s at 24 fps.
            if(bullet.GetComponent<TrailRenderer>().time < 0)
            {
                bullet.GetComponent<TrailRenderer>().time = -bullet.GetComponent<TrailRenderer>().time;
            }

            if(HUDFPS.Instance.fps < 40)
            {
                bullet.GetComponent<TrailRenderer>().time = (1/HUDFPS.Instance.fps);
            }
            else
            {
                bullet.GetComponent<TrailRenderer>().time = 0.025f;
            }

            bullet.GetComponent<Rigidbody>().isKinematic = false;
            // Tracer speed scales with frame rate: 24 fps gives a factor of 3, and anything from
            // 40 fps up gives 5. The random upward term adds 0.7 to 0.8 to the velocity before
            // scaling.
            float moveFactor = HUDFPS.Instance.fps / 8;

            if (HUDFPS.Instance.fps > 40)
                moveFactor = 5;

            bullet.GetComponent<Rigidbody>().velocity = (bulletDir + new Vector3(UnityEngine.Random.Range(-0.25f, 0.25f), UnityEngine.Random.Range(0.7f, 0.8f), 0)) * moveFactor;
            // The pool takes the tracer back after 1.5 s whether or not it has hit anything.
            HelliBulletTrailManager.Instance.ReturnBulletToPool(bullet, 1.5f);
        }

        // isShooting is cleared only after this wait, which is what limits the fire rate in
        // Update.
        yield return new WaitForSeconds(fireRate);
        isShooting = false;

        // Signed angle of the gunner relative to where the target faces, used to point the
        // on-screen damage indicator; the sign comes from which side the cross product falls on.
        // A target destroyed during the wait leaves nothing to point at.
        if (target == null)
            yield break;
        Vector3 tDir = this.transform.position - target.position;
        float tAngle = Vector3.Angle(target.forward, tDir);

        Vector3 cross = Vector3.Cross(target.forward, tDir);
        if (cross.y < 0)
        {
            tAngle = -tAngle;
        }
        CanvasBloodEffects.Instance.EnableIndicator(tAngle);
    }



    /// <summary>
    /// Visible means nothing on searchMask lies between the shoot point and the target, and the
    /// target is inside the facing arc. lookDiff points from the target back to the gunner, so with
    /// viewAngle 180 an angle over 90 means the target is in front.
    /// </summary>
    bool CanSeeTarget()
    {
        RaycastHit hit;
        if (!Physics.Linecast(shootPointObject.position, target.position, out hit, searchMask))
        {
            Vector3 lookDiff = transform.position - target.position;
            float angle = Vector3.Angle(transform.forward, lookDiff);
            if (angle > (360 - viewAngle) / 2)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns whether the target lies within ±viewAngle/2 of the gunner's facing. It uses the same
    /// wrap rule as the yaw clamp in Update.
    /// </summary>
    bool PlayerInLineOfFire()
    {
        Vector3 lookDiff = transform.position - target.position;
        float angle = Vector3.Angle(transform.forward, lookDiff);
        if (angle > 360 - viewAngle / 2)
        {
            angle = -(360 - angle);
        }

        if (angle > -viewAngle / 2 && angle < viewAngle / 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Set the moment hitPoints reaches zero, so later hits and a second death sequence are ignored
    /// during the 0.25 s before Die runs.
    /// </summary>
    bool dead = false;

    /// <summary>
    /// The health bar is shown on every call, even after death. Damage is floored so that hitPoints
    /// never drops below zero.
    /// </summary>
    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, bool isHeadShot)
    {
        healthBar.SetActive(true);

        if (hitPoints <= 0 || dead == true)
        {
            return;
        }

        if(hitPoints - damage > 0)
            hitPoints -= damage;
        else
            hitPoints = 0;

        healthBarImage.fillAmount = hitPoints / maxHealth;

        // The bar is yellow above half of maxHealth and red at or below it. With the field
        // defaults of 100 hit points and 200 max, a first hit of 10 leaves a fill of 0.45 and a
        // red bar.
        if(hitPoints / maxHealth > 0.5f)
            healthBarImage.color = Color.yellow;
        else
            healthBarImage.color = Color.red;

        // A headshot only counts when the current weapon is not the knife; otherwise the hit is
        // tallied as a body shot.
        if (isHeadShot && GameState.GetInstance.currentWeapon != GameState.AllGuns.Knife)
        {
            hitHeadShotCount++;           
        }
        else
        {
            hitBodyShotCount++;
        }

        if (startTime == -1)       
            startTime = Time.time;      

        if (hitPoints <= 0)
            timeTakenToKillFromFirstHit = Time.time - startTime;


        if (hitPoints <= 0)
        {
            if (dead == true)
            {
                return;
            }

            dead = true;

            // Die is called by name after 0.25 s instead of immediately.
            Invoke("Die", 0.25f);

            // In the listed gunner missions, each kill increments the shared gunnersDied counter
            // and shows a localized "n/total" notice. When the count reaches the total, the
            // mission's objective index is completed.
            if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners || GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 ||
                GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
            {
                ObjectivesManager.Instance.gunnersDied++;

                string deadGunners = GameState.GetInstance.GetLocalizedString("Dead Gunners", LocalizationManager.CurrentLanguage);

                ObjectivesManager.Instance.ShowNotificiationAlert(deadGunners + " " + ObjectivesManager.Instance.gunnersDied + "/" + ObjectivesManager.Instance.gunners, 0);

                if (ObjectivesManager.Instance.gunnersDied == ObjectivesManager.Instance.gunners)
                {
                    if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners)
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(0);
                    }
                    else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1)
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(2);
                    }
                    else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(1);
                    }
                    else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(2);
                    }
                    else
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(1);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// The branch tests the current targetTag field, not the argument. With "Player" the target
    /// comes from the main camera's CameraKick. Otherwise the first object with the given tag is
    /// used, and if none is found the target is left unchanged.
    /// </summary>
    public void SetTarget(string tag)
    {
        if (targetTag == "Player")
        {           
            target = Camera.main.transform.GetComponent<CameraKick>().playerObj.transform;
        }
        else if (GameObject.FindGameObjectWithTag(tag))
        {
            GameObject g_target = GameObject.FindGameObjectWithTag(tag);

            if(g_target)
            {
                targetTag = tag;
                target = g_target.transform;
                
                // The cached HeliDamage or child TankDamage is what lets Update return to Idle
                // once that vehicle's health falls below 1.
                if(g_target.GetComponent<HeliDamage>())
                {
                    heliDamageScript = g_target.GetComponent<HeliDamage>();
                }
                else if(g_target.GetComponentInChildren<TankDamage>())
                {
                    tankDamageScript = g_target.GetComponentInChildren<TankDamage>();
                }
            }
        }
    }

    /// <summary>
    /// Records the kill in level stats and achievements. More head hits than body hits earns 50
    /// points as a headshot kill; otherwise, a kill within 5 s of the first hit earns 25.
    /// </summary>
    public void DieStats()
    {
        GameStatisticsManager.Instance.killsCurrentLevel++;

        Achievements.AchievementsManager.GetInstance.UpdateTotalKills();
        Achievements.AchievementsManager.GetInstance.UpdateWeaponKills();

        if (hitHeadShotCount > hitBodyShotCount)
        {
            GameStatisticsManager.Instance.headKillsCurrentLevel++;

            Achievements.AchievementsManager.GetInstance.UpdateHeadKills();

            GameStatisticsManager.Instance.GiveKillPoints(50, true);
        }
        else if(timeTakenToKillFromFirstHit < 5f)
        {
            GameStatisticsManager.Instance.GiveKillPoints(25,false);
        }

        GameStatisticsManager.Instance.UpdateCurrentLevelAccuracy();

        // The longest-shot record is taken as the distance from this gunner to its target at the
        // moment of death.
        float dist = Vector3.Distance (transform.position, target.position);

        if(dist > GameStatisticsManager.Instance.longestShotDistanceCurrentLevel)
        {
            GameStatisticsManager.Instance.longestShotDistanceCurrentLevel = dist;
            Achievements.AchievementsManager.GetInstance.UpdateLongestDistanceShot(dist);
        }
    }

    /// <summary>
    /// Runs the death sequence: stats, an optional hide of the gun meshes, the death sound,
    /// alerting nearby enemies, ragdoll physics, and fading or disabling components. It ends by
    /// destroying the parent object.
    /// </summary>
    public void Die()
    {
        DieStats();

        if (gunRigidbodiesOnDie)
        { 
            GetComponentInParent<GunnerGear>().Tripod.GetComponent<MeshRenderer>().enabled = false;
            GetComponentInParent<GunnerGear>().Gun.GetComponent<MeshRenderer>().enabled = false;
        }

        if (dieSound && PlayerPrefs.GetInt("soundfx") == 1)
        {
            AudioSource.PlayClipAtPoint(dieSound, transform.position);
        }

        // Each EnemyAI that is not attacking and lies within its own deathRange is sent to look
        // around.
        EnemyAI[] enemies = FindObjectsOfType<EnemyAI>();

        for (int i = 0; i < enemies.Length; i++)
        {
            if (enemies[i] == this)
                continue;

            if (enemies[i].enemyState == EnemyAI.EnemyState.Attack)
                continue;

            if (enemies[i].enemyState == EnemyAI.EnemyState.Attack)
                continue;

            if (enemies[i].deathRange > Vector3.Distance(transform.position, enemies[i].transform.position))
            {
                enemies[i].LookingAround();
            }
        }

        GUI_Controller.KilledEnemies++;
        GUIManagerInGame.KilledEnemies++;

        GameController.waveIndexCounter++;

        // With the animator off and every child rigidbody made non-kinematic, the body falls as a
        // ragdoll.
        animator.enabled = false;
        Rigidbody[] rigs = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rig in rigs)
        {
            rig.isKinematic = false;
        }

        // Components on objects tagged EnemyGunner are skipped. Where the component's object has a
        // SkinnedMeshRenderer below it, the component is treated as FadeOut and asked to fade; all
        // other components are disabled.
        foreach (MonoBehaviour script in scripts)
        {
            if (script.gameObject.tag != "EnemyGunner")
            {
                if (script.gameObject.GetComponentInChildren<SkinnedMeshRenderer>())
                {
                    ((FadeOut)script).EnableFading();
                }
                else
                {
                    script.enabled = false;
                }
            }
        }

        // The body, gun and stand are moved out from under the parent first, so they stay in the
        // scene when the parent is destroyed.
        gunnerBody.parent = GameObject.FindWithTag("DeadBodies").transform;
        gunBody.parent = null;
        gunStandBody.parent = null;

        muzzle.SetActive(false);
        enemyState = EnemyState.Dead;
        Destroy(transform.parent.gameObject);
    }

    public enum EnemyState
    {
        Idle,
        Attack,
        Dead
    }
    public EnemyState enemyState;

    /// <summary>
    /// Set by SetTarget when the target is a helicopter or tank; null for other targets.
    /// </summary>
    public HeliDamage heliDamageScript;
    public TankDamage tankDamageScript;

    /// <summary>
    /// Scaled by distance each frame while the spotter is enabled in the Peochar M1 mission.
    /// </summary>
    public GameObject enemyMarker;
}
