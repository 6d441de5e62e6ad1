/*
 * Opens the entrance at start. When "!!!FPS Player" enters the trigger, it closes the entrance and
 * opens the exit.
 */
using UnityEngine;

public class TunnelEntrenceManager : MonoBehaviour 
{
	public GameObject entranceBlocker;
	public GameObject exitBlocker;

	// Use this for initialization
	void Start () 
	{
		entranceBlocker.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name == "!!!FPS Player")
		{
			entranceBlocker.SetActive(true);
			exitBlocker.SetActive(false);
		}
	}
}
