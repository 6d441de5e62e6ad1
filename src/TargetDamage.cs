/*
 * Passes a hit on a child object to the TargetAI on its root.
 */
using UnityEngine;

public class TargetDamage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ApplyDamage()
	{
		base.transform.root.GetComponent<TargetAI>().ApplyDamage();
	}
}
