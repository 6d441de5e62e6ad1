using UnityEngine;

/// <summary>
/// HUD marker for a live grenade near the player, turned to its direction. Grenades call it every
/// physics step while in range; it hides once they stop.
/// </summary>
public class CanvasGrenadeEffects : MonoBehaviour
{
	private static CanvasGrenadeEffects instance;

	public static CanvasGrenadeEffects Instance
	{
		get{ return instance;}
	}

	public GameObject grenadeIndicator;
	public float showTime = 0.25f;
	float shownAt = -1f;

	void Awake()
	{
		instance = this;
		grenadeIndicator.SetActive(false);
	}

	public void EnableIndicator(float angle)
	{
		grenadeIndicator.transform.localEulerAngles = new Vector3(0, 0, -angle);
		grenadeIndicator.SetActive(true);
		shownAt = Time.time;
	}

	void Update()
	{
		if(grenadeIndicator.activeSelf && Time.time - shownAt > showTime)
			grenadeIndicator.SetActive(false);
	}
}
