/*
 * Fixed pool of bullet trail objects. Start instantiates poolCount inactive copies,
 * GetBulletFromPool activates and returns the first inactive one, and ReturnBulletToPool
 * deactivates a trail after a delay. The active flag alone marks a trail as in use.
 */
using System.Collections;
using UnityEngine;

public class HelliBulletTrailManager : MonoBehaviour
{
    private static HelliBulletTrailManager instance;
    public static HelliBulletTrailManager Instance {
        get
        {
            return instance;
        }
    }
    public GameObject[] bulletTrailsPool;
    public GameObject bulletTrailPrefab;
    public int poolCount = 20;
    public float timeOriginal = 0.3f;
    void Awake() {
        instance = this;
    }

    void Start()
    {
        bulletTrailsPool = new GameObject[poolCount];
        for (int i = 0; i < poolCount; i++)
        {
            bulletTrailsPool[i] = Instantiate(bulletTrailPrefab);
            bulletTrailsPool[i].SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when every pooled trail is active.
    /// </summary>
    public GameObject GetBulletFromPool()
    {
        for (int i = 0; i < poolCount; i++)
        {
            if (!bulletTrailsPool[i].activeSelf)
            {
                bulletTrailsPool[i].SetActive(true);
                return bulletTrailsPool[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Deactivation runs as a coroutine on this manager after sec seconds, which makes the trail
    /// available to GetBulletFromPool again.
    /// </summary>
    public void ReturnBulletToPool(GameObject bullet, float sec)
    {
        StartCoroutine(FreeBullet(bullet, sec));
    }

    IEnumerator FreeBullet(GameObject bullet,float sec)
    {
        yield return new WaitForSeconds(sec);
        bullet.SetActive(false);
    }
}
