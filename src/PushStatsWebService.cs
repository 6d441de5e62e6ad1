/*
 * Sends the player's accumulated statistics to a leaderboard server and then removes its own game
 * object. Start launches the PushStats coroutine only when a stored Google Play user name exists.
 * The coroutine builds a Hashtable, taking either the Heroic or the Legendary counter set from
 * GameStatisticsManager according to the current game mode. It encodes the table as JSON and posts
 * it as UTF-8 to the GameState server URL plus "addLeaderBoard". The object is destroyed once the
 * request ends, whether it failed or succeeded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PushStatsWebService : MonoBehaviour
{
	public PushStatsWebService ()
	{
	}

	void Start ()
	{
		// Without the stored name no request is made and the object stays alive, because Destroy
		// runs only at the end of the coroutine.
		if (PlayerPrefs.HasKey ("userNameGooglePlay")) {
			StartCoroutine ("PushStats");
		}
	}
	IEnumerator PushStats ()
	{
		System.Collections.Hashtable form = new System.Collections.Hashtable ();
		form.Add ("gameMode", "TGRBasic");
		// When InputNameUser is 1, the name is prefixed with the device identifier and an
		// asterisk, for example "abc123*Player"; any other value sends the bare stored name.
		if (PlayerPrefs.GetInt ("InputNameUser") == 1) {
			form.Add ("userName", SystemInfo.deviceUniqueIdentifier + "*" + PlayerPrefs.GetString ("userNameGooglePlay"));
		} else {
			form.Add ("userName", PlayerPrefs.GetString ("userNameGooglePlay"));
		}
		// Any mode other than Heroic, including an unset one, falls through to the Legendary
		// counters; both branches add the same keys, so the payload keeps one shape.
		if (GameState.GetInstance.currentGameMode == GameState.GameMode.Heroic.ToString ()) {
			form.Add ("totalKills", GameStatisticsManager.Instance.totalKills);
			form.Add ("totalHeadKills", GameStatisticsManager.Instance.totalheadKills);
			form.Add ("totalShotsFired", GameStatisticsManager.Instance.totalShotsFired);
			form.Add ("totalShotsHitEnemy", GameStatisticsManager.Instance.totalShotsHitEnemy);
			// Kill points and time played are cast to int here and in the Legendary branch, so any
			// fraction is dropped.
			form.Add ("totalKillPoints", (int)GameStatisticsManager.Instance.totalKillPoints);
			form.Add ("longestShotDistance", GameStatisticsManager.Instance.longestShotDistance);
			form.Add ("totalTimePlayed", (int)GameStatisticsManager.Instance.totalTimePlayed);
		} else {
			form.Add ("totalKills", GameStatisticsManager.Instance.totalKillsLegendary);
			form.Add ("totalHeadKills", GameStatisticsManager.Instance.totalheadKillsLegendary);
			form.Add ("totalShotsFired", GameStatisticsManager.Instance.totalShotsFiredLegendary);
			form.Add ("totalShotsHitEnemy", GameStatisticsManager.Instance.totalShotsHitEnemyLegendary);
			form.Add ("totalKillPoints", (int)GameStatisticsManager.Instance.totalKillPointsLegendary);
			form.Add ("longestShotDistance", GameStatisticsManager.Instance.longestShotDistanceLegendary);
			form.Add ("totalTimePlayed", (int)GameStatisticsManager.Instance.totalTimePlayedLegendary);
		}
		form.Add ("totalMedals", GameStatisticsManager.Instance.totalMedals);
		form.Add ("starsEarned", GameState.GetInstance.GetTotalStarsForCurrentMode ());
		form.Add ("totalGold", GameStatisticsManager.Instance.totalCash);
		form.Add ("stringHashTable", GameState.GetInstance.GetRewardsForWebService ());
		form.Add ("missionsCompleted", PlayerPrefs.GetInt ("MissionsCompleted"));
		
		string JSONStr = easy.JSON.JsonEncode (form);
		Debug.Log ("JSON = " + JSONStr);
		
		
		byte[] pData = System.Text.Encoding.UTF8.GetBytes (JSONStr);
		
		
		// Make a dictionary of headers
		Dictionary<string,string> headers = new Dictionary<string,string> ();
		headers.Add ("Content-Type", "application/json");
		
		string url = GameState.GetInstance.leaderboardServerURL + "addLeaderBoard";
		// Supplying a body makes WWW send a POST; the yield suspends the coroutine until a
		// response or an error arrives.
		WWW www = new WWW (url, pData, headers);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("Error = " + www.error);
		} else {
			Debug.Log ("Success Push Stats = " + www.text);	
		}
		// Destroying the game object also ends this component, so one instance pushes at most
		// once.
		Destroy (this.gameObject);
		yield return null;
	}
	
	
}
