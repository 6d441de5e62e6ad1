using UnityEngine;

/// <summary>
/// Holds a splash GameObject and a SplashScreen reference, with no behaviour.
/// </summary>
public class SwitchingSplashes : MonoBehaviour {
	public GameObject RVSplash;
	public SplashScreen splash;
}
