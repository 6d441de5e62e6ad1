/*
 * Detaches from its parent, then each frame faces opposite the grenadeCam's yaw, with no pitch or
 * roll.
 */
using UnityEngine;

public class ChildRotationLock : MonoBehaviour {

	public Transform target;

	void Awake(){
		target = GameObject.FindWithTag ("grenadeCam").transform;
		transform.parent = null;
	}

	void Update(){
		if(transform){
			transform.eulerAngles = new Vector3(0 , target.eulerAngles.y + 180, 0);
		}
	}
}
