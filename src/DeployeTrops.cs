/*
 * Moves a spawned troop from a start point toward a cover target, with gravity applied through its
 * CharacterController. Once this troop has moved clear, it asks the cargo helicopter for the next
 * troop. Far enough from the start, it switches to the cover animation and stops moving.
 */
using UnityEngine;

public class DeployeTrops : MonoBehaviour
{
    public Animator anim;
    public float TimerToTakeCover;
    private bool HasTakenCover = false;
    private bool HasCalledNextTroop = false;

    public Transform StartPoint;
    public Transform target;
    public int targetIndex;
    private CharacterController controller;

    public float MinTargetDistance;

    private Vector3 moveDirection = Vector3.zero;
    public float gravity = 20.0f;
    public float MinDistanceForNextSSG = 3;
    // Use this for initialization
    void Start()
    {
        anim.SetInteger("animState" , 2);

        this.transform.position = StartPoint.position;
        if(target== null)
        {
            // With no target assigned, the child of StartPoint at targetIndex is used, so that
            // index must be below the child count.
            target = StartPoint.gameObject.transform.GetChild(targetIndex).transform;

        }

        this.transform.LookAt(target.transform);
        controller = GetComponent<CharacterController>();


    }

    // Update is called once per frame
    void Update()
    {
        if(HasTakenCover ==false)
        {
            if (controller.isGrounded)
            {

            }

            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            float step = 2 * Time.deltaTime;

            this.transform.position = Vector3.MoveTowards(this.transform.position, target.transform.position, step);
            // Distance is measured from the start point, not to the target, so both thresholds
            // count distance travelled. With the default of 3, the next troop is requested once
            // this one is more than 3 units out.
            float dist= Vector3.Distance(this.transform.position, StartPoint.transform.position);
            Debug.Log(dist);
            // The next troop is called once, when this one is clear of the start point.
            if (dist > MinDistanceForNextSSG && HasCalledNextTroop == false)
            {
                HasCalledNextTroop = true;
                FindObjectOfType<CargoHelliControl>().GenerateTroop();
            }
            if (dist > MinTargetDistance)
            {   
                // Once this is set, the whole Update body is skipped, so the troop stays where it
                // stopped.
                HasTakenCover = true;
                anim.SetInteger("animState", 0);

            }

        }

      
    }
}
