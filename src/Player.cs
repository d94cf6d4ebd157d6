/*
 * Drives the player object in a Unity scene: it reads input from the generated PlayerInputActions,
 * pushes and aims the Rigidbody, fires pooled bullets that match the saved skin, and holds the
 * health, shield, armour and other stats that other scripts read and change. Awake wires the input
 * callbacks and decides whether the JSON stats are loaded or saved. Start copies the base stats
 * into the live ones and subscribes to game events. Each frame, Update clamps health and shield,
 * writes the HUD, refreshes every ability icon from the Skills component, runs the Skills stat
 * updates and handles interaction presses in survival. ApplyDamage takes hits on the shield first
 * and then on armour-reduced health, and starts RespawnPlayer on death, which reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

//controls player input and has player stats that other scripts can call and charge


public class Player : MonoBehaviour
{
    /// <summary>
    /// Shoot indexes entries 0 through 14, one per skin flag on SaveGame, and uses the name of
    /// bullet[0] or TriFiringBullet[0] as the pool key. Any entry that a set skin flag points to
    /// must exist, or Shoot throws an index error.
    /// </summary>
    public BulletSkins[] bulletvfxskins;

    [Header("Base Stats")]
    public float maxHealth;
    /// <summary>
    /// Overwritten from maxHealth at the start of every Update, so the inspector value only lasts
    /// until the first frame.
    /// </summary>
    public float maxShield;
    [HideInInspector]
    public float damage;
    public float baseDamage;
    /// <summary>
    /// Used only in the critical formula in Shoot, where it is taken out before the multiplier and
    /// added back after it.
    /// </summary>
    public float OnHitDamage;
    /// <summary>
    /// Shown as the damage figure on the stats panel. Nothing in this class assigns it.
    /// </summary>
    public float noncritdamage;
    public float baseArmour;
    /// <summary>
    /// Live armour read by ArmourReduction and by the shield gain in the SSt block of Update.
    /// </summary>
    public float armour;
    public float baseAttackRate;
    [HideInInspector]
    public float movementSpeed;
    public float baseMovementSpeed;
    [HideInInspector]
    public float criticalChance;
    public float baseCriticalChance;
    [HideInInspector]
    public float criticalDamage;
    public float baseCriticalDamage;
    /// <summary>
    /// Absorbs damage before health in ApplyDamage. Update caps it at maxShield every frame.
    /// </summary>
    public float shield;
    /// <summary>
    /// Clamped to the range 0 to maxHealth at the start of every Update. ApplyDamage compares it
    /// against 0 to start the respawn.
    /// </summary>
    public float currentHealth;
    /// <summary>
    /// Shots per second. Shoot sets the cooldown to 1 / attackRate, so 2.5 gives 0.4 s between
    /// shots and 4 gives 0.25 s.
    /// </summary>
    public float attackRate;
    /// <summary>
    /// Health as a percentage of max health, sent each frame to the sound engine as the
    /// "playerHealth" value. For example, 90 of 150 gives 60.
    /// </summary>
    public float rptcHealth = 100;
    public float baseHealth = 150;

    
    [Header("Other Stats")]
    public float deathExplosionWaitTime;
    /// <summary>
    /// Three cooldowns for the low-health voice cue, at 50%, 25% and 10% of max health. Update
    /// lowers all three by frame time. ApplyDamage plays the cue only when a timer is at or below
    /// 0, then sets that timer to 30 s.
    /// </summary>
    public float LowHealthVoiceTimer1;
    public float LowHealthVoiceTimer2;
    public float LowHealthVoiceTimer3;

    [Header("GameObjects")]
    public GameObject GFUI;
    /// <summary>
    /// Origin and facing of the main bullet. Side bullets use firing points held by the Skills
    /// component instead.
    /// </summary>
    public GameObject bulletSpawnPoint;
    public GameObject Ninja;
    public GameObject triplethreatbullet;
    /// <summary>
    /// Spawned at the player's position when RespawnPlayer begins.
    /// </summary>
    public GameObject deathExplosion;

    /// <summary>
    /// Counts down in Update, and Shoot fires only once it reaches 0 or less. Its starting value of
    /// 0.2 blocks any shot during the first 0.2 s of the scene.
    /// </summary>
    private float attackRateTimer = 0.2f;
    [Header("Survival Variables")]
    public bool inSurvDoorwayTrigger;
    public bool inSurvBuffPad;
    public bool inMysteryBox;
    public bool inPowerSwitch;
    public bool isBoxOpen;
    /// <summary>
    /// Set to true when the player enters a "WaveTutorial" trigger while WDTutorial is on.
    /// </summary>
    public bool TutorialCheck;
    /// <summary>
    /// Must carry a SurvivalDoor component, because Update calls TryOpenSurvDoor on it.
    /// ClearDoorway empties it whenever the OnOpenSurvDoor event fires.
    /// </summary>
    public GameObject targetSurvDoorway;
    /// <summary>
    /// Passed to itself in TryEnableBuff when the player presses the SurvivalDoor action.
    /// ClearBuffpad empties it on the OnBuyBuff event.
    /// </summary>
    public BuffPad targetBuffPad;

    [Header("UI Objects")]
    public TextMeshProUGUI armorTextIndicator;
    public TextMeshProUGUI MovementTextIndicator;
    public TextMeshProUGUI DamageTextIndicator;
    public TextMeshProUGUI RateofFireTextIndicator;
    public TextMeshProUGUI CritChanceTextIndicator;
    public TextMeshProUGUI CritDmgTextIndicator;
    /// <summary>
    /// Health and shield readouts. Update rewrites them every frame, and ApplyDamage also writes
    /// them right after a hit.
    /// </summary>
    public TextMeshProUGUI playerHealth;
    public TextMeshProUGUI playerMaxShield;
    public TextMeshProUGUI playerMaxHealth;
    public TextMeshProUGUI playerShield;
    /// <summary>
    /// Countdown or stack texts, one for each ability icon. For timed abilities, Update shows whole
    /// seconds at 1 or more, one decimal between 0 and 1, and an empty string once the time is
    /// below 0.
    /// </summary>
    public TextMeshProUGUI GFUIText;
    public TextMeshProUGUI AAtext;
    public TextMeshProUGUI OText;
    public TextMeshProUGUI RFText;
    public TextMeshProUGUI AUText;
    public TextMeshProUGUI AUText2;
    public TextMeshProUGUI CoText;
    public TextMeshProUGUI HDText;
    public TextMeshProUGUI FoBText;
    public TextMeshProUGUI WDText;
    public TextMeshProUGUI PLText;
    public TextMeshProUGUI HMText;
    public TextMeshProUGUI CFText;
    public TextMeshProUGUI CPText;
    public TextMeshProUGUI PSText;
    public TextMeshProUGUI SRText;
    public TextMeshProUGUI TMText;
    public TextMeshProUGUI TCText;
    public TextMeshProUGUI EDText;
    public TextMeshProUGUI CGText;
    public TextMeshProUGUI HSText;
    public TextMeshProUGUI FFText;
    public TextMeshProUGUI TFText;
    public TextMeshProUGUI TAText;
    public TextMeshProUGUI SyReText;
    public TextMeshProUGUI DPText;
    public TextMeshProUGUI SShiText;
    public TextMeshProUGUI SStText;
    public TextMeshProUGUI AoVText;
    public TextMeshProUGUI AoVText2;
    public TextMeshProUGUI AA2text;
    public TextMeshProUGUI CP2text;
    public TextMeshProUGUI CF2text;
    public TextMeshProUGUI LLtext;
    public TextMeshProUGUI PBtext;
    public TextMeshProUGUI XV9Text;
    public TextMeshProUGUI AIText;
    public TextMeshProUGUI VRtext;
    public TextMeshProUGUI PSCtext;
    public TextMeshProUGUI PDtext;
    public TextMeshProUGUI O2text;
    public TextMeshProUGUI DMtext;
    public TextMeshProUGUI BEText;
    public TextMeshProUGUI CText;
    public TextMeshProUGUI RFText2;
    public TextMeshProUGUI KStext;
    public TextMeshProUGUI WVText;
    public TextMeshProUGUI CCText;
    public TextMeshProUGUI FiTtext;
    public TextMeshProUGUI NBtext;
    public TextMeshProUGUI ABText;
    public TextMeshProUGUI CStext;
    public TextMeshProUGUI FAtext;
    public TextMeshProUGUI RMText;
    public TextMeshProUGUI FCText;
    public TextMeshProUGUI GFText;
    public TextMeshProUGUI GGText;
    public TextMeshProUGUI OHText;
    public TextMeshProUGUI TTText;
    public TextMeshProUGUI LWText;
    public TextMeshProUGUI ESText;
    public TextMeshProUGUI EBText;
    public TextMeshProUGUI DBCountText;
    public TextMeshProUGUI VZText;
    public TextMeshProUGUI FlText;
    public TextMeshProUGUI LiSText;
    public TextMeshProUGUI LCMText;
    public TextMeshProUGUI LCRText;
    

    /// <summary>
    /// Icon roots for each ability. Update switches each one on or off every frame to match the
    /// matching flag on the Skills component. Some are null-checked before use and others are not.
    /// </summary>
    public GameObject goGR;
    public GameObject goAA;
    public GameObject goAU;
    public GameObject goHD;
    public GameObject goFob;
    public GameObject goA;
    public GameObject goHS;
    public GameObject goO;
    public GameObject goRF;
    public GameObject goCG;
    public GameObject goCP;
    public GameObject goCF;

    public GameObject goPS;
    public GameObject goTM;

    public GameObject goCR;
    public GameObject goLB;
    public GameObject goRR;
    public GameObject goSR;
    public GameObject goTC;
    public GameObject goCo;
    public GameObject goED;
    public GameObject goWD;
    public GameObject goPL;
    public GameObject goHM;

    public GameObject goTF;
    public GameObject goFF;
    public GameObject goTA;

    public GameObject goSyRe;
    public GameObject goDP;
    public GameObject goSShi;
    public GameObject goSSt;

    public GameObject goAoV;
    public GameObject goAA2;

    public GameObject goLL;
    public GameObject goPB;
    public GameObject goVS2;
    public GameObject goBF2;
    public GameObject goSGR;
    public GameObject goXV9;
    public GameObject goAI;
    public GameObject goVR;
    public GameObject goPSC;
    public GameObject goPD;

    public GameObject goKS;
    public GameObject goC;
    public GameObject goCC;
    public GameObject goWV;
    public GameObject goFiT;
    public GameObject goCS;
    public GameObject goFA;
    public GameObject goRM;
    public GameObject goGF;
    public GameObject goFC;
    public GameObject goGG;
    public GameObject goDM;
    public GameObject goOH;
    public GameObject goTT;
    public GameObject goLW;
    public GameObject goJoAT;
    public GameObject goDH;
    public GameObject goBE;
    public GameObject goSingB;
    public GameObject goLC;
    public GameObject goES;
    public GameObject goNB;
    public GameObject goAB;
    public GameObject goEB;
    public GameObject goVZ;
    public GameObject goFl;
    public GameObject goLiS;
    

    /// <summary>
    /// Icon images for each ability. Update tints an icon dark grey (0.2 grey, 0.8 alpha) while the
    /// ability is cooling down or counting, and white again once it is ready.
    /// </summary>
    public Image imgGR;
    public Image imgAA;
    public Image imgAU;
    public Image imgHD;
    public Image imgFob;
    public Image imgA;
    public Image imgSR;
    public Image imgTM;
    public Image imgTC;
    public Image imgCo;
    public Image imgHS;
    public Image imgO;
    public Image imgRF;
    public Image imgCG;
    public Image imgCP;
    public Image imgCF;
    public Image imgAfterburner;
    public Image imgBreaktheMachine;
    public Image imgCR;
    public Image imgLB;
    public Image imgRR;
    public Image imgTrippleBarrage;
    public Image imgAA2;
    public Image imgWD;
    public Image imgPL;
    public Image imgHM;
    public Image imgPS;
    public Image imgED;
    public Image imgTA;
    public Image imgSyRe;
    public Image imgDP;
    public Image imgSShi;
    public Image imgSSt;
    public Image imgAoV;
    public Image imgLL;
    public Image imgPB;
    public Image imgVS2;
    public Image imgXV9;
    public Image imgAI;
    public Image imgVR;
    public Image imgPSC;
    public Image imgPD;
    public Image imgKS;
    public Image imgWV;
    public Image imgCC;
    public Image imgCS;
    public Image imgFl;
    public Image imgTT;
    public Image imgFA;
    public Image imgFiT;
    public Image imgRM;
    public Image imgGF;
    public Image imgFC;
    public Image imgGG;
    public Image imgES;
    public Image imgNB;
    public Image imgAB;
    public Image imgEB;
    public Image imgVZ;
    public Image imgLiS;

    /// <summary>
    /// Cooldown overlays for each ability. Their fillAmount is the remaining time divided by the
    /// full cooldown. Unity clamps fillAmount to the range 0 to 1, so negative remaining time shows
    /// as empty.
    /// </summary>
    public Image bimgGR;
    public Image bimgAA;
    public Image bimgAU;
    public Image bimgHD;
    public Image bimgFob;
    public Image bimgA;
    public Image bimgSR;
    public Image bimgTC;
    public Image bimgCo;
    public Image bimgO;
    public Image bimgRF;
    public Image bimgCG;
    public Image bimgCP;
    public Image bimgCF;
    public Image bimgTM;
    public Image bimgCR;
    public Image bimgLB;
    public Image bimgRR;
    public Image bimgPS;
    public Image bimgWD;
    public Image bimgPL;
    public Image bimgHM;
    public Image bimgED;
    public Image bimgTA;
    public Image bimgSyRe;
    public Image bimgDP;
    public Image bimgSShi;
    public Image bimgSSt;
    public Image bimgAoV;
    public Image bimgAA2;
    public Image bimgLL;
    public Image bimgPB;
    public Image bimgXV9;
    public Image bimgAI;
    public Image bimgVR;
    public Image bimgPSC;
    public Image bimgPD;
    public Image bimgKS;
    public Image bimgCC;
    public Image bimgWV;
    public Image bimgFiT;
    public Image bimgFA;
    public Image bimgCS;
    public Image bimgGF;
    public Image bimgRM;
    public Image bimgFC;
    public Image bimgGG;
    public Image bimgES;
    public Image bimgNB;
    public Image bimgAB;
    public Image bimgEB;
    public Image bimgVZ;
    public Image bimgFl;
    public Image bimgTT;
    public Image bimgLiS;
    /// <summary>
    /// Outside survival, the SurvivalDoor action flips this Animator's "True" bool on each press.
    /// </summary>
    public Animator UIStats;

    /// <summary>
    /// Skills component on the same GameObject, fetched in Start. Update, Shoot, ApplyDamage and
    /// the trigger callbacks all read its flags, so the player fails every frame without it.
    /// </summary>
    private Skills skillTree;
    /// <summary>
    /// Found among the children in Start. ApplyDamage calls DamagedTrue on every hit that gets past
    /// invincibility.
    /// </summary>
    private TakeDamageVisual screenFlashScript;
    /// <summary>
    /// Created in Awake and enabled in OnEnable. Unity runs Awake before OnEnable on the same
    /// component, so it exists by the time it is enabled.
    /// </summary>
    private PlayerInputActions inputAction;

    private ObjTrackerCollision quest;
    /// <summary>
    /// Pool singleton. Shoot spawns every bullet through it by prefab name.
    /// </summary>
    private ObjectPooling pooled;

    [HideInInspector]
    public Rigidbody MyRb;
    /// <summary>
    /// Written by the Move callback and read each physics step by Movement.
    /// </summary>
    private Vector2 movementInput;
    /// <summary>
    /// Stick direction from FireDirection1, used for aiming when a gamepad is connected.
    /// </summary>
    private Vector2 lookPosition;
    /// <summary>
    /// Screen position from FireDirection2, cast onto the ground plane for mouse aiming.
    /// </summary>
    private Vector2 lookPosition1;

    /// <summary>
    /// Moved each physics step to a point just ahead of the player in the input direction.
    /// </summary>
    public GameObject targetloc;
    
    [HideInInspector]
    public bool lockControls;
    /// <summary>
    /// Raised by Shoot.started and cleared by Shoot.performed. While it is true, Movement calls
    /// Shoot every physics step, and the cooldown inside Shoot limits the real rate of fire.
    /// </summary>
    private bool shootBool;
    /// <summary>
    /// Makes sure RespawnPlayer starts only once per death. This class never resets it; the scene
    /// reload creates a fresh player.
    /// </summary>
    private bool respawnPlayerBool;

    /// <summary>
    /// Dialogue controller found by the "Dialogue" tag. The OpenUI action ends its dialogue.
    /// </summary>
    private NewDialogueBehavior DiaController;

    [HideInInspector]
    public List<BaseMobScript> PSEnemies = new List<BaseMobScript>();

    [HideInInspector]
    public List<bool> keys;
    /// <summary>
    /// Filled at death with every Light under the player, so that they can be switched off.
    /// </summary>
    private Light[] lights;

    [HideInInspector]
    public bool isBeingPushed;
    [HideInInspector]
    public GameObject pushingFan;

    [HideInInspector]
    public bool isCurrentlySlowed;

    [HideInInspector]
    public bool isInvincible;

    [HideInInspector]
    public bool checkEscort;
    [HideInInspector]
    public bool RedSmoke;

    [HideInInspector]
    public List<bool> healthTree;
    [HideInInspector]
    public List<bool> armourTree;
    [HideInInspector]
    public List<bool> movementTree;
    [HideInInspector]
    public List<bool> rateOfFireTree;
    [HideInInspector]
    public List<bool> damageTree;
    [HideInInspector]
    public List<bool> cCritTree;
    [HideInInspector]
    public List<bool> dCritTree;

    /// <summary>
    /// Camera tagged "PlayerCamera". Mouse aiming casts rays from it.
    /// </summary>
    private Camera PlayerCam;
    public Vector3 mousePosLast;
    public RectTransform CursorImageController;
    public UnityEngine.UI.Image AbilityIndicator;
    public Vector3 delta;
    /// <summary>
    /// Raw input vector copied every physics step while controls are unlocked.
    /// </summary>
    public Vector3 MovementVFX;

    /// <summary>
    /// Picked at death on build index 14. Random.Range with int bounds excludes the upper bound, so
    /// it is always 1 to 5 and exactly one voice line plays.
    /// </summary>
    public int DialogueRandom;
    

    private void Awake()
    {
        // Worked out once here from the current mouse position. Nothing in this class refreshes
        // it.
        delta = Input.mousePosition - mousePosLast;
       
        AkSoundEngine.PostEvent("Play_HealthPing", gameObject);
        // The input callbacks are attached here and stay attached for the object's whole life.
        // OnEnable and OnDisable only switch the actions on and off.
        inputAction = new PlayerInputActions();
        inputAction.PlayerControls.Move.performed += ctx =>
        {
            movementInput = ctx.ReadValue<Vector2>();
        };
        inputAction.PlayerControls.FireDirection1.performed += ctx =>
        {
            lookPosition = ctx.ReadValue<Vector2>();
        };
        inputAction.PlayerControls.FireDirection2.performed += ctx =>
        {
            lookPosition1 = ctx.ReadValue<Vector2>();
        };
        // Shooting stays on from started until performed. Which moments those are depends on the
        // interactions set on the Shoot action in the input asset.
        inputAction.PlayerControls.Shoot.started += ctx =>
        {
            ShootTrue();
        };

        inputAction.PlayerControls.Shoot.performed += ctx =>
        {
            ShootFalse();
        };
        // Runs before the survival check, so it happens every time a player is created, in every
        // mode.
        SteamAchievements.script.PacfistTrue();

        // Survival mode skips all stats file handling below, including clearing lvlDone.
        if (GameManager.instance.survival == true)
        {
            return;
        }

        // In any scene other than build index 1, the stats file is loaded once, and the loadedFile
        // flag stops later players from loading it again through this block.
        if (SceneManager.GetActiveScene().buildIndex != 1 && !JsonStatsManager.instance.loadedFile)
        {
            JsonStatsManager.instance.loadedFile = true;
            JsonStatsManager.instance.LoadFile();
        }
        // After a completed level, entering build index 1 puts time back at normal speed, saves
        // the stats, then reloads them, so the values in memory match the file just written.
        if (JsonStatsManager.instance.lvlDone == true)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                Time.timeScale = 1;
                JsonStatsManager.instance.SaveToFile();
                JsonStatsManager.instance.LoadFile();
            }
        }
        // This block runs on any non-survival start where no level was just completed. On a first
        // entry to a later scene it therefore loads the file a second time, right after the block
        // above.
        if (GameManager.instance.survival == false && JsonStatsManager.instance.lvlDone == false)
        {
            JsonStatsManager.instance.loadedFile = true;
            JsonStatsManager.instance.LoadFile();

        }

        // Cleared so the save on build index 1 happens only once for each completed level.
        JsonStatsManager.instance.lvlDone = false;
    }

    private void Start()
    {
        // Components are looked up here rather than in Awake. Start code elsewhere that needs MyRb
        // or skillTree from this player cannot count on them being set yet.
        MyRb = GetComponent<Rigidbody>();
        quest = FindObjectOfType<ObjTrackerCollision>();
        screenFlashScript = this.gameObject.GetComponentInChildren<TakeDamageVisual>();
        skillTree = GetComponent<Skills>();
        // Both lookups need objects with these tags in the scene, or GetComponent is called on
        // null and Start stops here.
        PlayerCam = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>();
        DiaController = GameObject.FindGameObjectWithTag("Dialogue").GetComponent<NewDialogueBehavior>();
        pooled = ObjectPooling.instance;
        // The player starts at full health with no shield, and every live stat starts equal to its
        // base.
        currentHealth = maxHealth;
        damage = baseDamage;
        armour = baseArmour;
        attackRate = baseAttackRate;
        movementSpeed = baseMovementSpeed;
        criticalChance = baseCriticalChance;
        criticalDamage = baseCriticalDamage;
        shield = 0;
        damage = baseDamage;

        // In survival, the bases are written back from the live values. Because those were just
        // copied from the bases, the numbers are unchanged at this point. OnLevelUp also schedules
        // a full heal.
        if (GameManager.instance.survival == true)
        {
            baseDamage = damage;
            baseAttackRate = attackRate;
            baseCriticalChance = criticalChance;
            baseCriticalDamage = criticalDamage;
            baseMovementSpeed = movementSpeed;
            currentHealth = maxHealth;
            GameEvents.current.OnLevelUp += OnResetMaxHP;
        }
        else
        {
           // Outside survival, the shield cap text is written once here. Update rewrites it every
           // frame anyway.
           playerMaxShield.text = "/" + maxShield;
        }

        // Subscribed in every mode. Any door opening or buff purchase clears the stored target,
        // whichever door or pad raised the event.
        GameEvents.current.OnOpenSurvDoor += ClearDoorway;
        GameEvents.current.OnBuyBuff += ClearBuffpad;
    }

    /// <summary>
    /// Movement applies Rigidbody force, so it runs on the physics step. Firing is tied to this
    /// step as well.
    /// </summary>
    private void FixedUpdate()
    {
        Movement();
    }


    private void Update()
    {
        // OpenUI ends the current dialogue unless the pause menu is showing. The coroutine runs on
        // this player, so it stops if the player is disabled.
        if (inputAction.PlayerControls.OpenUI.triggered)
        {
            if (!PauseMenu.instance.pauseMenu.activeInHierarchy)
            {
                StartCoroutine(DiaController.EndDialogue());
            }
        }
        // Keeps the shield cap equal to max health, so with 200 max health the shield can hold at
        // most 200.
        maxShield = maxHealth;
        playerMaxShield.text = "/" + maxShield;
        // The stats panel and its toggle work only outside survival. In survival, the same
        // SurvivalDoor action serves the interaction checks at the end of Update.
        if (GameManager.instance.survival == false)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                if (!UIStats.GetBool("True"))
                {
                    UIStats.SetBool("True", true);
                }
                else
                {
                    UIStats.SetBool("True", false);
                }
            }
            // "f0" rounds to whole numbers and "f1" keeps one decimal. Movement speed is scaled by
            // 100, so 12.5 shows as 1250.
            armorTextIndicator.text = armour.ToString("f0") ?? "";
            MovementTextIndicator.text = (movementSpeed * 100).ToString("f0") ?? "";
            DamageTextIndicator.text = noncritdamage.ToString("f0") ?? "";
            RateofFireTextIndicator.text = attackRate.ToString("f1") ?? "";
            // With LW on, both critical figures show "X%". Shoot also skips the critical roll
            // while LW is on.
            if (!skillTree.LW)
            {
                // Chance is shown as stored, and damage is shown times 100, so a chance of 20 with
                // a multiplier of 1.5 reads "20%" and "150%".
                CritChanceTextIndicator.text = criticalChance + "%";
                CritDmgTextIndicator.text = (criticalDamage * 100) + "%";
            }
            else if (skillTree.LW)
            {
                CritChanceTextIndicator.text = "X%";
                CritDmgTextIndicator.text = "X%";
            }
        }



        // The shield is capped before the SSt block can add to it later in this frame, so a gain
        // there can go over the cap until the next frame's clamp.
        if (shield >= maxShield)
        {
            shield = maxShield;
        }

        // Computed from health before the clamps below, and sent to the sound engine every frame.
        rptcHealth = (currentHealth / maxHealth) * 100;
        AkSoundEngine.SetRTPCValue("playerHealth", rptcHealth);
        

        if (currentHealth <= 0)
        {
            currentHealth = 0;
        }

        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }

        // Whole-number readouts. ApplyDamage's own writes between frames are replaced here.
        playerHealth.text = currentHealth.ToString("f0") ?? "";
        playerMaxHealth.text = "/" + maxHealth.ToString("f0");
        playerShield.text = shield.ToString("f0") ?? "";
        // The voice cooldowns keep falling below 0 with nothing to stop them, so a cue is allowed
        // the moment its health threshold is crossed.
        LowHealthVoiceTimer1 -= Time.deltaTime;
        LowHealthVoiceTimer2 -= Time.deltaTime;
        LowHealthVoiceTimer3 -= Time.deltaTime;


        //Timers
        attackRateTimer -= Time.deltaTime;

        //AB
        if (skillTree.SyRe == true)
        {
            // Count-style icon. Any count of 0 or more darkens the icon and prints the count, and
            // only a negative count gives the white tint.
            goSyRe.SetActive(true);


            if (skillTree.SyRecount >= 0)
            {
                imgSyRe.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                SyReText.text = "" + skillTree.SyRecount;
            }
            else
            {
                imgSyRe.color = new Color(1f, 1f, 1f, 0.8f);
            }

        }
        else
        {
            goSyRe.SetActive(false);
        }



        //BB
        if (skillTree.DP == true)
        {
            goDP.SetActive(true);


            if (skillTree.DPcount >= 0)
            {
                imgDP.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                DPText.text = "" + skillTree.DPcount;

            }
            else
            {
                imgDP.color = new Color(1f, 1f, 1f, 0.8f);
            }

            // The count is printed before this reset, so a count of 15 shows "15" for one frame
            // and then "0" from the next frame on.
            if (skillTree.DPcount > 14)
            {
                skillTree.DPcount = 0;
            }
        }
        else
        {
            goDP.SetActive(false);
        }

        //CB
        if (skillTree.SShi == true)
        {
            goSShi.SetActive(true);


            if (skillTree.SShicount >= 0)
            {
                imgSShi.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                SShiText.text = "" + skillTree.SShicount;

            }
            else
            {
                imgSShi.color = new Color(1f, 1f, 1f, 0.8f);
            }

            // Same wrap as the DP counter: above 14 it goes back to 0 after being printed.
            if (skillTree.SShicount > 14)
            {
                skillTree.SShicount = 0;
            }
        }
        else
        {
            goSShi.SetActive(false);
        }

        //DB
        if (skillTree.SSt == true)
        {
            goSSt.SetActive(true);


            if (skillTree.SStArmour >= 0)
            {
                imgSSt.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                SStText.text = "" + skillTree.SStArmour;

            }
            else
            {
                imgSSt.color = new Color(1f, 1f, 1f, 0.8f);
            }

            // Above 12, the counter pays out shield: 6, plus 8 times the fraction of health
            // missing, plus 8% of armour. For example, 100 of 200 health and 50 armour gives 6 + 4
            // + 4 = 14. The counter then resets, and a visual effect is spawned under Skills'
            // globalorbit with a sound.
            if (skillTree.SStArmour > 12)
            {
                float healthLost = (maxHealth - currentHealth) / maxHealth;

                shield += 6 + (healthLost * 8) + armour * 0.08f;

                skillTree.SStArmour = 0;

                Instantiate(skillTree.SSVFX, this.gameObject.transform.position, this.gameObject.transform.rotation, skillTree.globalorbit.transform);

                AkSoundEngine.PostEvent("Play_ShieldSound", gameObject);


            }
        }
        else
        {
            goSSt.SetActive(false);
        }

        //JB
        if (skillTree.AA2 == true)
        {
            if (goAA2 != null)

            {
                goAA2.SetActive(true);
            }
            
            // The full cooldown is the base shortened by the summed reductions. With a base of 10,
            // CDRstat 0.1 and passiveCDR 0.2 it is 7, so 3.5 s left fills half the overlay.
            bimgAA2.fillAmount = skillTree.attackAA2CountDown / (skillTree.baseAttackAA2CountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            // An exact 1 falls in the first branch. Between 0 and 1 only the text changes, so the
            // dark tint from earlier frames stays. Below 0 the text clears and the icon turns
            // white.
            if (skillTree.attackAA2CountDown >= 1)
            {

                AA2text.text = skillTree.attackAA2CountDown.ToString("f0") ?? "";
                imgAA2.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackAA2CountDown <= 1 && skillTree.attackAA2CountDown >= 0)
            {
                AA2text.text = skillTree.attackAA2CountDown.ToString("f1") ?? "";
            }
            else
            {
                AA2text.text = "";
                imgAA2.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.AA2 == false)
        {
            if (goAA2 != null)
            {
                goAA2.SetActive(false);
            }
            
        }

        //KB
        if (skillTree.BackF == true)
        {
            if (goAB != null)
            {
                goAB.SetActive(true);
            }

            bimgAB.fillAmount = skillTree.attackABCountDown / (skillTree.baseAttackABCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackABCountDown >= 1)
            {

                ABText.text = skillTree.attackABCountDown.ToString("f0") ?? "";
                imgAB.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackABCountDown <= 1 && skillTree.attackABCountDown >= 0)
            {
                ABText.text = skillTree.attackABCountDown.ToString("f1") ?? "";
            }
            else
            {
                ABText.text = "";
                imgAB.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.BackF == false)
        {
            if (goAB != null)
            {
                goAB.SetActive(false);
            }

        }
            //PA
            if (skillTree.VR == true)
        {
            if (goVR != null)
            {
                goVR.SetActive(true);
            }
           
            bimgVR.fillAmount = skillTree.attackVRCountDown / (skillTree.baseAttackVRCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackVRCountDown >= 1)
            {

                VRtext.text = skillTree.attackVRCountDown.ToString("f0") ?? "";
                imgVR.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackVRCountDown <= 1 && skillTree.attackVRCountDown >= 0)
            {
                VRtext.text = skillTree.attackVRCountDown.ToString("f1") ?? "";
            }
            else
            {
                VRtext.text = "";
                imgVR.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.VR == false)
        {
            if (goVR != null)
            {
                goVR.SetActive(false);
            }

        }

        //LB
        if (skillTree.LiS == true)
        {
            if (goLiS != null)
            {
                goLiS.SetActive(true);
            }

            LiSText.text = "" + skillTree.Momentum;
        }
        else
        {
            goLiS.SetActive(false);
        }

        //Ac
        if (skillTree.KS == true)
        {
            if (goKS != null)
            {
                goKS.SetActive(true);
            }


            bimgKS.fillAmount = skillTree.attackKSCountDown / (skillTree.baseAttackKSCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackKSCountDown >= 1)
            {

                KStext.text = skillTree.attackKSCountDown.ToString("f0") ?? "";
                imgKS.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackKSCountDown <= 1 && skillTree.attackKSCountDown >= 0)
            {
                KStext.text = skillTree.attackKSCountDown.ToString("f1") ?? "";
            }
            else
            {
                KStext.text = "";
                imgKS.color = new Color(1f, 1f, 1f, 0.8f);
            }

        }
        else
        {
            goKS.SetActive(false);
        }

        //BMC
        if (skillTree.FiT == true)
        {
            if (goFiT != null)
            {
                goFiT.SetActive(true);
            }


            bimgFiT.fillAmount = skillTree.attackFiTCountDown / (skillTree.baseAttackFiTCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackFiTCountDown >= 1)
            {

                FiTtext.text = skillTree.attackFiTCountDown.ToString("f0") ?? "";
                imgFiT.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackFiTCountDown <= 1 && skillTree.attackFiTCountDown >= 0)
            {
                FiTtext.text = skillTree.attackFiTCountDown.ToString("f1") ?? "";
            }
            else
            {
                FiTtext.text = "";
                imgFiT.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.FiT == false)
        {
            if (goFiT != null)
            {
                goFiT.SetActive(false);
            }

        }

        //PC
        if (skillTree.PSC == true)
        {
            if (goPSC != null)
            {
                goPSC.SetActive(true);
            }
           

            bimgPSC.fillAmount = skillTree.attackPSCCountDown / (skillTree.baseAttackPSCCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackPSCCountDown >= 1)
            {

                PSCtext.text = skillTree.attackPSCCountDown.ToString("f0") ?? "";
                imgPSC.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackPSCCountDown <= 1 && skillTree.attackPSCCountDown >= 0)
            {
                PSCtext.text = skillTree.attackPSCCountDown.ToString("f1") ?? "";
            }
            else
            {
                PSCtext.text = "";
                imgPSC.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.PSC == false)
        {
            if (goPSC != null)
            {
                goPSC.SetActive(false);
            }

        }

                //LC
        if (skillTree.AU == true)
        {
            goAU.SetActive(true);

            

            bimgAU.fillAmount = skillTree.attackAUCountDown / (5f);

            if (skillTree.AUstacks > 0)
            {
                imgAU.color = new Color(0.2f,0.2f, 0.2f, 0.8f);
            }
            else
            {
                imgAU.color = new Color(1f, 1f, 1f, 0.8f);
            }
            
            if (skillTree.attackAUCountDown <= 0 && skillTree.AUstacks > 0)
            {
                AUText.text = "" + skillTree.AUstacks;
            }
        }

        //MC
        if (skillTree.O == true)
        {
            if (goO != null)
            {
                goO.SetActive(true);
            }

            bimgO.fillAmount = skillTree.attackOCountDown / (7f);

            if (skillTree.OStacks > 0)
            {
                imgO.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else
            {
                imgO.color = new Color(1f, 1f, 1f, 1f);
            }
        }
        else if (skillTree.O == false)
        {
            goO.SetActive(false);
        }

        //BB
        if (skillTree.AoV == true)
        {
            if (goAoV != null)
            {
                goAoV.SetActive(true);
            }

            bimgAoV.fillAmount = skillTree.attackAoVCountDown / (skillTree.baseAttackAoVCountDown);

            if (skillTree.AoVStacks > 0)
            {
                imgAoV.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else
            {
                imgAoV.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else if (skillTree.AoV == false)
        {
            goAoV.SetActive(false);
        }
        //OC
        if (skillTree.RF == true)
        {
            goRF.SetActive(true);
            

            bimgRF.fillAmount = skillTree.attackRFCountDown / (2f);

        }
        else if (skillTree.RF == false)
        {
            if (goRF != null)
            {
                goRF.SetActive(false);
            }

        }



        // Runs every frame after the icons, in this fixed order. The HUD numbers written earlier
        // in this frame show the stats from before these calls.
        skillTree.HealthUpdate();
        skillTree.DamageUpdate();
        skillTree.ArmorUpdate();
        skillTree.ROFUpdate();
        skillTree.MoveUpdate();
        skillTree.CriticalChanceUpdate();
        skillTree.CriticalDamageUpdate();

        // Same timed-icon pattern, driven by VZ, with the passive reduction.
        if (skillTree.VZ == true)
        {
            goVZ.SetActive(true);
            bimgVZ.fillAmount = skillTree.attackVZCountDown / (skillTree.baseAttackVZCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackVZCountDown >= 1)
            {
                VZText.text = skillTree.attackVZCountDown.ToString("f0") ?? "";
                imgVZ.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackVZCountDown <= 1 && skillTree.attackVZCountDown >= 0)
            {
                VZText.text = skillTree.attackVZCountDown.ToString("f1") ?? "";
            }
            else
            {
                VZText.text = "";
                imgVZ.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goVZ.SetActive(false);
        }

        // Same timed-icon pattern, driven by Fl, with the passive reduction.
        if (skillTree.Fl == true)
        {
            goFl.SetActive(true);
            bimgFl.fillAmount = skillTree.attackFlCountDown / (skillTree.baseAttackFlCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackFlCountDown >= 1)
            {
                FlText.text = skillTree.attackFlCountDown.ToString("f0") ?? "";
                imgFl.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackFlCountDown <= 1 && skillTree.attackFlCountDown >= 0)
            {
                FlText.text = skillTree.attackFlCountDown.ToString("f1") ?? "";
            }
            else
            {
                FlText.text = "";
                imgFl.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goFl.SetActive(false);
        }

        // The TT icon shows either when TT is on or when TTT is on. TTT comes from the tutorial
        // triggers in OnTriggerEnter.
        if (skillTree.TT || skillTree.TTT)
        {
            goTT.SetActive(true);
            bimgTT.fillAmount = skillTree.attackTTCountDown / (skillTree.baseAttackTTCountDown * (1f - (skillTree.CDRstat + skillTree.passiveCDR)));

            if (skillTree.attackTTCountDown >= 1)
            {
                TTText.text = skillTree.attackTTCountDown.ToString("f0") ?? "";
                imgTT.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackTTCountDown <= 1 && skillTree.attackTTCountDown >= 0)
            {
                TTText.text = skillTree.attackTTCountDown.ToString("f1") ?? "";
            }
            else
            {
                TTText.text = "";
                imgTT.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goTT.SetActive(false);
        }

        // The abilities from here down scale their overlays by activeCDR rather than passiveCDR,
        // except where a fixed value replaces it.
        if (skillTree.WD == true)
        {
            goWD.SetActive(true);

            // FS is checked first, so it wins over C. FS uses a fixed 0.50 reduction and C a fixed
            // 0.25 in place of activeCDR. With a base of 4, CDRstat 0.1 and FS on, the full
            // cooldown is 4 × 0.4 = 1.6 s.
            if (skillTree.FS == true)
            {
                bimgWD.fillAmount = skillTree.waveDashCooldown / (skillTree.baseWaveDashCooldown * (1f - (skillTree.CDRstat + 0.50f)));
            }
            else if (skillTree.C == true)
            {
                bimgWD.fillAmount = skillTree.waveDashCooldown / (skillTree.baseWaveDashCooldown * (1f - (skillTree.CDRstat + 0.25f)));
            }
            else
            {
                bimgWD.fillAmount = skillTree.waveDashCooldown / (skillTree.baseWaveDashCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));
            }

            if (skillTree.waveDashCooldown >= 1)
            {
                WDText.text = skillTree.waveDashCooldown.ToString("f0") ?? "";
                imgWD.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.waveDashCooldown <= 1 && skillTree.waveDashCooldown >= 0)
            {
                WDText.text = skillTree.waveDashCooldown.ToString("f1") ?? "";
            }
            else
            {
                WDText.text = "";
                imgWD.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goWD.SetActive(false);
        }

        // Same timed-icon pattern, using the RokorziumBeacon cooldown with the active reduction.
        if (skillTree.GF == true)
        {
            goGF.SetActive(true);
            bimgGF.fillAmount = skillTree.RokorziumBeaconCooldown / (skillTree.baseRokorziumBeaconCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.RokorziumBeaconCooldown >= 1)
            {
                GFText.text = skillTree.RokorziumBeaconCooldown.ToString("f0") ?? "";
                imgGF.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.RokorziumBeaconCooldown <= 1 && skillTree.RokorziumBeaconCooldown >= 0)
            {
                GFText.text = skillTree.RokorziumBeaconCooldown.ToString("f1") ?? "";
            }
            else
            {
                GFText.text = "";
                imgGF.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goGF.SetActive(false);
        }

        if (skillTree.FC == true)
        {
            goFC.SetActive(true);
            bimgFC.fillAmount = skillTree.FireWallCrackerCooldown / (skillTree.baseFireWallCrackerCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.FireWallCrackerCooldown >= 1)
            {
                FCText.text = skillTree.FireWallCrackerCooldown.ToString("f0") ?? "";
                imgFC.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.FireWallCrackerCooldown <= 1 && skillTree.FireWallCrackerCooldown >= 0)
            {
                FCText.text = skillTree.FireWallCrackerCooldown.ToString("f1") ?? "";
            }
            else
            {
                FCText.text = "";
                imgFC.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goFC.SetActive(false);
        }

        if (skillTree.RM == true)
        {
            goRM.SetActive(true);
            bimgRM.fillAmount = skillTree.attackRMCountDown / (skillTree.baseAttackRMCountDown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.attackRMCountDown >= 1)
            {
                RMText.text = skillTree.attackRMCountDown.ToString("f0") ?? "";
                imgRM.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.attackRMCountDown <= 1 && skillTree.attackRMCountDown >= 0)
            {
                RMText.text = skillTree.attackRMCountDown.ToString("f1") ?? "";
            }
            else
            {
                RMText.text = "";
                imgRM.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goRM.SetActive(false);
        }

        if (skillTree.CC == true)
        {
            goCC.SetActive(true);
            bimgCC.fillAmount = skillTree.CoolingCellCooldown / (skillTree.baseCoolingCellCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.CoolingCellCooldown >= 1)
            {
                CCText.text = skillTree.CoolingCellCooldown.ToString("f0") ?? "";
                imgCC.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.CoolingCellCooldown <= 1 && skillTree.CoolingCellCooldown >= 0)
            {
                CCText.text = skillTree.CoolingCellCooldown.ToString("f1") ?? "";
            }
            else
            {
                CCText.text = "";
                imgCC.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goCC.SetActive(false);
        }

        if (skillTree.EB == true)
        {
            goEB.SetActive(true);
            bimgEB.fillAmount = skillTree.EngineBurstCooldown / (skillTree.baseEngineBurstCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.EngineBurstCooldown >= 1)
            {
                EBText.text = skillTree.EngineBurstCooldown.ToString("f0") ?? "";
                imgEB.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.EngineBurstCooldown <= 1 && skillTree.EngineBurstCooldown >= 0)
            {
                EBText.text = skillTree.EngineBurstCooldown.ToString("f1") ?? "";
            }
            else
            {
                EBText.text = "";
                imgEB.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goEB.SetActive(false);
        }

        if (skillTree.WV == true)
        {
            goWV.SetActive(true);
            bimgWV.fillAmount = skillTree.WarpedVisionsCooldown / (skillTree.baseWarpedVisionsCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.WarpedVisionsCooldown >= 1)
            {
                WVText.text = skillTree.WarpedVisionsCooldown.ToString("f0") ?? "";
                imgWV.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.WarpedVisionsCooldown <= 1 && skillTree.WarpedVisionsCooldown >= 0)
            {
                WVText.text = skillTree.WarpedVisionsCooldown.ToString("f1") ?? "";
            }
            else
            {
                WVText.text = "";
                imgWV.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goWV.SetActive(false);
        }

        if (skillTree.XV9 == true)
        {
            goXV9.SetActive(true);
            bimgXV9.fillAmount = skillTree.XV9Cooldown / (skillTree.baseXV9Cooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.XV9Cooldown >= 1)
            {
                XV9Text.text = skillTree.XV9Cooldown.ToString("f0") ?? "";
                imgXV9.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.XV9Cooldown <= 1 && skillTree.XV9Cooldown >= 0)
            {
                XV9Text.text = skillTree.XV9Cooldown.ToString("f1") ?? "";
            }
            else
            {
                XV9Text.text = "";
                imgXV9.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goXV9.SetActive(false);
        }

        if (skillTree.ES == true)
        {
            goES.SetActive(true);
            bimgES.fillAmount = skillTree.EyeCooldown / (skillTree.baseEyeCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.EyeCooldown >= 1)
            {
                ESText.text = skillTree.EyeCooldown.ToString("f0") ?? "";
                imgES.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.EyeCooldown <= 1 && skillTree.EyeCooldown >= 0)
            {
                ESText.text = skillTree.EyeCooldown.ToString("f1") ?? "";
            }
            else
            {
                ESText.text = "";
                imgES.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goES.SetActive(false);
        }

        if (skillTree.AI == true)
        {
            goAI.SetActive(true);
            bimgAI.fillAmount = skillTree.AllInCooldown / (skillTree.baseAllInCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.AllInCooldown >= 1)
            {
                AIText.text = skillTree.AllInCooldown.ToString("f0") ?? "";
                imgAI.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.AllInCooldown <= 1 && skillTree.AllInCooldown >= 0)
            {
                AIText.text = skillTree.AllInCooldown.ToString("f1") ?? "";
            }
            else
            {
                AIText.text = "";
                imgAI.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goAI.SetActive(false);
        }

        if (skillTree.PS == true)
        {
            goPS.SetActive(true);
            bimgPS.fillAmount = skillTree.powerSurgeCooldown / (skillTree.basePowerSurgeCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.powerSurgeCooldown >= 1)
            {
                PSText.text = skillTree.powerSurgeCooldown.ToString("f0") ?? "";
                imgPS.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.powerSurgeCooldown <= 1 && skillTree.powerSurgeCooldown >= 0)
            {
                PSText.text = skillTree.powerSurgeCooldown.ToString("f1") ?? "";
            }
            else
            {
                PSText.text = "";
                imgPS.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goPS.SetActive(false);
        }

        // The icon has two modes chosen by DBCount. At 0 or less, it tracks doomBladeCountdown
        // against the shortened enhanced base. Above 0, it tracks enhancedDoomCooldown against a
        // fixed 1.5 s, so 0.75 s left fills half.
        if (skillTree.DB == true)
        {
            goED.SetActive(true);
            
           

            if (skillTree.DBCount <= 0)
            {
                bimgED.fillAmount = skillTree.doomBladeCountdown / (skillTree.baseEnhancedDoomCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));
            }
            else
            {
                bimgED.fillAmount = skillTree.enhancedDoomCooldown / 1.5f;
            }
            


            if (skillTree.DBCount <= 0)
            {
                if (skillTree.doomBladeCountdown >= 1)
                {
                    EDText.text = skillTree.doomBladeCountdown.ToString("f0") ?? "";
                    imgED.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                }
                else if (skillTree.doomBladeCountdown <= 1 && skillTree.doomBladeCountdown >= 0)
                {
                    EDText.text = skillTree.doomBladeCountdown.ToString("f1") ?? "";
                }
                else
                {
                    EDText.text = "";
                    imgED.color = new Color(1f, 1f, 1f, 0.8f);
                }
            }
            else if (skillTree.DBCount >= 0)
            {
                if (skillTree.enhancedDoomCooldown >= 1)
                {
                    EDText.text = skillTree.enhancedDoomCooldown.ToString("f0") ?? "";
                    imgED.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
                }
                else if (skillTree.enhancedDoomCooldown <= 1 && skillTree.enhancedDoomCooldown >= 0)
                {
                    EDText.text = skillTree.enhancedDoomCooldown.ToString("f1") ?? "";
                }
                else
                {
                    // Once the short timer runs out, counts from 1 to 4 switch the overlay back to
                    // the main countdown. At 5 or more, the 1.5 s ratio stays.
                    if (skillTree.DBCount < 5)
                    {
                        bimgED.fillAmount = skillTree.doomBladeCountdown / (skillTree.baseEnhancedDoomCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));
                    }
                   
                    EDText.text = "";
                    imgED.color = new Color(1f, 1f, 1f, 0.8f);
                }
            }
        }
        else
        {
            goED.SetActive(false);
        }

        if (skillTree.GG == true)
        {
            goGG.SetActive(true);
            // No reduction here: the overlay is the remaining time over the base alone.
            bimgGG.fillAmount = skillTree.GatlingGunCooldown / skillTree.baseGatlingGunCooldown;

            if (skillTree.GatlingGunCooldown >= 1)
            {
                GGText.text = skillTree.GatlingGunCooldown.ToString("f0") ?? "";
                imgGG.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.GatlingGunCooldown <= 1 && skillTree.GatlingGunCooldown >= 0)
            {
                GGText.text = skillTree.GatlingGunCooldown.ToString("f1") ?? "";
            }
            else
            {
                GGText.text = "";
                imgGG.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goGG.SetActive(false);
        }

        if (skillTree.SR == true)
        {
            goSR.SetActive(true);
            bimgSR.fillAmount = skillTree.sonicRiftsCooldown / (skillTree.baseSonicRiftsCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.sonicRiftsCooldown >= 1)
            {
                SRText.text = skillTree.sonicRiftsCooldown.ToString("f0") ?? "";
                imgSR.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.sonicRiftsCooldown <= 1 && skillTree.sonicRiftsCooldown >= 0)
            {
                SRText.text = skillTree.sonicRiftsCooldown.ToString("f1") ?? "";
            }
            else
            {
                SRText.text = "";
                imgSR.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goSR.SetActive(false);
        }

        if (skillTree.PD == true)
        {
            goPD.SetActive(true);
            bimgPD.fillAmount = skillTree.PerfectDurabilityCooldown / (skillTree.basePerfectDurabilityCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.PerfectDurabilityCooldown >= 1)
            {
                PDtext.text = skillTree.PerfectDurabilityCooldown.ToString("f0") ?? "";
                imgPD.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.PerfectDurabilityCooldown <= 1 && skillTree.PerfectDurabilityCooldown >= 0)
            {
                PDtext.text = skillTree.PerfectDurabilityCooldown.ToString("f1") ?? "";
            }
            else
            {
                PDtext.text = "";
                imgPD.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goPD.SetActive(false);
        }

        if (skillTree.LL == true)
        {
            goLL.SetActive(true);
            bimgLL.fillAmount = skillTree.LifelineCooldown / (skillTree.baseLifelineCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.LifelineCooldown >= 1)
            {
                LLtext.text = skillTree.LifelineCooldown.ToString("f0") ?? "";
                imgLL.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.LifelineCooldown <= 1 && skillTree.LifelineCooldown >= 0)
            {
                LLtext.text = skillTree.LifelineCooldown.ToString("f1") ?? "";
            }
            else
            {
                LLtext.text = "";
                imgLL.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goLL.SetActive(false);
        }

        if (skillTree.NB == true)
        {
            goNB.SetActive(true);
            bimgNB.fillAmount = skillTree.neonBarrierCooldown / (skillTree.baseNeonBarrierCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.neonBarrierCooldown >= 1)
            {
                NBtext.text = skillTree.neonBarrierCooldown.ToString("f0") ?? "";
                imgNB.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.neonBarrierCooldown <= 1 && skillTree.neonBarrierCooldown >= 0)
            {
                NBtext.text = skillTree.neonBarrierCooldown.ToString("f1") ?? "";
            }
            else
            {
                NBtext.text = "";
                imgNB.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goNB.SetActive(false);
        }

        if (skillTree.PB == true)
        {
            goPB.SetActive(true);
            bimgPB.fillAmount = skillTree.PulseBlastCooldown / (skillTree.basePulseBlastCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.PulseBlastCooldown >= 1)
            {
                PBtext.text = skillTree.PulseBlastCooldown.ToString("f0") ?? "";
                imgPB.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.PulseBlastCooldown <= 1 && skillTree.PulseBlastCooldown >= 0)
            {
                PBtext.text = skillTree.PulseBlastCooldown.ToString("f1") ?? "";
            }
            else
            {
                PBtext.text = "";
                imgPB.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goPB.SetActive(false);
        }

        if (skillTree.TC == true)
        {
            goTC.SetActive(true);
            bimgTC.fillAmount = skillTree.timeCapsuleCooldown / (skillTree.baseTimeCapsuleCooldown * (1f - (skillTree.CDRstat + skillTree.activeCDR)));

            if (skillTree.timeCapsuleCooldown >= 1)
            {
                TCText.text = skillTree.timeCapsuleCooldown.ToString("f0") ?? "";
                imgTC.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
            }
            else if (skillTree.timeCapsuleCooldown <= 1 && skillTree.timeCapsuleCooldown >= 0)
            {
                TCText.text = skillTree.timeCapsuleCooldown.ToString("f1") ?? "";
            }
            else
            {
                TCText.text = "";
                imgTC.color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
        else
        {
            goTC.SetActive(false);
        }

        //Survival Variables
        if (inSurvDoorwayTrigger == true)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                if (targetSurvDoorway != null)
                {
                    targetSurvDoorway.GetComponent<SurvivalDoor>().TryOpenSurvDoor();
                }
                
            }
        }

        if (inSurvBuffPad == true)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                if (targetBuffPad != null)
                {
                    // The pad is handed itself and this player, so TryEnableBuff can act on both.
                    targetBuffPad.TryEnableBuff(targetBuffPad, this);
                }
                
            }
        }

        if (inMysteryBox == true)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                GameEvents.current.BuyMysteryBox();
            }
        }

        if (isBoxOpen == true)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                GameEvents.current.GetSkillBox();
            }
        }

        if (inPowerSwitch == true)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                Debug.Log("PowerOn");
                // Cleared before the event is raised, so the power switch fires only once until
                // something sets the flag again.
                inPowerSwitch = false;
                GameEvents.current.SurvivalPowerStart();
            }
        }
            
    }


    private void Movement()
    {
        // Any connected gamepad switches aiming to the stick, even when the mouse is the device
        // being used.
        var gamepad = Gamepad.current;
        if (!lockControls)
        {
            float xInput = movementInput.x;
            float zInput = movementInput.y;



            // Input x and y map to world x and z. The vertical part is 0, so the force stays
            // horizontal.
            Vector3 movement = new Vector3(xInput, 0, zInput);
            // The marker sits 0.8 units ahead for each unit of input, at the player's own height.
            // Full right input (1, 0) puts it 0.8 units along +x.
            targetloc.transform.position = new Vector3((gameObject.transform.position.x + movement.x* .8f), (gameObject.transform.position.y + movement.y), (gameObject.transform.position.z + movement.z * .8f));
            // Default force mode, scaled by movementSpeed. Top speed is set by this force against
            // the Rigidbody's drag and mass, which this class does not touch.
            MyRb.AddForce(movement * movementSpeed);


            if (gamepad != null)
            {
                Vector3 face = new Vector3(lookPosition.x, 0, lookPosition.y);
                transform.LookAt(transform.position + face);
            }
            else
            {
                // The mouse ray is cut by a flat plane through the world origin. The player turns
                // only around Y, by Atan2 of the offset, so an offset of (1, 0, 1) faces 45°. If
                // the ray misses the plane, the facing stays as it was.
                Ray cameraRay = PlayerCam.ScreenPointToRay(lookPosition1);
                Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
                float rayLength;

                if (groundPlane.Raycast(cameraRay, out rayLength))
                {
                    Vector3 lookDir = cameraRay.GetPoint(rayLength) - transform.position;
                    float rot_y = Mathf.Atan2(lookDir.x, lookDir.z) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0f, rot_y, 0f);
                }

            }
            MovementVFX = movement;
            // Firing sits inside the unlocked branch, so locking the controls also stops shooting.
            if (shootBool)
            {
                Shoot();
            }
        }

    }

    /// <summary>
    /// Switching the component off disables the actions. The last movement and aim values stay
    /// stored until new input arrives.
    /// </summary>
    private void OnEnable()
    {
        inputAction.Enable();
    }
    private void OnDisable()
    {
        inputAction.Disable();
    }

    //applies damage equal to the player's max health
    public void InstantDeath()
    {

        // Passed through ApplyDamage, so invincibility, shield and armour all apply. With no
        // shield and 75 armour, a max health of 150 removes 75.
        ApplyDamage(maxHealth);
    }

    public IEnumerator RespawnPlayer()
    {
        // Input is locked first, so the hidden player cannot move or fire while the coroutine
        // waits.
        lockControls = true;
        Instantiate(deathExplosion, transform.position, transform.rotation);
        // Needs a MeshRenderer on the player's root object.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        lights = gameObject.GetComponentsInChildren<Light>();

        // Only on build index 14, one of five voice lines plays. The coroutine then waits 2 s
        // before the lights go off, which adds to the later wait.
        if (SceneManager.GetActiveScene().buildIndex == 14)
        {
            DialogueRandom = Random.Range(1, 6);

            if (DialogueRandom == 1)
            {
                AkSoundEngine.PostEvent("CopierDeath1", gameObject);
                yield return new WaitForSeconds(2);
            }
            if (DialogueRandom == 2)
            {
                AkSoundEngine.PostEvent("CopierDeath2", gameObject);
                yield return new WaitForSeconds(2);
            }
            if (DialogueRandom == 3)
            {
                AkSoundEngine.PostEvent("CopierDeath3", gameObject);
                yield return new WaitForSeconds(2);
            }
            if (DialogueRandom == 4)
            {
                AkSoundEngine.PostEvent("CopierDeath4", gameObject);
                yield return new WaitForSeconds(2);
            }
            if (DialogueRandom == 5)
            {
                AkSoundEngine.PostEvent("CopierDeath5", gameObject);
                yield return new WaitForSeconds(2);
            }

        }
      
        if (lights != null)
        {
            foreach (var item in lights)
            {
                item.enabled = false;
            }
        }

        // The total delay from death to reload is deathExplosionWaitTime, plus 2 s on build index
        // 14.
        yield return new WaitForSeconds(deathExplosionWaitTime);

        ReloadScene();
    }


    //reloads scene currently used for restarting level
    public void ReloadScene()
    {
        // Unity finishes a single-mode scene load on the next frame, so the ReloadScene event
        // raised just after still reaches the current scene's listeners.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        GameEvents.current.ReloadScene();
    }


    //shooting related functions
    public void Shoot()
    {
        // Called every physics step while shooting is held. Everything below runs at most once per
        // cooldown.
        if (attackRateTimer <= 0)
        {
            if (skillTree.LiS == true)
            {
                // Counted per trigger pull that fires, not per bullet, so extra side bullets add
                // nothing.
                skillTree.Momentum++;
            }
            // A float roll with both ends included.
            float rand = Random.Range(1f, 100f);
            if (!skillTree.LW)
            {
                // The critical multiplier acts on damage minus OnHitDamage plus base, and
                // OnHitDamage minus base is added back after. For example, damage 20, OnHit 5,
                // base 10 and multiplier 1.5: (20 − 5 + 10) × 1.5 = 37.5, then 37.5 − 5 = 32.5,
                // stored as the new damage.
                if (rand <= criticalChance)
                {
                    float dmg = (damage - OnHitDamage) + baseDamage;
                    dmg = dmg * criticalDamage;
                    dmg = dmg + (OnHitDamage - baseDamage);
                    damage = dmg;
                }
            }

            
            // The sound and the cooldown reset happen on every shot that passes the timer, even
            // when no skin flag is set and no bullet spawns.
            AkSoundEngine.PostEvent("Play_bullet", gameObject);

            // Each skin flag is checked on its own. If several are set, one main bullet fires for
            // each of them. Bullets are spawned with the player's transform as the parent
            // argument.
            if (SaveGame.instance.redSkin == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[0].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                // TB adds two side bullets from the TriB firing points. Otherwise DT adds four
                // from the DT firing points. TB wins when both are on, and both need that many
                // points assigned on Skills.
                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[0].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.blueSkin == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[1].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[1].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.phantomSkin == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[2].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[2].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.superSonicOrange == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[3].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[3].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
                
            }

            if (SaveGame.instance.poisonPurple == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[4].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[4].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.electricBlue == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[5].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[5].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.venom == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[6].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[6].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.superSonicWhite == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[7].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[7].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.Passion == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[8].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[8].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.rainbow == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[9].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[9].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.destinationZero == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[10].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[10].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.Space == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[11].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[11].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.lava == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[12].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[12].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.ghost == true)
            {
                pooled.SpawnObjectFromPool(bulletvfxskins[13].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[13].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }

            if (SaveGame.instance.gold == true)
            {

                pooled.SpawnObjectFromPool(bulletvfxskins[14].bullet[0].name, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation, gameObject.transform);

                if (skillTree.TB == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation, gameObject.transform);
                }
                else if (skillTree.DT == true)
                {
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.DTFiringLocs[0].transform.position, skillTree.DTFiringLocs[0].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.DTFiringLocs[1].transform.position, skillTree.DTFiringLocs[1].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.DTFiringLocs[2].transform.position, skillTree.DTFiringLocs[2].transform.rotation, gameObject.transform);
                    pooled.SpawnObjectFromPool(bulletvfxskins[14].TriFiringBullet[0].name, skillTree.DTFiringLocs[3].transform.position, skillTree.DTFiringLocs[3].transform.rotation, gameObject.transform);
                }
            }
            
            // The next shot is allowed 1 / attackRate seconds later. The timer counts down in
            // Update, but shots are only tried in the physics step.
            attackRateTimer = 1 / attackRate;
        }
    }

    //toggles shooting on and off
    private void ShootTrue()
    {
        shootBool = true;
    }

    private void ShootFalse()
    {
        shootBool = false;
    }

    //public function for other objects to damage player
    public void ApplyDamage(float damage)
    {
        if (!isInvincible)
        {

            // In survival, every hit that gets past invincibility raises PlayerDamaged, even one
            // the shield fully absorbs.
            if (GameManager.instance.survival == true)
            {
                Debug.Log("PlayerDam");
                GameEvents.current.PlayerDamaged();
            }
            //deecides what kind of damage the player takes depening on booleans active
            
                //shield gets damaged first
                if (shield > 0)
                {
                    if (skillTree.insideCG)
                    {
                        // Inside a charge gate the shield takes 80% of the hit (40 damage removes
                        // 32), down to 0. This branch does not carry any remainder into health.
                        shield = Mathf.Max(shield - (damage - (damage * 0.20f)), 0);
                    }
                    else
                    {
                        // The leftover is measured before the shield drops, and armour reduces
                        // only that leftover. For example, 25 damage on 10 shield leaves 15, and
                        // health loses ArmourReduction(15).
                        float overDamage = damage - shield;
                    shield -= damage;
                    //if shield is destroyed by one hit, then the overdamage goes into current health.
                    if (shield <= 0)
                        {
                            shield = 0;
                            currentHealth -= ArmourReduction(overDamage);
                        }
                    }

                // Written without rounding here. Update rewrites it in whole numbers on the next
                // frame.
                playerShield.text = "" + shield;
                }
                //player takes damage after shield damaged
                else if (currentHealth > 0)
                {
                   
                // With no shield inside a charge gate, health takes 80% of the armour-reduced hit.
                // For example, 50 damage at 25 armour is 37.5 after armour, then 30.
                if (skillTree.insideCG)
                {
                    currentHealth -= ArmourReduction(damage) - (ArmourReduction(damage) * 0.20f);
                }
                else
                {
                    currentHealth -= ArmourReduction(damage);
                }

                    playerHealth.text = "" + currentHealth;

                    // Each threshold has its own timer. A single hit that drops health to 8% with
                    // all three timers expired plays the cue three times at once.
                    if (currentHealth <= 0.50f * maxHealth && LowHealthVoiceTimer1 <= 0)
                            {
                                AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                                LowHealthVoiceTimer1 = 30f;
                            }
                            if (currentHealth <= 0.25f * maxHealth && LowHealthVoiceTimer2 <= 0)
                            {
                                AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                                LowHealthVoiceTimer2 = 30f;
                            }
                            if (currentHealth <= 0.10f * maxHealth && LowHealthVoiceTimer3 <= 0)
                            {
                                AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                                LowHealthVoiceTimer3 = 30f;
                            }
                }


                //sets whole screen red if player takes damage
                screenFlashScript.DamagedTrue();

            //respawns player after health = 0
            if (currentHealth <= 0 && respawnPlayerBool == false)
            {
                respawnPlayerBool = true;
                        StartCoroutine(RespawnPlayer());
                // Stores the count returned by the achievements script under "DeathCount" in
                // PlayerPrefs.
                PlayerPrefs.SetInt("DeathCount", SteamAchievements.script.PlayerDeathCount());
            }
        }
    }

    //armour equation lol
    public float ArmourReduction(float damage)
    {
        // Damage is scaled by 75 / (armour + 75). At 25 armour, a 40-point hit becomes 30. At 0
        // armour it passes through in full, and at 75 it is halved.
        float ArmourReductionConstant = armour / (armour + 75);
        float ArmourReductionConstant2 = damage * ArmourReductionConstant;
        damage = damage - ArmourReductionConstant2;
        return damage;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The tutorial triggers switch TTT on and off, and TTT on its own is enough to show the TT
        // icon.
        if (other.gameObject.tag == "TutorialTripleThreat")
        {
            skillTree.TTT = true;
        }
        if (other.gameObject.tag == "TutorialEnd")
        {
            skillTree.TTT = false;
        }

        // Counts only while WDTutorial is on, and then plays the buy sound each time the trigger
        // is entered.
        if (other.gameObject.tag == "WaveTutorial")
        {
            if (skillTree.WDTutorial == true)
            {
                AkSoundEngine.PostEvent("Play_BuySound", gameObject);
                TutorialCheck = true;
            }
            
        }

        // Any collider with a BaseMobScript on itself or a parent adds that mob once. Several
        // colliders from the same mob still give a single entry.
        if (other.GetComponentInParent<BaseMobScript>() != null && !PSEnemies.Contains(other.GetComponentInParent<BaseMobScript>()))
        {
            PSEnemies.Add(other.GetComponentInParent<BaseMobScript>());
        }

        if (other.gameObject.tag == "ChargeGate")
        {
            // Entering a gate counts only while chargeGateCalled is on. Leaving any gate clears
            // insideCG regardless.
            if (skillTree.chargeGateCalled == true)
            {
                skillTree.insideCG = true;
            }
        }
        if (other.gameObject.tag == "HardDriveDisc")
        {
            // Contact damage grows with max health: 12 plus 2%, so 150 max health takes 15 before
            // shield and armour.
            ApplyDamage(12f + (0.02f * maxHealth));
        }
        if (other.gameObject.tag == "RedSmoke")
        {
            RedSmoke = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // A collider with no BaseMobScript gives null here, which is never in the list, so nothing
        // is removed.
        if (PSEnemies.Contains(other.GetComponentInParent<BaseMobScript>()))
        {
            PSEnemies.Remove(other.GetComponentInParent<BaseMobScript>());
        }
        if (other.gameObject.tag == "ChargeGate")
        {
            
                skillTree.insideCG = false;
            
        }
        // OnTriggerStay sets both flags every physics step inside the beacon, and leaving clears
        // them.
        if (other.gameObject.tag == "RokoBeacon")
        {
            skillTree.RBRoF = false;
            skillTree.RBMS = false;
        }
        if (other.gameObject.tag == "RedSmoke")
        {
            RedSmoke = false;
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "RokoBeacon")
        {
            skillTree.RBRoF = true;
            skillTree.RBMS = true;
        }
    }

    public void OnResetMaxHP()
    {
        // Heals to full 3 s after a level-up. Invoke finds ResetHP by its name as a string, so
        // renaming that method stops the heal without any compile error.
        Invoke("ResetHP", 3f);
    }
    private void ResetHP()
    {
        currentHealth = maxHealth;
    }

    public void SlowStart(float slowTime, float slowAmount)
    {
        StartCoroutine(SlowPlayer(slowTime, slowAmount));
    }
    public IEnumerator SlowPlayer(float slowTime, float slowAmount)
    {
        // The speed at the start of the slow is restored when it ends, and the factor multiplies
        // the speed: 0.5 takes 10 down to 5 for slowTime seconds.
        float startSpeed = movementSpeed;
        movementSpeed = movementSpeed * slowAmount;
        yield return new WaitForSeconds(slowTime);
        movementSpeed = startSpeed;
        isCurrentlySlowed = false;
    }

    public void ClearDoorway()
    {
        // Runs on the OnOpenSurvDoor event, so the player must re-enter a doorway trigger before
        // another door press does anything.
        targetSurvDoorway = null;
        inSurvDoorwayTrigger = false;
    }

    public void ClearBuffpad()
    {
        // Runs on the OnBuyBuff event and clears the pad target in the same way.
        targetBuffPad = null;
        inSurvBuffPad = false;
    }
}
