/*
 * Passes damage from PlayerBullet-tagged collisions to the HardDriveFSM on this object or a
 * parent, using the bullet's Shoot.bulletDamage.
 */
using UnityEngine;

public class HardDriveHitBox : MonoBehaviour
{
    HardDriveFSM hardDriveScript;

    void Start()
    {
        hardDriveScript = GetComponentInParent<HardDriveFSM>();
    }
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("PlayerBullet"))
        {
            hardDriveScript.ApplyDamage(collision.gameObject.GetComponent<Shoot>().bulletDamage);
        }
    }
}
