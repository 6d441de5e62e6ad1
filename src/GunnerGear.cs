using UnityEngine;

/// <summary>
/// The gunner's nest: the tripod and the gun, hidden when the gunner dies with gunRigidbodiesOnDie.
/// </summary>
public class GunnerGear : MonoBehaviour
{
	public GameObject Tripod;
	public GameObject Gun;
}
