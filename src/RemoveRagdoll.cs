using UnityEngine;



public class RemoveRagdoll : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		// Invoke uses scaled time, so pausing delays this five-second removal.
		Invoke("destroyObj", 5f);
	}
	
	void destroyObj()
	{
		Destroy(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
