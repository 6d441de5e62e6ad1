/*
 * Button for campaign 1 in a three-way campaign selector. The static compaignSelected is shared
 * with the other campaign controllers and records which campaign's level panel is showing. Each
 * frame this button shows the hover texture while campaign 1 is selected. A click plays the sound
 * when the soundfx pref is 1, stops the current panel's animation, starts campaign 1's, and then
 * marks 1 as selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Compaign1Controller : MonoBehaviour {

	public GameObject compaign1Levels;
	public GameObject compaign2Levels;
    public GameObject compaign3Levels;
	public Texture2D normalTex;
	public Texture2D hoverTex;
	public static int compaignSelected = 1; // 1, 2, 3
    public AudioClip btnClick;

    // Use this for initialization
    void Start () {
		// The static value outlives scene loads, so this makes campaign 1 the selection each time
		// the scene starts.
		compaignSelected = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (compaignSelected == 1) {
			GetComponent<GUITexture> ().texture = hoverTex;
		} else {
			GetComponent<GUITexture> ().texture = normalTex;
		}
	}
	
	void OnMouseEnter(){
		GetComponent<GUITexture> ().texture = hoverTex;
	}
	void OnMouseExit(){
		GetComponent<GUITexture> ().texture = normalTex;
	}
	void OnMouseDown(){
        if (PlayerPrefs.GetInt("soundfx") == 1) {
            GetComponent<AudioSource> ().PlayOneShot (btnClick, 0.3f);
        }
		// If campaign 1 is already selected, neither branch runs and no animation restarts.
		if (compaignSelected == 2) {
			compaign2Animation c2 = compaign2Levels.GetComponent<compaign2Animation> ();
			c2.stopanimation ();
			
			compaign1Animation c1 = compaign1Levels.GetComponent<compaign1Animation> ();
			c1.loadAnimation ();
		}else if(compaignSelected == 3){
			compaign3Animation c3 = compaign3Levels.GetComponent<compaign3Animation> ();
			c3.stopanimation ();
			
			compaign1Animation c1 = compaign1Levels.GetComponent<compaign1Animation> ();
			c1.loadAnimation ();
		}
		
		compaignSelected = 1;
    }
}
