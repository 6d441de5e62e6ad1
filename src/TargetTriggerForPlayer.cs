/*
 * Tracks whether a player with an FPSPlayer is inside this trigger, tinting the mesh red on entry
 * and green on exit. Damage reaches that player only while they are inside.
 */
using UnityEngine;

public class TargetTriggerForPlayer : MonoBehaviour
{
	public FPSPlayer fpsPlayerObject;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && col.gameObject.GetComponent<FPSPlayer>())
		{
			GetComponent<MeshRenderer>().material.color = Color.red;
			fpsPlayerObject = col.gameObject.GetComponent<FPSPlayer>();
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player" && col.gameObject.GetComponent<FPSPlayer>())
		{
			GetComponent<MeshRenderer>().material.color = Color.green;
			fpsPlayerObject = null;
		}
	}

	public void ApplyDamage(float damage)
	{
		if (fpsPlayerObject)
		{
			CanvasBloodEffects.Instance.EnableIndicator();
			fpsPlayerObject.ApplyDamage(damage);
		}
	}
}
