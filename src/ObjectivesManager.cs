using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// The mission's objective list (text in the map and as notices), their completion ticks, the
/// timed notification banner, and the counts of special enemies the objectives are about.
/// </summary>
public class ObjectivesManager : MonoBehaviour
{
	[System.Serializable]
	public class MissionObjective
	{
		public string objective;
		public Text inMapObjective;
		public bool completed;
	}

	private static ObjectivesManager instance;

	public static ObjectivesManager Instance
	{
		get{ return instance;}
	}

	public MissionObjective[] missionObjectives;

	//Notification banner
	public GameObject notificationPanel;
	public Text notificationText;
	public float notificationTime = 3f;

	public Color completedColor = Color.green;

	//Enemy kinds over all waves (counted by GameController) and their deaths
	public int gunners;
	public int suicdeBombers;
	public int snipers;
	public int bazookas;
	public int gunnersDied;
	public int bazookasDied;
	public int suicideDied;
	public int snipersDied;

	Queue<string> alerts = new Queue<string>();

	void Awake()
	{
		instance = this;
		// The objective text comes localized; the in-map list shows the same text.
		foreach(MissionObjective mo in missionObjectives)
		{
			mo.objective = GameState.GetInstance.GetLocalizedString(mo.objective, LocalizationManager.CurrentLanguage);
			mo.inMapObjective.text = mo.objective;
		}
		notificationPanel.SetActive(false);
	}

	/// <summary>
	/// Ticks objective index once: its in-map text turns to the completed colour and a notice says so.
	/// </summary>
	public void ObjectiveCompleted(int index)
	{
		MissionObjective mo = missionObjectives[index];
		if(mo.completed)
			return;
		mo.completed = true;
		mo.inMapObjective.color = completedColor;
		string done = GameState.GetInstance.GetLocalizedString("Objective Completed", LocalizationManager.CurrentLanguage);
		ShowNotificiationAlert(done + ": " + mo.objective);
	}

	/// <summary>
	/// Shows text in the banner after seconds; alerts that fall due together are shown one after the
	/// other, each for notificationTime.
	/// </summary>
	public void ShowNotificiationAlert(string text, float seconds = 0)
	{
		StartCoroutine(AlertAfter(text, seconds));
	}

	IEnumerator AlertAfter(string text, float seconds)
	{
		if(seconds > 0)
			yield return new WaitForSeconds(seconds);
		alerts.Enqueue(text);
		if(alerts.Count == 1)
			StartCoroutine(ShowAlerts());
	}

	IEnumerator ShowAlerts()
	{
		while(alerts.Count > 0)
		{
			notificationText.text = alerts.Peek();
			notificationPanel.SetActive(true);
			yield return new WaitForSeconds(notificationTime);
			alerts.Dequeue();
		}
		notificationPanel.SetActive(false);
	}
}
