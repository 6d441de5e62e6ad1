using UnityEngine;

/// <summary>
/// Walks the "Player" object's Rigidbody along its facing from the joystick axes (the body's
/// InputControl) at walkSpeed. The mission's GameController.disablePlayerMovement holds it still.
/// </summary>
public class FPSRigidBodyWalker : MonoBehaviour
{
	public float walkSpeed = 4f;
	InputControl inputControl;
	Rigidbody body;

	void Start()
	{
		inputControl = GetComponentInChildren<InputControl>();
		body = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		Vector3 move = Vector3.zero;
		if (!GameController.Instance.disablePlayerMovement)
		{
			move = (transform.forward * inputControl.moveY + transform.right * inputControl.moveX) * walkSpeed;
		}
		body.velocity = new Vector3(move.x, body.velocity.y, move.z);
	}
}
