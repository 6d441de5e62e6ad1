/*
 * Tracks how many weapon repositories remain in a mission and reports progress as each one is
 * destroyed. Awake keeps this as the single instance only on the listed missions and destroys its
 * own object otherwise, then hides every assigned repository and counts the non-null ones.
 * Repositories call WeaponRepositoryDestroyed, and when the count reaches zero an objective is
 * completed and the level is flagged to finish.
 */
using UnityEngine;
using I2.Loc;

public class WeaponRepositoryManager : MonoBehaviour {

    private static WeaponRepositoryManager instance;
    public static WeaponRepositoryManager Instance
    {
        get
        {
            return instance;
        }
    }

    public WeaponRepository[] weaponObjects;
    public int weaponObjectsCount;
    public bool groupedObjects = false;
    public int groupedCount = 1;

    void Awake()
    {
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst || GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M3 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4
            || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3
            )
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // The count covers only non-null entries, so empty slots in weaponObjects need not be
        // destroyed for completion.
        weaponObjectsCount = 0;
        foreach (WeaponRepository w in weaponObjects)
        {
            if (w != null)
            {
                w.gameObject.SetActive(false);
                weaponObjectsCount++;
            }
        }
       
        if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
        {
            // On this mission only the first entry is shown again, so that slot must be filled.
            weaponObjects[0].gameObject.SetActive(true);
        }
    }
	
	void Start () 
    {
	}

    int childObjsDestroyed = 0;
    public void WeaponRepositoryDestroyed(int objsDest = 1)
    {
		Debug.LogWarning ("Destroy WR - 2"); 
		if (groupedObjects)
        {
            // In grouped mode a repository counts only after groupedCount child hits; with
            // groupedCount 3, the third, sixth and ninth hits each lower the remaining count by
            // one.
            childObjsDestroyed += objsDest;
            if (childObjsDestroyed % groupedCount == 0)
            {
                weaponObjectsCount--;
                string repoStr = GameState.GetInstance.GetLocalizedString("Labs Destroyed", LocalizationManager.CurrentLanguage);

                ObjectivesManager.Instance.ShowNotificiationAlert(repoStr + ": " + (weaponObjects.Length - weaponObjectsCount) + "/" + weaponObjects.Length, 1f);
                if (weaponObjectsCount == 0)
                {
                    ObjectivesManager.Instance.ObjectiveCompleted(0);
                    GameState.GetInstance.shouldFinishLevel = true;
                }
            }
        }
        else
        {
            weaponObjectsCount--;

            string repoStr;
            if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
            {
                repoStr = GameState.GetInstance.GetLocalizedString("Weapon repository secured ", LocalizationManager.CurrentLanguage);
            }
            else
            {
                repoStr = GameState.GetInstance.GetLocalizedString("Ammunition Storages Destroyed", LocalizationManager.CurrentLanguage);
            }
            if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4)
            {
                // This mission reports against a fixed total of four rather than the array length,
                // so with three left it shows 1/4.
                ObjectivesManager.Instance.ShowNotificiationAlert(repoStr + ": " + (4 - weaponObjectsCount) + "/4", 1f);
            }
            else {
                ObjectivesManager.Instance.ShowNotificiationAlert(repoStr + ": " + (weaponObjects.Length - weaponObjectsCount) + "/" + weaponObjects.Length, 1f);
            }
            if (weaponObjectsCount == 0)
            {
                // Non-grouped completion marks objective 1, while grouped completion marks
                // objective 0.
                ObjectivesManager.Instance.ObjectiveCompleted(1);
                GameState.GetInstance.shouldFinishLevel = true;
            }
        }
    }

}
