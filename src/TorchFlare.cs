/*
 * Moves the object upward at a speed that drops by decelerateSpeed each second, while the light's
 * range wobbles and shrinks. It destroys the object once the speed reaches zero.
 */
using UnityEngine;

public class TorchFlare : MonoBehaviour {

	public Flare _flare;
	public Light halo;
	public float frequency;
	public float startSpeed = 4f;
	public float decelerateSpeed = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		halo.range += Mathf.Sin (Time.time * frequency) * Time.deltaTime * frequency/2 - Time.deltaTime * decelerateSpeed;
		transform.Translate (Vector3.up * startSpeed * Time.deltaTime);
		startSpeed -= Time.deltaTime * decelerateSpeed;
		// With the defaults of 4 and 0.5, the flare lasts about 8 seconds.
		if(startSpeed <= 0)
		{
			Destroy(gameObject);
		}
	}
}
