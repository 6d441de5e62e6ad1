using UnityEngine;

/// <summary>
/// On the "MainCamera"-tagged camera: the player's rig as the enemies and allies find it through
/// the camera, the "Player" body (playerObj) and the object holding PlayerWeapons (weaponObj).
/// </summary>
public class CameraKick : MonoBehaviour
{
	public GameObject playerObj;
	public GameObject weaponObj;
}
