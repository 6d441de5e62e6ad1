/*
 * Activates Google Play Games as the Social platform and handles sign-in results for the
 * leaderboard and tournament screens. Start builds a default client configuration, turns on debug
 * logging and activates the platform, so Login and LoginTournament rely on Start having run. Both
 * login paths set a one-shot flag before authenticating. ProcessAuthentication then stores the
 * signed-in name, opens the leaderboard if asked, records the tournament identity on first
 * sign-in, and clears both flags whatever the outcome.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class GooglePlayServicesManager : MonoBehaviour
{

    private static GooglePlayServicesManager instance;

    PlayGamesClientConfiguration config;

    #region Singleton
    public static GooglePlayServicesManager Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        config = new PlayGamesClientConfiguration.Builder().
            Build();

        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

    }

    /// <summary>
    /// One-shot request to open the leaderboard once authentication succeeds.
    /// </summary>
    bool openLeaderBoard;

    public void Login(bool openLBoard = false)
    {
        openLeaderBoard = openLBoard;
        // Authenticate invokes ProcessAuthentication with the success result.
        Social.Active.localUser.Authenticate(ProcessAuthentication);
    }

    bool openTournament;

    public void LoginTournament()
    {
        openTournament = true;
        // The tournament loading view is shown here; on failure ProcessAuthentication reports
        // ConnectionError, and on first registration it calls Participate.
        TournamentManager.Instance.EnableLoading();
        Social.Active.localUser.Authenticate(ProcessAuthentication);
    }

    /// <summary>
    /// Runs the success path without platform authentication, using whatever name
    /// Social.Active.localUser reports.
    /// </summary>
    public void OpenLeaderBoardFromCustomLogin(bool shouldOpen)
    {
        openLeaderBoard = shouldOpen;
        ProcessAuthentication(true);
    }

    private void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("AUTHENTICATED!");
            if (success)
            {
                string userName = Social.Active.localUser.userName;
                string nameis = userName;
                // The signed-in name followed by the device identifier becomes the tournament user
                // ID.
                string name_enc = userName + SystemInfo.deviceUniqueIdentifier;
                string email_is = PlayerPrefs.GetString("userEmailTGR");
                PlayerPrefs.SetString("userNameGooglePlay", nameis);
                // With this set to 1, GetScores sends names prefixed by the device identifier and
                // a '*'.
                PlayerPrefs.SetInt("InputNameUser", 1);
                PlayerPrefs.SetString("userEmailTGR", email_is);
                PlayerPrefs.Save();

                if (openLeaderBoard)
                {
                    GUIManager.Instance.LeaderBoardButton();
                }
                // Tournament identity is written only while the stored ID is shorter than 2
                // characters, so the first sign-in sets ID, name and email and later ones keep
                // them. Participate is called only in that first case. Otherwise a missing
                // tournament email is filled in.
                if (PlayerPrefs.GetString(TournamentManager.userID, string.Empty).Length < 2)
                {
                    PlayerPrefs.SetString(TournamentManager.userID, name_enc);
                    PlayerPrefs.SetString(TournamentManager.userName, nameis);
                    PlayerPrefs.SetString(TournamentManager.userEmail, email_is);
                    PlayerPrefs.Save();
                    if (openTournament)
                    {
                        TournamentManager.Instance.Participate();
                    }
                }
                else if (PlayerPrefs.GetString("userEmail_tournament", string.Empty).Length < 2)
                {
                    PlayerPrefs.SetString("userEmail_tournament", email_is);
                }
            }
        }
        else
        {
            if (openTournament)
            {
                TournamentManager.Instance.ConnectionError();
            }
            Debug.Log("Failed to authenticate");
        }
        // Both flags are cleared after every result, so each request applies to one authentication
        // only.
        openLeaderBoard = false;
        openTournament = false;
    }
}
