/*
 * Loads mission and chapter data once from the Plists/MissionConfigurations resource and keeps it
 * in a lazily built singleton. The first GetInstance call parses the file, then builds a Mission
 * for each entry in file order, plus per-chapter lists. The lookups below convert between an enum
 * value, a position in missionsList, and a chapter with an index inside it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class MissionDetails
{
	public ArrayList missionDetails;
	public ArrayList chapterDetails;
	public int totalChapters;
	public List<Mission> missionsList = new List<Mission>();
	public List<List<Mission>> chaptersList = new List<List<Mission>>();
	public List<int> starsQualificationsList = new List<int>();

	private static MissionDetails instance = null;

	private MissionDetails()
	{
	}

	public static MissionDetails GetInstance {

		get {
		
			if (instance == null) {
				instance = new MissionDetails();
				// Order matters: ReadDataFromPlist creates the empty chapter lists that
				// PopulateMissionsList fills. If parsing fails, missionDetails and chapterDetails
				// stay null and the foreach loops there throw.
				instance.ReadDataFromPlist();
				instance.PopulateMissionsList();
			}			
			return instance;
		}
	}

	public void ReadDataFromPlist()	{
		Hashtable ht = new Hashtable();
		TextAsset textPlist = (TextAsset)Resources.Load("Plists/MissionConfigurations");

		if (PlistManager.ParsePListFile(textPlist.text,ref ht)) {
			missionDetails = ht["Missions"] as ArrayList;
			chapterDetails = ht["Chapters"] as ArrayList;
			totalChapters = int.Parse(ht["totalChapters"].ToString());
			
			for (int i=0; i<totalChapters; i++) {
				chaptersList.Add(new List<Mission>());
			}
		}
		else {
		}
	}

	public void PopulateMissionsList() {
		
		//star qualifications
		foreach (Hashtable ht in chapterDetails) {
			int starCount=int.Parse(ht["qualificationStars"].ToString());
			starsQualificationsList.Add(starCount);
		}
		

		int index = 0;

		foreach (Hashtable ht in missionDetails) {
		
			Mission mission = new Mission ();
			mission.enumValue 		= (GameState.AllMissions)System.Enum.Parse(typeof(GameState.AllMissions),ht["enumValue"].ToString());
			mission.title 			= ht["Title"].ToString ();
			mission.description 	= ht["Description"].ToString ();
			mission.reward 			= int.Parse (ht["reward"].ToString ());
			mission.latLong 		= GetLatLong (mission.enumValue);
			mission.playerHealth 	= int.Parse (ht["playerHealth"].ToString ());

		
			if (ht.Contains ("videoName"))
				mission.videoName   = ht["videoName"].ToString ();
			else
				mission.videoName 		= string.Empty;


			mission.imageFileName 	= GetFileName (mission.enumValue);
			mission.missionIndex 	= index;
			mission.chapter 		= int.Parse (ht["chapter"].ToString ());

			if(ht.Contains("SpriteNo"))
				mission.SpriteNo=int.Parse(ht["SpriteNo"].ToString ());
			else
				mission.SpriteNo=1;

			missionsList.Add (mission);

			// Chapters are 1-based in the file. A mission with chapter 0 or less is kept in
			// missionsList only, and one above totalChapters throws.
			int chapter=mission.chapter-1;
			if(chapter>-1){
				chaptersList[chapter].Add(mission);
			}


			index++;
		}
	}

	private string GetFileName (GameState.AllMissions missionNum)
	{
		int missionInt = (int)missionNum;
		// For example, value 7 gives SL_07 and value 12 gives SL_12; only one leading zero is ever
		// added.
		if (missionInt < 10)
			return "SL_0" + missionInt;
		else
			return "SL_" + missionInt;
	}

	private string GetLatLong(GameState.AllMissions missionNum)
	{
		switch (GameState.GetInstance.SceneName((int)missionNum))
		{

		case "GamePlay1":
			return 	"32° 32\" N, 69° 42\" E";
		case "GamePlay2":
			return 	"32° 22\" N, 69° 21\" E";
		case "GamePlay3":
			return 	"32° 22\" N, 69° 21\" E";
		case "GamePlay4":
			return 	"32° 32\" N, 69° 42\" E";
		case "GamePlay5":
			return 	"32° 51\" N, 69° 55\" E";
		case "GamePlay6":
			return 	"32° 41\" N, 69° 18\" E";
		case "GamePlay7":
			return 	"25° 41\" N, 59° 18\" E";
		default:
			return 	"32° 22\" N, 69° 21\" E";

		}
	}

	public int GetMissionNumberFromEnum(GameState.AllMissions enumVal)
	{
		for(int i = 0 ; i < missionsList.Count ;i++)
		{
			if(missionsList[i].enumValue == enumVal) {
				// Returns a 1-based position, or -1 when no mission has that enum value.
				return i+1;
			}
		}
		return -1;
	}

	[System.Serializable]
	public class Mission
	{
		public GameState.AllMissions enumValue;
		public string title;
		public string description;
		public string latLong;
		public string videoName;
		public string imageFileName;
		public int missionIndex;
		public int reward;
		public int playerHealth;
		public int chapter;
		public int SpriteNo;

		/// <summary>
		/// Looks up only the passed string; the Mission's own fields are not used.
		/// </summary>
		public string Translate(string _description){
			return GameState.GetInstance.GetLocalizedString(_description,LocalizationManager.CurrentLanguage);
		}


		public string TranslateName(string _name){
			
			return GameState.GetInstance.GetLocalizedString(_name,LocalizationManager.CurrentLanguage);
		}
	}

	public Vector2 GetMissionChapterAndIndex(int sequence)
	{

		Mission m = missionsList [sequence];
		
		for (int c = 0; c < chaptersList.Count; c++) {
			foreach (Mission ml in chaptersList[c]) {
				if(ml == m) {

					return new Vector2(c,chaptersList[c].IndexOf(ml));
				}
			}
		}
		// Vector3.zero converts to a Vector2 of (0,0), which cannot be told apart from the first
		// mission of chapter 0.
		return Vector3.zero;

	}

	public int GetSequenceNumber(int chapter ,int index) {
		int chapt = chapter;
		int count = 0;
		for (int i =0; i < chapt; i++) {
			count += chaptersList[i].Count;
				
		}
		// Example: with chapters of 5 and 4 missions, chapter 1 index 2 gives 5 + 2 = 7. This
		// equals a missionsList index only if missions are listed in chapter order and each one
		// has a chapter.
		count += index;
		return count;
	}
}
