using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Finite state machine for the ringed boss: rings are consumed from the end of the rings array
/// inward, and each ring state maps to one attack phase.
/// </summary>
public class TOMFSM : MonoBehaviour
{
    //Declare all major variables first, each ring is a generator and a core that the player has to blow up
    //generators are a weak point

    //Each ring deals different kind of damage

    public MultiDimensionalInt[] rings;
    GameObject currentRing;

    float currentHealth;

    int ringsDestroyed = 0;
    int totalRings;

    //Items to set on Start method
    [Header("CONSTANT MECHANICS/BEHAVIORS")]
    public float constantTimer; //to be set on Start in order to handle shooting and more
    public GameObject EndCredits;
    /// <summary>
    /// Starts on the outermost ring; RingDeath decrements this enum, so the order Core,
    /// Ring1..Ring4 must stay as declared.
    /// </summary>
    RingState curRingState = RingState.Ring4; //Ring4
    public GameObject[] generators;
    public GameObject deathExplosion;
    public GameObject[] lethalAreas;
    public GameObject[] lethalVFXAfterRingDeath;
    public EnemySpawner[] spawners;
    ObjTrackerCollision bossTracker;

    /// <summary>
    /// Idle, LethalAttack and LaserAttack are transient states that hand control back to a phase
    /// through GetPhase.
    /// </summary>
    public enum AttackState { Idle, LethalAttack, LaserAttack, Phase_1, Phase_2, Phase_3, Phase_4 , Phase_5};
    public enum RingState { Core, Ring1, Ring2, Ring3, Ring4 };



    AttackState curAttackState;

    //Items to show things off
    [Header("Idle State")]
    public float idleDuration;
    float internalIdleDuration;


    [Header("Laser State")]
    //Laser attack
    public float laserStateDuration; //How long is (3)seconds is warning, after which laser happens. Noted in script
    float internalLaserDuration;

    bool shotLaser;
    public GameObject tomLaser;


    [Header("LethalAttack State")]
    //if timer hits certain range, mechanic happens
    public GameObject[] topRightBottomLeft;
    public GameObject[] topLeftBottomRight;

    public float lethalAttackCountdown;
    float internalLethalAttackCountdown;

    [Header("Phase 1")]
    public GameObject[] wallsToDissappear;
    public float p1WallTimer;
    float internalP1WallTimer;
    public float wallDelay;
    float internalP1WallDelay;

    public float p1spawnerTimer;

    [Header("Phase 2")]
    //Walls dissapear again (check in inspector)
    public GameObject[] wallsToDissappear_2;
    //Walls come up

    public GameObject[] wallsToRaise;

    public float p2spawnerTimer; //5
   
    [Header("Phase 3")]
    //lethal zones and central ring rotating to disable certain lethal zones

    //Should come same time as doors collapsing
    public GameObject[] removeOuterArena;
    public float spawnRate;

    public float ringRotateSwitchTimer;//3
    float internalRotateTimer;
    public float p3spawnerTimer;

    [Header("Phase 4")]
    //Bullet hell - Walls coming up around you

    public GameObject[] wallsToComeUpAndMove;
    //one comes up from each side and moves back and forth
    public GameObject[] randomWallsToRemove;
    //more nooks and crannies


    public float bulletHellCountdown;
    public float bulletHellDuration;
    public float minEmissionRate;
    public float maxEmissionRate;
    public float speedOfRing;
    float internalBulletHellCountdown;
    float internalBulletHellDuration;
    ParticleSystem[] phase4Guns;

    public float p4spawnerTimer;
    [Header("Phase 5")]
    //Invincibility occurs
    //spawns spawners within enemies, increases spawn rate

    public GameObject[] noMoreWalls;
    public float InvincibilityCountdown;
    public float newLaserDuration;
    float internalInvincibleTimer;
    //new attack duration - less mechanics, more threat
    public float newAttackDuration;
    public float newAttackCountdown;

