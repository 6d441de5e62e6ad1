/*
 * Counts app launches in PlayerPrefs for a rate-this-app popup and handles the popup's buttons.
 * Start hides the popup and, unless rateComplete is 1, advances rateCounter and saves it. Rate
 * opens the store URL for the running platform. Later and Never both close the popup and set
 * rateComplete.
 */
using UnityEngine;

public class RateScript : MonoBehaviour {

	public GameObject ratePopUp;

	public string googlePlayURL;
	public string appleAppStoreURL;
	public string otherURL;



	public bool firsTime;
	public int rateCounter;
	public int firstTimeShowPopup=5;
	public int repeatShowPopup=5;
	void  Start ()
	{
		ratePopUp.SetActive (false);
		
		if (PlayerPrefs.GetInt("rateComplete",0) == 1) {
			return;
		}		
		
		if (PlayerPrefs.GetInt("firstTime",0) == 0) {
			firsTime = true;
		} else {
			firsTime = false;
		}
		
		rateCounter = PlayerPrefs.GetInt("rateCounter",0) ;
		if (firsTime) {
			// With the default of 5, five launches save the counter as 1, 2, 3, 4, 5; the sixth
			// launch resets it to 0 and switches to the repeat cycle, which wraps at
			// repeatShowPopup in the same way.
			if (rateCounter == firstTimeShowPopup) {
				PlayerPrefs.SetInt("firstTime", 1);
				rateCounter = 0;
			} else {
				rateCounter++;
			}
		} else {
			if (rateCounter == repeatShowPopup) {
				rateCounter = 0;
			} else {
				rateCounter++;
			}
		}
		
		
		PlayerPrefs.SetInt("rateCounter",rateCounter);
		PlayerPrefs.Save();
	}
	
	
	
	
	
	public void  Rate () {
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL (googlePlayURL);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL (appleAppStoreURL);
		} else {
			Application.OpenURL (otherURL);
		}

		ratePopUp.SetActive (false);
	}
	public void  Later () {
		
		ratePopUp.SetActive (false);
		
		PlayerPrefs.SetInt("rateComplete", 1);
		PlayerPrefs.Save();
	}
	
	public void  Never () {
		ratePopUp.SetActive (false);
		PlayerPrefs.SetInt("rateComplete", 1);
		PlayerPrefs.Save();
	}


	public void  ShowPopup () {
		ratePopUp.SetActive (true);
	}

}
