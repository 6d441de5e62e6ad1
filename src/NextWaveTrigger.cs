using UnityEngine;

/// <summary>
/// A trigger on the way ("NextWaveTrigger"): the player walking in brings on wave waveNumber.
/// blockade is the barrier that keeps the way shut until it is opened.
/// </summary>
public class NextWaveTrigger : MonoBehaviour
{
	public GameObject blockade;
	public int waveNumber = 1;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			GameController.Instance.ForceNextWave(waveNumber);
		}
	}
}
