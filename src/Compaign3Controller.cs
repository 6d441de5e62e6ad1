/*
 * Button for campaign 3, unlocked by the campaign2Completed pref. Each frame Update reads the pref
 * and shows either the normal or the locked texture. A click always plays the sound when soundfx
 * is 1, then returns early while locked. Otherwise it stops the showing panel's animation, starts
 * campaign 3's, and sets the shared selection to 3.
 */
using UnityEngine;

public class Compaign3Controller : MonoBehaviour
{
    public GameObject compaign1Levels;
    public GameObject compaign2Levels;
    public GameObject compaign3Levels;
    public Texture2D normalTex;
    public Texture2D hoverTex;
    public Texture2D LockedTex;
    public AudioClip btnClick;
    bool campaign3Locked = true;
    
    // Update is called once per frame
    void Update()
    {

        // A value of 20 keeps the button locked; 21 unlocks it.
        if (PlayerPrefs.GetInt("campaign2Completed") > 20)
        {
            GetComponent<GUITexture>().texture = normalTex;
            // Nothing sets the flag back to true, so the button stays unlocked for this object's
            // life even if the pref later drops.
            campaign3Locked = false;
        }
        else
        {
            GetComponent<GUITexture>().texture = LockedTex;
        }
    }

    void OnMouseDown()
    {
        if (PlayerPrefs.GetInt("soundfx") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(btnClick, 0.3f);
        }
        // The click sound has already played at this point, even when the button is locked.
        if (campaign3Locked)
        {
            return;
        }
        if (Compaign1Controller.compaignSelected == 1)
        {
            compaign1Animation c1 = compaign1Levels.GetComponent<compaign1Animation>();
            c1.stopanimation();

            compaign3Animation c3 = compaign3Levels.GetComponent<compaign3Animation>();
            c3.loadAnimation();

        }
        else if (Compaign1Controller.compaignSelected == 2)
        {
            compaign2Animation c2 = compaign2Levels.GetComponent<compaign2Animation>();
            c2.stopanimation();

            compaign3Animation c3 = compaign3Levels.GetComponent<compaign3Animation>();
            c3.loadAnimation();
        }

        Compaign1Controller.compaignSelected = 3;

    }
}
