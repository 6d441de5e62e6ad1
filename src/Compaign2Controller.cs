/*
 * Button for campaign 2. It keeps its texture in step with the shared
 * Compaign1Controller.compaignSelected: hover while 2 is selected, normal otherwise. On click it
 * plays the sound when the soundfx pref is 1, stops the animation of whichever panel is showing,
 * starts campaign 2's, and sets the selection to 2. Every texture change is guarded by
 * campaign2Locked, which Start clears after showing the levels object and hiding the locked text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Compaign2Controller : MonoBehaviour {

	public GameObject compaign1Levels;
	public GameObject compaign2Levels;
    public GameObject compaign3Levels;
    public Texture2D normalTex;
	public Texture2D hoverTex;
    public Texture2D LockedTex;
    public GameObject levels;
    public GameObject textLocked;
    public AudioClip btnClick;
    bool campaign2Locked = true;
	// Use this for initialization
	void Start () {
        levels.SetActive(true);
        textLocked.SetActive(false);
        GetComponent<GUITexture> ().texture = normalTex;
        // Until this runs, each guarded texture change below is skipped.
        campaign2Locked = false;
    }
	
	// Update is called once per frame
	void Update () {
		
		// This runs every frame, so while 2 is selected the normal texture set by OnMouseExit is
		// replaced by hover on the next frame.
		if (Compaign1Controller.compaignSelected == 2) {
            if (!campaign2Locked)
            {
                GetComponent<GUITexture>().texture = hoverTex;
            }
		}else{
            if (!campaign2Locked)
            {
                GetComponent<GUITexture>().texture = normalTex;
            }
		}
		
		
	}
	
	void OnMouseEnter(){
        if (!campaign2Locked)
        {
            GetComponent<GUITexture>().texture = hoverTex;
        }
	}
	void OnMouseExit(){
        if (!campaign2Locked)
        {
            GetComponent<GUITexture>().texture = normalTex;
        }
	}
	void OnMouseDown(){
        if (PlayerPrefs.GetInt("soundfx") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(btnClick, 0.3f);
        }
        // If 2 is already selected, neither branch runs, so campaign 2's animation is not
        // restarted.
        if (Compaign1Controller.compaignSelected == 1) {
			compaign1Animation c1 = compaign1Levels.GetComponent<compaign1Animation> ();
			c1.stopanimation ();
		
			compaign2Animation c2 = compaign2Levels.GetComponent<compaign2Animation> ();
			c2.loadAnimation ();
		
		}else if(Compaign1Controller.compaignSelected == 3){
			compaign3Animation c3 = compaign3Levels.GetComponent<compaign3Animation> ();
			c3.stopanimation ();
			
			compaign2Animation c2 = compaign2Levels.GetComponent<compaign2Animation> ();
			c2.loadAnimation ();
		}
		
		Compaign1Controller.compaignSelected = 2;
		
	}
}
