/*
 * Subtracts player bullet damage straight from the parent XManFSM's currentHealth, then
 * deactivates the bullet; XManFSM starts its death once that health reaches zero or below.
 */
using UnityEngine;

public class xManHitBox : MonoBehaviour
{
    XManFSM xManScript;
    Shoot bulletScript;
    float bulletDamage;
    GameObject hit;
    void Start()
    {
        xManScript = GetComponentInParent<XManFSM>();
    }



    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hit = collision.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;
            xManScript.currentHealth -= bulletDamage;
            hit.SetActive(false);

        }
    }

}
