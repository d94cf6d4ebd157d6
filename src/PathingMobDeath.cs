/*
 * Applies each damage source that touches the pathing mob to its parent PathingMobScript, choosing
 * the effect by the collider's tag. Start caches the parent script and the player's Player and
 * Skills components, which OnTriggerEnter uses for player bullets and skill effects. Afterburner
 * contact only raises a flag, which Update turns into damage every 0.1 seconds until OnTriggerExit
 * clears it. Trip mine explosions start a coroutine that deals four hits one second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collision specific for the Pathing Mob prefab
/// </summary>
public class PathingMobDeath : MonoBehaviour
{
    private PathingMobScript baseScript;
    private Shoot bulletScript;
    private Player playerScript;
    private Skills skillsScript;
    private SonicRifts riftScript;
    private bool inBurner;
    private float burnerTimer = 0.1f;

    private void Start()
    {
        baseScript = GetComponentInParent<PathingMobScript>();

        GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
        playerScript = playerGO.GetComponent<Player>();
        skillsScript = playerGO.GetComponent<Skills>();
    }

    private void Update()
    {
        // Resetting the timer to 0.1 instead of adding to it allows at most one tick per frame.
        // With player damage 20, survival ticks deal 1 + 2 = 3 (30 per second); otherwise each
        // tick deals (4 + 2) / 10 = 0.6 (6 per second).
        if (inBurner)
        {
            if (GameManager.instance.survival)
            {
                burnerTimer -= Time.deltaTime;

                if (burnerTimer <= 0)
                {
                    baseScript.ApplyDamage(1 + playerScript.damage * 0.1f);
                    burnerTimer = 0.1f;
                }
            }
            else
            {
                burnerTimer -= Time.deltaTime;

                if (burnerTimer <= 0)
                {
                    baseScript.ApplyDamage((4 + playerScript.damage * 0.1f) / 10);
                    burnerTimer = 0.1f;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Contact damage and self-destruct are separate flags on the mob, so both, either or
            // neither can happen.
            if (baseScript.damageOnCollision)
            {
                playerScript = other.GetComponent<Player>();
                playerScript.ApplyDamage(baseScript.collisionDamage);
            }

            if (baseScript.dieOnCollision)
            {
                baseScript.Death();
            }
        }
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // With LS the bullet pierces: it stays active, stops colliding with this mob, and
            // keeps only 20% of its damage for later targets.
            if (skillsScript.LS)
            {
                // Marks skill 48 (LS) as used only once, keeping the save flag, PlayerPrefs and the
                // achievement call in step.
                if (!SteamAchievements.script.usedPower[7] && !SaveGame.instance.skillsUsed[48])
                {
                    SaveGame.instance.skillsUsed[48] = true;
                    PlayerPrefs.SetInt("LS", SaveGame.instance.skillsUsed[48] ? 1 : 0);

                    SteamAchievements.script.UseAllSkills(48);
                }

                // Stops this same bullet from triggering on this mob again as it passes through.
                Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), other.gameObject.GetComponent<Collider>());

                if (GameManager.instance.survival)
                {
                    GameEvents.current.SurvivalEnemyHit();
                }

                bulletScript = other.GetComponent<Shoot>();
                // This mob takes the bullet's full damage; the 20% reduction below only affects
                // later mobs, so 50 becomes 10 and then 2.
                baseScript.ApplyDamage(bulletScript.bulletDamage);

                // These single-use flags are cleared after firing, so only the first hit after one
                // is set triggers the heal or extra attack.
                if (skillsScript.VRhealAttack)
                {
                    skillsScript.VRHealAttack(bulletScript.bulletDamage);
                    skillsScript.VRhealAttack = false;
                }

                if (skillsScript.PSChealAttack)
                {
                    skillsScript.PSCHealAttack();
                    skillsScript.PSChealAttack = false;
                }

                if (skillsScript.AAattack2)
                {
                    skillsScript.AAAttack2();
                    skillsScript.AAattack2 = false;
                }
                // Each hit adds a stack and restarts its countdown, to 5, to 7 or to the AoV base
                // value.
                if (skillsScript.AU)
                {
                    skillsScript.AddStack();
                    skillsScript.attackAUCountDown = 5;
                }

                if (skillsScript.O)
                {
                    skillsScript.AddOStack();
                    skillsScript.attackOCountDown = 7;
                }
                if (skillsScript.AoV)
                {
                    skillsScript.AddAoVStack();
                    skillsScript.attackAoVCountDown = skillsScript.baseAttackAoVCountDown;
                }

                // Skill 46 is recorded at most once, as with LS above, while a blitz collider is
                // spawned at this mob on every hit.
                if (skillsScript.LB)
                {
                    if (!SteamAchievements.script.usedPower[5] && !SaveGame.instance.skillsUsed[46])
                    {
                        SaveGame.instance.skillsUsed[46] = true;
                        PlayerPrefs.SetInt("LB", SaveGame.instance.skillsUsed[46] ? 1 : 0);

                        SteamAchievements.script.UseAllSkills(46);
                    }
                    Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
                }

                if (skillsScript.Co)
                {
                    // Shield grows by 5 for every bullet hit, with no cap applied here.
                    playerScript.shield += 5;
                }

                bulletScript.bulletDamage = bulletScript.bulletDamage * 0.2f;
                Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);
            }

            else
            {
                // Normal bullets give the same damage and skill effects but are disabled on hit
                // instead of piercing.
                if (GameManager.instance.survival)
                {
                    GameEvents.current.SurvivalEnemyHit();
                }

                bulletScript = other.GetComponent<Shoot>();
                baseScript.ApplyDamage(bulletScript.bulletDamage);

                if (skillsScript.VRhealAttack)
                {
                    skillsScript.VRHealAttack(bulletScript.bulletDamage);
                    skillsScript.VRhealAttack = false;
                }

                if (skillsScript.PSChealAttack)
                {
                    skillsScript.PSCHealAttack();
                    skillsScript.PSChealAttack = false;
                }

                if (skillsScript.AAattack2)
                {
                    skillsScript.AAAttack2();
                    skillsScript.AAattack2 = false;
                }

                if (skillsScript.AU)
                {
                    skillsScript.AddStack();
                    skillsScript.attackAUCountDown = 5;
                }

                if (skillsScript.O)
                {
                    skillsScript.AddOStack();
                    skillsScript.attackOCountDown = 7;
                }

                if (skillsScript.AoV)
                {
                    skillsScript.AddAoVStack();
                    skillsScript.attackAoVCountDown = skillsScript.baseAttackAoVCountDown;
                }

                if (skillsScript.LB)
                {
                    if (!SteamAchievements.script.usedPower[5] && !SaveGame.instance.skillsUsed[46])
                    {
                        SaveGame.instance.skillsUsed[46] = true;
                        PlayerPrefs.SetInt("LB", SaveGame.instance.skillsUsed[46] ? 1 : 0);

                        SteamAchievements.script.UseAllSkills(46);
                    }
                    Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
                }

                if (skillsScript.Co)
                {
                    playerScript.shield += 5;
                }

                Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);
                other.gameObject.SetActive(false);

            }
        }
        if (other.gameObject.CompareTag("SonicRifts"))
        {
            riftScript = other.GetComponent<SonicRifts>();
            baseScript.ApplyDamage(riftScript.pulseDamage);
        }

        // The Armada ship takes the mob's collision damage; the mob itself is not harmed in this
        // branch.
        if (other.gameObject.CompareTag("Armada"))
        {
            ArmadaShip armScript = other.GetComponent<ArmadaShip>();
            armScript.ApplyDamage(baseScript.collisionDamage);
        }

        if (other.gameObject.CompareTag("DoomBlade"))
        {
            DoomBlades doomBlades = other.GetComponent<DoomBlades>();
            baseScript.ApplyDamage(doomBlades.damage);

            // Sets the player's doom blade countdown to 0.75 on every blade hit.
            skillsScript.DBCountDownTimer = 0.75f;
        }

        if (other.gameObject.CompareTag("Afterburner"))
        {
            inBurner = true;
            // Resetting the timer makes the first burn tick land 0.1 seconds after entry.
            burnerTimer = 0.1f;
        }

        if (other.gameObject.CompareTag("LashingBlitz"))
        {
            // Lashing blitz deals 75% of player damage, so 20 gives 15.
            baseScript.ApplyDamage(playerScript.damage * 0.75f);
        }

        if (other.gameObject.CompareTag("TripMine"))
        {
            // The mob only sets off the mine here; damage comes through the TripMineExplosion tag.
            other.gameObject.GetComponent<TripMine>().SpawnExplosion();
        }

        if (other.gameObject.CompareTag("TripMineExplosion"))
        {
            // Each explosion entry starts its own coroutine, so overlapping explosions stack their
            // damage.
            StartCoroutine(TripMineDmg());
        }

        if (other.gameObject.CompareTag("ReactorRetaliation"))
        {
            // A flat 10 plus 10% of player damage for each contact.
            baseScript.ApplyDamage(10 + playerScript.damage * 0.1f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Afterburner"))
        {
            // Leaving the afterburner stops the ticks and rearms the timer.
            inBurner = false;
            burnerTimer = 0.1f;
        }
    }

    private IEnumerator TripMineDmg()
    {
        // Damage is fixed at the start: each hit is (2d + 40) / 4, four hits over three seconds,
        // for 2d + 40 in total, so d = 10 gives 15 per hit and 60 overall. Deactivating the mob
        // stops the coroutine and drops any remaining hits.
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
