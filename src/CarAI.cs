using UnityEngine;

/// <summary>
/// Drives a convoy/escort vehicle ("Car") from waypoint to waypoint. It halts at each waypoint
/// (stop) until a wave is cleared and GameController lets it go on.
/// </summary>
public class CarAI : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 5f;
	public bool stop;

	public GameObject gunner;
	public GameObject gunnerGun;
	public GameObject gunnerTripod;
	public CarSpawner carSpawner;
	int currentWaypoint;

	void Update()
	{
		if(stop || currentWaypoint >= waypoints.Length)
			return;

		Vector3 next = waypoints[currentWaypoint].position;
		transform.LookAt(next);
		transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
		if(transform.position == next)
		{
			currentWaypoint++;
			stop = true;
		}
	}
}
