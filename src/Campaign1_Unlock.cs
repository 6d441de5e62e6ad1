/*
 * Shows which of 16 campaign-one levels are open. Awake reads the saved count, then Start switches
 * each paired locked or unlocked object on or off.
 */
using UnityEngine;

public class Campaign1_Unlock : MonoBehaviour {

	public GameObject[] locked;
	public GameObject[] unlocked;
	public int unlockedCount;

	void Awake(){
		// A missing key reads as 0, so it is seeded to 1 and the first level always opens. Both
		// arrays need at least 16 entries.
		if (PlayerPrefs.GetInt ("campaign1Completed") == 0) {
			PlayerPrefs.SetInt("campaign1Completed", 1);
		}
		unlockedCount = PlayerPrefs.GetInt ("campaign1Completed");
	}

	void Start () {
		for(int i=1;i<=16; i++){
			if(i<=unlockedCount){
				unlocked[i-1].SetActive(true);
				locked[i-1].SetActive(false);
			}else{
				unlocked[i-1].SetActive(false);
				locked[i-1].SetActive(true);
			}
		}
	}
}
