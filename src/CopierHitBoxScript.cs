/*
 * Forwards trigger contacts to the CopierFSM on the same object: player bullets deal their
 * bulletDamage and are deactivated, and touching the player applies the charge hit.
 */
using UnityEngine;

public class CopierHitBoxScript : MonoBehaviour
{
    CopierFSM copierScript;
    Shoot bulletScript;
    float bulletDamage;
    GameObject hit;

    // Start is called before the first frame update
    void Start()
    {
        copierScript = GetComponent<CopierFSM>();
    }

    void OnCollisionEnter(Collision collision)
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            hit = other.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;
            copierScript.ApplyDamage(bulletDamage);
            hit.SetActive(false);
        }

        // Not gated by the boss state, so any contact with the player applies damage and
        // knockback.
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("CopyHit");
            copierScript.ChargeHit();
        }
    }
}
