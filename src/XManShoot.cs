/*
 * Pooled enemy bullet: each spawn launches it forward, and it is switched off after three seconds
 * or when it first hits the player, whom it damages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XManShoot : MonoBehaviour, IPooledObject
{
    public float bulletSpeed = 20.0f;
    float bulletDeath = 3;
    Rigidbody bullet;
    public float bulletDamage;
    Player playerScript;
    public void OnObjectSpawn()
    {
        bullet = GetComponent<Rigidbody>();
        // Converts local forward into world space, so the bullet travels along its current facing
        // at bulletSpeed.
        bullet.velocity = transform.TransformDirection(new Vector3(0f, 0f, bulletSpeed));


        StartCoroutine(DisableBullet(bulletDeath));
    }

    IEnumerator DisableBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            gameObject.SetActive(false);

        }
    }
}
