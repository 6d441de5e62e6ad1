/*
 * Clicking the object's collider pushes its rigidbody backward with a force of 600 and turns on
 * gravity, so it falls.
 */
using UnityEngine;

public class Force : MonoBehaviour
{

    Rigidbody rigidbody;
    // Use this for initialization
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    private void OnMouseDown()
    {
        rigidbody.AddForce(-transform.forward *600);
        rigidbody.useGravity = true;

    }
}
