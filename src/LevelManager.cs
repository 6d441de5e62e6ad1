/*
 * Drives the mission-selection menu, turning saved progress in PlayerPrefs (missions completed,
 * stars per mission, last chapter) into lock icons, completion marks, star fills and chapter
 * button states. Start builds per-chapter lists of loading bars and star images from the level
 * buttons, and CheckMissionLocksCompletedRewards and CalculateAndShowStars refresh them. Switching
 * between heroic and legendary changes GameState's mode string, which feeds both the star keys and
 * the chapter lock checks. A mission pick goes through OpenMissionStatement to PlayLevel or
 * PlayLevelLegendary, which record the mission in GameState and PlayerPrefs and run a timed bar
 * fill before loading an intro scene. Update redraws the completion percentage each frame, steps
 * the chapter slide, types the mission statement one character at a time and keeps the chapter
 * title, arrows and dots in step with chapterIndex.
 */
using easy;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read through Instance; if more than one LevelManager wakes, the last one to
	/// run Awake is the one returned.
	/// </summary>
	private static LevelManager instance = null;

	public GameObject heroicPanel;

	public GameObject legendaryPanel;

	private float startSwipe;

	private float endSwipe;

	/// <summary>
	/// Set by GunSetupLegendary and read nowhere else in this class.
	/// </summary>
	private float tmpSec;

	public RectTransform contentLevels;

	public RectTransform contentLevelsLegendary;

	public float minSwipeDist = 10f;

	public float maxSwipeTime = 20f;

	public float dist;

	/// <summary>
	/// Entries that GunSetup scrolls between; levelIndex indexes into this array.
	/// </summary>
	public RectTransform[] levelList;

	public GameObject[] levelLocks;

	public GameObject[] levelLocksLegendary;

	public GameObject[] completedMissions;

	public GameObject[] playButtons;

	public GameObject[] selectionFrames;

	public GameObject[] selectionFramesLegendary;

	/// <summary>
	/// Shared by GunSetup and GunSetupLegendary; both add their step to this one field.
	/// </summary>
	public int levelIndex = 1;

	private Color textColorActive = new Color(0.8745098f, 0.6666667f, 0.047058824f, 1f);

	private Color textColorInActive = new Color(0.2f, 0.19215687f, 0.09019608f, 1f);

	private AudioClip btnClick;

	public int missionsCompleted;

	public int missionsCompletedLegendary;

	private int unlockedCount;

	/// <summary>
	/// One inner list per chapter, indexed [chapter][mission within chapter]. Start adds the empty
	/// inner lists and CheckMissionLocksCompletedRewards fills them from the level buttons.
	/// </summary>
	public List<List<Image>> rewardStars = new List<List<Image>>();

	public Image[] rewardStarsLegendary;

	/// <summary>
	/// Same layout as rewardStars; LoadRoutine finds a mission's bar here through
	/// GetMissionChapterAndIndex.
	/// </summary>
	public List<List<Image>> progressBar = new List<List<Image>>();

	public Image[] progressBarLegendary;

	private bool startScroll;

	private Vector2 startPos;

	private float swipeStartTime;

	public GameObject nextBtnGun;

	public GameObject prevBtnGun;

	private ScrollRect scroller;

	public GameObject[] downloadButtons;

	public GameObject[] downloadButtonsLegendary;

	public GameObject downloadPanel;

	public Image downloadBar;

	public Text downloadText;

	public Text errorText;

	public Text downloadTextHeading;

	public PELDADOR_DownloadingScreen sceneAssetDownloader;

	public GameObject missions;

	public Text missionsText;

	private MissionScroller missionScroller;

	public MissionScrollerMultiple missionScrollerMultiple;

	public Text titleText;

	public GameObject missionsCanvas;

	public GameObject chaptersCanvas;

	public bool chapterSelected;

	public GameObject chapterLockDialogue;

	public Text chapterLockText;

	public Image chapterLockProgress;

	public GameObject descriptionanel;

	public Animator[] buttonsAnimator;

	public Button[] levelButtons;

	public Sprite unlocked;

	public Sprite selected;

	public Sprite locked;

	public Text missionNumber;

	public Text missionTitle;

	public Text chapterDate;

	public Text missionPlayerName;

	public Text missionDescription;

	public Text missionObject1;

	public Text missionObject2;

	public Text missionObject3;

	public Text startOrLocked;

	public GameObject[] MissionHat;

	public GameObject startButton;

	public GameObject[] Dots;

	public GameObject levelContainer;

	public int chapterIndex;

	public Text chapterTitle;

	public GameObject[] chapters;

	/// <summary>
	/// Negated, this is the x position at which MoveTowardsRight stops the slide; Start also
	/// derives speedX from it.
	/// </summary>
	private int screenWidth = 1920;

	public string levelname = "GamePlay1";

	public int loadlevel = 1;

	/// <summary>
	/// -1 means no mission has been picked; OpenMissionStatement ignores every click while it holds
	/// a number, until Reset clears it.
	/// </summary>
	private int lastSelectedMission = -1;

	/// <summary>
	/// Pixels moved per slide step. Start replaces this with the largest divisor of screenWidth up
	/// to 100, so the int slide position lands exactly on its target.
	/// </summary>
	public int speedX = 30;

	public Text PercentageCompletion;

	/// <summary>
	/// Negated, this is the x position at which MoveTowardsLeft stops the slide.
	/// </summary>
	private int initialScreenPoint;

	/// <summary>
	/// Set by MoveLeft and cleared by MoveTowardsRight once the slide reaches -screenWidth; while
	/// true, Update restarts that coroutine every frame.
	/// </summary>
	private bool PressedRight;

	/// <summary>
	/// Set by MoveRight and cleared by MoveTowardsLeft once the slide reaches -initialScreenPoint.
	/// </summary>
	private bool PressedLeft;

	public GameObject[] chapterBGImage;

	public GameObject left;

	public GameObject right;

	/// <summary>
	/// Set once PlayLevel or PlayLevelLegendary starts a load; LockedClicked does nothing while it
	/// is true.
	/// </summary>
	private bool startingLevel;

	public GameObject[] BtnDescription;

	public GameObject[] BtnDescriptionLegendary;

	public Text[] missionMainStatements;

	/// <summary>
	/// Typed into missionSecText one character at a time by Update, after SetMissionStatement picks
	/// an entry.
	/// </summary>
	public string[] missionSecStatements;

	public Text missionMainText;

	public Text missionSecText;

	private string tempStatement;

	private bool setStatement;

	/// <summary>
	/// Counts down in Update; the next character is typed only once it drops below zero.
	/// </summary>
	private float timer;

	private int indexSecStatement;

	private bool showBlinkingOnStatement;

	private int posX;

	public GameObject missionErrorNotification;

	public Text missionErrorText;

	/// <summary>
	/// Chooses which play method OpenMissionStatement calls; set by SwitchToLegendary and cleared
	/// by SwitchToHeroic.
	/// </summary>
	public bool legendarySelected;

	public GameObject chapterLockedWindow;

	public Text percentageText;

	public Text fractionText;

	public Image progressIMage;

	/// <summary>
	/// Index into MissionDetails.starsQualificationsList that the lock dialogues and warning window
	/// use.
	/// </summary>
	public int selectedChapter;

	public ChapterButton[] chapterButtons;

	public GameObject[] endlessNormalImages;

	public GameObject[] endlessTournamentImages;

	public static LevelManager Instance => instance;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Sets each legendary star image to saved stars / 3, where 3 stars is a full image. The key is
	/// "rewards", then the mode name, then the global mission number, so i = 0 reads the mission
	/// numbered totalMissionsHeroic + 1.
	/// </summary>
	public void CalculateAndShowStarsLegendary()
	{
		// Legendary levels are saved after the heroic ones (see PlayLevelLegendary).
		for (int i = 0; i < rewardStarsLegendary.Length; i++)
		{
			rewardStarsLegendary[i].fillAmount = PlayerPrefs.GetInt("rewards" + GameState.GameMode.Legendary + (i + 1 + GameState.GetInstance.totalMissionsHeroic), 0) / 3f;
		}
	}

	/// <summary>
	/// Advances chapterIndex by one, up to 2. It then sets the slide bounds, preselects the first
	/// mission of the new chapter and shows only that chapter's background.
	/// </summary>
	public void MoveLeft()
	{
		PressedRight = true;
		if (chapterIndex < 2)
		{
			chapterIndex++;
		}
		if (chapterIndex == 1)
		{
			screenWidth = 1920;
			initialScreenPoint = 0;
			// Missions 1, 5 and 9 are the first of chapters 0, 1 and 2 in SelectMission's cases.
			SelectMission(5);
		}
		else if (chapterIndex == 2)
		{
			SelectMission(9);
			screenWidth = 3840;
			initialScreenPoint = 1920;
		}
		else
		{
			SelectMission(1);
			screenWidth = 1920;
			initialScreenPoint = 0;
		}
		// Runs after SelectMission, so it hides the hat that SelectMission has just shown, and
		// every hat ends hidden.
		for (int i = 0; i < MissionHat.Length; i++)
		{
			MissionHat[i].SetActive(value: false);
		}
		// Only chapterBGImage[chapterIndex] stays active; if chapterIndex is past the array's end,
		// all backgrounds are hidden.
		for (int j = 0; j < chapterBGImage.Length; j++)
		{
			if (chapterIndex == j)
			{
				chapterBGImage[chapterIndex].SetActive(value: true);
			}
			else
			{
				chapterBGImage[j].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Steps chapterIndex back by one, down to 0, then sets the slide bounds, preselection, hats
	/// and background in the same way as MoveLeft.
	/// </summary>
	public void MoveRight()
	{
		PressedLeft = true;
		if (chapterIndex > 0)
		{
			chapterIndex--;
		}
		if (chapterIndex == 1)
		{
			screenWidth = 3840;
			initialScreenPoint = 1920;
			SelectMission(5);
		}
		else if (chapterIndex == 2)
		{
			SelectMission(9);
			screenWidth = 3840;
			initialScreenPoint = 1920;
		}
		else
		{
			SelectMission(1);
			screenWidth = 1920;
			initialScreenPoint = 0;
		}
		for (int i = 0; i < MissionHat.Length; i++)
		{
			MissionHat[i].SetActive(value: false);
		}
		for (int j = 0; j < chapterBGImage.Length; j++)
		{
			if (chapterIndex == j)
			{
				chapterBGImage[chapterIndex].SetActive(value: true);
			}
			else
			{
				chapterBGImage[j].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Shows the briefing panel and fires the "Animate" trigger on it and on every entry in
	/// buttonsAnimator.
	/// </summary>
	public void PopUpSelectionPanel()
	{
		descriptionanel.SetActive(value: true);
		descriptionanel.GetComponent<Animator>().SetTrigger("Animate");
		Animator[] animators = buttonsAnimator;
		foreach (Animator animator in animators)
		{
			animator.SetTrigger("Animate");
		}
	}

	/// <summary>
	/// A mission is playable once every earlier mission is done: with 3 completed, missions 1 to 4
	/// get "Start Mission" and an enabled button, and mission 5 gets "Mission Locked" with a
	/// disabled button.
	/// </summary>
	private void SetMissionButton(int _missionIndex)
	{
		int completedCount = PlayerPrefs.GetInt("MissionsCompleted", 0);
		string startText = "Start Mission ";
		string lockedText = "Mission Locked ";
		if (completedCount + 1 >= _missionIndex)
		{
			startOrLocked.text = startText;
			startButton.GetComponent<Button>().interactable = true;
		}
		else
		{
			startOrLocked.text = lockedText;
			startButton.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Fills the briefing texts for global mission numbers 1 to 10 and sets
	/// GameState.currentMission, always resetting the start status to a fresh start first. A number
	/// outside 1 to 10 leaves the texts unchanged but still runs the hat loop.
	/// </summary>
	public void SelectMission(int i)
	{
		GameState.GetInstance.missionStartStatus = GameState.MissionStartStatus.mss_FreshStart;
		switch (i)
		{
		case 1:
			missionNumber.text = "Mission 1";
			missionTitle.text = "Air Assault";
			missionDescription.text = "BE A BATTLE CAPTAIN AND PILOT THE COBRA AH-1F. PROVIDE PROTECTION TO MI-17’S CARRYING SSG UNITS FOR DEPLOYMENT ON LANDING ZONES MARKED ON THE PEOCHAR MOUNTAIN,  BEHIND ENEMY LINES.\n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH FUEL LEFT > 20%";
			missionPlayerName.text = "cobra ah - 1f pilot - lt. Col. harlan";
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
			break;
		case 2:
			missionNumber.text = "Mission 2";
			missionTitle.text = "Smoke out";
			missionDescription.text = "SSG TROOPS HAVE BEEN DEPLOYED IN THE PEOCHAR VALLEY. AS AN SSG COMMANDO YOU HAVE TO PENETRATE ENEMY BASES AND ELIMINATE ALL HOSTILES, MACHINE GUNNERS AND SNIPERS. THEY ARE HIGHLY TRAINED TERRORISTS SO USE THE CORRECT STRATEGY.\n ";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M2;
			break;
		case 3:
			missionNumber.text = "Mission 3";
			missionTitle.text = "Scrutinize";
			missionDescription.text = "TERRORISTS HAVE BUILT DEEP TUNNELS UNDER THE MOUNTAINS OF THE PEOCHAR VALLEY. YOU HAVE TO SEARCH ENEMY HIDEOUTS, DESTROY AMMUNITION DUMPS AND ELIMINATE ALL HOSTILES.\n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M3;
			break;
		case 4:
			missionNumber.text = "Mission 4";
			missionTitle.text = "Spot and Shot";
			missionDescription.text = "VILLAGES IN THE PEOCHAR VALLEY ARE BRIMMING WITH TERRORIST BASES, AMMUNITION DUMPS AND HIGH TECH WEAPON RESEARCH LABORATORIES, SUPPORTED BY RAW FUNDING. YOU HAVE TO FIND ALL ENEMY HIDEOUTS, BUNKERS, AMMUNITION WAREHOUSES, WEAPON LABORATORIES AND ELIMINATE ALL HOSTILES INCLUDING ANY RAW AGENTS.\n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M4;
			break;
		case 5:
			missionNumber.text = "Mission 1";
			missionTitle.text = "Strike and Prevail";
			missionDescription.text = "LOYESAM IS A HIGHLY ACTIVE TERRORIST AREA IN THE BAJAUR AGENCY. THE TOWN OF LOYESAM IS BRIMMING WITH TERRORIST MILITANTS. THEY WILL ATTACK YOU WAVE BY WAVE. EACH WAVE CONSISTS OF SNIPERS AND SHARP SHOOTERS.\n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M1;
			break;
		case 6:
			missionNumber.text = "Mission 2";
			missionTitle.text = "Rhino Rage";
			missionDescription.text = "CLEAR ALL HOSTILE AREAS USING TANK.\nNO MERCY! IT IS TIME TO BREAK HAVOC FOR THE MILITANTS, CLEAR ALL THE HOSTILE AREA USING HEAVY WEAPONS INCLUDING TANKS SO AREA CAN BE CONSIDERED AS SAFE AND CLEAR FOR LOCALS. TANK IS VULNERABLE, INFANTRY SHOULD BE HEAVY AND PROTECTING THE TANK. ";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M2;
			break;
		case 7:
			missionNumber.text = "Mission 3";
			missionTitle.text = "Rabbit Hunt";
			missionDescription.text = "ELIMINATE ENEMIES FROM THE CAVES & FOX HOLES.\nDUE TO MASSIVE DAMAGE TERRORISTS HIDE IN CAVES & FOX HOLES. BE CAREFUL WHILE ELIMINATING THEM BECAUSE THEY ARE WELL TRAINED AND EQIPPED WITH BETTER WEAPONS  \n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M3;
			break;
		case 8:
			missionNumber.text = "Mission 4";
			missionTitle.text = "Clean Sweep";
			missionDescription.text = "CLEAR IDE’S AND DESTROY ALL WEAPON REPOSITORIES.\nTERRORISTS HAVE BEEN USING ADVANCED TACTICS AND FIGHTING FROM PREPARED DEFENCES. LOCATE AND CLEAR ALL IDE’S AND MINES TOWARDS BAJAUR SO THAT YOUR ARMY CAN MOVE FORWARD SAFELY AND UNHARMED.\n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M4;
			break;
		case 9:
			missionNumber.text = "Mission 1";
			missionTitle.text = "Under Siege";
			missionDescription.text = "DEFEND LADHA FORT FROM ENEMY ATTACK. MILLITANTS ARMED WITH ROCKETS AND AUTOMATIC WEAPONS WILL STORM AT THE FORT FROM NEARBY TRIBAL LOCALITIES. EQUIP PROVIDED MACHINE GUN  TO ELIMINATE ALL ATTACKERS AND DO NOT ABANDON YOUR POST. \n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Ladha_M1;
			break;
		case 10:
			missionNumber.text = "Mission 2";
			missionTitle.text = "Extermination";
			missionDescription.text = "THE HARSH MOUNTANEOUS TERRAIN OF LADHA IS SERVING AS A HIDEOUT FOR REMAINING MILLITANTS. MILLITANTS WILL BE ARMED WITH RPGS AND ASSAULT RIFLES. YOU MUST STRATEGICALLY RAID THE TERRORISTS SAFEHOUSES AND EXTERMINATE THEM ONCE AND FOR ALL. \n";
			missionObject1.text = "ELIMINATE ALL HOSTILE THREATS";
			missionObject2.text = "ACCOMPLISH WITH HEALTH > 50%";
			missionObject3.text = "ACCOMPLISH WITH TIME < 5 MINUTES";
			missionPlayerName.text = string.Empty;
			SetMissionButton(i);
			GameState.GetInstance.currentMission = GameState.AllMissions.k_Ladha_M2;
			break;
		}
		// Shows only MissionHat[i - 1]; for a number past the array's end, every hat is hidden.
		for (int j = 0; j < MissionHat.Length; j++)
		{
			if (j == i - 1)
			{
				MissionHat[j].SetActive(value: true);
			}
			else
			{
				MissionHat[j].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Closes the briefing and fires "Disappear" on the buttons. It also turns off the level
	/// container's Animator, so that Animator drives nothing until something enables it again.
	/// </summary>
	public void BackButton()
	{
		descriptionanel.SetActive(value: false);
		Animator[] animators = buttonsAnimator;
		foreach (Animator animator in animators)
		{
			animator.SetTrigger("Disappear");
		}
		for (int j = 0; j < MissionHat.Length; j++)
		{
			MissionHat[j].SetActive(value: false);
		}
		levelContainer.GetComponent<Animator>().enabled = false;
	}

	/// <summary>
	/// Fills the lock dialogue for selectedChapter from the stars earned in the current mode. With
	/// 12 of 30 required stars, the text reads "12 / 30" and the fill is 0.4.
	/// </summary>
	public void EnableChapterLock()
	{
		chapterLockDialogue.SetActive(value: true);
		int index = selectedChapter;
		int requiredStars = MissionDetails.GetInstance.starsQualificationsList[index];
		int totalStarsForCurrentMode = GameState.GetInstance.GetTotalStarsForCurrentMode();
		float percentage = (float)totalStarsForCurrentMode / requiredStars * 100f;
		chapterLockText.text = totalStarsForCurrentMode + " / " + requiredStars;
		chapterLockProgress.fillAmount = percentage / 100f;
	}

	public void DisableChapterLock()
	{
		chapterLockDialogue.SetActive(value: false);
	}

	/// <summary>
	/// Chapter button states are refreshed first so the map opens with current locks, then the
	/// canvases swap, mission marks are refreshed and the localized title is upper-cased.
	/// </summary>
	public void OpenChapterSelection()
	{
		CheckAndUpdateChapterLockState();
		// Opening the map ends the menu tutorial's step 3, the step after the training.
		if (PlayerPrefs.GetInt("TrainingDone") == 1 && PlayerPrefs.GetInt("TutorialComplete") == 0)
		{
			PlayerPrefs.SetInt("TutorialComplete", 1);
			GUIManager.Instance.GetComponent<MenuTutorialManager>().TutorialCompleted();
		}
		missionsCanvas.SetActive(value: false);
		chaptersCanvas.SetActive(value: true);
		chapterSelected = false;
		CheckMissionLocksCompletedRewards();
		titleText.text = GameState.GetInstance.GetLocalizedString("Select Chapter", LocalizationManager.CurrentLanguage).ToUpper();
		DisableChapterLock();
	}

	/// <summary>
	/// Shows the mission list and, when the selected chapter still needs more stars in the current
	/// mode, opens the lock dialogue over it.
	/// </summary>
	public void OpenMissionSelection()
	{
		missionsCanvas.SetActive(value: true);
		chaptersCanvas.SetActive(value: false);
		chapterSelected = true;
		CheckMissionLocksCompletedRewards();
		titleText.text = GameState.GetInstance.GetLocalizedString("Select Mission", LocalizationManager.CurrentLanguage).ToUpper();
		if (ChapterCheckLockedWarning(selectedChapter))
		{
			EnableChapterLock();
		}
		else
		{
			DisableChapterLock();
		}
	}

	/// <summary>
	/// Disables the missions button before the request, and enables it again only when the response
	/// parses and its "check" value is true; on a request error or a false value it stays disabled.
	/// </summary>
	private IEnumerator TestEnableMissions()
	{
		DisableMission();
		string url = "http://games.example/btlfieldws/ws/battleField?auth_token=YOUR_AUTH_TOKEN";
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Error" + www.error);
		}
		else
		{
			Hashtable hashtable = (Hashtable)JSON.JsonDecode(www.text);
			Debug.Log("Success Get Scores = " + www.text);
			bool isEnabled = (bool)hashtable["check"];
			if (isEnabled)
			{
				EnableMission();
			}
			else
			{
				Debug.Log("Not Enabled");
			}
		}
		yield return null;
	}

	/// <summary>
	/// Turns off the button and the image's raycast target together, so the image neither reacts
	/// nor catches clicks while inactive.
	/// </summary>
	private void EnableMission()
	{
		missions.GetComponent<Button>().interactable = true;
		missions.GetComponent<Image>().raycastTarget = true;
		missionsText.color = textColorActive;
	}

	private void DisableMission()
	{
		missions.GetComponent<Button>().interactable = false;
		missions.GetComponent<Image>().raycastTarget = false;
		missionsText.color = textColorInActive;
	}

	/// <summary>
	/// Order matters: the mode is set to heroic before CheckAndUpdateChapterLockState, which counts
	/// stars for the current mode, and the per-chapter lists are created before
	/// CheckMissionLocksCompletedRewards fills them.
	/// </summary>
	private void Start()
	{
		screenWidth = 1920;
		for (int i = 0; i < chapters.Length; i++)
		{
			chapters[i].transform.parent = levelContainer.transform;
		}
		// Keeps the largest divisor of screenWidth up to 100. For 1920 that is 96, so a slide of
		// 1920 takes exactly 20 steps and hits the int equality test in the move coroutines.
		for (int j = 1; j <= 100; j++)
		{
			if (screenWidth % j == 0)
			{
				speedX = j;
			}
		}
		int completedCount = PlayerPrefs.GetInt("MissionsCompleted", 0);
		// Button k is mission k + 1 and is unlocked when k <= completedCount, matching
		// SetMissionButton: with 2 completed, buttons 0 to 2 are unlocked. Buttons at or past
		// GameState.lastMission keep their authored sprites.
		for (int k = 0; k < levelButtons.Length; k++)
		{
			if (k < GameState.GetInstance.lastMission)
			{
				// SpriteState is a struct, so the copy is edited and assigned back to the button;
				// edits to the copy alone would not reach the button.
				SpriteState spriteState = new SpriteState();
				spriteState = levelButtons[k].spriteState;
				if (k <= completedCount)
				{
					levelButtons[k].image.sprite = unlocked;
					spriteState.pressedSprite = selected;
					spriteState.highlightedSprite = selected;
				}
				else
				{
					levelButtons[k].image.sprite = locked;
					spriteState.pressedSprite = locked;
					spriteState.highlightedSprite = locked;
				}
				levelButtons[k].spriteState = spriteState;
			}
		}
		EnableEndlessNormalImages();
		int chapter = 0;
		selectedChapter = PlayerPrefs.GetInt("lastSelectedChapter", 0);
		chapter = selectedChapter;
		// The menu opens on the heroic list, so the mode is heroic too.
		GameState.GetInstance.currentGameMode = GameState.GameMode.Heroic.ToString();
		CheckAndUpdateChapterLockState();
		SelectChapter(chapter);
		// These inner lists must exist before CheckMissionLocksCompletedRewards runs, because it
		// loops only over progressBar.Count.
		for (int l = 0; l < MissionDetails.GetInstance.totalChapters; l++)
		{
			progressBar.Add(new List<Image>());
			rewardStars.Add(new List<Image>());
		}
		LoadLocalGame.UnLoadCurrentGame();
		// The click sound that PlayLevel and PlayLevelLegendary play when sound effects are on.
		btnClick = GUIManager.Instance.msnSelect;
		missionsCompleted = PlayerPrefs.GetInt("MissionsCompleted", 0);
		missionsCompletedLegendary = PlayerPrefs.GetInt("MissionsCompletedLegendary", 0);
		CheckMissionLocksCompletedRewards();
		showBlinkingOnStatement = true;
		StartCoroutine(BlinkingStatementDash());
		Reset();
		// The step passed to GunSetup moves levelIndex forward when it is above 1. With 5
		// completed, GunSetup(4) takes levelIndex from 1 to 5; with 1 completed, GunSetup(0) only
		// repositions the content. 13 completed uses 11 instead of 12.
		if (missionsCompleted == 13)
		{
			GunSetup(missionsCompleted - 2);
		}
		else if (missionsCompleted > 0 && missionsCompleted < 13)
		{
			GunSetup(missionsCompleted - 1);
		}
		// GunSetupLegendary adds its step to the same levelIndex that GunSetup has just moved.
		if (missionsCompletedLegendary == 13)
		{
			GunSetupLegendary(missionsCompletedLegendary - 2);
		}
		else if (missionsCompletedLegendary > 0 && missionsCompletedLegendary < 13)
		{
			GunSetupLegendary(missionsCompletedLegendary - 1);
		}
	}

	public void Reset()
	{
		// Back to the plain mission list: no pick in progress, no briefing or hat shown.
		startingLevel = false;
		lastSelectedMission = -1;
		for (int i = 0; i < BtnDescription.Length; i++)
		{
			BtnDescription[i].SetActive(value: false);
		}
		for (int j = 0; j < MissionHat.Length; j++)
		{
			MissionHat[j].SetActive(value: false);
		}
	}

	/// <summary>
	/// Refreshes the lock icon, completion mark and star fill of every mission button in every
	/// chapter, re-reading MissionsCompleted each time.
	/// </summary>
	public void CheckMissionLocksCompletedRewards()
	{
		missionsCompleted = PlayerPrefs.GetInt("MissionsCompleted", 0);
		for (int c = 0; c < progressBar.Count; c++)
		{
			// chaptersList[c].Count is the number of missions in chapter c; GetSequenceNumber
			// turns chapter and position into the global index of the button.
			for (int i = 0; i < MissionDetails.GetInstance.chaptersList[c].Count; i++)
			{
				// Missions are numbered across chapters; seq is the 0-based global number.
				int seq = MissionDetails.GetInstance.GetSequenceNumber(c, i);
				// Each mission button holds its loading bar (under "Progress", shown while loading)
				// and its star image; they are taken once, in chapter order.
				if (progressBar[c].Count == i)
				{
					progressBar[c].Add(levelButtons[seq].transform.Find("Progress/Bar").GetComponent<Image>());
					rewardStars[c].Add(levelButtons[seq].transform.Find("Stars").GetComponent<Image>());
				}
				// Same rule as SetMissionButton: playable once every earlier mission is done.
				levelLocks[seq].SetActive(value: seq > missionsCompleted);
				// A completion mark shows when "MissionUnlockedNumber" followed by the 1-based
				// mission number is saved as 1.
				completedMissions[seq].SetActive(value: PlayerPrefs.GetInt("MissionUnlockedNumber" + (seq + 1), 0) == 1);
			}
		}
		CalculateAndShowStars();
	}

	public void CheckMissionLocksCompletedRewardsLegendary()
	{
	}

	/// <summary>
	/// Nothing happens past the click sound unless GameState reports the mission's scene as
	/// downloaded. missionNum serves as the AllMissions value, as the 1-based index into
	/// missionsList and as the key for the scene name.
	/// </summary>
	public void PlayLevel(int missionNum)
	{
		if (PlayerPrefs.GetInt("soundfx") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}
		missionsCompleted = PlayerPrefs.GetInt("MissionsCompleted", 0);
		Debug.Log("missionsCompleted: " + missionsCompleted);
		Debug.Log("missionNum: " + missionNum);
		int currentLevel = PlayerPrefs.GetInt("currentLevel") - 1;
		if (currentLevel < 0)
		{
			currentLevel = 0;
		}
		if (GameState.GetInstance.CheckIsGameDownloaded(missionNum))
		{
			startingLevel = true;
			levelname = GameState.GetInstance.SceneName(missionNum);
			if (TimeEvents.instance != null)
			{
				TimeEvents.instance.AddMissionNum(missionNum);
			}
			GameState.GetInstance.currentMission = (GameState.AllMissions)missionNum;
			GameState.GetInstance.currentMissionTitle = MissionDetails.GetInstance.missionsList[missionNum - 1].title;
			int missionNumberFromEnum = MissionDetails.GetInstance.GetMissionNumberFromEnum(GameState.GetInstance.currentMission);
			// Saves the mission's number from GetMissionNumberFromEnum under "currentLevel", and
			// the same number picks the loading bar and intro scene.
			PlayerPrefs.SetInt("currentLevel", missionNumberFromEnum);
			Debug.Log("Current Mission = " + GameState.GetInstance.currentMission);
			StartCoroutine(LoadRoutine(missionNumberFromEnum));
		}
	}

	/// <summary>
	/// Shows the mission's loading bar group (the bar's parent), then fills it by 0.05 every 0.05
	/// seconds, about 20 steps or roughly one second, before changing scenes.
	/// </summary>
	private IEnumerator LoadRoutine(int num)
	{
		Vector2 missionChapterAndIndex = MissionDetails.GetInstance.GetMissionChapterAndIndex(num - 1);
		int chapter = (int)missionChapterAndIndex.x;
		int index = (int)missionChapterAndIndex.y;
		progressBar[chapter][index].transform.parent.gameObject.SetActive(value: true);
		float progress = 0f;
		while (progress < 1f)
		{
			progress += 0.05f;
			progressBar[chapter][index].fillAmount = progress;
			yield return new WaitForSeconds(0.05f);
		}
		// Mission number 1 loads "GameIntro"; every other mission loads "MissionIntro".
		if (num == 1)
		{
			SceneManager.LoadScene("GameIntro");
		}
		else
		{
			SceneManager.LoadScene("MissionIntro");
		}
		yield return null;
	}

	/// <summary>
	/// Same flow as PlayLevel, with two differences: the saved level number is offset for
	/// legendary, and the bar comes from the flat progressBarLegendary array.
	/// </summary>
	public void PlayLevelLegendary(int missionNum)
	{
		if (PlayerPrefs.GetInt("soundfx") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}
		if (GameState.GetInstance.CheckIsGameDownloaded(missionNum))
		{
			startingLevel = true;
			levelname = GameState.GetInstance.SceneName(missionNum);
			if (TimeEvents.instance != null)
			{
				TimeEvents.instance.AddMissionNum(missionNum);
			}
			GameState.GetInstance.currentMission = (GameState.AllMissions)missionNum;
			GameState.GetInstance.currentMissionTitle = MissionDetails.GetInstance.missionsList[missionNum - 1].title;
			int missionNumberFromEnum = MissionDetails.GetInstance.GetMissionNumberFromEnum(GameState.GetInstance.currentMission);
			// Legendary levels are numbered after the heroic ones, as the mission end screen
			// counts MissionsCompletedLegendary.
			PlayerPrefs.SetInt("currentLevel", missionNumberFromEnum + GameState.GetInstance.totalMissionsHeroic);
			StartCoroutine(LoadRoutineLegendary(missionNumberFromEnum));
		}
	}

	/// <summary>
	/// num is 1-based, so mission 1 uses progressBarLegendary[0]; every legendary mission loads
	/// "MissionIntro".
	/// </summary>
	private IEnumerator LoadRoutineLegendary(int num)
	{
		progressBarLegendary[num - 1].transform.parent.gameObject.SetActive(value: true);
		float progress = 0f;
		while (progress < 1f)
		{
			progress += 0.05f;
			progressBarLegendary[num - 1].fillAmount = progress;
			yield return new WaitForSeconds(0.05f);
		}
		SceneManager.LoadScene("MissionIntro");
		yield return null;
	}

	/// <summary>
	/// Only covers images that CheckMissionLocksCompletedRewards has already collected; for
	/// example, 2 saved stars give a fill of 2 / 3.
	/// </summary>
	public void CalculateAndShowStars()
	{
		// Each star image shows the best result of its mission in the current mode, out of 3.
		for (int c = 0; c < rewardStars.Count; c++)
		{
			for (int i = 0; i < rewardStars[c].Count; i++)
			{
				int stars = PlayerPrefs.GetInt("rewards" + GameState.GetInstance.currentGameMode + (MissionDetails.GetInstance.GetSequenceNumber(c, i) + 1), 0);
				rewardStars[c][i].fillAmount = stars / 3f;
			}
		}
	}

	/// <summary>
	/// The first click after Reset wins; it is routed by legendarySelected, and every later click
	/// is ignored until Reset sets lastSelectedMission back to -1.
	/// </summary>
	public void OpenMissionStatement(int num)
	{
		if (lastSelectedMission != -1)
		{
			return;
		}
		lastSelectedMission = num;
		if (legendarySelected)
		{
			PlayLevelLegendary(num);
		}
		else
		{
			PlayLevel(num);
		}
	}

	/// <summary>
	/// Prepares typing: the first character appears after 0.1 seconds, then Update adds one every
	/// 0.05 seconds until the whole statement is shown.
	/// </summary>
	private void SetMissionStatement(int num)
	{
		missionSecText.text = string.Empty;
		tempStatement = missionSecStatements[num];
		missionMainText.text = missionMainStatements[num].text;
		setStatement = true;
		timer = 0.1f;
		indexSecStatement = 0;
	}

	/// <summary>
	/// Shows the red mark (child 1) on the clicked mission's lock for 2.1 seconds. num is 1-based,
	/// so mission 3 uses levelLocks[2]; any briefing and typed statement are cleared first.
	/// </summary>
	public void LockedClicked(int num)
	{
		if (!startingLevel)
		{
			GameObject[] btnDescription = BtnDescription;
			for (int i = 0; i < btnDescription.Length; i++)
			{
				btnDescription[i].SetActive(value: false);
			}
			showBlinkingOnStatement = true;
			missionSecText.text = string.Empty;
			missionMainText.text = string.Empty;
			setStatement = false;
			// Clears any red mark still shown and cancels its pending hide, so a quick second
			// click restarts the 2.1 second window.
			RedLockedOFF();
			levelLocks[num - 1].transform.GetChild(1).transform.gameObject.SetActive(value: true);
			Invoke("RedLockedOFF", 2.1f);
		}
	}

	private void RedLockedOFF()
	{
		CancelInvoke("RedLockedOFF");
		for (int i = 0; i < levelLocks.Length; i++)
		{
			levelLocks[i].transform.GetChild(1).transform.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Moves the container one speedX step left per call. Update starts it again each frame while
	/// PressedRight is set, and it clears the flag when the int position equals -screenWidth
	/// exactly.
	/// </summary>
	private IEnumerator MoveTowardsRight()
	{
		yield return new WaitForSeconds(0f);
		if (posX != -screenWidth)
		{
			levelContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX - speedX, levelContainer.GetComponent<RectTransform>().anchoredPosition.y);
		}
		else
		{
			PressedRight = false;
		}
	}

	/// <summary>
	/// The mirror of MoveTowardsRight: it steps right toward -initialScreenPoint and clears
	/// PressedLeft when it gets there.
	/// </summary>
	private IEnumerator MoveTowardsLeft()
	{
		yield return new WaitForSeconds(0f);
		if (posX != -1 * initialScreenPoint)
		{
			levelContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX + speedX, levelContainer.GetComponent<RectTransform>().anchoredPosition.y);
		}
		else
		{
			PressedLeft = false;
		}
	}

	private void Update()
	{
		// Shows MissionsCompleted out of 10 as a percentage, so 4 completed shows "40". Only 0
		// falls below 10, and it shows "00".
		float percentage = PlayerPrefs.GetInt("MissionsCompleted", 0) * 1f / 10f;
		percentage *= 100f;
		percentage = (int)percentage;
		if (percentage < 10f)
		{
			PercentageCompletion.text = "0" + percentage;
		}
		else
		{
			PercentageCompletion.text = percentage.ToString();
		}
		// Read before either slide coroutine starts, so each step builds on the position at the
		// start of this frame.
		posX = (int)levelContainer.GetComponent<RectTransform>().anchoredPosition.x;
		if (PressedRight)
		{
			// Stops the opposite slide so the two directions never step the container in the same
			// frame.
			StopCoroutine("MoveTowardsLeft");
			StartCoroutine("MoveTowardsRight");
		}
		if (PressedLeft)
		{
			StopCoroutine("MoveTowardsRight");
			StartCoroutine("MoveTowardsLeft");
		}
		if (timer > 0f)
		{
			timer -= Time.deltaTime;
		}
		// Types one character per tick; setStatement turns off after the last character, which
		// stops the typing.
		if (setStatement && timer < 0f)
		{
			timer = 0.05f;
			missionSecText.text += tempStatement[indexSecStatement];
			indexSecStatement++;
			if (indexSecStatement >= tempStatement.Length)
			{
				setStatement = false;
			}
		}
		// Sets the chapter labels and arrows from chapterIndex each frame; chapter 0 hides the
		// left arrow and chapter 2 hides the right one.
		switch (chapterIndex)
		{
		case 0:
			chapterTitle.text = "battle of peochar";
			chapterDate.text = "12 May 2009 - 28 May 2009";
			left.SetActive(value: false);
			right.SetActive(value: true);
			break;
		case 1:
			chapterTitle.text = "Operation Sherdil";
			chapterDate.text = "8 Sept 2008 – 12 Mar 2009";
			left.SetActive(value: true);
			right.SetActive(value: true);
			break;
		case 2:
			chapterTitle.text = "Defense of Ladha Fort";
			chapterDate.text = "  ";
			left.SetActive(value: true);
			right.SetActive(value: false);
			break;
		}
		// Only the dot for the current chapterIndex is shown.
		for (int i = 0; i < Dots.Length; i++)
		{
			if (i == chapterIndex)
			{
				Dots[i].SetActive(value: true);
			}
			else
			{
				Dots[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// A step of 1 or -1 is held inside the first and last real entries, a step above 1 is added
	/// without a bound, and 0 or anything below -1 leaves levelIndex unchanged. The content is then
	/// placed so levelList[levelIndex] sits at its origin.
	/// </summary>
	public void GunSetup(int num)
	{
		// Same stepping as GunSetupLegendary. levelList has a blank entry at each end, so
		// levelIndex 1 is the first mission.
		if ((num == -1 && levelIndex >= 2) || (num == 1 && levelIndex < levelList.Length - 2) || num > 1)
		{
			levelIndex += num;
		}
		contentLevels.anchoredPosition = new Vector2(-levelList[levelIndex].anchoredPosition.x, contentLevels.anchoredPosition.y);
		prevBtnGun.SetActive(value: levelIndex > 1);
		nextBtnGun.SetActive(value: levelIndex < levelList.Length - 2);
	}

	/// <summary>
	/// Changes levelIndex by the same rules as GunSetup, but does not move the content or toggle
	/// the arrow buttons.
	/// </summary>
	public void GunSetupLegendary(int num)
	{
		if ((num == -1 && levelIndex >= 2) || (num == 1 && levelIndex < levelList.Length - 2) || num > 1)
		{
			levelIndex += num;
		}
		tmpSec = 0.33f;
		StartCoroutine(ScrollToNextLegendary(num, 0f));
	}

	private IEnumerator ScrollToNextLegendary(int num, float secs)
	{
		yield return new WaitForFixedUpdate();
	}

	private IEnumerator BlinkingStatementDash()
	{
		yield return new WaitForSeconds(0.33f);
	}

	/// <summary>
	/// For mission 4 the primary weapon must be one of the three sniper guns; otherwise it shows
	/// the error and hides every play button and selection frame, indexing selectionFrames by
	/// playButtons' length.
	/// </summary>
	private bool CheckMissionValidity(int missionNumber)
	{
		if (missionNumber == 4 && GameState.GetInstance.primaryWeapon != GameState.AllGuns.Sniper && GameState.GetInstance.primaryWeapon != GameState.AllGuns.Sniper_1 && GameState.GetInstance.primaryWeapon != GameState.AllGuns.Sniper_2)
		{
			missionErrorText.text = "Primary weapon must be a Sniper Rifle for this mission";
			missionErrorNotification.SetActive(value: true);
			for (int i = 0; i < playButtons.Length; i++)
			{
				playButtons[i].SetActive(value: false);
				selectionFrames[i].SetActive(value: false);
			}
			return false;
		}
		missionErrorNotification.SetActive(value: false);
		return true;
	}

	public void TakeToShop()
	{
		GUIManager.Instance.showWeapons();
	}

	/// <summary>
	/// Resets the panel to 0%, clears any earlier error and remembers index in loadlevel, so the
	/// mission can start once the downloader reports completion.
	/// </summary>
	public void DownloadScene(int index)
	{
		errorText.gameObject.SetActive(value: false);
		downloadText.gameObject.SetActive(value: true);
		downloadTextHeading.gameObject.SetActive(value: true);
		Debug.Log("index: " + index);
		loadlevel = index;
		downloadBar.fillAmount = 0f;
		downloadText.text = "0% Done";
		downloadPanel.SetActive(value: true);
		UpdateDownloadPanel(0f);
		sceneAssetDownloader.DownloadScene(GameState.GetInstance.SceneName(index));
	}

	/// <summary>
	/// Shows 100%, then after one second hides the panel and starts the downloaded mission through
	/// PlayLevel.
	/// </summary>
	public void CloseDownloadPanel()
	{
		UpdateDownloadPanel(1f);
		Invoke("CloseDownloadPanelAfterAWhile", 1f);
	}

	private void CloseDownloadPanelAfterAWhile()
	{
		downloadPanel.SetActive(value: false);
		// Starts the mission whose index was passed to DownloadScene.
		PlayLevel(loadlevel);
	}

	/// <summary>
	/// The cancel path: it hides the panel and tells the downloader the download failed, and no
	/// mission is started.
	/// </summary>
	public void CloseDownloadPanelButton()
	{
		downloadPanel.SetActive(value: false);
		sceneAssetDownloader.DownloadFailed();
	}

	/// <summary>
	/// progress runs from 0 to 1; the percentage is truncated, so 0.456 shows "45% Done".
	/// </summary>
	public void UpdateDownloadPanel(float progress)
	{
		downloadBar.fillAmount = progress;
		downloadText.text = ((int)(progress * 100f)).ToString() + "% Done";
	}

	/// <summary>
	/// Swaps the progress texts for the error text; the next DownloadScene call swaps them back.
	/// </summary>
	public void ShowDownloadError(string err)
	{
		errorText.text = "Download Error: " + err;
		errorText.gameObject.SetActive(value: true);
		downloadText.gameObject.SetActive(value: false);
		downloadTextHeading.gameObject.SetActive(value: false);
	}

	private bool MissionAlreadyDownloaded()
	{
		return false;
	}

	/// <summary>
	/// The mode string is set first because CheckAndUpdateChapterLockState and the star keys read
	/// the current mode.
	/// </summary>
	public void SwitchToLegendary()
	{
		GameState.GetInstance.currentGameMode = GameState.GameMode.Legendary.ToString();
		legendarySelected = true;
		heroicPanel.SetActive(value: false);
		legendaryPanel.SetActive(value: true);
		// Chapter locks count the stars of the current mode.
		CheckAndUpdateChapterLockState();
		CalculateAndShowStarsLegendary();
	}

	/// <summary>
	/// CheckMissionLocksCompletedRewards ends in CalculateAndShowStars, which rereads the heroic
	/// star keys after the mode change.
	/// </summary>
	public void SwitchToHeroic()
	{
		GameState.GetInstance.currentGameMode = GameState.GameMode.Heroic.ToString();
		legendarySelected = false;
		legendaryPanel.SetActive(value: false);
		heroicPanel.SetActive(value: true);
		CheckAndUpdateChapterLockState();
		CheckMissionLocksCompletedRewards();
	}

	public void SelectChapter(int ch)
	{
		// Remembered for the next visit; Start reopens this chapter.
		selectedChapter = ch;
		chapterIndex = ch;
		GameState.GetInstance.lastSelectedChapter = ch;
		PlayerPrefs.SetInt("lastSelectedChapter", ch);
		// Only chapter ch and its background stay active; for a ch outside the arrays, all are
		// hidden.
		for (int i = 0; i < chapters.Length; i++)
		{
			chapters[i].SetActive(value: i == ch);
		}
		for (int j = 0; j < chapterBGImage.Length; j++)
		{
			chapterBGImage[j].SetActive(value: j == ch);
		}
	}

	/// <summary>
	/// Returns true while the chapter is still locked, meaning the current mode's stars are below
	/// the chapter's requirement: 12 stars against 30 returns true, and 30 against 30 returns
	/// false.
	/// </summary>
	public bool ChapterCheckLockedWarning(int ch)
	{
		int requiredStars = MissionDetails.GetInstance.starsQualificationsList[ch];
		int totalStarsForCurrentMode = GameState.GetInstance.GetTotalStarsForCurrentMode();
		if (totalStarsForCurrentMode >= requiredStars)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shows the lock window for selectedChapter; with 12 of 30 stars it shows "40%", "12/30" and a
	/// fill of 0.4.
	/// </summary>
	public void ShowWarningChapterWarning()
	{
		int index = selectedChapter;
		int requiredStars = MissionDetails.GetInstance.starsQualificationsList[index];
		int totalStarsForCurrentMode = GameState.GetInstance.GetTotalStarsForCurrentMode();
		float percentage = (float)totalStarsForCurrentMode / requiredStars * 100f;
		percentageText.text = ((int)percentage).ToString() + "%";
		fractionText.text = totalStarsForCurrentMode + "/" + requiredStars;
		progressIMage.fillAmount = percentage / 100f;
		chapterLockedWindow.SetActive(value: true);
	}

	public void HideChapterLockWindow()
	{
		chapterLockedWindow.SetActive(value: false);
	}

	/// <summary>
	/// Every chapter button compares the same total for the current mode with its own threshold, so
	/// raising the total can unlock several chapters at once.
	/// </summary>
	public void CheckAndUpdateChapterLockState()
	{
		for (int i = 0; i < chapterButtons.Length; i++)
		{
			int requiredStars = MissionDetails.GetInstance.starsQualificationsList[i];
			int totalStarsForCurrentMode = GameState.GetInstance.GetTotalStarsForCurrentMode();
			if (totalStarsForCurrentMode >= requiredStars)
			{
				chapterButtons[i].SetStateNew(ChapterButton.ButtonState.bs_Normal);
			}
			else
			{
				chapterButtons[i].SetStateNew(ChapterButton.ButtonState.bs_Locked);
			}
		}
	}

	/// <summary>
	/// Hides every normal image, then shows every tournament image.
	/// </summary>
	public void EnableEndlessTornamentImages()
	{
		GameObject[] images = endlessNormalImages;
		foreach (GameObject image in images)
		{
			image.SetActive(value: false);
		}
		images = endlessTournamentImages;
		foreach (GameObject image in images)
		{
			image.SetActive(value: true);
		}
	}

	/// <summary>
	/// Hides every tournament image, then shows every normal image; Start calls this so the menu
	/// opens on the normal set.
	/// </summary>
	public void EnableEndlessNormalImages()
	{
		GameObject[] images = endlessTournamentImages;
		foreach (GameObject image in images)
		{
			image.SetActive(value: false);
		}
		images = endlessNormalImages;
		foreach (GameObject image in images)
		{
			image.SetActive(value: true);
		}
	}
}
