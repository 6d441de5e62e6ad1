/*
 * Moves its transform from held keys: W, A, S and D pan in local space, Q and E yaw, Z and X rise
 * and sink.
 */
using UnityEngine;

public class DummyHeli : MonoBehaviour {

	public float moveSpeed = 10f;
	public float rotSpeed = 5f;

	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.W)){
			transform.Translate (Vector3.forward * Time.deltaTime * moveSpeed);
		}
		if (Input.GetKey(KeyCode.S)){
			// Reverse and vertical moves run at a third of moveSpeed; with 10 that is about 3.33
			// units per second against 10 forward.
			transform.Translate (Vector3.forward * -1f * Time.deltaTime * (moveSpeed/3f));
		}
		if (Input.GetKey(KeyCode.A)){
			transform.Translate (Vector3.left * Time.deltaTime * moveSpeed);
		}
		if (Input.GetKey(KeyCode.D)){
			transform.Translate (Vector3.left * Time.deltaTime * -moveSpeed);
		}
		if (Input.GetKey(KeyCode.E)){
			transform.Rotate (Vector3.up * Time.deltaTime * rotSpeed);
		}
		if (Input.GetKey(KeyCode.Q)){
			transform.Rotate (Vector3.up * Time.deltaTime * -rotSpeed);
		}
		if (Input.GetKey (KeyCode.Z)) {
			transform.Translate (Vector3.up * Time.deltaTime * moveSpeed/3f);
		}
		if (Input.GetKey (KeyCode.X)) {
			transform.Translate (Vector3.up * -1f * Time.deltaTime * (moveSpeed/3f));
		}
	}
}
