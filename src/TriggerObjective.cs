using UnityEngine;

/// <summary>
/// Trigger that turns on objective rows partway through a level. It sets the tracker's flag,
/// shows the row's total and adds the row to TotalObjectiveCount (bosses are not counted there).
/// </summary>
public class TriggerObjective : MonoBehaviour
{
    //True when object necessary in room
    public bool boss;
    public bool enemy;
    public bool generator;
    public bool spawner;
    public bool boombox;
    public bool rooms;
    public bool walls;
    public bool key;

    private ObjTrackerCollision tracker;

    // Start is called before the first frame update
    void Start()
    {
        //Finds the objective tracker
        tracker = FindObjectOfType<ObjTrackerCollision>();
    }

    //If the object is required, this script takes the object and finds it in the objective tracker to be updated.
    //This will help keep track of which objectives are both required in a specific objective.
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Needs a tracker in the scene, and its Awake must already have filled these
            // references.
            if (boss)
            {
                tracker.bossesDefeated = true;
                tracker.bossesDefeatedObj.SetActive(true);
                tracker.bossesNeeded.text = tracker.bossesTotalNumber.ToString();
            }

            if (enemy)
            {
                tracker.enemiesKilled = true;
                tracker.TotalObjectiveCount++;
                tracker.enemiesKilledObj.SetActive(true);
                tracker.enemiesNeeded.text = tracker.enemiesTotalNumber.ToString();
            }

            if (generator)
            {
                tracker.generatorsDestroyed = true;
                tracker.TotalObjectiveCount++;
                tracker.generatorsDestroyedObj.SetActive(true);
                tracker.generatorsNeeded.text = tracker.generatorsTotalNumber.ToString();
            }

            if (spawner)
            {
                tracker.spawnersObliterated = true;
                tracker.TotalObjectiveCount++;
                tracker.spawnersObj.SetActive(true);
                tracker.spawnersNeeded.text = tracker.spawnersTotalNumber.ToString();
            }

            if (boombox)
            {
                tracker.boomboxesBopped = true;
                tracker.TotalObjectiveCount++;
                tracker.boomBoxObj.SetActive(true);
                tracker.boomBoxNeeded.text = tracker.boomBoxTotalNumber.ToString();
            }

            if (rooms)
            {
                tracker.roomsCleared = true;
                tracker.TotalObjectiveCount++;
                tracker.roomsClearedObj.SetActive(true);
                tracker.roomsNeeded.text = tracker.roomsTotalNumber.ToString();
            }

            if (walls)
            {
                tracker.wallsDecimated = true;
                tracker.TotalObjectiveCount++;
                tracker.wallsClearedObj.SetActive(true);
                tracker.wallsNeeded.text = tracker.wallsTotalNumber.ToString();
            }

            if (key)
            {
                tracker.keysCollected = true;
                tracker.TotalObjectiveCount++;
                tracker.keysCollectedObj.SetActive(true);
                tracker.keysNeeded.text = tracker.keyTotalNumber.ToString();
            }
        }
    }
}