    bool isInvincible;
    public float p5spawnerTimer;
    /// <summary>
    /// Timers that count down at runtime are copied into their internal twins here so they can be
    /// reset to the inspector values later.
    /// </summary>
    void Start()
    {
        bossTracker = FindObjectOfType<ObjTrackerCollision>();
        // The rings array needs at least five entries, since indices 0 to 4 are used directly
        // throughout.
        totalRings = rings.Length;
        // Loads the last ring in the array as the first target, matching the Ring4 starting state.
        GetRingFromArray();
        internalIdleDuration = idleDuration;
        internalBulletHellDuration = bulletHellDuration;
        internalBulletHellCountdown = bulletHellCountdown;
        internalRotateTimer = ringRotateSwitchTimer;
        internalInvincibleTimer = InvincibilityCountdown;
        internalLethalAttackCountdown = lethalAttackCountdown;
        internalLaserDuration = laserStateDuration;
        internalP1WallTimer = p1WallTimer;
        internalP1WallDelay = wallDelay;
        //Phase 4 turn off

        for (int i = 0; i < rings[3].bulletParticles.Length; i++)
        {
            rings[3].bulletParticles[i].SetActive(false);
        }
        for (int i = 0; i < rings[2].bulletParticles.Length; i++)
        {
            rings[2].bulletParticles[i].SetActive(false);
        }
        for (int i = 0; i < rings[1].bulletParticles.Length; i++)
        {
            rings[1].bulletParticles[i].SetActive(false);
        }


    }

    void Update()
    {
        // A ring whose health runs out dies (RingDeath), once per ring; the last one ends the level.
        if (currentHealth <= 0 && ringsDestroyed < totalRings)
        {
            RingDeath();
            Instantiate(deathExplosion, this.gameObject.transform.position, this.gameObject.transform.rotation);
            if (internalLaserDuration < laserStateDuration)
            {
                internalLaserDuration = 0;
                GetPhase();
            }
            else
                curAttackState = AttackState.Idle;
        }
        // Every frame runs exactly one state handler; states change only inside these handlers or
        // GetPhase.
        switch (curAttackState)
        {
            case AttackState.Idle:
                Idle();
                break;
            
            case AttackState.LethalAttack:
                LethalDestruction();

                break;
            case AttackState.LaserAttack:
                ShootLaser();

                break;
                //Particle system collider can hit all that is children and also player simultaneously, so can create in the xman script

                //We have a multidimensional array of values showing the order in which the rings come up, as well as their limited health.
                //each ring needs a health with a hitbox
            case AttackState.Phase_1:
                Phase1();

                break;

            case AttackState.Phase_2:
                Phase2();

                break;

            case AttackState.Phase_3:

                Phase3();
                break;

            case AttackState.Phase_4:
                Phase4();
                break;

            case AttackState.Phase_5:

                Phase5();
                break;



            //The body is a sphere with many joined up rings, each ring is an ordered array from within, first ring always player destructible
        }
        //if core and health goes under half, spawn generators
        if (RingState.Core == curRingState && currentHealth <= rings[0].health/2)
        {
            //activate generators from array
            for (int i = 0; i < generators.Length; i++)
            {
                generators[i].SetActive(true);
            }
        }
        //if ring 1 and health goes under half, spawn generators
        if (RingState.Ring1 == curRingState && currentHealth <= rings[1].health / 2)
        {
            //activate generators from array
            for (int i = 0; i < generators.Length; i++)
            {
                generators[i].SetActive(true);
            }
        }
        //if ring 2 and health goes under half, spawn generators
        if (RingState.Ring2 == curRingState && currentHealth <= rings[2].health / 2)
        {
            //activate generators from array
            for (int i = 0; i < generators.Length; i++)
            {
                generators[i].SetActive(true);
            }
        }
        //if ring 3 and health goes under half, spawn generators and speed up ring 4 spin
        if (RingState.Ring3 == curRingState && currentHealth <= rings[3].health / 2)
        {
            //activate generators from array
            for (int i = 0; i < generators.Length; i++)
            {
                generators[i].SetActive(true);
            }
            // Doubling only when speed is 1 or less keeps repeated frames from compounding, so 1
            // becomes 2 once and then stays.
            if(rings[3].ring.GetComponent<simplerotate>().speed <= 1)
              rings[3].ring.GetComponent<simplerotate>().speed *= 2;
        }
        //phase 1, walls dissapear randomly based on a generated timer generatedTimer
        if (RingState.Ring4 == curRingState && currentHealth <= rings[4].health / 2)
        {
           // p1WallTimer itself is counted down and restored from internalP1WallTimer, so the
           // inspector value is the period between attempts.
           p1WallTimer -= Time.deltaTime;
            if (p1WallTimer <= 0)
            {
                //one at a time
                for (int i = UnityEngine.Random.Range(0, wallsToDissappear.Length); i < wallsToDissappear.Length; i++)
                {
                    if (wallsToDissappear[i].activeSelf == false)
                    {
                        p1WallTimer = internalP1WallTimer;
                        return;
                    }

                    wallDelay -= Time.deltaTime;

                    if (wallDelay <= 0)
                    {
                        wallsToDissappear[i].SetActive(false);
                        p1WallTimer = internalP1WallTimer;
                        wallDelay = internalP1WallDelay;
                    }
                }


            }
        }

    }

