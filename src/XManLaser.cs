/*
 * Laser object that removes itself after lifetime seconds and deals bulletDamage each time a
 * collider tagged Player enters its trigger.
 */
using UnityEngine;

public class XManLaser : MonoBehaviour
{
    public int bulletDamage;
    public float lifetime;
    Player playerScript;

    XManFSM xManScript;
    void Start()
    {
        Destroy(gameObject, lifetime);
        xManScript = GetComponentInParent<XManFSM>();

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);

        }
    }
}
