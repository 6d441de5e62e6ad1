using UnityEngine;

/// <summary>
/// The tournament sign-up screen: a loading state while signing in, then either the participation
/// (the running tournament's id is saved, so endless missions push their scores to it) or a
/// connection error. Also names the PlayerPrefs keys of the tournament player.
/// </summary>
public class TournamentManager : MonoBehaviour
{
	public const string tournamentID = "tournamentID";
	public const string userID = "userID_tournament";
	public const string userName = "userName_tournament";
	public const string userEmail = "userEmail_tournament";

	private static TournamentManager instance = null;

	public static TournamentManager Instance
	{
		get
		{
			return instance;
		}
	}

	public string currentTournamentID;

	public GameObject loadingObj;
	public GameObject participatedObj;
	public GameObject connectionErrorObj;

	void Awake()
	{
		instance = this;
	}

	public void EnableLoading()
	{
		connectionErrorObj.SetActive(false);
		loadingObj.SetActive(true);
	}

	public void Participate()
	{
		PlayerPrefs.SetString(tournamentID, currentTournamentID);
		PlayerPrefs.Save();
		loadingObj.SetActive(false);
		participatedObj.SetActive(true);
	}

	public void ConnectionError()
	{
		loadingObj.SetActive(false);
		connectionErrorObj.SetActive(true);
	}
}
