/*
 * Drives the settings screen. Each toggle flips an int in PlayerPrefs and shows the matching on or
 * off texture, and Start restores those textures from the stored values. Toggles play a click
 * through the attached AudioSource only while soundfx is 1. Graphics quality is staged:
 * GraphicsHighLow flips only GraphicsFlagValue, and backToMainMenu compares it with the stored
 * Quality. If the two differ, it shows a loading panel and Update applies the change about half a
 * second later before returning through GUIManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingsManager : MonoBehaviour
{
	static SettingsManager instance;																																	

	public static SettingsManager Instance {
		get { return instance; }
	}

	void Awake ()
	{
		// Each Awake overwrites instance, so the property returns the manager that woke most
		// recently.
		instance = this;
	}
	public GameObject settingspanel, selectlanguageButton, languagespanel;
	public GameObject loadingPanel;
	public Text loadingText;
	
	
	
	AudioClip btnClick;

	public GameObject bgmusic;

	public GameObject miniMapOnTexture, miniMapOffTexture, JoyStickTexture, GyroscopeTexture, soundOnTexture, soundOffTexture, musicOnTexture, musicOffTexture, autoFireOnTexture, autoFireOffTexture, autoTexture, guidedTexture, graphicsLowTexture, graphicsHighTexture;

	
	
	bool shouldExceute = false;
	float qualityTimer = 0.0f;
	public HelicopterController Heli;
	// Use this for initialization
	void Start ()
	{

		if (GUIManager.Instance) {
			btnClick = GUIManager.Instance.btnClick;
		}
		
		
		
		
		// The minimap value is forced to 1 on every start.
		PlayerPrefs.SetInt ("minimap", 1);

		// A missing or 0 soundfx value is stored as 1, meaning on; SoundOnOff stores 2 for off, so
		// 0 never means off.
		if (PlayerPrefs.GetInt ("soundfx") == 0) {
			
			PlayerPrefs.SetInt ("soundfx", 1);
		}

		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			
			soundOnTexture.SetActive (true);
			soundOffTexture.SetActive (false);
		} else {
			
			soundOnTexture.SetActive (false);
			soundOffTexture.SetActive (true);
		}


	
		// Music follows the same scheme: 0 or unset becomes 1 (on), and 2 is off.
		if (PlayerPrefs.GetInt ("music") == 0) {


			PlayerPrefs.SetInt ("music", 1);
		}
		
		if (PlayerPrefs.GetInt ("music") == 1) {
			
			musicOffTexture.SetActive (false);
			musicOnTexture.SetActive (true);
			if (bgmusic != null) {
				bgmusic.SetActive (true);
			}
		} else {
			
			musicOffTexture.SetActive (true);
			musicOnTexture.SetActive (false);
			if (bgmusic != null) {
				bgmusic.SetActive (false);
			}
		}

		// The gyroScope and guided settings use HasKey rather than a test for 0, because 0 is
		// their stored off value; an unset key defaults to 1.
		if (PlayerPrefs.HasKey ("gyroScope") == false) {			
			PlayerPrefs.SetInt ("gyroScope", 1);
		}
		if (PlayerPrefs.GetInt ("gyroScope") == 1) {
			
			GyroscopeTexture.SetActive (true);
			JoyStickTexture.SetActive (false);
			
	
		} else {
			GyroscopeTexture.SetActive (false);
			JoyStickTexture.SetActive (true);
		}

		if (PlayerPrefs.HasKey ("guided") == false) {			
			PlayerPrefs.SetInt ("guided", 1);
		}
		if (PlayerPrefs.GetInt ("guided") == 1) {
			
			guidedTexture.SetActive (true);
			autoTexture.SetActive (false);
			
			
		} else {
			guidedTexture.SetActive (false);
			autoTexture.SetActive (true);
		}

		// Quality 1 means low (quality level 0), and anything else means high (level 1);
		// GraphicsFlagValue is raised to 1 here so that it starts equal to a stored Quality of 0
		// or 1.
		if (PlayerPrefs.GetInt ("Quality") == 1) {
			
			graphicsLowTexture.SetActive (true);
			graphicsHighTexture.SetActive (false);
			QualitySettings.SetQualityLevel (0);
			GraphicsFlagValue = 1;
			
		} else {
			graphicsLowTexture.SetActive (false);
			graphicsHighTexture.SetActive (true);
			QualitySettings.SetQualityLevel (1);
			
		}

		// No default is written for autofire; an unset key reads as 0 and shows off.
		if (PlayerPrefs.GetInt ("autofire") == 0) {
			autoFireOffTexture.SetActive (true);
			autoFireOnTexture.SetActive (false);
		} else {
			
			autoFireOffTexture.SetActive (false);
			autoFireOnTexture.SetActive (true);
		}
	}
	public void MiniMapOnOff ()
	{
	}
	/// <summary>
	/// gyroScope 1 shows the gyroscope texture and 0 shows the joystick texture; only the
	/// preference and the textures change here.
	/// </summary>
	public void HeliControlJoystickOrGyroscope ()
	{
		
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		if (PlayerPrefs.GetInt ("gyroScope") == 1) {
			PlayerPrefs.SetInt ("gyroScope", 0);
			GyroscopeTexture.SetActive (false);
			JoyStickTexture.SetActive (true);
			

		} else {
			PlayerPrefs.SetInt ("gyroScope", 1);
			GyroscopeTexture.SetActive (true);
			JoyStickTexture.SetActive (false);
		}
		
		
		
		
	}

	public void SoundOnOff ()
	{
		
		// The click below is tested after the toggle, so turning sound on plays it and turning
		// sound off does not.
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			PlayerPrefs.SetInt ("soundfx", 2);
			soundOnTexture.SetActive (false);
			soundOffTexture.SetActive (true);
			if (LevelSoundManager.Instance) {
				LevelSoundManager.Instance.SoundFxOff ();
			}
		} else {
			PlayerPrefs.SetInt ("soundfx", 1);
			soundOnTexture.SetActive (true);
			soundOffTexture.SetActive (false);
			if (LevelSoundManager.Instance) {
				LevelSoundManager.Instance.SoundFxOn ();
			}
		}
		
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		
		
	}
	public void MusicOnOff ()
	{
		
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		
		// When music is on (1), this branch stores 2, hides bgmusic and calls MusicOff; the else
		// branch restores 1 and calls MusicOn. The LevelSoundManager calls are skipped when no
		// instance exists.
		if (PlayerPrefs.GetInt ("music") == 1) {
			
			if (LevelSoundManager.Instance) {
				
				LevelSoundManager.Instance.PlayBackGroundMusic ();
				
			}
				PlayerPrefs.SetInt ("music", 2);
			musicOffTexture.SetActive (true);
			musicOnTexture.SetActive (false);
			if (bgmusic != null) {
				bgmusic.SetActive (false);
			}
			
			if (LevelSoundManager.Instance) {
				LevelSoundManager.Instance.MusicOff ();
			}
		} else {
			if (LevelSoundManager.Instance) {
				LevelSoundManager.Instance.StopBackGroundMusic ();
			}
			
			PlayerPrefs.SetInt ("music", 1);
			musicOnTexture.SetActive (true);
			musicOffTexture.SetActive (false);
			if (bgmusic != null) {
				bgmusic.SetActive (true);
			}
			
			if (LevelSoundManager.Instance) {
				LevelSoundManager.Instance.MusicOn ();
			}
		}
		
	}

	public void AutoFireOnOff ()
	{
		
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		if (PlayerPrefs.GetInt ("autofire", 0) == 0) {
			
		}
		
		// An unset autofire key reads as 0, so the first tap turns autofire on.
		if (PlayerPrefs.GetInt ("autofire", 0) == 0) {
			
			
			PlayerPrefs.SetInt ("autofire", 1);
			autoFireOnTexture.SetActive (true);
			autoFireOffTexture.SetActive (false);
		} else {
			
			
			PlayerPrefs.SetInt ("autofire", 0);
			autoFireOffTexture.SetActive (true);
			autoFireOnTexture.SetActive (false);
		}
		
		
		
		
	}

	public void HeliControlAutoOrGuided ()
	{
		
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		if (PlayerPrefs.GetInt ("guided") == 1) {
			PlayerPrefs.SetInt ("guided", 0);
			guidedTexture.SetActive (false);
			autoTexture.SetActive (true);
		} else {
			PlayerPrefs.SetInt ("guided", 1);
			guidedTexture.SetActive (true);
			autoTexture.SetActive (false);
		}
	}
	/// <summary>
	/// Holds the staged graphics choice; Start seeds it from Quality and backToMainMenu compares it
	/// with Quality. Toggling it alone changes only the textures.
	/// </summary>
	public int GraphicsFlagValue = 0;
	//1 :Low
	//0 :High
	public void GraphicsHighLow ()
	{
		if (PlayerPrefs.GetInt ("soundfx") == 1) {
			if (GetComponent<AudioSource> ())
				GetComponent<AudioSource> ().PlayOneShot (btnClick);
		}
		// Only the values 0 and 1 flip, and any other value is left as it is; nothing is written
		// to PlayerPrefs or QualitySettings here.
		if (GraphicsFlagValue == 0) {
			GraphicsFlagValue = 1;
		} else if(GraphicsFlagValue == 1) {
			GraphicsFlagValue = 0;
		}
		if (GraphicsFlagValue == 0) {
			
			graphicsLowTexture.SetActive (false);
			graphicsHighTexture.SetActive (true);

		} else if(GraphicsFlagValue == 1) {
			
			graphicsLowTexture.SetActive (true);
			graphicsHighTexture.SetActive (false);

		}
	}




	public void backToMainMenu ()
	{


		// If the staged flag equals the stored Quality, there is nothing to apply and the menu
		// returns at once. Otherwise both timers are reset, so Update applies the change after 0.5
		// s and hides the panel after 1 s.
		if (GraphicsFlagValue != PlayerPrefs.GetInt ("Quality")) {
			qualityTimer = 0.0f;
			shouldExceute = true;
			timeToSwitchOffLoadingScreen = 0f;
			loadingPanel.SetActive(true);
		} else {
			GUIManager.Instance.BackFromSettings();
		}
	}



	public void LanguagesButtonTap ()
	{
		settingspanel.SetActive (false);

		languagespanel.SetActive (true);
	}

	public void OnSensitivityValueChanged (Slider slider)
	{
		// If the scene has no HelicopterController, FindObjectOfType returns null and this
		// assignment throws.
		FindObjectOfType<HelicopterController> ().HellicopterSpeedMultiplyerForJoyStick = slider.value;
	}




	public void selectLanguage (Text language)
	{
        I2.Loc.LocalizationManager.CurrentLanguage = language.text;
	
		// The language panels are closed only on the first pick; after that, firstTimeLanguage is
		// 1 and later picks just change the language.
		if (PlayerPrefs.GetInt ("firstTimeLanguage", 0) == 0) {
			GUIManager.Instance.languageSelectionParent.SetActive (false);
			GUIManager.Instance.languageSelectionBlocker.SetActive (false);
		}
		PlayerPrefs.SetInt ("firstTimeLanguage", 1);
		
	}

	
	public float timeToSwitchOffLoadingScreen = 0f;
	public float timeToStartSetting = 0;

	void Update ()
	{
		// Unscaled time keeps both timers running even while timeScale is 0.
		timeToSwitchOffLoadingScreen += Time.unscaledDeltaTime;
		if (timeToSwitchOffLoadingScreen > 1f) {
			if (loadingPanel.activeInHierarchy) {
				loadingPanel.SetActive (false);
			}
		}
		qualityTimer += Time.unscaledDeltaTime;
		// Update toggles the stored Quality instead of copying the flag. Because backToMainMenu
		// arms this only when the two differ and both are 0 or 1, the toggle lands on the staged
		// value; for example, stored 0 with flag 1 becomes Quality 1 and level 0.
		if (shouldExceute && qualityTimer > 0.5f) {
			shouldExceute=false;
			if (PlayerPrefs.GetInt ("Quality") == 0) {
				PlayerPrefs.SetInt ("Quality", 1);
				loadingText.text = "Optimizing Graphics from high to low...";
				QualitySettings.SetQualityLevel (0);
			} else {
				PlayerPrefs.SetInt ("Quality", 0);
				loadingText.text = "Optimizing Graphics from low to high...";
				QualitySettings.SetQualityLevel (1);
			}
			GUIManager.Instance.BackFromSettings();
		}
	}
}
