/*
 * Hides an end portal at start and checks objective flags on the scene's ObjTrackerCollision once
 * every checkTimer seconds. When a flag is set and the enemies list has been emptied, it activates
 * the portal. The boombox flag prunes deactivated objects from the list, while the other flags
 * prune destroyed ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndLevelAfterDestroy : MonoBehaviour
{
    [Header("Objects To Destroy To Spawn EndPortal")]
    public List<GameObject> enemies;
    public float checkTimer = 1f;
    /// <summary>
    /// Reset to checkTimer after each check, so with the default of 1 the flags are checked about
    /// once a second.
    /// </summary>
    float internalCheckTimer;

    public GameObject endPortal;

    private ObjTrackerCollision tracker;
    
    // Start is called before the first frame update
    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        internalCheckTimer = checkTimer;
        endPortal.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // Counts down in scaled time, so checks pause while Time.timeScale is 0.
        internalCheckTimer -= Time.deltaTime;

        if (internalCheckTimer <= 0f)
        {
            if (tracker.boomboxesBopped == true)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    if (enemies[i].activeSelf == false)
                    {
                        enemies.Remove(enemies[i]);
                    }
                }
                if (enemies.Count == 0)
                {
                    endPortal.SetActive(true);
                }
            }
            // Destroyed objects compare equal to null under Unity's overloaded equality, so this
            // pass drops destroyed enemies. The two flag checks are independent, and both passes
            // can run in one check.
            if (tracker.generatorsDestroyed == true || tracker.wallsDecimated == true || tracker.bossesDefeated == true || tracker.spawnersObliterated == true || tracker.enemiesKilled == true)
            {
                for (int i = 0; i < enemies.Count; i++)
                {

                    if (enemies[i] == null)
                    {
                        enemies.Remove(enemies[i]);
                    }
                }
                if (enemies.Count == 0)
                {
                    endPortal.SetActive(true);
                }
            }
            internalCheckTimer = checkTimer;
        }
    }
}
