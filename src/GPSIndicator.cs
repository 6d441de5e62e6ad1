using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD arrow that points the player to the current objective, with the distance to it.
/// </summary>
public class GPSIndicator : MonoBehaviour
{
	private static GPSIndicator instance;

	public static GPSIndicator Instance
	{
		get{ return instance;}
	}

	public GameObject arrow;
	public Text distanceText;

	Transform target;
	Transform player;

	void Awake()
	{
		instance = this;
		arrow.SetActive(false);
	}

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public void EnableGPSIndicator(Transform t)
	{
		target = t;
		arrow.SetActive(true);
	}

	public void DisableGPSIndicator()
	{
		target = null;
		arrow.SetActive(false);
	}

	void Update()
	{
		if(target == null)
			return;

		// Screen-up is the player's forward: the arrow turns by the signed yaw to the target.
		Vector3 toTarget = target.position - player.position;
		toTarget.y = 0;
		Vector3 forward = player.forward;
		forward.y = 0;
		float angle = Vector3.Angle(forward, toTarget);
		if(Vector3.Cross(forward, toTarget).y < 0)
			angle = -angle;
		arrow.transform.localEulerAngles = new Vector3(0, 0, -angle);
		distanceText.text = Mathf.RoundToInt(toTarget.magnitude).ToString() + "m";
	}
}
