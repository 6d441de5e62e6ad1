/*
 * Spawns a drone centred on this object each time L is pressed.
 */
using UnityEngine;

public class CallDrone : MonoBehaviour
{
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            UAVCircularMovement.CreateDrone(gameObject.transform);
        }
    }
}
