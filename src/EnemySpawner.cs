/*
 * Runs an enemy spawner that has health, shows it on a fill bar, and produces enemies from the
 * shared object pool. Each frame, Update refreshes the bar and calls Death once health reaches
 * zero. It also counts down the gap between spawns; when the gap is used up, it maps enemyType and
 * enemyTier to an index into enemies and calls Spawn on every frame until Spawn finishes a cycle.
 * Spawn plays the spawn particles and animation, waits out spawnParticleLifetime, takes the enemy
 * from the pool and resets both timers. In survival mode, Start turns timed spawning off, and
 * enemies come from SurvivalSpawn, which a caller runs as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemySpawner : MonoBehaviour
{
    /// <summary>
    /// Starting health, copied into currentHealth in Start. The bar fill is currentHealth /
    /// maxHealth, so 30 of 120 fills a quarter.
    /// </summary>
    public float maxHealth;
    private float currentHealth;

    Shoot bulletScript;

    public Image HealthImage;

    private Animator SpawnerAnim;

    /// <summary>
    /// Update checks this before it starts any spawn cycle. SpawnStart and StopSpawn toggle it, and
    /// Start forces it off in survival mode.
    /// </summary>
    public bool isSpawning = true;
    public EnemyEnum enemyType;
    public EnemyTier enemyTier;

    /// <summary>
    /// When true, numberOfSpawns caps how many enemies Spawn produces. When false, the spawner
    /// repeats without limit.
    /// </summary>
    public bool finiteEnemies;
    public int numberOfSpawns;
    /// <summary>
    /// Working count, copied from numberOfSpawns in Start and decremented once per enemy spawned in
    /// finite mode.
    /// </summary>
    private int internalNumberOfSpawns;

    public float timeBetweenSpawns;
    /// <summary>
    /// Counts down every frame and starts at 0, so the first cycle begins on the first frame. Spawn
    /// resets it to timeBetweenSpawns after each enemy.
    /// </summary>
    private float internalTimeBetweenSpawns;

    public float spawnParticleLifetime = 1f;
    /// <summary>
    /// Counts down only while Spawn is being called. The enemy appears when it reaches zero, and it
    /// is then reset to spawnParticleLifetime.
    /// </summary>
    private float internalSpawnParticleLifetime;

    /// <summary>
    /// An indestructible spawner hides its bar and ignores ApplyDamage. In finite mode it destroys
    /// itself once its spawns run out.
    /// </summary>
    public bool indestructableBool;
    public bool fleeBool;
    public float fleeSpeed;

    public TextMeshPro textmesh;
    public Transform DamageTextNum;

    public GameObject spawnPos;

    GameObject clone;
    public GameObject[] enemies;

    public GameObject spawnParticleEffect;
    /// <summary>
    /// Set once the particles and animation of the current cycle have started, so they play once
    /// per cycle even though Spawn runs on every frame of it.
    /// </summary>
    private bool particleActive;

    public GameObject deathVFX;

    /// <summary>
    /// Index into enemies, chosen from type and tier or from the name passed to SurvivalSpawn. A
    /// combination with no case keeps the previous index.
    /// </summary>
    int activeSpawn;

    BaseMobScript mobScript;

    GameObject player;

    /// <summary>
    /// Shared tracker whose spawner counter and text Death updates.
    /// </summary>
    ObjTrackerCollision spawnTrack;
    ObjectPooling pool;
    LevelManager survLevel;

    // Start is called before the first frame update
    void Start()
    {
        SpawnerAnim = gameObject.GetComponent<Animator>();
        pool = ObjectPooling.instance;

        // In survival mode the spawner stays idle until SurvivalSpawn or SpawnStart is called,
        // with no gap between cycles and no spawn limit.
        if (GameManager.instance.survival)
        {
            survLevel = FindObjectOfType<LevelManager>();
            isSpawning = false;
            finiteEnemies = false;
            spawnTrack = FindObjectOfType<ObjTrackerCollision>();
            timeBetweenSpawns = 0;
            numberOfSpawns = 0;
        }
        else
        {
            spawnTrack = FindObjectOfType<ObjTrackerCollision>();
        }


        currentHealth = maxHealth;
        internalNumberOfSpawns = numberOfSpawns;
        internalSpawnParticleLifetime = spawnParticleLifetime;

        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (indestructableBool == true)
        {
            HealthImage.enabled = false;
        }
        else if (indestructableBool == false)
        {
            HealthImage.fillAmount = currentHealth / maxHealth;
        }

        // Runs on every frame while health is at or below zero. Destroy takes effect at the end of
        // the frame.
        if (currentHealth <= 0)
        {
            Death();
        }

        // This timer keeps falling during the particle wait, because it is reset only when an
        // enemy appears. With timeBetweenSpawns 3 and spawnParticleLifetime 1, a cycle starts at 3
        // s, the enemy appears at about 4 s, and the next cycle starts at about 7 s.
        internalTimeBetweenSpawns -= Time.deltaTime;
        if (isSpawning == true && internalTimeBetweenSpawns <= 0)
        {
            // Each type has its own run of indices. TierFour is handled only for ShellNode (index
            // 18), and a tier that a type lacks leaves activeSpawn unchanged.
            switch (enemyType)
            {
                case EnemyEnum.ShellNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 0;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 1;
                            break;

                        case EnemyTier.TierThree:
                            activeSpawn = 2;
                            break;

                        case EnemyTier.TierFour:
                            activeSpawn = 18;
                            break;
                    }
                    break;

                case EnemyEnum.SpeedNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 3;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 4;
                            break;

                        case EnemyTier.TierThree:
                            activeSpawn = 5;
                            break;
                    }
                    break;

                case EnemyEnum.TankNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 6;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 7;
                            break;

                        case EnemyTier.TierThree:
                            activeSpawn = 8;
                            break;
                    }
                    break;

                case EnemyEnum.SplittingNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 9;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 10;
                            break;
                    }
                    break;
                case EnemyEnum.PulsatingNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 11;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 12;
                            break;

                        case EnemyTier.TierThree:
                            activeSpawn = 13;
                            break;
                    }
                    break;

                case EnemyEnum.Doom:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 14;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 15;
                            break;
                    }
                    break;

                case EnemyEnum.Launcher:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 16;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 17;
                            break;
                    }
                    break;

                case EnemyEnum.BoomBox:

                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 19;
                            break;

                        case EnemyTier.TierTwo:
                            activeSpawn = 20;
                            break;

                        case EnemyTier.TierThree:
                            activeSpawn = 21;
                            break;
                    }
                    break;
            }
            Spawn();
        }
    }

    public void SpawnStart()
    {
        isSpawning = true;
    }

    public void StopSpawn()
    {
        isSpawning = false;
    }

    public void Flee()
    {
        if (fleeBool == true)
        {
            // A negative max distance makes MoveTowards step away from the target. The target
            // takes the player's x and z with this spawner's own y, so the spawner slides
            // horizontally at fleeSpeed units per second.
            transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -1 * fleeSpeed * Time.deltaTime);
        }
    }

    public void ApplyDamage(float damage)
    {
        if (indestructableBool == false)
        {
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
            currentHealth -= damage;

            // The shown number is rounded, so 12.6 damage reads 13. The text is set before the
            // DamageTextNum instance is made, 0.25 above the spawner and turned 90 degrees about
            // x.
            textmesh.SetText(Mathf.RoundToInt(damage).ToString("f0"));

            Instantiate(DamageTextNum, pos, Quaternion.Euler(90, 0, 0));
        }
    }

    public void Death()
    {
        // The counter advances only while the tracker has spawnersObliterated set. The sound plays
        // when the count reaches spawnersTotalNumber, for example on the third of three spawners.
        if (spawnTrack.spawnersObliterated == true)
        {

            spawnTrack.spawnersCurrent++;
            spawnTrack.spawnerCount.text = spawnTrack.spawnersCurrent.ToString();
            if (spawnTrack.spawnersCurrent == spawnTrack.spawnersTotalNumber)
            {
                AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
            }
        }
        pool.SpawnObjectFromPool(deathVFX.name, this.gameObject.transform.position, this.gameObject.transform.rotation, this.gameObject.transform);
        Destroy(gameObject);
    }

    public void Spawn()
    {
        // Decremented once per call, so the wait spans spawnParticleLifetime seconds of
        // consecutive frames that reach Spawn.
        internalSpawnParticleLifetime -= Time.deltaTime;

        // Infinite spawners start the particles and animation at the start of each cycle. Finite
        // ones start them below, and only while spawns remain, so an exhausted finite spawner
        // shows nothing.
        if (finiteEnemies == false)
        {
            if (particleActive == false)
            {
                pool.SpawnObjectFromPool(spawnParticleEffect.name, spawnPos.transform.position, spawnPos.transform.rotation, this.gameObject.transform);
                particleActive = true;
                SpawnerAnim.Play("SpawnerAnimation", -1, 0);
            }
        }
        if (internalNumberOfSpawns >= 1 && particleActive == false)
        {
            pool.SpawnObjectFromPool(spawnParticleEffect.name, spawnPos.transform.position, spawnPos.transform.rotation, this.gameObject.transform);
            particleActive = true;
            SpawnerAnim.Play("SpawnerAnimation", -1, 0);
        }

        // When the wait ends, a finite spawner with no spawns left either destroys itself, if
        // indestructible, or returns again on every later frame. Otherwise one spawn is used up.
        if (internalSpawnParticleLifetime <= 0)
        {
            if (finiteEnemies == true)
            {
                if (internalNumberOfSpawns < 1 && indestructableBool == true)
                {
                    Death();
                    return;
                }
                else if (internalNumberOfSpawns < 1 && indestructableBool == false)
                {
                    return;
                }

                internalNumberOfSpawns--;
            }

            clone = pool.SpawnObjectFromPool(enemies[activeSpawn].name, spawnPos.transform.position, spawnPos.transform.rotation, this.gameObject.transform);


            // Doom prefabs carry BaseMobScript on a child; every other type carries it on the
            // root.
            if (enemyType == EnemyEnum.Doom)
            {
                mobScript = clone.GetComponentInChildren<BaseMobScript>();
            }
            else
            {
                mobScript = clone.GetComponent<BaseMobScript>();
            }

            mobScript.MoveToPlayer();
            // Resetting the timers and the flag here ends the cycle, so Update stops calling Spawn
            // until timeBetweenSpawns has passed again.
            internalTimeBetweenSpawns = timeBetweenSpawns;
            internalSpawnParticleLifetime = spawnParticleLifetime;
            particleActive = false;
        }
    }

    /// <summary>
    /// Survival entry point. It does not check isSpawning or any spawn limit.
    /// </summary>
    public IEnumerator SurvivalSpawn(string enemyString)
    {
        if (GameManager.instance.survival == true)
        {
            GameEvents.current.SpawnedEnemy();
        }

        // Each name fixes one tier, for example "Speed" gives index 5. A name not listed keeps the
        // last activeSpawn.
        if (enemyString == "Shell")
        {
            activeSpawn = 0;
        }
        if (enemyString == "Speed")
        {
            activeSpawn = 5;
        }
        if (enemyString == "Tank")
        {
            activeSpawn = 6;
        }
        if (enemyString == "Split")
        {
            activeSpawn = 10;
        }
        if (enemyString == "Pulse")
        {
            activeSpawn = 12;
        }
        if (enemyString == "Doom")
        {
            activeSpawn = 15;
        }
        if (enemyString == "Launcher")
        {
            activeSpawn = 17;
        }

        pool.SpawnObjectFromPool(spawnParticleEffect.name, spawnPos.transform.position, spawnPos.transform.rotation, this.gameObject.transform);

        // The enemy appears spawnParticleLifetime seconds after the particles start, the same wait
        // that Spawn uses.
        yield return new WaitForSeconds(spawnParticleLifetime);

        clone = pool.SpawnObjectFromPool(enemies[activeSpawn].name, spawnPos.transform.position, spawnPos.transform.rotation, this.gameObject.transform);

        if (enemyString == "Doom")
        {
            mobScript = clone.GetComponentInChildren<BaseMobScript>();
        }
        else
        {
            mobScript = clone.GetComponent<BaseMobScript>();
        }
        mobScript.MoveToPlayer();

        StopCoroutine(SurvivalSpawn(enemyString));
    }

    /// <summary>
    /// Enemy kinds the spawner can be set to. The switch in Update maps each one to indices in
    /// enemies.
    /// </summary>
    public enum EnemyEnum
    {
        ShellNode,
        SpeedNode,
        TankNode,
        SplittingNode,
        PulsatingNode,
        Doom,
        Launcher,
        BoomBox
    }

    public enum EnemyTier
    {
        TierOne,
        TierTwo,
        TierThree,
        TierFour
    }

}
