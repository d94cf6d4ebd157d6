/*
 * Runs one pooled enemy. Awake caches base and blighted damage, Start and OnObjectSpawn find the
 * player, scale stats for survival and fill health, and Update and FixedUpdate steer toward the
 * player and fire on a shared countdown. When the enemy is feared, they steer away instead.
 * ApplyDamage lowers health through ArmourReduction, and LateUpdate calls Death once health is at
 * or below zero. Death clears per-life state, records kills, may spawn a drop, split children and
 * a death effect, and then deactivates the object. Chasing starts only after MoveToPlayer sets
 * isMoving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using TMPro;
using UnityEngine.SceneManagement;

public class BaseMobScript : MonoBehaviour, IPooledObject
{
    /// <summary>
    /// The enemy kind picks branches in FixedUpdate, Update, Shoot and Death; only the kinds listed
    /// in Update's attack branch ever call Shoot.
    /// </summary>
    [HideInInspector]
    public enum EnemyEnum { ShellNode, SpeedNode, TankNode, SplittingNode, PulsatingNode, BoomBox, KeyRunner, Launcher}
    [HideInInspector]
    public EnemyEnum enemyType;

    [Header("Basic Stats")]
    public bool indestructable;
    /// <summary>
    /// In survival, SurvivalEnemyBalance overwrites this from survHealth; each spawn then copies it
    /// into currentHealth.
    /// </summary>
    public float maxHealth;
    /// <summary>
    /// Unscaled health that survival scaling starts from, so repeated scaling does not compound.
    /// </summary>
    public float survHealth;
    /// <summary>
    /// Used by ArmourReduction; a boom box shockwave adds 150 for its duration, and Death may raise
    /// it through skills. Respawning does not reset it.
    /// </summary>
    public float armour;
    public bool immobile;
    /// <summary>
    /// When set, Update zeroes agent speed and stops the agent, and Shoot returns early; Death
    /// clears it.
    /// </summary>
    public bool immboilized;
    /// <summary>
    /// While set, Update multiplies speed by 0.25 if the player's time-cap skill is active,
    /// otherwise by 0.4.
    /// </summary>
    public bool slowed;
    public bool chilled;
    /// <summary>
    /// Update reads this every frame to choose between the cached full and 75% damage values.
    /// </summary>
    public bool blighted;
    /// <summary>
    /// While set, destinations are picked away from the player, and Shoot returns early.
    /// </summary>
    public bool feared;
    /// <summary>
    /// While set, ApplyDamage multiplies the armour-reduced damage by 1.15.
    /// </summary>
    public bool weakened;
    /// <summary>
    /// Update applies this times the slow factor to the agent every frame, so writing it changes
    /// speed on the next frame.
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// Copy of moveSpeed taken at spawn; Update writes it back into moveSpeed whenever the agent
    /// speed is non-zero.
    /// </summary>
    public float agentmovement;
    /// <summary>
    /// Agent speed used inside attackRange; a negative value skips chasing there but still shoots.
    /// </summary>
    public float strafeSpeed;
    /// <summary>
    /// Slerp rate per second in LookAtTarget; 0 stops turning.
    /// </summary>
    public float turningSpeed;
    public bool dieOnCollision;
    public bool damageOnCollision;
    /// <summary>
    /// Overwritten every frame by Update from the cached collision values.
    /// </summary>
    public int collisionDamage;


    /// <summary>
    /// Set on the children spawned in Death; such mobs do not raise SurvivalEnemyDeath when they
    /// die.
    /// </summary>
    [HideInInspector]
    public bool isASplitNode;
    [HideInInspector]
    public float shellNodeRotateSpeed;
    [HideInInspector]
    public bool isRotating;


    [HideInInspector]
    public float attackRange;
    [HideInInspector]
    public float attackSpeed;
    [HideInInspector]
    public GameObject bullet;
    [HideInInspector]
    public GameObject bulletSpawnPointOne;
    [HideInInspector]
    public GameObject bulletSpawnPointFake; //Don't touch its for tanks
    [HideInInspector]
    public GameObject bulletIndicatorPoint; //Don't Touch, it's for tanks.
    /// <summary>
    /// When set on a speed node, each shot also spawns a second bullet from bulletSpawnPointTwo.
    /// </summary>
    [HideInInspector]
    public bool speedTierThree;
    [HideInInspector]
    public GameObject bulletSpawnPointTwo;
    [HideInInspector]
    public float bulletSpeed;
    [HideInInspector]
    public float bulletDamage;
    /// <summary>
    /// Cached in Awake and refreshed by SurvivalEnemyBalance. basebulletdmg keeps the pre-scaling
    /// value, so scaling at a later spawn starts again from it.
    /// </summary>
    private float blightdmg, unblighteddmg, basebulletdmg;
    /// <summary>
    /// Blighted collision damage is truncated to an int; for example, collision damage 10 gives 7.
    /// </summary>
    private int blightcoldmg, unblightedcoldmg;
    public bool is21;

    [HideInInspector]
    public float grenadeForce;

    [HideInInspector]
    public GameObject splitSpawnOne;
    [HideInInspector]
    public GameObject splitSpawnTwo;
    [HideInInspector]
    public GameObject splitSpawnThree;
    [HideInInspector]
    public GameObject splitSpawnFour;
    [HideInInspector]
    public GameObject spawnedObject;

    [HideInInspector]
    public GameObject BBPushArea;
    /// <summary>
    /// BoomBoxPush acts only while this is true; Death clears it.
    /// </summary>
    [HideInInspector]
    public bool playerInPushArea;
    /// <summary>
    /// Force applied to the player's Rigidbody by each push in a shockwave.
    /// </summary>
    [HideInInspector]
    public float pushForce;
    [HideInInspector]
    public GameObject boomVFX;
    /// <summary>
    /// When set, a shockwave spawns three effects and runs Tier3BoomBoxDmg instead of BoomBoxDmg.
    /// </summary>
    [HideInInspector]
    public bool tier3;
    [HideInInspector]
    public GameObject shootPos1;
    [HideInInspector]
    public GameObject shootPos2;
    [HideInInspector]
    public GameObject shootPos3;

    [HideInInspector]
    public float rocketRotateSpeed;
    [HideInInspector]
    public float bulletTimeToDeath = 2f;


    [Header("Public GOs")]
    public TextMeshPro textmesh;
    public GameObject DamageTextNum;
    public GameObject deathExplosion;
    public BaseMobAggro AggroScript;
    public BaseMobDeath DeathScript;
    public Skills skillsScript;
    public Player playerScript;
    public Transform rotatePos;

    private Component[] particles;
    [HideInInspector]
    public float currentHealth;
    /// <summary>
    /// The Start values are captured once, in Start only; Death restores the speeds from them so a
    /// reused mob begins with its original speeds.
    /// </summary>
    public float StartSpeed;
    public float StartAttackSpeed;
    public float StartMovementSpeed;
    public float StartStrafeSpeed;
    private GameObject model;
    private NavMeshAgent agent;
    [HideInInspector]
    public GameObject player;
    private bool isMoving;
    private float distanceToPlayer;
    /// <summary>
    /// Countdown in seconds, lowered every Update and shared by Shoot and BoomBoxPush, so either
    /// action resets the same cooldown.
    /// </summary>
    private float fireRate;
    private GameObject dropObject;
    private RandomDrop dropScript;
    private ObjTrackerCollision tracker;
    private ObjectPooling pool;

    private void Awake()
    {
        // The boom box's armour is forced to 75, which makes ArmourReduction halve incoming damage
        // (75 / (75 + 75) = 0.5).
        if(enemyType == EnemyEnum.BoomBox)
        {
            armour = 75;
        }
        // The aggro and death components are looked up on this object or its children.
        AggroScript = gameObject.GetComponentInChildren<BaseMobAggro>();
        DeathScript = gameObject.GetComponentInChildren<BaseMobDeath>();
        // Blighted and unblighted damage are cached from the inspector values (SurvivalEnemyBalance
        // caches the raised bullet damage again). Blighted damage is 75% of it. Update swaps
        // between the two every frame.
        unblighteddmg = basebulletdmg = bulletDamage;
        blightdmg = bulletDamage * 0.75f;
        unblightedcoldmg = collisionDamage;
        blightcoldmg = (int)(collisionDamage * 0.75f);
    }
    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        pool = ObjectPooling.instance;
        // Scaling runs before currentHealth is filled from maxHealth below, so the mob starts at
        // the scaled health.
        if (GameManager.instance.survival)
        {
            SurvivalEnemyBalance(LevelManager.current.currentLevel);
        }

        // Needs an object tagged Player; later code uses player and its components without checks.
        player = GameObject.FindGameObjectWithTag("Player");
        skillsScript = player.GetComponent<Skills>();
        playerScript = player.GetComponent<Player>();
        agent = GetComponent<NavMeshAgent>();
        agent.speed = moveSpeed;
        agentmovement = moveSpeed;
        // Iterating a Transform visits only direct children; the first one tagged Model becomes
        // the model.
        foreach (Transform trans in transform)
        {
            if (trans.CompareTag("Model"))
            {
                model = trans.gameObject;
                break;
            }
        }

        dropScript = player.GetComponentInChildren<RandomDrop>();
        currentHealth = maxHealth;
        // At this point agent.speed equals moveSpeed, so StartSpeed and StartMovementSpeed hold
        // the same value.
        StartSpeed = agent.speed;
        StartAttackSpeed = attackSpeed;
        StartMovementSpeed = moveSpeed;
        StartStrafeSpeed = strafeSpeed;
    }

    /// <summary>
    /// Called on each pool spawn. It repeats most of Start but keeps skillsScript, playerScript,
    /// pool and the Start values from the first Start.
    /// </summary>
    public void OnObjectSpawn()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        if (GameManager.instance.survival)
        {
            SurvivalEnemyBalance(LevelManager.current.currentLevel);
        }
        
        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<NavMeshAgent>();
        agent.speed = moveSpeed;
        agentmovement = moveSpeed;
        foreach (Transform trans in transform)
        {
            if (trans.CompareTag("Model"))
            {
                model = trans.gameObject;
                //This section is purely for shell nodes
                if (enemyType == EnemyEnum.ShellNode)
                {
                    Vector3 Eulers = gameObject.transform.rotation.eulerAngles; //this is here to account for the shell nodes previosly rotated model.
                    model.transform.rotation = Quaternion.Euler(Eulers.x, Eulers.y-90, Eulers.z); //variables are used for Euler instead of a quaternion because Rotate requires Euler angles for input
                }
                //end of shell node section.
                break;
            }
        }

        dropScript = player.GetComponentInChildren<RandomDrop>();
        // Health is refilled here, so a reused mob does not carry over the zero health it died
        // with.
        currentHealth = maxHealth;
        
    }

    /// <summary>
    /// Scales this mob for the given survival level. Health is rebuilt from survHealth every call,
    /// so it does not compound; for example, survHealth 100 at level 4 gives 100 * (1 + 4 * 0.15) =
    /// 160. Bullet damage is rebuilt from the inspector value and then rounded up; for example, 10
    /// at level 4 gives 10 * 1.12 = 11.2, which becomes 12.
    /// </summary>
    private void SurvivalEnemyBalance(float survivalLevel)
    {
        //math for increase of health
        //increase health by 15% of currenthealth.
        
        float survivalhealthmodifier = 1 + (survivalLevel * 0.15f);
        maxHealth = survHealth*survivalhealthmodifier;
        //math for increased of damage
        //deal more damage to the Player by 3%
        bulletDamage = basebulletdmg * (1 + (survivalLevel * 0.03f));
        //round up to the nearest interger
        bulletDamage = Mathf.Ceil(bulletDamage);
        // Blighted damage uses the rounded value; for example, 12 becomes 9. Collision damage is
        // not scaled.
        unblighteddmg = bulletDamage;
        blightdmg = bulletDamage * 0.75f;
    }

    private void LateUpdate()
    {
        // Checking in LateUpdate lets every damage source in the frame land first; Death
        // deactivates the object, which stops further calls.
        if (currentHealth <= 0)
        {
            Death();
        }
    }

    private void FixedUpdate()
    {
        // Shell nodes steer in the physics step; splitting nodes and the shooting kinds steer in
        // Update.
        if (enemyType == EnemyEnum.ShellNode)
        {
            if (isMoving && currentHealth > 0)
            {
                LookAtTarget(player);
                if(!feared)
                    agent.destination = player.transform.position;
                else if (feared)
                {
                    // MoveTowards with a negative step gives a point slightly beyond the mob on
                    // the side away from the player, so the agent backs off. In FixedUpdate,
                    // deltaTime is the fixed step; 0.02 gives a step of -0.059.
                    agent.destination = Vector3.MoveTowards(transform.position,
                    new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -2.95f * Time.deltaTime);
                }
            }
            if (enemyType == EnemyEnum.ShellNode && isRotating)
            {
                model.transform.Rotate(shellNodeRotateSpeed, 0, 0);
            }
        }
    }

    void Update()
    {
        // Rewritten every frame, so blight takes effect at once and ends when the flag drops.
        if (blighted)
        {
            bulletDamage = blightdmg;
            collisionDamage = blightcoldmg;
        }
        else
        {
            bulletDamage = unblighteddmg;
            collisionDamage = unblightedcoldmg;
        }    

        // Example: moveSpeed 3, slowed without the time-cap skill, gives an agent speed of 3 * 0.4
        // = 1.2.
        float slow = 1;
        if(slowed)
        {
            if (skillsScript.isTimeCap)
            {
                slow = 0.25f;
            }
            else
            {
                slow = 0.4f;
            }
        }

        if (immboilized)
        {
            agent.speed = 0;
            agent.isStopped = true;
        }
        else
        {
            agent.speed = moveSpeed * slow;

            // While a shockwave holds moveSpeed at 0, the agent speed is 0 and this is skipped.
            // Once moveSpeed is non-zero, it is reset to agentmovement, the value from spawn.
            if (agent.speed != 0)
            {
                moveSpeed = agentmovement;
            }
            // A mob off the NavMesh gets zero health, so LateUpdate calls Death this same frame.
            if (agent.isOnNavMesh == false)
            {
                currentHealth = 0;
            }
            if (immobile)
            {
                agent.isStopped = true;
            }
            else
            {
                agent.isStopped = false;
            }
        }

        distanceToPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
        // This keeps going negative while idle, so the first shot after entering range fires at
        // once.
        fireRate -= Time.deltaTime;

        //This is for move to player so that they dont stop at a specific distance
        if (enemyType == EnemyEnum.SplittingNode && isMoving && currentHealth > 0)
        {
            LookAtTarget(player);
            if(!feared)
                agent.destination = player.transform.position;
            else if (feared)
            {
                agent.destination = Vector3.MoveTowards(transform.position,
                new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -2.95f * Time.deltaTime);
            }
        }

        // The checks below are separate ifs, not else-ifs: a boom box runs its own chase and push
        // and then also the range checks. A distance exactly equal to attackRange matches neither
        // range branch.
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.BoomBox || enemyType == EnemyEnum.Launcher)
        {
           
            if (isMoving)
            {
                if (enemyType == EnemyEnum.BoomBox && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed * slow;
                    if(!feared )
                        agent.destination = player.transform.position;
                    else if (feared)
                    {
                        agent.destination = Vector3.MoveTowards(transform.position,
                        new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -2.95f * Time.deltaTime);
                    }

                    BoomBoxPush();
                }
                //This is the rest of the attack
                if (distanceToPlayer > attackRange && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed * slow;
                    if(!feared)
                        agent.destination = player.transform.position;
                    else if (feared)
                    {
                        agent.destination = Vector3.MoveTowards(transform.position,
                        new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -2.95f * Time.deltaTime);
                    }
                }
                // Inside range, the mob keeps closing at strafeSpeed and fires whenever the
                // cooldown allows.
                if (distanceToPlayer < attackRange)
                {
                    LookAtTarget(player);
                    if (strafeSpeed >= 0 && currentHealth > 0)
                    {
                        agent.speed = strafeSpeed * slow;
                        if(!feared)
                            agent.destination = player.transform.position;
                        else if (feared)
                        {
                            agent.destination = Vector3.MoveTowards(transform.position,
                            new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), -2.95f * Time.deltaTime);
                        }
                    }
                    Shoot();
                }
                
            }
        }
    }

    public void Death()
    {
        if (is21)
        {
            Destroy(gameObject);
        }
        // Stops a looping engine sound tied to this object.
        AkSoundEngine.PostEvent("Stop_Afterburner", gameObject);
        // With OH, armour rises by 7 per OHS stack before the stacks are cleared below; for
        // example, 3 stacks add 21. The change stays on this pooled object.
        if (skillsScript.OH)
        {
            armour += DeathScript.OHS * 7;
        }

        if (skillsScript.LS)
        {
            // With LS, each AcidPrimeStacks stack adds 2 + 2% of the player's damage; for example,
            // damage 50 and 4 stacks add 12. A negative result is clamped to 0.
            armour += (2 + playerScript.damage * .02f) * DeathScript.AcidPrimeStacks;
            if(armour <= 0)
            {
                armour = 0;
            }
        }
        // Particle systems are found fresh at each death and stopped.
        particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            particle.Stop();
        }

        if (enemyType == EnemyEnum.BoomBox)
        {
            playerInPushArea = false;
        }

        // Clears the death component's per-life flags and stacks, so the next life starts with
        // none.
        DeathScript.perfect = false;
        DeathScript.perfect2 = false;
        DeathScript.srTrue = false;
        DeathScript.GGTrue = false;
        DeathScript.ES = false;
        DeathScript.CDD = false;
        DeathScript.LBB = false;
        DeathScript.LBB0 = false;
        DeathScript.LBB1 = false;
        DeathScript.LBB2 = false;
        DeathScript.LBB3 = false;
        DeathScript.LBB4 = false;
        DeathScript.CC = false;
        DeathScript.Nano2 = false;
        DeathScript.VZ2 = false;
        DeathScript.VZStacks = 0;
        DeathScript.SSApplied = false;
        DeathScript.SSStacks = 0;
        DeathScript.OHS = 0;
        DeathScript.AcidPrimeStacks = 0;
        immboilized = false;
        weakened = false;
        skillsScript.Momentum += 3; //Increase Momentum on kill

        // A boom box killed while its shockwave holds it still never reaches the end of the
        // coroutine, so the 150 armour and the turning it took are given back here.
        if (enemyType == EnemyEnum.BoomBox && turningSpeed == 0)
        {
            armour -= 150;
            turningSpeed = 2f;
        }

        // Restores the speeds captured in Start, undoing slows and shockwave changes before reuse.
        agent.speed = StartSpeed;
        attackSpeed = StartAttackSpeed;
        moveSpeed = StartMovementSpeed;
        strafeSpeed = StartStrafeSpeed;

        // With Fl, each kill cuts attackFlCountDown by 0.5, with a floor of 3; for example, 3.2
        // becomes 2.7 and is raised to 3.
        if(skillsScript.Fl && skillsScript.attackFlCountDown > 3)
        {
            skillsScript.attackFlCountDown -= 0.5f;
            if(skillsScript.attackFlCountDown <= 3)
            {
                skillsScript.attackFlCountDown = 3;
            }
        }
        
        // Objective counting runs only outside survival and outside build index 1. The sound plays
        // when the count exactly reaches the total.
        if (!GameManager.instance.survival)
        {
            if (SceneManager.GetActiveScene().buildIndex != 1)
            {
                if (tracker.enemiesKilled == true)
                {
                    tracker.enemiesCurrent++;
                    tracker.enemyCount.text = tracker.enemiesCurrent.ToString();
                    if (tracker.enemiesCurrent == tracker.enemiesTotalNumber)
                    {
                        AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
                    }
                }
            }
        }
        // Every death adds one to the total kill stats; the per-kind counters below are added on
        // top.
        JsonStatsManager.instance.AddKill(JsonStatsManager.instance.returnFile()); // This adds a kill to the player's total kills.

        //Steam Achievements based on kills
        SteamAchievements.script.KillsAchivement();
        if (enemyType == EnemyEnum.SpeedNode)
        {
            JsonStatsManager.instance.AddSpeedNodeKill(JsonStatsManager.instance.returnFile());
            SteamAchievements.script.SpeedAchivement();    // Achivement tracking for speed nodes. (Puffy angels Achivement)
        }
        if (enemyType == EnemyEnum.ShellNode)
        {
            JsonStatsManager.instance.AddShellNodeKill(JsonStatsManager.instance.returnFile());
            isRotating = false;
            SteamAchievements.script.shellNodeAchievment();//Achivement tracking for shell node. (Angry hedgehog Achivement)
        }
        if (enemyType == EnemyEnum.TankNode)
        {
            JsonStatsManager.instance.AddTankNodeKill(JsonStatsManager.instance.returnFile());
        }
        if (enemyType == EnemyEnum.PulsatingNode)
        {
            JsonStatsManager.instance.AddPulsatingNodeKill(JsonStatsManager.instance.returnFile());
            SteamAchievements.script.PulseAchivement();
        }
        if (enemyType == EnemyEnum.BoomBox)
        {
            if (tracker.boomboxesBopped == true)
            {
                tracker.boomboxCurrent++;
                tracker.boomboxCount.text = tracker.boomboxCurrent.ToString();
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
        if (enemyType == EnemyEnum.Launcher)
        {
            JsonStatsManager.instance.AddLauncherKill(JsonStatsManager.instance.returnFile());
            SteamAchievements.script.KillLaunchers();
        }
        
        // With FoB, each kill adds 0.25 to FOBArmour while it is below 50.
        if (skillsScript.FOBArmour < 50 && skillsScript.FoB)
        {
            skillsScript.FOBArmour += 0.25f;
        }
        // The <= 80 test lets the stacks reach 81, past the last threshold, so with CP active the
        // charge effect plays once each at 20, 40, 60 and 80.
        if (skillsScript.CP2DamageStacks <= 80 && skillsScript.CP)
        {
            skillsScript.CP2DamageStacks++;
        }
        //CP effect begins here
        if (skillsScript.CP2DamageStacks == 20 || skillsScript.CP2DamageStacks == 40 || skillsScript.CP2DamageStacks == 60 || skillsScript.CP2DamageStacks == 80)
        {
            AkSoundEngine.PostEvent("Play_CP", gameObject);
            Instantiate(skillsScript.powerChargeVFX, player.gameObject.transform.position, player.gameObject.transform.rotation, player.transform);
        }

        // Same threshold pattern as the CP stacks, using CF2DamageStacks and the fire charge
        // effect.
        if (skillsScript.CF2DamageStacks <= 80 && skillsScript.CF)
        {
            skillsScript.CF2DamageStacks++;
        }
        //CF Effect begins here
        if (skillsScript.CF2DamageStacks == 20 || skillsScript.CF2DamageStacks == 40 || skillsScript.CF2DamageStacks == 60 || skillsScript.CF2DamageStacks == 80)
        {
            AkSoundEngine.PostEvent("Play_CF", gameObject);
            Instantiate(skillsScript.fireChargeVFX, player.gameObject.transform.position, player.gameObject.transform.rotation, player.transform);
        }

        // With SSt, each kill adds 1 to SStArmour while it is at most 12.
        if (skillsScript.SStArmour <= 12 && skillsScript.SSt)
        {
            skillsScript.SStArmour += 1f;
        }

        // In survival, only non-split mobs report a death, so the children of a splitting node are
        // not counted.
        if (GameManager.instance.survival && !isASplitNode)
        {
            GameEvents.current.SurvivalEnemyDeath();
        }
        // Each kill adds a Rapid Fire stack and resets its countdown to the base value.
        player.GetComponent<Skills>().AddRFStack();   //This adds Rapid Fire Stacks
        player.GetComponent<Skills>().attackRFCountDown = player.GetComponent<Skills>().baseAttackRFCountDown;
        
        // A null roll means no drop.
        dropObject = dropScript.Roll();
        if (dropObject != null)
        {
            Instantiate(dropObject, gameObject.transform.position, gameObject.transform.rotation);
        }
        // Spawns four children from the pool at the four split spawn points, found by
        // spawnedObject's name. Each is marked as a split node and set chasing at once, without
        // waiting for an aggro trigger.
        if (enemyType == EnemyEnum.SplittingNode)
        {
            JsonStatsManager.instance.AddSplitNodeKill(JsonStatsManager.instance.returnFile());
            GameObject splitNodeOne = pool.SpawnObjectFromPool(spawnedObject.name, splitSpawnOne.transform.position, splitSpawnOne.transform.rotation, gameObject.transform);
            GameObject splitNodeTwo = pool.SpawnObjectFromPool(spawnedObject.name, splitSpawnTwo.transform.position, splitSpawnTwo.transform.rotation, gameObject.transform);

            splitNodeOne.GetComponent<BaseMobScript>().isASplitNode = true;
            splitNodeTwo.GetComponent<BaseMobScript>().isASplitNode = true;

            splitNodeOne.GetComponent<BaseMobScript>().MoveToPlayer();
            splitNodeTwo.GetComponent<BaseMobScript>().MoveToPlayer();


            GameObject splitNodeThree = pool.SpawnObjectFromPool(spawnedObject.name, splitSpawnThree.transform.position, splitSpawnThree.transform.rotation, gameObject.transform);
            GameObject splitNodeFour = pool.SpawnObjectFromPool(spawnedObject.name, splitSpawnFour.transform.position, splitSpawnFour.transform.rotation, gameObject.transform);

            splitNodeThree.GetComponent<BaseMobScript>().isASplitNode = true;
            splitNodeFour.GetComponent<BaseMobScript>().isASplitNode = true;

            splitNodeThree.GetComponent<BaseMobScript>().MoveToPlayer();
            splitNodeFour.GetComponent<BaseMobScript>().MoveToPlayer();

        }
        // Spawn Enemy Death
        pool.SpawnObjectFromPool(deathExplosion.name, gameObject.transform.position, gameObject.transform.rotation, gameObject.transform);
        AkSoundEngine.PostEvent("Play_DeathSound", gameObject);
        // Deactivation stops Update, LateUpdate and any running shockwave coroutine, so Death is
        // not called again until reuse.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fires only when the shared fireRate countdown has run out, then resets it. For example,
    /// attackSpeed 1.5 allows one shot every 1.5 s while Update keeps calling this in range.
    /// </summary>
    public void Shoot()
    {
        if (immboilized || feared)
            return;

        if (fireRate <= 0f)
        {
            // A tank fires two bullets: one from the fake spawn point, and one placed at height 7
            // over a random NavMesh point within attackRange, with a ground marker at y 0.01 below
            // it.
            if (enemyType == EnemyEnum.TankNode)
            {
                //Spawn shot.
                pool.SpawnObjectFromPool(bullet.name, bulletSpawnPointFake.transform.position, bulletSpawnPointFake.transform.rotation, gameObject.transform);
                //Spawn Indicator
                NavMeshHit myNavHit;
                NavMesh.SamplePosition(Random.insideUnitSphere * attackRange + transform.position, out myNavHit, attackRange, NavMesh.AllAreas);
                //Give them height
                Debug.Log("This is where it hit:" + myNavHit);
                Vector3 spawnHeight = new Vector3(myNavHit.position.x, 7f, myNavHit.position.z);
                Debug.Log("This is the result:" + spawnHeight);
                //Spawn the actual bullet.
                pool.SpawnObjectFromPool(bullet.name, spawnHeight, bulletSpawnPointOne.transform.rotation, gameObject.transform);
                //Spawn the indicator point
                Instantiate(bulletIndicatorPoint, new Vector3(spawnHeight.x, 0.01f, spawnHeight.z), Quaternion.identity);
                Debug.Log("This is where it was placed:" + bulletIndicatorPoint.transform.position);
                AkSoundEngine.PostEvent("Play_TankBullet", gameObject);
            }
            else
            {
                pool.SpawnObjectFromPool(bullet.name, bulletSpawnPointOne.transform.position, bulletSpawnPointOne.transform.rotation, gameObject.transform);
                AkSoundEngine.PostEvent("Play_EnemyBullet", gameObject);
            }
            // The extra speed-node bullet is added on top of the normal shot.
            if (enemyType == EnemyEnum.SpeedNode && speedTierThree == true)
            {
                
                pool.SpawnObjectFromPool(bullet.name, bulletSpawnPointTwo.transform.position, bulletSpawnPointTwo.transform.rotation, gameObject.transform);

            }
            fireRate = attackSpeed;
        }
    }

    /// <summary>
    /// Starts a shockwave only when the player is in the push area and the shared cooldown is done.
    /// Resetting fireRate at once makes the next shockwave wait at least attackSpeed seconds.
    /// </summary>
    public void BoomBoxPush()
    {
        if (playerInPushArea && fireRate <= 0f)
        {
            if(tier3 == true)
            {
                Instantiate(boomVFX, shootPos1.transform.position, shootPos1.transform.rotation, shootPos1.transform);
                Instantiate(boomVFX, shootPos2.transform.position, shootPos2.transform.rotation, shootPos2.transform);
                Instantiate(boomVFX, shootPos3.transform.position, shootPos3.transform.rotation, shootPos3.transform);
                StartCoroutine("Tier3BoomBoxDmg");
                fireRate = attackSpeed;
                return;
            }
            Instantiate(boomVFX, shootPos1.transform.position, shootPos1.transform.rotation, shootPos1.transform);
            StartCoroutine("BoomBoxDmg");
            fireRate = attackSpeed;
        }
    }
    /// <summary>
    /// Boom box shockwave sequence. There is a 4s wind-up. The mob then gains 150 armour and stands
    /// still for 2s. Next comes the push and damage, but only if the player is still in the area.
    /// After 0.75s the mob moves again. The restored speeds are the fixed values below, not the
    /// inspector values. The 150 armour added here must be removed by the same amount at the end
    /// (Death removes it if the mob dies first).
    /// </summary>
    public IEnumerator BoomBoxDmg()
    {
        yield return new WaitForSeconds(4);

        armour += 150;
        strafeSpeed = 0;
        moveSpeed = 0; //stops them from doing things
        turningSpeed = 0;

        yield return new WaitForSeconds(2f);

        AkSoundEngine.PostEvent("Play_BoomBox", gameObject);
        if (playerInPushArea)
        {
            // The direction is negated, so the force points from shootPos1 toward the player and
            // beyond, pushing the player away.
            Vector3 dirToEnemy = shootPos1.transform.position - player.transform.position;
            dirToEnemy = -dirToEnemy.normalized;
            player.GetComponent<Rigidbody>().AddForce(dirToEnemy * pushForce);
            // While blighted, Update has already set bulletDamage to blightdmg, so both branches
            // deal the same amount.
            if (blighted)
            {
                player.GetComponent<Player>().ApplyDamage(blightdmg);
            }
            else
            {
                player.GetComponent<Player>().ApplyDamage(bulletDamage);
            }
        }

        yield return new WaitForSeconds(0.75f);
        //These lines return the boom box to normal
        isMoving = true;
        turningSpeed = 2f;
        strafeSpeed = 0.15f;
        moveSpeed = 0.6f;
        armour -= 150;

    }
    /// <summary>
    /// Same timing and the same armour and speed changes as BoomBoxDmg, but the push force is
    /// applied three times before the single damage hit.
    /// </summary>
    public IEnumerator Tier3BoomBoxDmg()
    {
        yield return new WaitForSeconds(4);

        armour += 150;
        strafeSpeed = 0;
        moveSpeed = 0; //stops them from doing things
        turningSpeed = 0;

        yield return new WaitForSeconds(2f);

        AkSoundEngine.PostEvent("Play_BoomBox", gameObject);
        if (playerInPushArea)
        {
            Vector3 dirToEnemy = shootPos1.transform.position - player.transform.position;
            dirToEnemy = -dirToEnemy.normalized;
            player.GetComponent<Rigidbody>().AddForce(dirToEnemy * pushForce);
            Vector3 dirToEnemy2 = shootPos1.transform.position - player.transform.position;
            dirToEnemy2 = -dirToEnemy2.normalized;
            player.GetComponent<Rigidbody>().AddForce(dirToEnemy2 * pushForce);
            Vector3 dirToEnemy3 = shootPos1.transform.position - player.transform.position;
            dirToEnemy3 = -dirToEnemy3.normalized;
            player.GetComponent<Rigidbody>().AddForce(dirToEnemy3 * pushForce);
            if (blighted)
            {
                player.GetComponent<Player>().ApplyDamage(blightdmg);
            }
            else
            {
                player.GetComponent<Player>().ApplyDamage(bulletDamage);
            }
        }

        yield return new WaitForSeconds(0.75f);
        //These lines return the boom box to normal
        isMoving = true;
        turningSpeed = 2f;
        strafeSpeed = 0.15f;
        moveSpeed = 0.6f;
        armour -= 150;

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
        return false;
    }

    /// <summary>
    /// Damage below 1 changes nothing and shows no number. Otherwise armour reduction applies
    /// first, then the 1.15 weakened multiplier; for example, armour 75, damage 20, weakened: 10 *
    /// 1.15 = 11.5, shown as 12.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (!indestructable)
        {
            if (damage >= 1)
            {
                Collider col = transform.GetComponent<Collider>();
                GameObject dmgTextNum = DamageTextNum;
                // The damage number is placed a third of the collider's height up and 0.3 forward
                // along z.
                Vector3 textpos = new Vector3(transform.position.x, transform.position.y + col.bounds.size.y/3, transform.position.z + 0.3f);
                float dmgmulti = 1.15f;
                if (weakened)
                {
                    dmgTextNum.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(ArmourReduction(damage) * dmgmulti).ToString();
                    Instantiate(DamageTextNum, textpos, Quaternion.Euler(90, 0, 0));
                    currentHealth -= ArmourReduction(damage) * dmgmulti;
                }
                else if (!weakened)
                {
                    dmgTextNum.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(ArmourReduction(damage)).ToString();
                    Instantiate(DamageTextNum, textpos, Quaternion.Euler(90, 0, 0));
                    currentHealth -= ArmourReduction(damage);
                }
            }

            if (SteamAchievements.script.PacfistFalse())
            {
                return;
            }
            SteamAchievements.script.PacfistFalse();   //This is the Achivement tracking for Pacifist.
        }
    }

    /// <summary>
    /// Returns damage * 75 / (armour + 75). Armour 0 leaves damage whole, 75 halves it, and 225 (75
    /// plus a shockwave's 150) leaves a quarter.
    /// </summary>
    public float ArmourReduction(float damage)
    {
        //These lines are for enemy reduction, DO NOT ERASE
        float reductionMulti = armour / (armour + 75);
        float reductionAmount = damage * reductionMulti;
        damage -= reductionAmount;
        return damage;
    }

    /// <summary>
    /// The only switch that starts chasing; this class never sets isMoving back to false.
    /// </summary>
    public void MoveToPlayer()
    {
        isMoving = true;
    }

    /// <summary>
    /// Flattens the direction to the horizontal plane and slerps from rotatePos's rotation by
    /// deltaTime * turningSpeed. With turningSpeed 2 at 60 fps, each call covers about 3% of the
    /// remaining angle.
    /// </summary>
    public void LookAtTarget(GameObject targetGO)
    {
        Vector3 lookAtPos = targetGO.transform.position - rotatePos.position;
        lookAtPos.y = 0;
        Quaternion lookRotation = Quaternion.LookRotation(lookAtPos);
        transform.rotation = Quaternion.Slerp(rotatePos.rotation, lookRotation, Time.deltaTime * turningSpeed);
    }

    private void OnNukePickup()
    {
        Destroy(gameObject);
    }
}
