using UnityEngine;
using TMPro;

/// <summary>
/// Boss state machine: each frame it runs the barrier pulses, retunes attack cycle lengths from the
/// health fraction, then runs the current attack, cycling Spin, Shotgun, Laser, Spread, Center and
/// back to Spin.
/// </summary>
public class HardDriveFSM : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;
    public enum Phase //what attack phase the boss 
    {
        Phase1,
        Phase2,
    }

    public enum State //what state the boss is in
    {
        Spin,
        Shotgun,
        Laser,
        Center,
        Spread,
        Death,
    }

    [Header("Phase 1")]
    public EnemySpawner[] spawnersPhase_1;

    public GameObject disc;
    public GameObject[] hotSpots;
    public float discRotateSpeed;
    private float enemyChasePlayer; 
    public float chaseTimer; 
    private float chaseTimerInternal;
    private GameObject hit;
    private Shoot bulletScript;
    private float bulletDamage;
    private float currentRotateSpeed;
    private ObjTrackerCollision bossTracker;

    [Header("SPIN MODE")]
    public GameObject SpinOrbit;
    VortexialOrbital VScript;
    public float SpinTimer;
    private float internalSpinTimer;

    [Header("SHOTGUN MODE")]
    public GameObject[] ShotgunAreas;
    public bool Shotgunspawn;
    public float ShotgunTimer;
    private float internalShotgunTimer;

    [Header("LASER MODE")]
    public GameObject[] LaserAreas;
    public float LaserTimer;
    private float internalLaserTimer;
    public bool Laserspawn;

    [Header("SPREAD MODE")]
    public GameObject[] SpreadAreas;
    public float SpreadTimer;
    private float internalSpreadTimer;
    public bool Spreadspawn;

    [Header("CENTER MODE")]
    public GameObject damagingCenter;
    public float CenterTimer;
    private float internalCenterTimer;

    [Header("CENTER MODE")]
    public GameObject BarrierObj;
    public GameObject OuterObj;
    public float BarrierTimer;
    private float internalBarrierTimer;
    public float OuterTimer;
    private float internalOuterTimer;

    //for Hard Drive Sounds
    bool audioShotgun;
    bool audioSpin;
    bool audioCenter;
    bool audioLaser;
    bool audioSpread;
    bool audioBarrier;
    bool audioOuter;

    //create boss states
    Phase currentPhase;
    public State startState; //declare what state the boss will be in at the beginning of the persuit 
    State currentState;

    public bool side; 

    void Start()
    {
        // The internal copies keep each full cycle length, because the public timers are counted
        // down in place and reset from these.
        internalSpinTimer = SpinTimer; //sets internal variables to their countdowns at start of game
        internalShotgunTimer = ShotgunTimer;
        internalCenterTimer = CenterTimer;
        internalLaserTimer = LaserTimer;
        internalSpreadTimer = SpreadTimer;
        internalBarrierTimer = BarrierTimer;
        internalOuterTimer = OuterTimer;
        bossTracker = FindObjectOfType<ObjTrackerCollision>();

        VScript = SpinOrbit.GetComponent<VortexialOrbital>();
        currentHealth = maxHealth;
        currentState = startState;
    }

    // Update is called once per frame
    void Update()
    {


        // The public BarrierTimer itself is the live countdown; the inspector value is only read
        // once, in Start, as the cycle length.
        BarrierTimer -= Time.deltaTime;

        // The barrier is up for the last quarter of each cycle, e.g. an 18 s cycle shows it from
        // 4.5 s down to 0, and the sound posts only on the frame it turns on.
        if(BarrierTimer <= internalBarrierTimer/4){
            BarrierObj.SetActive(true);
            if(!audioBarrier)
        {
            AkSoundEngine.PostEvent("HardDrive6", gameObject);
            audioBarrier = true;
        }
        } else{
            BarrierObj.SetActive(false);
            if(audioBarrier)
            {
                AkSoundEngine.PostEvent("HardDrive6_Stop", gameObject);
                audioBarrier = false;
            }
        }
        

        // The reset follows the show check, so the barrier stays up on the frame the timer reaches
        // zero and drops the next frame.
        if(BarrierTimer <= 0){
            BarrierTimer = internalBarrierTimer;
        }

        // outer barrier
        OuterTimer -= Time.deltaTime;

        // The outer ring is up for the last 1/3.5 of its cycle, e.g. a 25 s cycle shows it for
        // about 7.1 s.
        if(OuterTimer <= internalOuterTimer/ 3.5){
            OuterObj.SetActive(true);
            if(!audioOuter)
            {
                AkSoundEngine.PostEvent("HardDrive5", gameObject);
                audioOuter = true;
            }
        } else{
            OuterObj.SetActive(false);
            if(audioOuter)
            {
                audioOuter = false;
            }
        }
        

        if(OuterTimer <= 0){
            OuterTimer = internalOuterTimer;
        }


       //if the boss is from 60 to 80% hp...
        if((currentHealth/maxHealth) >= .6f && (currentHealth/maxHealth) < .8f)
        {
            //set all attack timers to x
            internalSpinTimer = 7.2f; //spin attack
            internalShotgunTimer = 4.5f; //shotgun spawn
            internalLaserTimer = 4.5f; //laser spawn
            internalCenterTimer = 5.4f; //exposed center spawn
            internalSpreadTimer = 3.2f; //spread spawn
            internalBarrierTimer = 18;
            internalOuterTimer = 25.0f;
        }

        //if the boss is from 40 to 60% hp...
        if((currentHealth/maxHealth) >= .4f && (currentHealth/maxHealth) < .6f)
        {
            internalSpinTimer = 5.6f; //spin attack
            internalShotgunTimer = 3.5f; //shotgun spawn
            internalLaserTimer = 3.5f; //laser spawn
            internalCenterTimer = 4.2f; //exposed center spawn
            internalSpreadTimer = 2.4f; //spread spawn
            internalBarrierTimer = 14f;
            internalOuterTimer = 22f;
        }

        //if the boss is from 20 to 40% hp...
        if((currentHealth/maxHealth) >= .2f && (currentHealth/maxHealth) < .4f)
        {

            internalSpinTimer = 4f; //spin attack
            internalShotgunTimer = 2.5f; //shotgun spawn
            internalLaserTimer = 2.5f; //laser spawn
            internalCenterTimer = 3f; //exposed center spawn
            internalSpreadTimer = 2f; //spread spawn
            internalOuterTimer = 19f;
            internalBarrierTimer = 10f;
        }

        //if the boss is from 0 to 20% hp...
        if((currentHealth/maxHealth) >= 0 && (currentHealth/maxHealth) < .2f)
        {

            internalSpinTimer = 2f; //spin attack
            internalShotgunTimer = 1.25f; //shotgun spawn
            internalLaserTimer = 1.25f; //laser spawn
            internalCenterTimer = 1.5f; //exposed center spawn
            internalSpreadTimer = 1f; //spread spawn
            internalBarrierTimer = 5;
            internalOuterTimer = 11f;
        }

      
        // Death is checked before the switch so it overrides whatever attack is running this
        // frame.
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }

        //create a switch
        switch (currentState)
        {
            //each state should have its own function that runs whenever the boss is in that state

            case State.Spin: //spin attack
                Phase1();
                // Clearing this lets the Center sound post again on the next Center visit.
                audioCenter = false;
                break;

            case State.Shotgun: //shotgun spawn
                Phase2();
                break;

            case State.Laser: //laser spawn
                Phase3();
                break;

            case State.Center: //exposed center spawn
                Phase4();
                break;

            case State.Spread: //spread
                Phase5();
                break;

            case State.Death: //death
                Death();
                break;
        }
    }

    /// <summary>
    /// Spin attack: orbit speed grows with damage taken, from 0.6 at full health to 0.85 at zero,
    /// e.g. 40% damage gives 0.7.
    /// </summary>
    public void Phase1()
    {
        float damageTaken = maxHealth - currentHealth;
        Debug.Log(currentHealth);
        float damagePercentage = damageTaken / maxHealth;
        Debug.Log(damagePercentage);

        if(!audioSpin)
        {
            audioSpin = true;
        }
            
        VScript.speed = 0.6f + (0.25f * damagePercentage);

        SpinOrbit.SetActive(true);
        // Clearing the spawn flags lets the next Shotgun, Laser and Spread visits each pick new
        // areas once.
        Shotgunspawn = false;
        Laserspawn = false;
        Spreadspawn = false;
        

        //For SPINTIMER
        SpinTimer -= Time.deltaTime; //start the hard drive countdown to the next state

        if (SpinTimer <= 0) //once the spin attack countdown equalls 0 or less...
        {
            // Below half health the orbit is left on, so spin keeps running through the later
            // attacks.
            if (currentHealth >= maxHealth/2){
                SpinOrbit.SetActive(false);
            }
            

            currentState = State.Shotgun; //change state to shotgun
            SpinTimer = internalSpinTimer; //reset the spin timer for next spin cycle
        }

    }

    /// <summary>
    /// Shotgun attack: opens 3 random areas, or 6 at or below half health, once per visit. Picks
    /// may repeat, so fewer distinct areas can open.
    /// </summary>
    public void Phase2()
    {
        //For SHOTGUNTIMER
        ShotgunTimer -= Time.deltaTime; //start the hard drive countdown to the next state

        if(!Shotgunspawn){
            audioSpin = false;

            AkSoundEngine.PostEvent("HardDrive1", gameObject);
                int rand1 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand1].SetActive(true);

                int rand2 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand2].SetActive(true);

                int rand3 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand3].SetActive(true);

            if (currentHealth <= maxHealth/2)
            {
                int rand4 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand4].SetActive(true);

                int rand5 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand5].SetActive(true);

                int rand6 = Random.Range(0, ShotgunAreas.Length);

                ShotgunAreas[rand6].SetActive(true);
            
            }
                Shotgunspawn = true;
        }

        if(Shotgunspawn){
            // The areas close 3 s into the attack; with a cycle of 3 s or less this holds from the
            // first frame, so they close the frame after opening.
            if(ShotgunTimer <= internalShotgunTimer - 3)
            {
                for (int i = 0; i < ShotgunAreas.Length; i++) //despawn all shotgun areas
                {
                    ShotgunAreas[i].SetActive(false);
                }
            }

            if (ShotgunTimer <= 0)
            {
                

                currentState = State.Laser; //change state to Laser
                ShotgunTimer = internalShotgunTimer; //reset the Shotgun timer for next Shotgun cycle

            }
        }


    }
        
        

    /// <summary>
    /// Laser attack: opens 4 random areas, or 8 at or below half health, once per visit; picks may
    /// repeat.
    /// </summary>
    public void Phase3()
    {
        LaserTimer -= Time.deltaTime; //start the laser & hard drive countdown to the next state

        if(!Laserspawn)
        {
            AkSoundEngine.PostEvent("HardDrive3", gameObject);
            int rand1 = Random.Range(0, LaserAreas.Length);

            LaserAreas[rand1].SetActive(true);
            Debug.Log("ItSpawned!");

            int rand2 = Random.Range(0, LaserAreas.Length);

            LaserAreas[rand2].SetActive(true);
            Debug.Log("ItSpawned!");


            int rand3 = Random.Range(0, LaserAreas.Length);

            LaserAreas[rand3].SetActive(true);
            Debug.Log("ItSpawned!");

            int rand4 = Random.Range(0, LaserAreas.Length);

            LaserAreas[rand4].SetActive(true);
            Debug.Log("ItSpawned!");

            if (currentHealth <= maxHealth/2){
                int rand5 = Random.Range(0, LaserAreas.Length);

                LaserAreas[rand5].SetActive(true);
                Debug.Log("ItSpawned!");

                int rand6 = Random.Range(0, LaserAreas.Length);

                LaserAreas[rand6].SetActive(true);
                Debug.Log("ItSpawned!");

                int rand7 = Random.Range(0, LaserAreas.Length);

                LaserAreas[rand7].SetActive(true);
                Debug.Log("ItSpawned!");

                int rand8 = Random.Range(0, LaserAreas.Length);

                LaserAreas[rand8].SetActive(true);
                Debug.Log("ItSpawned!");
            }

            Laserspawn = true;
        }

        if(Laserspawn && LaserTimer <= 0) //once the laser countdown runs out...
        {
            // The shotgun areas still open are closed here too.
            for (int i = 0; i < ShotgunAreas.Length; i++) ShotgunAreas[i].SetActive(false);
            for (int i = 0; i < LaserAreas.Length; i++) //despawn in x amount of laser areas
            {
                LaserAreas[i].SetActive(false);
            
                    currentState = State.Spread; //change state to spread
                    LaserTimer = internalLaserTimer; //reset the laser timer for next attack cycle
            }
        }
    }

    /// <summary>
    /// Exposed centre: the damaging centre is raised to a fixed world position for the countdown,
    /// then lowered and the boss returns to Spin.
    /// </summary>
    public void Phase4()
    {
        CenterTimer -= Time.deltaTime;  //start the exposed center & hard drive countdown to the next state

        damagingCenter.transform.position = new Vector3(30, 1.62f, 44); //raise the exposed center

        if(!audioCenter)
        {
            AkSoundEngine.PostEvent("HardDrive2", gameObject);
            audioCenter = true;
        }

        if (CenterTimer <= 0) //once the exposed center countdown runs out...
        {
            damagingCenter.transform.position = new Vector3(30, -0.5f, 44);

            currentState = State.Spin; //change state to spin

            CenterTimer = internalCenterTimer; //reset the exposed center timer for next attack 
            // The Spread areas are closed and the Spread timer reset here, not in Phase5, so
            // spread hazards stay up through the Center attack.
            for (int i = 0; i < SpreadAreas.Length; i++) //despawn in x amount of spiral spread areas
            {
                SpreadAreas[i].SetActive(false);
            
            currentState = State.Spin; //change state to spin
                SpreadTimer = internalSpreadTimer; //reset the spread timer for next attack cycle
            }

        }
    }

    /// <summary>
    /// Spread attack: opens 4 random areas, or 8 at or below half health, once per visit; picks may
    /// repeat.
    /// </summary>
    public void Phase5()
    {
        SpreadTimer -= Time.deltaTime; //start the spread & hard drive countdown to the next state

        if(!Spreadspawn){

                int rand1 = Random.Range(0, SpreadAreas.Length);
                AkSoundEngine.PostEvent("HardDrive4", gameObject);

                SpreadAreas[rand1].SetActive(true);
                Debug.Log("ItSpawned!");

                int rand2 = Random.Range(0, SpreadAreas.Length);

                SpreadAreas[rand2].SetActive(true);
                Debug.Log("ItSpawned!");


                int rand3 = Random.Range(0, SpreadAreas.Length);

                SpreadAreas[rand3].SetActive(true);
                Debug.Log("ItSpawned!");

                int rand4 = Random.Range(0, SpreadAreas.Length);

                SpreadAreas[rand4].SetActive(true);
                Debug.Log("ItSpawned!");

                if (currentHealth <= maxHealth/2){
                    int rand5 = Random.Range(0, SpreadAreas.Length);

                    SpreadAreas[rand5].SetActive(true);
                    Debug.Log("ItSpawned!");

                    int rand6 = Random.Range(0, SpreadAreas.Length);

                    SpreadAreas[rand6].SetActive(true);
                    Debug.Log("ItSpawned!");

                    int rand7 = Random.Range(0, SpreadAreas.Length);

                    SpreadAreas[rand7].SetActive(true);
                    Debug.Log("ItSpawned!");

                    int rand8 = Random.Range(0, SpreadAreas.Length);

                    SpreadAreas[rand8].SetActive(true);
                    Debug.Log("ItSpawned!");
                }

            Spreadspawn = true;
        }

        if(Spreadspawn && SpreadTimer <= 0)
        {
            
            // With an empty SpreadAreas the loop body never runs, so the boss stays in Spread.
            for (int i = 0; i < SpreadAreas.Length; i++)
            {
                currentState = State.Center; //change state to center
            }
        }
    }



    /// <summary>
    /// No clamping: health can go below zero and below the lowest band, which still triggers Death.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        currentHealth -= damage;
    }  

    /// <summary>
    /// Destroy takes effect at frame end, so the counter, text and sound below still run this
    /// frame.
    /// </summary>
    public void Death()
    {
        Destroy(this.gameObject);
        bossTracker.bossesCurrent++;
        bossTracker.bossCount.text = bossTracker.bossesCurrent.ToString();
        AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
    }
}
