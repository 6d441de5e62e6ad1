/*
 * Turns on the pickup object for the mission being played, once, when the scene starts. Start
 * reads GameState.GetInstance.currentMission and calls SetActive(true) on exactly one of the
 * assigned objects, or on none. It never deactivates any object, so pickups meant to stay hidden
 * must already be inactive in the scene. Update has no body.
 */
using UnityEngine;

public class LevelPickupsManager : MonoBehaviour
{
	public GameObject pickupJungleNight_First;
	public GameObject pickupJungleNight_Sniper;
	public GameObject pickupJungleNight_Getaway;
	public GameObject pickupJungleDay_Easy;
	public GameObject pickupJungleDay_Hostages;
	public GameObject pickupTunnelBombs;
	public GameObject pickupTunnelDark;
	public GameObject pickupPathwayToTunnel_Part1;
	public GameObject pickupPathwayToTunnel_Part2;
	public GameObject pickupCompoundNight_Boss;
	public GameObject pickupCompoundDay_Gunners;
	public GameObject pickupPathwayBackwards_Part1;
	public GameObject pickupPathwayBackwards_Part2;
	public GameObject pickupCompoundDay_Bombers;
	public GameObject pickupJungleDaySniper_Legendary;

	// Use this for initialization
	void Start ()
	{

		// Each mission reaches one case or none. A mission with no case leaves every pickup as it
		// was. A case whose field is not assigned in the Inspector throws a NullReferenceException
		// when that mission loads.
		switch (GameState.GetInstance.currentMission) {
		case GameState.AllMissions.k_JungleNight_First:
			    pickupJungleNight_First.SetActive (true);
				break;

		case GameState.AllMissions.k_JungleNight_Sniper:
			    		pickupJungleNight_Sniper.SetActive (true);
				break;

		case GameState.AllMissions.k_JungleNight_Getaway:
			    		pickupJungleNight_Getaway.SetActive (true);
				break;

		case GameState.AllMissions.k_JungleDay_Easy:
			    		pickupJungleDay_Easy.SetActive (true);
				break;

		case GameState.AllMissions.k_JungleDay_Hostages:
			    		pickupJungleDay_Hostages.SetActive (true);
				break;

		case GameState.AllMissions.k_TunnelBombs:
			    		pickupTunnelBombs.SetActive (true);
				break;

		case GameState.AllMissions.k_TunnelDark:
			    		pickupTunnelDark.SetActive (true);
				break;

		case GameState.AllMissions.k_PathwayToTunnel_Part1:
			    		pickupPathwayToTunnel_Part1.SetActive (true);
				break;

		case GameState.AllMissions.k_PathwayToTunnel_Part2:
			    		pickupPathwayToTunnel_Part2.SetActive (true);
				break;

		case GameState.AllMissions.k_CompoundNight_Boss:
			    		pickupCompoundNight_Boss.SetActive (true);
				break;

		case GameState.AllMissions.k_CompoundDay_Gunners:
			    		pickupCompoundDay_Gunners.SetActive (true);
				break;

		case GameState.AllMissions.k_PathwayBackwards_Part1:
			    		pickupPathwayBackwards_Part1.SetActive (true);
				break;

		case GameState.AllMissions.k_PathwayBackwards_Part2:
			    		pickupPathwayBackwards_Part2.SetActive (true);
				break;

		case GameState.AllMissions.k_CompoundDay_Bombers:
			    		pickupCompoundDay_Bombers.SetActive (true);
				break;

		case GameState.AllMissions.k_JungleDaySniper_Legendary:
			    		pickupJungleDaySniper_Legendary.SetActive (true);
				break;

		// The compound night stealth and documents missions reuse the boss mission's pickup object
		// instead of having a field of their own.
		case GameState.AllMissions.k_CompoundNight_StealthHostage:
			    		pickupCompoundNight_Boss.SetActive (true);
				break;

		case GameState.AllMissions.k_CompoundNight_Documents:
			    		pickupCompoundNight_Boss.SetActive (true);
				break;

		// The tunnel collection and destruction missions both reuse the tunnel bombs pickup.
		case GameState.AllMissions.k_TunnelCollection:
			    		pickupTunnelBombs.SetActive (true);
				break;

		case GameState.AllMissions.k_TunnelDestruction:
			    		pickupTunnelBombs.SetActive (true);
				break;

		// These three pathway missions match a case only to activate nothing.
		case GameState.AllMissions.k_PathwayRescue_Hostage:

				break;

		case GameState.AllMissions.k_PathwayDocuments:

				break;

		case GameState.AllMissions.k_PathwayBlockage:

				break;

		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
