using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the rate or feedback prompt after every third finished mission until the player rates,
/// sends feedback or declines feedback.
/// </summary>
public class RatePopUpScript : MonoBehaviour {
	
	public GameObject enjoyGamePopup;
	public GameObject ratePopup;
	public GameObject feedbackPopup;
	private bool disableRate = false;
	
	public bool RatePopupCriteria(){
		//Check whether rate popup is disabled or not
		if(disableRate){
			return false;
		}
		
		//Get the number of missions the player has played
		int missionsSucceeded = PlayerPrefs.GetInt("missionsSucceeded", 0);
		// The increment is local and nothing is saved, so this only predicts the result for the
		// mission just finished. For example, a stored 2 becomes 3, which returns true.
		missionsSucceeded++;
		//Check if player hasn't already rated and has completed 3rd, 6th, 9th etc mission
		if(PlayerPrefs.GetInt("Rated", 0) == 0 && missionsSucceeded % 3 == 0){
			return true;
		}
		return false;
	}
	//Check whether to show rate popup after a mission is completed or not.
	public bool CheckAndShowPopup(){
		//Check whether rate popup is disabled or not
		if(disableRate){
			return false;
		}
		
		//Get the number of missions the player has played
		int missionsSucceeded = PlayerPrefs.GetInt("missionsSucceeded", 0);
		missionsSucceeded++;
		//Check if player hasn't already rated and has completed 3rd, 6th, 9th etc mission
		if(PlayerPrefs.GetInt("Rated", 0) == 0 && missionsSucceeded % 3 == 0){
			ShowRatePopup();
			// The count is saved on both paths, so each call moves it forward by one. Calling this
			// twice per mission would shift the every-third pattern.
			PlayerPrefs.SetInt("missionsSucceeded", missionsSucceeded);
			PlayerPrefs.Save();
			return true;
		}
		
		//Save the number of missions succeeded
		PlayerPrefs.SetInt("missionsSucceeded", missionsSucceeded);
		PlayerPrefs.Save();
		
		return false;
	}
	
	public void ShowEnjoyGamePopup(){
		// The Image on this object is the backdrop behind the popups. Every closing handler turns
		// it off again.
		GetComponent<Image>().enabled = true;
		
		enjoyGamePopup.SetActive(true);
		ratePopup.SetActive(false);
		feedbackPopup.SetActive(false);
	}
	
	public void ShowRatePopup(){
		enjoyGamePopup.SetActive(false);
		ratePopup.SetActive(true);
		feedbackPopup.SetActive(false);
	}
	
	public void ShowFeedbackPopup(){
		enjoyGamePopup.SetActive(false);
		ratePopup.SetActive(false);
		feedbackPopup.SetActive(true);
	}
	
	public void RateYesPressed(){
		if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL(GameState.GetInstance.googlePlayURL);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Application.OpenURL(GameState.GetInstance.appleAppStoreURL);
		}else{
			Application.OpenURL(GameState.GetInstance.otherURL);
		}
		
		ratePopup.SetActive(false);
		GetComponent<Image>().enabled = false;
		
		// Once "Rated" is 1, neither check returns true again.
		PlayerPrefs.SetInt("Rated", 1);
		PlayerPrefs.Save();
	}
	
	public void RateNoPressed(){
		ratePopup.SetActive(false);
		GetComponent<Image>().enabled = false;
	}
	
	public void FeedBackYesPressed(){
		string email = GameState.GetInstance.supportEmail;
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION");
        string body = MyEscapeURL("\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: "+SystemInfo.deviceModel+"\n\nOS: "+SystemInfo.operatingSystem+"\n\n________");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
		
		feedbackPopup.SetActive(false);
		GetComponent<Image>().enabled = false;
		
		PlayerPrefs.SetInt("Rated", 1);
		PlayerPrefs.Save();
	}
	
	public void FeedBackNoPressed(){
		feedbackPopup.SetActive(false);
		GetComponent<Image>().enabled = false;
		// Declining feedback also sets "Rated", so the prompt is never offered again.
		PlayerPrefs.SetInt("Rated", 1);
		PlayerPrefs.Save();
	}
	
    //For some reason Application doesn't De-Urlencode the space char as valid, so this is our work around
    private string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into "+", so "A B" becomes "A+B" and then "A%20B". A literal "+"
        // is already encoded as %2B, so this replace does not touch it.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
