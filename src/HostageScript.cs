using UnityEngine;

// SHELL: to be written
public class HostageScript : MonoBehaviour
{
	public enum HostageState
	{
		k_alive,
	}
}
