/*
 * Drives a boss enemy as a per-frame state machine: Update reads currentState and runs one state
 * method, which counts its own timer down and sets the next state when it expires. The cycle goes
 * Idle to Drop, where the boss jumps between spawn points placing crates, then Chase, Enrage and
 * Charge, and Charge returns to Drop. Each timed state keeps an inspector value and an internal
 * copy taken in Start so the countdown can be restored. Hit boxes call ApplyDamage and ChargeHit,
 * and at zero health Death updates the shared boss tracker and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CopierFSM : MonoBehaviour
{
    [Header("STATS")]
    public float maxHealth;
    public float currentHealth;
    public float moveSpeed;
    public float rotateSpeed;

    [Header("IDLE_STATE")]
    public float idleTimer = 1.0f;

    [Header("DROP_STATE")]
    int spawnCount;
    public float spawnDelay;
    /// <summary>
    /// Set to 3 when a drop round ends; while above zero, Drop hands straight over to Charge
    /// instead of placing crates.
    /// </summary>
    public int containerAliveCount;
    float internalSpawnDelay;
    public float spawnToIdleCountDown;
    float internalSpawnToIdleCountDown;
    [Header("Debug")]
    public bool isSpawning = true;
    /// <summary>
    /// Flags is0 to is5 mark spawn point indices already used this round, so only indices 0 to 5
    /// are tracked; all six are cleared when the round ends.
    /// </summary>
    bool is0;
    bool is1;
    bool is2;
    bool is3;
    bool is4;
    bool is5;

    public Transform spawnCratePos;
    public GameObject crate;
    public Animator CargoAnim;
    public GameObject[] spawnPoints;
    int currentPoint;
    /// <summary>
    /// Set to spawnPoints.Length in Start and used as the exclusive upper bound of Random.Range.
    /// </summary>
    int maxPoint;
    /// <summary>
    /// Only element 0 is read, as the position the boss moves to when a drop round ends.
    /// </summary>
    public Transform[] copierPosToSpawnTo;

    [Header("CHARGE_STATE")]
    public int collisionDamage;
    public float timeInCharge;
    /// <summary>
    /// The charge countdowns run on these internal fields; Start seeds them from the public values
    /// and Charge restores them at the end of each cycle.
    /// </summary>
    float internalTimeInCharge;
    public float chargeSpeed;
    public float chargeWindUpTime;
    float internalChargeWindUpTimer;
    public float chargeCooldown;
    float internalChargeCooldown;
    public float chargeHitForce;

    [Header("CHASE_STATE")]
    public float chaseTimer;
    float internalChaseTimer;
    /// <summary>
    /// Unlike the charge timers, Idle, Chase and Enrage count the public field down and use these
    /// internal copies only to restore it.
    /// </summary>
    float internalIdleTimer;

    [Header("ENRAGE_STATE")]
    public float enrageTimer;
    float internalEnrageTimer;

    public Material[] CopierMat;

    public Renderer CopierRenderer;

    public GameObject deathExplosion;

    public enum State
    {
        Idle,
        Chase,
        Enrage,
        Drop,
        Charge,
        Death
    }

    public enum Phase
    {
        Phase1,
        Phase2
    }

    #region Variables

    [SerializeField] public Transform lookPoint;

    Rigidbody rb;
    GameObject player;
    Player playerScript;

    /// <summary>
    /// Set when Drop picks an unused point; tells the following block to teleport and spawn a crate
    /// there once.
    /// </summary>
    bool ifAtWaypoint;

    ObjTrackerCollision bossTracker;

    Phase currentPhase; 
    public State currentState;

    /// <summary>
    /// Each flag makes Update post a state's start sound once; the state method clears it when it
    /// posts the matching stop event, so re-entering the state plays the sound again.
    /// </summary>
    bool audioI; 
    bool audioC; 
    bool audioCh; 
    bool audioE; 

    #endregion

    void Start()
    {
        bossTracker = FindObjectOfType<ObjTrackerCollision>();
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        currentHealth = maxHealth;
        maxPoint = spawnPoints.Length;

        // Spawn points are unparented so they keep their world positions when the boss moves.
        foreach(GameObject g in spawnPoints)
        {
            g.transform.parent = null;
        }

        internalTimeInCharge = timeInCharge;
        internalChargeWindUpTimer = chargeWindUpTime;
        internalChargeCooldown = chargeCooldown;

        internalChaseTimer = chaseTimer;
        internalIdleTimer = idleTimer;

        internalSpawnDelay = spawnDelay;
        internalSpawnToIdleCountDown = spawnToIdleCountDown;

        internalEnrageTimer = enrageTimer;
    }

    void Update()
    {
        // Checked before the state switch, so the current state keeps running until Death's delay
        // ends.
        if (currentHealth <= 0)
        {
            StartCoroutine(Death());
        }
        
        switch (currentState)
        {
            case State.Idle:
                if (audioI == false)
                {
                    AkSoundEngine.PostEvent("CopierIdle", this.gameObject);
                    audioI = true;
                }
                Idle();
                break;

            case State.Chase:
                if (audioCh == false)
                {
                    AkSoundEngine.PostEvent("CopierChase", this.gameObject);
                    audioCh = true;
                }
                Chase();
                break;

            case State.Drop:
                Drop();
                break;

            case State.Enrage:
                if (audioE == false)
                {
                    AkSoundEngine.PostEvent("CopierEnrage", this.gameObject);
                    audioE = true;
                }
                Enrage();
                break;

            case State.Charge:
                if (audioC == false)
                {
                    AkSoundEngine.PostEvent("CopierCharge", this.gameObject);
                    audioC = true;
                }
                Charge();
                break;

            case State.Death:
                Death();
                break;

        }

        // Phase follows health against half of maxHealth: with maxHealth 100, health 50 is Phase1
        // and 49.9 is Phase2.
        if (currentHealth >= maxHealth / 2)
        {
            currentPhase = Phase.Phase1;
        }
        else if (currentHealth < maxHealth / 2)
        {
            currentPhase = Phase.Phase2;
        }
    }

    #region Idle
    private void Idle()
    {
        CargoAnim.SetBool("Idle", true);

        // Counts the public idleTimer down; on expiry it is restored from the Start copy and the
        // boss moves to Drop, stopping the idle animation and sound.
        idleTimer -= Time.deltaTime;
        if (idleTimer <= 0)
        {
            idleTimer = internalIdleTimer;
            currentState = State.Drop;
            CargoAnim.SetBool("Idle", false);
            AkSoundEngine.PostEvent("CopierIdleStop", this.gameObject);
            audioI = false;
        }
    }
    #endregion

    #region Chase
    private void Chase()
    {
        CargoAnim.SetBool("Chase", true);

        chaseTimer -= Time.deltaTime;
        if (chaseTimer <= 0)
        {
            chaseTimer = internalChaseTimer;
            currentState = State.Enrage;
            CargoAnim.SetBool("Chase", false);
            AkSoundEngine.PostEvent("CopierChaseStop", this.gameObject);
            audioCh = false;
        }

        // Turns only around the vertical axis because y is zeroed; Slerp by deltaTime * 1.25 from
        // lookPoint's rotation gives a partial turn each frame.
        Vector3 lookDirection = player.transform.position - lookPoint.position;
        lookDirection.y = 0;

        Quaternion newRotation = Quaternion.LookRotation(lookDirection);
        transform.rotation = Quaternion.Slerp(lookPoint.rotation, newRotation, Time.deltaTime * 1.25f);

        // direction is not normalized, so speed grows with distance: a player 10 units away with
        // movementSpeed 5 gives 10 * 5 * 0.4 = 20 units per second, falling as the boss closes in.
        Vector3 direction = player.transform.position - transform.position;
        rb.velocity = direction * playerScript.movementSpeed * 0.4f;
    }
    #endregion

    #region Drop

    private void Drop()
    {
        // A positive containerAliveCount is checked before any crate logic, so a Drop entered
        // after a finished round goes straight to Charge.
        if (containerAliveCount > 0)
        {
            currentState = State.Charge;
            return;
        }

        spawnDelay -= Time.deltaTime;
        if (spawnDelay <= 0)
        {
            spawnDelay = internalSpawnDelay;

            // Int Random.Range excludes maxPoint, giving 0 to spawnPoints.Length - 1. A drawn
            // point whose flag is set gets one redraw; the blocks run in index order, so a redraw
            // landing on a lower index sets no flag and nothing spawns that tick.
            currentPoint = UnityEngine.Random.Range(0, maxPoint);

            if (currentPoint == 0 && is0 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 0 && is0 == false)
            {
                is0 = true;
                ifAtWaypoint = true;
            }

            if (currentPoint == 1 && is1 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 1 && is1 == false)
            {
                is1 = true;
                ifAtWaypoint = true;
            }

            if (currentPoint == 2 && is2 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 2 && is2 == false)
            {
                is2 = true;
                ifAtWaypoint = true;
            }

            if (currentPoint == 3 && is3 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 3 && is3 == false)
            {
                is3 = true;
                ifAtWaypoint = true;
            }

            if (currentPoint == 4 && is4 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 4 && is4 == false)
            {
                is4 = true;
                ifAtWaypoint = true;
            }

            if (currentPoint == 5 && is5 == true)
            {
                currentPoint = UnityEngine.Random.Range(0, maxPoint);
            }
            if (currentPoint == 5 && is5 == false)
            {
                is5 = true;
                ifAtWaypoint = true;
            }
        }

        // Runs once per chosen point: the boss is placed 1 unit above the point, a crate spawns at
        // the point's own position and rotation, and the flag is cleared.
        if (ifAtWaypoint == true)
        {
            internalSpawnDelay = spawnDelay;
            gameObject.transform.position = new Vector3(spawnPoints[currentPoint].transform.position.x, spawnPoints[currentPoint].transform.position.y + 1f, spawnPoints[currentPoint].transform.position.z);
            Debug.Log(spawnPoints[currentPoint]);
            Instantiate(crate, spawnPoints[currentPoint].transform.position, spawnPoints[currentPoint].transform.rotation);
            spawnCount++;
            ifAtWaypoint = false;
        }

        // After three crates, spawnToIdleCountDown runs; on expiry the boss moves to
        // copierPosToSpawnTo[0] in Chase, round counters and point flags reset, and
        // containerAliveCount becomes 3.
        if (spawnCount >= 3)
        {
            spawnToIdleCountDown -= Time.deltaTime;

            if (spawnToIdleCountDown <= 0)
            {
                currentState = State.Chase;

                gameObject.transform.position = copierPosToSpawnTo[0].position;

                spawnToIdleCountDown = internalSpawnToIdleCountDown;
                spawnCount = 0;

                containerAliveCount = 3;
                is0 = false;
                is1 = false;
                is2 = false;
                is3 = false;
                is4 = false;
                is5 = false;
            }
        }
    }
    #endregion

    #region Enrage

    private void Enrage()
    {
        // CopierMat[0] is applied each frame while enraged and CopierMat[1] on leaving, so both
        // entries must exist.
        CargoAnim.SetBool("Enrage", true);
        CopierRenderer.material = CopierMat[0];

        enrageTimer -= Time.deltaTime;
        if (enrageTimer <= 0)
        {
            enrageTimer = internalEnrageTimer;
            currentState = State.Charge;
            CopierRenderer.material = CopierMat[1];
            CargoAnim.SetBool("Enrage", false);
            AkSoundEngine.PostEvent("CopierEnrageStop", this.gameObject);
            audioE = false;
        }

        Vector3 lookDirection = player.transform.position - lookPoint.position;
        lookDirection.y = 0;

        Quaternion newRotation = Quaternion.LookRotation(lookDirection);
        // Same pursuit as Chase but with a faster turn (2.0) and 0.6 of the player's movement
        // speed.
        transform.rotation = Quaternion.Slerp(lookPoint.rotation, newRotation, Time.deltaTime * 2.0f);

        Vector3 direction = player.transform.position - transform.position;
        rb.velocity = direction * playerScript.movementSpeed * 0.6f;
    }

    #endregion

    #region Charge

    private void Charge()
    {
        CargoAnim.SetBool("Charge", true);

        // Wind-up only turns the boss toward the player. Afterwards it turns and moves along its
        // local forward axis at chargeSpeed until internalTimeInCharge runs out, then waits
        // chargeCooldown before all three timers reset and the state returns to Drop. With wind-up
        // 1, charge 2 and cooldown 0.5, one Charge lasts 3.5 seconds.
        internalChargeWindUpTimer -= Time.deltaTime;
        if (internalChargeWindUpTimer > 0)
        {
            Vector3 lookDirection = player.transform.position - transform.position;
            lookDirection.y = 0;

            Quaternion newRotation = Quaternion.LookRotation(lookDirection);
            transform.rotation = Quaternion.Slerp(lookPoint.rotation, newRotation, Time.deltaTime * 2.5f);
        }

        if (internalChargeWindUpTimer <= 0)
        {
            CargoAnim.SetBool("Charge", false);
            CargoAnim.SetBool("IdleC", true);

            if (internalTimeInCharge > 0)
            {
                Vector3 lookDirection = player.transform.position - transform.position;
                lookDirection.y = 0;

                Quaternion newRotation = Quaternion.LookRotation(lookDirection);
                transform.rotation = Quaternion.Slerp(lookPoint.rotation, newRotation, Time.deltaTime * 2.5f);
                transform.Translate(0, 0, chargeSpeed * Time.deltaTime);
            }

            internalTimeInCharge -= Time.deltaTime;
            if (internalTimeInCharge <= 0)
            {
                internalChargeCooldown -= Time.deltaTime;
                if (internalChargeCooldown <= 0)
                {
                    internalChargeWindUpTimer = chargeWindUpTime;
                    internalTimeInCharge = timeInCharge;
                    internalChargeCooldown = chargeCooldown;
                    currentState = State.Drop;
                    CargoAnim.SetBool("IdleC", false);
                    AkSoundEngine.PostEvent("CopierChargeStop", this.gameObject);
                    audioC = false;
                }
            }
        }
    }

    /// <summary>
    /// Deals collisionDamage and pushes the player directly away from the boss; the direction is
    /// normalized, so the impulse is chargeHitForce at any distance.
    /// </summary>
    public void ChargeHit()
    {
        playerScript.ApplyDamage(collisionDamage);
        var forceDirection = playerScript.gameObject.transform.position - gameObject.transform.position;
        forceDirection.Normalize();
        playerScript.MyRb.AddForce(chargeHitForce * forceDirection, ForceMode.Impulse);
    }

    #endregion

    #region ApplyDamage

    public void ApplyDamage(float damage)
    {
        // Not clamped; health below zero is handled like zero by Update.
        currentHealth -= damage;
    }

    #endregion

    #region Death

    private IEnumerator Death()
    {
        // The tracker is only incremented while below 1, so it reaches 1 at most, however many
        // bosses die.
        if (bossTracker.bossesCurrent < 1)
        {
            bossTracker.bossesCurrent++;
            bossTracker.bossCount.text = bossTracker.bossesCurrent.ToString();
            AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
        }


        // The explosion and Destroy follow after half a second of game time.
        yield return new WaitForSeconds(0.5f);
        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }

    #endregion
}
