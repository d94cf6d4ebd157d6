/*
 * Tracks which skills the player has equipped, as boolean flags, and runs their timers, casts and
 * stat bonuses against the Player component on the same GameObject. Start counts the equipped
 * active skills into ActiveCount, and that count later scales heal amounts and the CDRstat bonus.
 * Update runs down every countdown by Time.deltaTime, fires passive effects when a countdown
 * reaches zero, and reads Input System actions to cast actives. After a cast, Update resets that
 * cooldown to its base value times (1 - (CDRstat + activeCDR)). The public *Update methods rebuild
 * the player's health, armour, damage, fire rate, speed and critical stats by adding up the
 * per-skill getters. Most skill methods also record a skill's first use once in
 * SaveGame.instance.skillsUsed, PlayerPrefs and SteamAchievements.script.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
/// <summary>
/// Needs a Player component on the same GameObject, because Start fetches it once and nearly every
/// method reads or writes that Player's fields.
/// </summary>
public class Skills : MonoBehaviour
{
	/// <summary>
	/// WD enables the dash handled in Update. TTT runs attackTTCountDown down alongside TT.
	/// </summary>
	[Header("Default")]
	public bool WD;
	public bool TTT;

	/// <summary>
	/// Among these flags, SR, PS, PD, XV9, NB and LL are counted toward ActiveCount in Start.
	/// </summary>
	[Header("Season 2 Vitality Skills")]
	public bool SyRe;
	public bool DP;
	public bool SShi;
	public bool AA2;
	public bool SSt;
	public bool AU;
	public bool TA;
	public bool FoB;
	public bool DM;
	public bool SB;
	public bool VS;
	public bool BF;
	public bool SGR;
	public bool SR;
	public bool PS;
	public bool PD;
	public bool VR;
	public bool PSC;
	public bool XV9;
	public bool NB;
	public bool LL;

	/// <summary>
	/// Among these flags, PB, CC, WV, GF, TC and FC are counted toward ActiveCount in Start.
	/// </summary>
	[Header("Season 2 Utility Skills")]
	public bool O;
	public bool RF;
	public bool BE;
	public bool LC;
	public bool SS;
	public bool CP;
	public bool CF;
	public bool LiS;
	public bool PB;
	public bool CC;
	public bool WV;
	public bool Co;
	public bool C;
	public bool FS;
	public bool CS;
	public bool FA;
	public bool SSD;
	public bool FiT;
	public bool KS;
	public bool GF;
	public bool TC;
	public bool FC;

	/// <summary>
	/// Among these flags, DB, GG, RM, EB, ES and AI are counted toward ActiveCount in Start.
	/// </summary>
	[Header("Season 2 Power Skills")]
	public bool AoV;
	public bool OH;
	public bool LW;
	public bool JoAT;
	public bool DH;
	public bool LB;
	public bool CD;
	public bool LS;
	public bool BackF;
	public bool TT;
	public bool DB;
	public bool GG;
	public bool RM;
	public bool SingB;
	public bool DT;
	public bool TB;
	public bool EB;
	public bool ES;
	public bool AI;
	public bool Fl;
	public bool VZ;

	/// <summary>
	/// Update looks this up by the name "AbilityManager" whenever it is null. Several effects are
	/// spawned as its children so that they follow it.
	/// </summary>
	public GameObject globalorbit;

	/// <summary>
	/// Each of these counts down in Update only while its skill flag is set. It can go below zero
	/// and stays there until the matching skill method resets it.
	/// </summary>
	[Header("Passive Cooldowns")]
	public float attackOCountDown = 7.0f;
	public float attackAoVCountDown = 2.5f;
	public float attackAUCountDown = 5.0f;
	public float attackVRCountDown = 8f;
	public float attackPSCCountDown = 8f;
	public float attackFiTCountDown = 0f;
	public float attackKSCountDown = 0f;
	public float attackFACountDown = 0f;
	public float attackCSCountDown = 0f;
	public float attackAA2CountDown = 0f;
	public float attackRFCountDown = 0f;
	public float attackABCountDown = 0f;
	public float attackFlCountDown = 0f;
	public float attackTTCountDown = 0f;
	public float attackVZCountDown = 0f;

	/// <summary>
	/// Most of these are decremented every frame whether or not the skill is equipped, so they
	/// drift further below zero. A cast is allowed whenever the value is at or below zero.
	/// </summary>
	[Header("Active Cooldowns")]
	public float waveDashCooldown = 0.0f;
	public float sonicRiftsCooldown = 0f;
	public float powerSurgeCooldown = 0f;
	public float PerfectDurabilityCooldown = 0f;
	public float XV9Cooldown = 0f;
	public float neonBarrierCooldown = 0f;
	public float LifelineCooldown = 0f;
	public float PulseBlastCooldown = 0f;
	public float CoolingCellCooldown = 0f;
	public float WarpedVisionsCooldown = 0f;
	public float RokorziumBeaconCooldown = 0f;
	public float timeCapsuleCooldown = 0f;
	public float FireWallCrackerCooldown = 0f;
	public float enhancedDoomCooldown = 0f;
	public float GatlingGunCooldown = 0f;
	public float attackRMCountDown = 0f;
	public float EngineBurstCooldown = 0f;
	public float EyeCooldown = 0f;
	public float AllInCooldown = 0f;
	public float tripMineCooldown = 0f;

	/// <summary>
	/// These are the values a countdown resets to. Actives use base * (1 - (CDRstat + activeCDR));
	/// for example, 75 with CDRstat 0.1 and activeCDR 0.15 gives 75 * 0.75 = 56.25 seconds.
	/// </summary>
	public float baseAttackOCountDown = 7.0f;
	public float baseAttackAoVCountDown = 2.5f;
	public float baseWaveDashCooldown = 10f;
	public float baseAttackGRCountDown = 8f;
	public float baseAttackAACountDown = 12f;
	public float baseSonicRiftsCooldown = 50f;
	public float basePowerSurgeCooldown = 75f;
	public float basePerfectDurabilityCooldown = 110f;
	public float baseAttackFiTCountDown = 18f;
	public float baseAttackKSCountDown = 18f;
	public float baseAttackFACountDown = 20f;
	public float baseAttackCSCountDown = 20f;
	public float baseAttackAA2CountDown = 10f;
	public float baseAttackRFCountDown = 2f;
	public float baseAttackAUCountDown = 5f;
	public float baseAttackVRCountDown = 8f;
	public float baseAttackPSCCountDown = 8f;
	public float baseAttackABCountDown = 15f;
	public float baseAttackFlCountDown = 14f;
	public float baseAttackTTCountDown = 3f;
	/// <summary>
	/// Update decrements this while OH is set. Overheating puts it back to 3 while OHStacks is 14,
	/// and OverheatingMS applies its slow while the value is not negative.
	/// </summary>
	public float OHTimer = 3f;
	public float baseAttackVZCountDown = 5f;
	public float baseXV9Cooldown = 40f;
	public float baseNeonBarrierCooldown = 55f;
	public float baseLifelineCooldown = 110f;
	public float basePulseBlastCooldown = 15f;
	public float baseCoolingCellCooldown = 90f;
	public float baseWarpedVisionsCooldown = 100f;
	public float baseRokorziumBeaconCooldown = 100f;
	public float baseTimeCapsuleCooldown = 35f;
	public float baseFireWallCrackerCooldown = 150f;
	public float baseEnhancedDoomCooldown = 14f;
	/// <summary>
	/// Time left until the next DB charge. It starts at 1.5, and after each charge it is set to
	/// baseEnhancedDoomCooldown reduced by CDRstat and activeCDR.
	/// </summary>
	public float doomBladeCountdown = 1.5f;
	public float baseGatlingGunCooldown = 2f;
	public float baseAttackRMCountDown = 12f;
	public float baseEngineBurstCooldown = 100f;
	public float baseEyeCooldown = 25f;
	public float baseAllInCooldown = 25f;
	public float baseTripMineCooldown = 20f;

	[Header("Bools")]
	public bool ROF1;
	public bool ROF2;
	public bool ROF3;
	public bool ROF4;
	public bool ROF5;
	public bool ROF6;
	public bool ROF7;
	public bool ROF8;
	public bool ROF9;
	public bool ROF10;
	public bool healAttack;
	public bool DPSlow;
	public bool FASlow;
	public bool FiTStunned;
	public bool KSKnockback;
	public bool EnemyImmboilized;
	public bool CSArmor;
	/// <summary>
	/// VigorousRegeneration and ProtectionScreen raise these when their countdowns expire. The
	/// countdowns themselves are only reset inside VRHealAttack and PSCHealAttack.
	/// </summary>
	public bool VRhealAttack;
	public bool PSChealAttack;
	public bool AAattack;
	public bool AAattack2;
	public bool VRattack;
	public bool PSCattack;
	public bool SSDBool;
	private bool CPower;
	private bool CFire;
	public bool insideCG;
	public bool chargeGateCalled;
	private bool doomBladesCalled;
	public bool enhancedDoomBlades;
	public bool spaceChangedLarge;
	public bool spaceChangedSmall;
	public bool passiveCooldownCalled;
	public bool activeCooldownCalled;
	private bool breakTheMachineCalled;
	private bool DMACalled;
	private bool DMDCalled;
	public bool armorAttack;
	private bool aaMovement;
	private bool aaMovement2;
	private bool armadaCalled;
	private bool aaArmor2;
	public bool warp;
	/// <summary>
	/// While this is true, WaveDashVulnerable leaves player.isInvincible on at the end of its dash
	/// window, so the dash does not cut LifeLine's invincibility short.
	/// </summary>
	public bool isLifeline;
	/// <summary>
	/// Flipped by the GG branch of Update. While it is true, DamageUpdate scales player.damage by
	/// 0.75.
	/// </summary>
	public bool GGActive;
	public bool ESActive;
	public bool WDTutorial;
	private bool GRparticle;
	private bool SSparticle;
	private bool VRparticle;
	private bool PSCparticle;
	private bool hullMendParticle;
	private bool isPowerSurge;
	/// <summary>
	/// Guard used by the TimeCapsule coroutine, so that coroutine spawns at most one capsule per
	/// 8.5-second window.
	/// </summary>
	public bool isTimeCap;
	public bool isTimeCap2;
	private bool isChargePowerVFX;
	private bool isChargeFireVFX;
	public bool RBRoF;
	public bool RBMS;
	[HideInInspector]
	public bool isLashBlitz;
	public bool isCDCollider;
	private bool phaserParticle;
	private bool waveDashParticle;
	public bool riftParticle;

	[Header("Stacks")]
	public float hscount;
	public float SyRecount;
	public float DPcount;
	public float SShicount;
	public float FOBArmour;
	public float SStArmour;
	public float FFDmg;
	public float TFRoF;
	/// <summary>
	/// AddOStack caps this at 10. Update clears it all at once when attackOCountDown runs out.
	/// </summary>
	public int OStacks;
	public int AoVStacks;
	/// <summary>
	/// OverheatingStacks caps this at 15. Overheating treats 14 as the arming step and anything
	/// above 14 as the active bonus.
	/// </summary>
	public int OHStacks;
	public int TTStacks;
	/// <summary>
	/// Only ever 0 or 1: AddRFStack raises it to 1, and Update lowers it once attackRFCountDown
	/// reaches zero.
	/// </summary>
	private int RFStacks;
	/// <summary>
	/// ChargingPower2 reads this in bands of 20 stacks. Values of 80 and above all use the top
	/// band.
	/// </summary>
	public int CP2DamageStacks;
	private float CP2Damage;
	public int CF2DamageStacks;
	private float CF2Damage;
	private int chargingPowerStacks;
	private int chargingFireStacks;
	/// <summary>
	/// AddStack caps this at 10, which gives at most 22.5 armour through ArmorUP.
	/// </summary>
	public int AUstacks;
	public int DPstacks;
	/// <summary>
	/// PumpStacks cycles this through 1, 2, 3, 4, 0. It never holds 5 after a call returns.
	/// </summary>
	public float putvStacks;
	public float DParmor;
	public float RMEnemyCount;
	public float RocketsPerUnit;
	public float GamblerNum;
	public int StatNum;
	/// <summary>
	/// Each dash adds 5. Update clamps it to 100, but only while LiS is equipped.
	/// </summary>
	public int Momentum;
	/// <summary>
	/// Filled once in Start. It sets the VR and PSC heal bonuses and, when BE is equipped, the
	/// CDRstat value chosen in MoveUpdate.
	/// </summary>
	public int ActiveCount;
	/// <summary>
	/// Number of stored DB charges. Update refills it up to 5, and each DoomBlades call uses one.
	/// </summary>
	public int DBCount;

	/// <summary>
	/// The references below are either prefabs cloned with Instantiate or scene objects switched on
	/// and off with SetActive.
	/// </summary>
	[Header("Spawnables")]
	public GameObject GRVFX;
	public GameObject SSVFX;
	public GameObject hullMendVFX;
	public GameObject surgePowerVFX;
	public GameObject timeCapsule;
	public GameObject timeCapsule2;
	public GameObject ChargeGateCircle;
	public GameObject fireChargeVFX;
	public GameObject powerChargeVFX;
	public GameObject TriBullets;
	public GameObject SurvTriBullets;
	public GameObject LashingBlitzCollider;
	public GameObject LashBlitzVFX;
	public GameObject CDCollider;
	public GameObject PhaserLaserCollider;
	public GameObject CoolingCellObject;
	public GameObject laserVFX;
	public GameObject dashVFX;
	public GameObject AfterburnerTrailElement;
	public GameObject AfterburnerCollider;
	public GameObject TripMineSpawnable;
	public GameObject mineSpawnPos;
	public GameObject ReactorRet;
	public GameObject riftVFX;
	public GameObject DoomBladeSpawnable;
	/// <summary>
	/// Switched on for 0.1 seconds at the end of ShieldExplode.
	/// </summary>
	public GameObject PowerSurgeRadiusObj;
	public GameObject RMSpawnableCollider;
	public GameObject RocketPrefab;
	public GameObject PulseBlast;
	public GameObject SuperSonic;
	public GameObject ForceDashObj;
	public GameObject RingDashObj;
	public GameObject GatlingGunOBJ;
	public GameObject AUTOMATEDXV9;
	public GameObject AIObject;
	public GameObject EyeObject;
	public GameObject NanoObject;
	public GameObject neonOBJ;
	public GameObject SuperSonicVFX;
	public GameObject RKBeacon;
	public GameObject FlareObject;
	public GameObject SSObject;
	public GameObject WVFX;
	public GameObject EnginePrefab;
	public GameObject EmberObj;
	public GameObject VZObject;
	public GameObject RegenVFX;
	public GameObject RegenVFX2;
	public GameObject LLObj;
	public GameObject LastChanceOBJ;
	public GameObject OverHeating;
	public GameObject FiTObject;
	public GameObject KSObj;
	public GameObject Agil;
	public GameObject LightSpeedObj;
	public GameObject AcidPrime;

	[Header("Helpers/CDRS/Other")]
	public float dbspeed;
	public float aggroedNum;
	float maxHealthGained;
	public GameObject[] DoomBladeObjects = new GameObject[2];
	public float waveDashForce;
	public float healthTimer = 1f;
	/// <summary>
	/// TripleBarrage activates entries 0 and 1 every frame while TB is set, so this array needs at
	/// least two elements.
	/// </summary>
	public GameObject[] TriBFiringLocs;
	public GameObject[] DTFiringLocs;
	List<GameObject> tripMineList;
	public float riftDamage;
	public float GateCountdown = 8f;
	GameObject EncryptedEnemy;
	GameObject ChainEnemy;
	public float DBCountDownTimer = 0.75f;
	public float BoostEngineCDR;
	float AfterburnerTimer = 0.25f;
	/// <summary>
	/// MoveUpdate sets this from ActiveCount while BE is equipped. It is added to activeCDR or
	/// passiveCDR in every cooldown reset.
	/// </summary>
	public float CDRstat;
	/// <summary>
	/// Update sets this to 0.25 while C is equipped. It shortens the passive countdown resets (VR,
	/// PSC, AA2, Fl).
	/// </summary>
	public float passiveCDR;
	/// <summary>
	/// Update sets this to 0.15 while Co is equipped. It is added to CDRstat for every active
	/// cooldown.
	/// </summary>
	public float activeCDR;
	/// <summary>
	/// Fraction of maxHealth that ShieldExplode adds as shield.
	/// </summary>
	float powerSurgePercentage = 0.6f;
	float phaserLaserCastTime = 0.6f;
	public float focusCD;
	public bool Xv9Icon;
	public bool TCIcon;
	/// <summary>
	/// lookPosition1 holds the FireDirection2 value and is used as a screen point for direct casts.
	/// lookPosition holds FireDirection1 and is added each frame to move the virtual aiming cursor.
	/// </summary>
	Vector2 lookPosition1;
	Vector2 lookPosition;
	private Player player;

	/// <summary>
	/// Created in Awake. Its actions only report triggered or performed while enabled, and OnEnable
	/// and OnDisable handle that.
	/// </summary>
	PlayerInputActions inputAction;
	/// <summary>
	/// Builds the action set and subscribes before OnEnable enables it, which matches Unity's order
	/// of calling Awake and then OnEnable.
	/// </summary>
	private void Awake()
	{
		inputAction = new PlayerInputActions();

		// Stores the latest value each time the action performs. Between performances the last
		// value stays in the field.
		inputAction.PlayerControls.FireDirection2.performed += ctx =>
		{
			lookPosition1 = ctx.ReadValue<Vector2>();

		};

		inputAction.PlayerControls.FireDirection1.performed += ctx =>
		{
			lookPosition = ctx.ReadValue<Vector2>();

		};
	}
	private void OnEnable()
	{
		inputAction.Enable();
	}
	private void OnDisable()
	{
		inputAction.Disable();
	}
	// Start is called before the first frame update
	void Start()
	{
		// Reads the sibling Player once. Every later call through player relies on this lookup.
		player = GetComponent<Player>();
		// Each equipped active skill adds one; for example, SR, GG and TC give 3, which means VR
		// heal +8, PSC shield +12 and CDRstat 0.25 with BE. The count is taken only here, so flags
		// changed after Start are not counted.
		if (SR == true)
		{
			ActiveCount += 1;
		}
		if (PS == true)
		{
			ActiveCount += 1;
		}
		if (PD == true)
		{
			ActiveCount += 1;
		}
		if (XV9 == true)
		{
			ActiveCount += 1;
		}
		if (NB == true)
		{
			ActiveCount += 1;
		}
		if (LL == true)
		{
			ActiveCount += 1;
		}

		if (PB == true)
		{
			ActiveCount += 1;
		}
		if (CC == true)
		{
			ActiveCount += 1;
		}
		if (WV == true)
		{
			ActiveCount += 1;
		}
		if (GF == true)
		{
			ActiveCount += 1;
		}
		if (TC == true)
		{
			ActiveCount += 1;
		}
		if (FC == true)
		{
			ActiveCount += 1;
		}
		if (DB == true)
		{
			ActiveCount += 1;
		}
		if (GG == true)
		{
			ActiveCount += 1;
		}
		if (RM == true)
		{
			ActiveCount += 1;
		}
		if (EB == true)
		{
			ActiveCount += 1;
		}
		if (ES == true)
		{
			ActiveCount += 1;
		}
		if (AI == true)
		{
			ActiveCount += 1;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Counts down OHTimer, the window that OverheatingStacks and OverheatingMS read.
		if (OH)
		{
			OHTimer -= Time.deltaTime;
		}
		if (LiS && Momentum >= 100)
		{
			Momentum = 100;
		}
		// The CDR value is written every frame while Co is equipped. The record block below it
		// runs once.
		if (Co == true)
		{
			activeCDR = 0.15f;
			// Setting skillsUsed[30] first stops this block on later frames. PlayerPrefs stores
			// the flag as 1 under "Co". The same one-time pattern repeats for every skill, each
			// with its own index and key.
			if (SteamAchievements.script.usedUtil[9] == false && SaveGame.instance.skillsUsed[30] == false)
			{


				SaveGame.instance.skillsUsed[30] = true;
				PlayerPrefs.SetInt("Co", SaveGame.instance.skillsUsed[30] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(30);
			}
		}
		if (C == true)
		{
			passiveCDR = 0.25f;
			if (SteamAchievements.script.usedUtil[10] == false && SaveGame.instance.skillsUsed[31] == false)
			{


				SaveGame.instance.skillsUsed[31] = true;
				PlayerPrefs.SetInt("C", SaveGame.instance.skillsUsed[31] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(31);
			}
		}
		if (globalorbit == null)
		{
			globalorbit = GameObject.Find("AbilityManager");
		}
		// The trigger needs missing health. At full health the countdown stays at or below zero
		// and is checked again every frame, so it fires on the first frame the player is hurt.
		if (VR)
		{
			attackVRCountDown -= Time.deltaTime;
			if (attackVRCountDown <= 0.0f)
			{
				if (player.currentHealth < player.maxHealth)
				{
					VigorousRegeneration();
				}
			}
		}
		// No health check here. ProtectionScreen raises its flag every frame until PSCHealAttack
		// resets the countdown.
		if (PSC)
		{
			attackPSCCountDown -= Time.deltaTime;
			if (attackPSCCountDown <= 0.0f)
			{
				ProtectionScreen();
			}
		}
		if (VZ)
		{
			attackVZCountDown -= Time.deltaTime;
		}
		// FrozenInTime checks the same countdown again, so FiTStunned follows whether it has
		// reached zero.
		if (FiT)
		{
			attackFiTCountDown -= Time.deltaTime;
			if (attackFiTCountDown <= 0.0f)
			{
				FrozenInTime();
			}
		}
		if (KS)
		{
			attackKSCountDown -= Time.deltaTime;
			if (attackKSCountDown <= 0.0f)
			{
				KickStarter();
			}
		}
		if (BackF)
		{
			attackABCountDown -= Time.deltaTime;
		}
		if (AA2)
		{
			attackAA2CountDown -= Time.deltaTime;
			if (attackAA2CountDown <= 0.0f)
			{
				AgilityAttacks2();
			}
		}
		if (Fl)
		{
			attackFlCountDown -= Time.deltaTime;
			if (attackFlCountDown <= 0.0f)
			{
				Flare();
			}
		}
		// Either flag runs this countdown down.
		if (TT || TTT)
		{
			attackTTCountDown -= Time.deltaTime;
		}
		// When the countdown runs out while stacks remain, AUstacks and its text are cleared.
		if (AU)
		{
			attackAUCountDown -= Time.deltaTime;

			if (attackAUCountDown <= 0)
			{
				if (AUstacks > 0)
				{
					Debug.Log("REMOVE");
					AUstacks = 0;
					player.AUText.text = "" + AUstacks;
					attackAUCountDown = baseAttackAUCountDown;
					if (AUstacks == 0)
					{
						attackAUCountDown = 0;
					}
				}
			}
		}
		// Stacks decay all at once: after the countdown expires, the next frame with stacks clears
		// them and re-arms 7 seconds.
		if (O)
		{
			attackOCountDown -= Time.deltaTime;

			if (attackOCountDown <= 0)
			{
				if (OStacks > 0)
				{
					OStacks = 0;
					attackOCountDown = baseAttackOCountDown;

				}

			}
		}
		if (AoV)
		{
			attackAoVCountDown -= Time.deltaTime;

			if (attackAoVCountDown <= 0)
			{
				if (AoVStacks > 0)
				{
					AoVStacks = 0;
					attackAoVCountDown = baseAttackAoVCountDown;

				}

			}
		}
		// Setting the countdown to 0 instead of a base value means any stack left is dropped on
		// the first frame the countdown is at or below zero.
		if (RF)
		{
			attackRFCountDown -= Time.deltaTime;
			if (attackRFCountDown <= 0)
			{
				if (RFStacks > 0)
				{
					RFStacks -= 1;
					attackRFCountDown = 0;
				}
			}
		}
		if (DB)
		{
			player.DBCountText.text = "" + DBCount;
		}
		// Charging pauses at 5 stored charges. For example, base 14 with CDRstat 0.2 and activeCDR
		// 0 refills one charge every 14 * 0.8 = 11.2 seconds.
		if (DB)
		{
			enhancedDoomCooldown -= Time.deltaTime;
			if (DBCount < 5)
			{
				doomBladeCountdown -= Time.deltaTime;
			}
			if (doomBladeCountdown <= 0.0f && DBCount < 5)
			{
				DBCount += 1;
				doomBladeCountdown = baseEnhancedDoomCooldown * (1 - (CDRstat + activeCDR));

			}
		}
		// A throw needs a stored charge and enhancedDoomCooldown at or below zero. The gap between
		// throws is a flat 1.5 seconds with no CDR applied.
		if (DB)
		{
			if (inputAction.PlayerControls.PowerActive.triggered)
			{
				if (DBCount > 0)
				{
					if (enhancedDoomCooldown <= 0)
					{
						if (SteamAchievements.script.powerActiveUsed == false)
						{
							SteamAchievements.script.powerActiveUsed = true;
						}
						DoomBlades();
						enhancedDoomCooldown = 1.5f;
					}
				}
			}
		}
		// VitalityActive is shared by PS, SR, PD and the gamepad XV9 confirm. One press fires
		// every one of them that is equipped and ready in the same frame.
		powerSurgeCooldown -= Time.deltaTime;
		if (PS)
		{

			if (inputAction.PlayerControls.VitalityActive.triggered)
			{
				if (powerSurgeCooldown <= 0.0f)
				{
					if (SteamAchievements.script.vitalActiveUsed == false)
					{
						SteamAchievements.script.vitalActiveUsed = true;
					}
					StartCoroutine("ShieldExplode");
					powerSurgeCooldown = basePowerSurgeCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// VitalityActive2 is shared by NB, XV9 and LL in the same way.
		neonBarrierCooldown -= Time.deltaTime;
		if (NB)
		{

			if (inputAction.PlayerControls.VitalityActive2.triggered)
			{
				if (neonBarrierCooldown <= 0.0f)
				{
					if (SteamAchievements.script.vitalActiveUsed == false)
					{
						SteamAchievements.script.vitalActiveUsed = true;
					}
					NeonBarrier();
					neonBarrierCooldown = baseNeonBarrierCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		sonicRiftsCooldown -= Time.deltaTime;
		if (SR)
		{

			if (inputAction.PlayerControls.VitalityActive.triggered)
			{
				if (sonicRiftsCooldown <= 0.0f)
				{
					if (SteamAchievements.script.vitalActiveUsed == false)
					{
						SteamAchievements.script.vitalActiveUsed = true;
					}
					StartCoroutine("SonicRifts");
					sonicRiftsCooldown = baseSonicRiftsCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// Dashing is blocked while player.lockControls is set. Survival mode always resets to the
		// plain base value. Otherwise C applies a fixed 0.25, FS a fixed 0.5, and neither uses
		// activeCDR; with base 10 and CDRstat 0.1 that gives 6.5, 4 and 9 seconds, the last
		// assuming activeCDR 0.
		waveDashCooldown -= Time.deltaTime;
		if (WD)
		{
			if (player.lockControls == false)
			{
				if (inputAction.PlayerControls.WaveDash.triggered)
				{
					if (GameManager.instance.survival)
					{
						if (waveDashCooldown <= 0.0f)
						{
							Momentum += 5;
							StartCoroutine(WaveDashVulnerable());
							waveDashCooldown = baseWaveDashCooldown;
						}
					}
					else
					{
						if (waveDashCooldown <= 0.0f)
						{
							Momentum += 5;
							StartCoroutine(WaveDashVulnerable());
							if (C == true)
							{
								waveDashCooldown = baseWaveDashCooldown * (1 - (CDRstat + 0.25f));
							}
							else
							{
								// FS is recorded only when C is not equipped, because C's branch
								// comes first.
								if (FS == true)
								{
									if (SteamAchievements.script.usedUtil[11] == false && SaveGame.instance.skillsUsed[32] == false)
									{


										SaveGame.instance.skillsUsed[32] = true;
										PlayerPrefs.SetInt("FS", SaveGame.instance.skillsUsed[32] ? 1 : 0);
										SteamAchievements.script.UseAllSkills(32);
									}
									waveDashCooldown = baseWaveDashCooldown * (1 - (CDRstat + 0.5f));
								}
								else
								{
									waveDashCooldown = baseWaveDashCooldown * (1 - (CDRstat + activeCDR));
								}
							}

						}
					}
				}

			}
		}
		// With a gamepad, the press only enters aim mode through TCIcon, and the cooldown starts
		// on confirm. Without one, the TimeCapsule coroutine casts at once at lookPosition1.
		timeCapsuleCooldown -= Time.deltaTime;
		if (TC == true)
		{
			if (Gamepad.current != null)
			{
				if (inputAction.PlayerControls.UtilityActive2.triggered)
				{
					if (timeCapsuleCooldown <= 0.0f)
					{
						if (SteamAchievements.script.utilActiveUsed == false)
						{
							SteamAchievements.script.utilActiveUsed = true;
						}
						TCIcon = true;
					}
				}
			}
			if (Gamepad.current == null)
			{
				if (inputAction.PlayerControls.UtilityActive2.triggered)
				{
					if (timeCapsuleCooldown <= 0.0f)
					{
						SteamAchievements.script.utilActiveUsed = true;
						StartCoroutine("TimeCapsule");
						timeCapsuleCooldown = baseTimeCapsuleCooldown * (1 - (CDRstat + activeCDR));
					}
				}
			}
		}
		// Moves a virtual cursor stored in player.delta by the stick value times the "SkillSe"
		// preference, which PlayerPrefs.GetFloat returns as 0 when the key is missing. The cursor
		// is clamped to 0..2560 by 0..1440.
		if (TCIcon == true)
		{
			if (Gamepad.current != null)
			{
				player.CursorImageController.gameObject.SetActive(true);
				player.AbilityIndicator.gameObject.SetActive(true);
				player.delta.x += lookPosition.x * PlayerPrefs.GetFloat("SkillSe");
				player.delta.y += lookPosition.y * PlayerPrefs.GetFloat("SkillSe");
				if (player.delta.x >= 2560f)
				{
					player.delta.x = 2560f;
				}
				if (player.delta.x <= 0)
				{
					player.delta.x = 0f;
				}
				if (player.delta.y >= 1440)
				{
					player.delta.y = 1440f;
				}
				if (player.delta.y <= 0)
				{
					player.delta.y = 0;
				}
				player.CursorImageController.transform.position = new Vector3(player.delta.x, player.delta.y, 0);
				// The indicator's local position is the cursor shifted by half the range, so a
				// cursor at (1280, 720) puts the indicator at (0, 0).
				player.AbilityIndicator.transform.localPosition = new Vector3(player.delta.x - 1280f, player.delta.y - 720f, 0);
				Debug.Log(player.delta);
				Debug.Log(player.mousePosLast);
				if (TC)
				{
					// The confirm uses UtilityActive, which also fires PB, WV and CC when they are
					// equipped and ready. If the ray misses the ground plane, nothing happens and
					// aim mode stays on.
					if (inputAction.PlayerControls.UtilityActive.triggered)
					{
						if (SteamAchievements.script.usedUtil[18] == false && SaveGame.instance.skillsUsed[39] == false)
						{
							SaveGame.instance.skillsUsed[39] = true;
							PlayerPrefs.SetInt("TC", SaveGame.instance.skillsUsed[39] ? 1 : 0);
							SteamAchievements.script.UseAllSkills(39);
						}
						Ray ray = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>().ScreenPointToRay(player.CursorImageController.transform.position);
						// Ground plane at y = 0, facing up. Raycast returns false for rays
						// parallel to it or pointing away from it.
						Plane plane = new Plane(Vector3.up, Vector3.zero);
						float distance;
						if (plane.Raycast(ray, out distance))
						{
							Vector3 target = ray.GetPoint(distance);
							Vector3 direction = target - transform.position;
							// Atan2(x, z) gives the yaw from +Z toward +X, which matches Unity's
							// Euler Y. A target straight along +X gives 90 degrees.
							float rotation = (Mathf.Atan2(direction.x, direction.z)) * Mathf.Rad2Deg;
							transform.rotation = Quaternion.Euler(0, rotation, 0);

							Instantiate(timeCapsule.transform, target, Quaternion.identity);
							AkSoundEngine.PostEvent("Play_TC", gameObject);
							player.CursorImageController.gameObject.SetActive(false);
							player.AbilityIndicator.gameObject.SetActive(false);
							timeCapsuleCooldown = baseTimeCapsuleCooldown * (1 - (CDRstat + activeCDR));
							TCIcon = false;
						}
					}
				}
			}
		}

		// Same shared-button rule as PS. The PerfectDurability coroutine sets its own base value,
		// and the next line overrides it.
		PerfectDurabilityCooldown -= Time.deltaTime;
		if (PD)
		{

			if (inputAction.PlayerControls.VitalityActive.triggered)
			{
				if (PerfectDurabilityCooldown <= 0.0f)
				{
					if (SteamAchievements.script.vitalActiveUsed == false)
					{
						SteamAchievements.script.vitalActiveUsed = true;
					}
					StartCoroutine("PerfectDurability");
					PerfectDurabilityCooldown = basePerfectDurabilityCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// UtilityActive is shared by PB, WV, CC and the gamepad TC confirm.
		PulseBlastCooldown -= Time.deltaTime;
		if (PB)
		{

			if (inputAction.PlayerControls.UtilityActive.triggered)
			{
				if (PulseBlastCooldown <= 0.0f)
				{
					if (SteamAchievements.script.utilActiveUsed == false)
					{
						SteamAchievements.script.utilActiveUsed = true;
					}
					StartCoroutine("PulseBlastFunction");
					PulseBlastCooldown = basePulseBlastCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		WarpedVisionsCooldown -= Time.deltaTime;
		if (WV)
		{

			if (inputAction.PlayerControls.UtilityActive.triggered)
			{
				if (WarpedVisionsCooldown <= 0.0f)
				{
					if (SteamAchievements.script.utilActiveUsed == false)
					{
						SteamAchievements.script.utilActiveUsed = true;
					}
					StartCoroutine("WarpedVisions");
					WarpedVisionsCooldown = baseWarpedVisionsCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// UtilityActive2 is shared by FC, GF and TC.
		FireWallCrackerCooldown -= Time.deltaTime;
		if (FC)
		{

			if (inputAction.PlayerControls.UtilityActive2.triggered)
			{
				if (FireWallCrackerCooldown <= 0.0f)
				{
					if (SteamAchievements.script.utilActiveUsed == false)
					{
						SteamAchievements.script.utilActiveUsed = true;
					}
					FireWallCracker();
					FireWallCrackerCooldown = baseFireWallCrackerCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		RokorziumBeaconCooldown -= Time.deltaTime;
		if (GF)
		{

			if (inputAction.PlayerControls.UtilityActive2.triggered)
			{
				if (RokorziumBeaconCooldown <= 0.0f)
				{
					if (SteamAchievements.script.utilActiveUsed == false)
					{
						SteamAchievements.script.utilActiveUsed = true;
					}
					RokorziumBeacon();
					RokorziumBeaconCooldown = baseRokorziumBeaconCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// PowerActive2 is shared by AI, EB and ES, so one press casts each one that is equipped
		// and ready.
		AllInCooldown -= Time.deltaTime;
		if (AI)
		{

			if (inputAction.PlayerControls.PowerActive2.triggered)
			{
				if (AllInCooldown <= 0.0f)
				{
					if (SteamAchievements.script.powerActiveUsed == false)
					{
						SteamAchievements.script.powerActiveUsed = true;
					}
					AllInActive();
					AllInCooldown = baseAllInCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		EngineBurstCooldown -= Time.deltaTime;
		if (EB)
		{

			if (inputAction.PlayerControls.PowerActive2.triggered)
			{
				if (EngineBurstCooldown <= 0.0f)
				{
					if (SteamAchievements.script.powerActiveUsed == false)
					{
						SteamAchievements.script.powerActiveUsed = true;
					}
					EngineBurst();
					EngineBurstCooldown = baseEngineBurstCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		EyeCooldown -= Time.deltaTime;
		if (ES)
		{

			if (inputAction.PlayerControls.PowerActive2.triggered)
			{
				if (EyeCooldown <= 0.0f)
				{
					if (SteamAchievements.script.powerActiveUsed == false)
					{
						SteamAchievements.script.powerActiveUsed = true;
					}
					EyeActive();
					EyeCooldown = baseEyeCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// PowerActive is shared by RM, DB and GG.
		attackRMCountDown -= Time.deltaTime;
		if (RM)
		{
			if (inputAction.PlayerControls.PowerActive.triggered)
			{
				if (attackRMCountDown <= 0.0f)
				{
					if (SteamAchievements.script.powerActiveUsed == false)
					{
						SteamAchievements.script.powerActiveUsed = true;
					}
					RocketMayhem();
					attackRMCountDown = baseAttackRMCountDown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		CoolingCellCooldown -= Time.deltaTime;
		if (CC)
		{

			if (inputAction.PlayerControls.UtilityActive.triggered)
			{
				if (CoolingCellCooldown <= 0.0f)
				{
					if (SteamAchievements.script.utilActiveUsed == false)
					{
						SteamAchievements.script.utilActiveUsed = true;
					}
					StartCoroutine("CoolingCell");
					CoolingCellCooldown = baseCoolingCellCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// On a gamepad, the press only arms aim mode through Xv9Icon. The cooldown starts when the
		// placement is confirmed.
		XV9Cooldown -= Time.deltaTime;
		if (XV9 == true)
		{
			if (Gamepad.current != null)
			{
				if (inputAction.PlayerControls.VitalityActive2.triggered)
				{
					if (XV9Cooldown <= 0.0f)
					{
						if (SteamAchievements.script.vitalActiveUsed == false)
						{
							SteamAchievements.script.vitalActiveUsed = true;
						}
						Xv9Icon = true;
					}

				}
			}
		}
		// Same cursor handling as the TC aim mode, but with a fixed sensitivity of 10 instead of
		// the "SkillSe" preference.
		if (Xv9Icon == true)
		{
			if (Gamepad.current != null)
			{
				player.CursorImageController.gameObject.SetActive(true);
				player.AbilityIndicator.gameObject.SetActive(true);
				player.delta.x += lookPosition.x * 10f;
				player.delta.y += lookPosition.y * 10f;
				if (player.delta.x >= 2560f)
				{
					player.delta.x = 2560f;
				}
				if (player.delta.x <= 0)
				{
					player.delta.x = 0f;
				}
				if (player.delta.y >= 1440)
				{
					player.delta.y = 1440f;
				}
				if (player.delta.y <= 0)
				{
					player.delta.y = 0;
				}
				player.CursorImageController.transform.position = new Vector3(player.delta.x, player.delta.y, 0);
				player.AbilityIndicator.transform.localPosition = new Vector3(player.delta.x-1280f, player.delta.y - 720f, 0);
				Debug.Log(player.delta);
				Debug.Log(player.mousePosLast);
				if (XV9)
				{
					if (inputAction.PlayerControls.VitalityActive.triggered)
					{
						if (SteamAchievements.script.usedVital[18] == false && SaveGame.instance.skillsUsed[18] == false)
						{
							SaveGame.instance.skillsUsed[18] = true;
							PlayerPrefs.SetInt("XV9", SaveGame.instance.skillsUsed[18] ? 1 : 0);
							SteamAchievements.script.UseAllSkills(18);
						}
						Ray ray = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>().ScreenPointToRay(player.CursorImageController.transform.position);
						Plane plane = new Plane(Vector3.up, Vector3.zero);
						float distance;
						if (plane.Raycast(ray, out distance))
						{
							Vector3 target = ray.GetPoint(distance);
							Vector3 direction = target - transform.position;
							float rotation = (Mathf.Atan2(direction.x, direction.z)) * Mathf.Rad2Deg;
							transform.rotation = Quaternion.Euler(0, rotation, 0);

							// The unit is placed on the aimed ground point, raised to y 0.1.
							Instantiate(AUTOMATEDXV9.transform, new Vector3(target.x, 0.1f, target.z), Quaternion.identity);
							AkSoundEngine.PostEvent("Play_XV9CAST", gameObject);
							player.CursorImageController.gameObject.SetActive(false);
							player.AbilityIndicator.gameObject.SetActive(false);
							XV9Cooldown = baseXV9Cooldown * (1 - (CDRstat + activeCDR));
							Xv9Icon = false;
						}
					}
				}
			}
		}
		// Without a gamepad, the unit is placed at once where the screen point lookPosition1 meets
		// the ground plane.
		if (XV9 == true)
		{
			if (Gamepad.current == null)
			{
				if (inputAction.PlayerControls.VitalityActive2.triggered)
				{
					if (XV9Cooldown <= 0.0f)
					{
						SteamAchievements.script.vitalActiveUsed = true;
						if (SteamAchievements.script.usedVital[18] == false && SaveGame.instance.skillsUsed[18] == false)
						{
							SaveGame.instance.skillsUsed[18] = true;
							PlayerPrefs.SetInt("XV9", SaveGame.instance.skillsUsed[18] ? 1 : 0);
							SteamAchievements.script.UseAllSkills(18);
						}
						Ray ray = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>().ScreenPointToRay(lookPosition1);
						Plane plane = new Plane(Vector3.up, Vector3.zero);
						float distance;
						if (plane.Raycast(ray, out distance))
						{
							Vector3 target = ray.GetPoint(distance);
							Vector3 direction = target - transform.position;
							float rotation = (Mathf.Atan2(direction.x, direction.z)) * Mathf.Rad2Deg;
							transform.rotation = Quaternion.Euler(0, rotation, 0);

							Instantiate(AUTOMATEDXV9.transform, new Vector3(target.x, 0.1f, target.z), Quaternion.identity);
							AkSoundEngine.PostEvent("Play_XV9CAST", gameObject);
							XV9Cooldown = baseXV9Cooldown * (1 - (CDRstat + activeCDR));
						}
					}
				}
			}
		}
		LifelineCooldown -= Time.deltaTime;
		if (LL)
		{

			if (inputAction.PlayerControls.VitalityActive2.triggered)
			{
				if (LifelineCooldown <= 0.0f)
				{
					if (SteamAchievements.script.vitalActiveUsed == false)
					{
						SteamAchievements.script.vitalActiveUsed = true;
					}
					// Set before the coroutine starts, so LifeLine sees it as true and grants
					// invincibility.
					isLifeline = true;
					StartCoroutine("LifeLine");
					LifelineCooldown = baseLifelineCooldown * (1 - (CDRstat + activeCDR));
				}

			}
		}
		// Toggles the gun. Turning it on sets the cooldown to baseGatlingGunCooldown, so it can be
		// turned off after 2 seconds. Turning it off sets the cooldown to 0.1 seconds before it
		// can be turned on again.
		GatlingGunCooldown -= Time.deltaTime;
		if (GG)
		{
			if (inputAction.PlayerControls.PowerActive.triggered)
			{
				if (GatlingGunCooldown <= 0.0f)
				{

					if (GGActive == true)
					{
						if (SteamAchievements.script.powerActiveUsed == false)
						{
							SteamAchievements.script.powerActiveUsed = true;
						}
						GatlingGun();
						GatlingGunCooldown = 0.1f;
						GGActive = false;
						AkSoundEngine.PostEvent("Stop_GG", gameObject);
					}
					else if (GGActive == false)
					{
						GatlingGun();
						GatlingGunCooldown = baseGatlingGunCooldown;
						GGActive = true;
						AkSoundEngine.PostEvent("Play_GG", gameObject);
					}
				}
				Debug.Log(GGActive);
			}
		}
		// Runs every frame, so the extra firing points stay active for as long as TB is set.
		TripleBarrage();
	}
	void VigorousRegeneration()
	{
		if (VR)
		{
			VRhealAttack = true;

		}
	}
	void ProtectionScreen()
	{
		if (PSC)
		{
			PSChealAttack = true;
		}
	}
	/// <summary>
	/// The heal is 22, plus 4 for each active skill beyond the first, capped at 34 from 4 actives
	/// up. For example, ActiveCount 3 gives 30, applied by HealOverTime as 3 every 0.25 seconds.
	/// The countdown resets with passiveCDR; 8 with CDRstat 0.1 and passiveCDR 0.25 gives 5.2
	/// seconds.
	/// </summary>
	public void VRHealAttack(float damage)
	{
		if (SteamAchievements.script.usedVital[16] == false && SaveGame.instance.skillsUsed[16] == false)
		{


			SaveGame.instance.skillsUsed[16] = true;
			PlayerPrefs.SetInt("VR", SaveGame.instance.skillsUsed[16] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(16);
		}

		// The flag is cleared again at the end of this call, so the effect spawns on every call.
		if (VRparticle == false)
		{
			Instantiate(GRVFX, this.gameObject.transform.position, this.gameObject.transform.rotation);
			VRparticle = true;
		}
		float healvalue = 22f;


		if (ActiveCount <= 1)
		{
			healvalue += 0f;
		}
		if (ActiveCount == 2)
		{
			healvalue += 4f;
		}
		if (ActiveCount == 3)
		{
			healvalue += 8f;
		}
		if (ActiveCount >= 4)
		{
			healvalue += 12f;
		}
		StartCoroutine("HealOverTime", healvalue);
		attackVRCountDown = baseAttackVRCountDown * (1 - (CDRstat + passiveCDR));
		AkSoundEngine.PostEvent("Play_RegenHP", gameObject);
		// Spawned at ground height as a child of globalorbit.
		Instantiate(RegenVFX, new Vector3(this.gameObject.transform.position.x, 0f, this.gameObject.transform.position.z), this.gameObject.transform.rotation, globalorbit.transform);
		VRparticle = false;
	}
	/// <summary>
	/// Splits the amount into ten equal ticks 0.25 seconds apart, so the whole heal lands over 2.5
	/// seconds.
	/// </summary>
	IEnumerator HealOverTime(float HealthoverTime)
	{
		HealthoverTime = HealthoverTime / 10;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.currentHealth += HealthoverTime;
	}
	/// <summary>
	/// The shield is 28, plus 6 for each active skill beyond the first, up to 46. For example,
	/// ActiveCount 2 gives 34, added by ShieldOverTime in ten ticks of 3.4.
	/// </summary>
	public void PSCHealAttack()
	{
		if (SteamAchievements.script.usedVital[17] == false && SaveGame.instance.skillsUsed[17] == false)
		{


			SaveGame.instance.skillsUsed[17] = true;
			PlayerPrefs.SetInt("PSC", SaveGame.instance.skillsUsed[17] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(17);
		}
		float healvalue = 28f;
		if (ActiveCount <= 1)
		{
			healvalue += 0f;
		}
		if (ActiveCount == 2)
		{
			healvalue += 6f;
		}
		if (ActiveCount == 3)
		{
			healvalue += 12f;
		}
		if (ActiveCount >= 4)
		{
			healvalue += 18f;
		}
		StartCoroutine("ShieldOverTime", healvalue);
		attackPSCCountDown = baseAttackPSCCountDown * (1 - (CDRstat + passiveCDR));
		AkSoundEngine.PostEvent("Play_RegenSH", gameObject);
		Instantiate(RegenVFX2, new Vector3(this.gameObject.transform.position.x, 0f, this.gameObject.transform.position.z), this.gameObject.transform.rotation, globalorbit.transform);
		PSCparticle = false;
	}
	/// <summary>
	/// Adds shield in ten equal ticks 0.25 seconds apart.
	/// </summary>
	IEnumerator ShieldOverTime(float HealthoverTime)
	{
		HealthoverTime = HealthoverTime / 10;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
		yield return new WaitForSeconds(0.25f);
		player.shield += HealthoverTime;
	}
	/// <summary>
	/// Acts once SyRecount reaches 14. The heal is 5 + 2.5% of maxHealth and is halved with DT;
	/// maxHealth 200 heals 10, or 5 with DT. At full health the counter is parked at 13, just under
	/// the threshold, instead of being cleared.
	/// </summary>
	public void SystemRestore()
	{
		if (SyRecount >= 14f)
		{
			if (SteamAchievements.script.usedVital[0] == false && SaveGame.instance.skillsUsed[0] == false)
			{


				SaveGame.instance.skillsUsed[0] = true;
				PlayerPrefs.SetInt("SyRe", SaveGame.instance.skillsUsed[0] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(0);
			}
			if (player.currentHealth < player.maxHealth)
			{
				if (DT == false)
				{
					player.currentHealth += 5f + (player.maxHealth * 0.025f);
				}
				else if (DT == true)
				{
					player.currentHealth += 0.5f * (5f + (player.maxHealth * 0.025f));
				}
				SyRecount = 0;
				AkSoundEngine.PostEvent("Play_HealSound", gameObject);
				if (GRparticle == false)
				{
					Instantiate(GRVFX, this.gameObject.transform.position, this.gameObject.transform.rotation);
					GRparticle = true;
				}
				GRparticle = false;
			}
			else if (player.currentHealth >= player.maxHealth)
			{
				SyRecount = 13f;
			}
		}

	}
	/// <summary>
	/// DPSlow turns on at 14 or more and off only at exactly 0. Between those values it keeps its
	/// last state.
	/// </summary>
	public void DefensiveProtocol()
	{
		if (DP)
		{
			if (DPcount >= 14f)
			{
				if (SteamAchievements.script.usedVital[1] == false && SaveGame.instance.skillsUsed[1] == false)
				{

					SaveGame.instance.skillsUsed[1] = true;
					PlayerPrefs.SetInt("DP", SaveGame.instance.skillsUsed[1] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(1);
				}
				DPSlow = true;
			}
			if (DPcount == 0f)
			{
				DPSlow = false;
			}
		}
	}
	/// <summary>
	/// FASlow follows whether attackFACountDown has reached zero.
	/// </summary>
	public void FrostAmmunition()
	{
		if (FA == true)
		{
			if (attackFACountDown <= 0.0f)
			{
				FASlow = true;
			}
			else if (attackFACountDown > 0.0f)
			{
				FASlow = false;
			}
		}
	}
	public void FrozenInTime()
	{
		if (FiT == true)
		{
			if (attackFiTCountDown <= 0.0f)
			{
				FiTStunned = true;
			}
			else if (attackFiTCountDown > 0.0f)
			{
				FiTStunned = false;
			}
		}
	}
	/// <summary>
	/// KSKnockback follows whether attackKSCountDown has reached zero.
	/// </summary>
	public void KickStarter()
	{
		if (KS == true)
		{
			if (attackKSCountDown <= 0.0f)
			{
				KSKnockback = true;
			}
			else if (attackKSCountDown > 0.0f)
			{
				KSKnockback = false;
			}
		}
	}
	/// <summary>
	/// At 14 counts, adds a shield of 3 + 1.5% of maxHealth + 10% of armour, halved with DT, and
	/// clears the counter. For example, maxHealth 200 and armour 50 give 11.
	/// </summary>
	public void ShellShield()
	{
		if (SShi)
		{

			if (SShicount >= 14f)
			{
				if (SteamAchievements.script.usedVital[2] == false && SaveGame.instance.skillsUsed[2] == false)
				{

					SaveGame.instance.skillsUsed[2] = true;
					PlayerPrefs.SetInt("SShi", SaveGame.instance.skillsUsed[2] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(2);
				}

				if (SSparticle == false)
				{
					Instantiate(SSVFX, this.gameObject.transform.position, this.gameObject.transform.rotation, globalorbit.transform);
					SSparticle = true;
				}
				SSparticle = false;
				AkSoundEngine.PostEvent("Play_ShieldSound", gameObject);
				if (DT == false)
				{
					player.shield += 3f + (player.maxHealth * 0.015f) + (player.armour * 0.1f);
				}
				else if (DT == true)
				{
					player.shield += 0.5f * (3f + (player.maxHealth * 0.015f) + (player.armour * 0.1f));
				}
				SShicount = 0f;
			}
		}
	}
	/// <summary>
	/// Grants 1.5 seconds of invincibility while isLifeline is set, then clears both flags.
	/// </summary>
	public IEnumerator LifeLine()
	{
		if (SteamAchievements.script.usedVital[20] == false && SaveGame.instance.skillsUsed[20] == false)
		{


			SaveGame.instance.skillsUsed[20] = true;
			PlayerPrefs.SetInt("LL", SaveGame.instance.skillsUsed[20] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(20);
		}
		if (isLifeline)
		{
			player.isInvincible = true;
		}
		Instantiate(LLObj, globalorbit.transform.position, globalorbit.transform.rotation, globalorbit.transform);
		yield return new WaitForSeconds(1.5f);
		isLifeline = false;
		player.isInvincible = false;
	}
	/// <summary>
	/// At 10 counts, heals 4% of the damage given and clears the counter; 250 damage heals 10.
	/// </summary>
	public void HSHealAttack(float damage)
	{
		if (hscount >= 10f)
		{
			player.currentHealth += damage * .04f;
			hscount = 0f;
		}
	}
	void UndoMovement()
	{
		aaMovement = false;
	}
	/// <summary>
	/// Worth 15% of base movement speed while aaMovement is set.
	/// </summary>
	public float AAMovement()
	{
		if (aaMovement)
		{
			return player.baseMovementSpeed * 0.15f;
		}
		else
		{
			return 0f;
		}
	}


	void AgilityAttacks2()
	{
		if (AA2)
		{
			AAattack2 = true;
		}
	}
	void UndoMovement2()
	{
		aaMovement2 = false;
	}
	void UndoArmor2()
	{
		aaArmor2 = false;
	}
	/// <summary>
	/// Turns on the movement and armour bonuses, and Invoke turns each off 3.5 seconds later. The
	/// countdown resets with passiveCDR; 10 with passiveCDR 0.25 and CDRstat 0 gives 7.5 seconds.
	/// </summary>
	public void AAAttack2()
	{
		if (SteamAchievements.script.usedVital[3] == false && SaveGame.instance.skillsUsed[3] == false)
		{


			SaveGame.instance.skillsUsed[3] = true;
			PlayerPrefs.SetInt("AA2", SaveGame.instance.skillsUsed[3] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(3);
		}
		aaMovement2 = true;
		aaArmor2 = true;
		attackAA2CountDown = baseAttackAA2CountDown * (1 - (CDRstat + passiveCDR));
		if (GRparticle == false)
		{
			Instantiate(Agil, this.gameObject.transform.position, this.gameObject.transform.rotation, this.gameObject.transform);
			GRparticle = true;
		}
		AkSoundEngine.PostEvent("Play_AA2", gameObject);
		Invoke("UndoMovement2", 3.5f);
		Invoke("UndoArmor2", 3.5f);
		GRparticle = false;
	}
	public float AAMovement2()
	{
		if (aaMovement2)
		{
			return player.baseMovementSpeed * 0.15f;
		}
		else
		{
			return 0f;
		}
	}
	/// <summary>
	/// 2% of maxHealth plus 9 while the buff lasts; maxHealth 200 gives 13.
	/// </summary>
	public float AAArmor2()
	{
		if (aaArmor2)
		{
			return (player.maxHealth * 0.02f) + 9;
		}
		else
		{
			return 0f;
		}
	}

	/// <summary>
	/// 2.25 armour per stack, capped at 22.5 from 10 stacks up; 4 stacks give 9. It also shows or
	/// hides player.goAU and updates both AU texts, so each ArmorUpdate refreshes the display.
	/// </summary>
	public float ArmorUP()
	{
		if (AU)
		{
			if (player.goAU != null)
			{
				player.goAU.SetActive(true);
			}
			if (AUstacks == 0)
			{
				player.AUText.text = "";
				player.AUText2.text = "0";
			}
			if (AUstacks < 10)
			{
				player.AUText.text = "" + (AUstacks * 2.25f);
				player.AUText2.text = "" + (AUstacks);
				return 2.25f * AUstacks;
			}
			else
			{

				player.AUText.text = "" + (AUstacks * 2.25f);
				player.AUText2.text = "" + (AUstacks);
				return 22.5f;
			}
		}
		else
		{
			if (player.goAU != null)
			{
				player.goAU.SetActive(false);
			}

			return 0;
		}

	}
	public void RocketMayhem()
	{
		if (SteamAchievements.script.usedPower[14] == false && SaveGame.instance.skillsUsed[55] == false)
		{


			SaveGame.instance.skillsUsed[55] = true;
			PlayerPrefs.SetInt("RM", SaveGame.instance.skillsUsed[55] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(55);
		}
		// Spawns at the player's own position and rotation.
		Instantiate(RocketPrefab, this.gameObject.transform.position, this.gameObject.transform.rotation);
	}

	public void EngineBurst()
	{
		if (SteamAchievements.script.usedPower[18] == false && SaveGame.instance.skillsUsed[59] == false)
		{


			SaveGame.instance.skillsUsed[59] = true;
			PlayerPrefs.SetInt("EB", SaveGame.instance.skillsUsed[59] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(59);
		}
		// Spawned as a child of globalorbit.
		Instantiate(EnginePrefab, globalorbit.transform.position, globalorbit.transform.rotation, globalorbit.transform);
		AkSoundEngine.PostEvent("Play_EB", gameObject);
	}

	public void ShieldingStrikes()
	{
		if (SSt)
		{
			if (SteamAchievements.script.usedVital[4] == false && SaveGame.instance.skillsUsed[4] == false)
			{


				SaveGame.instance.skillsUsed[4] = true;
				PlayerPrefs.SetInt("SSt", SaveGame.instance.skillsUsed[4] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(4);
			}

			if (player.goSSt != null)
			{
				player.goSSt.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The quarter-health test follows.
	/// </summary>
	public float TechnicalAdvances()
	{
		if (TA)
		{
			if (SteamAchievements.script.usedVital[6] == false && SaveGame.instance.skillsUsed[6] == false)
			{

				SaveGame.instance.skillsUsed[6] = true;
				PlayerPrefs.SetInt("TA", SaveGame.instance.skillsUsed[6] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(6);
			}

			// The threshold is a quarter of max health. Below it the bonus is tripled. Example:
			// max 200 gives 9.2 armour, or 27.6 at or under 50 health.
			float healthQuarter = player.maxHealth / 4f;
			if (player.currentHealth >= healthQuarter)
			{
				return 5f + (player.maxHealth * 0.021f);
			}
			else if (player.currentHealth <= healthQuarter)
			{
				return (5f + (player.maxHealth * 0.021f)) * 3f;
			}
			else return 0;
		}
		else return 0;
	}
	/// <summary>
	/// Adds a stack up to the cap of 10. Stacks only leave through the AU countdown in Update.
	/// </summary>
	public void AddStack()
	{
		if (SteamAchievements.script.usedVital[5] == false && SaveGame.instance.skillsUsed[5] == false)
		{


			SaveGame.instance.skillsUsed[5] = true;
			PlayerPrefs.SetInt("AU", SaveGame.instance.skillsUsed[5] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(5);
		}
		if (AUstacks < 10)
		{
			AUstacks += 1;
			player.AUText.text = "" + AUstacks;
		}
	}
	/// <summary>
	/// The second test runs straight after the first, so going from 4 to 5 wraps to 0 in the same
	/// call.
	/// </summary>
	public void PumpStacks()
	{

		if (putvStacks < 5f)
		{
			putvStacks += 1;
		}
		if (putvStacks >= 5f)
		{
			putvStacks = 0f;
		}

	}
	/// <summary>
	/// Adds stacks while below 15 and OHTimer is at most 3. Once stacks exceed 14 and the timer has
	/// run out, it clears them and hides OverHeating.
	/// </summary>
	public void OverheatingStacks()
	{
		if (OHStacks < 15 && OHTimer <= 3f)
		{
			OHStacks += 1;
			player.OHText.text = "" + OHStacks;
		}
		if (OHStacks > 14 && OHTimer <= 0.0f)
		{
			OHStacks = 0;
			player.OHText.text = "" + OHStacks;
			OverHeating.SetActive(false);
		}
	}
	/// <summary>
	/// Returns FOBArmour unchanged and shows it rounded to a whole number. The text is set to "0"
	/// first, then overwritten.
	/// </summary>
	public float FervorOfBattle()
	{
		if (FoB)
		{
			if (SteamAchievements.script.usedVital[7] == false && SaveGame.instance.skillsUsed[7] == false)
			{

				SaveGame.instance.skillsUsed[7] = true;
				PlayerPrefs.SetInt("FoB", SaveGame.instance.skillsUsed[7] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(7);
			}
			if (player.goFob != null)
			{
				player.goFob.SetActive(true);
				player.FoBText.text = "0";
			}
			if (FOBArmour < 50f)
			{
				player.FoBText.text = "" + FOBArmour.ToString("f0");
				return FOBArmour;
			}
			else
			{
				player.FoBText.text = "" + FOBArmour.ToString("f0");
				return FOBArmour;
			}
		}
		else
		{
			player.goFob.SetActive(false);
			return 0f;
		}
	}

	/// <summary>
	/// Bands of 20 stacks give 10%, 14%, 18%, 22% and 26% of baseDamage; baseDamage 50 with 45
	/// stacks gives 9. Negative stacks match no band and return 0. The result is also written to
	/// CF2Damage, the field ChargingFire2 uses.
	/// </summary>
	public float ChargingPower2()
	{
		if (CP)
		{

			if (SteamAchievements.script.usedUtil[4] == false && SaveGame.instance.skillsUsed[25] == false)
			{


				SaveGame.instance.skillsUsed[25] = true;
				PlayerPrefs.SetInt("CP", SaveGame.instance.skillsUsed[25] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(25);
			}

			if (player.goCP != null)
			{
				player.goCP.SetActive(true);
			}
			if (CP2DamageStacks >= 0 && CP2DamageStacks < 20)
			{
				player.CPText.text = "" + (CP2DamageStacks);
				CF2Damage = player.baseDamage * .10f;
				player.CP2text.text = "10%";
				return CF2Damage;
			}
			else if (CP2DamageStacks >= 20 && CP2DamageStacks < 40)
			{
				player.CPText.text = "" + (CP2DamageStacks);
				CF2Damage = player.baseDamage * .14f;
				player.CP2text.text = "14%";
				return CF2Damage;
			}
			else if (CP2DamageStacks >= 40 && CP2DamageStacks < 60)
			{
				player.CPText.text = "" + (CP2DamageStacks);
				CF2Damage = player.baseDamage * .18f;
				player.CP2text.text = "18%";
				return CF2Damage;
			}
			else if (CP2DamageStacks >= 60 && CP2DamageStacks < 80)
			{
				player.CPText.text = "" + (CP2DamageStacks);
				CF2Damage = player.baseDamage * .22f;
				player.CP2text.text = "22%";
				return CF2Damage;
			}
			else if (CP2DamageStacks >= 80)
			{
				player.CPText.text = "80";
				CF2Damage = player.baseDamage * .26f;
				player.CP2text.text = "26%";
				return CF2Damage;
			}
		}
		else
		{
			player.goCP.SetActive(false);
			return 0;
		}
		return 0;
	}
	/// <summary>
	/// Bands of 20 stacks give 15%, 20%, 25%, 30% and 35% of baseAttackRate; a base rate of 2 with
	/// 65 stacks gives 0.6.
	/// </summary>
	public float ChargingFire2()
	{
		if (CF)
		{
			if (SteamAchievements.script.usedUtil[5] == false && SaveGame.instance.skillsUsed[26] == false)
			{

				SaveGame.instance.skillsUsed[26] = true;
				PlayerPrefs.SetInt("CF", SaveGame.instance.skillsUsed[26] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(26);
			}
			if (player.goCF != null)
			{
				player.goCF.SetActive(true);
			}
			if (CF2DamageStacks >= 0 && CF2DamageStacks < 20)
			{
				player.CFText.text = "" + (CF2DamageStacks);
				CF2Damage = player.baseAttackRate * .15f;
				player.CF2text.text = "15%";
				return CF2Damage;
			}
			else if (CF2DamageStacks >= 20 && CF2DamageStacks < 40)
			{
				player.CFText.text = "" + (CF2DamageStacks);
				CF2Damage = player.baseAttackRate * .20f;
				player.CF2text.text = "20%";
				return CF2Damage;
			}
			else if (CF2DamageStacks >= 40 && CF2DamageStacks < 60)
			{
				player.CFText.text = "" + (CF2DamageStacks);
				CF2Damage = player.baseAttackRate * .25f;
				player.CF2text.text = "25%";
				return CF2Damage;
			}
			else if (CF2DamageStacks >= 60 && CF2DamageStacks < 80)
			{
				player.CFText.text = "" + (CF2DamageStacks);
				CF2Damage = player.baseAttackRate * .30f;
				player.CF2text.text = "30%";
				return CF2Damage;
			}
			else if (CF2DamageStacks >= 80)
			{
				player.CFText.text = "80";
				CF2Damage = player.baseAttackRate * .35f;
				player.CF2text.text = "35%";
				return CF2Damage;
			}
		}
		else
		{
			player.goCF.SetActive(false);
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// 2 + 6% of maxHealth; maxHealth 200 gives 14.
	/// </summary>
	public float VitalStrikes2()
	{
		if (VS)
		{
			if (SteamAchievements.script.usedVital[10] == false && SaveGame.instance.skillsUsed[10] == false)
			{


				SaveGame.instance.skillsUsed[10] = true;
				PlayerPrefs.SetInt("VS", SaveGame.instance.skillsUsed[10] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(10);
			}
			return 2f + (0.06f * player.maxHealth);
		}
		else return 0;
	}
	/// <summary>
	/// 8 + 15% of armour; armour 40 gives 14.
	/// </summary>
	public float BruteForce2()
	{
		if (BF)
		{
			if (SteamAchievements.script.usedVital[11] == false && SaveGame.instance.skillsUsed[11] == false)
			{


				SaveGame.instance.skillsUsed[11] = true;
				PlayerPrefs.SetInt("BF", SaveGame.instance.skillsUsed[11] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(11);
			}

			return 8f + (0.15f * player.armour);
		}
		else return 0;
	}
	/// <summary>
	/// 5 + 12% of the current shield; shield 50 gives 11.
	/// </summary>
	public float SafeguardedRevenge()
	{
		if (SGR)
		{
			if (SteamAchievements.script.usedVital[12] == false && SaveGame.instance.skillsUsed[12] == false)
			{

				SaveGame.instance.skillsUsed[12] = true;
				PlayerPrefs.SetInt("SGR", SaveGame.instance.skillsUsed[12] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(12);
			}

			return 5f + (0.12f * player.shield);
		}
		else return 0;
	}
	/// <summary>
	/// Adds 60% of maxHealth as shield (120 at maxHealth 200). After 3.5 seconds it pulses the
	/// radius object for 0.1 seconds, then sets shield to 0, which removes shield from every
	/// source.
	/// </summary>
	IEnumerator ShieldExplode()
	{
		AkSoundEngine.PostEvent("Play_PowerSurge", this.gameObject);
		if (isPowerSurge == false)
		{
			// The surgePowerVFX reference's own position is moved 0.1 below the player and then
			// used as the spawn point for a copy parented to the player.
			surgePowerVFX.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 0.1f, this.gameObject.transform.position.z);
			Instantiate(surgePowerVFX, surgePowerVFX.transform.position, surgePowerVFX.transform.rotation, this.gameObject.transform);
			isPowerSurge = true;
		}

		if (SteamAchievements.script.usedVital[14] == false && SaveGame.instance.skillsUsed[14] == false)
		{


			SaveGame.instance.skillsUsed[14] = true;
			PlayerPrefs.SetInt("PS", SaveGame.instance.skillsUsed[14] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(14);
		}
		float powersurgeshield = powerSurgePercentage * player.maxHealth;
		player.shield += powersurgeshield;
		yield return new WaitForSeconds(3.5f);
		PowerSurgeRadiusObj.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		PowerSurgeRadiusObj.SetActive(false);
		player.shield = 0;
		isPowerSurge = false;

	}
	/// <summary>
	/// Spawns the effect as a child of the player and holds riftParticle for 6.5 seconds.
	/// </summary>
	IEnumerator SonicRifts()
	{
		if (SteamAchievements.script.usedVital[13] == false && SaveGame.instance.skillsUsed[13] == false)
		{



			SaveGame.instance.skillsUsed[13] = true;
			PlayerPrefs.SetInt("SR", SaveGame.instance.skillsUsed[13] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(13);
		}
		if (riftParticle == false)
		{
			Instantiate(riftVFX, this.transform.position, this.transform.rotation, this.gameObject.transform);
			riftParticle = true;
			yield return new WaitForSeconds(6.5f);
		}
		riftParticle = false;



	}

	/// <summary>
	/// The flat maxHealth bonuses that HealthUpdate adds up.
	/// </summary>
	public float SystemRestoreHP()
	{
		if (SyRe)
		{
			return 50f;
		}
		return 0f;
	}
	public float RampantRegenHP()
	{
		if (VR)
		{
			return 50f;
		}
		return 0f;
	}
	public float ShellShieldHP()
	{
		if (SShi)
		{
			return 25f;
		}
		return 0f;
	}
	public float ShellShieldArmor()
	{
		if (SShi)
		{
			return 6f;
		}
		return 0f;
	}
	public float DPArmor()
	{
		if (DP)
		{
			return 20f;
		}
		return 0f;
	}
	public float PSCArmor()
	{
		if (PSC)
		{
			return 20f;
		}
		return 0f;
	}
	public float BFArmor()
	{
		if (BF)
		{
			return 15f;
		}
		return 0f;
	}
	/// <summary>
	/// One-time latches: the first HealthUpdate fills current health to max, and the first
	/// ArmorUpdate grants the SB shield.
	/// </summary>
	bool MaxtoCurrent;
	bool MaxtoCurrent2;
	/// <summary>
	/// For example, base 100 with SyRe and SShi equipped gives maxHealth 175.
	/// </summary>
	public void HealthUpdate()
	{
		player.maxHealth = player.baseHealth + SystemRestoreHP() + RampantRegenHP() + ShellShieldHP();
		if (MaxtoCurrent == false)
		{
			player.currentHealth = player.maxHealth;
			MaxtoCurrent = true;
		}
	}
	/// <summary>
	/// Adds up every armour source. The getters also refresh their UI, and TechnicalAdvances reads
	/// current health at the time of the call.
	/// </summary>
	public void ArmorUpdate()
	{
		player.armour = player.baseArmour + ArmorUP() + FervorOfBattle() + TechnicalAdvances() + AAArmor2() + ShellShieldArmor() + DPArmor() + PSCArmor() + BFArmor();

		if (MaxtoCurrent2 == false)
		{
			if (SB)
			{
				if (SteamAchievements.script.usedVital[9] == false && SaveGame.instance.skillsUsed[9] == false)
				{

					SaveGame.instance.skillsUsed[9] = true;
					PlayerPrefs.SetInt("SB", SaveGame.instance.skillsUsed[9] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(9);
				}



				// Uses the armour total just computed; armour 40 gives 55 + 54 = 109 shield.
				player.shield += 55 + 1.35f * player.armour;
			}
			MaxtoCurrent2 = true;
		}
	}
	/// <summary>
	/// With SingB, the VS, BF, SGR and OH bonuses are multiplied by 1.25; base 50 with 28 of
	/// bonuses gives 85 instead of 78. noncritdamage leaves those four bonuses out.
	/// </summary>
	public void DamageUpdate()
	{
		if (SingB)
		{
			player.OnHitDamage = player.baseDamage + ((VitalStrikes2() + BruteForce2() + SafeguardedRevenge() + Overheating()) * 1.25f);

		}
		else
		{
			player.OnHitDamage = player.baseDamage + VitalStrikes2() + BruteForce2() + SafeguardedRevenge() + Overheating();

		}
		// AmplifytheVolume and Overheating read player.noncritdamage before it is rewritten below,
		// so they use the value from the previous call.
		player.damage = player.OnHitDamage + AmplifytheVolume() + ChargingPower2();
		player.noncritdamage = player.baseDamage + AmplifytheVolume() + ChargingPower2();


		if (LW == true)
		{
			if (SteamAchievements.script.usedPower[2] == false && SaveGame.instance.skillsUsed[43] == false)
			{

				SaveGame.instance.skillsUsed[43] = true;
				PlayerPrefs.SetInt("LW", SaveGame.instance.skillsUsed[43] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(43);
			}

			// Adds 15 plus the current critical chance to both damage values.
			player.noncritdamage += 15 + (player.criticalChance * 1f);
			player.damage += 15 + (player.criticalChance * 1f);
		}
		if (SingB == true)
		{
			if (SteamAchievements.script.usedPower[15] == false && SaveGame.instance.skillsUsed[56] == false)
			{
				SaveGame.instance.skillsUsed[56] = true;
				PlayerPrefs.SetInt("SingB", SaveGame.instance.skillsUsed[56] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(56);
			}

			player.noncritdamage += 15;
			player.damage += 15;
		}
		if (JoAT == true)
		{
			if (SteamAchievements.script.usedPower[3] == false && SaveGame.instance.skillsUsed[44] == false)
			{

				SaveGame.instance.skillsUsed[44] = true;
				PlayerPrefs.SetInt("JoAT", SaveGame.instance.skillsUsed[44] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(44);
			}

			player.noncritdamage += 10;
			player.damage += 10;
		}
		// Applied last and to damage only; 100 becomes 75.
		if (GGActive == true)
		{
			player.damage *= 0.75f;
		}

	}
	public void AddAggro()
	{
		aggroedNum += 1;
	}
	public void RemoveAggro()
	{
		aggroedNum -= 1;
	}
	/// <summary>
	/// 2.5% of base fire rate per stack; 4 stacks at base rate 2 give 0.2. More than 10 stacks
	/// return 0.
	/// </summary>
	public float OverClock()
	{
		if (O)
		{
			if (OStacks == 0)
			{
				player.OText.text = "";
			}
			if (OStacks <= 10)
			{
				return player.baseAttackRate * ((.025f * OStacks));
			}
			else
			{
				return 0;
			}
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// (2 + 1% of noncritdamage) per stack, up to 5; noncritdamage 100 with 3 stacks gives 9. More
	/// stacks return 0 and clear the damage text.
	/// </summary>
	public float AmplifytheVolume()
	{
		if (AoV)
		{
			if (AoVStacks <= 5)
			{
				if (SteamAchievements.script.usedPower[0] == false && SaveGame.instance.skillsUsed[41] == false)
				{

					SaveGame.instance.skillsUsed[41] = true;
					PlayerPrefs.SetInt("AoV", SaveGame.instance.skillsUsed[41] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(41);
				}

				player.AoVText.text = "" + AoVStacks;
				float AOVbase = 2 + .01f * player.noncritdamage;
				float AOVfinaldamage = AOVbase * AoVStacks;
				player.AoVText2.text = "" + AOVfinaldamage.ToString("f0");
				return AOVfinaldamage;
			}
			else
			{
				player.AoVText.text = "" + AoVStacks;
				player.AoVText2.text = "";
				return 0;
			}
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Adds a stack up to the cap of 5. Update clears them when attackAoVCountDown runs out.
	/// </summary>
	public void AddAoVStack()
	{
		if (SteamAchievements.script.usedPower[0] == false && SaveGame.instance.skillsUsed[41] == false)
		{


			SaveGame.instance.skillsUsed[41] = true;
			PlayerPrefs.SetInt("AoV", SaveGame.instance.skillsUsed[41] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(41);
		}
		if (AoVStacks < 5)
		{
			AoVStacks += 1;
			player.AoVText.text = "" + AoVStacks;
		}
	}
	/// <summary>
	/// Adds a stack up to 10 and shows the bonus as a percentage; 4 stacks show "10%".
	/// </summary>
	public void AddOStack()
	{
		if (SteamAchievements.script.usedUtil[0] == false && SaveGame.instance.skillsUsed[21] == false)
		{


			SaveGame.instance.skillsUsed[21] = true;
			PlayerPrefs.SetInt("O", SaveGame.instance.skillsUsed[21] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(21);
		}
		if (OStacks < 10)
		{
			OStacks += 1;
			player.OText.text = "" + OStacks;
			player.O2text.text = (OStacks * 2.5f).ToString("f0") + "%";
		}
		if (OStacks == 0)
		{
			player.OText.text = "" + OStacks;
			player.O2text.text = (OStacks * 2.5f).ToString("f0") + "%";
		}
	}
	/// <summary>
	/// 35% of base fire rate while the single stack is held.
	/// </summary>
	public float RapidFury()
	{
		if (RF)
		{
			if (RFStacks == 0)
			{
				player.RFText.text = "";
			}
			if (RFStacks <= 1)
			{
				return player.baseAttackRate * ((.35f * RFStacks));
			}
			else return 0;
		}
		else return 0;
	}
	/// <summary>
	/// Raises the stack to 1 and shows 35%. Update removes it once attackRFCountDown reaches zero.
	/// </summary>
	public void AddRFStack()
	{
		// Records the first RF use while RF is equipped.
		if (RF && SteamAchievements.script.usedUtil[1] == false && SaveGame.instance.skillsUsed[22] == false)
		{


			SaveGame.instance.skillsUsed[22] = true;
			PlayerPrefs.SetInt("RF", SaveGame.instance.skillsUsed[22] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(22);
		}
		if (RFStacks < 1)
		{
			RFStacks += 1;
			if (player.RFText != null)
			{
				player.RFText.text = "" + RFStacks;
				player.RFText2.text = "35%";
			}
		}
		if (RFStacks == 0)
		{
			player.RFText.text = "" + RFStacks;
			player.RFText2.text = "0%";
		}
	}
	/// <summary>
	/// A max-to-current ratio of 2 or more means health is at or below half, which gives 24%
	/// instead of 8%. At 0 health the float division gives infinity, which still counts as low
	/// health.
	/// </summary>
	public float LastChanceRoF()
	{
		if (LC)
		{

			if ((player.maxHealth / player.currentHealth) >= 2f)
			{
				return player.baseAttackRate * .24f;
			}
			return player.baseAttackRate * .08f;
		}
		return 0f;
	}
	public float SingularBlasterRoF()
	{
		if (SingB)
		{
			return player.baseAttackRate * .2f;
		}
		return 0f;
	}
	/// <summary>
	/// 15% of base speed at or below half health, otherwise 5%.
	/// </summary>
	public float LastChance()
	{
		if (LC)
		{
			if (SteamAchievements.script.usedUtil[3] == false && SaveGame.instance.skillsUsed[24] == false)
			{

				SaveGame.instance.skillsUsed[24] = true;
				PlayerPrefs.SetInt("LC", SaveGame.instance.skillsUsed[24] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(24);
			}

			if (player.currentHealth <= player.maxHealth / 2f)
			{

				float lowHealthSpeed = player.baseMovementSpeed * .15f;
				Debug.Log(lowHealthSpeed);
				return lowHealthSpeed;
			}
			return player.baseMovementSpeed * .05f;
		}
		return 0f;
	}
	/// <summary>
	/// Pushes the player along its current velocity direction; zero velocity normalizes to a zero
	/// vector and gives no push. SSD, CS and FA grant invincibility for 0.25 seconds unless
	/// LifeLine holds it. SuperSonic turns off at 0.27 seconds and the ring at 1.02.
	/// </summary>
	public IEnumerator WaveDashVulnerable()
	{
		if (WD)
		{
			Vector3 wdPos = player.gameObject.transform.position;
			AkSoundEngine.PostEvent("Play_WaveDash", gameObject);
			// Saves the dash count read from SteamAchievements.script under "waveDashCount".
			PlayerPrefs.SetInt("waveDashCount", SteamAchievements.script.GetWaveDashCount());
			Vector3 wavedashDirection = player.MyRb.velocity.normalized;
			if (waveDashParticle == false)
			{
				Instantiate(dashVFX, wdPos, Quaternion.LookRotation(player.MovementVFX));
				waveDashParticle = true;
			}

			if (SSD)
			{
				if (SteamAchievements.script.usedUtil[14] == false && SaveGame.instance.skillsUsed[35] == false)
				{

					SaveGame.instance.skillsUsed[35] = true;
					PlayerPrefs.SetInt("SSD", SaveGame.instance.skillsUsed[35] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(35);
				}
				player.isInvincible = true;
				SuperSonic.SetActive(true);
				Instantiate(SuperSonicVFX, wdPos, Quaternion.LookRotation(player.MovementVFX));
			}
			if (CS)
			{
				if (SteamAchievements.script.usedUtil[12] == false && SaveGame.instance.skillsUsed[33] == false)
				{

					SaveGame.instance.skillsUsed[33] = true;
					PlayerPrefs.SetInt("CS", SaveGame.instance.skillsUsed[33] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(33);
				}
				player.isInvincible = true;
				RingDashObj.SetActive(true);
			}
			if (FA)
			{
				if (SteamAchievements.script.usedUtil[13] == false && SaveGame.instance.skillsUsed[34] == false)
				{

					SaveGame.instance.skillsUsed[34] = true;
					PlayerPrefs.SetInt("FA", SaveGame.instance.skillsUsed[34] ? 1 : 0);
					SteamAchievements.script.UseAllSkills(34);
				}
				player.isInvincible = true;
				Instantiate(EmberObj, new Vector3(wdPos.x, 0f, wdPos.z), Quaternion.LookRotation(player.MovementVFX));
			}

			player.MyRb.AddForce(wavedashDirection * waveDashForce, ForceMode.Impulse);
			WDTutorial = true;
			yield return new WaitForSeconds(.25f);
			if (isLifeline == false)
			{
				player.isInvincible = false;
			}
			yield return new WaitForSeconds(.02f);
			SuperSonic.SetActive(false);
			waveDashParticle = false;
			WDTutorial = false;
			yield return new WaitForSeconds(.75f);
			RingDashObj.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns at the player and resets the passive countdown; 14 with passiveCDR 0.25 and CDRstat 0
	/// gives 10.5 seconds.
	/// </summary>
	public void Flare()
	{
		if (SteamAchievements.script.usedPower[8] == false && SaveGame.instance.skillsUsed[49] == false)
		{
			SaveGame.instance.skillsUsed[49] = true;
			PlayerPrefs.SetInt("FL", SaveGame.instance.skillsUsed[49] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(49);
		}
		Instantiate(FlareObject, player.transform.position, player.transform.rotation);
		attackFlCountDown = baseAttackFlCountDown * (1 - (CDRstat + passiveCDR));
	}

	public void AllInActive()
	{
		if (SteamAchievements.script.usedPower[20] == false && SaveGame.instance.skillsUsed[61] == false)
		{
			SaveGame.instance.skillsUsed[61] = true;
			PlayerPrefs.SetInt("AI", SaveGame.instance.skillsUsed[61] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(61);
		}
		Instantiate(AIObject, player.transform.position, player.transform.rotation);
		AkSoundEngine.PostEvent("Play_AI", gameObject);
	}

	public void EyeActive()
	{
		if (SteamAchievements.script.usedPower[19] == false && SaveGame.instance.skillsUsed[60] == false)
		{

			SaveGame.instance.skillsUsed[60] = true;
			PlayerPrefs.SetInt("ES", SaveGame.instance.skillsUsed[60] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(60);
		}

		Instantiate(EyeObject, player.transform.position, player.transform.rotation);
		AkSoundEngine.PostEvent("Play_ESSpawn", gameObject);
	}
	public void FireWallCracker()
	{
		if (SteamAchievements.script.usedUtil[19] == false && SaveGame.instance.skillsUsed[40] == false)
		{

			SaveGame.instance.skillsUsed[40] = true;
			PlayerPrefs.SetInt("FC", SaveGame.instance.skillsUsed[40] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(40);
		}
		Instantiate(NanoObject, player.transform.position, player.transform.rotation);
		AkSoundEngine.PostEvent("Play_Nano", gameObject);
	}
	public void NeonBarrier()
	{
		if (SteamAchievements.script.usedVital[19] == false && SaveGame.instance.skillsUsed[19] == false)
		{

			SaveGame.instance.skillsUsed[19] = true;
			PlayerPrefs.SetInt("NB", SaveGame.instance.skillsUsed[19] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(19);
		}
		// Placed at ground height under the player.
		Instantiate(neonOBJ, new Vector3(player.transform.position.x, 0f, player.transform.position.z), player.transform.rotation);
	}

	/// <summary>
	/// Direct cast at the screen point lookPosition1. If the ray misses the ground plane, isTimeCap
	/// is cleared at once and nothing spawns.
	/// </summary>
	IEnumerator TimeCapsule()
	{
		if (SteamAchievements.script.usedUtil[18] == false && SaveGame.instance.skillsUsed[39] == false)
		{

			SaveGame.instance.skillsUsed[39] = true;
			PlayerPrefs.SetInt("TC", SaveGame.instance.skillsUsed[39] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(39);
		}
		Ray ray = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>().ScreenPointToRay(lookPosition1);
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		float distance;
		if (plane.Raycast(ray, out distance))
		{
			Vector3 target = ray.GetPoint(distance);
			Vector3 direction = target - transform.position;
			float rotation = (Mathf.Atan2(direction.x, direction.z)) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler(0, rotation, 0);
			if (isTimeCap == false)
			{
				Instantiate(timeCapsule.transform, target, Quaternion.identity);
				AkSoundEngine.PostEvent("Play_TC", gameObject);
				isTimeCap = true;
				yield return new WaitForSeconds(8.5f);
			}
		}
		isTimeCap = false;
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so the 2-second wait at time scale 0.5 lasts 4 real
	/// seconds. The scale is then set to 1, and warp stays on for 6 more seconds.
	/// </summary>
	IEnumerator WarpedVisions()
	{
		if (SteamAchievements.script.usedUtil[8] == false && SaveGame.instance.skillsUsed[29] == false)
		{

			SaveGame.instance.skillsUsed[29] = true;
			PlayerPrefs.SetInt("WV", SaveGame.instance.skillsUsed[29] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(29);
		}
		WVFX.SetActive(true);
		AkSoundEngine.PostEvent("Play_WV", gameObject);
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(2f);
		warp = true;
		Time.timeScale = 1f;
		yield return new WaitForSeconds(6f);
		warp = false;
		WVFX.SetActive(false);
	}
	/// <summary>
	/// Spawns the circle at the bullet spawn point. The use is recorded only after 2.5 seconds, so
	/// a coroutine stopped earlier by disabling the object does not record it.
	/// </summary>
	IEnumerator PerfectDurability()
	{
		Instantiate(ChargeGateCircle.transform, player.bulletSpawnPoint.transform.position, ChargeGateCircle.transform.rotation);
		AkSoundEngine.PostEvent("Play_PDACtive", gameObject);
		// Sets the plain base value; Update sets the reduced cooldown as soon as StartCoroutine
		// returns, so the reduced one holds.
		PerfectDurabilityCooldown = basePerfectDurabilityCooldown;
		yield return new WaitForSeconds(2.5f);
		if (SteamAchievements.script.usedVital[15] == false && SaveGame.instance.skillsUsed[15] == false)
		{

			SaveGame.instance.skillsUsed[15] = true;
			PlayerPrefs.SetInt("PD", SaveGame.instance.skillsUsed[15] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(15);
		}
	}
	/// <summary>
	/// Called from Update. When turning on, the same-frame PowerActive trigger enables the gun
	/// object and returns early. When GGActive is already true, it falls through and disables the
	/// object. Update then overwrites the cooldown and GGActive.
	/// </summary>
	public void GatlingGun()
	{
		if (SteamAchievements.script.usedPower[13] == false && SaveGame.instance.skillsUsed[54] == false)
		{

			SaveGame.instance.skillsUsed[54] = true;
			PlayerPrefs.SetInt("GG", SaveGame.instance.skillsUsed[54] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(54);
		}
		if (GGActive == false)
		{

			if (inputAction.PlayerControls.PowerActive.triggered)
			{
				GGActive = true;
				GatlingGunOBJ.SetActive(true);
				GatlingGunCooldown = baseGatlingGunCooldown;
				return;
			}
		}
		GatlingGunOBJ.SetActive(false);
		GatlingGunCooldown = baseGatlingGunCooldown;


	}
	IEnumerator PulseBlastFunction()
	{
		Instantiate(PulseBlast.transform, player.bulletSpawnPoint.transform.position, player.transform.rotation);
		// As with PD, Update sets the reduced cooldown right after this.
		PulseBlastCooldown = basePulseBlastCooldown;
		AkSoundEngine.PostEvent("Play_BoomBox", gameObject);
		yield return new WaitForSeconds(0.5f);
		if (SteamAchievements.script.usedUtil[6] == false && SaveGame.instance.skillsUsed[27] == false)
		{


			SaveGame.instance.skillsUsed[27] = true;
			PlayerPrefs.SetInt("PB", SaveGame.instance.skillsUsed[27] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(27);
		}

	}

	/// <summary>
	/// 60% of base rate plus half of any movement speed above base; base rate 2 with speed 6 over
	/// base 5 gives 2 * 1.1 = 2.2.
	/// </summary>
	public float WarpedVisionRoF()
	{
		if (WV&&warp==true)
		{
			return player.baseAttackRate * (.6f + ((player.movementSpeed - player.baseMovementSpeed) * .5f));
		}
		return 0f;
	}

	public void RokorziumBeacon()
	{
		if (SteamAchievements.script.usedUtil[17] == false && SaveGame.instance.skillsUsed[38] == false)
		{

			SaveGame.instance.skillsUsed[38] = true;
			PlayerPrefs.SetInt("GF", SaveGame.instance.skillsUsed[38] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(38);
		}
		Instantiate(RKBeacon, player.transform.position, player.transform.rotation);
	}
	/// <summary>
	/// 75% of base rate while RBRoF is set, and 15% of base speed while RBMS is set.
	/// </summary>
	public float RokorziumRateofFire()
	{
		if (RBRoF)
		{
			return player.baseAttackRate * (.75f);
		}
		else { return 0f; }
	}
	public float RokorziumMovement()
	{
		if (RBMS)
		{
			return player.baseMovementSpeed * (.15f);
		}
		else { return 0f; }
	}
	/// <summary>
	/// 0.15 flat for each true entry in rateOfFireTree, up to 1.5, and not scaled by base rate. The
	/// array needs at least 10 entries.
	/// </summary>
	public float ROFSTAT()
	{
		float treeBonus = 0f;
		if (player.rateOfFireTree[0] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[1] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[2] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[3] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[4] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[5] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[6] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[7] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[8] == true)
		{
			treeBonus += .15f;
		}
		if (player.rateOfFireTree[9] == true)
		{
			treeBonus += .15f;
		}

		return treeBonus;
	}
	/// <summary>
	/// Adds every fire-rate source onto baseAttackRate.
	/// </summary>
	public void ROFUpdate()
	{
		player.attackRate = player.baseAttackRate + OverClock() + RapidFury() + LastChanceRoF() + SingularBlasterRoF() + ChargingFire2() + WarpedVisionRoF() + ROFSTAT() + RokorziumRateofFire();
	}
	/// <summary>
	/// RedSmoke multiplies the whole total by 0.7. With BE, CDRstat goes from 0.1 at no actives up
	/// to 0.3 at 4, and drops to 0 above 4.
	/// </summary>
	public void MoveUpdate()
	{
		if (player.RedSmoke)
		{
			player.movementSpeed = (player.baseMovementSpeed + LastChance() + AAMovement() + AAMovement2() + RokorziumMovement() + OverheatingMS()) * 0.7f;
		}
		else
		{
			player.movementSpeed = player.baseMovementSpeed + LastChance() + AAMovement() + AAMovement2() + RokorziumMovement() + OverheatingMS();
		}

		if (BE)
		{
			if (SteamAchievements.script.usedUtil[2] == false && SaveGame.instance.skillsUsed[23] == false)
			{

				SaveGame.instance.skillsUsed[23] = true;
				PlayerPrefs.SetInt("BE", SaveGame.instance.skillsUsed[23] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(23);
			}
			if (ActiveCount == 0)
			{
				CDRstat = 0.1f;
			}
			else if (ActiveCount == 1)
			{
				CDRstat = 0.15f;
			}
			else if (ActiveCount == 2)
			{
				CDRstat = 0.2f;
			}
			else if (ActiveCount == 3)
			{
				CDRstat = 0.25f;
			}
			else if (ActiveCount == 4)
			{
				CDRstat = 0.3f;
			}
			else if (ActiveCount > 4)
			{
				CDRstat = 0f;
			}
		}
	}
	IEnumerator WaitFor8Seconds()
	{
		yield return new WaitForSeconds(8f);
	}
	/// <summary>
	/// At 15 stacks, adds 25% of noncritdamage and plays the sound once per build-up. At exactly 14
	/// it holds OHTimer at 3 and shows OverHeating, then returns 0. Below 14 it re-arms the sound.
	/// </summary>
	public float Overheating()
	{
		if (OH)
		{
			if (SteamAchievements.script.usedPower[1] == false && SaveGame.instance.skillsUsed[42] == false)
			{

				SaveGame.instance.skillsUsed[42] = true;
				PlayerPrefs.SetInt("OH", SaveGame.instance.skillsUsed[42] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(42);
			}
			player.goOH.SetActive(true);
			if (OHStacks > 14)
			{
				if (OHPost == false)
				{
					AkSoundEngine.PostEvent("Play_OH", this.gameObject);
					OHPost = true;

				}
				float OHFinalNum = (player.noncritdamage * 0.25f);
				Debug.Log(OHFinalNum);
				return OHFinalNum;
			}
			else if (OHStacks == 14)
			{
				OHTimer = 3f;
				OverHeating.SetActive(true);
			}
			else if (OHStacks < 14)
			{
				OHPost = false;
				return 0f;
			}
		}
		else
		{
			player.goOH.SetActive(false);
			return 0;
		}
		return 0;
	}
	/// <summary>
	/// Slows by 5% of base speed while OHTimer is not negative.
	/// </summary>
	public float OverheatingMS()
	{
		if (OH)
		{
			if (OHTimer >= 0f)
			{
				return player.baseMovementSpeed * (-0.05f);
			}
			return 0f;
		}
		return 0f;
	}
	bool OHPost;
	/// <summary>
	/// Activates the two extra firing points and records TB's first use.
	/// </summary>
	public void TripleBarrage()
	{
		if (TB)
		{
			TriBFiringLocs[0].SetActive(true);
			TriBFiringLocs[1].SetActive(true);
			if (SteamAchievements.script.usedPower[17] == false && SaveGame.instance.skillsUsed[58] == false)
			{

				SaveGame.instance.skillsUsed[58] = true;
				PlayerPrefs.SetInt("TB", SaveGame.instance.skillsUsed[58] ? 1 : 0);
				SteamAchievements.script.UseAllSkills(58);
			}
		}
	}
	/// <summary>
	/// JoAT adds 0.3 critical damage and 10 critical chance; DH adds 0.15 and 50.
	/// </summary>
	public float JackofAllTradesD()
	{
		if (JoAT)
		{
			return 0.3f;
		}
		return 0f;
	}

	public float JackofAllTradesC()
	{
		if (JoAT)
		{
			return 10f;
		}
		return 0f;
	}
	public float DataHackC()
	{
		// Records the first DH use while DH is equipped.
		if (DH && SteamAchievements.script.usedPower[4] == false && SaveGame.instance.skillsUsed[45] == false)
		{

			SaveGame.instance.skillsUsed[45] = true;
			PlayerPrefs.SetInt("DH", SaveGame.instance.skillsUsed[45] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(45);
		}
		if (DH)
		{
			return 50f;
		}
		return 0f;
	}
	public float DataHackD()
	{
		if (DH)
		{
			return 0.15f;
		}
		return 0f;
	}
	/// <summary>
	/// Fires one blade from the bullet spawn point and uses one stored charge.
	/// </summary>
	public void DoomBlades()
	{
		if (SteamAchievements.script.usedPower[12] == false && SaveGame.instance.skillsUsed[53] == false)
		{

			SaveGame.instance.skillsUsed[53] = true;
			PlayerPrefs.SetInt("DB", SaveGame.instance.skillsUsed[53] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(53);
		}
		Instantiate(DoomBladeSpawnable, player.bulletSpawnPoint.transform.position, player.bulletSpawnPoint.transform.rotation);
		DBCount -= 1;
	}

	/// <summary>
	/// Waits until the end of the frame, then spawns the cell as a child of the player.
	/// </summary>
	IEnumerator CoolingCell()
	{
		if (SteamAchievements.script.usedUtil[7] == false && SaveGame.instance.skillsUsed[28] == false)
		{

			SaveGame.instance.skillsUsed[28] = true;
			PlayerPrefs.SetInt("CC", SaveGame.instance.skillsUsed[28] ? 1 : 0);
			SteamAchievements.script.UseAllSkills(28);
		}
		yield return new WaitForEndOfFrame ();
		Instantiate(CoolingCellObject, gameObject.transform);
		AkSoundEngine.PostEvent("Play_CC", gameObject);
	}

	/// <summary>
	/// For example, base 5 with JoAT and DH equipped gives 65.
	/// </summary>
	public void CriticalChanceUpdate()
	{
		player.criticalChance = player.baseCriticalChance + JackofAllTradesC() + DataHackC();
	}
	public void CriticalDamageUpdate()
	{
		player.criticalDamage = player.baseCriticalDamage + JackofAllTradesD() + DataHackD();
	}
}
