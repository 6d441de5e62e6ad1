using UnityEngine;

/// <summary>
/// HUD hit effects: the blood arrow that points to where the player was shot from, and the
/// knife-kill splash.
/// </summary>
public class CanvasBloodEffects : MonoBehaviour
{
	private static CanvasBloodEffects instance;

	public static CanvasBloodEffects Instance
	{
		get{ return instance;}
	}

	public GameObject hitIndicator;
	public GameObject knifeKillEffect;
	public float showTime = 1f;

	void Awake()
	{
		instance = this;
		hitIndicator.SetActive(false);
		knifeKillEffect.SetActive(false);
	}

	/// <summary>
	/// angle: the signed yaw from the player's forward to the shooter (0 = in front).
	/// </summary>
	public void EnableIndicator(float angle = 0)
	{
		hitIndicator.transform.localEulerAngles = new Vector3(0, 0, -angle);
		hitIndicator.SetActive(true);
		CancelInvoke("DisableIndicator");
		Invoke("DisableIndicator", showTime);
	}

	void DisableIndicator()
	{
		hitIndicator.SetActive(false);
	}

	public void PlayKnfieKillAnimation()
	{
		knifeKillEffect.SetActive(true);
		CancelInvoke("DisableKnifeKill");
		Invoke("DisableKnifeKill", showTime);
	}

	void DisableKnifeKill()
	{
		knifeKillEffect.SetActive(false);
	}
}
