/*
 * Damages a player or Armada ship that enters this trigger, using a damage value copied once at
 * Start from the linked BaseMobScript.
 */
using UnityEngine;

public class DoomBladeEnemy : MonoBehaviour
{
    float bulletDamage;
    public BaseMobScript mobScript;
    Player playerScript;
    void Start()
    {
        // Copied once, so later changes to mobScript.bulletDamage do not reach this blade.
        bulletDamage = mobScript.bulletDamage;
    }
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
        }

        if (other.gameObject.CompareTag("Armada"))
        {
            ArmadaShip armScript = other.GetComponent<ArmadaShip>();
            armScript.ApplyDamage(bulletDamage);
        }
    }
}