    //ATTACK PHASES
    public void Idle()
    {
        //need to turn off bullet particles, if they're not null
        if (rings[4].ring != null)
        {
            // Bullet particles of every ring that still exists are switched off each idle frame; a
            // destroyed ring's slot is skipped through the null check.
            for (int i = 0; i < rings[4].bulletParticles.Length; i++)
            {
                rings[4].bulletParticles[i].SetActive(false);
            }
        }
        if (rings[3].ring != null)
        {
            for (int i = 0; i < rings[3].bulletParticles.Length; i++)
            {
                rings[3].bulletParticles[i].SetActive(false);
            }
        }
        if (rings[2].ring != null)
        {
            for (int i = 0; i < rings[2].bulletParticles.Length; i++)
            {
                rings[2].bulletParticles[i].SetActive(false);
            }
        }
        if (rings[1].ring != null)
        {
            for (int i = 0; i < rings[1].bulletParticles.Length; i++)
            {
                rings[1].bulletParticles[i].SetActive(false);
            }


        }
   
        // When the idle time runs out it resets before choosing a phase, so the next Idle visit
        // waits the full duration again.
        internalIdleDuration -= Time.deltaTime;

        if (internalIdleDuration <= 0)
        {
            internalIdleDuration = idleDuration;
            GetPhase();
        }
    }


