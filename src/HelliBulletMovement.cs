/*
 * Moves the bullet each frame along its own forward direction at GunSpeed units per second.
 */
using UnityEngine;

public class HelliBulletMovement : MonoBehaviour {

    public Vector3 Target;

    public float GunSpeed = 10;
    void Start() {
    }



    void Update() {
        transform.position += transform.forward * (Time.deltaTime * GunSpeed);
    }
}
