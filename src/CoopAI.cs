/*
 * Drives a NavMeshAgent companion through a state machine that follows a moving anchor, engages
 * enemies and uses cover points. Each aiState has a GoTo method and a per-frame Logic method. The
 * GoTo method sets speed, stopping distance and the animator's animState integer. The Logic
 * method, dispatched from Update, checks exit conditions and calls the next GoTo. The anchor is
 * playerObj: either the camera's player or, in waypoint mode, the current AutoWayPoint, which
 * FollowPlayerLogic advances after arrival. A slow MyUpdate poll wakes idle units, and cover spots
 * claimed through CoverPointsManager are held in coverPoint until a transition releases them.
 */
using UnityEngine;
using UnityEngine.AI;
using System;

public class CoopAI : MonoBehaviour
{
    /// <summary>
    /// Each state has a GoTo entry method and a per-frame Logic method selected in Update;
    /// FollowPlayer and FollowTarget also refresh the last reachable goal position first.
    /// </summary>
    public enum AIState
    {
        Idle,
        FollowPlayer,
        FollowTarget,
        Shoot,
        Cover,
        CoverShoot,
        CoverMove,
    }

    /// <summary>
    /// Cast to int for the animator's animState parameter, so the order matters: idle is 0, walk 1,
    /// run 2, shoot 3, shootIdle 4 and cover 5; reordering changes what the animator receives.
    /// </summary>
    public enum AnimationState
    {
        idle,
        walk,
        run,
        shoot,
        shootIdle,
        cover
    }

    /// <summary>
    /// Follow anchor: either the player taken from CameraKick or the current waypoint object in
    /// waypoint mode.
    /// </summary>
    public GameObject playerObj;
    /// <summary>
    /// Sampled point near playerObj that the unit actually walks to, set by
    /// GetValidPlayerFollowPoint.
    /// </summary>
    public Vector3 playerPointPos;
    public Transform target;

    /// <summary>
    /// Written by CanSeeTarget as a side effect of each visibility check.
    /// </summary>
    private float targetDistance;
    void Start()
    {
        // Overrides any searchMask set in the inspector; this mask decides which colliders block
        // the CanSeeTarget line.
        searchMask = 525312;
        // Waypoint mode takes playerObj from the first waypoint group; otherwise the camera's
        // CameraKick supplies it, so the camera must carry the MainCamera tag and that component.
        if (followWayPoints)
            MoveToNextGroup();
        else
        {
            playerObj = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().playerObj;
        }
        playerPointPos = playerObj.transform.position;
        // The agent must be fetched before GoToFollowPlayer, because its follow point sampling
        // calls agent.CalculatePath.
        agent = GetComponent<NavMeshAgent>();
        path = new NavMeshPath();
        updatePath = new NavMeshPath();
        GoToFollowPlayer();
        // Slow poll every 5 s after a 1 s delay; only the Idle state acts on it.
        InvokeRepeating("MyUpdate", 1f, 5f);
    }

    private void OnDrawGizmos()
    {
        if (playerObj)
        {
            // Editor aid showing the circle within which follow points are sampled.
            Gizmos.DrawWireSphere(playerObj.transform.position, playerRadiusToTarget);
        }
    }

    private void Update()
    {
        // Only the current state's Logic runs; transitions happen inside those methods, so the new
        // state's Logic first runs on the next frame.
        switch (aiState)
        {
            case AIState.Idle:
                IdleLogic();
                break;

            case AIState.FollowPlayer:
                // Caches the last goal reachable by a complete path before moving, so MoveTowards
                // has something to fall back on.
                UpdateValidPosition(true);
                FollowPlayerLogic();
                Debug.DrawLine(transform.position, playerPointPos);
                break;

            case AIState.FollowTarget:
                UpdateValidPosition(false);
                FollowTargetLogic();
                if (target)
                    Debug.DrawLine(GetComponent<NPCAttack>().shootPointObject.position, target.position + targetYOffset);
                break;

            case AIState.Shoot:
                ShootLogic();
                break;

            case AIState.CoverShoot:
                CoverShootLogic();
                break;

            case AIState.Cover:
                CoverLogic();
                break;

            case AIState.CoverMove:
                CoverMoveLogic();
                break;
        }
    }

