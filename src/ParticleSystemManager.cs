/*
 * Plays or stops every particle system listed in DieParticleSystems, such as the burst
 * PlayerController.Die starts on death. An empty array does nothing.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour
{
    [Header("Particles Systems")]
    public ParticleSystem[] DieParticleSystems;

    void Start()
    {

    }

    void Update()
    {

    }

    public void PlayDieParticleSystems()
    {
        for (int i = 0; i < DieParticleSystems.Length; i++)
        {
            DieParticleSystems[i].Play();
        }
    }

    public void StopDieParticleSystems()
    {
        for (int i = 0; i < DieParticleSystems.Length; i++)
        {
            DieParticleSystems[i].Stop();
        }
    }
}
