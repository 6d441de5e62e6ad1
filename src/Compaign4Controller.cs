/*
 * Button gated on the campaign3Completed pref. Update works the same way as Compaign3Controller's:
 * each frame it picks the normal or locked texture and can clear the lock. Once the button is
 * unlocked, a click runs the same steps as Compaign3Controller: it stops the panel that is
 * showing, calls loadAnimation on compaign3Levels' compaign3Animation, and sets the shared
 * selection to 3.
 */
using UnityEngine;

public class Compaign4Controller : MonoBehaviour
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

        // Campaign 4 follows campaign 3's progress, with the same threshold of more than 20 as
        // Compaign3Controller.
        if (PlayerPrefs.GetInt("campaign3Completed") > 20)
        {
            GetComponent<GUITexture>().texture = normalTex;
            // The lock is only ever cleared here, never set again, so once unlocked the button
            // stays usable while this object exists.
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
        // The sound check comes first, so a locked button still plays the click.
        if (campaign3Locked)
        {
            return;
        }
        // If 3 is already selected, neither branch runs, so no animation restarts.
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
