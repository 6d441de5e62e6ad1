using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's UI hub ("Menu 1"): the main and shop screens, the language overlay and the menu
/// sounds. Its object also holds ShopManagerNew and MenuTutorialManager.
/// </summary>
public class GUIManager : MonoBehaviour
{
	private static GUIManager instance = null;

	public static GUIManager Instance {
		get { return instance; }
	}

	public AudioClip btnClick;
	public AudioClip msnSelect;
	public AudioClip gunBuyClip;
	public AudioClip gunUpgradeClip;

	public GameObject mainGui;
	public GameObject shopGui;
	public GameObject leaderBoardMenu;
	public GameObject languageSelectionParent, languageSelectionBlocker;

	// Debug only: extra stars typed here count towards the chapter locks.
	public bool debugMode;
	public InputField additionalStars;

	void Awake()
	{
		instance = this;
		// The language overlay is offered only until the first pick.
		languageSelectionParent.SetActive(PlayerPrefs.GetInt("firstTimeLanguage", 0) == 0);
		languageSelectionBlocker.SetActive(PlayerPrefs.GetInt("firstTimeLanguage", 0) == 0);
	}

	//button Click Sound
	public void ButtonClick(){
		PlaySound(btnClick);
	}

	public void GunBuy(){
		PlaySound(gunBuyClip);
	}

	public void GunUpgrade(){
		PlaySound(gunUpgradeClip);
	}

	void PlaySound(AudioClip clip){
		if(PlayerPrefs.GetInt("soundfx")==1){
			this.GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Opens the shop in place of the main screen.
	/// </summary>
	public void showWeapons(){
		mainGui.SetActive(false);
		shopGui.SetActive(true);
		GetComponent<ShopManagerNew>().ShowShopMenu();
	}

	public void BackFromSettings(){
		SettingsManager.Instance.settingspanel.SetActive(false);
		SettingsManager.Instance.languagespanel.SetActive(false);
		mainGui.SetActive(true);
	}

	public void LeaderBoardButton(){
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
}
