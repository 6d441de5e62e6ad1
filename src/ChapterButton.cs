/*
 * Switches a chapter button between its normal and locked visuals. All three states are hidden
 * first so exactly one shows; unselectedState is never shown.
 */
using UnityEngine.UI;
using UnityEngine;

public class ChapterButton : MonoBehaviour {

	public enum ButtonState { bs_Normal = 0, bs_Locked = 1 }

	public GameObject normalState, unselectedState, lockedState;
	public int chapterNumber;
	public Text fractionText;
	public Image progressIMage,progressIMage2;

	public void SetState(int state){
		normalState.SetActive (false);
		unselectedState.SetActive (false);
		lockedState.SetActive (false);
		// Any nonzero state counts as locked.
		if (state == 0) {
			normalState.SetActive (true);
		}
		else {
			lockedState.SetActive (true);
		}
	}

	public void SetStateNew(ButtonState state){
		SetStateNew((int)state);
	}

	public void SetStateNew(int state){
		normalState.SetActive (false);
		unselectedState.SetActive (false);
		lockedState.SetActive (false);
		if (state == 0) {
			normalState.SetActive (true);
			int levelNumber = chapterNumber;
			float progress = 0;
			// The progress here is always 0, so an open chapter's second bar is emptied.
			progressIMage2.fillAmount = progress / 100;
		}
		else {
			lockedState.SetActive (true);
			int levelNumber = chapterNumber;
			// chapterNumber indexes the star-requirement list directly, so it must be within that
			// list's range.
			int starsRequired = MissionDetails.GetInstance.starsQualificationsList[levelNumber];
			int starsGained = GameState.GetInstance.GetTotalStarsForCurrentMode();
			// For example, 12 of 30 stars gives 40, a fill of 0.4 and the text "12/30".
			float progress = (starsGained/(float)starsRequired)*100;
			fractionText.text = starsGained + "/" + starsRequired;
			progressIMage.fillAmount = progress / 100;
		}
	}
}
