using UnityEngine;

/// <summary>
/// Puts aimingReticle on this object's GUITexture at start.
/// </summary>
public class CrosshairSetup : MonoBehaviour {

	public Texture2D aimingReticle;
	// Use this for initialization
	void Start () {
		GetComponent <GUITexture>().texture = aimingReticle;
	}
}
