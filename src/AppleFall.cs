using UnityEngine;

/// <summary>
/// A hanging object (fruit) that drops when shot.
/// </summary>
public class AppleFall : MonoBehaviour
{
	public void ApplyDamage(float damage)
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		rb.isKinematic = false;
		rb.useGravity = true;
	}
}
