using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wall trigger that destroys spawners when the player arrives and removes bullets and Tier enemies
/// that touch it.
/// </summary>
public class StopSpawnTriggerWall : MonoBehaviour
{
    public List<GameObject> enemySpawners;

    //The purpose of this script is to kill all active enemies that don't respawn when killed like the bosses.

    //Destroys spawners, disables bullets, sets mobs current health to 0.
    //If a non respawning enemy is alive when level transition triggers everything breaks so this should fix it
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            //Deactivates all enemy spawners.
            for (int i = 0; i < enemySpawners.Count; i++)
            {
                //Destroys the spawners so they don't spawn things while sitting in the scene.
                Destroy(enemySpawners[i]);
            }
        }

        //Disable enemy and player bullets that reach the wall
        if (other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("PlayerBullet"))
        {
            other.gameObject.SetActive(false);
        }

        //Kill enemies tag based
        if (other.gameObject.CompareTag("Tier1") || other.gameObject.CompareTag("Tier2") ||
            other.gameObject.CompareTag("Tier3"))
        {
            // Sets health to 0 without applying damage. Objects tagged Tier1 to Tier3 must have a
            // BaseMobScript, or this throws.
            other.gameObject.GetComponent<BaseMobScript>().currentHealth = 0;
        }
    }
}
