using UnityEngine;

/// <summary>
/// Finds a free cover for a soldier: the nearest one from which the threat is within shooting
/// range.
/// </summary>
public class CoverPointsManager : MonoBehaviour
{
	private static CoverPointsManager instance;

	public static CoverPointsManager Instance
	{
		get{ return instance;}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Null when no free cover has the threat within range. Unless overrideDefault is set, a
	/// cover farther from the soldier than the threat is left out, so nobody runs past the threat
	/// to reach it.
	/// </summary>
	public CoverParent CoverValidAndAvailable(Vector3 self, Vector3 threat, float range, bool overrideDefault)
	{
		CoverParent closest = null;
		float closestDistance = Mathf.Infinity;
		float threatDistance = Vector3.Distance(self, threat);

		foreach (CoverParent cover in FindObjectsOfType<CoverParent>())
		{
			if (cover.occupied)
			{
				continue;
			}

			if (Vector3.Distance(cover.GetValidChild(threat), threat) > range)
			{
				continue;
			}

			float distance = Vector3.Distance(self, cover.transform.position);

			if (!overrideDefault && distance > threatDistance)
			{
				continue;
			}

			if (distance < closestDistance)
			{
				closest = cover;
				closestDistance = distance;
			}
		}
		return closest;
	}
}