    /// <summary>
    /// Sets only the animState integer; the Logic methods call this again whenever the animator's
    /// current state name does not match, so a missed transition is retried every frame.
    /// </summary>
    public void SwitchAnimation()
    {
        switch (aiState)
        {
            case AIState.Idle:
                animator.SetInteger("animState", (int)AnimationState.idle);
                break;

            case AIState.FollowPlayer:
                if (isRunning)
                    animator.SetInteger("animState", (int)AnimationState.run);
                else
                    animator.SetInteger("animState", (int)AnimationState.walk);
                break;

            case AIState.FollowTarget:
                animator.SetInteger("animState", (int)AnimationState.run);
                break;

            case AIState.Shoot:
                animator.SetInteger("animState", (int)AnimationState.shoot);
                break;

            case AIState.Cover:
                animator.SetInteger("animState", (int)AnimationState.cover);
                break;

            case AIState.CoverShoot:
                // Switches to shoot only while the animator is in RunRifle; from any other
                // animator state the parameter is left as it was.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("RunRifle"))
                {
                    animator.SetInteger("animState", (int)AnimationState.shoot);
                }
                break;

            case AIState.CoverMove:
                animator.SetInteger("animState", (int)AnimationState.run);
                break;
        }
    }

    /// <summary>
    /// Speed 0 stops the agent where it is while keeping its path; lastState is not stored.
    /// </summary>
    public void GoToIdle(AIState lastState)
    {
        aiState = AIState.Idle;
        if (agent != null)
            agent.speed = 0;
        SwitchAnimation();
    }

