using System.Collections.Generic;
using UnityEngine;
using TMPro;


/// <summary>
/// Timed room: while the countdown runs the listed objects are switched on. When it ends, the room
/// counts as cleared and the objects are removed.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public float enemyTimer = 0.0f;
    public TextMeshProUGUI timerText;
    public List<GameObject> objectsToDestroy;

    private ObjTrackerCollision tracker;
    private ObjectPooling pool;
    //saves the death spawn vfx so it can be called in the disable object function
    private EnemySpawner deathSpawn;

    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        pool = FindObjectOfType<ObjectPooling>();

        // Called while enemyTimer is still its inspector value. If that value is above 0, spawners
        // are switched off without their death effect.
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
        // 75.5 s gives 1 (whole minutes), 15 (seconds) and 50 (hundredths), shown as "01:15:50".
        float seconds = Mathf.FloorToInt(enemyTimer % 60);
        float hundredths = Mathf.FloorToInt((enemyTimer % 1) * 100);

        timerText.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);

        // Switches the objects on again every frame while the timer runs.
        SpawnObjects();
    }

    //Resets the timer and adds completeting the first part of the timed room
    public void ResetTimer()
    {
        // Adds one cleared room only when the rooms objective is active. Each room needs its timer
        // to end exactly once, or the == test in ObjTrackerCollision is skipped.
        if(tracker.roomsCleared == true)
        {
            tracker.roomsCurrent += 1;
            tracker.roomCount.text = tracker.roomsCurrent.ToString();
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
                // Once the time has run out, the pooled death effect plays at the spawner's
                // position. Every object is turned off.
                if (enemyTimer <= 0)
                {
                    // The pool is looked up by the death effect's object name, so the pool entry
                    // has to match that name.
                    pool.SpawnObjectFromPool(deathSpawn.deathVFX.name, objectsToDestroy[i].transform.position, objectsToDestroy[i].transform.rotation, objectsToDestroy[i].transform);
                }
            }
            objectsToDestroy[i].SetActive(false);
        }
    }
}
