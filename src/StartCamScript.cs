/*
 * Drives an intro camera that either turns to follow a target or widens its field of view to a set
 * value, and starts an Animator state in two missions. AssignStartCameraTarget and
 * AssignStartCamZoom switch modes by setting mutually exclusive flags that Update reads each
 * frame. Finishing a zoom-out asks GameController to begin the mission.
 */
using UnityEngine;

public class StartCamScript : MonoBehaviour {
    public bool zoomin;
    public bool zoomout;
    public bool follow;
    public Transform targetObj;
    private float currentFOV, targetFOV;
    public Animator animator;
    public float rotationSpeed = 2f;
    public float zoomSpeed = 3f;

    void Start()
    {
        currentFOV = GetComponent<Camera>().fieldOfView;
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners)
        {
            StartAnim();
        }

        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
        {
            Invoke("StartAnim", 0f);
        }
    }

    // Update is called once per frame
    void Update () {
        if (follow)
        {
            Vector3 relativePos = targetObj.position - transform.position;
            Quaternion toRotation = Quaternion.LookRotation(relativePos);
            // Slerp by deltaTime times speed eases toward the target; at speed 2 and 60 fps, each
            // frame covers about 3% of the remaining turn.
            transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * rotationSpeed);
        }
        else
        {
            if (zoomin)
            {

            }
            else if (zoomout)
            {
                if (GetComponent<Camera>().fieldOfView < targetFOV)
                {
                    // The field of view grows by zoomSpeed degrees per second, so going from 40 to
                    // 60 at speed 3 takes about 6.7 seconds; then BeginMission is called once as
                    // zoomout clears.
                    GetComponent<Camera>().fieldOfView += Time.deltaTime * zoomSpeed;
                }
                else
                {
                    ZoomOutComplete();
                }
            }
        }
	}

    public void AssignStartCameraTarget(Transform target)
    {
        targetObj = target;
        follow = true;
        zoomin = false;
        zoomout = false;
    }

    public void AssignStartCamZoom(float fov)
    {
        currentFOV = GetComponent<Camera>().fieldOfView;
        targetFOV = fov;

        // An equal field of view sets no flags, so the current mode continues.
        if(targetFOV > currentFOV)
        {
            zoomout = true;
            zoomin = false;
            follow = false;
        }
        else if(targetFOV < currentFOV)
        {
            zoomin = true;
            zoomout = false;
            follow = false;
        }
    }

    void ZoomOutComplete()
    {
        zoomout = false;
        GameController.Instance.BeginMission(0f);
    }

    void StartAnim()
    {
        if (animator)
        {
            animator.SetInteger("animState", 1);
        }
    }
}
