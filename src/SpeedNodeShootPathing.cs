/*
 * Instantiated mob bullet that reads its values from a parent PathingMobScript. It makes sparks
 * when fired and on each hit, damages Player and Armada targets, and is destroyed on a hit or
 * after its lifetime.
 */
using UnityEngine;

public class SpeedNodeShootPathing : MonoBehaviour
{
    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    float bulletTimeToDeath = 2;

    PathingMobScript mobScript;

    Player playerScript;

    public GameObject sparks;

    // Start is called before the first frame update
    void Start()
    {

        // The values are read before the detach that follows, while the parent mob is still
        // reachable.
        mobScript = GetComponentInParent<PathingMobScript>();

        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        gameObject.transform.parent = null;

        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));

        // A spark instance is also made at launch, not just on impact.
        Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject, bulletTimeToDeath);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
        // Other tags are ignored, so this bullet passes through everything but these two targets
        // until its lifetime ends.
        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }
}
