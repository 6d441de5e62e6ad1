using UnityEngine;

/// <summary>
/// Spins a rotor about its own up axis at RotarSpeed degrees per second.
/// </summary>
public class HeliRotorController : MonoBehaviour {

	public float RotarSpeed;

	void Update () {
		transform.Rotate (0f, RotarSpeed * Time.deltaTime, 0f);
	}
}
