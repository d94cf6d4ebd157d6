/*
 * Trigger that deals a fixed inspector damage to a Player or an Armada ship it touches and then
 * destroys itself.
 */
using UnityEngine;

public class LeechShoot : MonoBehaviour
{
    [Header("Designer Changeable")]
    public int bulletDamage;

    Player playerScript;

    private void OnTriggerEnter(Collider other)
    {
        // player gets damaged (enemies CANNOT hit other enemies)
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Hit");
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
