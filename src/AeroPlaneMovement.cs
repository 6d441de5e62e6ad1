/*
 * Spawns a plane prefab from Resources beside a jet and flies it toward the static targetPosition,
 * which must be set before CallJectStrikes because Initialize reads it. FixedUpdate moves the
 * plane forward while Update watches its distance to the target. Once the plane has passed its
 * closest point, it drops one missile through BlastAttack.CreateMissile. The plane removes itself
 * ten seconds after spawning.
 */
using UnityEngine;

public class AeroPlaneMovement : MonoBehaviour
{ 
    private Transform target;
    public static Vector3 targetPosition;
    float distance;
    bool Calculate;
    Vector3 planePosition;
    public static AeroPlaneMovement CallJectStrikes(Transform jetTransform,Vector3 targetPos,float x )
    {
        GameObject newPlane = Instantiate(Resources.Load("AeroPlane"))as GameObject;
        AeroPlaneMovement planeScript = newPlane.GetComponent<AeroPlaneMovement>();
        planeScript.planePosition = jetTransform.position;
        planeScript.Initialize(x);
        return planeScript;
    }
    void Initialize(float xR)
    {
        // The x offset comes from the caller. The plane starts 20 units above the target and 90 to
        // 149 units behind the jet on z, since integer Random.Range excludes 150. It then turns
        // level toward the target.
        transform.position = new Vector3(planePosition.x+xR, targetPosition.y+20f, planePosition.z - Random.Range(90, 150));
        transform.LookAt(new Vector3(targetPosition.x, transform.position.y, targetPosition.z));
        Destroy(gameObject, 10f);
        distance = Vector3.Distance(targetPosition, gameObject.transform.position);
    }
    void OnEnable()
    {      

    }
    void FixedUpdate()
    {
        transform.Translate(0f,0f,0.99f);       
    }
    void Update()
    {
        if(!Calculate)
        {
            // While approaching, the stored distance keeps shrinking. On the first frame it grows,
            // the plane has just passed the target, so Calculate latches and only one missile is
            // created. Equal distances do nothing.
            if (distance > Vector3.Distance(targetPosition, gameObject.transform.position))
            {
                distance = Vector3.Distance(targetPosition, gameObject.transform.position);
            }
            else if(distance < Vector3.Distance(targetPosition, gameObject.transform.position))
            {
               Calculate = true;
                BlastAttack.CreateMissile(gameObject.transform);
            }
        }
    }
}