    void IdleLogic()
    {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            SwitchAnimation();
        }
        // Turns at 100 degrees per second until idleRotation is used up, snapping to 0 once it
        // crosses within 1 degree. Example: 45 at 60 fps turns 1.67 per frame, about 27 frames.
        float rotAmt = 100 * Time.deltaTime;
        if (idleRotation > 1f)
        {
            transform.Rotate(0, -rotAmt, 0);
            idleRotation -= rotAmt;
            if (idleRotation < 1f)
            {
                idleRotation = 0;
            }
        } else if (idleRotation < -1)
        {
            transform.Rotate(0, rotAmt, 0);
            idleRotation +=rotAmt;
            if (idleRotation > -1)
            {
                idleRotation = 0;
            }
        }
        // An idle unit still scans every frame, so a nearby target ends the idle at once.
        LookForTarget();
    }

    /// <summary>
    /// Frees the cover spot still held, picks a fresh random follow point and runs if farther
    /// than maxDistanceFromPlayer (default 125), else walks.
    /// </summary>
    public void GoToFollowPlayer()
    {
        EnableGuns(0);
        if (coverPoint != null)
        {
            coverPoint.ReleaseCoverPoint();
            coverPoint = null;
        }
        // The point is picked before the distance check, yet running is decided by the distance to
        // playerObj itself, not to the new point.
        GetValidPlayerFollowPoint();
        aiState = AIState.FollowPlayer;
        float distanceToPlayer = Vector3.Distance(transform.position, playerObj.transform.position);
        if (distanceToPlayer > maxDistanceFromPlayer)
            isRunning = true;
        else
            isRunning = false;

        if (agent != null)
        {
            // The agent stops followPlayerDistance short of the point, which is why
            // FollowPlayerLogic treats followPlayerDistance + 1 as arrival.
            agent.stoppingDistance = followPlayerDistance;
            if (!isRunning)
                agent.speed = walkSpeed;
            else
                agent.speed = runSpeed;
        }
        SwitchAnimation();
    }

    void FollowPlayerLogic()
    {
        // Reasserts the run or walk animation if the animator is not in the matching state.
        if (isRunning)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("RunRifle"))
            {
                SwitchAnimation();
            }
        }
        if (!isRunning)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("WalkRifle"))
            {
                SwitchAnimation();
            }
        }
        // Reaching the sampled follow point idles; with waypoints, the next waypoint becomes
        // playerObj after a random 0.25 to 0.75 second delay. A waypoint reached on the way to
        // the follow point counts as reached too, else the unit would idle there for good.
        float distToPlayer = Vector3.Distance(transform.position, playerPointPos);
        if (distToPlayer < followPlayerDistance + 1f || (followWayPoints && Vector3.Distance(transform.position, playerObj.transform.position) < followPlayerDistance + 1f))
        {
            GoToIdle(aiState);
            if (followWayPoints)
            {
                RotateTowards(playerPointPos);
                Invoke("MoveToNextWayPoint", UnityEngine.Random.Range(0.25f, 0.75f));
            }
            return;
        }

        // This second check uses the anchor itself, so standing close to playerObj idles even when
        // the sampled point is still far.
        distToPlayer = Vector3.Distance(transform.position, playerObj.transform.position);
        if (distToPlayer < followPlayerDistance + 1f)
        {
            GoToIdle(aiState);
            return;
        }

        // Running starts above maxDistanceFromPlayer but stops only 5 units below it. With 125, a
        // unit at 130 runs until it is under 120, then walks, and GoToFollowPlayer picks running
        // again only beyond 125.
        if (distToPlayer < maxDistanceFromPlayer - 5 && isRunning)
        {
            isRunning = false;
            GoToFollowPlayer();
            return;
        }

        // The path is recomputed every frame toward playerPointPos.
        MoveTowards(true);
        LookForTarget();
    }

    void LookForTarget()
    {
        // TargetInRange both tests and assigns target and targetType, so the lines below read the
        // fresh target.
        if (TargetInRange())
        {
            CoverParent tempCover = null;
            // Cover is taken only if the manager offers a spot and the agent has a complete path
            // to it; otherwise the unit chases the target.
            if (canTakeCover)
                tempCover = CoverPointsManager.Instance.CoverValidAndAvailable(transform.position, target.position + targetYOffset, shootRange, false);
            if (tempCover != null)
            {
                if (agent.CalculatePath(tempCover.GetValidChild(target.position + targetYOffset), updatePath))
                {
                    if (updatePath.status == NavMeshPathStatus.PathComplete)
                    {
                        coverPoint = tempCover;
                        // OccupyCoverPoint returns the exact spot to run to, kept in coverPosition
                        // for CoverMoveLogic and the lowered visibility check.
                        coverPosition = tempCover.OccupyCoverPoint(target.position + targetYOffset);
                        GoToCoverMove();
                        return;
                    }
                }
            }
            GoToFollowTarget();
            return;
        }
        // A new follow point only once the player has left the circle around the old one.
        if (Vector3.Distance(playerPointPos, playerObj.transform.position) > playerRadiusToTarget)
            GetValidPlayerFollowPoint();
    }

    public void GoToFollowTarget()
    {
        EnableGuns(0);
        aiState = AIState.FollowTarget;
        isRunning = true;
        if (agent != null)
        {
            // The agent stops dontComeCloserRange short of the target.
            agent.stoppingDistance = dontComeCloserRange;
            agent.speed = runSpeed;
        }
        SwitchAnimation();
    }

    void FollowTargetLogic()
    {
        if (isRunning)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("RunRifle"))
            {
                SwitchAnimation();
            }
        }
        // Gunner and sniper targets count as gone once their Animator is disabled; normal targets
        // count as gone only when the transform itself is gone.
        if (!target || (targetType != TargetType.normal && !target.GetComponent<Animator>().enabled))
        {
            GoToFollowPlayer();
            return;
        }
        float distance = Vector3.Distance(transform.position, target.position + targetYOffset);
        // With shootRange 15, the unit shoots once within 14. Beyond that it seeks cover when
        // farther than 15 * 25 / 100 = 3.75, so at default values every non-shooting frame tries
        // cover first.
        if (distance < (shootRange) - 1f)
        {
            GoToShoot();
            return;
        } else if (distance > shootRange * (minCoverPercentage / 100)) {
            CoverParent tempCover = null;
            if (canTakeCover)
                tempCover = CoverPointsManager.Instance.CoverValidAndAvailable(transform.position, target.position + targetYOffset, shootRange, false);
            if (tempCover != null)
            {
                if (agent.CalculatePath(tempCover.GetValidChild(target.position), updatePath) && updatePath.status == NavMeshPathStatus.PathComplete)
                {
                    coverPoint = tempCover;
                    coverPosition = tempCover.OccupyCoverPoint(target.position + targetYOffset);
                    GoToCoverMove();
                    return;
                }
            }
        }

        // No usable cover, so the unit keeps running at the target.
        MoveTowards(false);
    }

    void MoveTowards(bool toPlayer)
    {
        Vector3 targetPos;

        // Goal is playerPointPos or the offset target. A complete path updates
        // lastVisiblePosition. Otherwise the path is recalculated toward lastVisiblePosition, and
        // if that succeeds, lastVisiblePosition moves to the last reachable goal recorded by
        // UpdateValidPosition. The agent gets path whenever the first calculation succeeded, so a
        // partial path is still followed.
        if (toPlayer) targetPos = playerPointPos;
        else targetPos = target.position + targetYOffset;

        if (agent.CalculatePath(targetPos, path))
        {
            if (path.status == NavMeshPathStatus.PathComplete)
            {
                lastVisiblePosition = targetPos;
            } else
            {
                if (agent.CalculatePath(lastVisiblePosition, path))
                {
                    if (toPlayer) lastVisiblePosition = lastValidPlayerPosition;
                    else lastVisiblePosition = lastValidTargetPosition;
                }
            }
            agent.SetPath(path);
        }
    }

    void RotateTowards(Vector3 position)
    {
        // Height is ignored, and points within 0.1 horizontally are skipped to avoid a zero look
        // direction.
        Vector3 dir = position - transform.position;
        dir.y = 0;
        if (dir.magnitude < 0.1f)
        {
            return;
        }
        // rotationSpeed * 10 * deltaTime is the fraction turned per frame: 5 * 10 / 60 is about
        // 0.83 at 60 fps, so turning is nearly immediate, and Slerp clamps values above 1 to the
        // full turn.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * 10 * Time.deltaTime);
        // Keeps the unit upright by dropping pitch and roll.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void GoToShoot()
    {
        EnableGuns(1);
        aiState = AIState.Shoot;
        isRunning = false;
        if (agent != null)
        {
            agent.stoppingDistance = dontComeCloserRange;
            // Speed 0 holds position; the unit only turns in place while firing.
            agent.speed = 0;
        }
        SwitchAnimation();
    }

    void ShootLogic()
    {
        if (!target || (targetType != TargetType.normal && !target.GetComponent<Animator>().enabled))
        {
            GoToFollowPlayer();
            return;
        }
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
        {
            SwitchAnimation();
        }

        // Leaves shooting when the line is blocked or the target is beyond 1.1 * shootRange (16.5
        // by default), preferring a reachable cover spot over chasing.
        if (!CanSeeTarget(false) || Vector3.Distance(transform.position, target.position + targetYOffset) > 1.1*shootRange)
        {
            CoverParent tempCover = null;
            if (canTakeCover)
                tempCover = CoverPointsManager.Instance.CoverValidAndAvailable(transform.position, target.position + targetYOffset, shootRange, false);
            if (tempCover != null)
            {
                if (agent.CalculatePath(tempCover.GetValidChild(target.position), updatePath))
                {
                    if (updatePath.status == NavMeshPathStatus.PathComplete)
                    {
                        coverPoint = tempCover;
                        coverPosition = tempCover.OccupyCoverPoint(target.position + targetYOffset);
                        GoToCoverMove();
                        return;
                    }
                }
            }
            GoToFollowTarget();
            return;
        }
        // Burst cycle: delay counts up every frame. Once it reaches delayShootTime, the frame with
        // wait at 0 broadcasts Fire. Then wait counts until it passes a duration redrawn each
        // frame between shootDurationMin and shootDurationMax. Both timers then reset, so the next
        // burst waits another delayShootTime.
        if (delay >= delayShootTime)
        {
            RotateTowards(target.position + targetYOffset);
            float height = target.position.y - GetComponent<NPCAttack>().shootPointObject.position.y;
            float distance = Vector3.Distance(GetComponent<NPCAttack>().shootPointObject.position, target.position);
            float angle = Mathf.Asin((height / distance)) * Mathf.Rad2Deg;
            float waitTime = UnityEngine.Random.Range(shootDurationMin, shootDurationMax);
            if (wait == 0)
            {
                inShoot = true;
                // Fire goes to this object and all its children, once per burst.
                BroadcastMessage("Fire");
            }

            wait += Time.deltaTime;

            if (wait > waitTime)
            {
                if (inShoot)
                {
                    inShoot = false;
                }
                wait = 0;
                delay = 0;
            }
        }
        delay += Time.deltaTime;
    }

    void GoToCoverShoot()
    {
        EnableGuns(1);
        aiState = AIState.CoverShoot;
        isRunning = false;
        if (agent != null)
        {
            agent.stoppingDistance = 2;
            agent.speed = 0;
        }
        SwitchAnimation();
    }

    void CoverShootLogic()
    {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot"))
        {
            SwitchAnimation();
        }
        if (!target || (targetType != TargetType.normal && !target.GetComponent<Animator>().enabled))
        {
            GoToFollowPlayer();
            return;
        }
        // Unlike ShootLogic, this chases without looking for another cover and gives up the held
        // spot; distance is measured from the shoot point.
        if (!CanSeeTarget(false) || Vector3.Distance(GetComponent<NPCAttack>().shootPointObject.position, target.position + targetYOffset) > 1.1*shootRange)
        {
            GoToFollowTarget();
            coverPoint.ReleaseCoverPoint();
            coverPoint = null;
            return;
        }
        delay += Time.deltaTime;
        RotateTowards(target.position + targetYOffset);
        if (delay >= delayShootTime)
        {
            float height = target.position.y - GetComponent<NPCAttack>().shootPointObject.position.y;
            float distance = Vector3.Distance(GetComponent<NPCAttack>().shootPointObject.position, target.position + targetYOffset);
            float angle = Mathf.Asin((height / distance)) * Mathf.Rad2Deg;
            // The integer Random.Range excludes its upper bound, hence the + 1: the defaults give
            // 1 to 3 bursts, so a 1.2 s draw becomes 1.2, 2.4 or 3.6 s.
            float waitTime = UnityEngine.Random.Range(shootDurationMin, shootDurationMax);
            //add cover shooting at least 1 burst
            waitTime *= UnityEngine.Random.Range(minBurstsInCover, maxBurstsInCover + 1);
            if (wait == 0)
            {
                inShoot = true;
                BroadcastMessage("Fire");
            }

            wait += Time.deltaTime;

            if (wait > waitTime)
            {
                if (inShoot)
                {
                    inShoot = false;
                }
                if (target)
                {
                    Vector3 targetDir = transform.position - (target.position + targetYOffset);
                    float targetAngle = Vector3.Angle(target.forward, targetDir);

                    float cross = Vector3.Cross(target.forward, targetDir).y;
                    if (cross < 0) { targetAngle = -targetAngle; }
                }
                else
                {
                    GoToFollowPlayer();
                    return;
                }
                wait = 0;
                delay = 0;
                // Each finished volley returns the unit to cover with coverPoint still claimed, so
                // Cover and CoverShoot alternate until the target is lost or exposed.
                GoToCover();
                return;
            }
        }
        delay += Time.deltaTime;
    }


    void GoToCover()
    {
        EnableGuns(0);
        aiState = AIState.Cover;
        isRunning = false;
        if (agent != null)
        {
            agent.stoppingDistance = 2;
            agent.speed = 0;
        }
        // Restarts the timer that CoverLogic compares with coverTime.
        coverCount = 0;
        // Ends any burst NPCAttack is still firing before hiding.
        GetComponent<NPCAttack>().DisableShootBurst();
        SwitchAnimation();
    }
    void CoverLogic()
    {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("CoverStay"))
        {
            SwitchAnimation();
        }
        if (!target || (targetType != TargetType.normal && !target.GetComponent<Animator>().enabled))
        {
            GoToFollowPlayer();
            return;
        }
        // CanSeeTarget(true) casts from coverPosition; a clear line there means the spot no longer
        // hides the unit, so it releases the spot and shoots. A shoot point with no line to the
        // target does the same.
        if (CanSeeTarget(true))
        {
            GoToShoot();
            coverPoint.ReleaseCoverPoint();
            coverPoint = null;
            return;
        }
        else if (!CanSeeTarget(false))
        {
            GoToShoot();
            coverPoint.ReleaseCoverPoint();
            coverPoint = null;
            return;
        }
        // After coverTime seconds hidden (2 by default), the unit pops out for a volley.
        coverCount+= Time.deltaTime;
        if (coverCount >= coverTime)
        {
            GoToCoverShoot();
            return;
        }


    }

    void GoToCoverMove()
    {
        EnableGuns(0);
        aiState = AIState.CoverMove;
        isRunning = true;
        if (agent != null)
        {
            agent.stoppingDistance = 2;
            // Speed is 0 here; CoverMoveLogic raises it to runSpeed once it has a path to
            // coverPosition.
            agent.speed = 0;
        }
        SwitchAnimation();
    }

    void CoverMoveLogic()
    {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("RunRifle"))
        {
            SwitchAnimation();
        }
        if (!target || (targetType != TargetType.normal && !target.GetComponent<Animator>().enabled))
        {
            GoToFollowPlayer();
            return;
        }
        // Arrival within 0.75 of the claimed spot: the unit hides if the spot blocks the line from
        // coverPosition, else gives up the spot and chases.
        if (Vector3.Distance(transform.position, coverPosition) < 0.75f)
        {
            if (!CanSeeTarget(true))
            {
                RotateTowards(target.position + targetYOffset);
                GoToCover();
                return;
            } else
            {
                GoToFollowTarget();
                coverPoint.ReleaseCoverPoint();
                coverPoint = null;
                return;
            }
        }
        // A target closer than shootRange * minCoverPercentage / 100 (3.75 by default) makes the
        // unit brake hard and shoot; the cover spot is not released on this path.
        if (Vector3.Distance(transform.position, target.position + targetYOffset) < shootRange* (minCoverPercentage / 100))
        {
            RotateTowards(target.position + targetYOffset);
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            Vector3 targetDir = target.position + targetYOffset - transform.position;
            targetDir.y = 0;
            float targetAngle = Vector3.Angle(targetDir, forward);
            if (agent != null)
            {
                agent.speed = 0;
                agent.acceleration = 60;
            }
            RotateTowards(target.position + targetYOffset);
            GoToShoot();
            return;
        }
        
        if (agent!=null)
        if (agent.CalculatePath(coverPosition, path))
        {
            agent.speed = runSpeed;
            // Zero stopping distance lets the agent get within the 0.75 arrival check above.
            agent.stoppingDistance = 0;
            agent.SetPath(path);
            lastValidTargetPosition = target.position + targetYOffset;
        }

    }

    /// <summary>
    /// Casts a line against searchMask from the shoot point, or from coverPosition when lowerPos is
    /// set, to the offset target; any hit means blocked. If the line is clear, targetDir points
    /// from the target to this unit, so the angle to forward is 180 for a target dead ahead. The
    /// angle must exceed (360 - viewAngle) / 2: viewAngle 120 gives a 120-degree cone ahead, and
    /// 360 accepts anything but exactly behind.
    /// </summary>
    private bool CanSeeTarget(bool lowerPos = false)
    {
        {
            targetDistance = Vector3.Distance(transform.position, target.position + targetYOffset);
            
            RaycastHit hit;

            Vector3 startPos = transform.GetComponent<NPCAttack>().shootPointObject.position;
            if (lowerPos)
            {
                startPos = coverPosition;
            }
            Debug.DrawLine(startPos, target.position + targetYOffset, Color.green);

            bool hitSomething = Physics.Linecast(startPos, target.position + targetYOffset, out hit, searchMask);
            if (target && !hitSomething)
            {
                Vector3 targetDir = transform.position - (target.position + targetYOffset);
                targetAngle = Vector3.Angle(transform.forward, targetDir);

                if (targetAngle > (360f - viewAngle) / 2)
                {
                    return true;
                }
                return false;
            }

            return false;
        }

    }

    /// <summary>
    /// Records the goal only when a complete path reaches it, and returns early without a target;
    /// MoveTowards falls back on these values.
    /// </summary>
    void UpdateValidPosition(bool toPlayer)
    {
        Vector3 position;
        if (toPlayer)
            position = playerPointPos;
        else
        {
            if (target)
                position = target.position + targetYOffset;
            else return;
        }

        if (agent != null)
        if (agent.isActiveAndEnabled)
        if (agent.CalculatePath(position, updatePath))
        {
            if (updatePath.status == NavMeshPathStatus.PathComplete)
            {
                if (toPlayer)
                    lastValidPlayerPosition = playerPointPos;
                else
                    lastValidTargetPosition = position;
            }
        }
    }

    /// <summary>
    /// True only for a complete path; a partial path or failed calculation gives false. A local
    /// NavMeshPath leaves the shared ones untouched.
    /// </summary>
    bool CheckPointValidity(Transform t)
    {
        NavMeshPath path = new NavMeshPath();
        if (agent.CalculatePath(t.position, path))
        {
            if (path.status == NavMeshPathStatus.PathComplete)
            {
                return true;
            }
            else
                return false;
        }
        return false;
    }

    void MyUpdate()
    {

        // Only Idle reacts to this poll; every other state does nothing here.
        switch (aiState)
        {
            case AIState.Idle:
                if (TargetInRange())
                {
                    GoToFollowTarget();
                    return;
                }
                MyIdleUpdate();
                break;

            case AIState.FollowPlayer:
                break;

            case AIState.FollowTarget:
                break;

            case AIState.Shoot:
                break;
        }
    }

    void MyIdleUpdate()
    {
        // stateBeforeIdle is assigned only at its declaration, so this branch runs on every idle
        // poll.
        if (stateBeforeIdle == AIState.FollowPlayer)
        {
            float distanceToPlayer = Vector3.Distance(transform.position, playerObj.transform.position);
            // Resumes following once the anchor is more than followPlayerDistance + 5 away (10 by
            // default); otherwise it queues a look-around turn for IdleLogic.
            if (distanceToPlayer > followPlayerDistance + 5)
            {
                GoToFollowPlayer();
                return;
            } else
            {
                // Integer overload, so this is a whole-degree turn from -90 to 89.
                idleRotation = UnityEngine.Random.Range(-90, 90);
            }
        }
    }

    /// <summary>
    /// Returns false and leaves target unchanged when the locator finds nothing. For gunner and
    /// sniper roots, the aim transform becomes the child carrying the Animator, and targetType
    /// tells the Logic methods to treat a disabled Animator as a lost target.
    /// </summary>
    bool TargetInRange()
    {
        Transform targetTemp = GetComponent<EnemyLocator>().LocateClosestEnemies(attackRange);
        if (targetTemp == null) return false;

        if (targetTemp.GetComponentInChildren<EnemyGunnerAI>())
        {
            target = targetTemp.GetComponentInChildren<Animator>().transform;
            targetType = TargetType.gunner;
        }
        else if (targetTemp.GetComponentInChildren<EnemySniperAI>())
        {
            target = targetTemp.GetComponentInChildren<Animator>().transform;
            targetType = TargetType.sniper;
        } else
        {
            target = targetTemp;
            targetType = TargetType.normal;
        }

        return true;
    }

    void GetValidPlayerFollowPoint()
    {
        // Up to 10 random tries inside a disk of playerRadiusToTarget (25) around the anchor at
        // its height. A point is kept when the agent has a complete path to it and it lies beyond
        // followPlayerDistance (5) from the anchor. If all ten fail, playerPointPos stays at the
        // anchor's own position, which is set before the loop.
        bool validFound = false;
        int tryCount = 0;
        playerPointPos = playerObj.transform.position;
        while (!validFound)
        {
            tryCount++;
            Vector2 randomCirclePos = UnityEngine.Random.insideUnitCircle * playerRadiusToTarget;
            Vector3 newPos = new Vector3(playerObj.transform.position.x + randomCirclePos.x, playerObj.transform.position.y, playerObj.transform.position.z + randomCirclePos.y);
            
            if (agent.CalculatePath(newPos,updatePath) )
            {
                if (updatePath.status == NavMeshPathStatus.PathComplete && Vector3.Distance(playerObj.transform.position, newPos) > followPlayerDistance)
                {
                    playerPointPos = newPos;
                    validFound = true;
                }
            }
            if (tryCount >= 10)
            {
                validFound = true;
            }
        }
    }

    void EnableGuns(int i)
    {
    }

    public CoverParent coverPoint;
    public Vector3 coverPosition;
    /// <summary>
    /// Last goals reached by a complete path, written by UpdateValidPosition.
    /// </summary>
    Vector3 lastValidPlayerPosition;
    Vector3 lastValidTargetPosition;
    public Vector3 lastVisiblePosition ;

    public GameObject[] guns; //0 normal
    
    public bool isRunning;

    public enum TargetType
    {
        normal,
        gunner,
        sniper
    }

    float lastSearchTime;
    public AIState aiState;
    public NavMeshAgent agent;
    NavMeshPath path;
    NavMeshPath updatePath;
    public Animator animator;

    /// <summary>
    /// Burst timers shared by ShootLogic and CoverShootLogic; wait at 0 marks the frame that fires.
    /// </summary>
    public float delay;
    public bool inShoot;
    public float wait;

    /// <summary>
    /// Seconds spent hidden in the Cover state.
    /// </summary>
    public float coverCount;
    [Header("-NPC Movement-")]
    public float walkSpeed = 1;
    [Header("-Plist variables-")]
    public float runSpeed = 6;
    public float followPlayerDistance = 5;
    public float playerRadiusToTarget = 25;
    public float maxDistanceFromPlayer = 125;
    public float attackRange = 20;
    public float dontComeCloserRange = 5;
    private float targetAngle = 360f;

    public float shootRange = 15;
    public float shootDurationMin = 0.8f;
    public float shootDurationMax = 1.7f;
    public int minBurstsInCover = 1;
    public int maxBurstsInCover = 3;
    public float coverTime = 2;
    public float minCoverPercentage = 25;
    public bool canTakeCover = true;

    private AIState stateBeforeIdle = AIState.FollowPlayer;

    /// <summary>
    /// Added to the target position for aiming, range and path checks.
    /// </summary>
    public Vector3 targetYOffset = new Vector3(0, 1, 0);
    public Vector3 normalYOffset = new Vector3(0, 1, 0);
    public Vector3 gunnerYOffset = new Vector3(0, 0, 0);

    private CharacterController controller;
    private float speedAmt = 1f;
    public float pushPower = 5.0f;
    

    public float viewAngle = 360;

    float shootAngle = 3f;
    public float delayShootTime = 0.2f;
    public float randomWait = 1.2f;

    public float rotationSpeed = 5;
    private float idleRotation;

    public LayerMask searchMask;

    public TargetType targetType;

    public bool followWayPoints;
    public GameObject[] wayPointGroups;
    public AutoWayPoint[] currentGroupWayPoints;
    /// <summary>
    /// -1 until the first group loads; MoveToNextGroup sets it to 0.
    /// </summary>
    int wayPointIndex = -1;
    public int groupIndex = -1;
    public bool wayPointStop;
    /// <summary>
    /// Count of waypoints in earlier groups, so lastWaypointsLength + wayPointIndex indexes
    /// destroyableHouses across all groups.
    /// </summary>
    int lastWaypointsLength;

    /// <summary>
    /// Locks the house matching the waypoint just reached, then advances. Example: after a
    /// 4-waypoint group, reaching index 2 of the next group locks house 6. When the index reaches
    /// the group length, playerObj stays on the last waypoint, and a further call only logs a
    /// warning.
    /// </summary>
    public void MoveToNextWayPoint()
    {
        if (wayPointIndex < currentGroupWayPoints.Length)
        {
            TankTargetManager.Instance.destroyableHouses[lastWaypointsLength + wayPointIndex].LockTarget();
            wayPointIndex++;
            if (wayPointIndex < currentGroupWayPoints.Length)
            {
                playerObj = currentGroupWayPoints[wayPointIndex].gameObject;
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("Logical Error - Index Out Of Range");
        }
    }

    /// <summary>
    /// groupIndex starts at -1, so the first call loads group 0. The outgoing group's length is
    /// added before switching, which keeps the flat house index in step; on the first call this
    /// adds the starting array's length.
    /// </summary>
    public void MoveToNextGroup()
    {
        if (groupIndex + 1 < wayPointGroups.Length)
        {
            lastWaypointsLength += currentGroupWayPoints.Length;
            groupIndex++;
            currentGroupWayPoints = wayPointGroups[groupIndex].GetComponentsInChildren<AutoWayPoint>();
            wayPointIndex = 0;
            playerObj = currentGroupWayPoints[wayPointIndex].gameObject;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Logical Error - Index Out Of Range");
        }
    }
}
