using UnityEngine;

/// <summary>
/// Camera rig of the helicopter: keeps its starting offset from Target, turned with Target's
/// heading, and eases after it. After EnableOnlyLookAt it stays where it is and only turns to
/// look at Target.
/// </summary>
public class FollowTargetCamera : MonoBehaviour {

	public Transform Target;
	public float FollowSpeed = 5f;

	Vector3 offset;
	bool onlyLookAt;

	void Start () {
		offset = Quaternion.Inverse (Quaternion.Euler (0f, Target.eulerAngles.y, 0f)) * (transform.position - Target.position);
	}

	void LateUpdate () {
		// HeliDamage removes the helicopter 5 seconds after it is shot down; the camera then stays put.
		if (!Target) {
			return;
		}
		if (onlyLookAt) {
			transform.LookAt (Target);
			return;
		}
		Quaternion heading = Quaternion.Euler (0f, Target.eulerAngles.y, 0f);
		transform.position = Vector3.Lerp (transform.position, Target.position + heading * offset, FollowSpeed * Time.deltaTime);
		transform.rotation = Quaternion.Slerp (transform.rotation, heading, FollowSpeed * Time.deltaTime);
	}

	public void EnableOnlyLookAt () {
		onlyLookAt = true;
	}
}
