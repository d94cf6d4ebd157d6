/*
 * Drives survival enemy spawning. Each time spawnGlobalCD passes while spawning is Active, it
 * takes the player's room from RoomLogic and gathers spawners from that room and its unlocked
 * neighbours. It then picks one spawner at random and starts its SurvivalSpawn coroutine with a
 * weighted-random enemy name. The weights come from per-level-band SpawnChance values, expanded
 * into string lists in Awake. A level-up resets the per-round count, shortens the cooldown and
 * pauses spawning; spawning also starts paused for eight seconds. Attempts do nothing once the
 * round's count reaches LevelManager.GetEnemiesToKill().
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class SpawnManager : MonoBehaviour
{
    public enum GlobalSpawningStatus
    {
        Active,
        Suspended
    }

    [Header("Scriptable Object For Level")]
    public SurvivalLevelData LevelSO;

    [Header("Every Room in the Level")]
    public List<Room> AllRoomsInLevel;

    [Header("Cooldowns")]
    public float spawnGlobalCD;
    public float spawnDelayBetweenRounds;

    public LevelManager levelManager;
    public RoomLogic roomLogic;

    /// <summary>
    /// Counted by OnSpawnedEnemy events rather than by TrySpawnEnemy, so it tracks the spawns that
    /// spawners report.
    /// </summary>
    public float currentEnemiesSpawnedThisRound;

    [Header("Edit Spawn Chances")]
    public SpawnChance LevelsOneToFive;
    public SpawnChance LevelsSixToTen;
    public SpawnChance LevelsElevenToFifteen;
    public SpawnChance LevelsSixteenToTwenty;
    public SpawnChance TwentyAndAbove;

    /// <summary>
    /// Time since the last attempt; reset after each attempt whether or not anything spawned.
    /// </summary>
    float spawnGCDTimer;

    public GlobalSpawningStatus globalSpawningStatus;

    /// <summary>
    /// Expanded weight lists: a name appears as many times as its weight, so a uniform random index
    /// gives a weighted pick.
    /// </summary>
    List<string> RNGLevel_1_5;
    List<string> RNGLevel_6_10;
    List<string> RNGLevel_11_15;
    List<string> RNGLevel_16_20;
    List<string> RNGLevel_21_plus;

    void Awake()
    {
        currentEnemiesSpawnedThisRound = 0;

        RNGLevel_1_5 = new List<string>();
        RNGLevel_6_10 = new List<string>();
        RNGLevel_11_15 = new List<string>();
        RNGLevel_16_20 = new List<string>();
        RNGLevel_21_plus = new List<string>();

        // Built once in Awake, so changing SpawnChance values at runtime does not affect picks.
        FillRNGList(ref LevelsOneToFive, ref RNGLevel_1_5);
        FillRNGList(ref LevelsSixToTen, ref RNGLevel_6_10);
        FillRNGList(ref LevelsElevenToFifteen, ref RNGLevel_11_15);
        FillRNGList(ref LevelsSixteenToTwenty, ref RNGLevel_16_20);
        FillRNGList(ref TwentyAndAbove, ref RNGLevel_21_plus);
    }

    void Start()
    {
        GameEvents.current.OnLevelUp += OnLevelUp;
        GameEvents.current.OnSpawnedEnemy += OnEnemySpawned;

        // Spawning stays Suspended for the first eight seconds.
        StartCoroutine(DelaySpawns(8));
    }

    void Update()
    {
        spawnGCDTimer += Time.deltaTime;

        // The timer keeps growing while spawning is suspended, so the first attempt after resuming
        // happens right away.
        if (spawnGCDTimer > spawnGlobalCD && CanSpawn())
        {
            // If currentRoomID matches no room, GetRoom returns null and ViableSpawners throws.
            TrySpawnEnemy(GetRoom(roomLogic.currentRoomID));
            spawnGCDTimer = 0;
        }
    }

    /// <summary>
    /// Linear search; with duplicate IDs the first room wins, and an unknown ID gives null.
    /// </summary>
    public Room GetRoom(int id)
    {
        foreach (Room r in AllRoomsInLevel)
        {
            if (r.ThisRoomID == id)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false for an ID that matches no room.
    /// </summary>
    public bool IsRoomUnlocked(int id)
    {
        foreach (Room r in AllRoomsInLevel)
        {
            if (r.ThisRoomID == id)
            {
                return r.isUnlocked;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true for an empty room list.
    /// </summary>
    public bool AllRoomsUnlocked()
    {
        foreach (Room r in AllRoomsInLevel)
        {
            if (r.isUnlocked == false)
            {
                return false;
            }
        }
        return true;
    }

    // Returns a list of a room's spawners. I want to have all rooms be reachable through all other rooms (so logically you can kind of work around the back?)
    // So here we want the room's spawnersm its door spawners, and any spawners attached to that door
    public List<GameObject> ViableSpawners(Room Room)
    {
        // Throws on a null room, because a null would fail later at its AdjacentRooms.
        if (Room == null) 
        {
            throw new ArgumentNullException("Passed Room Was Null");
        }

        Debug.Log(Room.RoomName);

        List<GameObject> viableSpawnerList = new List<GameObject>();

        // Only unlocked neighbours add their spawners. A spawner listed in more than one room
        // appears more than once, which raises its chance in PickSpawner.
        foreach (AdjectentRoom ar in Room.AdjacentRooms)
        {
            Debug.Log("BoolChecks: " + ar.LinkName + IsRoomUnlocked(ar.LinkedRoomID));
            if (IsRoomUnlocked(ar.LinkedRoomID))
            {
                // IsRoomUnlocked returned true, so GetRoom finds this ID here.
                for (int i = 0; i < GetRoom(ar.LinkedRoomID).RoomSpawners.Count; i++)
                {
                    viableSpawnerList.Add(GetRoom(ar.LinkedRoomID).RoomSpawners[i]);
                }
            }
        }

        // The room's own spawners are always added, whether or not the room itself is unlocked.
        foreach (GameObject spawner in Room.RoomSpawners)
        {
            viableSpawnerList.Add(spawner);
        } 

        foreach (GameObject go in viableSpawnerList)
        {
            Debug.Log(go.name);
        }

        return viableSpawnerList;
    }

    void OnLevelUp()
    {
        currentEnemiesSpawnedThisRound = 0;
        // Lowers the cooldown by 0.01 per level-up only while it is above 0.15, so it can end up
        // to 0.01 below 0.15.
        if (spawnGlobalCD > 0.15f)
            spawnGlobalCD -= 0.01f;

        // Suspend Spawning For x Seconds between levels 
        StartCoroutine(SpawnDelayBetweenRounds());
    }

    // Increment Count of Enemies spawned for this round only
    void OnEnemySpawned()
    {
        // Resets to zero on each level-up.
        currentEnemiesSpawnedThisRound += 1;
    }

    // Fills the RNG list with the passed SpawnChance
    public void FillRNGList(ref SpawnChance chances, ref List<string> list)
    {
        // Appends in a fixed order that does not affect probability. For example, shell 3 and
        // speed 1 give [Shell, Shell, Shell, Speed], a 75% chance of Shell. A weight of zero or
        // less adds nothing.
        for (int i = 0; i < chances.shell; i++)
        {
            list.Add("Shell");
        }

        for (int i = 0; i < chances.speed; i++)
        { 
            list.Add("Speed");
        }

        for (int i = 0; i < chances.split; i++)
        {
            list.Add("Split");
        }
        
        for (int i = 0; i < chances.tank; i++)
        {
            list.Add("Tank");
        }

        for (int i = 0; i < chances.pulse; i++)
        {
            list.Add("Pulse");
        }

        for (int i = 0; i < chances.doom; i++)
        {
            list.Add("Doom");
        }

        for (int i = 0; i < chances.launcher; i++)
        {
            list.Add("Launcher");
        }
    }

    IEnumerator SpawnDelayBetweenRounds()
    {
        globalSpawningStatus = GlobalSpawningStatus.Suspended;

        yield return new WaitForSeconds(spawnDelayBetweenRounds);

        globalSpawningStatus = GlobalSpawningStatus.Active;

        yield return null;
    }

    IEnumerator DelaySpawns(float seconds)
    {
        globalSpawningStatus = GlobalSpawningStatus.Suspended;

        yield return new WaitForSeconds(seconds);

        globalSpawningStatus = GlobalSpawningStatus.Active;

        yield return null;
    }

    public bool CanSpawn()
    {
        if (globalSpawningStatus != GlobalSpawningStatus.Active)
        {
            return false;
        }

        return true;
    }

    // Choose an enemy to spawn
    public string PickEnemyToSpawn()
    {
        // Bands are ≤5, 6–10, 11–15, 16–20 and ≥21; the returned name is passed to the spawner.
        float currLevel = levelManager.currentLevel;

        // Looking back, this probably could have just been one list, but I don't want to risk changing it now
        if (currLevel <= 5)
        {
            // If a band's list is empty, Random.Range(0, 0) returns 0 and the indexing throws.
            return RNGLevel_1_5[Random.Range(0, RNGLevel_1_5.Count)];
        }
        else if (currLevel >= 6 && currLevel <= 10)
        {
            return RNGLevel_6_10[Random.Range(0, RNGLevel_6_10.Count)];
        }
        else if (currLevel >= 11 && currLevel <= 15)
        {
            return RNGLevel_11_15[Random.Range(0, RNGLevel_11_15.Count)];
        }
        else if (currLevel >= 16 && currLevel <= 20)
        {
            return RNGLevel_16_20[Random.Range(0, RNGLevel_16_20.Count)];
        }
        else if (currLevel >= 21)
        {
            return RNGLevel_21_plus[Random.Range(0, RNGLevel_21_plus.Count)];
        }
        return null;
    }

    // Picks a random spawner from an adjacent room
    public GameObject PickSpawner(List<GameObject> spawnerList)
    {
        Debug.Log("Picking Spawn, Count: " + spawnerList.Count);

        // An empty list gives null, and TrySpawnEnemy then skips the spawn.
        if (spawnerList.Count == 0)
        {
            return null;
        }
         
        int SpawnerListIndex = Random.Range(0, spawnerList.Count);

        GameObject rngSpawner = spawnerList[SpawnerListIndex];

        Debug.Log("Picking SpawnDone");
        return rngSpawner;
    }

    // Start the coroutine to spawn all the enemies
    public void TrySpawnEnemy(Room room)
    {
        // if the threshold is larger than the count, spawn on all active rooms
        if (levelManager.GetEnemiesToKill() > currentEnemiesSpawnedThisRound)
        {
            // Pick spawner of unlocked room

            GameObject spawner = PickSpawner(ViableSpawners(room));

            // Nothing is counted here; the count rises only when the spawner raises
            // OnSpawnedEnemy.
            if (spawner != null && this.isActiveAndEnabled)
            {
                // Starts the coroutine by its string name on the spawner's EnemySpawner component,
                // passing the enemy name as its one argument.
                spawner.GetComponent<EnemySpawner>().StartCoroutine("SurvivalSpawn", PickEnemyToSpawn());
            }
        }
    }
}
