/*
 * Sells one buff from a pad the player stands on. BuffPadTrigger marks the pad as the player's
 * target. A buy call then checks and spends currency through the stats manager, raises the BuyBuff
 * game event, applies the buff to the player's Skills or base stats, and shuts the pad down. Start
 * keeps the inspector text as a template, and UpdateUI rebuilds the prompt from that template, the
 * active control scheme's bind label and the current cost. The stat-increase buffs raise this
 * pad's price on each purchase, and pads flagged SoftCapNode stay open, so such a pad can be
 * bought again and again.
 */
using UnityEngine;

public class BuffPad : IPurchasable
{
    /// <summary>
    /// Holds the currency that purchases are checked against and deducted from.
    /// </summary>
    public SurvStatsManager statsManager;
    public UIManager uiManager;
    private SphereCollider buffTriggerCollider;
    private SpriteRenderer spriteRenderer;
    private ParticleSystem particles;

    /// <summary>
    /// When true the pad stays usable after a purchase because DisableBuffPad does nothing, so the
    /// stat buffs can be bought again at their raised price.
    /// </summary>
    public bool SoftCapNode;

    /// <summary>
    /// The buff granted; EnableBuff reads it from the pad passed to TryEnableBuff and matches it
    /// against its switch.
    /// </summary>
    public Buff.Buffs ThisBuff;

    // Start is called before the first frame update
    private void Start()
    {
        // Child order matters: index 1 must hold the trigger sphere and index 0 the sprite,
        // otherwise GetChild throws or GetComponent returns null.
        buffTriggerCollider = this.transform.GetChild(1).GetComponent<SphereCollider>();
        spriteRenderer = this.transform.GetChild(0).GetComponent<SpriteRenderer>();
        particles = gameObject.GetComponent<ParticleSystem>();
        // The inspector text is copied before UpdateUI overwrites UIText, so each rebuild starts
        // from the bare template instead of stacking the bind and cost again; template Buy Damage,
        // bind E and cost 500 give E Buy Damage 500.
        thisUIText = UIText;

        UpdateUI();
    }

    string thisUIText;
 

    public void SetThisDefaultUI()
    {
        
    }

    /// <summary>
    /// BuffPadTrigger calls this on entry, so the prompt matches the control scheme in use at that
    /// moment.
    /// </summary>
    public void SetKeybindAndUI()
    {
        UpdateUI();
    }

    string keybind;
    public void UpdateUI()
    {
        // With a scheme other than these two, keybind keeps its previous value; it is null before
        // any match, which concatenates as nothing and leaves a leading space.
        if(PlayerInput.currentControlScheme == "Keyboard")
        {
            keybind = KeyboardInteractBind;
        }
        else if(PlayerInput.currentControlScheme == "Gamepad")
        {
            keybind = GamepadInteractBind;
        }

        UIText = keybind + " " + thisUIText + " "+ CostToBuy;
    }

    /// <summary>
    /// The buff comes from targetBuffPad, while the price, cost scaling and disabling all use this
    /// pad.
    /// </summary>
    public void TryEnableBuff(BuffPad targetBuffPad, Player player)
    {
        Debug.Log("TryBuff");
        // A balance exactly equal to the cost is enough; otherwise only a log entry is written and
        // nothing changes.
        if (statsManager.GetCurrency() >= CostToBuy)
        {
            statsManager.DecreaseCurrency(statsManager.GetCurrency(), CostToBuy);
            // Raised before the buff is applied; LevelManager's handlers count the purchase and
            // recheck whether every room and buff has been bought.
            GameEvents.current.BuyBuff();
            EnableBuff(targetBuffPad.ThisBuff, player);
            DisableBuffPad(player);
        }


        else
        {
            Debug.Log("Not Enough Money");
        }
    }

