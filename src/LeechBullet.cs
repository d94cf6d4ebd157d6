/*
 * Mob bullet that takes speed, damage and lifetime from the BaseMobScript above it, flies along
 * its local forward axis and damages the first Player or Armada trigger it enters.
 */
using UnityEngine;

public class LeechBullet : MonoBehaviour
{
    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    float bulletTimeToDeath;
    BaseMobScript mobScript;
    Player playerScript;
    // Start is called before the first frame update
    void Start()
    {
        // The values are read once in Start, so later changes on the mob do not affect a bullet
        // already fired.
        mobScript = GetComponentInParent<BaseMobScript>();

        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));

        // Removes the bullet after its lifetime even if it hits nothing, for example 3 seconds for
        // a lifetime of 3.
        Destroy(gameObject, bulletTimeToDeath);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Destroy(gameObject);
        }
    }
}
