/*
 * Uses the same periodic flag check and enemy-list pruning as EndLevelAfterDestroy, driven by the
 * scene's ObjTrackerCollision. Once a flag is set and the list is empty, it enables every
 * BoxCollider on endPortal instead of activating the object. It never hides the portal, so the
 * portal stays as placed in the scene until its colliders switch on.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndLevelAfterDialogue : MonoBehaviour
{
    [Header("Objects To Destroy To Spawn EndPortal")]
    public List<GameObject> enemies;
    public float checkTimer = 1f;
    float internalCheckTimer;

    public GameObject endPortal;

    private ObjTrackerCollision tracker;

    // Start is called before the first frame update
    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        // Unlike the destroy variant, Start leaves endPortal's active state alone; only its box
        // colliders are changed later.
        internalCheckTimer = checkTimer;
    }

    // Update is called once per frame
    void Update()
    {

        // Counts down in scaled time and resets to checkTimer after each check, so checks pause
        // while Time.timeScale is 0.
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
                    // GetComponents covers only BoxColliders on the portal object itself, not on
                    // its children; with none attached, this does nothing.
                    foreach (BoxCollider portalCollider in endPortal.GetComponents<BoxCollider>())
                    {
                        portalCollider.enabled = true;
                    }
                }
            }
            // Destroyed objects compare equal to null under Unity's overloaded equality, so this
            // pass drops destroyed enemies rather than deactivated ones.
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
                    foreach (BoxCollider portalCollider in endPortal.GetComponents<BoxCollider>())
                    {
                        portalCollider.enabled = true;
                    }
                }
            }
            internalCheckTimer = checkTimer;
        }
    }

}
