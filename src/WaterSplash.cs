/*
 * While this collider stays in a trigger tagged "Water", it spawns and plays a new copy of
 * destroyParticles here on each physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaterSplash : MonoBehaviour {
    public ParticleSystem destroyParticles;
    private ParticleSystem dest;


    private void OnTriggerStay(Collider other)
    {

        if (other.tag == "Water")
        {
            dest = Instantiate(destroyParticles, transform.position, Quaternion.identity);
            dest.Play();
        }
    }
}
