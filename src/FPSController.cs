using UnityEngine;

/// <summary>
/// First-person look, on the "Player" object (the rig; InputControl sits on its body): Mouse X
/// turns the player and Mouse Y tilts the main camera, scaled by the "Sensitivity" setting.
/// GUIManagerInGame disables it on the end screens.
/// </summary>
public class FPSController : MonoBehaviour
{
	public float minimumY = -60f;
	public float maximumY = 60f;
	float rotationY;
	InputControl inputControl;
	Transform cameraTransform;

	void Start()
	{
		inputControl = GetComponentInChildren<InputControl>();
		cameraTransform = GameObject.FindWithTag("MainCamera").transform;
	}

	void Update()
	{
		// SensitivityManager saves the setting; 2.5 is its first value.
		float sensitivity = PlayerPrefs.GetFloat("Sensitivity", 2.5f);
		transform.Rotate(0, inputControl.lookX * sensitivity, 0);
		rotationY = Mathf.Clamp(rotationY + inputControl.lookY * sensitivity, minimumY, maximumY);
		cameraTransform.rotation = Quaternion.Euler(-rotationY, transform.eulerAngles.y, 0);
	}
}
