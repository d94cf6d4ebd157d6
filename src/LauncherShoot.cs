/*
 * Drives a pooled homing rocket: when taken from the pool it reads speed, damage, lifetime and
 * turn rate from the parent BaseMobScript, detaches, and starts a lifetime timer. Each physics
 * step its velocity points straight at the player while its facing turns gradually. Hitting the
 * player or an Armada ship, being hit by a player bullet, or running out of time each spawn hit
 * VFX from the pool and deactivate the rocket.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LauncherShoot : MonoBehaviour, IPooledObject
{
    public GameObject bulletHitVFX;

    Transform target;
    Rigidbody rocket;
    float rocketSpeed;
    float rocketDamage;
    float rocketLifetime;
    float rocketRotateSpeed;
    BaseMobScript mobScript;
    Player playerScript;
    ObjectPooling pooling;

    Vector3 direction;

    public void OnObjectSpawn()
    {
        pooling = ObjectPooling.instance;
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        target = playerScript.gameObject.transform;

        rocket = GetComponent<Rigidbody>();
        mobScript = GetComponentInParent<BaseMobScript>();
        rocketSpeed = mobScript.bulletSpeed;
        rocketDamage = mobScript.bulletDamage;
        rocketLifetime = mobScript.bulletTimeToDeath;
        rocketRotateSpeed = mobScript.rocketRotateSpeed;



        // Must come after GetComponentInParent above, which finds the mob only while the rocket is
        // still its child.
        gameObject.transform.parent = null;
        StartCoroutine(DisableBullet(rocketLifetime));
    }

    IEnumerator DisableBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        // The VFX prefab's name is passed as the pool key.
        pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        LookAtTarget(playerScript.gameObject);
        direction = (target.position - rocket.position);
        direction.Normalize();

        // Velocity is reset every step, so the rocket homes exactly on the player's current
        // position whatever its facing.
        rocket.velocity = rocketSpeed * (direction);
    }

    public void LookAtTarget(GameObject targetGO)
    {
        Vector3 dir;
        Quaternion lookRot;

        dir = targetGO.transform.position - transform.position;
        dir.y = 0;

        lookRot = Quaternion.LookRotation(dir);

        // The Slerp fraction is deltaTime times the turn rate; at a 0.02 s step and a rate of 5 it
        // covers a tenth of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, Time.deltaTime * rocketRotateSpeed);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript.ApplyDamage(rocketDamage);
            pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // Shot down by the player: counted in stats, and the bullet is disabled as well.
            JsonStatsManager.instance.AddRocket();
            pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
            other.gameObject.SetActive(false);
            return;
        }

        if (other.gameObject.CompareTag("Armada"))
        {
            ArmadaShip armScript = other.GetComponent<ArmadaShip>();
            armScript.ApplyDamage(rocketDamage);

            pooling.SpawnObjectFromPool(bulletHitVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
        }
    }
}
