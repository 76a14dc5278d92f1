/*
 * Destroys its object after the particle system's duration plus start lifetime has passed.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
    void Start()
    {
        if (gameObject.GetComponent<ParticleSystem>())
            Destroy(gameObject, gameObject.GetComponent<ParticleSystem>().main.duration + gameObject.GetComponent<ParticleSystem>().startLifetime);
    }
}
