using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger zone that starts the listed spawners, turns on the listed objects and turns off the
/// listed triggers when the player enters.
/// </summary>
public class SpawnEnemiesTrigger : MonoBehaviour
{
    [Header("Reference Spawners Not Enemies!")]
    public List<GameObject> enemySpawner;

    [Header("Reference Walls Not Enemies!")]
    //Used for disabling all walls in a list and calling methods also disable triggers
    public List<GameObject> enemies;

    [Header("Reference Triggers")]
    //disables triggeres in the list above
    public List<GameObject> triggers;

    [Header("Use For Level 3 ")]
    //specific for level 3 boss wall / minion spawn
    public bool level_3;

    [Header("Use For Level 13. Check off both to keep trigger on")]
    //lets the trigger stay on after boss fight for level 13
    public bool level_13;
    public bool remainOn;

    // Start is called before the first frame update
    void Start()
    {
        //Grabs all enemies in the list and turns them off.
        for (int i = 0; i < enemies.Count; i++)
        {
            // Objects in this list start hidden and are shown only when the player enters.
            enemies[i].SetActive(false);
        }
    }

    private void Update()
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        //If player walks into this trigger, it starts the spawner attached to going.
        if (other.gameObject.tag == "Player")
        {
            //Start the enemy spawners in the list.
            for (int i = 0; i < enemySpawner.Count; i++)
            {
                // Each spawner entry must carry an EnemySpawner, or this throws and the loops
                // below do not run.
                enemySpawner[i].GetComponent<EnemySpawner>().SpawnStart();
            }

            //Enables enemies in the list
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].SetActive(true);
            }

            //Disables triggers in the list.
            for (int i = 0; i < triggers.Count; i++)
            {
                triggers[i].SetActive(false);
            }

            //Keeps trigger on for level 3
            if (level_3)
            {
                // With level_3 set, the trigger stays active and can fire again on every later
                // entry.
                return;
            }

            //Checks to see if level 13 bool is true and that the remain on bool is checked
            if (level_13 && remainOn)
            {
                // Level 13 stays active only when both flags are set; level_13 on its own still
                // disables it.
                return;
            }
            //Remaining levels
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
