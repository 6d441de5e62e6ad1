/*
 * Runs a thrown smoke grenade. Setting grenade pushes its rigidbody once along the player's
 * facing. The first hit on layer 10 or 30 swaps the initial smoke for the lasting particle effect
 * and plays a thud if sound effects are on. Ten seconds later, a coroutine fades that effect's
 * material copy, then destroys the object and the copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokeGrenadeScript : MonoBehaviour
{
    public GameObject player;
    public GameObject explosion;
    public GameObject explosionInstance;
    public bool grenade;
    private Rigidbody rb;
    private Transform myTransform;
    public float force = 200.0f;
    public AudioClip collideThudSound;
    public AudioSource audioSource;
    public Vector3 forceDirection;
    public GameObject indicatorCanvas;
    public GameObject initSmoke;
    public GameObject endSmoke;
    public ParticleSystem system;
    public Material ReferenceMat;
    private Material mat;

    private bool thudPlayed = false;

    // Use this for initialization
    void Start()
    {
        if (initSmoke)
        {
            initSmoke.SetActive(true);
        }
        endSmoke.SetActive(false);
        system = endSmoke.GetComponent<ParticleSystem>();
        // Each grenade gets its own copy of ReferenceMat, so fading its tint leaves other users of
        // the reference material unchanged.
        mat = CreateMaterial();
        endSmoke.GetComponent<ParticleSystemRenderer>().material = mat;
        audioSource = GetComponent<AudioSource>();
        myTransform = transform;
    }

    void OnEnable()
    {
    }

    void addForce()
    {
        forceDirection = player.transform.forward;
        // In FixedUpdate, deltaTime is the fixed step, so with 0.02 s the impulse is 200 × 0.02 =
        // 4 along the facing.
        GetComponent<Rigidbody>().AddForce(forceDirection * force * Time.deltaTime, ForceMode.Impulse);
    }

    void FixedUpdate()
    {

        if (grenade)
        {
            addForce();
            // Clearing the flag limits the push to one physics step per setting.
            grenade = false;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == 10 || col.gameObject.layer == 30)
        {
            // Later bounces neither replay the thud nor schedule another fade.
            if (!thudPlayed)
            {
                thudPlayed = true;
                if (PlayerPrefs.GetInt("soundfx") == 1)
                {
                    audioSource.PlayOneShot(collideThudSound);
                }
                if (initSmoke)
                {
                    initSmoke.SetActive(false);
                }
                endSmoke.SetActive(true);
                Invoke("StartSmokeFadeout", 10);
            }
        }
    }

    public Material CreateMaterial()
    {
        Material material = new Material(ReferenceMat);
        return material;
    }

    void StartSmokeFadeout()
    {
        StartCoroutine(SmokeFadeOutCoRoutine(255));
    }

    /// <summary>
    /// Each call waits 0.1 s, drops alpha by 5 and restarts itself. From 255, the 51st call reaches
    /// 0 and destroys, about 5.1 s in.
    /// </summary>
    IEnumerator SmokeFadeOutCoRoutine(float alpha)
    {
        yield return new WaitForSeconds(0.1f);
        alpha -= 5;
        if (alpha > 0)
        {
            // Dividing by 255 maps alpha into the 0–1 colour range.
            Color color = new Color(0.60784316f, 0.60784316f, 0.60784316f, alpha / 255);
            mat.SetColor("_TintColor", color);
            StartCoroutine(SmokeFadeOutCoRoutine(alpha));
        }
        else
        {
            Destroy(this.gameObject, 1.0f);
            // The material copy was created by this script, so it is destroyed along with the
            // object.
            Destroy(mat, 1.0f);
        }
    }
}
