/*
 * A collectible gem. The first call to ActivateParticles plays a sound, hides the sprite, starts
 * the particle burst and adds one to GameController.GEMS. The object is destroyed 2 seconds later,
 * which leaves time for the particles to play out.
 */
using UnityEngine;

public class GemBehavior : MonoBehaviour
{
    ParticleSystem thisParticleSystem;
    SpriteRenderer thisSpriteRenderer;
    bool collided;

    SoundsManager SNM;
    
    void Start()
    {
        SNM = GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundsManager>();
        thisParticleSystem = GetComponentInChildren<ParticleSystem>();
        thisSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        
    }

    public void ActivateParticles()
    {
        // collided makes sure a gem counts only once, even if it is touched again during the
        // 2-second delay.
        if (!collided)
        {
            collided = true;
            SNM.PlayGemSound();
            thisSpriteRenderer.enabled = false;
            thisParticleSystem.Play();
            GameController.GEMS++;
            Invoke("DestroyGem", 2);
        }
    }

    void DestroyGem()
    {
        Destroy(gameObject);
    }
}
