/*
 * Keeps a fragment frozen as a kinematic body until it is released. Release happens when a dynamic
 * body is within 0.35 units behind it, or when something outside the Fragment layer strikes it at
 * a relative speed of 1.5 or more.
 */
using UnityEngine;

public class RTCFragments : MonoBehaviour
{
    private bool broken;

    void Start()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    void Update()
    {
        if (!broken)
        {
            Checking();
        }
    }

    void Checking()
    {
        Debug.DrawRay(transform.position, -transform.forward * 0.35f);
        RaycastHit hit;
        // Only a non-kinematic body within 0.35 behind the fragment releases it.
        if (Physics.Raycast(transform.position, -transform.forward, out hit, 0.35f))
        {
            if (hit.rigidbody && !hit.rigidbody.isKinematic)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                broken = true;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude < 1.5f) { return; }

        if (collision.transform.gameObject.layer != LayerMask.NameToLayer("Fragment"))
        {
            // This path leaves broken false, so Update keeps raycasting afterward.
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
