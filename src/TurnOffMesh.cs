using UnityEngine;

public class TurnOffMesh : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// This disables the whole object on start, not just its mesh.
		gameObject.SetActive (false);
	}
}
