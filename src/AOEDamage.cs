/*
 * Deals the fixed areaDamage amount to each collider that enters this trigger. The damage goes to
 * the damage method of the component that matches the collider's tag: Tier1 mobs, the Player or
 * Armada ships.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class AOEDamage : MonoBehaviour
{
    /// <summary>
    /// Applied once per entry; a collider that stays inside takes no further damage.
    /// </summary>
    public float areaDamage;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter (Collider other)
    {
        if(other.gameObject.CompareTag("Tier1"))
        {
            other.GetComponent<BaseMobScript>().ApplyDamage(areaDamage);
            
        }
        if(other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<Player>().ApplyDamage(areaDamage);
        }
        if(other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(areaDamage);           
        }
    }









}
