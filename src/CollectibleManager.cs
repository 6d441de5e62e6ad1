using UnityEngine;

/// <summary>
/// The collection mission's countdown: the items must be taken and the level finished before it
/// reaches zero, or the mission fails.
/// </summary>
public class CollectibleManager : MonoBehaviour
{
	private static CollectibleManager instance;

	public static CollectibleManager Instance
	{
		get{ return instance;}
	}

	public float timerValue = 300f;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if(timerValue <= 0 || GameState.GetInstance.shouldFinishLevel)
			return;

		timerValue -= Time.deltaTime;
		if(timerValue <= 0)
		{
			timerValue = 0;
			GUIManagerInGame.Instance.FailMissionWithWait(0);
		}
	}
}
