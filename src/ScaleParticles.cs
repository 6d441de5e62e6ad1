/*
 * Each frame, even in edit mode, sets the particles' start size to the length of the object's
 * world scale vector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleParticles : MonoBehaviour
{
    void Update()
    {
        gameObject.GetComponent<ParticleSystem>().startSize = transform.lossyScale.magnitude;
    }
}
