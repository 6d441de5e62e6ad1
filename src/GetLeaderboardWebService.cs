/*
 * Fetches one statistic's leaderboard from the game server and shows it as a scrolling list, with
 * the player's own row above it. FetchScores hides the list, shows the loading screen and starts
 * the GetScores coroutine. GetScores posts a JSON body, saves the player's stats, rewards and
 * rank, formats the player's score, then sorts and trims the rankings. It then schedules
 * PopulateScrollView, which rebuilds the rows. The shared flag field is both the statistic
 * requested and the key read from every returned entry, so SwitchList changes it before
 * refetching. GetScores sets userFBusedIDis and userFBchangedIDis, and PopulateScrollView reads
 * them to rename the player's row in the list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;
using easy;

public class GetLeaderboardWebService : MonoBehaviour
{

    #region Singleton
    /// <summary>
    /// Assigned in Awake, so Instance returns whichever instance woke last and is null before any
    /// has.
    /// </summary>
    private static GetLeaderboardWebService instance;
    public static GetLeaderboardWebService Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Each built row raises this rect's anchorMax.y by itemHeight; the initial anchors saved in
    /// Awake undo that growth at the start of every rebuild.
    /// </summary>
    public RectTransform contentRect;
    public GameObject ScrollContent;
    public ScrollRect scrollview;

    /// <summary>
    /// Holds decoded ranking entries as Hashtables read by the current flag key and by "userName"
    /// and "rank"; GetScores replaces the reference with the server's list.
    /// </summary>
    public ArrayList allScores = new ArrayList();

    public GameObject scrollItem;

    public LeaderBoardEntry userEntry;
    /// <summary>
    /// Anchor height added per row: 100 rows at 0.125 raise anchorMax.y by 12.5.
    /// </summary>
    public float itemHeight = .125f;

    public string gameModeString = GameState.GameMode.Heroic.ToString();

    public GameObject HeroicSelected;
    public GameObject Heroic;
    public GameObject LegendarySelected;
    public GameObject Legendary;
    /// <summary>
    /// Server field name of the statistic shown; it is sent as the request's "flag" value and used
    /// as the key for every score read, and SwitchList is what changes it.
    /// </summary>
    public string flag = "points";
    public GameObject loadingScreen;
    public LeaderBoardEntry playerScore;

    public GameObject fBGamePlayPanel;
    public GameObject[] tabButtonHighlight;
    public Text title;
    public Text titleScore;

    Vector2 defaultPos;
    Vector2 initialAnchorMin;
    Vector2 initialAnchorMax;

    /// <summary>
    /// Raw server name of the player's own entry when that name had no '*' and was either under 9
    /// characters or began with 9 characters that parse as an int; rows carrying exactly this name
    /// are relabelled.
    /// </summary>
    string userFBusedIDis = string.Empty;

    /// <summary>
    /// Label used for those rows: the stored tournament user name if one is set, otherwise the raw
    /// name unchanged.
    /// </summary>
    string userFBchangedIDis = string.Empty;

    void Awake()
    {
        instance = this;
        defaultPos = contentRect.anchoredPosition;
        flag = "points";
        title.text = GameState.GetInstance.GetLocalizedString("High Score", I2.Loc.LocalizationManager.CurrentLanguage);
        tabButtonHighlight[0].SetActive(true);
        // Saved once so PopulateScrollView can reset the content anchors before growing them
        // again.
        initialAnchorMin = contentRect.anchorMin;
        initialAnchorMax = contentRect.anchorMax;
        Debug.Log("Parse:" + int.Parse("100000000"));
        titleScore.text = title.text;
    }

    public void FetchScores()
    {
        // The loading screen's active state also makes SwitchList ignore tab presses until the
        // fetch finishes or fails.
        scrollview.gameObject.SetActive(false);
        userEntry.gameObject.SetActive(false);
        loadingScreen.SetActive(true);
        // Empties the list in place; on success GetScores swaps in the server's list instead.
        allScores.RemoveRange(0, allScores.Count);
        StartCoroutine("GetScores");
    }

    IEnumerator GetScores()
    {
        // Cleared on every fetch so a name mapping from an earlier response never relabels rows of
        // a new one.
        userFBusedIDis = string.Empty;
        userFBchangedIDis = string.Empty;
        string url = GameState.GetInstance.leaderboardServerURL + "getTopUserRankings";
        Hashtable form = new Hashtable();
        form.Add("gameMode", "TGRBasic");

        // InputNameUser is set to 1 after Google Play sign-in; the name sent is then the device
        // identifier, a '*', and the stored name, and display code keeps only the part after the
        // '*'.
        if (PlayerPrefs.GetInt("InputNameUser") == 1)
        {
            form.Add("userName", SystemInfo.deviceUniqueIdentifier + "*" + PlayerPrefs.GetString("userNameGooglePlay"));
        }
        else
        {
            form.Add("userName", PlayerPrefs.GetString("userNameGooglePlay"));
        }

        form.Add("email", PlayerPrefs.GetString("userEmailTGR"));
        form.Add("flag", flag);

        string JSONStr = easy.JSON.JsonEncode(form);
        Debug.Log("JSON QUERY PARAMETERS = " + JSONStr);

        // Sending a body with WWW makes the request a POST; the header marks the UTF-8 body as
        // JSON.
        byte[] pData = Encoding.UTF8.GetBytes(JSONStr.ToCharArray());
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        WWW www = new WWW(url, pData, headers);

        yield return www;

        // On a transport error only the loading screen is hidden, so the list stays hidden until
        // another fetch.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error" + www.error);
            loadingScreen.SetActive(false);
        }
        else
        {
            Hashtable responseJSON = (Hashtable) easy.JSON.JsonDecode(www.text);
            Debug.Log("Success Get Scores = " + www.text);

            // An empty returnData ends the fetch with nothing shown.
            Hashtable rData = (responseJSON["returnData"]) as Hashtable;
            if (rData.Keys.Count == 0)
            {
                loadingScreen.SetActive(false);
                yield break;
            }
            string score = string.Empty;
            string nameis = string.Empty;
            string rank = string.Empty;
            if (rData.ContainsKey("user"))
            {

                Hashtable userInfo = (rData["user"]) as Hashtable;

                // The player's stats and rewards are saved from the response before any display
                // formatting.
                GameStatisticsManager.Instance.SaveStatsFromWebService(userInfo);

                if (userInfo.ContainsKey("stringHashTable"))
                {
                    GameState.GetInstance.SaveRewardsFromWebService((string) userInfo["stringHashTable"]);
                }
                else
                {
                    GameState.GetInstance.SaveRewards(null);
                }

                // The player's score is read with the current flag and formatted with the same
                // per-statistic rules PopulateScrollView uses for each row.
                score = userInfo[flag].ToString();

                nameis = userInfo["userName"].ToString();

                rank = userInfo["rank"].ToString();

                if (flag == "totalTimePlayed")
                {
                    score = SecondsToTimeFormat(int.Parse(score));
                }
                if (flag == "accuracy")
                {
                    // Accuracy is capped at 100 and rounded to two places: 87.456 becomes "87.46%"
                    // and 130 becomes "100%".
                    float sc = float.Parse(score);
                    if (sc > 100f)
                    {
                        sc = 100f;
                    }

                    score = Math.Round(sc, 2) + "%";
                }

                if (flag == "points")
                {
                    int s = 0;
                    if (int.TryParse(score, out s))
                    {
                        // Parsed values are clamped to 0–99999, so 150000 shows as 99999; text
                        // that does not parse is shown as received.
                        score = Mathf.Clamp(s, 0, 99999).ToString();
                    }
                }

                if (flag == "totalHeadKills")
                {
                    int s = 0;
                    if (int.TryParse(score, out s))
                    {
                        score = Mathf.Clamp(s, 0, 99999).ToString();
                    }
                }

                if (flag == "totalKills")
                {
                    int s = 0;
                    if (int.TryParse(score, out s))
                    {
                        score = Mathf.Clamp(s, 0, 99999).ToString();
                    }
                }

                int enc_check = -1;
                // A name with a '*' is shown as its second '*'-separated part, e.g. "abc*Sam"
                // shows "Sam". Otherwise, a name under 9 characters, or one whose first 9
                // characters parse as an int, is recorded as the player's raw name and replaced by
                // the stored tournament name when one exists.
                if (nameis.Contains("*"))
                {
                    nameis = nameis.Split('*') [1];
                }
                else if (nameis.Length < 9)
                {

                    userFBusedIDis = nameis;
                    if (PlayerPrefs.GetString(TournamentManager.userName) != string.Empty)
                    {
                        nameis = PlayerPrefs.GetString(TournamentManager.userName);
                    }
                    userFBchangedIDis = nameis;

                }
                else if (int.TryParse(nameis.Substring(0, 9), out enc_check))
                {

                    userFBusedIDis = nameis;
                    if (PlayerPrefs.GetString(TournamentManager.userName) != string.Empty)
                    {
                        nameis = PlayerPrefs.GetString(TournamentManager.userName);
                    }
                    userFBchangedIDis = nameis;

                }
                // The cast unboxes the decoded rank as an int, the same way SortArrayList reads
                // it.
                PlayerPrefs.SetInt("userRankValue", (int) userInfo["rank"]);
                PlayerPrefs.Save();
            }
            // Scale for longestShotDistance when no ranking entry sets it.
            int maxDistance = 500000;
            if (rData.ContainsKey("userRankings"))
            {
                allScores = rData["userRankings"] as ArrayList;
                // For longestShotDistance, the scale is the first entry whose value parses as an
                // int, taken here in server order before sorting. A failed TryParse writes 0 to
                // maxDistance, so when no entry parses the scale ends at 0 and the player's score
                // shows "0".
                if (flag == "longestShotDistance")
                {
                    for (int index = 0; index < allScores.Count; index++)
                    {
                        Hashtable temp = allScores[index] as Hashtable;
                        string tempValue = temp[flag].ToString();
                        if (int.TryParse(tempValue, out maxDistance))
                        {
                            index = allScores.Count; //Break
                            break;
                        }
                    }
                }
                if (flag == "longestShotDistance")
                {
                    int s = 0;
                    if (maxDistance == 0)
                    {
                        score = "0";
                    }
                    else
                    {
                        if (int.TryParse(score, out s))
                        {
                            // The player's distance is shown relative to the scale on a 0–400
                            // range: 250 against 500 gives 200, and text that does not parse shows
                            // "400".
                            score = ((int) (((float) s / (float) maxDistance) * 400f)).ToString();
                        }
                        else
                        {
                            score = "400";
                        }
                    }
                }

                playerScore.PopulateTextItems(rank, nameis, score);

                // Sorting by ascending rank before trimming keeps the 100 best-ranked entries, so
                // at most 100 rows are built.
                SortArrayList();
                if (allScores.Count > 100)
                {
                    allScores.RemoveRange(100, allScores.Count - 100);
                }
            // Row building runs 0.1 s later through Invoke by method name, outside the coroutine;
            // the loading screen stays up until then.
            Invoke("PopulateScrollView", 0.1f);
            }
            else
            {
                loadingScreen.SetActive(false);
            }

        }


    }

    /// <summary>
    /// Rebuilds every row from allScores and shows the list. It resets the anchors, destroys
    /// existing LeaderBoardEntry children, then instantiates and fills one row per entry.
    /// </summary>
    public void PopulateScrollView()
    {
        contentRect.anchorMin = initialAnchorMin;
        contentRect.anchorMax = initialAnchorMax;
        scrollview.gameObject.SetActive(true);
        userEntry.gameObject.SetActive(true);
        loadingScreen.SetActive(false);

        LeaderBoardEntry[] cList = contentRect.gameObject.GetComponentsInChildren<LeaderBoardEntry>();
        foreach (LeaderBoardEntry cRow in cList)
        {
            // Destroy completes at the end of the frame, so the old rows are gone before the next
            // frame draws.
            Destroy(cRow.gameObject);
        }
        int length = allScores.Count;
        // Same scale search as in GetScores, but it runs after sorting, so the scale here comes
        // from the best-ranked entry that parses.
        int maxDistance = 500000;
        if (flag == "longestShotDistance")
        {
            for (int index = 0; index < allScores.Count; index++)
            {
                Hashtable temp = allScores[index] as Hashtable;
                string tempValue = temp[flag].ToString();
                if (int.TryParse(tempValue, out maxDistance))
                {
                    index = allScores.Count; //Break
                    break;
                }
            }
        }
        for (int i = 0; i < length; i++)
        {
            // The content grows upward by one itemHeight per row so the scroll range covers every
            // row.
            contentRect.anchorMax = new Vector2(contentRect.anchorMax.x, contentRect.anchorMax.y + itemHeight);
            GameObject newScrollItem = Instantiate(scrollItem);
            Hashtable user = allScores[i] as Hashtable;
            string score = user[flag].ToString();
            if (flag == "totalTimePlayed")
            {
                score = SecondsToTimeFormat(int.Parse(score));
            }

            if (flag == "accuracy")
            {
                float sc = float.Parse(score);
                if (sc > 100f)
                {
                    sc = 100f;
                }

                score = Math.Round(sc, 2) + "%";
            }
            if (flag == "points")
            {
                int s = 0;
                if (int.TryParse(score, out s))
                {
                    score = Mathf.Clamp(s, 0, 99999).ToString();
                }
            }

            if (flag == "totalHeadKills")
            {
                int s = 0;
                if (int.TryParse(score, out s))
                {
                    score = Mathf.Clamp(s, 0, 99999).ToString();
                }
            }

            if (flag == "totalKills")
            {
                int s = 0;
                if (int.TryParse(score, out s))
                {
                    score = Mathf.Clamp(s, 0, 99999).ToString();
                }
            }

            if (flag == "totalKills")
            {
                int s = 0;
                if (int.TryParse(score, out s))
                {
                    score = Mathf.Clamp(s, 0, 99999).ToString();
                }
            }

            if (flag == "longestShotDistance")
            {
                int s = 0;
                if (maxDistance == 0)
                {
                    score = "0";
                }
                else
                {
                    if (int.TryParse(score, out s))
                    {
                        score = ((int) (((float) s / (float) maxDistance) * 400f)).ToString();
                    }
                    else
                    {
                        score = "400";
                    }
                }
            }
            // A row whose raw name matches the player's recorded raw name takes the replacement
            // label, so it shows the same name as the player's own row.
            string nameis = (string) user["userName"];
            if (nameis.Contains("*"))
            {
                nameis = nameis.Split('*') [1];
            }
            else if (nameis == userFBusedIDis && userFBchangedIDis != string.Empty)
            {
                nameis = userFBchangedIDis;
            }
            newScrollItem.GetComponent<LeaderBoardEntry>().PopulateTextItems(user["rank"].ToString(), nameis, score);
            // Setting transform.parent keeps the world transform, which can change the local
            // scale, so the scale is reset to 1 afterwards.
            newScrollItem.transform.parent = ScrollContent.transform;
            newScrollItem.transform.localScale = new Vector3(1, 1, 1);
        }
        // A normalized y of 1 is the top, so the list opens at rank 1.
        scrollview.normalizedPosition = new Vector2(0, 1);
        scrollview.gameObject.GetComponentInChildren<Scrollbar>().value = 1f;
    }

    /// <summary>
    /// Orders allScores in place by ascending rank, swapping whenever a later entry has a smaller
    /// rank. For example, ranks 5, 3, 1 become 3, 5, 1, then 1, 5, 3, then 1, 3, 5.
    /// </summary>
    void SortArrayList()
    {

        for (int i = 0; i < allScores.Count - 1; i++)
        {
            Hashtable score1 = allScores[i] as Hashtable;
            for (int j = i + 1; j < allScores.Count; j++)
            {
                Hashtable score2 = allScores[j] as Hashtable;

                if ((int) score2["rank"] < (int) score1["rank"])
                {

                    Hashtable temp = new Hashtable();
                    temp = score1;
                    score1 = score2;
                    score2 = temp;
                    allScores[i] = score1;
                    allScores[j] = score2;
                    Debug.Log("Length is Now: " + allScores.Count);
                }
            }
        }
    }

    /// <summary>
    /// Appends five fixed entries with ranks 5, 3, 1, 2, 4 in that order, each with 121 points.
    /// </summary>
    void LoadDummyData()
    {
        Hashtable one = new Hashtable();
        one.Add("name", "jane doe");
        one.Add("rank", 5);
        one.Add("points", 121);
        allScores.Add(one);

        Hashtable two = new Hashtable();
        two.Add("name", "jane doe");
        two.Add("rank", 3);
        two.Add("points", 121);
        allScores.Add(two);

        Hashtable three = new Hashtable();
        three.Add("name", "jane doe");
        three.Add("rank", 1);
        three.Add("points", 121);
        allScores.Add(three);

        Hashtable four = new Hashtable();
        four.Add("name", "jane doe");
        four.Add("rank", 2);
        four.Add("points", 121);
        allScores.Add(four);

        Hashtable five = new Hashtable();
        five.Add("name", "jane doe");
        five.Add("rank", 4);
        five.Add("points", 121);
        allScores.Add(five);

    }

    /// <summary>
    /// Swaps the Heroic and Legendary tab visuals so that Heroic shows as selected, then refetches.
    /// </summary>
    public void HeroicClicked()
    {
        gameModeString = GameState.GameMode.Heroic.ToString();
        HeroicSelected.SetActive(true);
        Heroic.SetActive(false);
        LegendarySelected.SetActive(false);
        Legendary.SetActive(true);
        FetchScores();
    }

    /// <summary>
    /// Shows Legendary as the selected tab and refetches.
    /// </summary>
    public void LegendaryClicked()
    {
        HeroicSelected.SetActive(false);
        Heroic.SetActive(true);
        LegendarySelected.SetActive(true);
        Legendary.SetActive(false);
        FetchScores();
    }

    public void ShowFBGamePlayPanel()
    {
        fBGamePlayPanel.SetActive(true);
    }

    public void HideFBGamePlayPanel()
    {
        fBGamePlayPanel.SetActive(false);
    }

    /// <summary>
    /// Ignored while a fetch is loading. The tab index maps to a server flag and a localized title,
    /// and unknown indices fall back to points. Choosing the statistic already shown returns before
    /// refetching, although the title text is still set again.
    /// </summary>
    public void SwitchList(int tabValue)
    {
        if (loadingScreen.activeSelf)
        {
            return;
        }
        string flagtemp = flag;
        switch(tabValue)
        {
            case 0:
                flag = "points";
                title.text = GameState.GetInstance.GetLocalizedString("High Score", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            case 1:
                flag = "totalTimePlayed";
                title.text = GameState.GetInstance.GetLocalizedString("Time Played", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            case 2:
                flag = "accuracy";
                title.text = GameState.GetInstance.GetLocalizedString("Accuracy", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            case 3:
                flag = "longestShotDistance";
                title.text = GameState.GetInstance.GetLocalizedString("Longest Shot", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            case 4:
                flag = "totalHeadKills";
                title.text = GameState.GetInstance.GetLocalizedString("Headshots", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            case 5:
                flag = "totalKills";
                title.text = GameState.GetInstance.GetLocalizedString("Total Kills", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
            default:
                flag = "points";
                title.text = GameState.GetInstance.GetLocalizedString("High Score", I2.Loc.LocalizationManager.CurrentLanguage);
                break;
        }
        if (flagtemp == flag)
        {
            return;
        }
        for (int i = 0; i < tabButtonHighlight.Length; i++)
        {
            tabButtonHighlight[i].SetActive(false);
        }
        // Highlights the pressed tab after clearing all highlights.
        tabButtonHighlight[tabValue].SetActive(true);
        FetchScores();
        // The score column header copies the new title.
        titleScore.text = title.text;

    }

    /// <summary>
    /// Formats a second count as zero-padded hh:mm:ss; 3725 gives 62 minutes and 5 seconds, then 1
    /// hour and 2 minutes, so "01:02:05".
    /// </summary>
    string SecondsToTimeFormat(int seconds)
    {
        int minutes = seconds / 60;
        seconds %= 60;
        int hours = minutes / 60;
        minutes %= 60;

        string hourString = string.Empty;
        string minuteString = string.Empty;
        string secondString = string.Empty;

        if (seconds < 10)
        {
            secondString = "0" + seconds;
        }
        else
        {
            secondString = seconds.ToString();
        }


        if (minutes < 10)
        {
            minuteString = "0" + minutes;
        }
        else
        {
            minuteString = minutes.ToString();
        }

        // Hours are not capped: 360000 seconds gives "100:00:00".
        if (hours < 10)
        {
            hourString = "0" + hours;
        }
        else
        {
            hourString = hours.ToString();
        }

        return hourString + ":" + minuteString + ":" + secondString;
    }
}