    public void EnableBuff(Buff.Buffs buff, Player player)
    {
        // Assumes the player carries a Skills component; the one-shot buffs below only set its
        // flags.
        var playerBuffs = player.GetComponent<Skills>();

        // Each one-shot case sets its flag only if it is still false, so buying it again changes
        // nothing; Overclock also activates its UI object every time.
        switch (buff)
        {
            case Buff.Buffs.SonicRifts:
                if (!playerBuffs.SR)
                {
                    playerBuffs.SR = true;
                }
                break;
            case Buff.Buffs.PowerSurge:
                if (!playerBuffs.PS)
                {
                    playerBuffs.PS = true;
                }
                break;
            case Buff.Buffs.RampantRegeneration:
                if (!playerBuffs.VR)
                {
                    playerBuffs.VR = true;
                }
                break;
            case Buff.Buffs.AutoXV9:
                if (!playerBuffs.XV9)
                {
                    playerBuffs.XV9 = true;
                }
                break;
            case Buff.Buffs.NeonBarrier:
                if (!playerBuffs.NB)
                {
                    playerBuffs.NB = true;
                }
                break;
            case Buff.Buffs.LifeLine:
                if (!playerBuffs.LL)
                {
                    playerBuffs.LL = true;
                }
                break;
            case Buff.Buffs.RapidFury:
                if (!playerBuffs.RF)
                {
                    playerBuffs.RF = true;
                }
                break;
            case Buff.Buffs.PulseBlast:
                if (!playerBuffs.PB)
                {
                    playerBuffs.PB = true;
                }
                break;
            case Buff.Buffs.Overclock:
                if (!playerBuffs.O) {
                    playerBuffs.O = true;
                }
                uiManager.overClock.SetActive(true);
                break;
            case Buff.Buffs.LashingBlitz:
                if (!playerBuffs.LB)
                {
                    playerBuffs.LB = true;
                }
                break;
            case Buff.Buffs.CollingCell:
                if (!playerBuffs.CC)
                {
                    playerBuffs.CC = true;
                }
                break;
            case Buff.Buffs.SupersonicDash:
                if (!playerBuffs.SSD)
                {
                    playerBuffs.SSD = true;
                }
                break;
            case Buff.Buffs.Kickstarter:
                if (!playerBuffs.KS)
                {
                    playerBuffs.KS = true;
                }
                break;
            case Buff.Buffs.LastChance:
                if (!playerBuffs.LC)
                {
                    playerBuffs.LC = true;
                }
                break;
            case Buff.Buffs.RokorziumBeacon:
                if (!playerBuffs.GF)
                {
                    playerBuffs.GF = true;
                }
                break;
            case Buff.Buffs.TimeCapsule:
                if (!playerBuffs.TC)
                {
                    playerBuffs.TC = true;
                }
                break;
            case Buff.Buffs.AmplifyVolume:
                if (!playerBuffs.AoV)
                {
                    playerBuffs.AoV = true;
                }
                break;
            case Buff.Buffs.CollateralDamage:
                if (!playerBuffs.CD)
                {
                    playerBuffs.CD = true;
                }
                break;
            case Buff.Buffs.VoltZap:
                if (!playerBuffs.VZ)
                {
                    playerBuffs.VZ = true;
                }
                break;
            case Buff.Buffs.GatlingGun:
                if (!playerBuffs.GG)
                {
                    playerBuffs.GG = true;
                }
                break;
            case Buff.Buffs.RocketMayhem:
                if (!playerBuffs.RM)
                {
                    playerBuffs.RM = true;
                }
                break;
            case Buff.Buffs.WaveReflections:
                if (!playerBuffs.DT)
                {
                    playerBuffs.DT = true;
                }
                break;
            case Buff.Buffs.EngineBurst:
                if (!playerBuffs.EB)
                {
                    playerBuffs.EB = true;
                }
                break;
            case Buff.Buffs.EnergyStorm:
                if (!playerBuffs.ES)
                {
                    playerBuffs.ES = true;
                }
                break;
            case Buff.Buffs.AllIn:
                if (!playerBuffs.AI)
                {
                    playerBuffs.AI = true;
                }
                break;
            // Stat buffs raise the stat, multiply this pad's cost by the AttSpeedSoftCap
            // multiplier and floor it, then rebuild and redisplay the prompt because the player is
            // still on the pad; cost 500 with multiplier 1.3 becomes 650, then 845.
            case Buff.Buffs.IncreasedDamage:
                // Compounds: two purchases give 1.21 times the original damage.
                player.baseDamage *= 1.1f;               
                CostToBuy = Mathf.Floor(CostToBuy * this.GetComponent<AttSpeedSoftCap>().CostMultiplier);
                UpdateUI();
                uiManager.DisplayUI(this.UIText);
                this.uiManager.moreDam.enabled = true;
                this.GetComponent<AttSpeedSoftCap>().ScaleBuff();
                break;
            case Buff.Buffs.IncreaseArmor:
                player.baseArmour += 5;
                CostToBuy = Mathf.Floor(CostToBuy * this.GetComponent<AttSpeedSoftCap>().CostMultiplier);
                UpdateUI();
                uiManager.DisplayUI(this.UIText);
                this.uiManager.moreArmour.enabled = true;
                this.GetComponent<AttSpeedSoftCap>().ScaleBuff();
                break;
            case Buff.Buffs.IncreaseAttackSpeed:
                // Dividing by 0.85 raises the rate by about 17.6 percent each time, so 1.0 becomes
                // about 1.176.
                player.baseAttackRate = player.baseAttackRate / .85f;
                CostToBuy = Mathf.Floor(CostToBuy * this.GetComponent<AttSpeedSoftCap>().CostMultiplier);
                UpdateUI();
                uiManager.DisplayUI(this.UIText);
                if (uiManager.AttackSpeedimg != null)
                {
                    uiManager.AttackSpeedimg.enabled = true;
                }
                this.GetComponent<AttSpeedSoftCap>().ScaleBuff();
                break;
            // This case changes neither the cost nor the prompt.
            case Buff.Buffs.IncreaseHealth:
                player.maxHealth += 50;
                // Refill to the new maximum only when health was below the old one: with max 100
                // becoming 150, health 80 goes to 150, while health exactly 100 stays 100.
                if (player.currentHealth < player.maxHealth - 50) 
                {
                    player.currentHealth = player.maxHealth;
                }
                this.uiManager.moreHP.enabled = true;
                break;
            // Reached for any enum value without a case; nothing is applied, though TryEnableBuff
            // has already deducted the cost.
            default:
                Debug.LogError("Buffpad buff not in switch statement");
                break;
        }
    }

    private void DisableBuffPad(Player player)
    {
        // Soft-cap pads skip all of this and stay active; otherwise the prompt is hidden, the
        // trigger sphere turned off and the player's link to this pad cleared.
        if (!SoftCapNode)
        {
            uiManager.DisableUI();
            buffTriggerCollider.enabled = false;
            //Require to return to Buy again.
            player.targetBuffPad = null;
            player.inSurvBuffPad = false;
            

            // Stopped particles and a half-transparent sprite show the pad as spent.
            particles.Stop();
            spriteRenderer.color = new Color(1, 1, 1, 0.5f);

        }
        
    }
}
