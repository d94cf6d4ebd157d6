/*
 * Relays hits from player bullets on this collider to the GeneratorScript on this object or a
 * parent, which takes the damage, and then switches the bullet off.
 */
using UnityEngine;

public class GeneratorDeath : MonoBehaviour
{
    [Header("Designer Changeable")]
    GeneratorScript mainScript;
    Player playerScript;
    Shoot bulletScript;
    float bulletDamage;
    // Start is called before the first frame update
    void Start()
    {
        mainScript = GetComponentInParent<GeneratorScript>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

    }

    // Update is called once per frame
    void Update()
    {
        bulletDamage = playerScript.damage;

    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            bulletScript = collision.gameObject.GetComponent<Shoot>();
            // Damage comes from the Shoot component of the bullet that hit, read at collision
            // time.
            mainScript.ApplyDamage(bulletScript.bulletDamage);
            collision.gameObject.SetActive(false);
        }
    }
}
