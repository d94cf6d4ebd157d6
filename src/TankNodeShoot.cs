/*
 * Pooled grenade fired straight along its local up axis. On spawn it caches the pool, the player
 * components and the mob's values, then detaches. When its lifetime ends it leaves a hit effect
 * and deactivates. A player hit pushes the player away, deals damage and ends it; a TankDie
 * trigger ends it without damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankNodeShoot : MonoBehaviour, IPooledObject
{
    Rigidbody grenade;
    float grenadeSpeed;
    float grenadeDamage;
    float grenadeForce;
    float grenadeTimeToDeath;
    BaseMobScript mobScript;
    Player playerScript;

    public GameObject bulletHitVFX;

    Rigidbody playerRB;

    ObjectPooling pooling;

    public void OnObjectSpawn()
    {
        pooling = ObjectPooling.instance;
        // The player is looked up on every reuse, so a grenade taken from the pool always targets
        // the current tagged player.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerRB = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();

        mobScript = GetComponentInParent<BaseMobScript>();

        grenadeSpeed = mobScript.bulletSpeed;
        grenadeDamage = mobScript.bulletDamage;
        grenadeTimeToDeath = mobScript.bulletTimeToDeath;

        grenadeForce = mobScript.grenadeForce;

        gameObject.transform.parent = null;

        grenade = GetComponent<Rigidbody>();
        // Launch velocity is along local y, unlike the forward-firing bullets.
        grenade.velocity = transform.TransformDirection(new Vector3(0, grenadeSpeed, 0));

        StartCoroutine(DisableBullet(grenadeTimeToDeath));
    }

    IEnumerator DisableBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        pooling.SpawnObjectFromPool(bulletHitVFX.name, this.gameObject.transform.position, this.gameObject.transform.rotation, this.gameObject.transform);
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {

            Vector3 distanceFromPlayer = other.transform.position - transform.position;
            // Normalizing makes the push equal to grenadeForce in size whatever the distance. A
            // player 4 units to the right is pushed (1, 0, 0) × grenadeForce.
            distanceFromPlayer.Normalize();

            playerRB.AddForce(distanceFromPlayer * grenadeForce);
            playerScript.ApplyDamage(grenadeDamage);
            pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            // Deactivation stops DisableBullet, so the hit effect is not spawned a second time.
            gameObject.SetActive(false);
        }
        else if (other.gameObject.CompareTag("TankDie"))
        {
            pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
        }
    }
}
