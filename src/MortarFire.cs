/*
 * Each press of A pushes the assigned rigidbody with equal upward and forward force.
 */
using UnityEngine;

public class MortarFire : MonoBehaviour
{
    public Rigidbody rigidBody;
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            rigidBody.AddForce(0, 50000, 50000);
        }
    }
}
