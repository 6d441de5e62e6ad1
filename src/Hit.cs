/*
 * Breaks an object on a hard impact or when asked. It spawns a randomly rotated debris prefab,
 * notifies a parent BlockageManager, then destroys itself.
 */
using UnityEngine;

public class Hit : MonoBehaviour
{
    public GameObject DestroyedObject;
    bool destroyed;

    void OnCollisionEnter(Collision collision)
    {
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
        {
            return;
        }
        // Impacts with a summed force of 25 or less are ignored.
        if (collision.impactForceSum.magnitude > 25)
        {
            DestroyIt();

        }
    }

    public void DestroyIt()
    {
        
        // This guards against a second call before the object is removed at frame end, which would
        // spawn debris and notify the manager twice.
        if (destroyed) return;

        destroyed = true;
        if (DestroyedObject)
        {

            GameObject destroyedGameObject = Instantiate(DestroyedObject, transform.position, transform.rotation);
            float x = Random.Range(0, 180);
            float y = Random.Range(0, 180);
            float z = Random.Range(0, 180);
            destroyedGameObject.transform.Rotate(x, y, z);

        }
        if (GetComponentInParent<BlockageManager>())
        {
            GetComponentInParent<BlockageManager>().AnObjectDestroyed();
        }
        Destroy(gameObject);
    }
}
