/*
 * Builds a JSON body from the caller's strings, posts it, and reports the outcome only through the
 * static events, so listeners must subscribe before PushScores is called; each call raises at most
 * one of them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Posts a tournament player's endless-mission totals to the leaderboard server and raises
/// pushScoresComplete with the answer or pushScoresFailed with the error. Made on first use, on an
/// object of its own that outlives scene loads.
/// </summary>
public class TournamentServices : MonoBehaviour
{
	public static event Action<string> pushScoresComplete;
	public static event Action<string> pushScoresFailed;

	private static TournamentServices instance = null;

	public static TournamentServices Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject servicesObj = new GameObject("TournamentServices");
				// Keeping the object across scene loads lets a request that is still waiting
				// finish and report.
				DontDestroyOnLoad(servicesObj);
				instance = servicesObj.AddComponent<TournamentServices>();
			}
			return instance;
		}
	}

	public void PushScores(string email, string userId, string userName, string tournamentId, string kills, string headKills,
		string shotsFired, string shotsHit, string longestShot, string timePlayed, string level)
	{
		// Keys are the server's field names; every value, counts included, is passed as a string.
		Hashtable form = new Hashtable();
		form.Add("email", email);
		form.Add("userID", userId);
		form.Add("userName", userName);
		form.Add("tournamentID", tournamentId);
		form.Add("totalKills", kills);
		form.Add("totalHeadKills", headKills);
		form.Add("totalShotsFired", shotsFired);
		form.Add("totalShotsHitEnemy", shotsHit);
		form.Add("longestShotDistance", longestShot);
		form.Add("totalTimePlayed", timePlayed);
		form.Add("level", level);
		StartCoroutine(Post(easy.JSON.JsonEncode(form)));
	}

	IEnumerator Post(string JSONStr)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");

		// Passing body bytes makes WWW send a POST; the endpoint name is appended directly, so
		// leaderboardServerURL needs its trailing slash.
		WWW www = new WWW(GameState.GetInstance.leaderboardServerURL + "pushTournamentScores", System.Text.Encoding.UTF8.GetBytes(JSONStr), headers);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			// With no subscriber the outcome is dropped.
			if (pushScoresFailed != null)
				pushScoresFailed(www.error);
		}
		else
		{
			if (pushScoresComplete != null)
				pushScoresComplete(www.text);
		}
	}
}
