using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger that stops or destroys the listed spawners when the player enters.
/// </summary>
public class StopSpawnTrigger : MonoBehaviour
{
    public List <GameObject> enemySpawner;
    public bool destroySpawner;

    //Stops the spawn
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            //Deactivates all enemy spawners.
            for (int i = 0; i < enemySpawner.Count; i++)
            {
                //Destroys the spawners so they don't spawn things while sitting in the scene.
                if (destroySpawner)
                {
                    Destroy(enemySpawner[i]);
                }
                else
                {
                    // Without destroySpawner, each entry must carry an EnemySpawner. Stopped
                    // spawners stay in the scene and can be started again.
                    enemySpawner[i].GetComponent<EnemySpawner>().StopSpawn();

                }
            }
        }
    }
}
