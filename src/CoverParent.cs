using UnityEngine;

/// <summary>
/// A cover: a wall or crate whose children mark the spots to crouch at. One soldier at a time
/// holds it.
/// </summary>
public class CoverParent : MonoBehaviour
{
	public bool occupied;

	/// <summary>
	/// The spot farthest from the threat, i.e. the one behind the cover as seen from the threat.
	/// A cover without child spots is its own spot.
	/// </summary>
	public Vector3 GetValidChild(Vector3 threat)
	{
		Vector3 best = transform.position;
		float bestDistance = -1f;

		foreach (Transform child in transform)
		{
			float distance = Vector3.Distance(child.position, threat);
			if (distance > bestDistance)
			{
				bestDistance = distance;
				best = child.position;
			}
		}
		return best;
	}

	public Vector3 OccupyCoverPoint(Vector3 threat)
	{
		occupied = true;
		return GetValidChild(threat);
	}

	public void ReleaseCoverPoint()
	{
		occupied = false;
	}
}
