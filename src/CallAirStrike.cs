/*
 * Holds a transform reference, and its LateUpdate does nothing.
 */
using UnityEngine;

public class CallAirStrike : MonoBehaviour
{
    public Transform _transform;
    void LateUpdate()
    {
    }
}
