/*
 * Orbits the camera around the transform in tank at a set distance and height, with yaw and pitch
 * driven by the drag delta from Aiming. Until a nonzero input arrives, LateUpdate only copies the
 * current angles into x and y. After that, the static firstInput flag, shared by every instance,
 * switches it to orbiting. SetToCoaxial and SetToBarrel swap the pivot, distance, pitch limits and
 * height offset for one of two preset groups.
 */
using UnityEngine;

public class RTCCamera : MonoBehaviour {

    #region --- Public ---
    public Transform tank;
    public Transform tankBarrelPivot;
    public Transform tankCoxialPivot;
    /// <summary>
    /// Set true by the first nonzero drag; the shown code never sets it back to false.
    /// </summary>
    public static bool firstInput = false;
    //
    public float distance = 15f;
    public float distanceBarrel = 15f;
    public float distanceCoxial = 15f;
    public float xSpeed = 50f;
    public float ySpeed = 50f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 40f;
    public float yMinLimitBarrel = -20f;
    public float yMaxLimitBarrel = 40f;
    public float yMinLimitCoxial = -10f;
    public float yMaxLimitCoxial = 10f;
    public float heightOffset = 3.5f;
    public float heightOffsetBarrel = 3.5f;
    public float heightOffsetCoxial = 3.5f;
    #endregion

    #region --- Private ---
    private float x;
    private float y;
    //
    private bool lowClamp;
    private float lowClampValue;
    private bool highClamp;
    private float highClampValue;
    //
    public Aiming aim;
    public RectTransform crossHair;
    public GameObject tankeBarrel;


    private bool allow;
    public bool camFrozen;
    #endregion

    #region --- Developer ---

    public Vector3 targetPos;
    public Quaternion targetRot;
    #endregion

    #region --- Function ---

    void Awake()
    {
        Vector3 angles = this.transform.eulerAngles;
        this.x = angles.y;
        this.y = ClampAngle180(angles.x);

        if (this.GetComponent<Rigidbody>() != null)
        {
            // Keeps physics from turning the camera, which would fight the rotation set in
            // LateUpdate.
            this.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    public void SetToCoaxial ()
    {
        tank = tankCoxialPivot;
        distance = distanceCoxial;
        yMinLimit = yMinLimitCoxial;
        yMaxLimit = yMaxLimitCoxial;
        heightOffset = heightOffsetCoxial;
    }
    public void SetToBarrel()
    {
        tank = tankBarrelPivot;
        distance = distanceBarrel;
        yMinLimit = yMinLimitBarrel;
        yMaxLimit = yMaxLimitBarrel;
        heightOffset = heightOffsetBarrel;
    }
    #endregion

    #region --- MonoBehaviour ---
    void LateUpdate()
    {
        if (tank != null && firstInput)
        {
            // Each frame adds input times speed times 0.02 degrees, so MouseInput.x = 2 with
            // xSpeed 50 turns 2 degrees. Pitch subtracts, so an upward drag lowers the pitch
            // angle.
            x += aim.MouseInput.x * xSpeed * 0.02f;
            y -= aim.MouseInput.y * ySpeed * 0.02f;
            //
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // The offset goes up by heightOffset and back by distance in the rotated frame, then
            // moves onto the pivot, so the camera sits behind and above it.
            Vector3 position = rotation * new Vector3(0, heightOffset, -distance) + tank.position;
            //
            this.transform.rotation = new Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);
            this.transform.position = position;

            camFrozen = false;
        }
        else if (tank != null)
        {
            if (aim.MouseInput.x != 0 || aim.MouseInput.y != 0)
            {
                firstInput = true;
            }

            camFrozen = false;

            // Until the first drag, yaw and pitch follow the current transform, so orbiting starts
            // from the current view without a jump; a pitch read as 350 is taken as -10.
            x = transform.eulerAngles.y;
            y = ClampAngle180(transform.eulerAngles.x);
        }


   
    }
    #endregion

    #region --- Maths ---

    /// <summary>
    /// Unwraps one turn of 360 if needed, then clamps into min..max; with the default -20..40, 50
    /// becomes 40.
    /// </summary>
    float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }
    /// <summary>
    /// Maps an angle into the range above -180 up to 180, so a pitch read from eulerAngles can
    /// compare against negative limits; 300 becomes -60.
    /// </summary>
    float ClampAngle180(float angle)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }

        if (angle > 360f)
        {
            angle -= 360f;
        }

        if (angle > 180)
        {
            angle -= 360;
        }

        return angle;
    }
    #endregion
}
