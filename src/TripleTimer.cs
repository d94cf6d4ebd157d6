/*
 * Runs a countdown for a timed room. TripleTimerTrigger drives it each frame through BeginTimer,
 * which shows the clock as minutes:seconds:hundredths and keeps every objectsToDestroy entry
 * active. ResetTimer ends the run: it counts one cleared room on the ObjTrackerCollision when
 * rooms are an objective, zeroes the timer and calls DisableObjects. DisableObjects switches off
 * objectsToDestroy, playing the pooled death effect for spawners once time is up, and keeps
 * objectsToNotDespawn on only while time remains.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;


public class TripleTimer : MonoBehaviour
{
    public float enemyTimer = 0.0f;
    public TextMeshProUGUI timerText;
    public List<GameObject> objectsToDestroy;
    public List<GameObject> objectsToNotDespawn;

    private ObjTrackerCollision tracker;
    private ObjectPooling pool;
    //saves the death spawn vfx so it can be called in the disable object function
    private EnemySpawner deathSpawn;

    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        pool = FindObjectOfType<ObjectPooling>();

        // This runs while enemyTimer still holds its inspector value, so with time left
        // objectsToNotDespawn are turned on and spawners go off without the death effect.
        DisableObjects();
        timerText.enabled = false;
    }

    void Update()
    {

    }

    public void BeginTimer()
    {
        //Clock count down
        enemyTimer -= Time.deltaTime;

        timerText.enabled = true;

        //Clock presentation
        float minutes = Mathf.FloorToInt(enemyTimer / 60);
        float seconds = Mathf.FloorToInt(enemyTimer % 60);
        // For example, 75.5 s gives 1, 15 and 50 (minutes, seconds, hundredths).
        float hundredths = Mathf.FloorToInt((enemyTimer % 1) * 100);

        timerText.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);

        SpawnObjects();
    }

    //Resets the timer and adds completeting the first part of the timed room
    public void ResetTimer()
    {
        if (tracker.roomsCleared == true)
        {
            tracker.roomsCurrent += 1;
            tracker.roomCount.text = tracker.roomsCurrent.ToString();
            // This is an equality test, so the sound plays only on the call that brings
            // roomsCurrent exactly to roomsTotalNumber.
            if (tracker.roomsCurrent == tracker.roomsTotalNumber)
            {
                AkSoundEngine.PostEvent("Play_OBJSound", this.gameObject);
            }
        }
        enemyTimer = 0.0f;

        timerText.enabled = false;
        DisableObjects();
    }

    public void SpawnObjects()
    {
        for (int i = 0; i < objectsToDestroy.Count; i++)
        {
            objectsToDestroy[i].SetActive(true);
        }
    }

    public void DisableObjects()
    {
        for (int i = 0; i < objectsToDestroy.Count; i++)
        {
            if (objectsToDestroy[i].GetComponent<EnemySpawner>())
            {
                deathSpawn = objectsToDestroy[i].GetComponent<EnemySpawner>();
                if (enemyTimer <= 0)
                {
                    pool.SpawnObjectFromPool(deathSpawn.deathVFX.name, objectsToDestroy[i].transform.position, objectsToDestroy[i].transform.rotation, objectsToDestroy[i].transform);
                }
            }
            objectsToDestroy[i].SetActive(false);
        }

        for (int i = 0; i < objectsToNotDespawn.Count; i++)
        {
            if (enemyTimer <= 0)
            {
                objectsToNotDespawn[i].SetActive(false);
            }
            else
            {
                objectsToNotDespawn[i].SetActive(true);
            }
        }
    }
}
