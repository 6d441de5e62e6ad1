using UnityEngine;

/// <summary>
/// Marks where the player is against a passage entry (a trigger): isBeforePoint once they reach it,
/// isAfterPoint once they have gone through and out the other side.
/// </summary>
public class BeforeAfterSystem : MonoBehaviour
{
	public bool isBeforePoint;
	public bool isAfterPoint;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			isBeforePoint = true;
			isAfterPoint = false;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.tag == "Player")
		{
			isAfterPoint = true;
		}
	}
}
