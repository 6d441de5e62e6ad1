/*
 * Caps the frame rate at 40 and, when a digit key from 0 to 8 is released, enables only the camera
 * at that index in the array.
 */
using UnityEngine;
public class CutSceneCamControl : MonoBehaviour {
	public Camera[] cameras;

	void Awake(){
		Application.targetFrameRate = 40;
		SwitchCamera (0);
	}
	void LateUpdate(){
		if (Input.GetKeyUp(KeyCode.Alpha0)){
			SwitchCamera(0);
		}else if (Input.GetKeyUp(KeyCode.Alpha1)){
			SwitchCamera(1);
		}else if (Input.GetKeyUp(KeyCode.Alpha2)){
			SwitchCamera(2);
		}else if (Input.GetKeyUp(KeyCode.Alpha3)){
			SwitchCamera(3);
		}else if (Input.GetKeyUp(KeyCode.Alpha4)){
			SwitchCamera(4);
		}else if (Input.GetKeyUp(KeyCode.Alpha5)){
			SwitchCamera(5);
		}else if (Input.GetKeyUp(KeyCode.Alpha6)){
			SwitchCamera(6);
		}else if (Input.GetKeyUp(KeyCode.Alpha7)){
			SwitchCamera(7);
		}else if (Input.GetKeyUp(KeyCode.Alpha8)){
			SwitchCamera(8);
		}
	}
	void SwitchCamera(int camIndex){
		// An index past the array end is ignored and the current camera stays on; with an empty
		// array even key 0 does nothing.
		if (camIndex >= cameras.Length){
			return;
		}
		foreach (Camera c in cameras){
			c.enabled = false;
		}
		cameras[camIndex].enabled = true;
	}
}
