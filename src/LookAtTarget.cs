/*
 * Turns this object every frame to face a target, the "Player"-tagged object by default.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        if (target == null)
            target = GameObject.FindWithTag("Player").transform;
    }

    void Update()
    {
        transform.LookAt(target);
    }
}
