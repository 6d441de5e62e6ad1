/*
 * Spawns a missile prefab from Resources just under a given transform and pushes it forward with a
 * random force. When it hits an object on layer 10 or 30, it triggers the GrenadeScript explosion
 * on the same object and destroys the missile 0.6 seconds later. The exploded flag runs the
 * explosion at most once, even if several collisions arrive.
 */
using UnityEngine;

public class BlastAttack : MonoBehaviour
{
    public GameObject explosion;

    public AudioSource audioSource;
    public Rigidbody _rigidbody;
    Vector3 missilePosition;
    bool exploded;
    public static BlastAttack CreateMissile(Transform jetTransform)
    {
        GameObject newMissile = Instantiate(Resources.Load("Missile"))as GameObject;

        newMissile.transform.position = new Vector3(0f, 0f, 0f);
        // Integer Random.Range(-2, 2) shifts x and z by -2 to 1, and y sits half a unit below the
        // source.
        newMissile.transform.position = new Vector3(jetTransform.position.x + Random.Range(-2, 2), jetTransform.position.y - 0.5f, jetTransform.position.z + Random.Range(-2, 2));


        BlastAttack missleScript = newMissile.GetComponent<BlastAttack>();
        missleScript.missilePosition = newMissile.transform.position;
        missleScript._rigidbody = newMissile.GetComponent<Rigidbody>();
        missleScript.audioSource = newMissile.GetComponent<AudioSource>();
        missleScript.Initialize();
        return missleScript;
    }
    void Initialize()
    {
        // The force is an integer from 600 to 799 along the missile's own forward axis, which
        // keeps the prefab's rotation because none is set.
        _rigidbody.AddForce(transform.forward * Random.Range(600, 800));
    }
    void OnEnable()
    {

    }


    void OnCollisionEnter(Collision col)
    {
        Debug.LogError("col.gameObject.layer" + col.gameObject.layer);
        if (col.gameObject.layer == 10 || col.gameObject.layer == 30)
        {
            Explode();
            Destroy(gameObject, 0.6f);
        }   
    }

    public void Explode()
    {     
        if (exploded)
            return;
        exploded = true;
        transform.GetComponent<GrenadeScript>().ExplodeLandMine();
    }
   
}
