/*
 * Runs a pathing enemy on a NavMeshAgent, with its behaviour chosen by enemyType. Start caches the
 * player, agent, model child, waypoint count and drop table. Update then checks for death, turns
 * toward the current waypoint, and runs Path for key runners and the chase or ranged logic for
 * other types once MoveToPlayer has set isMoving. ApplyDamage only lowers currentHealth after
 * armour; Update calls Death once it reaches zero. Death records stats, spawns drops, split nodes
 * or keys, and deactivates the object. Shoot and BoomBoxPush share one cooldown, fireRate.
 */
using UnityEngine;
using UnityEngine.AI;
using TMPro;
/// <summary>
/// Movement Script for the Pathing Mob prefab
/// </summary>
public class PathingMobScript : MonoBehaviour
{
    /// <summary>
    /// Selects which branches of Update, Path, Shoot and Death apply; Launcher and Doom have no
    /// movement or attack branch in this class.
    /// </summary>
    [HideInInspector] public enum EnemyEnum
    {
        ShellNode,
        SpeedNode,
        TankNode,
        SplittingNode,
        PulsatingNode,
        BoomBox,
        KeyRunner,
        Doom,
        Launcher,
        FleeingKeyRunner
    }

    [Header("Basic Stats")]
    public bool indestructable;
    public float maxHealth;
    public float armour;
    public bool immobile;
    public float moveSpeed;
    public float strafeSpeed;
    public float turningSpeed;

    /// <summary>
    /// World-unit distance within which a key runner counts its current waypoint as reached.
    /// </summary>
    public float nextMovePointCushion = 0.5f;

    public bool dieOnCollision;
    public bool damageOnCollision;
    public int collisionDamage;

    [Header("Public GOs")]
    public GameObject[] movePoints;
    public TextMeshPro textmesh;
    public GameObject DamageTextNum;
    public GameObject deathExplosion;

    /// <summary>
    /// Set to maxHealth in Start; Update calls Death when it drops to zero or below.
    /// </summary>
    [HideInInspector] public float currentHealth;

    [HideInInspector] public float shellNodeRotateSpeed;
    [HideInInspector] public bool isRotating;

    //ranged variables

    [HideInInspector] public float attackRange;
    [HideInInspector] public float attackSpeed;
    [HideInInspector] public GameObject bullet;
    [HideInInspector] public GameObject bulletSpawnPointOne;

    //speednode variables

    [HideInInspector] public bool speedTierThree;
    [HideInInspector] public GameObject bulletSpawnPointTwo;

    //Generic bullet set up

    [HideInInspector] public float bulletSpeed;
    [HideInInspector] public float bulletDamage;
    [HideInInspector] public float bulletTimeToDeath = 2.0f;

    //splitter variables

    [HideInInspector] public GameObject splitSpawnOne;
    [HideInInspector] public GameObject splitSpawnTwo;
    [HideInInspector] public bool splittingTierTwo;
    [HideInInspector] public GameObject splitSpawnThree;
    [HideInInspector] public GameObject splitSpawnFour;
    [HideInInspector] public GameObject spawnedObject;

    //boombox spawn var
    [HideInInspector] public GameObject BBPushArea;
    [HideInInspector] public bool playerInPushArea;
    [HideInInspector] public float pushForce;
    [HideInInspector] public GameObject boomVFX;

    [HideInInspector] public GameObject keyRunnerKey;
    [HideInInspector] public GameObject mineLocation;

    private GameObject model;
    private NavMeshAgent agent;
    [HideInInspector] public GameObject player;
    private bool isMoving;
    private float distanceToPlayer;
    /// <summary>
    /// Cooldown shared by Shoot and BoomBoxPush and counted down every frame; it starts at 0, so
    /// the first attack can happen at once.
    /// </summary>
    private float fireRate;

    private GameObject dropObject;
    private RandomDrop dropScript;

    /// <summary>
    /// Index into movePoints; Update reads it every frame for every type, so movePoints needs at
    /// least one entry.
    /// </summary>
    private int currentPoint;
    private int maxPoint;

    private ObjTrackerCollision tracker;
    
    [HideInInspector] public EnemyEnum enemyType;

