/*
 * Applies the player's skill hits and status effects to the enemy whose BaseMobScript,
 * NavMeshAgent and Rigidbody it finds through GetComponentInParent. OnTriggerEnter works out what
 * touched the mob from the collider's tag. It then deals damage at once, sets flags and status
 * timers, or starts a coroutine that deals delayed or split damage. OnTriggerStay and
 * OnTriggerExit set and clear the flags for the zones the mob is inside. Update reads those flags
 * on fixed tick intervals, counts down the status timers, and clears the matching BaseMobScript
 * flag when each timer runs out. Start must run before any of this, because the player, skills and
 * save references are looked up only there, and only outside build index 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaseMobDeath : MonoBehaviour
{
    BaseMobScript baseScript;
    UnityEngine.AI.NavMeshAgent agent;
    Shoot bulletScript;
    Player playerScript;
    Skills skillsScript;
    SaveGame saveScript;
    JsonStatsManager.Stats JsonScript;
    SonicRifts riftScript;
    TimeCapsule TCScript, TCScript2;
    SonicRifts SRScript;
    GatlingGun GGScript;
    Eye ESScript;
    bool inBurner;
    /// <summary>
    /// The six status timers (weak, blight, slow, fear, immobile, chill) count down in Update and
    /// clear their BaseMobScript flag after passing below zero. Effects add to them with +=, so
    /// repeated hits stack the duration. tcTimer, srTimer, GGTimer, ESTimer and EDTimer are instead
    /// tick gates for zone damage. They keep falling below zero while idle, so the first tick fires
    /// as soon as the zone flag is set.
    /// </summary>
    public float tcTimer, tcTimer2, srTimer, GGTimer, ESTimer, EDTimer, weakTimer, blightTimer,
        slowTimer, fearTimer, immobileTimer, chillTimer;
    public Rigidbody rbbody;
    ObjectPooling objectPooling;

    /// <summary>
    /// perfect, srTrue, GGTrue, ES and ED mark that the mob is inside a zone, and Update polls
    /// them. CDD and LBB block a second damage pass for a few frames. LBB0–LBB4 record which of the
    /// five LashingBlitzS2-tagged colliders touched the mob. CC is held true by the CoolCell
    /// coroutine.
    /// </summary>
    public bool perfect, perfect2, srTrue, GGTrue, ES, ED, CDD, LBB,
        LBB0, LBB1, LBB2, LBB3, LBB4, CC, Nano2, VZ2, SSApplied;
    /// <summary>
    /// AcidPrimeStacks limits armour shredding to five applications. VZStacks and SSStacks gate the
    /// VZObject and SSObject spawns on bullet hits.
    /// </summary>
    public int OHS, VZStacks, AcidPrimeStacks, SSStacks;
    public bool SSTarget;



    /// <summary>
    /// GetComponentInParent also searches this object, so these components may sit on it or on an
    /// ancestor. playerScript, skillsScript and saveScript stay unset in build index 0, so every
    /// path that reads them relies on running in a later scene.
    /// </summary>
    void Start()
    {
        objectPooling = ObjectPooling.instance;
        baseScript = GetComponentInParent<BaseMobScript>();
        agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            var tempPlayer = GameObject.FindGameObjectWithTag("Player");
            playerScript = tempPlayer.GetComponent<Player>();
            skillsScript = tempPlayer.GetComponent<Skills>();
            saveScript = GameObject.Find("SaveManager").GetComponent<SaveGame>();
        }

        rbbody = GetComponentInParent<Rigidbody>();
    }

    private void Update()
    {
        // Each status timer follows the same pattern: it counts down while positive, and on the
        // first frame it is negative it snaps to 0 and clears the flag. For example, weakTimer
        // 0.75 at 60 fps goes slightly negative after about 45 frames, and the next frame clears
        // weakened. A timer sitting at exactly 0 neither counts nor clears, so a flag set without
        // adding time stays set.
        if(weakTimer < 0)
        {
            weakTimer = 0;
            baseScript.weakened = false;
        }
        else if(weakTimer > 0)
            weakTimer -= Time.deltaTime; 
        if (slowTimer < 0)
        {
            slowTimer = 0;
            baseScript.slowed = false;
        }
        else if (slowTimer > 0)
            slowTimer -= Time.deltaTime; 
        if (fearTimer < 0)
        {
            fearTimer = 0;
            baseScript.feared = false;
        }
        else if (fearTimer > 0)
            fearTimer -= Time.deltaTime;        
        if (immobileTimer< 0)
        {
            immobileTimer = 0;
            baseScript.immboilized = false;
        }
        else if (immobileTimer > 0)
            immobileTimer -= Time.deltaTime;        
        if (chillTimer < 0)
        {
            chillTimer = 0;
            baseScript.chilled = false;
        }
        else if (chillTimer > 0)
            chillTimer -= Time.deltaTime;        
        if (blightTimer < 0)
        {
            blightTimer = 0;
            baseScript.blighted = false;
        }
        else if (blightTimer > 0)
            blightTimer -= Time.deltaTime;

        // This block is skipped in build index 0 because skillsScript is only assigned in other
        // scenes.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            // While the skill's VZ cooldown is running, the stacks reset to 0. The bullet-hit
            // branch needs VZStacks == 0 as well as VZ2 false.
            if (skillsScript.attackVZCountDown > 0)
            {
                VZStacks = 0;
            }
            if (skillsScript.isTimeCap)
            {
                // FindGameObjectWithTag returns null once the capsule is gone (it lives 8 s, the
                // flag 8.5 s); the null check that follows then clears perfect.
                TCScript = GameObject.FindGameObjectWithTag("TimeCapsule")?.GetComponent<TimeCapsule>();
                // Ticks once per second. Each tick is a TimeCapsuleDMG2 run that spreads its
                // damage over the next second in four quarters.
                if (perfect == true && tcTimer <= 0)
                {
                    StartCoroutine("TimeCapsuleDMG2");
                    tcTimer = 1f;
                }
                if (TCScript == null)
                {
                    perfect = false;
                }
            }
            if (skillsScript.riftParticle == true)
            {
                // The rift is looked up by tag every frame, and a missing rift clears srTrue.
                // Ticks are 0.5 s apart, and each SRDMG lands 0.1 s after it starts.
                SRScript = GameObject.FindGameObjectWithTag("SonicRifts")?.GetComponent<SonicRifts>();
                if (srTrue == true && srTimer <= 0)
                {
                    StartCoroutine("SRDMG");
                    srTimer = 0.5f;
                }
                if (SRScript == null)
                {
                    srTrue = false;
                }
            }
            // Ticks every 0.1 s. Damage arrives as a new GGDMG coroutine each tick, so the mob
            // takes about ten GGDMG hits per second while GGTrue holds.
            if (skillsScript.GGActive == true && GGTrue == true && GGTimer <= 0)
            {
                StartCoroutine("GGDMG");
                GGTimer = 0.1f;
            }
            if (skillsScript.ES)
            {
                // ES is cleared as soon as a tick starts, and OnTriggerStay sets it again while
                // the mob stays in the EyeofSauron collider. The result is one ESDMG per second
                // for as long as the mob remains inside.
                if (ES == true && ESTimer <= 0)
                {
                    StartCoroutine("ESDMG");
                    ESTimer = 1f;
                    ES = false;
                }
                else if (ESScript == null)
                {
                    ES = false;
                }
            }
            if (skillsScript.FA == true)
            {
                // Any frame that does not tick clears ED. A tick therefore needs ED freshly set by
                // OnTriggerStay on a frame when EDTimer has already run out. Each tick also spawns
                // AfterburnerCollider as a child of this object.
                if (ED == true && EDTimer <= 0)
                {
                    StartCoroutine("EDDMG");
                    EDTimer = 0.25f;
                    Instantiate(skillsScript.AfterburnerCollider, transform.position, transform.rotation, gameObject.transform);
                    ED = false;
                }
                else
                {
                    ED = false;
                }
            }
        }
        // While Nano2 holds, the agent's transform is rotated by the same Euler step every frame,
        // so the mob spins continuously.
        if (Nano2 == true)
        {
            agent.transform.Rotate(-14, -22, -90);
        }
        // The tick gates count down every frame, even outside zones and in scene 0, so their
        // values drift further negative while idle.
        srTimer -= Time.deltaTime;
        GGTimer -= Time.deltaTime;
        tcTimer -= Time.deltaTime;
        tcTimer2 -= Time.deltaTime;
        ESTimer -= Time.deltaTime;
        EDTimer -= Time.deltaTime;
        // While inside an Afterburner collider, damage is applied on its own timer. In survival,
        // with damage 100, each 0.1 s tick is 1 + 10 = 11, about 110 per second. Otherwise each
        // 0.2 s tick is (6 + 18) / 5 = 4.8, about 24 per second.
        if (inBurner)
        {
            if (GameManager.instance.survival == true)
            {

                burnerTimer -= Time.deltaTime;
                if (burnerTimer <= 0f)
                {
                    baseScript.ApplyDamage(1 + playerScript.damage * 0.1f);
                    burnerTimer = 0.1f;
                }
            }
            else
            {

                burnerTimer -= Time.deltaTime;
                if (burnerTimer <= 0f)
                {
                    baseScript.ApplyDamage((6 + playerScript.damage * 0.18f) / 5);
                    burnerTimer = 0.2f;
                }
            }
        }

    }
    /// <summary>
    /// Reset to 0.1 on both entering and leaving an Afterburner, so the first tick of each entry
    /// lands about 0.1 s in.
    /// </summary>
    float burnerTimer = 0.1f;
    public float otherTimer = 10;


    /// <summary>
    /// Each tag is tested with a separate if rather than else-if. A GameObject has one tag, so a
    /// single collider runs one branch.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("CopierFront") == true)
        {
            baseScript.Death();
        }
        if (other.gameObject.CompareTag("Player") == true)
        {
            // With DM, the collision damage is cut by the fraction 0.1 + maxHealth × 0.0005. For
            // example, collisionDamage 20 with maxHealth 200 gives a fraction of 0.2, so the
            // player takes 16.
            if (baseScript.damageOnCollision == true)
            {
                playerScript = other.GetComponent<Player>();
                if (skillsScript.DM == true)
                {
                    // The first time a skill takes effect, its slot in SaveGame.skillsUsed is
                    // marked true, written to PlayerPrefs as 1, and reported through UseAllSkills.
                    // Both guards must be false, so this runs at most once while neither flag is
                    // set. The same block appears for every tracked skill below.
                    if ((SteamAchievements.script.usedVital[8] == false) && SaveGame.instance.skillsUsed[8] == false)
                    {
                        SaveGame.instance.skillsUsed[8] = true;
                        PlayerPrefs.SetInt("DM", SaveGame.instance.skillsUsed[8] ? 1 : 0);
                        SteamAchievements.script.UseAllSkills(8);
                    }
                    playerScript.ApplyDamage((baseScript.collisionDamage) - ((baseScript.collisionDamage) * (0.1f + (playerScript.maxHealth * 0.0005f))));
                }
                else
                {
                    playerScript.ApplyDamage(baseScript.collisionDamage);
                }

            }
            // This sits outside the damageOnCollision check. A dieOnCollision mob dies on any
            // player contact unless the player is invincible, whether or not it dealt damage.
            if ((playerScript.isInvincible == false) && (baseScript.dieOnCollision == true))
            {
                baseScript.Death();
            }
        }
        if (other.gameObject.CompareTag("XV9BOT") == true)
        {
            // With totalStatPoints 10, maxHealth 200 and baseDamage 50, the hit is 10 + 8 + 32 +
            // 10 = 60. Any mob left at 50 health or less is then killed outright.
            baseScript.ApplyDamage(10 + (saveScript.totalStatPoints * 0.8f) + ((playerScript.maxHealth) * 0.16f) + ((playerScript.baseDamage) * 0.2f));
            if (baseScript.currentHealth <= 50)
            {
                baseScript.Death();
            }
        }
        if (other.gameObject.CompareTag("TimeCapsule") == true)
        {
            // perfect stays true until OnTriggerExit, or until Update can no longer find a
            // TimeCapsule-tagged object.
            perfect = true;
            slowTimer += 1.75f;
        }
        if (other.gameObject.CompareTag("EyeofSauron") == true)
        {
            ES = true;
            weakTimer += 3.5f;
        }
        if (other.gameObject.CompareTag("PlayerBullet") == true)
        {
            // Every bullet spawns an AcidPrime at ground height, parented to the mob. The first
            // five hits each add a stack and shred armour by 2 + damage × 0.02, which is 4 per
            // stack at damage 100. The fifth hit both shreds and plays the AP5 sound, as does
            // every hit after it.
            if (skillsScript.LS == true)
            {
                Instantiate(skillsScript.AcidPrime, new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z), playerScript.transform.rotation, baseScript.transform);
                if (AcidPrimeStacks < 5)
                {
                    if ((SteamAchievements.script.usedPower[7] == false) && SaveGame.instance.skillsUsed[48] == false)
                    {
                        SaveGame.instance.skillsUsed[48] = true;
                        PlayerPrefs.SetInt("LS", SaveGame.instance.skillsUsed[48] ? 1 : 0);
                        SteamAchievements.script.UseAllSkills(48);
                    }
                    AcidPrimeStacks++;
                    if (AcidPrimeStacks == 1)
                        AkSoundEngine.PostEvent("Play_AP1", gameObject);
                    if (AcidPrimeStacks == 2)
                        AkSoundEngine.PostEvent("Play_AP2", gameObject);
                    if (AcidPrimeStacks == 3)
                        AkSoundEngine.PostEvent("Play_AP3", gameObject);
                    if (AcidPrimeStacks == 4)
                        AkSoundEngine.PostEvent("Play_AP4", gameObject);
                    baseScript.armour -= 2 + playerScript.damage * 0.02f;
                }
                if (AcidPrimeStacks >= 5)
                    AkSoundEngine.PostEvent("Play_AP5", gameObject);
            }
            if (GameManager.instance.survival == true)
                GameEvents.current.SurvivalEnemyHit();
            bulletScript = other.GetComponent<Shoot>();
            // When the BackF cooldown is ready, the hit deals plain bullet damage and also starts
            // the AfterburnerA damage over time. The cooldown is base × (1 − (CDRstat +
            // passiveCDR)), so a base of 10 with 0.2 + 0.1 reduction becomes 7. The TT bonus is
            // not checked on this hit.
            if (skillsScript.BackF == true && skillsScript.attackABCountDown <= 0)
            {
                baseScript.ApplyDamage(bulletScript.bulletDamage);
                StartCoroutine("AfterburnerA");
                Instantiate(skillsScript.AfterburnerTrailElement, transform.position, transform.rotation, gameObject.transform);
                skillsScript.attackABCountDown = skillsScript.baseAttackABCountDown * (1f - (skillsScript.CDRstat + skillsScript.passiveCDR));
            }
            else
            {
                // The TT/TTT bonus multiplies bullet damage by 1.3 when its cooldown is ready,
                // then restarts the cooldown with the same reduction formula.
                if ((skillsScript.TT == true || skillsScript.TTT == true) && skillsScript.attackTTCountDown <= 0f)
                {
                    if ((SteamAchievements.script.usedPower[9] == false) && SaveGame.instance.skillsUsed[50] == false)
                    {
                        SaveGame.instance.skillsUsed[50] = true;
                        PlayerPrefs.SetInt("TT", SaveGame.instance.skillsUsed[50] ? 1 : 0);
                        SteamAchievements.script.UseAllSkills(50);
                    }
                    baseScript.ApplyDamage(bulletScript.bulletDamage * 1.3f);
                    skillsScript.attackTTCountDown = (skillsScript.baseAttackTTCountDown * (1f - (skillsScript.CDRstat + skillsScript.passiveCDR)));

                }
                else
                {
                    baseScript.ApplyDamage(bulletScript.bulletDamage);
                }
                // Each ordinary hit while BackF is owned takes a full second off its cooldown.
                if (skillsScript.BackF == true)
                {
                    skillsScript.attackABCountDown = skillsScript.attackABCountDown - 1f;
                }
            }

            if (skillsScript.warp == true)
            {
                baseScript.weakened = true;
                weakTimer += 0.75f;
            }
            // These heal and attack procs are one-shot flags: the first bullet to land consumes
            // each one and clears it.
            if (skillsScript.VRhealAttack == true)
            {
                skillsScript.VRHealAttack(bulletScript.bulletDamage);
                skillsScript.VRhealAttack = false;
            }
            if (skillsScript.PSChealAttack == true)
            {
                skillsScript.PSCHealAttack();
                skillsScript.PSChealAttack = false;
            }
            if (skillsScript.AAattack2 == true)
            {
                skillsScript.AAAttack2();
                skillsScript.AAattack2 = false;
            }
            if (skillsScript.SyRe == true)
            {
                skillsScript.SystemRestore();
                skillsScript.SyRecount = skillsScript.SyRecount + 1;
            }

            if (skillsScript.SS == true)
            {
                if ((SteamAchievements.script.usedUtil[20] == false) && SaveGame.instance.skillsUsed[62] == false)
                {
                    SaveGame.instance.skillsUsed[62] = true;
                    PlayerPrefs.SetInt("SS", SaveGame.instance.skillsUsed[62] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(62);
                }
                // SSStacks counts every hit. The SSObject is spawned 6 units below the player and
                // parented to the mob, only on the first stack and only while SSApplied is false.
                // SSTarget set here is cleared by a Slowball hit.
                SSStacks++;
                if (SSStacks == 1 && SSApplied == false)
                {
                    Instantiate(skillsScript.SSObject, new Vector3(playerScript.transform.position.x, playerScript.transform.position.y + -6f, playerScript.transform.position.z), playerScript.transform.rotation, baseScript.transform);
                    SSTarget = true;
                    SSApplied = true;
                }
            }
            // Fires only when the VZ cooldown has gone negative and this mob has no stack and no
            // VZ2 mark. VZ2 is set here, and this class never resets it.
            if (skillsScript.VZ == true && skillsScript.attackVZCountDown < 0 && VZStacks == 0 && VZ2 == false)
            {

                if ((SteamAchievements.script.usedPower[11] == false) && SaveGame.instance.skillsUsed[52] == false)
                {
                    SaveGame.instance.skillsUsed[52] = true;
                    PlayerPrefs.SetInt("VZ", SaveGame.instance.skillsUsed[52] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(52);
                }
                VZStacks = 1;
                VZ2 = true;
                Instantiate(skillsScript.VZObject, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0f, gameObject.transform.position.z), playerScript.transform.rotation, baseScript.transform);
                StartCoroutine("VoltZapDamage");
                skillsScript.attackVZCountDown = (skillsScript.baseAttackVZCountDown * (1f - (skillsScript.CDRstat + skillsScript.passiveCDR)));
            }
            // While DPSlow holds and the mob is alive, fear lasts 1.1 + armour × 0.0125 seconds,
            // so 1.6 s at armour 40. If the mob is already dead, DPcount is set to 14 instead.
            if (skillsScript.DP == true)
            {
                skillsScript.DefensiveProtocol();
                skillsScript.DPcount = skillsScript.DPcount + 1;
                if (skillsScript.DPSlow == true && baseScript.currentHealth > 0)
                {
                    AkSoundEngine.PostEvent("Play_DProtocol", gameObject);
                    baseScript.feared = true;
                    fearTimer += (1.1f + (playerScript.armour * 0.0125f));
                }
                else if (skillsScript.DPSlow == true && baseScript.currentHealth <= 0)
                {
                    skillsScript.DPcount = 14;
                }
            }
            
            if (skillsScript.FiT == true)
            {
                // FrozenInTime() on the skills side is called on every hit. The stun coroutine,
                // cooldown restart, ground marker and sound follow only if FiTStunned is true and
                // the mob still has health.
                skillsScript.FrozenInTime();
                if (skillsScript.FiTStunned == true && baseScript.currentHealth > 0)
                {
                    StartCoroutine("FrozenInTime");
                    skillsScript.attackFiTCountDown = (skillsScript.baseAttackFiTCountDown * (1f - (skillsScript.CDRstat + skillsScript.passiveCDR)));
                    Instantiate(skillsScript.FiTObject, new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), playerScript.transform.rotation, baseScript.transform);
                    AkSoundEngine.PostEvent("Play_FiT", gameObject);
                }
                else if (skillsScript.FiTStunned == true && baseScript.currentHealth <= 0)
                {
                    skillsScript.FiTStunned = true;
                }
            }
            if (skillsScript.KS == true)
            {
                // The KickStarter pattern matches FrozenInTime: KSKnockback must be true and the
                // mob alive for the knockback coroutine, cooldown, marker and sound.
                skillsScript.KickStarter();
                if (skillsScript.KSKnockback == true && baseScript.currentHealth > 0)
                {
                    StartCoroutine("KickStarter");
                    skillsScript.attackKSCountDown = (skillsScript.baseAttackKSCountDown * (1f - (skillsScript.CDRstat + skillsScript.passiveCDR)));
                    Instantiate(skillsScript.KSObj, new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z), playerScript.transform.rotation, baseScript.transform);
                    AkSoundEngine.PostEvent("Play_Kickstarter", gameObject);
                }
                else if (skillsScript.KSKnockback == true && baseScript.currentHealth <= 0)
                {
                    skillsScript.KSKnockback = true;
                }
            }
            if (skillsScript.SShi == true)
            {
                skillsScript.ShellShield();
                skillsScript.SShicount = skillsScript.SShicount + 1;
            }
            // Each proc spends 50 Momentum, so a hit needs at least 50 available. The damage lands
            // through the Momentum coroutine 0.16 s later.
            if (skillsScript.LiS == true && skillsScript.Momentum >= 50 && baseScript.currentHealth > 0)
            {
                if ((SteamAchievements.script.usedUtil[21] == false) && SaveGame.instance.skillsUsed[63] == false)
                {
                    SaveGame.instance.skillsUsed[63] = true;
                    PlayerPrefs.SetInt("LiS", SaveGame.instance.skillsUsed[63] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(63);
                }
                skillsScript.Momentum = skillsScript.Momentum - 50;
                StartCoroutine("Momentum");
                AkSoundEngine.PostEvent("Play_LightSpeed", gameObject);
                Instantiate(skillsScript.LightSpeedObj, transform.position, transform.rotation, gameObject.transform);
            }
            if (skillsScript.AU == true)
            {
                // These stacking skills add a stack on every bullet hit. The countdown is set to a
                // fixed value, not reduced by cooldown reduction, which keeps the stacks alive
                // while hits keep landing.
                skillsScript.AddStack();
                skillsScript.attackAUCountDown = 5f;
            }
            if (skillsScript.O == true)
            {
                skillsScript.AddOStack();
                skillsScript.attackOCountDown = 7f;
            }
            if (skillsScript.AoV == true)
            {
                skillsScript.AddAoVStack();
                skillsScript.attackAoVCountDown = (skillsScript.baseAttackAoVCountDown);
            }
            if (skillsScript.LB == true)
            {
                if ((SteamAchievements.script.usedPower[5] == false) && SaveGame.instance.skillsUsed[46] == false)
                {
                    SaveGame.instance.skillsUsed[46] = true;
                    PlayerPrefs.SetInt("LB", SaveGame.instance.skillsUsed[46] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(46);
                }
                // A LashingBlitzCollider spawns on every hit. isLashBlitz is set back to false
                // before this branch ends, so the VFX branch is skipped only when other code has
                // left it true. LBB marks a hit that spawned the VFX, and the LB coroutine then
                // deals no damage for that pass.
                Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
                if (skillsScript.isLashBlitz == false)
                {
                    Instantiate(skillsScript.LashBlitzVFX, transform.position, transform.rotation);
                    AkSoundEngine.PostEvent("Play_Lashing", gameObject);
                    skillsScript.isLashBlitz = true;
                    LBB = true;
                }
                skillsScript.isLashBlitz = false;
            }
            if (skillsScript.CD == true)
            {
                if ((SteamAchievements.script.usedPower[6] == false) && SaveGame.instance.skillsUsed[47] == false)
                {
                    SaveGame.instance.skillsUsed[47] = true;
                    PlayerPrefs.SetInt("CD", SaveGame.instance.skillsUsed[47] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(47);
                }
                // CDD set here makes the CollateralDamage trigger skip its damage on this mob
                // until the Collateral coroutine clears it five frames later.
                Instantiate(skillsScript.CDCollider, transform.position, transform.rotation);
                if (skillsScript.isCDCollider == false)
                {
                    skillsScript.isCDCollider = true;
                    CDD = true;
                }
                skillsScript.isCDCollider = false;
            }
            // While CoolCell has this enemy marked, each bullet hit takes 0.5 s off many
            // cooldowns.
            if (skillsScript.CC == true && CC == true)
            {
                // CC on this mob is only true during the 6 s the CoolCell coroutine holds it.
                // Cooldowns can be pushed below zero by these subtractions.
                skillsScript.sonicRiftsCooldown -= 0.5f;
                skillsScript.powerSurgeCooldown -= 0.5f;
                skillsScript.PerfectDurabilityCooldown -= 0.5f;
                skillsScript.XV9Cooldown -= 0.5f;
                skillsScript.neonBarrierCooldown -= 0.5f;
                skillsScript.LifelineCooldown -= 0.5f;
                skillsScript.PulseBlastCooldown -= 0.5f;
                skillsScript.CoolingCellCooldown -= 0.5f;
                skillsScript.WarpedVisionsCooldown -= 0.5f;
                skillsScript.RokorziumBeaconCooldown -= 0.5f;
                skillsScript.timeCapsuleCooldown -= 0.5f;
                skillsScript.FireWallCrackerCooldown -= 0.5f;
                skillsScript.enhancedDoomCooldown -= 0.5f;
                skillsScript.GatlingGunCooldown -= 0.5f;
                skillsScript.attackRMCountDown -= 0.5f;
                skillsScript.EyeCooldown -= 0.5f;
                skillsScript.EngineBurstCooldown -= 0.5f;
                skillsScript.AllInCooldown -= 0.5f;
                skillsScript.waveDashCooldown -= 0.5f;
                skillsScript.attackVRCountDown -= 0.5f;
                skillsScript.attackPSCCountDown -= 0.5f;
                skillsScript.attackAA2CountDown -= 0.5f;
                skillsScript.attackCSCountDown -= 0.5f;
                skillsScript.attackFACountDown -= 0.5f;
                skillsScript.attackFiTCountDown -= 0.5f;
                skillsScript.attackKSCountDown -= 0.5f;
                skillsScript.attackFlCountDown -= 0.5f;
                skillsScript.attackVZCountDown -= 0.5f;

            }
            // A sparks effect is taken from the pool by the bullet's sparks prefab name and
            // parented to the mob. The bullet is then deactivated, not destroyed.
            objectPooling.SpawnObjectFromPool(other.gameObject.GetComponent<Shoot>().sparks.name, gameObject.transform.position, gameObject.transform.rotation, this.gameObject.transform);
            other.gameObject.SetActive(false);
        }
        if (other.gameObject.CompareTag("NanoTornado") == true)
        {
            // Direct damage is 95 + 0.45 × damage. The Nano coroutine adds an immobilize of 2.25 s
            // plus 0.24 s per unit of bonus attack rate.
            baseScript.ApplyDamage(95 + (0.45f * playerScript.damage));
            StartCoroutine("Nano");
        }
        if (other.gameObject.CompareTag("SonicRifts") == true)
        {
            srTrue = true;
        }
        if (other.gameObject.CompareTag("GatlingGun") == true)
        {
            GGTrue = true;
        }
        if (other.gameObject.CompareTag("Armada") == true)
        {
            // In this case the mob deals its own collision damage to the ArmadaShip rather than
            // taking damage.
            other.GetComponent<ArmadaShip>().ApplyDamage(baseScript.collisionDamage);
        }
        if (other.gameObject.CompareTag("DoomBlade") == true)
        {
            AkSoundEngine.PostEvent("Play_Doom", gameObject);
            DoomBlades ds = other.GetComponent<DoomBlades>();
            baseScript.ApplyDamage(ds.damage);
            // Each DoomBlade hit deals the blade's damage and resets the skill's DB countdown to
            // 0.75 s.
            skillsScript.DBCountDownTimer = 0.75f;
        }
        if (other.gameObject.CompareTag("Afterburner") == true)
        {
            inBurner = true;
            burnerTimer = 0.1f;

        }
        if (other.gameObject.CompareTag("AllIn") == true)
        {
            AllIn ai = other.GetComponent<AllIn>();
            baseScript.ApplyDamage(ai.damage);
            AkSoundEngine.PostEvent("Play_Doom", gameObject);
        }
        if (other.gameObject.CompareTag("PulseBlast") == true)
        {
            baseScript.ApplyDamage(30 + playerScript.damage * 0.2f + saveScript.totalStatPoints * 3);
            // The knockback overwrites the agent's velocity with the player's forward direction at
            // speed 5.3.
            agent.velocity = playerScript.transform.forward * 5.3f;
        }
        if (other.gameObject.CompareTag("LifeLine") == true)
        {
            baseScript.ApplyDamage(35 + playerScript.maxHealth * 0.065f + playerScript.armour * 0.22f);
            baseScript.feared = true;
            baseScript.weakened = true;
            fearTimer += 3.5f;
            weakTimer += 3.5f;
        }
        if (other.gameObject.CompareTag("SupersonicDash") == true)
        {
            baseScript.ApplyDamage(165 + playerScript.damage * 0.35f);
        }
        if (other.gameObject.CompareTag("RingDash") == true)
        {
            // Damage scales with bonus attack rate: an attackRate 0.5 above base gives 75 + 20 =
            // 95.
            baseScript.ApplyDamage(75 + (playerScript.attackRate - playerScript.baseAttackRate) * 40);
        }
        if (other.gameObject.CompareTag("Flare") == true)
        {
            AkSoundEngine.PostEvent("Play_FFHit", gameObject);
            baseScript.ApplyDamage(27 + playerScript.damage * 0.92f + (playerScript.movementSpeed - playerScript.baseMovementSpeed) * 125);
        }
        if (other.gameObject.CompareTag("Slowball") == true)
        {
            // DT halves every term. With movement speed 0.2 above base, a hit deals 4 + 5 = 9
            // under DT and 8 + 10 = 18 without it. The Slow coroutine then adds 1.5 s of slow.
            if (skillsScript.DT)
            {
                baseScript.ApplyDamage(4 + (playerScript.movementSpeed - playerScript.baseMovementSpeed) * 100 * 0.25f);
            }
            else
            {
                baseScript.ApplyDamage(8 + ((playerScript.movementSpeed - playerScript.baseMovementSpeed) * 100 * 0.5f));
            }
            StartCoroutine("Slow");
            SSTarget = false;
        }
        if (other.gameObject.CompareTag("CoolingCell") == true)
        {
            baseScript.ApplyDamage(15 + (playerScript.damage * 0.05f));
            StartCoroutine("CoolCell");
        }
        if (other.gameObject.CompareTag("LB") == true)
        {
            StartCoroutine("LB");
        }
        if (other.gameObject.CompareTag("LashingBlitzS2") == true)
        {
            LBB0 = true;
        }
        if (other.gameObject.CompareTag("1LashingBlitzS2") == true)
        {
            LBB1 = true;
        }
        if (other.gameObject.CompareTag("2LashingBlitzS2") == true)
        {
            LBB2 = true;
        }
        if (other.gameObject.CompareTag("3LashingBlitzS2") == true)
        {
            LBB3 = true;
        }
        if (other.gameObject.CompareTag("4LashingBlitzS2") == true)
        {
            LBB4 = true;
        }
        if (other.gameObject.CompareTag("CollateralDamage") == true)
        {
            // Without DT, damage uses noncritdamage plus half the on-hit bonus over base damage.
            // With DT, it is half of 8 + damage × 0.18. Either way the Collateral coroutine runs
            // and clears CDD afterward.
            if (CDD == false)
            {
                if (!skillsScript.DT)
                    baseScript.ApplyDamage(8 + (playerScript.noncritdamage * 0.18f) + ((playerScript.OnHitDamage - playerScript.baseDamage) * 0.5f));
                else
                    baseScript.ApplyDamage(0.5f * (8 + (playerScript.damage * 0.18f)));
            }
            StartCoroutine("Collateral");
        }
        if (other.gameObject.CompareTag("NeonBarrier") == true)
        {
            baseScript.ApplyDamage(25f + (playerScript.maxHealth * 0.18f) + (playerScript.armour * 1.1f));
        }
        if (other.gameObject.CompareTag("TripMine") == true)
        {
            other.gameObject.GetComponent<TripMine>().SpawnExplosion();
        }
        if (other.gameObject.CompareTag("TripMineExplosion") == true)
        {
            StartCoroutine("TripMineDmg");
        }
        if (other.gameObject.CompareTag("ReactorRetaliation") == true)
        {
            baseScript.ApplyDamage(15f + (playerScript.damage * 0.12f));
        }
        if (other.gameObject.CompareTag("RocketMayhem"))
        {
            AkSoundEngine.PostEvent("Play_Rocket", gameObject);
            // With LW the crit-chance term is dropped. The rocket is destroyed on its first hit.
            if (!skillsScript.LW)
                baseScript.ApplyDamage(10 + playerScript.damage * 0.25f + playerScript.criticalChance * 0.5f);
            else if (skillsScript.LW)
                baseScript.ApplyDamage(10 + playerScript.damage * 0.25f);
            Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("PowerSurge") == true)
        {
            baseScript.ApplyDamage(playerScript.shield * 1.25f);
        }
        if (other.gameObject.CompareTag("EngineBurst") == true)
        {
            baseScript.ApplyDamage(200 + (playerScript.damage * 2.50f));
        }
    }
    /// <summary>
    /// Stay callbacks keep ES and ED refreshed while the mob remains inside. Update clears both
    /// flags once it starts a tick, so continued overlap is what keeps the ticks coming.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("EyeofSauron") == true)
        {
            ES = true;
            baseScript.weakened = true;           
        }
        if (other.gameObject.CompareTag("ForceDash") == true)
        {
            ED = true;         
        }
    }
    /// <summary>
    /// Leaving a zone clears its flag, so Update stops starting new ticks. Coroutines already
    /// started still finish.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Afterburner") == true)
        {
            inBurner = false;
            burnerTimer = 0.1f;
        }
        if (other.gameObject.CompareTag("TimeCapsule") == true)
        {
            perfect = false;
        }
        if (other.gameObject.CompareTag("SonicRifts") == true)
        {
            srTrue = false;
        }
        if (other.gameObject.CompareTag("GatlingGun") == true)
        {
            GGTrue = false;
        }
        if (other.gameObject.CompareTag("EyeofSauron") == true)
        {
            ES = false;
        }
        if (other.gameObject.CompareTag("ForceDash") == true)
        {
            ED = false;          
        }
    }
    /// <summary>
    /// The hit lands 0.16 s after the proc. With movement speed 0.2 above base, it deals 35 + 35 =
    /// 70, or 35 under DT, and then adds 1.5 s of fear.
    /// </summary>
    IEnumerator Momentum()
    {
        yield return new WaitForSeconds(.16f);
        if (skillsScript.DT)
        {
            baseScript.ApplyDamage(0.5f * (35 + ((playerScript.movementSpeed - playerScript.baseMovementSpeed) * 175)));
        }
        else
        {
            baseScript.ApplyDamage(35 + ((playerScript.movementSpeed - playerScript.baseMovementSpeed) * 175));
        }
        baseScript.feared = true;
        fearTimer += 1.5f;
    }

    /// <summary>
    /// The 2 s weaken is applied before the 0.16 s delay, so the damage itself lands on a weakened
    /// mob. Without LW, the critical damage term is included. DT halves every term: damage 100 with
    /// criticalDamage 1.5 gives 5 + 15 + 22.5 = 42.5, or 21.25 under DT.
    /// </summary>
    IEnumerator VoltZapDamage()
    {
        baseScript.weakened = true;
        weakTimer += 2;
        yield return new WaitForSeconds(0.16f);
        if (skillsScript.LW == true)
        {
            if (skillsScript.DT == true)
            {
                baseScript.ApplyDamage(2.5f + playerScript.damage * 0.075f);
            }
            else
            {
                baseScript.ApplyDamage(5 + playerScript.damage * 0.15f);
            }
        }
        else
        {
            if (skillsScript.DT == true)
            {
                baseScript.ApplyDamage(2.5f + playerScript.damage * 0.075f + playerScript.criticalDamage * 7.5f);
            }
            else
            {
                baseScript.ApplyDamage(5 + playerScript.damage * 0.15f + playerScript.criticalDamage * 15f);
            }
        }
        yield return new WaitForEndOfFrame();
    }
    
    /// <summary>
    /// Slow time stacks with each hit. CC stays true for 6 s after this coroutine starts, which is
    /// the window in which this mob's bullet hits shave the player's cooldowns.
    /// </summary>
    IEnumerator CoolCell()
    {
        baseScript.slowed = true;
        slowTimer += 6f;
        CC = true;
        yield return new WaitForSeconds(6);
        CC = false;
    }
    /// <summary>
    /// The immobilize is 2.25 s plus 0.24 s per unit of attack rate above base.
    /// </summary>
    IEnumerator Nano()
    {
        baseScript.immboilized = true;
        immobileTimer += 2.25f + (playerScript.attackRate - playerScript.baseAttackRate) * 0.24f;
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Skill-use slot 1 is recorded here. The 1.5 s of slow is added one frame later, after the
    /// sound has played.
    /// </summary>
    IEnumerator Slow()
    {
        if ((SteamAchievements.script.usedVital[1] == false) && SaveGame.instance.skillsUsed[1] == false)
        {
            SaveGame.instance.skillsUsed[1] = true;
            PlayerPrefs.SetInt("DP", SaveGame.instance.skillsUsed[1] ? 1 : 0);
            SteamAchievements.script.UseAllSkills(1);
        }
        AkSoundEngine.PostEvent("Play_DProtocol", this.gameObject);
        yield return new WaitForEndOfFrame();
        slowTimer += 1.5f;
        baseScript.slowed = true;
    }
    /// <summary>
    /// The mob is frozen for 3 s straight away, and a frame later takes 10 + totalStatPoints × 2.5,
    /// which is 35 at 10 points, or half that under DT.
    /// </summary>
    IEnumerator FrozenInTime()
    {
        if ((SteamAchievements.script.usedUtil[15] == false) && SaveGame.instance.skillsUsed[36] == false)
        {
            SaveGame.instance.skillsUsed[36] = true;
            PlayerPrefs.SetInt("FiT", SaveGame.instance.skillsUsed[36] ? 1 : 0);
            SteamAchievements.script.UseAllSkills(36);
        }
        baseScript.immboilized = true;
        immobileTimer += 3f;
        yield return new WaitForEndOfFrame();
        if (skillsScript.DT)
        {
            baseScript.ApplyDamage(5 + saveScript.totalStatPoints * 1.25f);
        }
        else
        {
            baseScript.ApplyDamage(10 + saveScript.totalStatPoints * 2.5f);
        }
    }
    /// <summary>
    /// The knockback is applied first and the damage 0.1 s later. With damage 100, criticalDamage
    /// 50 and speed 0.2 above base, it deals 25 + 15 + 20 + 15 = 75, or 37.5 under DT. A
    /// criticalDamage below 30 makes that term negative.
    /// </summary>
    IEnumerator KickStarter()
    {
        if ((SteamAchievements.script.usedUtil[16] == false) && SaveGame.instance.skillsUsed[37] == false)
        {
            SaveGame.instance.skillsUsed[37] = true;
            PlayerPrefs.SetInt("KS", SaveGame.instance.skillsUsed[37] ? 1 : 0);
            SteamAchievements.script.UseAllSkills(37);
        }
        agent.velocity = playerScript.transform.forward * 5.3f;
        yield return new WaitForSeconds(.1f);
        if (skillsScript.DT)
        {
            baseScript.ApplyDamage(0.5f * (25 + playerScript.damage * 0.15f + (playerScript.criticalDamage - 30f) + (playerScript.movementSpeed - playerScript.baseMovementSpeed) * 75f));
        }
        else
        {
            baseScript.ApplyDamage(25 + playerScript.damage * 0.15f + (playerScript.criticalDamage - 30f) + (playerScript.movementSpeed - playerScript.baseMovementSpeed) * 75f);
        }
    }
    /// <summary>
    /// Each tick deals 22 + damage × 0.55 and adds 1 s of weaken. ES is cleared again after 1.1 s.
    /// </summary>
    IEnumerator ESDMG()
    {
        baseScript.ApplyDamage(22 + (playerScript.damage * 0.55f));
        AkSoundEngine.PostEvent("Play_ESTick", this.gameObject);
        baseScript.weakened = true;
        weakTimer += 1f;
        yield return new WaitForSeconds(1.1f);
        ES = false;
    }
    /// <summary>
    /// Damage is a quarter of 40 + damage × 0.25, so 16.25 at damage 100 and applied at once. ED is
    /// cleared about 0.27 s later.
    /// </summary>
    IEnumerator EDDMG()
    {
        float damage = 40 + (playerScript.damage * 0.25f);
        damage = damage / 4;
        baseScript.ApplyDamage(damage);
        yield return new WaitForSeconds(.25f);
        yield return new WaitForSeconds(0.02f);
        ED = false;
    }
    /// <summary>
    /// The base is 25 + totalStatPoints × 3, split into four quarters 0.25 s apart. At 10 points,
    /// that is 13.75 per quarter and 55 per tick, along with 1 s of added slow.
    /// </summary>
    IEnumerator TimeCapsuleDMG2()
    {
        float damage = 25 + (saveScript.totalStatPoints * 3);
        baseScript.slowed = true;
        slowTimer += 1f;
        yield return new WaitForSeconds(0.25f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.25f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.25f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.25f);
        baseScript.ApplyDamage(0.25f * damage);
    }
    /// <summary>
    /// Damage is based on player armour, 20 + armour × 0.45, so 38 at armour 40. It is computed at
    /// start and applied after 0.1 s.
    /// </summary>
    IEnumerator SRDMG()
    {
        float damage = 20 + (playerScript.armour * 0.45f);
        yield return new WaitForSeconds(.1f);
        baseScript.ApplyDamage(damage);
    }
    /// <summary>
    /// Five end-of-frame waits keep CDD set long enough to cover the CollateralDamage trigger from
    /// the same bullet hit.
    /// </summary>
    IEnumerator Collateral()
    {
        AkSoundEngine.PostEvent("Play_CD", this.gameObject);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        CDD = false;
    }
    /// <summary>
    /// The first wait lets the five LashingBlitzS2 sub-colliders mark their flags before the sum is
    /// taken. When LBB is set, all flags are reset and no damage is dealt. Otherwise, at damage 100
    /// without DT, all five flags give 10 + 4 × 7.5 = 40, and DT halves each share.
    /// </summary>
    IEnumerator LB()
    {
        yield return new WaitForEndOfFrame();
        float dmg = 0f;
        if (LBB == true)
        {
            dmg = 0;
            LBB = false;
            LBB0 = false;
            LBB1 = false;
            LBB2 = false;
            LBB3 = false;
            LBB4 = false;
            yield break;
        }
        if (LBB0 == true && skillsScript.DT == false)
            dmg = dmg + playerScript.damage * 0.1f;
        if (LBB0 == true && skillsScript.DT == true)
            dmg = dmg + playerScript.damage * 0.05f;
        if (LBB1 == true && skillsScript.DT == false)
            dmg = dmg + playerScript.damage * 0.075f;
        if (LBB1 == true && skillsScript.DT == true)
            dmg = dmg + playerScript.damage * 0.0375f;
        if (LBB2 == true && skillsScript.DT == false)
            dmg = dmg + playerScript.damage * 0.075f;
        if (LBB2 == true && skillsScript.DT == true)
            dmg = dmg + playerScript.damage * 0.0375f;
        if (LBB3 == true && skillsScript.DT == false)
            dmg = dmg + playerScript.damage * 0.075f;
        if (LBB3 == true && skillsScript.DT == true)
            dmg = dmg + playerScript.damage * 0.0375f;
        if (LBB4 == true && skillsScript.DT == false)
            dmg = dmg + playerScript.damage * 0.075f;
        if (LBB4 == true && skillsScript.DT == true)
            dmg = dmg + playerScript.damage * 0.0375f;
        yield return new WaitForEndOfFrame();
        LBB0 = false;
        LBB1 = false;
        LBB2 = false;
        LBB3 = false;
        LBB4 = false;
        baseScript.ApplyDamage(dmg);
    }
    /// <summary>
    /// Each tick deals a tenth of 80 + maxHealth × 0.1 + damage × 0.5. At maxHealth 200 and damage
    /// 100, that is 150 / 10 = 15, applied 0.1 s after the tick starts.
    /// </summary>
    IEnumerator GGDMG()
    {
        float damage = 80 + (playerScript.maxHealth * 0.1f) + (playerScript.damage * 0.5f);
        damage = damage / 10;
        yield return new WaitForSeconds(.1f);
        baseScript.ApplyDamage(damage);
    }
    
    /// <summary>
    /// Damage is 45 + damage × 0.85, halved under DT, and dealt in four quarters 0.375 s apart,
    /// lasting 1.5 s to match the 1.5 s of blight added at the start. At damage 100, each quarter
    /// is 32.5. The stop sound event ends the loop started here.
    /// </summary>
    IEnumerator AfterburnerA()
    {
        if ((SteamAchievements.script.usedPower[10] == false) && SaveGame.instance.skillsUsed[51] == false)
        {
            SaveGame.instance.skillsUsed[51] = true;
            PlayerPrefs.SetInt("BackF", SaveGame.instance.skillsUsed[51] ? 1 : 0);
            SteamAchievements.script.UseAllSkills(51);
        }
        float damage = 45 + (playerScript.damage * 0.85f);
        if (skillsScript.DT)
        {
            damage = damage / 2;
        }
        blightTimer += 1.5f;
        AkSoundEngine.PostEvent("Play_Afterburner", this.gameObject);
        baseScript.blighted = true;
        yield return new WaitForSeconds(0.375f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.375f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.375f);
        baseScript.ApplyDamage(0.25f * damage);
        yield return new WaitForSeconds(0.375f);
        baseScript.ApplyDamage(0.25f * damage);
        AkSoundEngine.PostEvent("Stop_Afterburner", this.gameObject);
    }
    // Trip mine blast: four equal ticks one second apart, as on the pathing mobs.
    IEnumerator TripMineDmg()
    {
        // At damage 100 each tick is (200 + 40) / 4 = 60, for 240 in total over 3 s.
        float Damage = ((playerScript.damage * 2) + 40) / 4;
        baseScript.ApplyDamage(Damage);
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(Damage);
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(Damage);
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(Damage);
    }

    

}
