/*
 * Schedules its own game object for destruction DestroyTime seconds later, 10 by default.
 */
using UnityEngine;

public class DestroyTimed : MonoBehaviour {

    public float DestroyTime = 10;
    void Update ()
    {
        Destroy(gameObject , DestroyTime);
	}
}
