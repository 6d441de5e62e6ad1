/*
 * Drives the menu's first-run tutorial. Start picks a stage from 1 to 4 from saved progress. While
 * the shop step is unfinished, Update polls the Grenades, weapon0 and weapon1 preferences every
 * frame and fires shop steps 2, 3 and 4 once each. Shop step 4 then advances the menu stage
 * through UpdateEventNumber. ShopTutorialDone and TutorialCompleted refresh the cached progress
 * when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Moves the menu through tutorial steps by reordering sibling transforms, which changes which
/// panel draws on top. Progress is read from the PlayerPrefs keys ShopTutorial, TrainingDone and
/// TutorialComplete.
/// </summary>
public class MenuTutorialManager : MonoBehaviour {
	public Transform shop;

	public Transform tutorial;

	public Transform selectMap;

	public Transform fade;

	/// <summary>
	/// These are cached copies of the preferences, where 0 means that stage is unfinished. Update
	/// branches on ShopTut and compTut, which change only in Start, ShopTutorialDone and
	/// TutorialCompleted.
	/// </summary>
	public int ShopTut = 0, trainTut = 0, compTut = 0;

	public int grenadesEquipped;

	public Transform grenade;
	public Transform pistol;
	public Transform mp5;
	public Transform fade1;
	public Transform fade2;

	public Image primaryImage;
	public Image secondaryImage;
	public Transform primaryTrans;
	public Transform secondaryTrans;
	public Transform nextTrans;

	public GameObject backButton;

	public bool shopDone;

	/// <summary>
	/// Start does not write eventNumber. Shop step 4 therefore raises it from its starting value to
	/// 2, and swaps shop and tutorial. The starting value is 1 unless the Inspector or the P key
	/// changed it.
	/// </summary>
	public int eventNumber = 1;
	public int shopEventNumber = 1;

	/// <summary>
	/// Each flag lets its shop step run only once per scene load, since Update checks the
	/// preferences every frame.
	/// </summary>
	bool grenadesBought=true;
	bool pistolBought = true;
	bool riflebought = true;

	public ClickCheck ShopManager;

	// Use this for initialization
	void Start () {
		ShopManager = GetComponent <ClickCheck>();
		// Cleared here so that returning to the menu ends the tutorial mode set by RunTutorial.
		GameState.GetInstance.isInTutorial = false;
		ShopTut = PlayerPrefs.GetInt ("ShopTutorial");
		trainTut = PlayerPrefs.GetInt ("TrainingDone");
		compTut = PlayerPrefs.GetInt ("TutorialComplete");

		if (ShopTut == 0) {
			UpdateEventNumber (1);
			nextTrans.gameObject.SetActive (false);
		} else if (trainTut == 0) {
			UpdateEventNumber (2);
			primaryImage.enabled = true;
			secondaryImage.enabled = true;
		}else if (compTut == 0) {
			UpdateEventNumber (3);
			primaryImage.enabled = true;
			secondaryImage.enabled = true;
		}
		else {
			UpdateEventNumber (4);
			primaryImage.enabled = true;
			secondaryImage.enabled = true;

		}
	}

	public void ShopTutorialDone(){
		
		ShopTut = PlayerPrefs.GetInt ("ShopTutorial");
		nextTrans.gameObject.SetActive (true);
		

	}

	public void TutorialCompleted(){
		
		compTut = PlayerPrefs.GetInt ("TutorialComplete");
		UpdateEventNumber (4);
		primaryImage.enabled = true;
		secondaryImage.enabled = true;
		
	}


	
	// Update is called once per frame
	void Update () {

		if (ShopTut == 0) {


			grenadesEquipped = PlayerPrefs.GetInt ("Grenades");
			if (grenadesEquipped < 2) {
			
			}else if(grenadesEquipped >= 2 && grenadesBought){
				shopEventNumber = 2;
				UpdateShopEvent(shopEventNumber);
				grenadesBought = false;
			}
			
			
			if (PlayerPrefs.GetInt ("weapon0") == 1 && pistolBought) {
				shopEventNumber = 3;
				UpdateShopEvent(shopEventNumber);
				pistolBought=false;
			}
			if(PlayerPrefs.GetInt("weapon1")==1 && riflebought){
				shopEventNumber=4;
				UpdateShopEvent(shopEventNumber);
				riflebought=false;
			}
		} else if (compTut == 1) {
			fade1.gameObject.SetActive (false);
			fade2.gameObject.SetActive (false);
		}
		
		// P advances the stage by hand; only stages 2 to 4 change anything in UpdateEventNumber.
		if (Input.GetKeyDown (KeyCode.P)) {
			eventNumber++;
			UpdateEventNumber(eventNumber);
		}
	}

	public void UpdateShopEvent(int eventBehave) {

		if (eventBehave == 2) {

			Transform tempTrans = grenade;
			int tempIndex = pistol.GetSiblingIndex ();
			pistol.SetSiblingIndex (grenade.GetSiblingIndex ());
			grenade.SetSiblingIndex (tempIndex);
			// Fixed sibling indices, such as 3 here and 11 in step 4, depend on the order of the
			// menu hierarchy. Reordering those children changes which panel draws on top.
			primaryTrans.SetSiblingIndex(3);
		} else if(eventBehave == 3){

			Transform tempTrans = pistol;
			int tempIndex = mp5.GetSiblingIndex ();
			mp5.SetSiblingIndex (pistol.GetSiblingIndex ());
			pistol.SetSiblingIndex (tempIndex);
			// Needs a ShopManagerNew component on this same object, besides the ClickCheck found in
			// Start.
			GetComponent <ShopManagerNew>().EquipGun(0);
			SwapPrimSec(1);
			primaryImage.enabled = true;
			primaryTrans.SetSiblingIndex(1);
			secondaryTrans.SetSiblingIndex(3);

		} else if(eventBehave == 4){

			GetComponent <ShopManagerNew>().EquipGun(1);
			secondaryImage.enabled = true;
			SwapPrimSec(2);
			eventNumber++;
			UpdateEventNumber (eventNumber);
			fade1.gameObject.SetActive (false);
			backButton.GetComponent <Animator>().SetBool("Animate",true);
			fade2.SetSiblingIndex(11);
			shopDone = true;
		}
	}

	public void SwapPrimSec(int what){
		if (what == 1) {
			primaryTrans.SetSiblingIndex (3);
		} else if (what == 2) {
			Transform tempTrans = primaryTrans;
			int tempIndex = secondaryTrans.GetSiblingIndex ();
			secondaryTrans.SetSiblingIndex (primaryTrans.GetSiblingIndex ());
			primaryTrans.SetSiblingIndex (tempIndex);
		}
	}

	/// <summary>
	/// Stages 2 and 4 perform the same shop and tutorial swap, so applying both returns the two to
	/// their first order. Stage 4 also hides the fade. Stage 1 and any other value do nothing.
	/// </summary>
	public void UpdateEventNumber(int eventBehave){
		if (eventBehave == 2) {
			Transform tempTrans = shop;
			int tempIndex = tutorial.GetSiblingIndex ();
			tutorial.SetSiblingIndex (shop.GetSiblingIndex ());
			shop.SetSiblingIndex (tempIndex);


		} else if (eventBehave == 3) {
			Transform tempTrans = shop;
			int tempIndex = selectMap.GetSiblingIndex ();
			selectMap.SetSiblingIndex (shop.GetSiblingIndex ());
			shop.SetSiblingIndex (tempIndex);

		} else if (eventBehave == 4) {
			Transform tempTrans = shop;
			int tempIndex = tutorial.GetSiblingIndex ();
			tutorial.SetSiblingIndex (shop.GetSiblingIndex ());
			shop.SetSiblingIndex (tempIndex);
			fade.gameObject.SetActive (false);
			
		}
	}

	public void RunTutorial(){
		GUIManager.Instance.ButtonClick();
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Tutorial;
		GameState.GetInstance.isInTutorial = true;
		// The mission and tutorial flag are set before LoadScene so the Tutorial scene can read
		// them on load.
		SceneManager.LoadScene("Tutorial");
	}
}
