/*
 * Runs the stat upgrade panel. It has seven tracks of tier buttons (health, armour, movement, rate
 * of fire, damage, crit chance and crit damage), and buying a tier raises a stat on the Player
 * component, marks the tier in both the Player's flag lists and this object's own tier lists, and
 * saves through JsonStatsManager. Start must run first: it finds the Player, Skills,
 * JsonStatsManager and SkillTree references, reads the point balance from SaveGame.instance, and
 * rebuilds every button's colour and enabled state from the Player's saved flags. Update then
 * keeps colours in step each frame and pulses buyable buttons while points remain. Each TierN
 * method is a button handler that spends one point through UpdateStat, while ClearStats and
 * LoadedWeaponReturnCritDamageStats hand points back. The balance is held both in the local
 * upgradeStats and in SaveGame.instance.statPoints, and totalStatPoints counts spent points so a
 * reset can refund them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// Each track pairs a button list, an increment and a bool tier list that share one index per tier.
/// The handlers index up to 9 directly, so every list here and the matching Player list must hold
/// at least ten entries.
/// </summary>
public class StatsTree : MonoBehaviour
{
    public Button Putv, Triple, LotD, DB, LB, TM, LS;

    //KILL TREE
    public List<Button> healthTree;
    /// <summary>
    /// Added to Player.baseHealth and currentHealth for each health tier bought, and taken back
    /// from baseHealth once per owned tier in ClearStats, so it must keep the same value between
    /// purchase and reset for the base to return to its start.
    /// </summary>
    public float healthUp;
    public List<Button> armourTree;
    /// <summary>
    /// Added to baseArmour per armour tier; ClearStats subtracts it once per owned tier.
    /// </summary>
    public float armourUp;
    public List<Button> movementTree;
    /// <summary>
    /// A multiplier, not an addend: each tier multiplies baseMovementSpeed by it and ClearStats
    /// divides it back out, so three tiers at 1.1 give base × 1.331. It must not be zero, or the
    /// reset would divide by zero.
    /// </summary>
    public float movementUp;
    public List<Button> rateOfFireTree;
    public float fireUp;
    public List<Button> damageTree;
    /// <summary>
    /// Added to baseDamage per damage tier, and also per owned crit-chance tier when
    /// LoadedWeaponReturnCritDamageStats converts that tier.
    /// </summary>
    public float damageUp;

    public List<Button> critChanceTree;
    /// <summary>
    /// Added to baseCriticalChance per crit-chance tier; removed again by ClearStats, or by the
    /// conversion in LoadedWeaponReturnCritDamageStats.
    /// </summary>
    public float cCritUp;
    public List<Button> critDamageTree;
    /// <summary>
    /// Added to baseCriticalDamage per crit-damage tier; every refund path subtracts it once per
    /// owned tier.
    /// </summary>
    public float dCritUp;
    
    /// <summary>
    /// Label rewritten after every change to upgradeStats.
    /// </summary>
    public TextMeshProUGUI statsCount;

    /// <summary>
    /// Local owned-tier flags, index-aligned with healthTree. Start and Update copy true values
    /// into it from Player.healthTree, and each HealthTierN handler checks it to refuse buying a
    /// tier twice. The other tier lists below follow the same rule for their tracks.
    /// </summary>
    public List<bool> healthTiers;
    public List<bool> armourTiers;
    public List<bool> movementTiers;
    public List<bool> rateOfFireTiers;
    public List<bool> damageTiers;
    public List<bool> critChanceTier;
    public List<bool> critDamageTier;

    /// <summary>
    /// Index of the last tier. In Start, a Player flag set at this index stops every "open the next
    /// button" step, which also keeps i + 1 from reaching index 10 when the final tier is owned.
    /// </summary>
    int indexCheck = 9;
    /// <summary>
    /// Player component on the object tagged Player; Start and Update read its tree lists back as
    /// the owned tiers, and its base stats receive every change made here.
    /// </summary>
    Player playerScript;
    /// <summary>
    /// Called after every purchase and reset, so each change is written at once.
    /// </summary>
    JsonStatsManager statsManage;

    /// <summary>
    /// Skills component on the same Player object; the rate-of-fire tiers set its ROF flags, and
    /// its LW flag locks the crit-damage track and changes how crit chance is refunded.
    /// </summary>
    Skills pSkills;

    /// <summary>
    /// Found under this object's parent; only its stat labels are written, and only by
    /// LoadedWeaponReturnCritDamageStats.
    /// </summary>
    SkillTree skillTree;
    /// <summary>
    /// Spendable points as this panel sees them, loaded from SaveGame.instance.statPoints in Start;
    /// every purchase check reads this copy, not the saved one.
    /// </summary>
    int upgradeStats;

    /// <summary>
    /// Resolves references, then rebuilds the panel from saved state in two passes per track. The
    /// first pass greys every button after the first and disables it if any entry in the local tier
    /// list is false. The second greys an unowned, still-enabled button and, for each tier the
    /// Player owns, copies the flag, tints and disables that button and opens the next one.
    /// Example: the Player owns health tiers 0 to 2, so button 0 opens 1, button 1 is then disabled
    /// and opens 2, and so on, until button 3 is the only one left enabled.
    /// </summary>
    void Start()
    {
        // FindGameObjectWithTag gives null when no object has the tag, and GetComponent would then
        // throw, so the scene needs a Player-tagged object carrying both Player and Skills before
        // this runs.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        pSkills = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();
        statsManage = FindObjectOfType<JsonStatsManager>();
        // The balance comes from the save singleton, so SaveGame.instance must already exist when
        // this Start runs.
        upgradeStats = SaveGame.instance.statPoints;

        statsCount.text = "Stats Points: " + upgradeStats;
        // GetComponentInChildren on the parent searches the parent and its active descendants, so
        // the SkillTree may sit on a sibling of this object.
        skillTree = transform.parent.gameObject.GetComponentInChildren<SkillTree>();

        // Button 0 is skipped, so the first tier of the track is never locked here. The inner loop
        // disables button i if any flag in the list is false, not only flag i, so a track with
        // even one unowned tier starts locked past button 0 until the second pass reopens the
        // right button.
        for (int i = 1; i < healthTree.Count; i++)
        {
            // The grey is applied before the enable check, so every button after the first starts
            // grey even when it stays enabled.
            healthTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < healthTiers.Count; j++)
            {
                if (healthTiers[j] == false)
                {
                    healthTree[i].enabled = false;
                }
            }
        }
        
        for (int i = 1; i < armourTree.Count; i++)
        {
            armourTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < armourTiers.Count; j++)
            {
                if (armourTiers[j] == false)
                {
                    armourTree[i].enabled = false;
                }
            }
        }

        for (int i = 1; i < movementTree.Count; i++)
        {
            movementTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < movementTiers.Count; j++)
            {
                if (movementTiers[j] == false)
                {
                    movementTree[i].enabled = false;
                }
            }
        }

        for (int i = 1; i < rateOfFireTree.Count; i++)
        {
            rateOfFireTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < rateOfFireTiers.Count; j++)
            {
                if (rateOfFireTiers[j] == false)
                {
                    rateOfFireTree[i].enabled = false;
                }
            }
        }

        for (int i = 1; i < damageTree.Count; i++)
        {
            damageTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < damageTiers.Count; j++)
            {
                if (damageTiers[j] == false)
                {
                    damageTree[i].enabled = false;
                }
            }
        }

        for (int i = 1; i < critChanceTree.Count; i++)
        {
            critChanceTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < critChanceTier.Count; j++)
            {
                if (critChanceTier[j] == false)
                {
                    critChanceTree[i].enabled = false;
                }
            }
        }

        for (int i = 1; i < critDamageTree.Count; i++)
        {
            critDamageTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < critDamageTier.Count; j++)
            {
                if (critDamageTier[j] == false)
                {
                    critDamageTree[i].enabled = false;
                }
            }
        }

        // Second pass for health. The grey on an unowned, enabled button mostly reaches button 0,
        // since the first pass has already greyed the rest.
        for (int i = 0; i < healthTiers.Count; i++)
        {
            if (healthTiers[i] == false && healthTree[i].enabled == true)
            {
                healthTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            // Indexes Player.healthTree by the local tier index, so the Player list must be at
            // least as long as healthTiers; each owned entry here overrides the first pass.
            if (playerScript.healthTree[i] == true)
            {
                healthTiers[i] = playerScript.healthTree[i];
                // Owned health and armour tiers share this tint, and the handlers use the same
                // value, so a rebuilt panel looks the same as one edited live.
                healthTree[i].image.color = new Color32(154, 255, 112, 255);
                healthTree[i].enabled = false;
                // When the Player owns tier 9, no next button is opened in any iteration, which
                // also keeps the i + 1 step from indexing past the tenth button at i = 9.
                if (playerScript.healthTree[indexCheck] == false)
                {
                    healthTree[i + 1].enabled = true;
                }
            }
        }

        for (int i = 0; i < armourTiers.Count; i++)
        {
            if (armourTiers[i] == false && armourTree[i].enabled == true)
            {
                armourTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            if (playerScript.armourTree[i] == true)
            {
                armourTiers[i] = playerScript.armourTree[i];
                armourTree[i].image.color = new Color32(154, 255, 112, 255);
                armourTree[i].enabled = false;
                
                if (playerScript.armourTree[indexCheck] == false)
                {
                    armourTree[i + 1].enabled = true;
                }
            }
        }

        for (int i = 0; i < movementTiers.Count; i++)
        {
            if (movementTiers[i] == false && movementTree[i].enabled == true)
            {
                movementTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            if (playerScript.movementTree[i] == true)
            {
                movementTiers[i] = playerScript.movementTree[i];
                // Owned movement and rate-of-fire tiers share this tint.
                movementTree[i].image.color = new Color32(61, 255, 229, 255);
                movementTree[i].enabled = false;
                
                if (playerScript.movementTree[indexCheck] == false)
                {
                    movementTree[i + 1].enabled = true;
                }
            }
        }

        for (int i = 0; i < rateOfFireTiers.Count; i++)
        {
            if (rateOfFireTiers[i] == false && rateOfFireTree[i].enabled == true)
            {
                rateOfFireTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            if (playerScript.rateOfFireTree[i] == true)
            {
                rateOfFireTiers[i] = playerScript.rateOfFireTree[i];
                rateOfFireTree[i].image.color = new Color32(61, 255, 229, 255);
                rateOfFireTree[i].enabled = false;
                
                if (playerScript.rateOfFireTree[indexCheck] == false)
                {
                    rateOfFireTree[i + 1].enabled = true;
                }
            }
        }

        for (int i = 0; i < damageTiers.Count; i++)
        {
            if (damageTiers[i] == false && damageTree[i].enabled == true)
            {
                damageTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            if (playerScript.damageTree[i] == true)
            {
                damageTiers[i] = playerScript.damageTree[i];
                // Owned damage, crit-chance and crit-damage tiers share this tint.
                damageTree[i].image.color = new Color32(255, 102, 102, 255);
                damageTree[i].enabled = false;
                
                if (playerScript.damageTree[indexCheck] == false)
                {
                    damageTree[i + 1].enabled = true;
                }
            }
        }
        
        for (int i = 0; i < critChanceTier.Count; i++)
        {
            if (critChanceTier[i] == false && critChanceTree[i].enabled == true)
            {
                critChanceTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            if (playerScript.cCritTree[i] == true)
            {
                critChanceTier[i] = playerScript.cCritTree[i];
                critChanceTree[i].image.color = new Color32(255, 102, 102, 255);
                critChanceTree[i].enabled = false;
                
                if (playerScript.cCritTree[indexCheck] == false)
                {
                    critChanceTree[i + 1].enabled = true;
                }
            }
        }

        for (int i = 0; i < critDamageTier.Count; i++)
        {
            if (critDamageTier[i] == false && critDamageTree[i].enabled == true)
            {
                critDamageTree[i].image.color = new Color32(128, 128, 128, 255);
            }

            // This pass does not check Skills.LW, so crit-damage tiers owned on the Player are
            // restored here even though Update leaves that track alone while LW is set.
            if (playerScript.dCritTree[i] == true)
            {
                critDamageTier[i] = playerScript.dCritTree[i];
                critDamageTree[i].image.color = new Color32(255, 102, 102, 255);
                critDamageTree[i].enabled = false;
                
                if (playerScript.dCritTree[indexCheck] == false)
                {
                    critDamageTree[i + 1].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame. While points remain, unowned enabled buttons pulse between grey and white,
    /// and any tier the Player now owns is tinted, recorded locally and disabled. With no points,
    /// every unowned button is set to plain grey but left enabled; each handler's upgradeStats &gt;
    /// 0 check then blocks buying.
    /// </summary>
    void Update()
    {
        if (upgradeStats > 0)
        {
            for (int i = 0; i < healthTiers.Count; i++)
            {
                if (healthTiers[i] == false && healthTree[i].enabled == true)
                {
                    // Mathf.PingPong(t, 1) climbs from 0 to 1 and back over two seconds, so the
                    // lerp swings grey to white to grey; at t = 1.5 it gives 0.5, midway.
                    // Time.unscaledTime keeps the pulse moving when Time.timeScale is 0.
                    healthTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                if (playerScript.healthTree[i] == true)
                {
                    healthTiers[i] = playerScript.healthTree[i];
                    healthTree[i].image.color = new Color32(154, 255, 112, 255);
                    healthTree[i].enabled = false;
                }
            }

            for (int i = 0; i < armourTiers.Count; i++)
            {
                if (armourTiers[i] == false && armourTree[i].enabled == true)
                {
                    armourTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                if (playerScript.armourTree[i] == true)
                {
                    armourTiers[i] = playerScript.armourTree[i];
                    armourTree[i].image.color = new Color32(154, 255, 112, 255);
                    armourTree[i].enabled = false;
                }
            }

            for (int i = 0; i < movementTiers.Count; i++)
            {
                if (movementTiers[i] == false && movementTree[i].enabled == true)
                {
                    movementTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                if (playerScript.movementTree[i])
                {
                    movementTiers[i] = playerScript.movementTree[i];
                    movementTree[i].image.color = new Color32(61, 255, 229, 255);
                    movementTree[i].enabled = false;
                }
            }

            for (int i = 0; i < rateOfFireTiers.Count; i++)
            {
                if (rateOfFireTiers[i] == false && rateOfFireTree[i].enabled == true)
                {
                    rateOfFireTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                if (playerScript.rateOfFireTree[i] == true)
                {
                    rateOfFireTiers[i] = playerScript.rateOfFireTree[i];
                    rateOfFireTree[i].image.color = new Color32(61, 255, 229, 255);
                    rateOfFireTree[i].enabled = false;
                }
            }

            for (int i = 0; i < damageTiers.Count; i++)
            {
                if (damageTiers[i] == false && damageTree[i].enabled == true)
                {
                    damageTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                if (playerScript.damageTree[i] == true)
                {
                    damageTiers[i] = playerScript.damageTree[i];
                    damageTree[i].image.color = new Color32(255, 102, 102, 255);
                    damageTree[i].enabled = false;
                }
            }

            for (int i = 0; i < critChanceTier.Count; i++)
            {
                if (critChanceTier[i] == false && critChanceTree[i].enabled == true)
                {
                    critChanceTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                }

                // The crit-chance handlers leave their own button enabled, so this sync is what
                // disables a bought crit-chance button while points remain; the tier flag already
                // stops a second purchase.
                if (playerScript.cCritTree[i] == true)
                {
                    critChanceTier[i] = playerScript.cCritTree[i];
                    critChanceTree[i].image.color = new Color32(255, 102, 102, 255);
                    critChanceTree[i].enabled = false;
                }
            }

            // With Skills.LW set, the crit-damage track is left out of both the pulse and the
            // sync, matching the crit-damage handlers, which refuse to buy in that state.
            if (pSkills.LW == false)
            {
                for (int i = 0; i < critDamageTier.Count; i++)
                {
                    if (critDamageTier[i] == false && critDamageTree[i].enabled == true)
                    {
                        critDamageTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.unscaledTime, 1));
                    }

                    if (playerScript.dCritTree[i] == true)
                    {
                        critDamageTier[i] = playerScript.dCritTree[i];
                        critDamageTree[i].image.color = new Color32(255, 102, 102, 255);
                        critDamageTree[i].enabled = false;
                    }
                }
            }
        }
        else
        {
            // Only colours change in this branch. Owned tiers keep their tint because only entries
            // whose local flag is false are greyed.
            for (int i = 0; i < healthTiers.Count; i++)
            {
                if (healthTiers[i] == false)
                {
                    healthTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < armourTiers.Count; i++)
            {
                if (armourTiers[i] == false)
                {
                    armourTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < movementTiers.Count; i++)
            {
                if (movementTiers[i] == false)
                {
                    movementTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < rateOfFireTiers.Count; i++)
            {
                if (rateOfFireTiers[i] == false)
                {
                    rateOfFireTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < damageTiers.Count; i++)
            {
                if (damageTiers[i] == false)
                {
                    damageTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < critChanceTier.Count; i++)
            {
                if (critChanceTier[i] == false)
                {
                    critChanceTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }

            for (int i = 0; i < critDamageTier.Count; i++)
            {
                if (critDamageTier[i] == false)
                {
                    critDamageTree[i].image.color = new Color32(128, 128, 128, 255);
                }
            }
        }
    }

    /// <summary>
    /// Full reset. Every tier is cleared on Player and here, its stat taken back from the Player,
    /// every button is disabled, and then only the first button of each track is reopened. The
    /// spent points are handed back and the result is saved.
    /// </summary>
    public void ClearStats()
    {
        // Loops by the Player list's Count but indexes the local tier and button lists, so all
        // three must be at least that long.
        for (int i = 0; i < playerScript.healthTree.Count; i++)
        {
            if (playerScript.healthTree[i] == true)
            {
                // The subtraction runs only for owned tiers, so the base drops by exactly healthUp
                // times the number of owned tiers.
                playerScript.baseHealth -= healthUp;
            }
            playerScript.healthTree[i] = false;
            healthTiers[i] = false;
            healthTree[i].image.color = new Color32(128, 128, 128, 255);
            healthTree[i].enabled = false;
        }

        // This re-enable is needed because the loop above disabled every button, including the
        // first.
        healthTree[0].enabled = true;

        for (int i = 0; i < playerScript.armourTree.Count; i++)
        {
            if (playerScript.armourTree[i] == true)
            {
                playerScript.baseArmour -= armourUp;
            }
            playerScript.armourTree[i] = false;
            armourTiers[i] = false;
            armourTree[i].image.color = new Color32(128, 128, 128, 255);
            armourTree[i].enabled = false;
        }

        armourTree[0].enabled = true;


        for (int i = 0; i < playerScript.movementTree.Count; i++)
        {
            if (playerScript.movementTree[i] == true)
            {
                // Division undoes the multiplication each owned tier applied; for example, base 5
                // with two tiers at 1.2 is 7.2, and two divisions bring it back to 5, within float
                // rounding.
                playerScript.baseMovementSpeed /= movementUp;
            }
            playerScript.movementTree[i] = false;
            movementTiers[i] = false;
            movementTree[i].image.color = new Color32(128, 128, 128, 255);
            movementTree[i].enabled = false;
        }

        movementTree[0].enabled = true;

        // Rate-of-fire tiers change no numeric stat on the Player, so only the flags, colours and
        // enabled states are reset.
        for (int i = 0; i < playerScript.rateOfFireTree.Count; i++)
        {
            playerScript.rateOfFireTree[i] = false;
            rateOfFireTiers[i] = false;
            rateOfFireTree[i].image.color = new Color32(128, 128, 128, 255);
            rateOfFireTree[i].enabled = false;
        }

        rateOfFireTree[0].enabled = true;

        for (int i = 0; i < playerScript.damageTree.Count; i++)
        {
            if (playerScript.damageTree[i] == true)
            {
                playerScript.baseDamage -= damageUp;
            }
            playerScript.damageTree[i] = false;
            damageTiers[i] = false;
            damageTree[i].image.color = new Color32(128, 128, 128, 255);
            damageTree[i].enabled = false;
        }

        damageTree[0].enabled = true;

        
        for (int i = 0; i < playerScript.cCritTree.Count; i++)
        {
            // Under Loaded Weapon a bought crit-chance tier was turned into damage.
            if (playerScript.cCritTree[i] == true && pSkills.LW)
            {
                playerScript.baseDamage -= damageUp;
            }
            else if (playerScript.cCritTree[i] == true)
            {
                playerScript.baseCriticalChance -= cCritUp;
            }
            playerScript.cCritTree[i] = false;
            critChanceTier[i] = false;
            critChanceTree[i].image.color = new Color32(128, 128, 128, 255);
            critChanceTree[i].enabled = false;
        }

        critChanceTree[0].enabled = true;

        for (int i = 0; i < playerScript.dCritTree.Count; i++)
        {
            if (playerScript.dCritTree[i] == true)
            {
                playerScript.baseCriticalDamage -= dCritUp;
            }
            playerScript.dCritTree[i] = false;
            critDamageTier[i] = false;
            critDamageTree[i].image.color = new Color32(128, 128, 128, 255);
            critDamageTree[i].enabled = false;
        }

        critDamageTree[0].enabled = true;


        // Plays the reset sound on this object before the points are handed back.
        AkSoundEngine.PostEvent("Play_Back", gameObject);

        // totalStatPoints is the tally that UpdateStat builds, so adding it restores every spent
        // point. Example: 2 unspent and 8 spent give 10, and the tally then drops to 0.
        upgradeStats = SaveGame.instance.totalStatPoints + upgradeStats;

        SaveGame.instance.statPoints = upgradeStats;
        SaveGame.instance.totalStatPoints = 0;
        statsCount.text = "Stats Points: " + upgradeStats;

        // Saved after the point counters are updated, so the file holds both the cleared tiers and
        // the refunded balance.
        statsManage.SaveToFile();
    }

    /// <summary>
    /// Shared first step of every purchase. It moves one point out of the spendable balance, in
    /// both the local copy and the save, and into the spent tally that ClearStats refunds. Every
    /// caller checks upgradeStats &gt; 0 before calling.
    /// </summary>
    void UpdateStat()
    {
        SaveGame.instance.statPoints -= 1;
        upgradeStats -= 1;

        SaveGame.instance.totalStatPoints += 1;

        statsCount.text = "Stat Points: " + upgradeStats;

        AkSoundEngine.PostEvent("Play_SkillSound", gameObject);
    }

    

    /// <summary>
    /// Button handler for the first health tier. It checks points and that the tier is unowned,
    /// spends the point, marks the tier on both lists, raises the stat, tints and locks the button,
    /// opens tier 2, then saves. Each TierN handler below follows this order. None checks that the
    /// previous tier is owned, so ordering within a track comes only from which buttons are
    /// enabled.
    /// </summary>
    public void HealthTier1()
    {
        if (upgradeStats > 0 && healthTiers[0] == false)
        {
            UpdateStat();

            healthTiers[0] = true;
            playerScript.healthTree[0] = true;

            // maxHealth is rebuilt from baseHealth every frame (Skills.HealthUpdate); currentHealth
            // rises by the same amount, so the new capacity is filled straight away rather than left empty.
            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;

            healthTree[0].image.color = new Color32(154, 255, 112, 255);
            healthTree[0].enabled = false;
            // Opening the next button lets the player continue the track; Start rebuilds the same
            // state from the Player flags on load.
            healthTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void HealthTier2()
    {
        if (upgradeStats > 0 && healthTiers[1] == false)
        {
            UpdateStat();

            healthTiers[1] = true;
            playerScript.healthTree[1] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[1].image.color = new Color32(154, 255, 112, 255);
            healthTree[1].enabled = false;
            healthTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void HealthTier3()
    {
        if (upgradeStats > 0 && healthTiers[2] == false)
        {
            UpdateStat();

            healthTiers[2] = true;
            playerScript.healthTree[2] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[2].image.color = new Color32(154, 255, 112, 255);
            healthTree[2].enabled = false;
            healthTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void HealthTier4()
    {
        if (upgradeStats > 0 && healthTiers[3] == false)
        {
            UpdateStat();

            healthTiers[3] = true;
            playerScript.healthTree[3] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[3].image.color = new Color32(154, 255, 112, 255);
            healthTree[3].enabled = false;
            healthTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void HealthTier5()
    {
        if (upgradeStats > 0 && healthTiers[4] == false)
        {
            UpdateStat();

            healthTiers[4] = true;
            playerScript.healthTree[4] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[4].image.color = new Color32(154, 255, 112, 255);
            healthTree[4].enabled = false;
            healthTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void HealthTier6()
    {
        if (upgradeStats > 0 && healthTiers[5] == false)
        {
            UpdateStat();

            healthTiers[5] = true;
            playerScript.healthTree[5] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;

            healthTree[5].image.color = new Color32(154, 255, 112, 255);
            healthTree[5].enabled = false;
            healthTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void HealthTier7()
    {
        if (upgradeStats > 0 && healthTiers[6] == false)
        {
            UpdateStat();

            healthTiers[6] = true;
            playerScript.healthTree[6] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[6].image.color = new Color32(154, 255, 112, 255);
            healthTree[6].enabled = false;
            healthTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void HealthTier8()
    {
        if (upgradeStats > 0 && healthTiers[7] == false)
        {
            UpdateStat();

            healthTiers[7] = true;
            playerScript.healthTree[7] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[7].image.color = new Color32(154, 255, 112, 255);
            healthTree[7].enabled = false;
            healthTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void HealthTier9()
    {
        if (upgradeStats > 0 && healthTiers[8] == false)
        {
            UpdateStat();

            healthTiers[8] = true;
            playerScript.healthTree[8] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[8].image.color = new Color32(154, 255, 112, 255);
            healthTree[8].enabled = false;
            healthTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    /// <summary>
    /// Last health tier: there is no following button to open, since each track ends at index 9.
    /// </summary>
    public void HealthTier10()
    {
        if (upgradeStats > 0 && healthTiers[9] == false)
        {
            UpdateStat();

            healthTiers[9] = true;
            playerScript.healthTree[9] = true;

            playerScript.baseHealth += healthUp;
            playerScript.currentHealth += healthUp;
            

            healthTree[9].image.color = new Color32(154, 255, 112, 255);
            healthTree[9].enabled = false;

            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Armour tiers raise only baseArmour; there is no current value to top up as there is with
    /// health.
    /// </summary>
    public void ArmorTier1()
    {
        if (upgradeStats > 0 && armourTiers[0] == false)
        {
            UpdateStat();

            armourTiers[0] = true;
            playerScript.armourTree[0] = true;

            playerScript.baseArmour += armourUp;
            
            armourTree[0].image.color = new Color32(154, 255, 112, 255);
            armourTree[0].enabled = false;
            armourTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ArmorTier2()
    {
        if (upgradeStats > 0 && armourTiers[1] == false)
        {
            UpdateStat();

            armourTiers[1] = true;
            playerScript.armourTree[1] = true;

            playerScript.baseArmour += armourUp;
            
            
            armourTree[1].image.color = new Color32(154, 255, 112, 255);
            armourTree[1].enabled = false;
            armourTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ArmorTier3()
    {
        if (upgradeStats > 0 && armourTiers[2] == false)
        {
            UpdateStat();

            armourTiers[2] = true;
            playerScript.armourTree[2] = true;

            playerScript.baseArmour += armourUp;
            
            
            armourTree[2].image.color = new Color32(154, 255, 112, 255);
            armourTree[2].enabled = false;
            armourTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ArmorTier4()
    {
        if (upgradeStats > 0 && armourTiers[3] == false)
        {
            UpdateStat();

            armourTiers[3] = true;
            playerScript.armourTree[3] = true;

            playerScript.baseArmour += armourUp;
            armourTree[3].image.color = new Color32(154, 255, 112, 255);
            armourTree[3].enabled = false;
            armourTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ArmorTier5()
    {
        if (upgradeStats > 0 && armourTiers[4] == false)
        {
            UpdateStat();

            armourTiers[4] = true;
            playerScript.armourTree[4] = true;

            playerScript.baseArmour += armourUp;
            
            
            armourTree[4].image.color = new Color32(154, 255, 112, 255);
            armourTree[4].enabled = false;
            armourTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ArmorTier6()
    {
        if (upgradeStats > 0 && armourTiers[5] == false)
        {
            UpdateStat();

            armourTiers[5] = true;
            playerScript.armourTree[5] = true;

            playerScript.baseArmour += armourUp;
            

            armourTree[5].image.color = new Color32(154, 255, 112, 255);
            armourTree[5].enabled = false;
            armourTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ArmorTier7()
    {
        if (upgradeStats > 0 && armourTiers[6] == false)
        {
            UpdateStat();

            armourTiers[6] = true;
            playerScript.armourTree[6] = true;

            playerScript.baseArmour += armourUp;
            
            armourTree[6].image.color = new Color32(154, 255, 112, 255);
            armourTree[6].enabled = false;
            armourTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ArmorTier8()
    {
        if (upgradeStats > 0 && armourTiers[7] == false)
        {
            UpdateStat();

            armourTiers[7] = true;
            playerScript.armourTree[7] = true;

            playerScript.baseArmour += armourUp;
            armourTree[7].image.color = new Color32(154, 255, 112, 255);
            armourTree[7].enabled = false;
            armourTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ArmorTier9()
    {
        if (upgradeStats > 0 && armourTiers[8] == false)
        {
            UpdateStat();

            armourTiers[8] = true;
            playerScript.armourTree[8] = true;

            playerScript.baseArmour += armourUp;
            armourTree[8].image.color = new Color32(154, 255, 112, 255);
            armourTree[8].enabled = false;
            armourTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ArmorTier10()
    {
        if (upgradeStats > 0 && armourTiers[9] == false)
        {
            UpdateStat();

            armourTiers[9] = true;
            playerScript.armourTree[9] = true;

            playerScript.baseArmour += armourUp;

            armourTree[9].image.color = new Color32(154, 255, 112, 255);
            armourTree[9].enabled = false;

            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Movement tiers multiply, so each tier adds more absolute speed than the one before; with
    /// base 4 and movementUp 1.25, tier 1 gives 5 and tier 2 gives 6.25.
    /// </summary>
    public void MovementTier1()
    {
        if (upgradeStats > 0 && movementTiers[0] == false)
        {
            UpdateStat();

            movementTiers[0] = true;
            playerScript.movementTree[0] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[0].image.color = new Color32(61, 255, 229, 255);
            movementTree[0].enabled = false;
            movementTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void MovementTier2()
    {
        if (upgradeStats > 0 && movementTiers[1] == false)
        {
            UpdateStat();

            movementTiers[1] = true;
            playerScript.movementTree[1] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[1].image.color = new Color32(61, 255, 229, 255);
            movementTree[1].enabled = false;
            movementTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void MovementTier3()
    {
        if (upgradeStats > 0 && movementTiers[2] == false)
        {
            UpdateStat();

            movementTiers[2] = true;
            playerScript.movementTree[2] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[2].image.color = new Color32(61, 255, 229, 255);
            movementTree[2].enabled = false;
            movementTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void MovementTier4()
    {
        if (upgradeStats > 0 && movementTiers[3] == false)
        {
            UpdateStat();

            movementTiers[3] = true;
            playerScript.movementTree[3] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[3].image.color = new Color32(61, 255, 229, 255);
            movementTree[3].enabled = false;
            movementTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void MovementTier5()
    {
        if (upgradeStats > 0 && movementTiers[4] == false)
        {
            UpdateStat();

            movementTiers[4] = true;
            playerScript.movementTree[4] = true;

            playerScript.baseMovementSpeed *= movementUp;

            movementTree[4].image.color = new Color32(61, 255, 229, 255);
            movementTree[4].enabled = false;
            movementTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void MovementTier6()
    {
        if (upgradeStats > 0 && movementTiers[5] == false)
        {
            UpdateStat();

            movementTiers[5] = true;
            playerScript.movementTree[5] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[5].image.color = new Color32(61, 255, 229, 255);
            movementTree[5].enabled = false;
            movementTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void MovementTier7()
    {
        if (upgradeStats > 0 && movementTiers[6] == false)
        {
            UpdateStat();

            movementTiers[6] = true;
            playerScript.movementTree[6] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[6].image.color = new Color32(61, 255, 229, 255);
            movementTree[6].enabled = false;
            movementTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void MovementTier8()
    {
        if (upgradeStats > 0 && movementTiers[7] == false)
        {
            UpdateStat();

            movementTiers[7] = true;
            playerScript.movementTree[7] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[7].image.color = new Color32(61, 255, 229, 255);
            movementTree[7].enabled = false;
            movementTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void MovementTier9()
    {
        if (upgradeStats > 0 && movementTiers[8] == false)
        {
            UpdateStat();

            movementTiers[8] = true;
            playerScript.movementTree[8] = true;

            playerScript.baseMovementSpeed *= movementUp;
            
            movementTree[8].image.color = new Color32(61, 255, 229, 255);
            movementTree[8].enabled = false;
            movementTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void MovementTier10()
    {
        if (upgradeStats > 0 && movementTiers[9] == false)
        {
            UpdateStat();

            movementTiers[9] = true;
            playerScript.movementTree[9] = true;

            playerScript.baseMovementSpeed *= movementUp;

            movementTree[9].image.color = new Color32(61, 255, 229, 255);
            movementTree[9].enabled = false;

            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Rate-of-fire tiers change no Player stat here. Instead, each sets the matching ROF flag on
    /// Skills, from ROF1 for tier 1 to ROF10 for tier 10.
    /// </summary>
    public void ROFTier1()
    {
        if (upgradeStats > 0 && rateOfFireTiers[0] == false)
        {
            UpdateStat();

            rateOfFireTiers[0] = true;
            playerScript.rateOfFireTree[0] = true;
            pSkills.ROF1 = true;
            
            rateOfFireTree[0].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[0].enabled = false;
            rateOfFireTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ROFTier2()
    {
        if (upgradeStats > 0 && rateOfFireTiers[1] == false)
        {
            UpdateStat();

            rateOfFireTiers[1] = true;
            playerScript.rateOfFireTree[1] = true;
            pSkills.ROF2 = true;

            rateOfFireTree[1].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[1].enabled = false;
            rateOfFireTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ROFTier3()
    {
        if (upgradeStats > 0 && rateOfFireTiers[2] == false)
        {
            UpdateStat();

            rateOfFireTiers[2] = true;
            playerScript.rateOfFireTree[2] = true;
            pSkills.ROF3 = true;

            rateOfFireTree[2].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[2].enabled = false;
            rateOfFireTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ROFTier4()
    {
        if (upgradeStats > 0 && rateOfFireTiers[3] == false)
        {
            UpdateStat();

            rateOfFireTiers[3] = true;
            playerScript.rateOfFireTree[3] = true;
            pSkills.ROF4 = true;

            rateOfFireTree[3].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[3].enabled = false;
            rateOfFireTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ROFTier5()
    {
        if (upgradeStats > 0 && rateOfFireTiers[4] == false)
        {
            UpdateStat();

            rateOfFireTiers[4] = true;
            playerScript.rateOfFireTree[4] = true;
            pSkills.ROF5 = true;

            rateOfFireTree[4].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[4].enabled = false;
            rateOfFireTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ROFTier6()
    {
        if (upgradeStats > 0 && rateOfFireTiers[5] == false)
        {
            UpdateStat();

            rateOfFireTiers[5] = true;
            playerScript.rateOfFireTree[5] = true;
            pSkills.ROF6 = true;

            rateOfFireTree[5].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[5].enabled = false;
            rateOfFireTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void ROFTier7()
    {
        if (upgradeStats > 0 && rateOfFireTiers[6] == false)
        {
            UpdateStat();

            rateOfFireTiers[6] = true;
            playerScript.rateOfFireTree[6] = true;
            pSkills.ROF7 = true;

            rateOfFireTree[6].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[6].enabled = false;
            rateOfFireTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ROFTier8()
    {
        if (upgradeStats > 0 && rateOfFireTiers[7] == false)
        {
            UpdateStat();

            rateOfFireTiers[7] = true;
            playerScript.rateOfFireTree[7] = true;
            pSkills.ROF8 = true;

            rateOfFireTree[7].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[7].enabled = false;
            rateOfFireTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ROFTier9()
    {
        if (upgradeStats > 0 && rateOfFireTiers[8] == false)
        {
            UpdateStat();

            rateOfFireTiers[8] = true;
            playerScript.rateOfFireTree[8] = true;
            pSkills.ROF9 = true;

            rateOfFireTree[8].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[8].enabled = false;
            rateOfFireTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void ROFTier10()
    {
        if (upgradeStats > 0 && rateOfFireTiers[9] == false)
        {
            UpdateStat();

            rateOfFireTiers[9] = true;
            playerScript.rateOfFireTree[9] = true;
            // The last tier sets ROF10 and, like the other tenth tiers, opens no further button.
            pSkills.ROF10 = true;

            rateOfFireTree[9].image.color = new Color32(61, 255, 229, 255);
            rateOfFireTree[9].enabled = false;

            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Each tier adds damageUp to baseDamage. LoadedWeaponReturnCritDamageStats can add to the same
    /// base, and ClearStats removes both kinds.
    /// </summary>
    public void DamageTier1()
    {
        if (upgradeStats > 0 && damageTiers[0] == false)
        {
            UpdateStat();

            damageTiers[0] = true;
            playerScript.damageTree[0] = true;

            playerScript.baseDamage += damageUp;
            damageTree[0].image.color = new Color32(255, 102, 102, 255);
            damageTree[0].enabled = false;
            damageTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void DamageTier2()
    {
        if (upgradeStats > 0 && damageTiers[1] == false)
        {
            UpdateStat();

            damageTiers[1] = true;
            playerScript.damageTree[1] = true;

            playerScript.baseDamage += damageUp;
            damageTree[1].image.color = new Color32(255, 102, 102, 255);
            damageTree[1].enabled = false;
            damageTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void DamageTier3()
    {
        if (upgradeStats > 0 && damageTiers[2] == false)
        {
            UpdateStat();

            damageTiers[2] = true;
            playerScript.damageTree[2] = true;

            playerScript.baseDamage += damageUp;
            damageTree[2].image.color = new Color32(255, 102, 102, 255);
            damageTree[2].enabled = false;
            damageTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void DamageTier4()
    {
        if (upgradeStats > 0 && damageTiers[3] == false)
        {
            UpdateStat();

            damageTiers[3] = true;
            playerScript.damageTree[3] = true;

            playerScript.baseDamage += damageUp;
            damageTree[3].image.color = new Color32(255, 102, 102, 255);
            damageTree[3].enabled = false;
            damageTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void DamageTier5()
    {
        if (upgradeStats > 0 && damageTiers[4] == false)
        {
            UpdateStat();

            damageTiers[4] = true;
            playerScript.damageTree[4] = true;

            playerScript.baseDamage += damageUp;
            damageTree[4].image.color = new Color32(255, 102, 102, 255);
            damageTree[4].enabled = false;
            damageTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void DamageTier6()
    {
        if (upgradeStats > 0 && damageTiers[5] == false)
        {
            UpdateStat();

            damageTiers[5] = true;
            playerScript.damageTree[5] = true;

            playerScript.baseDamage += damageUp;
            damageTree[5].image.color = new Color32(255, 102, 102, 255);
            damageTree[5].enabled = false;
            damageTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void DamageTier7()
    {
        if (upgradeStats > 0 && damageTiers[6] == false)
        {
            UpdateStat();

            damageTiers[6] = true;
            playerScript.damageTree[6] = true;

            playerScript.baseDamage += damageUp;
            damageTree[6].image.color = new Color32(255, 102, 102, 255);
            damageTree[6].enabled = false;
            damageTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void DamageTier8()
    {
        if (upgradeStats > 0 && damageTiers[7] == false)
        {
            UpdateStat();

            damageTiers[7] = true;
            playerScript.damageTree[7] = true;

            playerScript.baseDamage += damageUp;
            damageTree[7].image.color = new Color32(255, 102, 102, 255);
            damageTree[7].enabled = false;
            damageTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void DamageTier9()
    {
        if (upgradeStats > 0 && damageTiers[8] == false)
        {
            UpdateStat();

            damageTiers[8] = true;
            playerScript.damageTree[8] = true;

            playerScript.baseDamage += damageUp;
            damageTree[8].image.color = new Color32(255, 102, 102, 255);
            damageTree[8].enabled = false;
            damageTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void DamageTier10()
    {
        if (upgradeStats > 0 && damageTiers[9] == false)
        {
            UpdateStat();

            damageTiers[9] = true;
            playerScript.damageTree[9] = true;

            playerScript.baseDamage += damageUp;
            damageTree[9].image.color = new Color32(255, 102, 102, 255);
            damageTree[9].enabled = false;

            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Crit-chance handlers tint their button but do not disable it; the tier flag stops a second
    /// purchase, and Update disables the button on a later frame while points remain.
    /// </summary>
    public void CritChanceTier1()
    {
        if (upgradeStats > 0 && critChanceTier[0] == false)
        {
            UpdateStat();

            critChanceTier[0] = true;
            playerScript.cCritTree[0] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[0].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritChanceTier2()
    {
        if (upgradeStats > 0 && critChanceTier[1] == false)
        {
            UpdateStat();

            critChanceTier[1] = true;
            playerScript.cCritTree[1] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[1].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritChanceTier3()
    {
        if (upgradeStats > 0 && critChanceTier[2] == false)
        {
            UpdateStat();

            critChanceTier[2] = true;
            playerScript.cCritTree[2] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[2].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritChanceTier4()
    {
        if (upgradeStats > 0 && critChanceTier[3] == false)
        {
            UpdateStat();

            critChanceTier[3] = true;
            playerScript.cCritTree[3] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[3].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritChanceTier5()
    {
        if (upgradeStats > 0 && critChanceTier[4] == false)
        {
            UpdateStat();

            critChanceTier[4] = true;
            playerScript.cCritTree[4] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[4].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritChanceTier6()
    {
        if (upgradeStats > 0 && critChanceTier[5] == false)
        {
            UpdateStat();

            critChanceTier[5] = true;
            playerScript.cCritTree[5] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[5].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritChanceTier7()
    {
        if (upgradeStats > 0 && critChanceTier[6] == false)
        {
            UpdateStat();

            critChanceTier[6] = true;
            playerScript.cCritTree[6] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[6].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritChanceTier8()
    {
        if (upgradeStats > 0 && critChanceTier[7] == false)
        {
            UpdateStat();

            critChanceTier[7] = true;
            playerScript.cCritTree[7] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[7].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritChanceTier9()
    {
        if (upgradeStats > 0 && critChanceTier[8] == false)
        {
            UpdateStat();

            critChanceTier[8] = true;
            playerScript.cCritTree[8] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[8].image.color = new Color32(255, 102, 102, 255);
            critChanceTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritChanceTier10()
    {
        if (upgradeStats > 0 && critChanceTier[9] == false)
        {
            UpdateStat();

            critChanceTier[9] = true;
            playerScript.cCritTree[9] = true;

            playerScript.baseCriticalChance += cCritUp;
            critChanceTree[9].image.color = new Color32(255, 102, 102, 255);
    
            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Crit-damage purchases also require Skills.LW to be false; while it is set, clicks on this
    /// track do nothing and spend no point.
    /// </summary>
    public void CritDamageTier1()
    {
        if (upgradeStats > 0 && critDamageTier[0] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[0] = true;
            playerScript.dCritTree[0] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[0].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[1].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritDamageTier2()
    {
        if (upgradeStats > 0 && critDamageTier[1] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[1] = true;
            playerScript.dCritTree[1] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[1].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[2].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritDamageTier3()
    {
        if (upgradeStats > 0 && critDamageTier[2] == false && pSkills.LW == false)
        {
            UpdateStat();
           
            critDamageTier[2] = true;
            playerScript.dCritTree[2] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[2].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[3].enabled = true;

            statsManage.SaveToFile();
        }
    }

    public void CritDamageTier4()
    {
        if (upgradeStats > 0 && critDamageTier[3] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[3] = true;
            playerScript.dCritTree[3] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[3].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[4].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritDamageTier5()
    {
        if (upgradeStats > 0 && critDamageTier[4] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[4] = true;
            playerScript.dCritTree[4] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[4].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[5].enabled = true;

            statsManage.SaveToFile();
        }
    }
    
    public void CritDamageTier6()
    {
        if (upgradeStats > 0 && critDamageTier[5] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[5] = true;
            playerScript.dCritTree[5] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[5].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[6].enabled = true;

            statsManage.SaveToFile();
        }
    } 

    public void CritDamageTier7()
    {
        if (upgradeStats > 0 && critDamageTier[6] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[6] = true;
            playerScript.dCritTree[6] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[6].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[7].enabled = true;

            statsManage.SaveToFile();
        }
    }    
    
    public void CritDamageTier8()
    {
        if (upgradeStats > 0 && critDamageTier[7] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[7] = true;
            playerScript.dCritTree[7] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[7].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[8].enabled = true;

            statsManage.SaveToFile();
        }
    }    
    
    public void CritDamageTier9()
    {
        if (upgradeStats > 0 && critDamageTier[8] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[8] = true;
            playerScript.dCritTree[8] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[8].image.color = new Color32(255, 102, 102, 255);
            critDamageTree[9].enabled = true;

            statsManage.SaveToFile();
        }
    }    
    
    public void CritDamageTier10()
    {
        if (upgradeStats > 0 && critDamageTier[9] == false && pSkills.LW == false)
        {
            UpdateStat();

            critDamageTier[9] = true;
            playerScript.dCritTree[9] = true;

            playerScript.baseCriticalDamage += dCritUp;
            critDamageTree[9].image.color = new Color32(255, 102, 102, 255);
    
            statsManage.SaveToFile();
        }
    }

    /// <summary>
    /// Walks both crit tracks together by index. Each owned crit-damage tier is refunded: its point
    /// comes back, the spent tally goes down, its Player flag is cleared, its button is greyed and
    /// dCritUp is removed. Each owned crit-chance tier is converted: cCritUp is swapped for
    /// damageUp while its flag stays set. It returns at the first index whose crit-chance tier is
    /// not owned. Example: with crit chance 0 to 2 and crit damage 0 to 4 owned, indices 0 to 2
    /// refund and convert, index 3 refunds crit damage then returns, and crit-damage tier 4 stays
    /// owned.
    /// </summary>
    public void LoadedWeaponReturnCritDamageStats()
    {
        // Bounded by the button list's Count while indexing the Player's lists, so those lists
        // must be at least as long.
        for (int i = 0; i < critDamageTree.Count; i++)
        {
            if (playerScript.dCritTree[i] == true)
            {
                // The point leaves the spent tally as it returns to the balance, so a later
                // ClearStats does not hand it back twice.
                SaveGame.instance.statPoints += 1;
                SaveGame.instance.totalStatPoints -= 1;

                // the balance shown comes from the saved counter.
                upgradeStats -= 1;
                
                // Only the Player's flag and the button colour change here; the local
                // critDamageTier list is not touched.
                playerScript.dCritTree[i] = false;
                critDamageTree[i].image.color = new Color32(128, 128, 128, 255);

                playerScript.baseCriticalDamage -= dCritUp;

                // The label shows criticalDamage × 100 with a percent sign, so 1.5 shows as 150%.
                // It reads criticalDamage rather than the base value lowered above.
                skillTree.CritDStat.text = ((playerScript.criticalDamage * 100) + "%");
                
                upgradeStats = SaveGame.instance.statPoints;
                statsCount.text = "Stat Points: " + upgradeStats;
            }

            // This check runs even at an index whose crit-damage tier was not owned, so crit
            // chance converts independently of crit damage.
            if (playerScript.cCritTree[i] == true)
            {
                playerScript.baseCriticalChance -= cCritUp;
                playerScript.baseDamage += damageUp;
                
                // Crit chance is shown as stored, without the × 100 used for crit damage, and
                // damage is formatted with "f0", which rounds it to a whole number.
                skillTree.CritCStat.text = (playerScript.criticalChance + "%");
                skillTree.DamageStat.text = (playerScript.noncritdamage.ToString("f0"));
            }
            else
            {
                // Ending here means no index after the first unowned crit-chance tier is visited,
                // for either track.
                return;
            }
        }
    }
}