    void Start()
    {
        // Death reads this tracker unconditionally, so the scene needs an ObjTrackerCollision.
        tracker = FindObjectOfType<ObjTrackerCollision>();

        player = GameObject.FindGameObjectWithTag("Player");

        agent = GetComponent<NavMeshAgent>();
        agent.speed = moveSpeed;

        // Only direct children are searched and the first one tagged Model wins; the model is
        // rotated only for shell nodes.
        foreach (Transform child in transform)
        {
            if (child.CompareTag("Model"))
            {
                model = child.gameObject;
                break;
            }
        }

        currentHealth = maxHealth;

        // The drop table lives under the player, so every mob rolls against the same table.
        dropScript = player.GetComponentInChildren<RandomDrop>();

        maxPoint = movePoints.Length;

        // With agent turning switched off, facing comes only from LookAtTarget.
        agent.angularSpeed = 0;
    }

    void Update()
    {
        // Checked every frame, so immobile can be toggled at runtime.
        if (immobile)
        {
            agent.isStopped = true;
        }
        else
        {
            agent.isStopped = false;
        }
        // Death does not end this method, so the rest still runs this frame; the currentHealth > 0
        // checks below keep a dead mob from retargeting.
        if (currentHealth <= 0)
        {
            Death();
        }

        distanceToPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
        fireRate -= Time.deltaTime;

        // Every type first turns toward its waypoint; a later LookAtTarget(player) in the same
        // frame turns it further toward the player.
        LookAtTarget(movePoints[currentPoint]);

        Path();

        // Shell Node AI

        if (enemyType == EnemyEnum.ShellNode || enemyType == EnemyEnum.SplittingNode)
        {
            // isMoving is set only by MoveToPlayer, so until then these mobs do not chase.
            if (isMoving == true)
            {
                if (currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.destination = player.transform.position;
                }
            }

            if (enemyType == EnemyEnum.ShellNode)
            {
                if (isRotating == true)
                {
                    // Rotates the model around x by shellNodeRotateSpeed degrees per frame, so the
                    // spin rate follows the frame rate.
                    model.transform.Rotate(shellNodeRotateSpeed, 0, 0);
                }
            }
        }

        // Ranged AI 

        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.BoomBox)
        {
            if (isMoving == true)
            {
                agent.angularSpeed = 0;

                // BoomBox is checked first, so it always closes in and tries to push whatever
                // attackRange is.
                if (enemyType == EnemyEnum.BoomBox && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed;
                    BoomBoxPush();
                }
                else if (distanceToPlayer > attackRange && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed;
                }

                else if (distanceToPlayer < attackRange)
                {
                    LookAtTarget(player);

                    // A negative strafeSpeed leaves the agent at its current speed.
                    if (strafeSpeed >= 0 && currentHealth > 0)
                    {
                        agent.speed = strafeSpeed;
                    }
                    Shoot();
                }
            }
        }
    }

    /// <summary>
    /// Key runners loop through their waypoints and fleeing key runners move away from a nearby
    /// player; other types do nothing here.
    /// </summary>
    public void Path()
    {
        if (enemyType == EnemyEnum.KeyRunner)
        {
            if (currentHealth > 0)
            {
                agent.destination = movePoints[currentPoint].transform.position;
            }

            if (Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position) <
                nextMovePointCushion)
            {
                // Wraps to the first waypoint: with 3 points, reaching index 2 sends it back to 0.
                if (currentPoint == maxPoint - 1)
                {
                    currentPoint = 0;
                }
                else
                {
                    currentPoint++;
                }
            }
        }
        else if (enemyType == EnemyEnum.FleeingKeyRunner)
        {
            float distance = Vector3.Distance(transform.position, player.transform.position);

            

            // Any distance under 3 also passes the check below, whose SetDestination replaces this
            // one.
            if (distance < 3)
            {
                Vector3 dir = transform.position - player.transform.position;
                
                Vector3 newDestination = transform.position - dir;
                agent.SetDestination(newDestination);
            }

            // Sets the point reflected through the mob, as far away as the player: a mob at
            // (0,0,0) and a player at (2,0,0) give (-2,0,0).
            if (distance < 4)
            {
                Vector3 dir = transform.position - player.transform.position;
                
                Vector3 newDestination = transform.position + dir;
                agent.SetDestination(newDestination);
            }
        }
    }

    /// <summary>
    /// Reached from Update at zero health or directly from PathingMobDeath on collision. Records
    /// the kill in the tracker, stats and achievements, grants an RF stack, rolls a drop, spawns
    /// split nodes or a key where the type calls for it, then an explosion and a sound, and finally
    /// deactivates the mob.
    /// </summary>
    public void Death()
    {
        // The UI counter only counts while the tracker's enemiesKilled objective is on.
        if (tracker.enemiesKilled == true)
        {
            tracker.enemiesCurrent += 1;
            tracker.enemyCount.text = tracker.enemiesCurrent.ToString();
        }

        JsonStatsManager.instance.AddKill(JsonStatsManager.instance.returnFile());
        SteamAchievements.script.KillsAchivement();

        if (enemyType == EnemyEnum.SpeedNode)
        {
            JsonStatsManager.instance.AddSpeedNodeKill(JsonStatsManager.instance.returnFile());
            SteamAchievements.script.SpeedAchivement();
        }

        if (enemyType == EnemyEnum.ShellNode)
        {
            JsonStatsManager.instance.AddShellNodeKill(JsonStatsManager.instance.returnFile());
            isRotating = false;
            SteamAchievements.script.shellNodeAchievment();
        }
        
        if (enemyType == EnemyEnum.TankNode)
        {
            JsonStatsManager.instance.AddTankNodeKill(JsonStatsManager.instance.returnFile());
        }

        if(enemyType == EnemyEnum.PulsatingNode)
        {
            JsonStatsManager.instance.AddPulsatingNodeKill(JsonStatsManager.instance.returnFile());

            SteamAchievements.script.PulseAchivement();
        }

        if (enemyType == EnemyEnum.BoomBox)
        {
            if (tracker.boomboxesBopped == true)
            {
                tracker.boomboxCurrent += 1;
                tracker.boomboxCount.text = tracker.boomboxCurrent.ToString();

                // The sound plays only on the exact kill that makes the count equal the total.
                if (tracker.boomboxCurrent == tracker.boomBoxTotalNumber)
                {
                    AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
                }
            }

            JsonStatsManager.instance.AddBoomBoxKill(JsonStatsManager.instance.returnFile());
            SteamAchievements.script.BoomBoxAchivement();
        }

        if (enemyType == EnemyEnum.KeyRunner)
        {
            JsonStatsManager.instance.AddKeyRunnerKill(JsonStatsManager.instance.returnFile());
        }

        if (enemyType == EnemyEnum.FleeingKeyRunner)
        {
            JsonStatsManager.instance.AddKeyRunnerKill(JsonStatsManager.instance.returnFile());
        }

        if (enemyType == EnemyEnum.Launcher)
        {
            JsonStatsManager.instance.AddLauncherKill(JsonStatsManager.instance.returnFile());
        }

        player.GetComponent<Skills>().AddRFStack();
        player.GetComponent<Skills>().attackRFCountDown = 5;

        // Roll returns null when the die lands outside every configured range, meaning no drop.
        dropObject = dropScript.Roll();
        if (dropObject != null)
        {
            Instantiate(dropObject, gameObject.transform.position, gameObject.transform.rotation);

        }

        if (enemyType == EnemyEnum.SplittingNode)
        {
            JsonStatsManager.instance.AddSplitNodeKill(JsonStatsManager.instance.returnFile());

            // Each child starts chasing at once; tier two adds a second pair, for four in total.
            GameObject node = Instantiate(spawnedObject, splitSpawnOne.transform.position, splitSpawnOne.transform.rotation);
            GameObject node2 = Instantiate(spawnedObject, splitSpawnTwo.transform.position, splitSpawnTwo.transform.rotation);
            node.GetComponent<BaseMobScript>().MoveToPlayer();
            node2.GetComponent<BaseMobScript>().MoveToPlayer();

            if (splittingTierTwo)
            {
                GameObject node3 = Instantiate(spawnedObject, splitSpawnThree.transform.position, splitSpawnThree.transform.rotation);
                GameObject node4 = Instantiate(spawnedObject, splitSpawnFour.transform.position, splitSpawnFour.transform.rotation);
                node3.GetComponent<BaseMobScript>().MoveToPlayer();
                node4.GetComponent<BaseMobScript>().MoveToPlayer();
            }
        }

        if (enemyType == EnemyEnum.KeyRunner)
        {
            Instantiate(keyRunnerKey, gameObject.transform.position, gameObject.transform.rotation);
        }

        if (enemyType == EnemyEnum.FleeingKeyRunner)
        {
            Instantiate(keyRunnerKey, gameObject.transform.position, gameObject.transform.rotation);
        }
        
        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);

        AkSoundEngine.PostEvent("Play_DeathSound", gameObject);
        // Deactivation also stops Update, so Death is not reached again from there.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only speed, tank and pulsating nodes fire, and their bullets are parented to this mob.
    /// </summary>
    public void Shoot()
    {
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode)
        {
            if (fireRate <= 0)
            {
                Instantiate(bullet, bulletSpawnPointOne.transform.position, bulletSpawnPointOne.transform.rotation, gameObject.transform);

                AkSoundEngine.PostEvent("Play_EnemyBullet", gameObject);

                if (enemyType == EnemyEnum.SpeedNode && speedTierThree == true)
                {
                    Instantiate(bullet, bulletSpawnPointTwo.transform.position, bulletSpawnPointTwo.transform.rotation, gameObject.transform);
                }

                // Restarts the cooldown: with attackSpeed 1.5 the mob fires at most once every 1.5
                // seconds.
                fireRate = attackSpeed;
            }
        }
    }

    public void BoomBoxPush()
    {
        if (playerInPushArea == true && fireRate <= 0)
        {
            Instantiate(boomVFX, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);

            AkSoundEngine.PostEvent("Play_BoomBox", gameObject);

            // The negated offset points from the mob to the player, so the force pushes the player
            // away with magnitude pushForce.
            Vector3 force = (transform.position - player.transform.position);
            force = -force.normalized;

            player.GetComponent<Rigidbody>().AddForce(force * pushForce);
            player.GetComponent<Player>().ApplyDamage(bulletDamage);
            // One push per attackSpeed seconds while the player is in range.
            fireRate = attackSpeed;
        }
    }

    public float GetCurrentHealth()
    {
        return currentHealth;
    }

    public bool GetIsMoving()
    {
        if (isMoving)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Indestructible mobs show no number and lose no health. Death is not called here; Update
    /// handles it.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (indestructable == false)
        {
            Collider enemyCol = GetComponent<Collider>();
            // This is the prefab itself, so its text is set on the prefab before the copy is made,
            // and the copy inherits it.
            GameObject dmgUIPopout = DamageTextNum;
            // The number appears a third of the collider's height above the mob's position and 0.3
            // further along z.
            Vector3 textPos = new Vector3(transform.position.x, transform.position.y + enemyCol.bounds.size.y / 3, transform.position.z + 0.3f);
            // The number shown and the health taken are both armour-reduced.
            dmgUIPopout.GetComponent<TextMeshPro>().text = Mathf.RoundToInt((ArmourReduction(damage))).ToString();
            Instantiate(dmgUIPopout, textPos, Quaternion.Euler(90, 0, 0));

            currentHealth -= ArmourReduction(damage);

            // PacfistFalse is called once, and a second time when it returns false.
            if (SteamAchievements.script.PacfistFalse())
            {
                return;
            }

            else
            {
                SteamAchievements.script.PacfistFalse();
            }
        }
    }

    /// <summary>
    /// Blocks the share armour / (armour + 75): armour 25 blocks 25%, so 100 damage becomes 75.
    /// Armour 0 blocks nothing, and more positive armour approaches a full block without reaching
    /// it.
    /// </summary>
    public float ArmourReduction(float damage)
    {
            float armourBlockNumber = armour / (armour + 75);
            float blockedDamage = damage * armourBlockNumber;
            damage -= blockedDamage;

            return damage;
    }

    /// <summary>
    /// Turns on the chasing and ranged behaviour in Update; nothing here turns it off again.
    /// </summary>
    public void MoveToPlayer()
    {
        isMoving = true;
    }

    /// <summary>
    /// Height difference is ignored, so only yaw changes; the Slerp fraction is deltaTime times
    /// turningSpeed, so 0.016 × 6 turns about a tenth of the remaining angle per frame.
    /// </summary>
    public void LookAtTarget(GameObject targetGO)
    {
        Vector3 dir;
        Quaternion lookRot;

        dir = targetGO.transform.position - transform.position;
        dir.y = 0;

        lookRot = Quaternion.LookRotation(dir);

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, Time.deltaTime * turningSpeed);
    }
}
