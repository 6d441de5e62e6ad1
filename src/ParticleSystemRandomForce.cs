/*
 * Picks a new constant force for the particle system's force-over-lifetime on each axis, drawn
 * between that axis's min and max. This repeats every delay seconds, starting delay seconds after
 * Start.
 */
using UnityEngine;

public class ParticleSystemRandomForce : MonoBehaviour
{
    #region --- Vars ---
    public float zMin;
    public float zMax;
    public float xMin = -3f;
    public float xMax = 3f;
    public float yMin = 1f;
    /// <summary>
    /// With these defaults the y force is always 1, and z stays 0.
    /// </summary>
    public float yMax = 1f; 
    public float delay = 5f;
    #endregion

    #region --- Private ---
    void NewForce()
    {
        ParticleSystem ps = this.GetComponent<ParticleSystem>();

        // Random force on each axis within its min/max range.
        ParticleSystem.ForceOverLifetimeModule forceModule = ps.forceOverLifetime;
        forceModule.x = Random.Range(xMin, xMax); ;
        forceModule.y = Random.Range(yMin, yMax);
        forceModule.z = Random.Range(zMin, zMax);
    }

    #endregion

    #region --- MonoBehaviour ---
    void Start()
    {
        InvokeRepeating("NewForce", delay, delay);
    }

    #endregion
}
