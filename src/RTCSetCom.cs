/*
 * Sets the attached Rigidbody's center of mass to COM, in local space, at Start.
 */
using UnityEngine;

public class RTCSetCom : MonoBehaviour {

	public Vector3 COM;

	void Start (){
		GetComponent<Rigidbody>().centerOfMass = COM;
	}
}
