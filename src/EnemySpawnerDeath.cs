/*
 * Passes player bullet hits on this object's collider to the EnemySpawner above it, using the
 * damage read from the bullet's Shoot component.
 */
using UnityEngine;

public class EnemySpawnerDeath : MonoBehaviour
{
    [Header("Designer Changeable")]

    EnemySpawner mainScript;
    GameObject hit;

    Shoot bulletScript;
    float bulletDamage;

    // Start is called before the first frame update
    void Start()
    {
        mainScript = GetComponentInParent<EnemySpawner>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hit = collision.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;

            mainScript.ApplyDamage(bulletDamage);
            // The bullet is deactivated rather than destroyed once its damage is applied.
            hit.SetActive(false);
        }


    }
}
