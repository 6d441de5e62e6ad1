using UnityEngine;

/// <summary>
/// A blockage made of breakable pieces (Hit) under this object; when the last piece is destroyed
/// the way is clear and objective 0 is complete.
/// </summary>
public class BlockageManager : MonoBehaviour
{
	int totalObjects;
	int destroyedObjects;

	void Start()
	{
		totalObjects = GetComponentsInChildren<Hit>().Length;
	}

	public void AnObjectDestroyed()
	{
		destroyedObjects++;
		if(destroyedObjects == totalObjects)
		{
			ObjectivesManager.Instance.ObjectiveCompleted(0);
		}
	}
}
