using UnityEngine;

/// <summary>
/// An object that comes apart when blown up: its pieces (child rigidbodies) are let go to fall,
/// and the DestructibleManager counts it.
/// </summary>
public class DestructableObject : MonoBehaviour
{
	public bool destructed;

	public void Destruct()
	{
		destructed = true;
		foreach(Rigidbody rb in GetComponentsInChildren<Rigidbody>())
		{
			rb.isKinematic = false;
			rb.useGravity = true;
		}
		DestructibleManager.Instance.ObjectDestructed();
	}
}
