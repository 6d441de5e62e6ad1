using UnityEngine;
using I2.Loc;

/// <summary>
/// Counts the scene's DestructableObjects destroyed against their total, with a countdown that
/// fails the mission if they are not all destroyed in time.
/// </summary>
public class DestructibleManager : MonoBehaviour
{
	private static DestructibleManager instance;

	public static DestructibleManager Instance
	{
		get{ return instance;}
	}

	public int destructedDestructibles;
	public int totalDestructibles;
	public float timerValue = 300f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		totalDestructibles = FindObjectsOfType<DestructableObject>().Length;
	}

	public void ObjectDestructed()
	{
		destructedDestructibles++;
		string destroyedStr = GameState.GetInstance.GetLocalizedString("Targets Destroyed", LocalizationManager.CurrentLanguage);
		ObjectivesManager.Instance.ShowNotificiationAlert(destroyedStr + ": " + destructedDestructibles + "/" + totalDestructibles, 0);
	}

	void Update()
	{
		if(timerValue <= 0 || destructedDestructibles >= totalDestructibles)
			return;

		timerValue -= Time.deltaTime;
		if(timerValue <= 0)
		{
			timerValue = 0;
			GUIManagerInGame.Instance.FailMissionWithWait(0);
		}
	}
}
