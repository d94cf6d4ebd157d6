/*
 * Damages the player by bulletDamage whenever a particle from this object's particle system
 * collides with an object tagged Player.
 */
using System.Collections.Generic;
using UnityEngine;

public class TOMShoot : MonoBehaviour
{
    public float bulletDamage;
    List<ParticleCollisionEvent> collisionEvents;

    Player playerScript;
    void Start()
    {
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
        }
    }
}
