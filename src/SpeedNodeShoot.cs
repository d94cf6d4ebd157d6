using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled mob bullet. On spawn it copies speed, damage and lifetime from the parent BaseMobScript,
/// detaches and flies along its local forward axis. Player and Armada hits deal damage and leave
/// sparks. Afterburner triggers are passed through, and any other trigger leaves sparks and
/// deactivates it without damage.
/// </summary>
public class SpeedNodeShoot : MonoBehaviour, IPooledObject
{
    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    /// <summary>
    /// The default of 2 is replaced on every spawn by the mob's value.
    /// </summary>
    float bulletTimeToDeath = 2;

    BaseMobScript mobScript;

    Player playerScript;

    public GameObject sparks;

    public void OnObjectSpawn()
    {
        // Must run before the detach below, while the mob is still a parent.
        mobScript = GetComponentInParent<BaseMobScript>();

        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        gameObject.transform.parent = null;
        pool = ObjectPooling.instance;

        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));

        StartCoroutine(DisableBullet(bulletTimeToDeath));
    }

    IEnumerator DisableBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        // Deactivating the object stops its coroutines, so a bullet that hits early does not get
        // this second deactivation.
        gameObject.SetActive(false);
    }

    ObjectPooling pool;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            pool.SpawnObjectFromPool(sparks.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
            return;
        }
        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            pool.SpawnObjectFromPool(sparks.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
            gameObject.SetActive(false);
            return;
        }
        // Returning here lets the bullet pass through Afterburner triggers instead of falling
        // through to the catch-all below.
        if (other.gameObject.CompareTag("Afterburner"))
        {
            return;
        }
        pool.SpawnObjectFromPool(sparks.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
        gameObject.SetActive(false);
    }
}
