/*
 * Every detectDelay seconds, casts a 50-unit ray straight up against detectMask. It hides rainObj
 * when something is overhead and shows it otherwise.
 */
using UnityEngine;
using System.Collections;

public class ChattDetector : MonoBehaviour {

	public GameObject rainObj;
	public LayerMask detectMask;
	public float detectDelay;
	public bool doDetect;
	
	RaycastHit hit;

	// Use this for initialization
	void Start () {
		StartCoroutine (DetectRoutine(detectDelay));
	}

	IEnumerator DetectRoutine(float delay){
	
		// doDetect is checked only before each wait, so clearing it ends the loop after one more
		// wait, and Detect's guard skips that last pass.
		while (doDetect) {
			
			yield return new WaitForSeconds (delay);
			Detect();
		}
	}

	void Detect(){
		if (!doDetect)
			return;
		rainObj.SetActive (!Physics.Raycast (transform.position, Vector3.up, 50, detectMask));
		if (Physics.Raycast (transform.position, Vector3.up, 50, detectMask)) {

			print("Chatt");

		}
	}
}
