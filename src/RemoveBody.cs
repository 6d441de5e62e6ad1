using UnityEngine;

/// <summary>
/// On a dead-body prefab: removes the body bodyStayTime seconds after it appears. CharacterDamage
/// disables it for bodies that stay.
/// </summary>
public class RemoveBody : MonoBehaviour
{
	public float bodyStayTime = 15f;

	void Start()
	{
		Destroy(gameObject, bodyStayTime);
	}
}
