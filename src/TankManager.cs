/*
 * Switches a tank between four weapons and between an outside and an inside view. The public mode
 * methods set the static tankMode, pick the outer crosshair and lock the matching gun button.
 * LateUpdate then reapplies, every frame, which button panels, cameras and gun controllers are on
 * for that mode, and while isInside is set, which interior screen camera and inner crosshair show.
 * GetInTank and GetOutOfTank flip isInside, the interior objects and the airstrike buttons. Awake
 * starts every instance in main gun mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankManager : MonoBehaviour
{

    /// <summary>
    /// The declaration order matches the gunButtons indices the mode methods use: mainGun 0,
    /// antiAirCraftGun 1, coaxialGun 2, smokeGrenade 3.
    /// </summary>
    public enum TankMode{
		 mainGun,
		 antiAirCraftGun,
		 coaxialGun,
		 smokeGrenade
		
	}
	public GameObject TankMissileButtons;
	public GameObject TanAtniAirCraftGunButtons;
	public GameObject TankCoaxialButtons;
	public GameObject TankSmokeButtons;
    public GameObject TankMissileCamera;
    public GameObject TankAtniAirCamera;
    public RTCTankGunController TankMissileControl;
    public RTCTankGunController TankAtniAirControl;
	public GameObject TurretScreenCamera;
    public GameObject AntiAirCraftScreenCamera;
    public GameObject TankInterior;
    public GameObject FrontScreenCamera;
    public GameObject getInsideButton;
    public GameObject getOutSideButton;
	/// <summary>
	/// This is static, so every TankManager shares it, and LateUpdate reads it each frame; Awake
	/// sets it back to mainGun.
	/// </summary>
	public static TankMode tankMode = TankMode.mainGun; 
    public static bool Missile;
    public static bool Coaxial;
    public GameObject bigCrossair;
    public GameObject smallCrossair;
    public GameObject bigCrossairInside;
    public GameObject smallCrossairInside;
    public GameObject airstrikeButton;
    public bool isInside;
    /// <summary>
    /// Expected in enum order; the current mode's button is made non-interactable so it cannot be
    /// picked again.
    /// </summary>
    public Button[] gunButtons;
    public static TankManager tankManagerInstance;
	
	void Awake(){
		// Only the first instance becomes tankManagerInstance; later ones still run but do not
		// replace it.
		if(!TankManager.tankManagerInstance){
			TankManager.tankManagerInstance = this;
		}
        // Puts the shared mode back to mainGun, with the crosshair and buttons to match, before
        // the first LateUpdate.
        MissileCamera();
	}
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The main gun uses the big crosshair and locks button 0; the other three mode methods follow
    /// the same pattern with their own index.
    /// </summary>
    public void MissileCamera(){
        tankMode = TankMode.mainGun;
        bigCrossair.SetActive(true);
        smallCrossair.SetActive(false);
        // If gunButtons is shorter than the mode's index, no button is locked and every present
        // button stays interactable.
        for (int i = 0; i < gunButtons.Length; i++)
        {
           if (i==0)
           {
               gunButtons[i].interactable = false;
           }else{
               gunButtons[i].interactable = true;
           }
        }
    }
    public void AntiAirCraftCamera(){
        tankMode = TankMode.antiAirCraftGun;
        bigCrossair.SetActive(false);
        smallCrossair.SetActive(true);
        for (int i = 0; i < gunButtons.Length; i++)
        {
           if (i==1)
           {
               gunButtons[i].interactable = false;
           }else{
               gunButtons[i].interactable = true;
           }
        }
    }
    public void CoaxialCamera(){

        tankMode = TankMode.coaxialGun;
        bigCrossair.SetActive(false);
        smallCrossair.SetActive(true);
        for (int i = 0; i < gunButtons.Length; i++)
        {
           if (i==2)
           {
               gunButtons[i].interactable = false;
           }else{
               gunButtons[i].interactable = true;
           }
        }
    }

    /// <summary>
    /// Smoke grenade mode shares the big crosshair with the main gun and locks button 3.
    /// </summary>
    public void SmokeCamera(){
        tankMode = TankMode.smokeGrenade;
        bigCrossair.SetActive(true);
        smallCrossair.SetActive(false);
        for (int i = 0; i < gunButtons.Length; i++)
        {
           if (i==3)
           {
               gunButtons[i].interactable = false;
           }else{
               gunButtons[i].interactable = true;
           }
        }
    }


    /// <summary>
    /// Hides both airstrike buttons, including the in-game GUI one, and turns on the interior view
    /// objects.
    /// </summary>
    public void GetInTank(){
        isInside=true;
        airstrikeButton.SetActive(false);
        GUIManagerInGame.Instance.airstrikeButton.SetActive(false);
        // Picks the screen camera right away; LateUpdate repeats this choice every frame while
        // inside, so a mode change made inside is followed.
        if (tankMode == TankMode.antiAirCraftGun)
        {
            AntiAirCraftScreenCamera.SetActive(true);
            TurretScreenCamera.SetActive(false);
        }else{
            AntiAirCraftScreenCamera.SetActive(false);
            TurretScreenCamera.SetActive(true);
        }
        getInsideButton.SetActive(false);
        getOutSideButton.SetActive(true);
        TankInterior.SetActive(true);
        FrontScreenCamera.SetActive(true);
    }

    /// <summary>
    /// Undoes GetInTank and turns both screen cameras off; from here on, LateUpdate shows the outer
    /// crosshair images again.
    /// </summary>
    public void GetOutOfTank(){
        isInside = false;
        airstrikeButton.SetActive(true);
        GUIManagerInGame.Instance.airstrikeButton.SetActive(true);
        AntiAirCraftScreenCamera.SetActive(false);
        TurretScreenCamera.SetActive(false);
        getOutSideButton.SetActive(false);
        getInsideButton.SetActive(true);
        TankInterior.SetActive(false);
        FrontScreenCamera.SetActive(false);
    }

    /// <summary>
    /// Reapplies the whole object state for tankMode every frame, so the mode methods never toggle
    /// panels, cameras or controllers themselves.
    /// </summary>
    void LateUpdate()
    {
		switch (tankMode){
		    case TankMode.mainGun:
                TankMissileButtons.SetActive(true);
                TankMissileCamera.SetActive(true);
                TankMissileControl.enabled = true;
                TanAtniAirCraftGunButtons.SetActive(false);
                TankAtniAirCamera.SetActive(false);
                TankAtniAirControl.enabled = false;
                TankSmokeButtons.SetActive(false);
                TankCoaxialButtons.SetActive(false);
                // The main gun and the smoke grenade both aim the shared missile camera at the
                // barrel.
                TankMissileCamera.GetComponent<RTCCamera>().SetToBarrel();

			    break;
		    // The only mode that turns off the missile camera and controller and uses the
		    // anti-aircraft ones instead.
		    case TankMode.antiAirCraftGun:
                TankMissileButtons.SetActive(false);
                TankMissileCamera.SetActive(false);
                TankMissileControl.enabled = false;
                TanAtniAirCraftGunButtons.SetActive(true);
                TankAtniAirCamera.SetActive(true);
                TankAtniAirControl.enabled = true;
                TankSmokeButtons.SetActive(false);
                TankCoaxialButtons.SetActive(false);
			    break;
            // Coaxial reuses the missile camera and controller and only moves the camera to the
            // coaxial view.
            case TankMode.coaxialGun:
                TankMissileButtons.SetActive(false);
                TankMissileCamera.SetActive(true);
                TankMissileControl.enabled = true;
                TanAtniAirCraftGunButtons.SetActive(false);
                TankAtniAirCamera.SetActive(false);
                TankAtniAirControl.enabled = false;
                TankSmokeButtons.SetActive(false);
                TankCoaxialButtons.SetActive(true);
                TankMissileCamera.GetComponent<RTCCamera>().SetToCoaxial();
                break;
            case TankMode.smokeGrenade:
               TankMissileButtons.SetActive(false);
                TankMissileCamera.SetActive(true);
                TankMissileControl.enabled = true;
                TanAtniAirCraftGunButtons.SetActive(false);
                TankAtniAirCamera.SetActive(false);
                TankAtniAirControl.enabled = false;
                TankSmokeButtons.SetActive(true);
                TankCoaxialButtons.SetActive(false);
                TankMissileCamera.GetComponent<RTCCamera>().SetToBarrel(); 
                break;
		
		}


        // Inside, only the outer crosshairs' Image components are disabled, not the objects, so
        // the active state set by the mode methods is kept for when the player gets out.
        if (isInside)
        {
            smallCrossair.GetComponent<Image>().enabled = false;
            bigCrossair.GetComponent<Image>().enabled = false;
            // Inside, only the anti-aircraft gun gets the small crosshair; coaxial gets the big
            // one here, unlike outside.
            if (tankMode == TankMode.antiAirCraftGun)
            {
                AntiAirCraftScreenCamera.SetActive(true);
                TurretScreenCamera.SetActive(false);   //for anti aircraft camera
                smallCrossairInside.SetActive(true);
                bigCrossairInside.SetActive(false);
            }
            else
            {
                AntiAirCraftScreenCamera.SetActive(false);
                TurretScreenCamera.SetActive(true);       //for main camera
                smallCrossairInside.SetActive(false);
                bigCrossairInside.SetActive(true);
            }
        }else{
            // Outside, both outer Images are enabled again; which crosshair shows still depends on
            // which object the mode method activated.
            smallCrossairInside.SetActive(false);
            bigCrossairInside.SetActive(false);
            smallCrossair.GetComponent<Image>().enabled = true;
            bigCrossair.GetComponent<Image>().enabled = true;
        }
         
    }
}
