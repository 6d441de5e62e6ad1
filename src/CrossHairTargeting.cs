/*
 * Each frame casts a ray from the centre of the HelicopterController's active camera and turns the
 * result into aiming feedback: crosshair colour, a lock child image, a locked sprite and a panel
 * for buildings not to shoot. A house hit within shootRange becomes lastDestroyable and shows its
 * lock canvas through DestroyableHouse.LockTarget unless guided missiles are on. After the ray, a
 * held house is released when it leaves the view, its health drops below zero or it is beyond
 * rayRange, and the missile button animator's "lock" bool follows whether a house is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossHairTargeting : MonoBehaviour
{
  
	public Image crossHair;							// assign crosshair image
	public Image LockedSprite;
	public Color unlockStateColor = Color.green;	// crosshair for unlocking a target	
	public Color lockStateColor = Color.red;		// crosshair for locking a target
    public Color DontShootStateColor;
	public float rayRange = 1000f;					// ray range
	public float shootRange = 250f;					// shooting range
	public LayerMask searchmask;
	public GameObject lastTarget;					// keep reference for un-locking target
	public DestroyableHouse lastDestroyable;		// keep reference for un-locking target
	public Vector3 lastPoint;						// hit point
	public bool hitSuccess;
    public HelicopterController heliController;

    public Animator missileButtonAnimator;
    public GameObject DontShootPanel;

    public float targetAngle;


    /// <summary>
    /// Shows the crosshair's first child only while the guided missile system is on; otherwise a
    /// call changes nothing.
    /// </summary>
    public void EnableTargetlockState()
    {
        if (heliController.IsGuidedMissileSystemOn)
            crossHair.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void DisableTargetLockedState()
    {
        crossHair.transform.GetChild(0).gameObject.SetActive(false);
    }
    void Start()
	{
        // Replaces any inspector-assigned controller, so a HelicopterController must sit on this
        // same GameObject.
        heliController = GetComponent<HelicopterController>();
		crossHair.color = unlockStateColor;					// wait for lock						

	}

	void Update ()
	{
        // With no active camera nothing below runs, so a held house is neither re-checked nor
        // released until a camera is set.
        if (heliController.activeCamera == null)
            return;

		Vector3 rayOrigin = heliController.activeCamera.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0f)).origin;	// get center screen origin
		Vector3 rayDirection = heliController.activeCamera.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0f)).direction;	// get ray screen direction
	
		Debug.DrawRay (rayOrigin, rayDirection, Color.blue);

		RaycastHit hit;
		if (Physics.Raycast (rayOrigin, rayDirection, out hit, rayRange, searchmask)) {	// check
            // A hit is a target if the collider's parent is tagged destroyableHouse or its root is
            // tagged Flesh; only houses can become lastDestroyable.
            if ( (hit.collider.transform.parent && hit.collider.transform.parent.tag == "destroyableHouse") || (hit.collider.transform.root.tag == "Flesh"))
            {	// check if target

                // Range is measured from this object to the hit collider's transform, not to the
                // hit point.
                if (hit.collider.transform.parent && hit.collider.transform.parent.tag == "destroyableHouse" && Vector3.Distance(transform.position, hit.collider.transform.position) < shootRange)
                {

                    DestroyableHouse dest = hit.collider.transform.parent.gameObject.GetComponent<DestroyableHouse>();

                    // The lock changes only when a different house is aimed at, so keeping the
                    // crosshair on one house does not re-lock it every frame.
                    if (lastDestroyable != dest)
                    { //if target different from lock

                        // With guided missiles on, the new house skips its lock canvas but still
                        // becomes lastDestroyable below.
                        if (heliController.IsGuidedMissileSystemOn)
                        {
                        }

                        else
                        {
                            dest.LockTarget();              // lock target
                        }
                        if (lastDestroyable)
                            lastDestroyable.UnockTarget();	// unlock previous one

                        lastDestroyable = dest;
                    }

                    if (heliController.IsGuidedMissileSystemOn)
                    {
                        LockedSprite.enabled = true;
                    }
                }

                // lastTarget is also set for Flesh hits and is not cleared when the aim moves off.
                lastTarget = hit.collider.gameObject;
                crossHair.color = lockStateColor;				// update crosshair to locked state  
                EnableTargetlockState();

                DontShootPanel.SetActive(false);
            }//check if target
            else
            {
                // Objects tagged Dirt with either of these names show the don't-shoot panel
                // instead of the unlocked state.
                if (hit.collider.tag == "Dirt" && (hit.collider.name == "House_One" || hit.collider.name == "House_Two"))
                {
                    DontShootPanel.SetActive(true);
                    crossHair.color = DontShootStateColor;
                    LockedSprite.enabled = false;
                }
                else
                {
                    LockedSprite.enabled = false;
                    DontShootPanel.SetActive(false);
                    crossHair.color = unlockStateColor;				// target not found 
                    // While a missile is following, the lock child image stays shown even though
                    // the aim has left the target.
                    if (!heliController.IsMissileFollowing)
                        DisableTargetLockedState();
                }
            }
			lastPoint = hit.point;
			hitSuccess = true;

		} else {		// if target not found
			
			LockedSprite.enabled = false;
			DontShootPanel.SetActive(false);
			crossHair.color = unlockStateColor;				// target not found 
			if (!heliController.IsMissileFollowing)
				DisableTargetLockedState();
			hitSuccess = false;
		}
	//check if target is locked with lastTarget
        if (lastDestroyable)
        {
            // targetDir points from the house to the camera, so looking straight at the house
            // gives an angle near 180; below 135 the house is more than 45 degrees off the
            // camera's forward axis.
            Vector3 targetDir = heliController.activeCamera.transform.position - lastDestroyable.transform.position;
            targetAngle = Vector3.Angle(heliController.activeCamera.transform.forward, targetDir);
            // DestroyableHouse.DestroyHouse sets health to -999, so a destroyed house is released
            // on the next pass.
            if (targetAngle < 135 || lastDestroyable.health < 0 || Vector3.Distance(heliController.activeCamera.transform.position, lastDestroyable.transform.position) > rayRange)
            {   
                     
                lastDestroyable.UnockTarget();
                lastDestroyable=null;

                // The animator bool is written only when its value changes.
                if (missileButtonAnimator.GetBool("lock"))
                {
                    missileButtonAnimator.SetBool("lock", false);

                }
            }
            else if (!missileButtonAnimator.GetBool("lock"))
            {
                missileButtonAnimator.SetBool("lock", true);
            }

        }
    }
}
