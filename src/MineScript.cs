/*
 * Makes a land mine explode once when anything outside layer 10 enters its trigger, except in
 * k_JungleNight_Getaway.
 */
using UnityEngine;

public class MineScript : MonoBehaviour {
	public GameObject redLight;
	public bool activated=true;
	
	// Use this for initialization
	void Start () 
	{
		this.gameObject.GetComponentInChildren<Animator> ().Play ("RedLightAnimation");
		activated = true;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void ForceExplode() {
		// The activated flag makes the explosion and the LandMineManager count drop happen only
		// once per mine.
		if (activated) {
			activated = false;
			GetComponent<GrenadeScript> ().ExplodeLandMine ();
			LandMineManager.Instance.DecrementMine();
		}
	}

	public void OnTriggerEnter(Collider col) {
		
		if (col.gameObject.layer !=  10 && GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_Getaway)
			ForceExplode();
	}
}
