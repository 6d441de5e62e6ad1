using UnityEngine;

/// <summary>
/// Turns this object to face Target every LateUpdate, after movement has been applied.
/// </summary>
public class LookAtTargetController : MonoBehaviour {
    //returns required rotation for target, so object is always looking at target
    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;
    void Start() {

    }

    void LateUpdate() {
        if (Target != null) {
            if (smooth) {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
                // At 60 fps with damping 6, each frame closes about a tenth of the remaining
                // angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            } else {
                transform.LookAt(Target);
            }
        }
    }
}
