/*
 * Runs a destructible spawner that, while isSpawning is set and its cooldown has expired, picks an
 * index into enemies from the enemyType and enemyTier pair and releases pooled enemies at every
 * spawn point after showing a particle effect there. Update drives it all: it mirrors health into
 * the fill image, calls Death at zero health and calls Spawn each frame the cooldown stays
 * expired. Damage arrives from PlayerBullet triggers through ApplyDamage, and a CopierFront
 * trigger zeroes health. Death releases a pooled effect, decrements the CopierFSM container
 * counter and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ContainerSpawner : MonoBehaviour
{
    /// <summary>
    /// Enemy families; combined with EnemyTier in Update to choose an index into enemies.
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

    public float maxHealth;
    private float currentHealth;
    private Shoot bulletScript;
    public Image HealthImage;
    public EnemyEnum enemyType;
    public EnemyTier enemyTier;
    public float timeBetweenSpawns;
    /// <summary>
    /// Counts down in Update and is reset by Spawn to timeBetweenSpawns; it starts at zero, so the
    /// first spawn cycle begins on the first frame.
    /// </summary>
    private float internalTimeBetweenSpawns;
    public TextMeshPro textmesh;
    public Transform DamageTextNum;
    public GameObject[] spawnPos;
    private GameObject clone;
    public GameObject spawnParticleEffect;
    public float spawnParticleLifetime = 1f;
    /// <summary>
    /// Separate countdown for the delay between the spawn particles and the enemies; only Spawn
    /// decrements and resets it.
    /// </summary>
    private float internalSpawnParticleLifetime;
    /// <summary>
    /// Set once the spawn-point particles of the current cycle are shown, so they appear once per
    /// cycle instead of every frame.
    /// </summary>
    private bool particleActive;
    public GameObject[] enemies;
    public GameObject deathVFX;
    public bool isSpawning = true;
    /// <summary>
    /// Keeps its previous value when the chosen type has no case for the current tier.
    /// </summary>
    private int activeSpawn;
    private BaseMobScript mobScript;
    private GameObject player;
    public Player payer;
    private ObjectPooling pool;
    private CopierFSM copier;
    private LevelManager survLevel;

    void Start()
    {
        // Plays the CopierDrop sound event on this object as it appears.
        AkSoundEngine.PostEvent("CopierDrop", gameObject);
        // Caches the shared pool; Spawn and Death both draw from it.
        pool = ObjectPooling.instance;
        currentHealth = maxHealth;
        internalSpawnParticleLifetime = spawnParticleLifetime;
        player = GameObject.FindGameObjectWithTag("Player");
        copier = FindObjectOfType<CopierFSM>();
    }

    void Update()
    {
        // Fill ratio: 750 of 1000 health shows 0.75.
        HealthImage.fillAmount = currentHealth / maxHealth;
        if (currentHealth <= 0)
        {
            Death();
        }

        // The countdown runs even while spawning is off, so it is usually already expired when
        // SpawnStart turns spawning back on.
        internalTimeBetweenSpawns -= Time.deltaTime;
        if (isSpawning == true && internalTimeBetweenSpawns <= 0)
        {
            // Indices are fixed positions in the enemies array, e.g. SpeedNode TierTwo gives 4 and
            // ShellNode TierFour gives 18, so the inspector array must be ordered to match.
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
            // Called every frame while the cooldown is expired; Spawn's own particle timer decides
            // when enemies actually appear.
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

    public void ApplyDamage(float damage)
    {
        Vector3 textPos = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
        currentHealth -= damage;
        // f0 rounds the shown number to a whole value, so 37.6 displays as 38.
        textmesh.SetText(damage.ToString("f0"));
        Instantiate(DamageTextNum, textPos, Quaternion.Euler(90, 0, 0));
    }

    public void Death()
    {
        pool.SpawnObjectFromPool(deathVFX.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
        // Keeps CopierFSM's count of living containers in step with this one being removed.
        copier.containerAliveCount--;
        Debug.Log(copier.containerAliveCount);
        Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Touching a Tile turns spawning back on, the same as SpawnStart.
        if (other.gameObject.CompareTag("Tile"))
        {
            isSpawning = true;
        }
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // Damage is read from the bullet's Shoot component.
            bulletScript = other.GetComponent<Shoot>();
            ApplyDamage(bulletScript.bulletDamage);
        }
        if (other.gameObject.CompareTag("CopierFront"))
        {
            // Update runs Death this frame, once, even if shots already emptied the health.
            currentHealth = 0;
        }
    }

    /// <summary>
    /// Works in two phases across frames: the first call of a cycle shows particles at every spawn
    /// point, and once internalSpawnParticleLifetime has counted down, one enemy spawns at every
    /// point and both timers reset. With spawnParticleLifetime 1 and timeBetweenSpawns 5, enemies
    /// appear about 1 second after the particles and the next particles start about 5 seconds
    /// later.
    /// </summary>
    public void Spawn()
    {
        internalSpawnParticleLifetime -= Time.deltaTime;
        if (particleActive == false)
        {
            for (int i = 0; i < spawnPos.Length; i++)
            {
                pool.SpawnObjectFromPool(spawnParticleEffect.name, spawnPos[i].transform.position, spawnPos[i].transform.rotation, gameObject.transform);
                particleActive = true;
            }
        }
        if (internalSpawnParticleLifetime <= 0)
        {
            for (int i = 0; i < spawnPos.Length; i++)
            {
                clone = pool.SpawnObjectFromPool(enemies[activeSpawn].name, spawnPos[i].transform.position, spawnPos[i].transform.rotation, gameObject.transform);
                // Doom prefabs carry BaseMobScript on a child, the other types on the root.
                if (enemyType == EnemyEnum.Doom)
                {
                    mobScript = clone.GetComponentInChildren<BaseMobScript>();
                }
                else
                {
                    mobScript = clone.GetComponent<BaseMobScript>();
                }
                // Each spawned enemy is sent toward the player at once.
                mobScript.MoveToPlayer();
                // Resetting the cooldown stops Update from calling Spawn until it expires again.
                internalTimeBetweenSpawns = timeBetweenSpawns;
                internalSpawnParticleLifetime = spawnParticleLifetime;
                particleActive = false;
            }
        }
    }
}