    public void Phase1()
    {
        // lethalAttackCountdown is the phase's running timer and internalLethalAttackCountdown
        // holds its starting value.
        lethalAttackCountdown -= Time.deltaTime;

        //Spawn some spawners, Turn off ring particles
        foreach (EnemySpawner spawner in spawners)
        {
            spawner.isSpawning = true;
            spawner.timeBetweenSpawns = p1spawnerTimer;
        }
        //turn on particle systems based on ring being attacked
        for (int i = 0; i < rings[4].bulletParticles.Length; i++)
        {
            rings[4].bulletParticles[i].SetActive(true);
        }

        if (lethalAttackCountdown <= 0)
        {
            //turn off ring 4 particle systems
            for (int i = 0; i < rings[4].bulletParticles.Length; i++)
            {
                rings[4].bulletParticles[i].SetActive(false);
            }

            // Range with integer arguments excludes the maximum, so this is an even split between
            // the lethal zones and the laser.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                lethalAttackCountdown = internalLethalAttackCountdown;
                curAttackState = AttackState.LethalAttack;


            }
            else
            {
                lethalAttackCountdown = internalLethalAttackCountdown;
                curAttackState = AttackState.LaserAttack;

            }
        }

    }
    public void Phase2()
    {
        lethalAttackCountdown -= Time.deltaTime;
        for (int i = 0; i < rings[3].bulletParticles.Length; i++)
        {
            rings[3].bulletParticles[i].SetActive(true);
        }
        foreach (EnemySpawner spawner in spawners)
        {
            spawner.timeBetweenSpawns = p2spawnerTimer;
        }
        if (lethalAttackCountdown <= 0)
        {
            lethalAttackCountdown = internalLethalAttackCountdown;
            for (int i = 0; i < rings[3].bulletParticles.Length; i++)
            {
                rings[3].bulletParticles[i].SetActive(false);
            }
            curAttackState = AttackState.LethalAttack;
        }


    }

    public void Phase3()
    {
        lethalAttackCountdown -= Time.deltaTime;
        ringRotateSwitchTimer -= Time.deltaTime;
        GameObject ring3;
        for (int i = 0; i < rings[2].bulletParticles.Length; i++)
        {
            rings[2].bulletParticles[i].SetActive(true);
        }
        foreach (EnemySpawner spawner in spawners)
        {
            spawner.timeBetweenSpawns = p3spawnerTimer;
        }
        // Assumes the third child of the boss is the ring turned here; reordering the hierarchy
        // changes which ring rotates.
        ring3 = this.gameObject.transform.GetChild(2).gameObject;
        //simple rotate script, three stages
        //Stage1 - rotate ring3, Stage2 - rotate ring2, Stage3 - rotate rings concurrently
        if (ringRotateSwitchTimer <= 0)
        {
            // Switch directions for the rotation every 'ringRotateSwitchTimer' seconds

            if (ring3.GetComponent<simplerrotate>().axis.y > 0)
                ring3.GetComponent<simplerrotate>().axis = new Vector3(0, -15, 0);
            else
                ring3.GetComponent<simplerrotate>().axis = new Vector3(0, 15, 0);

            ringRotateSwitchTimer = internalRotateTimer;


        }

        if (lethalAttackCountdown <= 0)
        {
            lethalAttackCountdown = internalLethalAttackCountdown;
            for (int i = 0; i < rings[2].bulletParticles.Length; i++)
            {
                rings[2].bulletParticles[i].SetActive(false);
            }
            curAttackState = AttackState.LethalAttack;
        }

    }

    public void Phase4()
    {
        lethalAttackCountdown -= Time.deltaTime;
        bulletHellCountdown -= Time.deltaTime;
        GameObject ring2;
        ring2 = this.gameObject.transform.GetChild(1).gameObject;
        for (int i = 0; i < rings[1].bulletParticles.Length; i++)
        {
            rings[1].bulletParticles[i].SetActive(true);
        }

        foreach (EnemySpawner spawner in spawners)
        {
            spawner.timeBetweenSpawns = p4spawnerTimer;
        }
        // The phase 4 guns are the particle systems under the first bullet object of rings[1].
        phase4Guns = rings[1].bulletParticles[0].gameObject.GetComponentsInChildren<ParticleSystem>();
        // Bullet hell cycle: after the countdown, emission and ring speed run at full values for
        // bulletHellDuration, then drop to half and both timers restart.
        if (bulletHellCountdown <= 0)
        {
            bulletHellDuration -= Time.deltaTime;
            ring2.GetComponent<simplerrotate>().speed = speedOfRing;
            for (int i = 0; i < phase4Guns.Length; i++)
            {
                ParticleSystem.EmissionModule Pem = phase4Guns[i].emission;
                Pem.rateOverTime = new ParticleSystem.MinMaxCurve(minEmissionRate, maxEmissionRate);

            }

            if (bulletHellDuration <= 0)
            {
                for (int i = 0; i < phase4Guns.Length; i++)
                {
                    ParticleSystem.EmissionModule Pem = phase4Guns[i].emission;
                    // Halving keeps the random rate range, for example 20 to 40 becomes 10 to 20
                    // particles per second.
                    Pem.rateOverTime = new ParticleSystem.MinMaxCurve(minEmissionRate / 2, maxEmissionRate / 2);

                }
                ring2.GetComponent<simplerrotate>().speed = speedOfRing / 2;
                bulletHellDuration = internalBulletHellDuration;
                bulletHellCountdown = internalBulletHellCountdown;

            }
        }
        if (lethalAttackCountdown <= 0)
        {
            lethalAttackCountdown = internalLethalAttackCountdown;
            for (int i = 0; i < rings[1].bulletParticles.Length; i++)
            {
                rings[1].bulletParticles[i].SetActive(false);
            }
            curAttackState = AttackState.LethalAttack;
        }


    }

    public void Phase5()
    {
        //Use shadow ring as invincibility
        lethalAttackCountdown -= Time.deltaTime;
        InvincibilityCountdown -= Time.deltaTime;
        // Damage is ignored while invincible; ApplyDamage checks this flag.
        isInvincible = true;
        foreach (EnemySpawner spawner in spawners)
        {
            spawner.timeBetweenSpawns = p5spawnerTimer;
        }

        if (InvincibilityCountdown <= 0)
        {
            isInvincible = false;
        }


        if (lethalAttackCountdown <= 0)
        {

            lethalAttackCountdown = internalLethalAttackCountdown;
            curAttackState = AttackState.LethalAttack;

        }
    }



    /// <summary>
    /// The laser state tracks the player while more than 2 seconds remain, fires once at 3 seconds,
    /// and returns to a phase at zero.
    /// </summary>
    public void ShootLaser()
    {
        laserStateDuration -= Time.deltaTime;
        if (RingState.Core == curRingState)
        {
            InvincibilityCountdown -= Time.deltaTime;
            isInvincible = true;
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        // Slerp speed factor; it is set to zero in the last 3 seconds so the rings stop turning
        // once the laser is out.
        float speed = 2f;
        //Shoot laser, turn off spin animation, wait a couple extra seconds for player to readjust
        foreach (Transform ring in transform)
        {
            //Rotate tracking the player until the very last second
            if (laserStateDuration >= 2)
            {
                ring.gameObject.GetComponent<simplerrotate>().enabled = false;
                // Looks from the ring toward the player.
                Quaternion rotator = Quaternion.LookRotation(player.transform.position - ring.position);
                ring.transform.rotation = Quaternion.Slerp(ring.transform.rotation, rotator, Time.deltaTime * speed);


            }
            // shotLaser limits the spawn to one laser per attack even though this check runs for
            // every child ring.
            if (laserStateDuration <= 3 && !shotLaser)
            {

                // Parenting the laser to the innermost ring makes it follow that ring's rotation.
                Instantiate(tomLaser, rings[0].ring.gameObject.transform.position, rings[0].ring.gameObject.transform.rotation, rings[0].ring.transform);
                shotLaser = true;

            }
            if (laserStateDuration <= 3)
            {
                speed = 0f;
            }



        }
        if (laserStateDuration <= 0)
        {
            //if invincible, reset InvincibilityCountdown timer, if not use own duration timer
            if (RingState.Core == curRingState)
            {
                newLaserDuration = internalLaserDuration;

            }
            else
            {
                laserStateDuration = internalLaserDuration;

            }
            // Cleared before the next phase so the following laser attack can fire again.
            shotLaser = false;
            GetPhase();
            foreach (Transform ring in transform)
            {

                // Rotation scripts were disabled while tracking, so they are re-enabled when
                // leaving the state.
                ring.gameObject.GetComponent<simplerrotate>().enabled = true;
            }


        }


    }

    public void LethalDestruction()
    {
        //stylize these zones - could be main attack for a bit, then it halts and uses laser
        float lethalRandom = UnityEngine.Random.Range(0, 2);

        if (lethalRandom == 0)
        {
            GetPhase();
            for (int i = 0; i < topLeftBottomRight.Length; i++)
            {
                topLeftBottomRight[i].SetActive(true);
            }
        }
        else if (lethalRandom == 1)
        {
            GetPhase();
            for (int i = 0; i < topRightBottomLeft.Length; i++)
            {
                topRightBottomLeft[i].SetActive(true);
            }
        }

    }

    /// <summary>
    /// Runs on realtime waits so it still finishes after timeScale is set to 0 for the credits.
    /// </summary>
    IEnumerator EndLevel25()
    {
        yield return new WaitForSecondsRealtime(3);

        //achievements
        SteamAchievements.script.BeatFinalBoss();
        // Counts level 25 as beaten only the first time, so levelsBeaten is not increased on
        // replays.
        if (SaveGame.instance.levelsDone[24] == false)
        {
            SaveGame.instance.levelsDone[24] = true;
            JsonStatsManager.instance.returnFile().levelsBeaten++;
        }
        SteamAchievements.script.Mach1();
        SteamAchievements.script.CompleteGameNoActives();

        EndCredits.SetActive(true);
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(4);
       
        Time.timeScale = 1;

        // As BeatLevel does: the hub's Player saves this level before reading the slot back.
        JsonStatsManager.instance.lvlDone = true;
        SceneManager.LoadScene(1);
    }

    public void GetRingFromArray()
    {
        // Rings are read from the end, for example with 5 rings and 1 destroyed it picks index 3.
        currentRing = rings[totalRings - ringsDestroyed - 1].ring;

        currentHealth = rings[totalRings - ringsDestroyed - 1].health;


    }

    public void GetPhase()
    {
        //Turn off all walls upon entrance
        for (int i = 0; i < 2; i++)
        {
            topLeftBottomRight[i].SetActive(false);
            topRightBottomLeft[i].SetActive(false);
        }



        // Maps the current ring state to its attack phase, from Phase_1 at Ring4 down to Phase_5
        // at Core.
        if (curRingState == RingState.Ring4)
        {

            curAttackState = AttackState.Phase_1;

        }
        if (curRingState == RingState.Ring3)
        {

            curAttackState = AttackState.Phase_2;

        }
        if (curRingState == RingState.Ring2)
        {
            // Returns ring 4's spin to 1 after the doubling applied during Ring3.
            if (rings[3].ring != null && rings[3].ring.GetComponent<simplerotate>().speed > 1)
                rings[3].ring.GetComponent<simplerotate>().speed = 1;
            curAttackState = AttackState.Phase_3;

        }
        if (curRingState == RingState.Ring1)
        {

            curAttackState = AttackState.Phase_4;

        }
        if (curRingState == RingState.Core)
        {

            curAttackState = AttackState.Phase_5;

        }





    }
    #region RingDeathUnion
    public void RingDeath()
    {


        //This is clunky code, too allow for audio and animation to play a single time, and not steam achievements
        #region AUDIO/VFX
        if (bossTracker.bossesCurrent < 1)
        {
            bossTracker.bossesCurrent++;
            AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
            bossTracker.bossCount.text = (bossTracker.bossesCurrent).ToString();



        }
        #endregion
        #region SUCCESS
        ringsDestroyed++;

        // Moves one ring inward in enum order; this must stay in step with ringsDestroyed.
        curRingState--;
        // The ring object is destroyed and the next one loaded only while rings remain, so
        // GetRingFromArray never indexes below zero.
        if (ringsDestroyed < totalRings)
        {

            Destroy(currentRing);

            GetRingFromArray();
        }
        else
            StartCoroutine(EndLevel25());
        #endregion
    }
    #endregion
    public void ApplyDamage(float damage)
    {
        if(!isInvincible)
        currentHealth -= damage;

    }
}
