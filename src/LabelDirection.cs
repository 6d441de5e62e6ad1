using UnityEngine;

public class LabelDirection : MonoBehaviour {

	public Transform Target;
	// Use this for initialization
	void Start () {
		// Falls back to the object tagged Target2; Start throws if none exists.
		if(!Target)
			Target=GameObject.FindGameObjectWithTag("Target2").transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(Target);
	}
}
