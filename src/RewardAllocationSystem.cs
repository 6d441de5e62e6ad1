/*
 * Fills a reward panel each time it is enabled. It shows the stored Google Play user name, or
 * Guest if none is stored, then reads six reward counts from GameState.GetRewards. For each count
 * above 0 it hides that reward's single object, and at exactly 2 it also activates the matching
 * Twice object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RewardAllocationSystem : MonoBehaviour {

    public Text username;
	
	public GameObject sitaraBasalat;
	public GameObject tamghaBasalat;
	public GameObject commendationCard;
	public GameObject imtiaziSanad;
	public GameObject goldenStrip;
	public GameObject redStrip;
	
	public GameObject sitaraBasalatTwice;
	public GameObject tamghaBasalatTwice;
	public GameObject commendationCardTwice;
	public GameObject imtiaziSanadTwice;
	public GameObject goldenStripTwice;
	public GameObject redStripTwice;
	
	
	/// <summary>
	/// Runs on every enable, so the panel reflects the rewards stored at that moment.
	/// </summary>
	void OnEnable () {
        if (PlayerPrefs.HasKey("userNameGooglePlay"))
        {
            username.text = PlayerPrefs.GetString("userNameGooglePlay");
        }
        else
        {
            username.text = "Guest";
        }
		
		Hashtable rewards = GameState.GetInstance.GetRewards();
		// Each value is parsed from its string form. A missing key or non-numeric value throws
		// here, and the display steps below do not run.
		int r_red = int.Parse(rewards["RedStripe"].ToString());
		int r_gold = int.Parse(rewards["GoldenStripe"].ToString());
		int r_sitara = int.Parse(rewards["Sitara_e_Basalat"].ToString());
		int r_tamgha = int.Parse(rewards["Tamgha_e_Basalat"].ToString());
		int r_commendation = int.Parse(rewards["CommendationCard"].ToString());
		int r_imtiazi = int.Parse(rewards["ImtiaziSanad"].ToString());
		
		
		
		// For example, 1 hides redStrip only, 2 hides it and shows redStripTwice, and 3 or more
		// hides it and shows neither. Objects are never reactivated or hidden again here.
		if(r_red > 0){
			redStrip.SetActive(false);
			if(r_red == 2){
				redStripTwice.SetActive(true);
			}
		}
		
		if(r_gold > 0){
			goldenStrip.SetActive(false);
			if(r_gold == 2){
				goldenStripTwice.SetActive(true);
			}
		}
		
		if(r_sitara > 0){
			sitaraBasalat.SetActive(false);
			if(r_sitara == 2){
				sitaraBasalatTwice.SetActive(true);
			}
		}
		
		if(r_tamgha > 0){
			tamghaBasalat.SetActive(false);
			if(r_tamgha == 2){
				tamghaBasalatTwice.SetActive(true);
			}
		}
		
		if(r_commendation > 0){
			commendationCard.SetActive(false);
			if(r_commendation == 2){
				commendationCardTwice.SetActive(true);
			}
		}
		
		if(r_imtiazi > 0){
			imtiaziSanad.SetActive(false);
			if(r_imtiazi == 2){
				imtiaziSanadTwice.SetActive(true);
			}
		}
	}
}
