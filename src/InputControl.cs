using UnityEngine;
using CnControls;

/// <summary>
/// The player's input, on the "Player"-tagged body ("!!!FPS Player") of the rig: the HUD's fire
/// button holds the trigger between FireDown and FireUp; the on-screen joystick's axes move and the
/// Mouse X/Y axes look.
/// </summary>
public class InputControl : MonoBehaviour
{
	public bool fireHold;
	public float moveX;
	public float moveY;
	public float lookX;
	public float lookY;

	void Update()
	{
		moveX = CnInputManager.GetAxis("Horizontal");
		moveY = CnInputManager.GetAxis("Vertical");
		lookX = Input.GetAxis("Mouse X");
		lookY = Input.GetAxis("Mouse Y");
	}

	public void FireDown()
	{
		fireHold = true;
	}

	public void FireUp()
	{
		fireHold = false;
	}
}
