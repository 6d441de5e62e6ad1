using UnityEngine;
using I2.Loc;

/// <summary>
/// A bomb: once activated its timer runs down and at zero (or when set below zero, e.g. shot) it
/// goes off and the mission fails. The player defuses it by reaching it.
/// </summary>
public class BombScript : MonoBehaviour
{
	public bool activated;
	public float timerValue;
	public bool diffused;

	void Update()
	{
		if(!activated || diffused)
			return;

		timerValue -= Time.deltaTime;
		if(timerValue <= 0)
		{
			activated = false;
			GetComponent<GrenadeScript>().ExplodeC4();
			ObjectivesManager.Instance.ShowNotificiationAlert(GameState.GetInstance.GetLocalizedString("Bomb exploded", LocalizationManager.CurrentLanguage), 0);
			GUIManagerInGame.Instance.FailMissionWithWait(2f);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(activated && !diffused && col.tag == "Player")
		{
			diffused = true;
			activated = false;
			ObjectivesManager.Instance.ShowNotificiationAlert(GameState.GetInstance.GetLocalizedString("Bomb diffused", LocalizationManager.CurrentLanguage), 0);
		}
	}
}
