/*
 * Health pickup that picks one of three heal sizes at random when it starts. When the Player
 * touches it, it adds that amount, clamps health to the player's maximum, refreshes the health
 * text and destroys itself.
 */
using UnityEngine;
using TMPro;

public class HealthPickup : MonoBehaviour
{
    private bool healthPack;
    private bool healthPlus;
    private bool ultraHealth;

    private int pHealth = 5;
    private int plusHealth = 10;
    private int uHealth = 25;

    private Player thePlayer;
    private GameObject player;
    private int selectPack;

    private void Start()
    {
        // Looks the player up by object name, so that object must be named Player, while the
        // trigger check goes by tag.
        player = GameObject.Find("Player");
        thePlayer = player.GetComponent<Player>();

        InitializeHealthPack();
    }

    private void Update()
    {

    }

    private void AddHealth()
    {
        // At full health nothing is added, but the pickup is still used up. Example: at 95 of 100,
        // the 25 pack gives 120, which is clamped to 100.
        if (healthPack == true && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += (pHealth);
        }
        else if (healthPlus == true && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += (plusHealth);
        }
        else if(ultraHealth == true && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += (uHealth);
        }

        if (thePlayer.currentHealth > thePlayer.maxHealth)
        {
            thePlayer.currentHealth = thePlayer.maxHealth;
        }

        thePlayer.playerHealth.text = "Health: " + thePlayer.currentHealth;
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            AddHealth();
        }
    }

    private void InitializeHealthPack()
    {
        // The integer overload excludes the upper bound, so the result is 0, 1 or 2.
        selectPack = Random.Range(0, 3);

        if (selectPack == 0)
        {
            healthPack = true;
        }
        else if (selectPack == 1)
        {
            healthPlus = true;
        }
        else
            ultraHealth = true;
    }
}
