/*
 * Tracks one house's health, swaps the intact mesh for the destroyed one when health runs out, and
 * shows or hides its lock canvas for CrossHairTargeting. Destruction runs once: it sets off a
 * child GrenadeScript's landmine, raises a count shared by all houses and reports progress to the
 * objective and, in one mission, tank target managers.
 */
using UnityEngine;

public class DestroyableHouse : MonoBehaviour {

	public GameObject normalMesh;
	public GameObject destroyedMesh;
	public GameObject targetLockCanvas;
	public float health = 300f;
	static int destroyedHouses = 0;
    bool destroyed;

	void Start () {
		// Each house's Start resets the shared count, so counting begins after the last house has
		// started.
		destroyedHouses = 0;
		targetLockCanvas = GetComponentInChildren<Canvas> ().gameObject;
		targetLockCanvas.SetActive (false);
		normalMesh.SetActive (true);
		destroyedMesh.SetActive(false);
	}
	
	public void ApplyDamage(float dmg){
        // Only the hit that crosses zero destroys: with 300 health and three hits of 120, health
        // goes 180, 60, -60 and the third calls DestroyHouse.
        if (health > 0)
        {
            health -= dmg;
            if (health <= 0)
            {
                DestroyHouse();
            }
        }
	}

    public void DestroyHouse()
    {
        if(destroyed==true)
        {
            return;
        }
        destroyed = true;

        
        // Negative health makes CrossHairTargeting release this house on its next check.
        health = -999f;
        transform.GetComponentInChildren<GrenadeScript>().ExplodeLandMine();
        Invoke("SwitchToDestryedMesh", 0.1f);
        string strongholdString = "Strongholds Destroyed = ";
        ++destroyedHouses;
        ObjectivesManager.Instance.ShowNotificiationAlert(strongholdString + destroyedHouses, 0.0f);

        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
        {
            ObjectivesManager.Instance.ObjectiveCompleted(1);
        }

        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
        {
            TankTargetManager.Instance.IncrementTargetsDestroyed();

            if(GetComponent<bl_MiniMapItem>())
                GetComponent<bl_MiniMapItem>().hideIcon = true;
        }
    }

	void SwitchToDestryedMesh(){
		// When the intact mesh is this object itself, only its renderer is turned off, since
		// deactivating it would also deactivate this component and its children.
		if (normalMesh.gameObject == this.gameObject && normalMesh.GetComponent<MeshRenderer> ()) {
			normalMesh.GetComponent<MeshRenderer> ().enabled = false;
		} else {
			normalMesh.SetActive (false);
		}
		destroyedMesh.SetActive(true);
		targetLockCanvas.SetActive (false);
	}

	public void LockTarget(){
        if (destroyed == true)
        {
            return;
        }
		targetLockCanvas.SetActive (true);
        if (GetComponent<bl_MiniMapItem>())
            GetComponent<bl_MiniMapItem>().hideIcon = false;
	}
	public void UnockTarget(){
		targetLockCanvas.SetActive (false);
	}
}
