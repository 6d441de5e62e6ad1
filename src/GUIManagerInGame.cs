/*
 * Runs the in-game interface of a mission scene and decides when a mission ends. Awake resets the
 * shared static flags and builds the localized hint tables, Start sets up panels for the current
 * mission (helicopter, tank, airstrike, endless), and Update acts each frame on stateGame. In the
 * GAME state it refreshes HUD counters and the timer and calls CheckMissionEndStatus, which starts
 * a delayed coroutine that switches stateGame to SUCCESS; FailMissionIn is one path that switches
 * it to FAILED. The SUCCESS and FAILED branches run one-time bookkeeping guarded by
 * onceStatsUpdate (progress, cash, stats, ads), then keep the end panels shown every frame. Static
 * fields such as gameover, missionfailed and the ammo and health counters are shared through the
 * class name, and Instance is the object that last ran Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

using UnityEngine.SceneManagement;

public class GUIManagerInGame : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and exposed through Instance; it stays null until some GUIManagerInGame has run
	/// Awake, so callers in other objects' Awake may see null.
	/// </summary>
	private static GUIManagerInGame instance;
	/// <summary>
	/// Read only by the FAILED branch of Update to pick the failure hint; it is tested before
	/// RunOutOfFule and killedBySniper, so it wins when several are set.
	/// </summary>
	public bool TooMuchCollateralDemage = false;
	public bool RunOutOfFule = false;

	public Image letsFly;
	/// <summary>
	/// Accumulates unscaled delta time for the pulsing letsFly animation in k_Peochar_M1. Unscaled
	/// time keeps the pulse running while InvokePause holds Time.timeScale at 0.
	/// </summary>
	public  float timeWhenUnityPaused;
	public bool ShowHeliDebugPanel = false;
	/// <summary>
	/// Static flags outlive scene loads, which is why Awake and Start both set them again for each
	/// mission scene.
	/// </summary>
	public static bool gameover = true;
	public static bool gamestart = true;
	
	private Vector3 scale;

	private bool adstatus = true;
	
	/// <summary>
	/// One-shot latch for the success path: CheckMissionEndStatus clears it when it starts
	/// waitforSuccess, so the coroutine starts at most once per scene even though the check runs
	/// every GAME frame.
	/// </summary>
	private bool calledOnce = true;

	/// <summary>
	/// Second one-shot latch, used for the intermediate objective or notice that most missions
	/// raise when the kill target is reached before the final condition.
	/// </summary>
	private bool calledOnce2 = true;

	private bool shouldVanishGift;
	
	private bool pause;
	public static bool resume;
	public static bool missionfailed;
	public static bool missionSuccess;

	/// <summary>
	/// Passed to GetLocalizedString as the lookup text when the FAILED branch chooses this hint.
	/// </summary>
	private string sniperKillHint = "Alarm Raised! You were killed by enemy sniper.";
	private string stealthHint = "Recommended Weapon = M1911S";
	/// <summary>
	/// Index into both hints and hintsHeli; both arrays hold ten entries and every draw uses a
	/// range of 0 to 9, so one index works for either table.
	/// </summary>
	private int hintno = 1;
	/// <summary>
	/// The value -1 marks "not set"; Update shows it for the Documents and Blockage missions only
	/// once it is above -1, and otherwise falls back to the general play timer.
	/// </summary>
	public float timerValueFromCP = -1.0f;
	/// <summary>
	/// Guards the one-time bookkeeping in the SUCCESS and FAILED branches of Update; nothing in
	/// this class sets it back to true, so only the first end state reached in a scene saves stats
	/// and rewards.
	/// </summary>
	private bool onceStatsUpdate = true;

	public bool IsHelicopterMission =  false;
	public bool IsTankMission = false;

	public static GUIManagerInGame Instance {
		get {
			return instance;
		}
	}
		
	/// <summary>
	/// Instance of the GamePlayState as enum.
	/// Game: When game is being played
	/// Pause: When game is paused
	/// Victory/Failed : When Player Passes/Fails the level
	/// </summary>
	public enum GamePlayState
	{
		GAME,
		PAUSE,
		FAILED,
		SUCCESS,
		SETTINGS,
		EMPTY
	}
	
    /// <summary>
    /// Read every GAME frame to draw the ammo text and the bullet icons; magazinebullets divided by
    /// totalbulletsPerMagazine gives the fraction of icons lit.
    /// </summary>
    public static int magazinebullets;
    public static int totalbullets;
	public static int totalbulletsPerMagazine;
	/// <summary>
	/// Divided by the mission's playerHealth from MissionDetails to fill the health slider, and
	/// passed to RewardUpdate when the mission ends.
	/// </summary>
	public static float health;
	/// <summary>
	/// Compared against GameController.enemiesShouldDie by CheckMissionEndStatus and AllKilled, and
	/// shown in the kill counter.
	/// </summary>
	public static int KilledEnemies;	
	
	public GameObject joystick ;
	public GameObject miniMap;
	public GameObject ForwardBtn;
	public GameObject BackWardBtn;
	public GameObject playerRadarScript;

	private string[] hints;
	private string[] hintsHeli;

	/// <summary>
	/// Set to false in Awake and to true by resetAdds.
	/// </summary>
	public bool onceCall = false;
	public Text LogText;

	public GameObject  playerObj;
	public HelicopterController heliController ;

	public GameObject airstrikeButton;
	public GameObject continueButton;

	//Buttons and Settings
	public GameObject readStoryButton;
	public GameObject watchYTVideoButton;
	public GamePlayState stateGame;
	public GameObject gamePlayPanelObj;
	public GameObject pausePanelObj;
	public GameObject successFailedPanelObj;
	public GameObject endlessPanelObj;
	public GameObject succesPanelObj;
	public GameObject failedPanelObj;
	public GameObject successAdPanelObj;
	public GameObject failedAdPanelObj;
	public GameObject settingsPanel;
	public GameObject loadingPanel;
	public GameObject HeliCopterControllerInterface;
	public GameObject HeliControllerGuide;
	public GameObject HeliGyroGuide;
	public GameObject HeliJoystickGuide;
	public GameObject HUD;
	public GameObject CalibrationPanel;
	public GameObject ControlSelectionPanel;
	public GameObject AngleControllerSliderImages;

	//Tank
	public GameObject tankControllerUI;
	public GameObject killPanel;
	
	//GameObjects
	public  Slider healthCounter;
	public  Image healthImage;

	public  Text killCounter;
	public  Text ammoCounter;
	public  Text hint;
	public  GameObject pauseBtnObj;
	public  GameObject settingsButton;
	public  Text hintOnSuccess;
	public  GameObject nextBtnObj;
	public  Text hintOnFailed;
	
	public  GameObject soundOnTexture, soundOffTexture;
	
	//Game Stats
	public  Text headShotGameOverText;
	public  Text accuracyGameOverText;
	public  Text longestShotGameOverText;
	public  Text BonusPointsGameOverText;
	
	/// <summary>
	/// Expected to hold at least four sliders; UpdateStats writes indices 0 to 3 from tempStatsVal.
	/// </summary>
	public Slider[] statsBar;
	/// <summary>
	/// Icons lit in order from index 0; Update lights as many as the current magazine fraction
	/// covers.
	/// </summary>
	public GameObject[] ammoBulletsHUD;
	
	public Text levelTimeText;
	
	public Text totalMedalsText;
	public Text totalPointsText;
	
	public GameObject endlessStatsPanel;
	public GameObject otherStatsPanel;

	public Text totalCahsOnSuccessText;
	public Text totalQuestsOnSuccessText;
	public Image totalCahsOnSuccessImage;
	public Image totalQuestsOnSuccessImage;

	public Text totalCashEndlessText;
	public Text totalQuestsEndlessText;
	public Image totalCashEndlessImage;
	public Image totalQuestsEndlessImage;
	
	public Text totalKillsEndlessText;
	public Text totalTimeEndlessText;
	public Image totalKillsEndlessImage;
	public Image totalTimeEndlessImage;
	
	public GameObject suicideAttackWarning;
	public float suicideAttackCount;
	public Text suicideDistance;

	public GameObject medalsGainedAnim;
	public GameObject cashGainedAnim;

	// GiftBoxGames TRIAL CODE
	public Text ArmorText;
	public Text GrenText;
	
	public GameObject GiftBox;
	public GameObject gift1Ray;
	public GameObject gift1;
	public GameObject gift2Ray;
	public GameObject gift2;
	public GameObject gift3Ray;
	public GameObject gift3;
	public GameObject canvas; 
	public GameObject completeFade;
	
	/// <summary>
	/// Picked at random in TrigGift as 1, 2 or 3 and read by GiftBoxAward to choose the prize.
	/// </summary>
	private int boxNumber;
	
	public Text medalCount;
	public Text grenadeCount;
	public Text armorCount;
	public Text smokeCount;
	public Text[] airstrikeCount;

	//ZOOM SLIDER
	public float minZoom = 5.0f;
	public float maxZoom = 60.0f;
	public Slider sniperZoomSlider;
	public GameObject sniperZoomScope;
	public GameObject sniperZoomImage;
	public GameObject sniperZoomImageMG;
	public GameObject laserDesignatorScope;
	public GameObject[] offOnSniperZoom;
	
	public GameObject fbPanel;
	public Sprite heroicSprite;
	public Sprite legendarySprite;
	public Image gameModeImage;

	//INJECTION
	public int injectionPrice = 20;
	public GameObject nightVisionButton;
	public GameObject injectionPanel;
	public GameObject injectionButtonAds;
	public GameObject injectionButtonMedals;
	/// <summary>
	/// Limits the low-health offer to one showing per scene; EnableInjection sets it on either
	/// route and returns early after that.
	/// </summary>
	private bool injectionAlreadyShown = false;
	private bool showInjectionAd = false;
	private GameObject powerUpNotifier;
	
	//sound
	public AudioClip btnClick;
	public AudioClip popClip;
	public AudioClip missionPass;
	public AudioClip missionFail;
	public AudioClip grenadeThrowSound;

	//Ending screen rewards
	public GameObject[] endScreenButtons;
	
	public GameObject minimapOverlay;
	
	public FPSPlayer fpsPlayer;
	public GameObject rewardParent;
	public GameObject sitaraBasalat ;
	public GameObject tamghaBasalat ;
	public GameObject imtiaziSanad;
	public GameObject commendationCard;
	public GameObject redStrip;
	public GameObject goldenStrip;
	
	public RectTransform transformForOne;
	public RectTransform transformForTwoLeft;
	public RectTransform transformForTwoRight;
	public RectTransform transformForThreeLeft;
	public RectTransform transformForThreeMedium;
	public RectTransform transformForThreeRight;
	
	/// <summary>
	/// Filled by ShowReward with the reward objects whose counters changed, in a fixed order; the
	/// layout code places one, two or three of them.
	/// </summary>
	public List<GameObject> rewardsArray;
	
	//MISSION VIEO STORY
	public Text heading;
	public Text story;
	public GameObject levelStory;
	public GameObject martyrOfPeocharScreen;
	public GameObject martyrOfSherdilScreen;
	public GameObject tankHelpScreen;
	
	//ARmor AD
	public bool killedBySniper = false;
	public GameObject watchVideoGiftBox;
	public int randomCash;
	
	public GameObject armorHUDAdButton;
	public GameObject armorHUDEquipButton;
	public GameObject armorGlow;
	public GameObject adRewardPanel;
	
	//rate popup
	public RatePopUpScript rpScript;
	public int currentLevel;
	/// <summary>
	/// Counts scaled seconds since GameController reports the mission has begun; the gameplay panel
	/// stays hidden for the first 1.5 seconds.
	/// </summary>
	private float timeSinceMissionBegun = 0;

	public float comparator ;            //less than this float is letsfly anim last second
	public float letsFlyAnimSpeed = 0.35f;   //less than this and greater than comparator means shrinking phase.
	public float incrementer = 0.35f;       //need same at awake level as letsflayanimspeed
	/// <summary>
	/// Scale change per unscaled second during the letsFly pulse; each grow or shrink phase lasting
	/// letsFlyAnimSpeed seconds changes the scale by DeltaSize times that length.
	/// </summary>
	public float DeltaSize = 0.5f;
	
	public int maxBonusPoints;
	/// <summary>
	/// Toggled by Tab in the GAME branch; the SETTINGS, PAUSE and end branches confine and show the
	/// cursor regardless of it.
	/// </summary>
	private bool keepCursorLocked = true;

	public int lowTimeCutoff = 10;
	
	//GAME OVER STATS
	public float[] tempStatsVal = new float[4];
	 
	private int [] tempStatsOrignal = new int[4];
	private string timeString;

	public GameObject attackWarning;
	public GameObject rangeWarning;

	public GameObject leaderBoardMenu;

	//Admob Ads
	public bool giftBoxVideoAvailed = false;
		
	//This function is Called when User Clicks on Real Weapon Story
	//for GamePlay
	public void OpenMissionRealStory(){
		// Shows the story panel and fills heading and story by the current mission; a mission not
		// listed keeps whatever text the panel already had.
		levelStory.SetActive(true);
		if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M1) {
			heading.text = "Air Assault";
			story.text = "GOC SSG (Maj Gen Sami Karim) tasked Commanding Officer, Lt Col Bilal Noor (TB)"+ "\u2028"
				+"During the past 24 hours a cordon and search operation had finally cleared Peochar village of militants. Helicopters had dropped commandos into Peochar more than two weeks ago. Lying in a forested alpine valley, Peochar was one of the main bases for various militant groups that had used Swat as a halfway base between Pakistan’s borders with eastern Afghanistan and Kashmir. Commandos were flown into Peochar valley this month.";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M2){
			heading.text = "Smoke out";
			story.text = "Helicopters dropped commandos into Peochar who had to penetrate enemy bases carefully as there were highly trained terrorists present. The hilly terrain aided the millitants to hide and fire on the commandos. Enemy snipers were also positioned at tactical vantage points, ready for the expected attack. We were briefed by the Staff Officer, Maj Omer regarding the terrain and enemy positions.";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M3){
			heading.text = "Scrutinize";
			story.text = "The security forces also discovered four tunnels dumped with ration items, snatched from NGOs, besides huge cache of arms including 12.7 mm Guns.\n Exchange of fire also took place, with the fanatics hiding in a compound resultantly killing 13 miscreants." 
				+ "\nThe forces had also recovered huge cache of explosives and IDEs."
				+" During the next phase, tunnels dug by terrorists and their houses were blown up. A cave in which enemy was present was also blown up by Naib Subedar Hamid. These actions were carried out by the teams of Naik Subedar Jamil, Naik Subedar Nadeem and Naib Subedar Hamid under the overall command of Maj Faisal.";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M4){
			heading.text ="Spot and Shot";
			story.text = "The security forces killed five militants in a severe clash with the militants. Several hideouts and bunkers were also destroyed in the incident. The security forces pounded the suspected militant’s hideouts the entire night, while check posts were set up in Adenzai, Chakdara, Gulabad, Talash and other areas." +
				"\nLt Col Bilal Noor (TB) ordered the force to advance under the command of Maj Faisal. During the night, three teams led by Capt Yasir Khan, Naib Subedar Nadeem and Naib Subedar Hamid were to act as pathfinders. Along the route, on both sides, there were enemy supply depots and accommodations which had to be eliminated. This task was carried out by Capt Nadeem’s team and they neutralized these terrorist hideouts and structures. Around 0300 in the morning forces were able to secure the Shalkosar peak. The enemy had fled in disarray leaving behind a large cache of weapons, food, water and bedding!";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M1){
			heading.text ="Strike and Prevail";
			story.text ="In Loyesam, The Army played a critical role in damaging the stronghold of militants, defusing IDEs that were planted by terrorist as a prepared defense strategy.";
		}
		else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M2){
			heading.text ="Tank Rush";
			story.text ="Army had to penetrate enemy bases. Miscreants were highly trained and loaded with heavy weapons. Army attacked them with Tanks to clear the all IDEs resulting in securing the area";
		}
		else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M3){
			heading.text ="Rabbit Hunt";
			story.text ="After thrashing the terrorists on open field, security forces also discovered tunnels dumped with ration items, snatched from NGOs, besides huge cache of arms and ammunition. Soldiers raided the tunnels, eliminated all terrorists and recovered heavy weaponry.";
		}
		else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M4){
			heading.text ="Clean Sweep";
			story.text ="The final operation was launched in February 2010 with fresh reinforcements to mop up the last pockets of militants including the notorious Damadola stronghold and finally Bajaur was declared clear in March 2010. Completion of kinetic operations resulted in massive surrenders and beginning of cordon and search operations.";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Ladha_M1){
			heading.text ="Under Siege";
			story.text ="LAdh ladha ladha ladha LAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladha.";
		}else if (GameState.GetInstance.currentMission==GameState.AllMissions.k_Ladha_M2){
			heading.text ="Under Siege";
			story.text ="LAdh ladha ladha ladha LAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladhaLAdh ladha ladha ladha.";		
		}
		
	}

	public void CloseMissionRealStory(){
		levelStory.SetActive(false);
	}

	//button Click Sound
	public void ButtonClick(){
		// A soundfx value of 1 means effects are on; SoundOnOff switches between 1 and 2, and
		// Start turns an unset 0 into 1.
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(btnClick);
		}
	}

	//Pop Sound
	public void PopSound(){
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(popClip);
		}
	}

	public void watchStory(string video){
		// The passed-in address is used only when the loaded scene name contains neither of the
		// two checked substrings; otherwise it is replaced before opening.
		if (Application.loadedLevelName.Contains("Peocha")) {
			video="https://www.youtube.com/watch?v=eGDSpOoXHe8&t=0s&list=PLcAPTl-NPAstt8KDstZY-y1Re2yR8cMCG&index=2";
		}else if(Application.loadedLevelName.Contains("Sherdil")){
			video = "https://youtu.be/zZ1UxAxiNfU";
		}

		Application.OpenURL(video);
	}

	//Mission pass Sound
	public void MissionPassSound(){
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(missionPass);
		}
	}

	//Mission fail Sound
	public void MissionFailSound(){
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(missionFail);
		}
	}

	public void GrenadeThrowSound(){
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(grenadeThrowSound);
		}
	}

	/// <summary>
	/// Runs before Start; it sets the singleton, resets the per-scene flags and static state, and
	/// localizes the hint tables once, so a language change during the scene does not update them.
	/// </summary>
	void Awake()  
	{
		Debug.Log(PlayerPrefs.GetInt("CommendationCard"));
		rewardsArray =  new List<GameObject>();
		
		// Frees assets no longer referenced and forces a collection when the mission scene comes
		// up.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		instance = this;
		onceCall=false;
		// The integer overload of Random.Range excludes its upper bound, giving 0 to 9.
		hintno = UnityEngine.Random.Range (0,10);
		hints = new string[10]; 
		hints[0] = GameState.GetInstance.GetLocalizedString("Strafe to avoid heavy damage during gunfights whenever possible.", LocalizationManager.CurrentLanguage);
		hints[1] = GameState.GetInstance.GetLocalizedString("Use cover behind walls when fighting to avoid enemy fire.",LocalizationManager.CurrentLanguage);
		hints[2] = GameState.GetInstance.GetLocalizedString("Rifles are powerful than pistols. Use them as much as you can.",LocalizationManager.CurrentLanguage);
		hints[3] = GameState.GetInstance.GetLocalizedString("Take out one enemy at a time. Don't over burden yourself.",LocalizationManager.CurrentLanguage);
		hints[4] = GameState.GetInstance.GetLocalizedString("Flee contact if you are taking too much damage and re-work your attack strategy.",LocalizationManager.CurrentLanguage);
		hints[5] = GameState.GetInstance.GetLocalizedString("You may use silencer gun for stealth killing isolated enemies",LocalizationManager.CurrentLanguage);
		hints[6] = GameState.GetInstance.GetLocalizedString("Use spotter button below the map to enable target tracking.",LocalizationManager.CurrentLanguage);
		hints[7] = GameState.GetInstance.GetLocalizedString("Upgrade weapons from shop to increase weapon performance.",LocalizationManager.CurrentLanguage);
		hints[8] = GameState.GetInstance.GetLocalizedString("Upgrade weapons from shop to increase weapon performance.",LocalizationManager.CurrentLanguage);
		hints[9] = GameState.GetInstance.GetLocalizedString("Upgrade weapons from shop to increase weapon performance.",LocalizationManager.CurrentLanguage);
		
		hintsHeli = new string[10]; 
		hintsHeli[0] = GameState.GetInstance.GetLocalizedString("Switch camera for better aiming.", LocalizationManager.CurrentLanguage);
		hintsHeli[1] = GameState.GetInstance.GetLocalizedString("Strafe to avoid heavy damage when engaging ground targets.",LocalizationManager.CurrentLanguage);
		hintsHeli[2] = GameState.GetInstance.GetLocalizedString("Missiles are more powerful but their availability is limited.",LocalizationManager.CurrentLanguage);
		hintsHeli[3] = GameState.GetInstance.GetLocalizedString("From settings you can change missile targeting system.",LocalizationManager.CurrentLanguage);
		hintsHeli[4] = GameState.GetInstance.GetLocalizedString("When using Guided System for missiles keep the target locked till it hits the mark .",LocalizationManager.CurrentLanguage);
		hintsHeli[5] = GameState.GetInstance.GetLocalizedString("Auto System for missiles automatically directs the rocket to the locked target. ",LocalizationManager.CurrentLanguage);
		hintsHeli[6] = GameState.GetInstance.GetLocalizedString("Flee contact if you are taking too much damage and re-work your attack strategy.",LocalizationManager.CurrentLanguage);
		hintsHeli[7] = GameState.GetInstance.GetLocalizedString("Keep a check on your fuel level for successful mission completion.",LocalizationManager.CurrentLanguage);
		hintsHeli[8] = GameState.GetInstance.GetLocalizedString("Lowering altitude when flying over mountains can result in a crash.",LocalizationManager.CurrentLanguage);
		hintsHeli[9] = GameState.GetInstance.GetLocalizedString("Too much collateral damage will result in mission failure.",LocalizationManager.CurrentLanguage);

		adstatus = true;
		calledOnce = true;
		calledOnce2 = true;
		// These statics persist from the previous scene, so a mission that ended with gameover
		// true or timeScale 0 would otherwise start frozen or flagged as over.
		GUIManagerInGame.gamestart = true;
		GUIManagerInGame.gameover = false;
		Time.timeScale = 1;
		pause = false;
		GUIManagerInGame.resume = true;
		GUIManagerInGame.missionfailed = false;
		GUIManagerInGame.missionSuccess = false;
		minZoom = 2;
		maxZoom = 45;
		// The helicopter mission shows no level timer.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1) {
			levelTimeText.gameObject.SetActive (false);			
		}

		// For the tutorial the night-vision button keeps its scene setting; every other mission
		// shows it only for night missions.
		if (GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial) {
			if(GameState.GetInstance.IsNightMission()){
				nightVisionButton.SetActive(true);
			}else{
				nightVisionButton.SetActive(false);
			}
		}

		// Update turns the gameplay panel back on once the mission has begun and 1.5 seconds have
		// passed.
		gamePlayPanelObj.SetActive(false);


	}//end.awake

	/// <summary>
	/// Last step of the accelerometer path: LetsFly shows CalibrationPanel when UseAccelerometer is
	/// on, and this closes it and brings up the HUD and helicopter controls. It relies on
	/// heliController having been set in Start and on missionObjectives holding at least one entry.
	/// </summary>
	public void Caliberate(){

		CalibrationPanel.SetActive (false);		
		miniMap.SetActive (true);				
		HUD.SetActive (true);				
		heliController.IsPilot = true;
		HeliCopterControllerInterface.SetActive (true);		
		ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].objective, 3.0f);

	}

	/// <summary>
	/// Shows the forward and backward buttons; GyroscopeSelected calls this because tilt control
	/// still needs them.
	/// </summary>
	public void DisableJoystick(){
		ForwardBtn.SetActive(true);
		BackWardBtn.SetActive(true);
	}

	/// <summary>
	/// Hides the forward and backward buttons; JoyStickSelected calls this because the angle slider
	/// and joystick take over.
	/// </summary>
	public void EnableJoystick(){
		ForwardBtn.SetActive(false);
		BackWardBtn.SetActive(false);		
	}

	/// <summary>
	/// Closes the control guide and starts flight. Time.timeScale is restored first because
	/// InvokePause froze the game while the control choice was on screen.
	/// </summary>
	public void LetsFly(){
		Time.timeScale = 1; 		
		HeliControllerGuide.SetActive(false);
		
		if(minimapOverlay!=null){
			minimapOverlay.SetActive(false);
		}
		if(IsHelicopterMission){
			// Releases the cargo helicopter held by stopHeli until the player starts flying.
			GameController.Instance.mi17.GetComponent<CargoHelliControl>().stopHeli = false;
		}
		if (heliController.UseAccelerometer) {
			CalibrationPanel.SetActive (true);							
		}else{
			GameController.Instance.disablePlayerMovement = false;
			joystick.SetActive(true);
			HeliCopterControllerInterface.SetActive (true);		
			miniMap.SetActive (true);				
			HUD.SetActive (true);									
			heliController.IsPilot = true;
		}		
		LevelSoundManager.Instance.PlayLevelAVoiceOver (1,0);   
	}

	/// <summary>
	/// One of two choices on ControlSelectionPanel, which Start shows for k_Peochar_M1; it sets
	/// tilt control and opens the gyro guide, whose button then calls LetsFly.
	/// </summary>
	public void GyroscopeSelected(){
		heliController.UseAccelerometer = true;
		heliController.AngleControllerSlider.gameObject.SetActive(false);
		AngleControllerSliderImages.SetActive(false);
		ControlSelectionPanel.SetActive(false);
		HeliControllerGuide.SetActive(true);
		HeliGyroGuide.SetActive(true);
		HeliJoystickGuide.SetActive(false);
		DisableJoystick();
	}

	//Joystick selected
	public void JoyStickSelected(){
		AngleControllerSliderImages.SetActive(true);
		heliController.AngleControllerSlider.gameObject.SetActive(true);
		heliController.UseAccelerometer = false;
		 
		ControlSelectionPanel.SetActive(false);
		HeliControllerGuide.SetActive(true);
		HeliGyroGuide.SetActive(false);
		HeliJoystickGuide.SetActive(true);
		EnableJoystick();	
		ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].objective, 3.0f);
	}

	/// <summary>
	/// Invoked 1.5 seconds after Start in k_Peochar_M1, while timeScale is still 1; it freezes time
	/// and hides the minimap until LetsFly restores them.
	/// </summary>
	private void InvokePause(){

		
		Time.timeScale = 0; 		
		miniMap.SetActive(false);   
	}

	//handle tank

	void OnTankUI(){
		tankControllerUI.SetActive(true);
		HUD.SetActive(true);
		killPanel.transform.parent = tankControllerUI.transform;
	}

	/// <summary>
	/// Start froze time for the tank mission; timeScale must be 1 before the Invoke, since Invoke
	/// counts scaled time and would never fire at 0.
	/// </summary>
	public void SwitchOffHelpScreen(){
		Time.timeScale = 1;
		tankHelpScreen.SetActive(false);
		Invoke("OnTankUI",2.0f);
	}

	/// <summary>
	/// Sets up the mission-specific UI after all Awake calls have run. It needs an object tagged
	/// Player with FPSPlayer and the managers used below to exist in the scene.
	/// </summary>
	void Start() 
	{ 
		fpsPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
		
		// Tank mission: the help screen is shown with time frozen until SwitchOffHelpScreen.
		if(GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M2){
			tankHelpScreen.SetActive(true);
			IsTankMission = true;
			HUD.SetActive(false);
			Time.timeScale = 0;
		}		
		
		// Helicopter mission: the HUD waits behind the control selection, and heliController comes
		// from the cobra object so later calls on it are valid.
		if(GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M1){
			HUD.SetActive(false);
			IsHelicopterMission = true;
			heliController = GameController.Instance.cobra.GetComponent<HelicopterController>();
			HeliCopterControllerInterface.SetActive (false);
			HeliControllerGuide.SetActive (false);
			ControlSelectionPanel.SetActive(true);
			
			if(minimapOverlay!=null){
				minimapOverlay.SetActive(true);
			}
			Invoke("InvokePause",1.5f);
		}else{		
			HeliCopterControllerInterface.SetActive (false);		
		}

		// Airstrikes are hidden for these three missions; k_Ladha_M1 is covered again by the next
		// check.
		if(GameState.GetInstance.currentMission==GameState.AllMissions.k_Peochar_M3 ||
		   GameState.GetInstance.currentMission==GameState.AllMissions.k_Sherdil_M3 ||
		   GameState.GetInstance.currentMission==GameState.AllMissions.k_Ladha_M1){
			airstrikeButton.SetActive(false);	
		}

		if(GameState.GetInstance.currentMission==GameState.AllMissions.k_Ladha_M1){
			airstrikeButton.SetActive(false);
		}

		AdsManagerRG.Instance.AdmobHideBanner();
		
		// End-screen buttons start non-interactive and half transparent; EnableEndScreenButtons
		// makes them usable a couple of seconds after the mission ends.
		if(GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial){
			DisableEndScreenButtons();
			loadingPanel.SetActive(false);
		}
		
		Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
		
		
		playerObj = GameObject.FindGameObjectWithTag("Player");
		powerUpNotifier = GameObject.FindWithTag("PowerUp");
		
		
		// GameObject.Find returns only active objects, so the scopes must be active when Start
		// runs to be found; they are then hidden, and a missing one is left null.
		sniperZoomScope = GameObject.Find("SniperZoomCanvas");
		sniperZoomImage = GameObject.Find("CrossHairZoom2Sniper");
		sniperZoomImageMG = GameObject.Find("CrossHairZoom2MG");
		if(sniperZoomScope){
			sniperZoomScope.SetActive(false);
		}
		
		laserDesignatorScope = GameObject.Find("LaserDesignatorCanvas");
		if(laserDesignatorScope){
			laserDesignatorScope.SetActive(false);
		}
		
		// Endless mode shows its own stats panel; the tutorial leaves both panels as the scene has
		// them.
		if(GameController.Instance.isEndless){
			endlessStatsPanel.SetActive(true);
			otherStatsPanel.SetActive(false);
		}else if(GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial){
			endlessStatsPanel.SetActive(false);
			otherStatsPanel.SetActive(true);

		}
		
		giftBoxVideoAvailed = false;
		
		
		GameStatisticsManager.Instance.totalTimePlayedCurrentLevel = 0;
		
		adstatus = true;
		GUIManagerInGame.gamestart = true;
		GUIManagerInGame.gameover = false;
		pause = false;
		GUIManagerInGame.resume = true;
        GUIManagerInGame.missionfailed = false;
		GUIManagerInGame.missionSuccess = false;
		
		// PlayerPrefs returns 0 for a missing key, so a first run starts with effects on.
		if(PlayerPrefs.GetInt("soundfx")==0){
            PlayerPrefs.SetInt("soundfx", 1);
        }
		
		GameStatisticsManager.Instance.ResetCurrentLevelPoints();

		if(suicideAttackWarning){
			suicideAttackWarning.SetActive(false);
		}
		
		// With the Awake values 2 and 45 the starting value is (45 - 2) / 2 = 21.5.
		sniperZoomSlider.minValue = minZoom;
		sniperZoomSlider.maxValue = maxZoom;
		sniperZoomSlider.value = (maxZoom - minZoom)/2;
		sniperZoomSlider.gameObject.SetActive(false);
		
		if (GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial) {
			injectionPanel.SetActive(false);
		}
		
		// Stops the low-health pulse left from a previous state and shows the health fill full.
		DeAnimateLowHealth();
		healthCounter.GetComponentInChildren<Image> ().fillAmount = 1f;
		
	}//end.start
	
	public void FacebookButton(){
		fbPanel.SetActive(!fbPanel.activeInHierarchy);
	}

	//check end status
	void CheckMissionEndStatus () {
        switch (GameState.GetInstance.currentMission) {
            case GameState.AllMissions.k_Peochar_M3:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(1);
                    calledOnce2 = false;
                }

                break;
            case GameState.AllMissions.k_Peochar_M4:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(2);
                    calledOnce2 = false;
                }

                break;
            case GameState.AllMissions.k_Peochar_M2:
                // This mission ends on kills alone, with no shouldFinishLevel condition.
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(4);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                break;
            case GameState.AllMissions.k_Peochar_M1:
                Debug.LogWarning("Calling For Update");
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(0);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    // When the helicopter plays its own end sequence, only controls are shut here;
                    // otherwise shouldFinishLevel is set, and since the success test runs first,
                    // success starts on the next frame.
                    if(heliController.PlayMissionEndSequence)
                    {
                    	miniMap.SetActive(false);
						HeliCopterControllerInterface.SetActive(false);
						heliController.DisableCameraAndControl();
                    }
					else
					{
						GameState.GetInstance.shouldFinishLevel=true;
					}
	                heliController.IsShooting = false;
                    calledOnce2 = false;

                }

                break;
            case GameState.AllMissions.k_Sherdil_M2:
                Debug.LogWarning("Calling For Update");
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(0);
                    tankControllerUI.SetActive(false);
                    miniMap.SetActive(false);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                    
                }
                 if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(3);
                    calledOnce2 = false;
                }
                break;
            case GameState.AllMissions.k_Sherdil_M3:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(1);
                    calledOnce2 = false;
                }
                break;
            case GameState.AllMissions.k_TunnelBombs:
                // The objective for kills is marked even while bombs remain; success needs both
                // all bombs defused and all kills.
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(2);
					if(BombManager.Instance && !BombManager.Instance.AllBombsDiffused()){
						ObjectivesManager.Instance.ShowNotificiationAlert("Hurry up! Time is running out!",1.0f);				
					}
					calledOnce2 = false;
				}
				if (calledOnce && BombManager.Instance.AllBombsDiffused() && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
            case GameState.AllMissions.k_JungleDay_Hostages:
                if (calledOnce && HostageManager.Instance.AllHostagesSaved() && KilledEnemies >= GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ShowNotificiationAlert("Release The last hostage!",1.0f);
					calledOnce2 = false;
				}
                break;
            case GameState.AllMissions.k_CompoundNight_StealthHostage:
                if (calledOnce && HostageManager.Instance.AllHostagesSaved() && KilledEnemies >= GameController.enemiesShouldDie) {
                    // If the kill notice has not fired yet, both steps run in the same frame:
                    // objective 0 here, then objective 1 below, while the hostage notice is
                    // skipped because calledOnce is already false.
                    if(calledOnce2)
                    	ObjectivesManager.Instance.ObjectiveCompleted(0);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
				}
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					if(calledOnce)
						ObjectivesManager.Instance.ShowNotificiationAlert("Release The last hostage!",1.0f);
                    calledOnce2 = false;
				}
                break;
			case GameState.AllMissions.k_TunnelDark:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					GPSIndicator.Instance.DisableGPSIndicator();
					// waitforSuccess2 sets SUCCESS without the three-second wait the other
					// missions use.
					StartCoroutine (waitforSuccess2 ());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives [2].objective,0.25f);
					// Needs an object tagged Checkpoint; it is enabled and the GPS arrow points at
					// it for the next objective.
					GameObject.FindGameObjectWithTag("Checkpoint").GetComponent<Checkpoint>().Enable();
					GPSIndicator.Instance.EnableGPSIndicator(GameObject.FindGameObjectWithTag("Checkpoint").transform);
					calledOnce2 = false;
				}
				break;
			case GameState.AllMissions.k_TunnelHostages_Legendary:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					calledOnce2 = false;
				}				
				break;
			case GameState.AllMissions.k_PathwayRescue_Hostage:
				// Here the hostage step does not depend on kills, and the kill step completes
				// objectives 1 and 2 together with success.
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					ObjectivesManager.Instance.ObjectiveCompleted(2);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && HostageManager.Instance.AllHostagesSaved()) {
					ObjectivesManager.Instance.ObjectiveCompleted(0);
					ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives [1].objective, 1.0f);
					calledOnce2 = false;
				}				
				break;
			case GameState.AllMissions.k_Sherdil_M4:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					calledOnce2 = false;
				}				
				break;
            case GameState.AllMissions.k_JungleNight_Getaway:
                // Both steps sit under calledOnce, so once success starts neither is checked
                // again.
                if (calledOnce) {
                    if (GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                        if(calledOnce2)
                        	ObjectivesManager.Instance.ObjectiveCompleted(0);
                        StartCoroutine(waitforSuccess());
                        calledOnce = false;
                    }
                    if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie && !GameState.GetInstance.shouldFinishLevel) {
						ObjectivesManager.Instance.ObjectiveCompleted(0);
                        calledOnce2 = false;
                    }
                }
                break;
            case GameState.AllMissions.k_JungleNight_First:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(2);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    calledOnce2 = false;
                }
                break;
            case GameState.AllMissions.k_CompoundNight_Boss:
                // Uses a strict greater-than, so the boss mission needs enemiesShouldDie + 1
                // kills, matching the kill counter Update shows for it.
                if (calledOnce && KilledEnemies > GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                    ObjectivesManager.Instance.ObjectiveCompleted(1);
                }
                break;
            case GameState.AllMissions.k_CompoundNight_Documents:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ObjectiveCompleted(2);
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
                }
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    ObjectivesManager.Instance.ShowNotificiationAlert("Reach extraction point!", 1.0f);
                    calledOnce2 = false;
                }
                break;
			case GameState.AllMissions.k_PathwayDocuments:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(2);
					ObjectivesManager.Instance.ShowNotificiationAlert("Reach extraction point!", 1.0f);
					calledOnce2 = false;
				}
				break;
			case GameState.AllMissions.k_PathwayBlockage:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					calledOnce2 = false;
				}
				break;
            case GameState.AllMissions.k_CompoundDay_Gunners:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                    calledOnce = false;
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1 || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2)
						ObjectivesManager.Instance.ObjectiveCompleted(0);
					else
						ObjectivesManager.Instance.ObjectiveCompleted(1);
                }
                break;
			case GameState.AllMissions.k_CompoundDay_Bombers:
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
					ObjectivesManager.Instance.ObjectiveCompleted(1);
				}
				break;
            case GameState.AllMissions.k_PathwayToTunnel_Part1:
            case GameState.AllMissions.k_PathwayToTunnel_Part2:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
                    StartCoroutine(waitforSuccess());
                calledOnce = false;
					// For these two cases the inner test is always true, so objective 0 is the one
					// completed.
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1 || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2)
						ObjectivesManager.Instance.ObjectiveCompleted(0);
					else
						ObjectivesManager.Instance.ObjectiveCompleted(1);
                }
                break;

            case GameState.AllMissions.k_JungleNight_Sniper:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					GPSIndicator.Instance.DisableGPSIndicator();
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                // Frees the player to move, activates the object at EnableWithWaveNumber index 6
                // and points the GPS at it as the next target.
                if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
                    GameController.Instance.disablePlayerMovement=false;
                    Instance.joystick.SetActive(true);
                    GameController.Instance.EnableWithWaveNumber[6].SetActive(true);
					GPSIndicator.Instance.EnableGPSIndicator(GameController.Instance.EnableWithWaveNumber[6].transform);
					ObjectivesManager.Instance.ObjectiveCompleted(0);
					ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives [1].objective, 1.0f);
                    calledOnce2 = false;
                }
                break;
			case GameState.AllMissions.k_JungleDaySniper_Legendary:
			case GameState.AllMissions.k_JungleNightStealth_Legendary:
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(0);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				break;
			case GameState.AllMissions.k_TunnelCollection:
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					calledOnce2 = false;
				}
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
			case GameState.AllMissions.k_TunnelDestruction:
				// The objective needs every destructible destroyed as well as all kills, while
				// success needs kills plus shouldFinishLevel.
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie && DestructibleManager.Instance.destructedDestructibles >= DestructibleManager.Instance.totalDestructibles) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					calledOnce2 = false;
				}
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
			case GameState.AllMissions.k_SeaPortFirst:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					calledOnce2 = false;
				}
				break;
			case GameState.AllMissions.k_SeaPortSecond:
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
            case GameState.AllMissions.k_SeaPortCollection:
                if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(2);
					calledOnce2 = false;
				}
				break;
            case GameState.AllMissions.k_SeaPortSniper:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				break;
            case GameState.AllMissions.k_SeaPortSniper2:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
            case GameState.AllMissions.k_SeaPortEnemySnipers:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				break;
            case GameState.AllMissions.k_SeaPortEnemyBazookas:
                if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(1);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				break;
			case GameState.AllMissions.k_SeaPortNight_CarGunners:
				if (calledOnce && GameState.GetInstance.shouldFinishLevel && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				if (calledOnce2 && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(2);
					calledOnce2 = false;
				}
				break;
			case GameState.AllMissions.k_Ladha_M1:
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					ObjectivesManager.Instance.ObjectiveCompleted(0);
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
				break;
			default:
				// Missions without their own case succeed as soon as the kill target is met.
				if (calledOnce && KilledEnemies >= GameController.enemiesShouldDie) {
					StartCoroutine(waitforSuccess());
					calledOnce = false;
				}
                break;
        }//end.switch
	}

	/// <summary>
	/// The Animator's enabled flag doubles as the low-time state, so repeated calls do not restart
	/// the timer sound.
	/// </summary>
	public void TriggerLowTime(){
		if(!levelTimeText.gameObject.GetComponent<Animator>().enabled){
			levelTimeText.color = Color.red;
			levelTimeText.gameObject.GetComponent<Animator>().enabled = true;
			LevelSoundManager.Instance.PlayTimerSound();
		}
	}

	public void UnTriggerLowTime(){
		if(levelTimeText.gameObject.GetComponent<Animator>().enabled){
			levelTimeText.color = Color.white;
			levelTimeText.gameObject.GetComponent<Animator>().enabled = false;
			LevelSoundManager.Instance.StopTimerSound();
		}
	}
	
	IEnumerator PlayVideoFromStorage(){
		yield return new WaitForSeconds(2.0f);
	}

	public void CloseMartyrScreens(){
		martyrOfPeocharScreen.SetActive(false);	
		martyrOfSherdilScreen.SetActive(false);
	}

	public void LoadMenuScene(){
		SceneManager.LoadScene("Menu 1");
	}
	
	/// <summary>
	/// Reads the six reward counters, lets RewardUpdate apply this run's health result, then reads
	/// them again; each counter that changed adds its object to rewardsArray in a fixed order. A
	/// new value of 2 also turns on that object's last child. One to three rewards are placed on
	/// the preset slots; with none the panel stays hidden.
	/// </summary>
	void ShowReward(){
		Hashtable rewardsBefore = GameState.GetInstance.GetRewards();
		int redStrip = (int)rewardsBefore["RedStripe"];
		int goldenStrip = (int)rewardsBefore["GoldenStripe"];
		int sitaraBasalat = (int)rewardsBefore["Sitara_e_Basalat"];
		int tamghaBasalat = (int)rewardsBefore["Tamgha_e_Basalat"];
		int commendation = (int)rewardsBefore["CommendationCard"];
		int imtiazSanad = (int)rewardsBefore["ImtiaziSanad"];

		// Mission numbers from MissionDetails are 1-based, so subtracting 1 gives the list index.
		int currentMissionIndex = MissionDetails.GetInstance.GetMissionNumberFromEnum (GameState.GetInstance.currentMission)-1;
		GameStatisticsManager.Instance.RewardUpdate(health,MissionDetails.GetInstance.missionsList[currentMissionIndex].playerHealth);

		//Check Reward Update
		Hashtable rewardsAfter = GameState.GetInstance.GetRewards();
		int redStrip2 = (int)rewardsAfter["RedStripe"];
		int goldenStrip2 = (int)rewardsAfter["GoldenStripe"];
		int sitaraBasalat2 = (int)rewardsAfter["Sitara_e_Basalat"];
		int tamghaBasalat2 = (int)rewardsAfter["Tamgha_e_Basalat"];
		int commendation2 = (int)rewardsAfter["CommendationCard"];
		int imtiazSanad2 = (int)rewardsAfter["ImtiaziSanad"];
		
		if(redStrip!=redStrip2){
			rewardsArray.Add(this.redStrip);
			if(redStrip2==2){
				this.redStrip.transform.GetChild(this.redStrip.transform.childCount-1).gameObject.SetActive(true);;
			}
		}
		
		if(goldenStrip!=goldenStrip2){
			rewardsArray.Add(this.goldenStrip);
			if(goldenStrip2==2){
				this.goldenStrip.transform.GetChild(this.goldenStrip.transform.childCount-1).gameObject.SetActive(true);;
			}
		}

		if(sitaraBasalat!=sitaraBasalat2){
			rewardsArray.Add(this.sitaraBasalat);
			if(sitaraBasalat2==2){
				this.sitaraBasalat.transform.GetChild(this.sitaraBasalat.transform.childCount-1).gameObject.SetActive(true);;
			}
		}

		if(tamghaBasalat!=tamghaBasalat2){
			rewardsArray.Add(this.tamghaBasalat);
			if(tamghaBasalat2==2){
				this.tamghaBasalat.transform.GetChild(this.tamghaBasalat.transform.childCount-1).gameObject.SetActive(true);;
			}
		}

		if(commendation!=commendation2){
			rewardsArray.Add(commendationCard);
			if(commendation2==2){
				this.commendationCard.transform.GetChild(this.commendationCard.transform.childCount-1).gameObject.SetActive(true);;
			}
		}

		if(imtiazSanad!=imtiazSanad2){
			rewardsArray.Add(imtiaziSanad);
			if(imtiazSanad2==2){
				this.imtiaziSanad.transform.GetChild(this.imtiaziSanad.transform.childCount-1).gameObject.SetActive(true);;
			}
		}

		// Both anchoredPosition and localPosition are copied from the slot, so the object lands
		// where the slot sits.
		if(rewardsArray.Count==1){
			rewardParent.SetActive(true);
			RectTransform rt = rewardsArray[0].gameObject.GetComponent<RectTransform>();
			rt.anchoredPosition = transformForOne.anchoredPosition;
			rt.localPosition = transformForOne.localPosition;
			rewardsArray[0].gameObject.SetActive(true);
		}else if(rewardsArray.Count==2){
			rewardParent.SetActive(true);
			rewardsArray[0].GetComponent<UnityEngine.RectTransform>().anchoredPosition = transformForTwoLeft.anchoredPosition;
			rewardsArray[0].GetComponent<RectTransform>().localPosition = transformForTwoLeft.localPosition;
			rewardsArray[0].gameObject.SetActive(true);
			rewardsArray[1].GetComponent<UnityEngine.RectTransform>().anchoredPosition = transformForTwoRight.anchoredPosition;
			rewardsArray[1].GetComponent<RectTransform>().localPosition = transformForTwoRight.localPosition;
			rewardsArray[1].gameObject.SetActive(true);
		}else if(rewardsArray.Count==3){
			rewardParent.SetActive(true);
			rewardsArray[0].GetComponent<UnityEngine.RectTransform>().anchoredPosition = transformForThreeLeft.anchoredPosition;
			rewardsArray[0].GetComponent<RectTransform>().localPosition = transformForThreeLeft.localPosition;
			rewardsArray[0].gameObject.SetActive(true);
			rewardsArray[1].GetComponent<UnityEngine.RectTransform>().anchoredPosition = transformForThreeMedium.anchoredPosition;
			rewardsArray[1].GetComponent<RectTransform>().localPosition = transformForThreeMedium.localPosition;
			rewardsArray[1].gameObject.SetActive(true);
			rewardsArray[2].GetComponent<UnityEngine.RectTransform>().anchoredPosition = transformForThreeRight.anchoredPosition;
			rewardsArray[2].GetComponent<RectTransform>().localPosition = transformForThreeRight.localPosition;
			rewardsArray[2].gameObject.SetActive(true);
		}

		// Scores are pushed after rewards are applied, so the pushed stats include them.
		PushScores();

	}

	void HideRewardsParent(){
		rewardParent.SetActive(false);
	}
	
    /// <summary>
    /// Does its work by state: the letsFly pulse and end-screen extras first, then one branch per
    /// stateGame value, with no branch for EMPTY; Backspace is checked last in every state.
    /// </summary>
    void Update()
    { 
    	//Caliberation Anim SCript=========
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1 &&  letsFly!= null) { 

			timeWhenUnityPaused += Time.unscaledDeltaTime;        
			// A cycle with comparator 0 and letsFlyAnimSpeed 0.35: from 0 to 0.35 s the image
			// grows, from 0.35 to 0.7 s it shrinks while time stays under incrementer +
			// letsFlyAnimSpeed, and past 0.7 s comparator moves to now, incrementer to now + 0.35
			// and the scale snaps back to 1.
			if (timeWhenUnityPaused > comparator && timeWhenUnityPaused< comparator + letsFlyAnimSpeed) {
				scale.x = Time.unscaledDeltaTime * DeltaSize;
				scale.y = Time.unscaledDeltaTime * DeltaSize;
				scale.z = Time.unscaledDeltaTime * DeltaSize;
				letsFly.gameObject.transform.localScale += scale; 
			} else if (timeWhenUnityPaused < incrementer + letsFlyAnimSpeed) {
				
				scale.x = Time.unscaledDeltaTime * DeltaSize;
				scale.y = Time.unscaledDeltaTime * DeltaSize;
				scale.z = Time.unscaledDeltaTime * DeltaSize;
				letsFly.gameObject.transform.localScale -= scale; 
			} else {
				comparator = timeWhenUnityPaused;
				incrementer = comparator + letsFlyAnimSpeed;                
                letsFly.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}            
        }
		//===============================

        
    	
        currentLevel = PlayerPrefs.GetInt("currentLevel");
        
		if (GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial) {
			// The gift-box video button appears only on the end screen, once per screen, and only
			// when a rewarded video is ready.
			if (successFailedPanelObj.activeSelf && !giftBoxVideoAvailed && AdsManagerRG.Instance.UnityRewardedAdAvailable("rewardedVideo")) {
				watchVideoGiftBox.SetActive(true);
			} else {
				watchVideoGiftBox.SetActive(false);
			}
		}

        totalPointsText.text = GameStatisticsManager.Instance.totalCash.ToString();
		totalMedalsText.text = GameStatisticsManager.Instance.totalMedals.ToString();

        // Normal play: refresh counters, check for mission end, advance the level timer, and force
        // the pause, settings and end panels off each frame.
        if(stateGame == GamePlayState.GAME)
		{
			foreach (Text t in airstrikeCount) {
				t.text = GameController.Instance.airstrikeLeft.ToString();
			}
			smokeCount.text = GameController.Instance.smokeGrenadesLeft.ToString();
			
			CheckMissionEndStatus();

			// Scaled delta time, so frozen time adds nothing to the level time.
			GameStatisticsManager.Instance.totalTimePlayedCurrentLevel += Time.deltaTime;
			Achievements.AchievementsManager.GetInstance.UpdateTime(Time.deltaTime);


			// Missions with their own countdown show that manager's timer; the rest show time
			// played.
			if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs) {
				levelTimeText.text = BombManager.Instance.currentTimerText.text;
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection) {
				levelTimeText.text = GetTimeString((int)CollectibleManager.Instance.timerValue);
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction) {
				if(DestructibleManager.Instance.destructedDestructibles < DestructibleManager.Instance.totalDestructibles)
					levelTimeText.text = GetTimeString((int)DestructibleManager.Instance.timerValue);
				else
					levelTimeText.text = GetTimeString((int)timerValueFromCP);
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary) {
				if(HostageManager.Instance.AllHostagesSaved())
					levelTimeText.text = GetTimeString((int)timerValueFromCP);
				else
					levelTimeText.text = HostageManager.Instance.currentTimerString;
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages || 
				  GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage) {
				levelTimeText.text = HostageManager.Instance.currentTimerString;
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage) {
				levelTimeText.text = HostageManager.Instance.currentTimerString;
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents && timerValueFromCP > -1.0f) {
				levelTimeText.text = GetTimeString((int)timerValueFromCP);
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayDocuments && timerValueFromCP > -1.0f) {
				levelTimeText.text = GetTimeString((int)timerValueFromCP);
			}else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBlockage && timerValueFromCP > -1.0f) {
				levelTimeText.text = GetTimeString((int)timerValueFromCP);
			}else{
				levelTimeText.text = GetTimeString((int)GameStatisticsManager.Instance.totalTimePlayedCurrentLevel);
			}
			if (GameController.Instance.missionBegun) {
				timeSinceMissionBegun += Time.deltaTime;
				
				// Helicopter and tank missions use their own controls, so the gameplay panel stays
				// off; for others it also stays off while the laser designator scope is open, so
				// this does not re-show it over the scope.
				if (timeSinceMissionBegun > 1.5f) {
					if(IsHelicopterMission || IsTankMission)
						gamePlayPanelObj.SetActive (false);
					else if(!laserDesignatorScope.activeSelf)
						gamePlayPanelObj.SetActive (true);

				} else {
					gamePlayPanelObj.SetActive (false);
				}
			} else {
				gamePlayPanelObj.SetActive (false);
			}

			pauseBtnObj.SetActive (true);
			settingsPanel.SetActive (false);
			pausePanelObj.SetActive (false);
			successFailedPanelObj.SetActive(false);

			if (GameController.Instance.disablePlayerMovement) {
				joystick.SetActive(false);
			} else {
				joystick.SetActive(true);
			}

            // The boss mission shows one more than enemiesShouldDie, matching its strict success
            // test.
            if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
                killCounter.text = KilledEnemies.ToString() + " / " + (GameController.enemiesShouldDie+1).ToString();
			else if(GameController.Instance.isEndless)
				killCounter.text = KilledEnemies.ToString() + " / ∞";
            else
                killCounter.text = KilledEnemies.ToString() + " / " + GameController.enemiesShouldDie.ToString();

			if(GameState.GetInstance.currentMission!= GameState.AllMissions.k_Tutorial){
				int currentMissionIndex = MissionDetails.GetInstance.GetMissionNumberFromEnum (GameState.GetInstance.currentMission)-1;
				// For example, health 75 with a mission playerHealth of 150 sets the slider to
				// 0.5.
				healthCounter.value = health / MissionDetails.GetInstance.missionsList[currentMissionIndex].playerHealth;
				if(health<1){
					healthImage.color = Color.clear;
				}else{
					healthImage.color = Color.white;
				}
				healthCounter.GetComponentInChildren<Image> ().fillAmount = 1f;
			}

			for(int currentBulletHUD = 0; currentBulletHUD < ammoBulletsHUD.Length; currentBulletHUD++){
				// With five icons and 12 of 30 rounds left, 12 / 30 * 5 = 2, so icons 0 and 1 are
				// lit; with 13 rounds the product is about 2.17 and icon 2 lights too, so a partly
				// used icon counts as full.
				if(((float)magazinebullets / (float)totalbulletsPerMagazine) * ammoBulletsHUD.Length > currentBulletHUD){
					ammoBulletsHUD[currentBulletHUD].SetActive(true);
				}else{
					ammoBulletsHUD[currentBulletHUD].SetActive(false);
				}
			}
			
			if(GameController.Instance.isEndless){
			ammoCounter.text = magazinebullets.ToString() + " / ∞";
			}else{
			ammoCounter.text = magazinebullets.ToString() + " / " + totalbullets.ToString();
			}

			if (!GUIManagerInGame.missionfailed && !pauseBtnObj.activeSelf) {
				pauseBtnObj.SetActive (true);
			}

			//Toggle Cursor lock
			if(Input.GetKeyUp(KeyCode.Tab)){
				if(keepCursorLocked){					
					keepCursorLocked = false;
				}else{
					keepCursorLocked = true;
				}
			}

			if(keepCursorLocked){
				Cursor.visible = false;
				Cursor.lockState = CursorLockMode.Locked;
			}else{
				Cursor.visible = true;
				Cursor.lockState = CursorLockMode.None;
			}
			
			// Escape handling only runs on the macOS editor; it closes the reward popup first, or
			// pauses.
			if (Application.platform == RuntimePlatform.OSXEditor) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					if (adRewardPanel && adRewardPanel.activeSelf) {
						ButtonClick();
						adRewardPanel.GetComponentInParent<AdRewardPopup>().HidePopup();
					}
					else{
						ButtonClick();
						PauseBtn();
					}
				}

			}

			// Only one branch of the chain runs per frame, so the C release that opens settings
			// here is not seen by the SETTINGS branch in the same frame.
			if(Input.GetKeyUp(KeyCode.C)){
				SettingsButton();
			}
			
			// Each wheel notch moves the zoom by one; the slider clamps the value to its range.
			if(sniperZoomSlider.gameObject.activeSelf){
				if(Input.mouseScrollDelta.y != 0){			
					sniperZoomSlider.value += Input.mouseScrollDelta.y;
				}
			}

        }else if(stateGame == GamePlayState.SETTINGS){		
			if (LevelSoundManager.Instance != null) {
				LevelSoundManager.Instance.PauseBgMusic ();
			}

			settingsButton.SetActive(false);

			pauseBtnObj.SetActive(false);
			gamePlayPanelObj.SetActive(false);
			HeliCopterControllerInterface.SetActive(false);
			if(tankControllerUI){
				tankControllerUI.SetActive(false);
			}

			settingsPanel.SetActive(true);
			successFailedPanelObj.SetActive(false);
			joystick.SetActive(false);
			Cursor.lockState = CursorLockMode.Confined;
			Cursor.visible = true;
			
			if (Input.GetKeyUp(KeyCode.C)) {
				Resume();
			}
			
			if (Application.platform == RuntimePlatform.OSXEditor) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					ButtonClick();
					if (adRewardPanel.activeSelf) {
						adRewardPanel.GetComponentInParent<AdRewardPopup>().HidePopup();
					}
					else{
						Resume();
					}
				}

			}
			
        }else if(stateGame == GamePlayState.PAUSE){
			
			if (LevelSoundManager.Instance != null) {
				LevelSoundManager.Instance.PauseBgMusic ();
			}
			
			pauseBtnObj.SetActive(false);
			settingsButton.SetActive(false);
			gamePlayPanelObj.SetActive(false);
			HeliCopterControllerInterface.SetActive(false);

			if(tankControllerUI){
				tankControllerUI.SetActive(false);
			}
			
			pausePanelObj.SetActive(true);
			successFailedPanelObj.SetActive(false);
			joystick.SetActive (false);
			hint.text = hints [hintno];
			if (IsHelicopterMission == true) {
				hint.text = hintsHeli [hintno];
			}
			Cursor.lockState = CursorLockMode.Confined;
			Cursor.visible = true;
			if (Application.platform == RuntimePlatform.OSXEditor) {
				// Escape only resumes while time is frozen.
				if (Input.GetKeyUp(KeyCode.Escape) && Time.timeScale==0) {
					ButtonClick();

					if (adRewardPanel && adRewardPanel.activeSelf) {
						adRewardPanel.GetComponentInParent<AdRewardPopup>().HidePopup();
					}
					else{
						Resume();
					}


				}
				
			}

        }else if(stateGame == GamePlayState.SUCCESS){
			//This Was added because when mission successfull but enemyexists, and fire button down remained it would not stop, we tried with GUIManagerInGame.gameover in "GameController.cs" itisn't allowng to stop with success flag we need to move this on some other place maybe
			if(heliController){
				heliController.DisableHudIndicators();
				heliController.IsShooting = false;
			}
			 if (Application.platform == RuntimePlatform.OSXEditor) {
				 if(Input.GetKeyUp(KeyCode.Escape) && adRewardPanel.activeSelf) { 
				 	ButtonClick();
					adRewardPanel.GetComponentInParent<AdRewardPopup>().HidePopup();
				}
			 }

			if (LevelSoundManager.Instance != null) {
				LevelSoundManager.Instance.PauseBgMusic ();
			}
			
			pauseBtnObj.SetActive(false);
			// Other scripts read the static gameover; it is set again every frame while this state
			// lasts.
			gameover = true;			
			gamePlayPanelObj.SetActive(false);
			HeliCopterControllerInterface.SetActive(false);
			if(tankControllerUI){
				tankControllerUI.SetActive(false);
			}

			pausePanelObj.SetActive(false);
			succesPanelObj.SetActive(true);
			successAdPanelObj.SetActive(true);
			successFailedPanelObj.SetActive(true);
			failedPanelObj.SetActive(false);
			failedAdPanelObj.SetActive(false);
			endlessPanelObj.SetActive(false);
			joystick.SetActive (false);
			settingsButton.SetActive(false);
			
			if(onceStatsUpdate){
				readStoryButton.SetActive(false);
				watchYTVideoButton.SetActive(false);


				miniMap.SetActive(false);
				if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1) {
					LevelSoundManager.Instance.PlayLevelAVoiceOver(16,1.0f);   
				}

				Resources.UnloadUnusedAssets();
				MissionPassSound();
				GameStatisticsManager.Instance.TournamentSaveStats();
				
				// Releases the fire input so a held fire button does not keep shooting behind the
				// end screen.
				if(playerObj!=null)
					playerObj.GetComponent<InputControl>().FireUp();
	
				// Waiting on Invoke works because waitforSuccess does not freeze time;
				// ShowInterstitial also schedules EnableEndScreenButtons again.
				Invoke("ShowInterstitial", 3.0f);
				Invoke("EnableEndScreenButtons", 2.0f);
				CheckAndShowRatePopup();

				GameStatisticsManager.Instance.lived++;
				GameStatisticsManager.Instance.UpdateCurrentLevelStatsToTotalStats();
				Invoke("ShowReward", 0.5f);
				AnalyticsManager.GetInstance.MissionComplete();
				AnalyticsManager.GetInstance.MissionCompleteTime((int)GameStatisticsManager.Instance.totalTimePlayedCurrentLevel);

				// Heroic progress is stored by level number; the per-level unlock key is set
				// whether or not the count rose.
				if(GameState.GetInstance.currentGameMode == GameState.GameMode.Heroic.ToString()){
					// Heroic progress is only raised, never lowered.
					if(PlayerPrefs.GetInt("currentLevel") > PlayerPrefs.GetInt("MissionsCompleted")){
						PlayerPrefs.SetInt("MissionsCompleted", PlayerPrefs.GetInt("currentLevel"));
					}
					PlayerPrefs.SetInt("MissionUnlockedNumber"+PlayerPrefs.GetInt("currentLevel"),1);
					PlayerPrefs.Save();
				}else{				
					// Legendary levels are numbered after the heroic ones, so the stored count
					// subtracts totalMissionsHeroic; with 20 heroic missions, finishing level 23
					// stores 3 if the stored count was below 3.
					if(PlayerPrefs.GetInt("currentLevel") > PlayerPrefs.GetInt("MissionsCompletedLegendary")+GameState.GetInstance.totalMissionsHeroic){
						PlayerPrefs.SetInt("MissionsCompletedLegendary", PlayerPrefs.GetInt("currentLevel")-GameState.GetInstance.totalMissionsHeroic);
					}	
				}
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Tutorial){
					PlayerPrefs.SetInt("TrainingDone", 1);
				}
				
				PlayerPrefs.Save();

				
				Achievements.AchievementsManager.GetInstance.UpdateMissions(PlayerPrefs.GetInt("MissionsCompleted"));
				Achievements.AchievementsManager.GetInstance.UpdateTimeAchievement();

				// The star result is kept per mode and level only when it beats the stored best.
				int rewardedStarsTemp = GameStatisticsManager.Instance.CalculateRewardedStarts();
				if(rewardedStarsTemp > PlayerPrefs.GetInt("rewards"+GameState.GetInstance.currentGameMode+PlayerPrefs.GetInt("currentLevel"),0)){
					PlayerPrefs.SetInt("rewards"+GameState.GetInstance.currentGameMode+PlayerPrefs.GetInt("currentLevel"),rewardedStarsTemp);
				}
				
				PlayerPrefs.Save();
				
				joystick.SetActive(false);
				adstatus = false;
				onceStatsUpdate = false;
				hintno = UnityEngine.Random.Range (0,hints.Length);
				int level = 0;
				// Cash reward is 60 + 5 * level number; currentLevel 4 gives level 3 and 60 + 5 *
				// 4 = 80, and a currentLevel of 0 is clamped to give 65.
				level = PlayerPrefs.GetInt("currentLevel")-1;
				if(level<0){
					level=0;
				}
				
				randomCash = 60+(5*(level+1));
				
				GameStatisticsManager.Instance.IncrementCash(randomCash);
				Invoke("ShowSuccessRewardImages", 1.0f);
				
				int current = PlayerPrefs.GetInt("currentLevel");
				Debug.Log("Current Success = "+((GameState.AllMissions)current));
				current = current+1;
				// When the next mission is not available, every button on the success panel is
				// hidden and the failed panel is shown with its direct Text children turned off.
				if (GameState.GetInstance.CheckIsGameDownloaded (current) == true) {
					failedPanelObj.SetActive (false);
					endlessPanelObj.SetActive(false);
				} else {
					Button[] bb = succesPanelObj.GetComponentsInChildren<Button> ();
					foreach (Button b in bb) {
						b.gameObject.SetActive (false);
					}
					
					Text[] txt = failedPanelObj.GetComponentsInChildren<Text> ();
					failedPanelObj.SetActive (true);
					foreach (Text t in txt) {
						if (t.transform.parent == failedPanelObj.transform) {
							t.gameObject.SetActive (false);
						}
					}
					
				}

				if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4 ) {
					Debug.Log("Show Martyr Screen");
					StartCoroutine(PlayVideoFromStorage());
				}				
			}//end On Once Status Update

			// Set every frame from hintno, which the once block just redrew.
			hintOnSuccess.text = hints[hintno];
			if (IsHelicopterMission == true) {
				hintOnSuccess.text = hintsHeli[hintno];
			}

			Cursor.lockState = CursorLockMode.Confined;
			
			Cursor.visible = true;
			
			// This lookup is by object name, unlike the tag lookups elsewhere; FPSController is
			// disabled so the player stops moving behind the end screen.
			if(GameObject.Find("Player")){
				GameObject.Find("Player").GetComponent<FPSController>().enabled = false;
			}
			
        }else if(stateGame == GamePlayState.FAILED){
			if(heliController){
				heliController.DisableHudIndicators();
			}
			if (Application.platform == RuntimePlatform.OSXEditor) {
				 if(Input.GetKeyUp(KeyCode.Escape) && adRewardPanel.activeSelf) { 
				 	ButtonClick();
					adRewardPanel.GetComponentInParent<AdRewardPopup>().HidePopup();
				}
			}
			{
				
				if (LevelSoundManager.Instance != null) {
					LevelSoundManager.Instance.PauseBgMusic ();
				}
				
				if(onceStatsUpdate){
					// Tank and helicopter missions get no continue button.
					if(IsTankMission||IsHelicopterMission)
						continueButton.SetActive(false);
					
					Resources.UnloadUnusedAssets();
					MissionFailSound();
					GameStatisticsManager.Instance.TournamentSaveStats();
					
					if(playerObj!=null)
						playerObj.GetComponent<InputControl>().FireUp();
					
					PlayerPrefs.SetInt("EndlessAdsCount",PlayerPrefs.GetInt("EndlessAdsCount",0)+1);
					
					Invoke("ShowInterstitial", 3.0f);
					Invoke("EnableEndScreenButtons", 2.0f);
					int level = 0;
					level = PlayerPrefs.GetInt("currentLevel")-1;
					if(level<0){
						level = 0;
					}
					
					// The integer Random.Range excludes the upper bound, so the failure cash is 10
					// to 20.
					randomCash = UnityEngine.Random.Range (10, 21);
					GameStatisticsManager.Instance.IncrementCash(randomCash);
					
					Invoke("ShowSuccessRewardImages", 1.0f);
					
					hintno = UnityEngine.Random.Range (0,hints.Length);
					onceStatsUpdate = false;
					// Resets the lived count kept by GameStatisticsManager; the success path
					// raises it by one instead.
					GameStatisticsManager.Instance.lived = 0;
					GameStatisticsManager.Instance.UpdateCurrentLevelStatsToTotalStats();
					int currentMissionNumber = MissionDetails.GetInstance.GetMissionNumberFromEnum (GameState.GetInstance.currentMission)-1;
					GameStatisticsManager.Instance.RewardUpdate(health,MissionDetails.GetInstance.missionsList[currentMissionNumber].playerHealth);
					
					PushScores();
					AnalyticsManager.GetInstance.MissionFail();
					AnalyticsManager.GetInstance.MissionFailedTime((int)GameStatisticsManager.Instance.totalTimePlayedCurrentLevel);
					Achievements.AchievementsManager.GetInstance.UpdateTimeAchievement();
					
					miniMap.SetActive(false);
					settingsButton.SetActive(false);
				}
				
				gamePlayPanelObj.SetActive(false);
				HeliCopterControllerInterface.SetActive(false);
				if(tankControllerUI){
					tankControllerUI.SetActive(false);
				}

				pausePanelObj.SetActive(false);
				succesPanelObj.SetActive(false);
				successAdPanelObj.SetActive(false);
				failedPanelObj.SetActive(true);
				failedAdPanelObj.SetActive(true);
				
				// Endless mode swaps the failed panel for the endless panel.
				if(GameController.Instance.isEndless){
					endlessPanelObj.SetActive(true);
					failedPanelObj.SetActive(false);
				}else{
					endlessPanelObj.SetActive(false);
					failedPanelObj.SetActive(true);
				}
				successFailedPanelObj.SetActive(true);
			}
			
			
			gameover = true;
			joystick.SetActive (false);
			

			// The failure reason is chosen in priority order: collateral damage, fuel, sniper,
			// hostage missions, then a random hint.
			if (TooMuchCollateralDemage == true) {
				
				hintOnFailed.text = "Too Much Collateral Damage";
				
			}
			else if(RunOutOfFule == true){
				
				hintOnFailed.text = "You ran out of fule !!!";
				
			}
			
			else if(killedBySniper){
				
				hintOnFailed.text = GameState.GetInstance.GetLocalizedString(sniperKillHint, LocalizationManager.CurrentLanguage); 

			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage||GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage){
				
				hintOnFailed.text = GameState.GetInstance.GetLocalizedString(stealthHint, LocalizationManager.CurrentLanguage);
				
			}else{
				
				hintOnFailed.text = hints[hintno];
				
				if (IsHelicopterMission == true) {
					hintOnFailed.text = hintsHeli[hintno];
				}
				
			}
			
			pauseBtnObj.SetActive(false);
			
			Cursor.lockState = CursorLockMode.Confined;
			
			Cursor.visible = true;
			
			if(GameObject.Find("Player")){
				GameObject.Find("Player").GetComponent<FPSController>().enabled = false;
			}
		}

    	// Backspace restarts the mission in any state, including normal play.
    	if(Input.GetKeyDown(KeyCode.Backspace)) {
			Retry();

		}
	}
	
	
	
	/// <summary>
	/// Restores full opacity along with interactivity; DisableEndScreenButtons uses an alpha of 50
	/// / 255, about 0.2.
	/// </summary>
	private void EnableEndScreenButtons() {
		foreach (GameObject button in endScreenButtons) {
			button.GetComponent<Button>().interactable = true;
			button.GetComponent<Image>().color = new Color(1,1,1,1);
		}
	}
	
	/// <summary>
	/// Restores time before loading the final scene, because timeScale carries over between scenes.
	/// </summary>
	private void GameEndSequence(){
		loadingPanel.SetActive (true);
		
		successFailedPanelObj.SetActive (false);		
		
		Time.timeScale = 1;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("GameComplete");		
	}
	

	private void DisableEndScreenButtons() {
		foreach (GameObject button in endScreenButtons) {
			button.GetComponent<Button>().interactable = false;
			button.GetComponent<Image>().color = new Color(1,1,1,50.0f/255.0f);
		}
	}
	
	bool CheckRateCriteria() {
		return rpScript.RatePopupCriteria();
	}
	
	bool CheckAndShowRatePopup() {
		return rpScript.CheckAndShowPopup();
	}
	
	/// <summary>
	/// Start of the end-screen count-up chain: the images appear now, the texts a second later in
	/// ShowSuccessRewardTexts, and then each number counts up in its own coroutine.
	/// </summary>
	void ShowSuccessRewardImages ()
	{		
		totalCahsOnSuccessImage.gameObject.SetActive(true);
		
		totalQuestsOnSuccessImage.gameObject.SetActive(true);
		totalCashEndlessImage.gameObject.SetActive(true);
		totalQuestsEndlessImage.gameObject.SetActive(true);
		totalKillsEndlessImage.gameObject.SetActive(true);
		totalTimeEndlessImage.gameObject.SetActive(true);
		
		Invoke ("ShowSuccessRewardTexts", 1.0f);
	}

	void ShowSuccessRewardTexts ()
	{

		totalCahsOnSuccessText.gameObject.SetActive(true);
		totalCahsOnSuccessText.text = "0";
		
		totalCashEndlessText.gameObject.SetActive(true);
		totalCashEndlessText.text = "0";

		Debug.Log("randomCash:"+randomCash);
		// The counting sound plays only for amounts above 5 and with effects on; CashCountUp stops
		// it when the count ends.
		if(randomCash>5 && PlayerPrefs.GetInt("soundfx")==1){
			totalCahsOnSuccessText.GetComponent<AudioSource>().Play();
			totalCashEndlessText.GetComponent<AudioSource>().Play();
		}
		
		StartCoroutine(CashCountUp());

		
		totalQuestsOnSuccessText.gameObject.SetActive(true);
		totalQuestsOnSuccessText.text = "0";
		
		totalQuestsEndlessText.gameObject.SetActive(true);
		totalQuestsEndlessText.text = "0";
		StartCoroutine(QuestsCountUp());


		totalKillsEndlessText.gameObject.SetActive(true);
		totalKillsEndlessText.text = "0";
		StartCoroutine(KillsCountUp());
		
		totalTimeEndlessText.gameObject.SetActive(true);
		totalTimeEndlessText.text = "00:00";
		StartCoroutine(TimeCountUp());
	}
	
	/// <summary>
	/// Each step adds 2 seconds, clamped to the total, and waits 0.5 / total seconds; for 60
	/// seconds that is 30 steps of about 0.008 s, and since each wait lasts at least a frame the
	/// count takes about 30 frames.
	/// </summary>
	IEnumerator TimeCountUp(int total =0){
		total += 2;
		total = Mathf.Clamp(total,0,(int)GameStatisticsManager.Instance.totalTimePlayedCurrentLevel);
		yield return new WaitForSeconds(0.5f / GameStatisticsManager.Instance.totalTimePlayedCurrentLevel);
		totalTimeEndlessText.text  = GetTimeString(total);
		if (total < GameStatisticsManager.Instance.totalTimePlayedCurrentLevel) {
			StartCoroutine(TimeCountUp(total));
		}
	}
	
	/// <summary>
	/// Counts kills one per step with a wait of 1 / KilledEnemies, so the whole count takes about
	/// one second.
	/// </summary>
	IEnumerator KillsCountUp(int total =0){
		total++;
		yield return new WaitForSeconds(1.0f / KilledEnemies);
		totalKillsEndlessText.text  = total.ToString();
		// Each step starts a fresh coroutine, so the chain ends once the shown number reaches
		// KilledEnemies.
		if (total < KilledEnemies) {
			StartCoroutine(KillsCountUp(total));
		}
	}
	
	/// <summary>
	/// Counts up to the number of unclaimed achievements, one per step, with the same one-second
	/// pacing as the kill count.
	/// </summary>
	IEnumerator QuestsCountUp(int total =0){
		total++;
		yield return new WaitForSeconds(1.0f / Achievements.AchievementsManager.GetInstance.GetUnclaimedAchievements());
		totalQuestsOnSuccessText.text  = total.ToString();
		totalQuestsEndlessText.text  = total.ToString();
		if (total < Achievements.AchievementsManager.GetInstance.GetUnclaimedAchievements()) {
			StartCoroutine(QuestsCountUp(total));
		}
	}

	/// <summary>
	/// Adds randomCash / 30, clamped to 1 through 6, per step. With 80 the step is 2 and each wait
	/// is 2 / 80 = 0.025 s; the texts go 2, 4 up to 78, and then the last step writes exactly 80.
	/// With 15 the step clamps to 1 and the count ends at 15.
	/// </summary>
	IEnumerator CashCountUp(int total = 0) {

		int addFactor = randomCash / 30;

		addFactor = Mathf.Clamp(addFactor,1,6);

		total += addFactor;

		yield return new WaitForSeconds(addFactor*1.0f/randomCash);

		totalCahsOnSuccessText.text  = total.ToString();
		totalCashEndlessText.text  = total.ToString();

		if (total < randomCash-addFactor) {
			StartCoroutine(CashCountUp(total));
		} else {
			total = randomCash;
			totalCahsOnSuccessText.text  = total.ToString();
			totalCahsOnSuccessText.GetComponent<AudioSource>().Stop();
			totalCashEndlessText.text  = total.ToString();
			totalCashEndlessText.GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// When ads are not turned off, a failure always shows the forced interstitial; a success shows
	/// the video ad on non-Android platforms if one is ready, and the interstitial on Android.
	/// </summary>
	private void ShowInterstitial() {
		int curentLvl = PlayerPrefs.GetInt("currentLevel");
		if (PlayerPrefs.GetInt("NoAds", 0) == 0) { 

			if(stateGame == GamePlayState.FAILED) {
				Debug.Log("SHOWING ADMOB AD");
				AdsManagerRG.Instance.AdmobShowForceInterstitial();
		    } else if(Application.platform != RuntimePlatform.Android) {
				Debug.Log("SHOWING UNITY AD");
				if(AdsManagerRG.Instance.UnityAdAvailable("video"))
					AdsManagerRG.Instance.UnityShowAd("video");

			}else{
				Debug.Log("SHOWING ADMOB AD");
				AdsManagerRG.Instance.AdmobShowForceInterstitial();
		    }

		}
        Invoke("EnableEndScreenButtons",2.0f);
	}

	public void SwitchRewardOff(){
		rewardParent.SetActive(false);
	}

	/// <summary>
	/// Without a stored user name it only logs; otherwise it creates an object that survives scene
	/// loads and carries PushStatsWebService, one per call.
	/// </summary>
	public void PushScores(){
		if(PlayerPrefs.GetString("userNameGooglePlay",string.Empty) == string.Empty){
			Debug.Log("USER NOT REGISTERED TO GOOGLE PLAY");
		}else{
			GameObject pushScore = new GameObject();
			pushScore.name = "PushScores";
			pushScore.AddComponent<PushStatsWebService>();
			DontDestroyOnLoad(pushScore);
		}
	}


	//giftbox games block
	public void VanishGift()
	{


		// shouldVanishGift turns true only two seconds after a prize is shown, so a dismiss before
		// then does nothing.
		if(shouldVanishGift)
		{
			canvas.GetComponent<Animator>().enabled = false;
			

			completeFade.SetActive(false);
		
		GiftBox.SetActive(false);
			
		gift1Ray.SetActive(false);
		gift1.SetActive(false);
		gift2Ray.SetActive(false);
		gift2.SetActive(false);
		gift3Ray.SetActive(false);
		gift3.SetActive(false);	
		}
	
	}
	
	/// <summary>
	/// Opens the gift box and picks the prize; the integer Random.Range(1, 4) gives 1, 2 or 3, and
	/// the award follows 0.1 s of scaled time later.
	/// </summary>
	public void TrigGift()
	{
		shouldVanishGift = false;
		

		completeFade.SetActive(true);
		
		
		
		
		boxNumber=UnityEngine.Random.Range(1,4);
		
		
		
		GiftBox.SetActive(true);


		Invoke("GiftBoxAward", 0.1f);
			
		
		
	}
	
	/// <summary>
	/// Box 1 adds one grenade and box 2 adds 5, 10 or 15 medals; both write to storage. Box 3 adds
	/// one armor. The shown count is read back from storage after each change.
	/// </summary>
	public void GiftBoxAward()
	{
		canvas.SetActive(true);

		
		
			if(boxNumber==1)
		{
			gift1Ray.SetActive(true);
			gift1.SetActive(true);
			
			int grenNum = 1;
			
			PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + grenNum);

			grenadeCount.text = grenNum.ToString()+"X";

			GrenText.text = PlayerPrefs.GetInt("Grenades").ToString();
		
		}
		
		
		else if(boxNumber==2)
			{
			gift2Ray.SetActive(true);
			gift2.SetActive(true);
				
				int mdlCount = UnityEngine.Random.Range (1, 4) * 5;
				
				GameStatisticsManager.Instance.totalMedals += mdlCount;
				
				medalCount.text = mdlCount.ToString()+"X";
				GameStatisticsManager.Instance.SaveStats();
				// Reads the medal total from the same key InjectionWithMedals writes.
				totalMedalsText.text = PlayerPrefs.GetInt("StatstotalMedals").ToString();
			}
			
		else if(boxNumber==3)
		{
			gift3Ray.SetActive(true);
			gift3.SetActive(true);
			
			
			int armNum = 1;
			
			PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + armNum);
			armorCount.text = armNum.ToString()+" Left";
			ArmorText.text = PlayerPrefs.GetInt("HasArmor").ToString();
			
		}

		Invoke("EnableVanishGift", 2.0f);

	}

	private void EnableVanishGift()
	{
		shouldVanishGift = true;
	}

	public void IncrementGrenades(int grenadeAmount){
		
		PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + grenadeAmount);
		
		grenadeCount.text = grenadeAmount.ToString()+"X";
		
		GrenText.text = PlayerPrefs.GetInt("Grenades").ToString();
	}
	
	/// <summary>
	/// Like IncrementArmorAndEquip, but asks the player to refresh armor pricing instead of
	/// equipping.
	/// </summary>
	public void IncrementArmor(int armorAmount){
		
		PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + armorAmount);
		armorCount.text = armorAmount.ToString()+" Left";
		ArmorText.text = PlayerPrefs.GetInt("HasArmor").ToString();
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().UpdateArmorPricing();
	}

	public void IncrementArmorAndEquip(int armorAmount){
		
		PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + armorAmount);
		armorCount.text = armorAmount.ToString()+" Left";
		ArmorText.text = PlayerPrefs.GetInt("HasArmor").ToString();
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().EquipArmor();
	}
	
	/// <summary>
	/// Pause the game and unable the input controller
	/// </summary>
	public void PauseBtn ()
	{ 
		// Pausing is ignored until the mission has begun; afterwards the PAUSE branch of Update
		// draws the panel.
		if (GameController.Instance.missionBegun) {
			
			AdsManagerRG.Instance.AdmobShowBanner ();
	
			pauseBtnObj.SetActive(false);
			
			joystick.SetActive (false);
			
			gameover = true;	
			
			resume = false;
			
			pause = true; 
	
			stateGame = GamePlayState.PAUSE;
			
			// A fresh hint is drawn for each pause.
			hintno = UnityEngine.Random.Range (0,hints.Length);
			
			miniMap.SetActive (false);
	
			FreezeTime ();
			
			// Only the helicopter mission has heliController set, so only it hides its HUD markers
			// and mutes the voice-over; Resume undoes both.
			if (heliController != null) {
				heliController.DisableHudIndicators (); 
				
				LevelSoundManager.Instance.MuteVoiceOverAudioSource ();
			}

		}
	}
	
	void FreezeTime() {
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Opens the settings and freezes the game
	/// </summary>
	public void SettingsButton ()
	{
		// Unlike PauseBtn this has no missionBegun check, so settings can open before the mission
		// starts.
		if(IsHelicopterMission && heliController.CurrentHelliCameraIndex == HelicopterController.HelliCameras.CockpitCamera){
			heliController.hudIndicators.SetActive(false);
		}
		
		GameController.Instance.minimap.SetActive (false);
		
		settingsButton.SetActive(false);

		joystick.SetActive (false);
		
		gameover = true;	
		
		resume = false;
		
		pause = true; 

		stateGame = GamePlayState.SETTINGS;
		
		FreezeTime ();
	}
	
	
	/// <summary>
	/// Closes settings and applies the new sensitivities; for the helicopter it also copies the
	/// gyro and engine values and the guided-missile choice, which is on when the key is missing.
	/// </summary>
	public void SettingDone ()
	{
		if (LevelSoundManager.Instance != null) {
			LevelSoundManager.Instance.ResumeBgMusic ();
		}
		
		GameController.Instance.minimap.SetActive (true);
		
		settingsButton.SetActive(true);
		

		
		gameover = false;	
		
		Time.timeScale = 1;	
		
		resume = true;
		
		pause = false;	
		
		stateGame = GamePlayState.GAME;
		
		SensitivityManager.Instance.SetSensitivities ();
		
		if (IsHelicopterMission == true) {
			if(heliController.CurrentHelliCameraIndex == HelicopterController.HelliCameras.CockpitCamera){
				heliController.hudIndicators.SetActive (true);
			}
			
			HeliCopterControllerInterface.SetActive (true);
			
			if (heliController != null) {
				heliController.EnableHudIndicators ();				
				heliController.HellicopterSpeedMultiplyerForJoyStick = SensitivityManager.Instance.gyrosensitivity;
				heliController.ForwardForce = SensitivityManager.Instance.enginePowersensitivity;
				if (PlayerPrefs.GetInt ("guided", 1) == 1) {
					heliController.IsGuidedMissileSystemOn = true;
				} else {
					heliController.IsGuidedMissileSystemOn = false;
				}
			}
		
		}
		if(IsTankMission && tankControllerUI){
			tankControllerUI.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Leaves pause or settings: restores time and music, shows the buttons and minimap, and stores
	/// the sensitivity values.
	/// </summary>
	public void Resume ()
	{
		AdsManagerRG.Instance.AdmobHideBanner ();
		
		if (LevelSoundManager.Instance != null) {
			LevelSoundManager.Instance.ResumeBgMusic ();
		}
		
		settingsButton.SetActive(true);
		
		pauseBtnObj.SetActive(true);
		
		gameover = false;	
		
		Time.timeScale = 1;	
		
		resume = true;
		
		pause = false;	
		
		miniMap.SetActive (true);
		stateGame = GamePlayState.GAME;
		
		
		
		SensitivityManager.Instance.saveSensitivity (); 
		if (IsHelicopterMission == true) { 

			LevelSoundManager.Instance.UnMuteVoiceOverAudioSource ();
			if (heliController && heliController.CurrentHelliCameraIndex == HelicopterController.HelliCameras.CockpitCamera) {

				heliController.EnableHudIndicators ();
			}
			
			HeliCopterControllerInterface.SetActive (true);
		}
		if(IsTankMission && tankControllerUI){
			tankControllerUI.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Saves the player's position and the current wave in GameState and marks a saved restart
	/// before reloading. The ad call runs after the load request, which Unity completes on the next
	/// frame.
	/// </summary>
	public void RetrySaved(){
		GameState.GetInstance.overridePlayerPosition = fpsPlayer.transform.position;
		GameState.GetInstance.overrideCurrentWaveIndex = GameController.Instance.currentWaveIndex;
		GameState.GetInstance.missionStartStatus = GameState.MissionStartStatus.mss_SavedRestart;

		RetryFunctionality();
		//Time to Ad
		if (AdsManagerRG.Instance.UnityRewardedAdAvailable("rewardedVideo")) {
			AdsManagerRG.Instance.UnityShowRewardedAd(GameState.AdRewardType.none,"rewardedVideo",0);
		}
	}

	public void Retry ()
	{
		// A normal restart reloads the scene without the saved position and wave.
		GameState.GetInstance.missionStartStatus = GameState.MissionStartStatus.mss_NormalRestart;

		RetryFunctionality();
	}

	/// <summary>
	/// Restores timeScale before loading because it carries over between scenes; the tutorial uses
	/// a fixed scene name, and other missions look up theirs by enum value.
	/// </summary>
	public void RetryFunctionality(){
		loadingPanel.SetActive (true);
		successFailedPanelObj.SetActive (false);
		
		GUIManagerInGame.gamestart = true;
		
		Time.timeScale = 1;
		
		if(GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial) {
			string sceneName = GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission);
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
		}else {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Tutorial");
		}
	}
	
	public void Menu ()
	{ 
		loadingPanel.SetActive (true);
		successFailedPanelObj.SetActive (false);
		
		
		GameState.GetInstance.isInTutorial = false;
		GUIManagerInGame.gamestart = true;
		
		Time.timeScale = 1;
		if(GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial) {
			Debug.LogWarning("turning on OPenMission:"+GameState.GetInstance.openMissionScreen);
		}
		// Loads the same menu scene as LoadMenuScene through the older Application.LoadLevel call.
		Application.LoadLevel ("Menu 1");
	}
	
	/// <summary>
	/// Levels are 1-based, legendary ones numbered after the heroic ones; after lastMission the
	/// game ends. The mission enum is set before going through the video scene.
	/// </summary>
	public void Next ()
	{
		loadingPanel.SetActive (true);
		successFailedPanelObj.SetActive (false);
		
		GameState.GetInstance.isInTutorial = false;
		
		string sceneName = "PeocharScene";


		// In Legendary with 20 heroic missions and currentLevel 23, first is 20 and current
		// becomes 3 and then 4; if 4 is within lastMission, currentLevel is saved as 24 and
		// currentMission becomes missionsList index 3.
		int first = GameState.GetInstance.currentGameMode == GameState.GameMode.Legendary.ToString() ? GameState.GetInstance.totalMissionsHeroic : 0;
		int current=PlayerPrefs.GetInt("currentLevel")-first;
		Debug.Log("Current Level= "+((GameState.AllMissions)current));
		current=current+1;
		if(current > GameState.GetInstance.lastMission){
			GameEndSequence();
			return;
		}
		Debug.Log("Next = "+((GameState.AllMissions)current));

		sceneName = GameState.GetInstance.SceneName(current);

		PlayerPrefs.SetInt("currentLevel", current+first);
		
		GUIManagerInGame.gamestart = true;

		Time.timeScale = 1;

		GameState.GetInstance.currentMission = MissionDetails.GetInstance.missionsList[current-1].enumValue;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("VideoSceneGameplay");
	}


	

	
	/// <summary>
	/// Waits three scaled seconds before declaring success; a failure in that window leaves the
	/// state alone, and since calledOnce is already false, success is not tried again.
	/// </summary>
	IEnumerator waitforSuccess(){
		
		
		yield return new WaitForSeconds(3f);

		if(GUIManagerInGame.missionfailed==false){

			GUIManagerInGame.resume=false;
			
			GUIManagerInGame.missionSuccess=true;
			
			GUIManagerInGame.missionfailed=false;
			
			stateGame = GamePlayState.SUCCESS;
		}

	}	

	/// <summary>
	/// Declares success at once, with the same failure check as waitforSuccess.
	/// </summary>
	IEnumerator waitforSuccess2()
	{
		
		if(GUIManagerInGame.missionfailed==false){
			GUIManagerInGame.resume=false;
			
			GUIManagerInGame.missionSuccess=true;
			
			GUIManagerInGame.missionfailed=false;
			
			stateGame = GamePlayState.SUCCESS;
		}
		
		yield return null;
	}
	

	
	void resetAdds(){

		
		onceCall = true;
		
	}
	/// <summary>
	/// Any value other than 1, including an unset 0, switches effects on.
	/// </summary>
	public void SoundOnOff(){

			if(PlayerPrefs.GetInt("soundfx")==1){
				PlayerPrefs.SetInt("soundfx",2);
				soundOnTexture.SetActive(false);
				soundOffTexture.SetActive(true);
				LevelSoundManager.Instance.SoundFxOff();

			}else{
				PlayerPrefs.SetInt("soundfx",1);
				soundOnTexture.SetActive(true);
				soundOffTexture.SetActive(false);
				LevelSoundManager.Instance.SoundFxOn();
	
			}
	}
	
	//Handles Game Over screen stats//Completion status
	public void GameOverStats(int headShotsCount, int accuracyCount, int longestShot, int bonusPoints){
		tempStatsVal[0] = (float)headShotsCount/((float)GameController.enemiesShouldDie);
		tempStatsVal[1] = accuracyCount/100.0f;
		tempStatsVal[2] = longestShot/100.0f;
		
		if(stateGame == GamePlayState.SUCCESS){
			bonusPoints = (int)((tempStatsVal[0]/2 + tempStatsVal[1]/2) * (maxBonusPoints));
			tempStatsVal[3] = (float)bonusPoints/(float)maxBonusPoints;
			GameStatisticsManager.Instance.GiveBonusPts(bonusPoints);
		}else{
			bonusPoints = 0;
			tempStatsVal[3] = 0.0f;
		}
		
		tempStatsOrignal[0] = headShotsCount;
		tempStatsOrignal[1] = accuracyCount;
		tempStatsOrignal[2] = longestShot;
		tempStatsOrignal[3] = bonusPoints;


		StartCoroutine(UpdateStats());
	}
	
	/// <summary>
	/// Steps a fraction by 0.05 every 0.1 scaled seconds, about two seconds in all. Float rounding
	/// can stop the loop just short of 1, so the final assignments write the exact values.
	/// </summary>
	IEnumerator UpdateStats(){
		
		float i = 0.0f;
		while(i<=1.0f){
			
			
			headShotGameOverText.text = ((int)(tempStatsOrignal[0] * i)).ToString();
			accuracyGameOverText.text = ((int)(tempStatsOrignal[1] * i)).ToString() + "%";
			longestShotGameOverText.text = ((int)(tempStatsOrignal[2] * i)).ToString() + "m";
			BonusPointsGameOverText.text = "+" + ((int)(tempStatsOrignal[3] * i)).ToString();
			
			
			for(int j=0;j<4;j++){
				statsBar[j].value = tempStatsVal[j] * i;
			}
			
			yield return new WaitForSeconds(0.1f);
			i+=0.05f;
		}
		
		headShotGameOverText.text = tempStatsOrignal[0].ToString();
		accuracyGameOverText.text = tempStatsOrignal[1].ToString() + "%";
		longestShotGameOverText.text = tempStatsOrignal[2].ToString() + "m";
		BonusPointsGameOverText.text = "+" + tempStatsOrignal[3].ToString();
		
		for(int j=0;j<4;j++){
			statsBar[j].value = tempStatsVal[j];
		}
	}
	
	
	/// <summary>
	/// Splits whole seconds into minutes and seconds, padding each to two digits when under 10; 125
	/// gives "02:05", and 600 gives "10:00". Minutes of 100 or more print with three digits.
	/// </summary>
	public string GetTimeString(int timeTkn){
		int timeInMinutes = (timeTkn / 60);
		int timeInSeconds = (timeTkn % 60);
		
		if (timeInSeconds < 10 && timeInMinutes < 10) {
			timeString = "0" + timeInMinutes.ToString() + ":0"
				+ timeInSeconds.ToString();
		} else if (timeInSeconds > 9 && timeInMinutes < 10) {
			timeString = "0" + timeInMinutes.ToString() + ":"
				+ timeInSeconds.ToString();
		} else if (timeInSeconds < 10 && timeInMinutes > 9) {
			timeString = timeInMinutes.ToString() + ":0"
				+ timeInSeconds.ToString();
		} else {
			timeString = timeInMinutes.ToString() + ":"
				+ timeInSeconds.ToString();
		}
		return timeString;
	}
	
	public void EnableSuicideWarning(bool enable){
		suicideAttackWarning.SetActive(enable);
	}

	public void SetSuicideWarningTypeAttack(bool isAttack){
		if (isAttack) {
			attackWarning.SetActive(true);
			rangeWarning.SetActive(false);
		}else{
			rangeWarning.SetActive(true);
			attackWarning.SetActive(false);
		}
	}

	/// <summary>
	/// Invoke counts scaled time, so this does not fire while the game is frozen.
	/// </summary>
	public void DisableWarningAfterDelay(float sec){
		Invoke("DisableSuicideWarning",sec);
	}

	/// <summary>
	/// Hides the warning only if the range variant is showing; an attack warning shown since then
	/// stays.
	/// </summary>
	private void DisableSuicideWarning(){
		if(rangeWarning.activeSelf){
			suicideAttackWarning.SetActive(false);
		}
	}

	/// <summary>
	/// Activates the parent of the gameplay panel; whether the panel itself shows is still decided
	/// each frame by Update.
	/// </summary>
	public void EnableGameUI(){
		stateGame = GUIManagerInGame.GamePlayState.GAME;
		
		if (IsTankMission == false) {
			gamePlayPanelObj.transform.parent.gameObject.SetActive(true);
		}else if(tankControllerUI){
			tankControllerUI.SetActive(true);
		}
		
		joystick.gameObject.SetActive(true);
	}

	public void DisableGameUI(){
		// EMPTY has no branch in Update, so HUD refresh, the end checks and the level timer stop
		// until EnableGameUI sets GAME again.
		stateGame = GUIManagerInGame.GamePlayState.EMPTY;
		
		gamePlayPanelObj.transform.parent.gameObject.SetActive(false);
		
		if(tankControllerUI){
			tankControllerUI.SetActive(false);
		}
		
		joystick.gameObject.SetActive(false);
	}

	public void LeaderBoardButton(){
		// This checks only that the name key exists, while PushScores also treats an empty stored
		// name as not signed in.
		if (PlayerPrefs.HasKey("userNameGooglePlay")){
			leaderBoardMenu.SetActive(true);
			if(GameState.GetInstance.currentGameMode == GameState.GameMode.Heroic.ToString()){
				GetLeaderboardWebService.Instance.HeroicClicked();
			}else{
				GetLeaderboardWebService.Instance.LegendaryClicked();
			}
		}else{
			GooglePlayServicesManager.Instance.Login(true);
		}

	}

	public void LeaderBoardBack(){
		leaderBoardMenu.SetActive(false);
	}

	public void WatchVideoForGiftBox(){
		// Set before the ad plays so Update hides the offer at once; TrigGift is passed as the
		// callback for the ad.
		giftBoxVideoAvailed = true;
		AdsManagerRG.Instance.UnityShowRewardedAd(GameState.AdRewardType.none,"rewardedVideo",0,TrigGift);
	}

	//Injection
	public void DisableInjection(){
		injectionPanel.SetActive(false);
	}

	/// <summary>
	/// Offers the recovery kit once per scene: by rewarded video when one is ready, otherwise by
	/// medals only when the player has more than injectionPrice, so 21 medals are needed at a price
	/// of 20.
	/// </summary>
	public void EnableInjection(){
		if(injectionAlreadyShown)
			return;
		
		if (AdsManagerRG.Instance.UnityRewardedAdAvailable("rewardedVideo")) {
			injectionPanel.SetActive(true);
			injectionButtonAds.SetActive(true);
			injectionButtonMedals.SetActive(false);
			injectionAlreadyShown = true;
			powerUpNotifier.GetComponent<PowerUpNotifier>().Picked("Health Low! Use Recovery Kit!");
		}else if(GameStatisticsManager.Instance.totalMedals>injectionPrice){
			injectionPanel.SetActive(true);
			injectionButtonAds.SetActive(false);
			injectionButtonMedals.SetActive(true);
			injectionAlreadyShown = true;
			ObjectivesManager.Instance.ShowNotificiationAlert("Health Low! Use Recovery Kit!", 0);
		}
	}
	
	public void InjectionWithAds(){
		showInjectionAd = true;
		injectionPanel.SetActive(false);
		// Heals 150 at once, before any ad plays.
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().HealPlayer(150.0f);
		ObjectivesManager.Instance.ShowNotificiationAlert("Health Recovered! Ad will show at end.", 0);
	}
	
	/// <summary>
	/// Takes the price from the medal total and writes it to storage right away.
	/// </summary>
	public void InjectionWithMedals(){
		injectionPanel.SetActive(false);
		GameStatisticsManager.Instance.totalMedals-= injectionPrice;
		PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
		PlayerPrefs.Save();
		GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().RecoveryKitCalled();
		ObjectivesManager.Instance.ShowNotificiationAlert("Health Recovered!",0);
	}

	public void FailMissionWithWait(float sec){
		StartCoroutine(FailMissionIn(sec));
	}
	
	/// <summary>
	/// Waits in scaled time, then sets the static failed flags, which a pending waitforSuccess
	/// checks, and switches to FAILED so Update runs the failure path.
	/// </summary>
	IEnumerator FailMissionIn(float secs){
		yield return new WaitForSeconds(secs);
		
		GUI_Controller.resume=false;
		
		GUI_Controller.missionfailed=true;
		
		GUIManagerInGame.missionfailed=true;
		
		stateGame = GUIManagerInGame.GamePlayState.FAILED;
	}

	public void AnimateLowHealth(){
		healthCounter.GetComponent<Animator>().enabled = true;
	}

	public void DeAnimateLowHealth(){
		healthCounter.GetComponent<Animator>().enabled = false;
	}

	/// <summary>
	/// The same kill test most missions use in CheckMissionEndStatus.
	/// </summary>
	public bool AllKilled(){
		return KilledEnemies >= GameController.enemiesShouldDie;
	}



	/// <summary>
	/// Opens the airstrike designator only when airstrikes remain; it hides the HUD and gameplay
	/// panels and turns off the weapon camera so only the scope view renders.
	/// </summary>
	public void EnableLaserDesignaterView(){
		if(GameController.Instance.airstrikeLeft>0){
			miniMap.SetActive(false);
			laserDesignatorScope.SetActive(true);
			HUD.SetActive(false);
			gamePlayPanelObj.SetActive(false);
			if(tankControllerUI){
				tankControllerUI.SetActive(false);
			}
			laserDesignatorScope.GetComponent<LaserDesignator>().OpenDesignator();
			fpsPlayer.weaponCamera.GetComponent<Camera>().enabled = false;
		}
	}

	/// <summary>
	/// Restores the view; the tank mission gets its tank controls back instead of the gameplay
	/// panel.
	/// </summary>
	public void DisableLaserDesignaterView(){
		miniMap.SetActive(true);
		laserDesignatorScope.SetActive(false);
		HUD.SetActive(true);
		if(IsTankMission==false){
			gamePlayPanelObj.SetActive(true);
		}else if(tankControllerUI){
			tankControllerUI.SetActive(true);
		}
		fpsPlayer.weaponCamera.GetComponent<Camera>().enabled = true;
	}
}
