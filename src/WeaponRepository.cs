using UnityEngine;

public class WeaponRepository : MonoBehaviour {

    /// <summary>
    /// These game objects will be deactivated on destroying soldier weapon repository
    /// </summary>
    public GameObject[] destroyables;

    private Hit[] blockageObjects;
    private bool destroyed = false;
	
	void Start () {
        blockageObjects = GetComponentsInChildren<Hit>();
	}

    /// <summary>
    /// Destroy this weapon repository, useability on call from bullet
    /// </summary>
    public void DestroyWeaponRepository()
    {
        // The flag makes repeat hits count only once toward the manager tally.
        if (destroyed)
            return;
        destroyed = true;

        // In Sherdil M3 the store is secured, not destroyed: only its minimap marker is switched
        // off and the object stays.
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
        {
            gameObject.GetComponent<bl_MiniMapItem>().enabled = false;
        }
        else
        {
            foreach (GameObject go in destroyables)
            {
                Destroy(go);
            }

            foreach (Hit h in blockageObjects)
            {
                h.DestroyIt();
            }
            Destroy(gameObject);
        }

        // Destroy is deferred to frame end, so this report still runs after it.
        WeaponRepositoryManager.Instance.WeaponRepositoryDestroyed();
    }

    /// <summary>
    /// To detect hit on this objects
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {      


        // Matches the player by exact GameObject name; renaming that object stops the trigger.
        if (other.gameObject.name == "!!!FPS Player")
        {
            DestroyWeaponRepository();
        }
      
    }

}
