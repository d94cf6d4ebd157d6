/*
 * Runs a three-branch skill tree screen. Start finds the Vitality, Utility and Power containers
 * under background, collects their children into three button lists, reads the unspent points from
 * SaveGame and paints the buttons. Each public purchase method checks for a point, for a pick from
 * the previous tier (first tiers excepted) and for no sibling pick in the same tier. It then sets
 * a flag on the player's Skills component, lets ButtonOff charge the point, save and repaint, and
 * copies the flag into the JsonStatsManager file object. ButtonBoolCheck works out every button's
 * colour from those flags and the buttons' names. ClearSkills clears all flags, refunds spent
 * points, saves and reloads the scene, while Update mirrors the Player's stats into two sets of
 * labels every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ColorUtility = UnityEngine.ColorUtility;

/// <summary>
/// The public parameterless methods named VT*, UT* and PT* each try to buy one skill. The tree's
/// shape (tiers, prerequisites and mutually exclusive siblings) is written out twice: once in those
/// methods' conditions and once in the name checks of ButtonBoolCheck. Changing the tree therefore
/// means editing both places consistently, or the colours will disagree with what can actually be
/// bought.
/// </summary>
public class SkillTree : MonoBehaviour
{
    /// <summary>
    /// Working copy of the unspent ability points. Start seeds it from
    /// SaveGame.instance.abilityPoints, ButtonOff lowers it by one per purchase and ClearSkills
    /// adds the spent total back. Every purchase method does nothing while it is zero or below,
    /// which is also why the purchase methods do nothing in the scene with build index 0, where
    /// Start never seeds it.
    /// </summary>
    private int abilityPointsTemp;
    public TextMeshProUGUI Level;
    public TextMeshProUGUI EXP;
    /// <summary>
    /// Shows "Ability Points: " followed by abilityPointsTemp; Start, ButtonOff and ClearSkills
    /// each rewrite it right after the count changes, so it never reads the SaveGame value
    /// directly.
    /// </summary>
    public TextMeshProUGUI abPoints;

    //stats
    private GameObject Vitality;
    /// <summary>
    /// Vitality, Utility and Power are the direct children of background, matched by exact name in
    /// Start; their own children become the three button lists.
    /// </summary>
    private GameObject Utility;
    private GameObject Power;
    /// <summary>
    /// Only its direct children are searched by name in Start. If one of the three container names
    /// is missing, the matching field stays null and the child loop for that container throws a
    /// NullReferenceException, so no buttons get painted.
    /// </summary>
    public GameObject background;



    /// <summary>
    /// Filled in Start with every direct child of the Vitality container, including any child named
    /// "Image", which every repaint loop skips by name. SelectedSkills also uses membership in
    /// these lists to choose the branch tint.
    /// </summary>
    public List<GameObject> vitButtons = new List<GameObject>();
    
    /// <summary>
    /// Utility counterpart of vitButtons; its members get the blue tint in SelectedSkills and are
    /// coloured from the flags the UT* methods set.
    /// </summary>
    public List<GameObject> utiButtons = new List<GameObject>();
    /// <summary>
    /// Power counterpart of vitButtons; its members get the red tint in SelectedSkills and are
    /// coloured from the flags the PT* methods set.
    /// </summary>
    public List<GameObject> powButtons = new List<GameObject>();

    /// <summary>
    /// The player's Skills component, holding one bool per skill. Purchases set these flags,
    /// ClearSkills clears them, Update reads LW, and ButtonBoolCheck derives every button colour
    /// from them alone.
    /// </summary>
    private Skills playerSkills;

    //stats on skills
    private Player playerScript;
    /// <summary>
    /// Found in Start; PT2 calls into it when Loaded Weapon is bought, and ClearSkills reads its
    /// cCritUp and damageUp amounts to undo that change.
    /// </summary>
    private StatsTree stats;
    /// <summary>
    /// First set of seven stat labels. Update writes exactly the same text into the matching "2"
    /// labels below, so the two sets always agree.
    /// </summary>
    public TextMeshProUGUI HealthStat;
    public TextMeshProUGUI ArmorStat;
    public TextMeshProUGUI RateofFireStat;
    public TextMeshProUGUI DamageStat;
    public TextMeshProUGUI CritCStat;
    public TextMeshProUGUI CritDStat;
    public TextMeshProUGUI MovementStat;
    /// <summary>
    /// Second copy of the stat labels, filled by the secondary block in Update with the same values
    /// as the first set.
    /// </summary>
    public TextMeshProUGUI HealthStat2;
    public TextMeshProUGUI ArmorStat2;
    public TextMeshProUGUI RateofFireStat2;
    public TextMeshProUGUI DamageStat2;
    public TextMeshProUGUI CritCStat2;
    public TextMeshProUGUI CritDStat2;
    public TextMeshProUGUI MovementStat2;

    /// <summary>
    /// Does all setup only outside the scene with build index 0. There, playerSkills, playerScript
    /// and stats stay null and abilityPointsTemp stays 0, so Update returns early and every
    /// purchase method fails its point check, while ClearSkills or ButtonBoolCheck would throw on
    /// the null playerSkills.
    /// </summary>
    void Start()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        if (sceneIndex != 0)
        {
            // GetComponentInChildren searches the parent itself and then its descendants, so a
            // StatsTree on a sibling of this object is found.
            stats = gameObject.transform.parent.GetComponentInChildren<StatsTree>();
            // Both components come from the object tagged Player. If no such object exists,
            // FindGameObjectWithTag returns null and the GetComponent call throws, ending Start
            // before any button is gathered.
            playerSkills = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            // Unspent points are read from the SaveGame singleton rather than from the JSON file
            // object, which ButtonOff only writes to.
            abilityPointsTemp = SaveGame.instance.abilityPoints;
            abPoints.text = "Ability Points: "+ abilityPointsTemp.ToString();
            // Only direct children of background are examined; if two children share one of the
            // names, the later one in hierarchy order wins because each match overwrites the
            // field.
            foreach (Transform child in background.transform)
            {
            
                if (child.name == "Vitality")
                {
                    Vitality = child.gameObject;
                }
                if (child.name == "Utility")
                {
                    Utility = child.gameObject;
                }
                if (child.name == "Power")
                {
                    Power = child.gameObject;
                }
            }
        
            //get the giant vertical layouts
            foreach (Transform child in Vitality.transform)
            {
                // Order follows the children's hierarchy order; all repaint logic matches buttons
                // by name, so the order has no effect on colours.
                vitButtons.Add(child.gameObject);
            }

            foreach (Transform child in Utility.transform)
            {
                utiButtons.Add(child.gameObject);
            }

            foreach (Transform child in Power.transform)
            {
                powButtons.Add(child.gameObject);
            }

            // Must run after the three lists are filled, because ButtonBoolCheck only paints
            // buttons it finds in them.
            ButtonBoolCheck();
            
        }
    }

    /// <summary>
    /// Rewrites all fourteen labels every frame from the Player's current fields, so stat changes
    /// made by purchases or elsewhere show up without any notification.
    /// </summary>
    public void Update()
    {
        // Start looks nothing up in the scene with build index 0, so there is nothing to show.
        if (playerScript == null)
        {
            return;
        }
        //Stats
        HealthStat.text = playerScript.maxHealth.ToString("f0") ?? "";
        ArmorStat.text = playerScript.armour.ToString("f0") ?? "";
        // Movement speed is scaled by 100 before rounding, so 0.85 shows as "85".
        MovementStat.text = (playerScript.movementSpeed*100).ToString("f0") ?? "";
        DamageStat.text = playerScript.noncritdamage.ToString("f0") ?? "";
        // Attack rate keeps one decimal place, so 0.333 shows as "0.3".
        RateofFireStat.text = playerScript.attackRate.ToString("f1") ?? "";
        // Crit damage is multiplied by 100 and concatenated without a format string, so the
        // number's default ToString decides the digits; 1.5 becomes "150%".
        CritDStat.text = playerScript.criticalDamage*100+"%";
        
        //secondary
        HealthStat2.text = playerScript.maxHealth.ToString("f0") ?? "";
        ArmorStat2.text = playerScript.armour.ToString("f0") ?? "";
        MovementStat2.text = (playerScript.movementSpeed*100).ToString("f0") ?? "";
        DamageStat2.text = playerScript.noncritdamage.ToString("f0") ?? "";
        RateofFireStat2.text = playerScript.attackRate.ToString("f1") ?? "";
        CritDStat2.text = playerScript.criticalDamage*100+"%";
        // While Loaded Weapon is owned, both crit-chance labels are forced to "0%" whatever
        // criticalChance holds.
        if (playerSkills.LW)
        {
            CritCStat.text = "0%";
            CritCStat2.text = "0%";
        }

        if (!playerSkills.LW)
        {
            // Crit chance is printed as stored with "%" appended; unlike crit damage it is not
            // multiplied by 100, so 15 shows as "15%".
            CritCStat.text = playerScript.criticalChance+"%";
            CritCStat2.text = playerScript.criticalChance+"%";
        }
        
    }
    
    /// <summary>
    /// Undoes every purchase. It clears all flags on Skills and in the JSON file object, reverses
    /// Loaded Weapon's stat change, refunds spent points into the unspent pool, saves and reloads
    /// the current scene. Everything then rebuilds from the cleared, saved state.
    /// </summary>
    public void ClearSkills()
    {
        //ResetSkills
        playerSkills.AU = false;
        // Resets the in-memory flags that the purchase methods and ButtonBoolCheck read. The file
        // object keeps its own copies, which are cleared separately below; both must end up false
        // for the reset to survive the reload.
        playerSkills.FoB = false;
        playerSkills.VS = false;
        playerSkills.BF = false;
        playerSkills.PS = false;
        playerSkills.SR = false;
        playerSkills.DM = false;
        playerSkills.O = false;
        playerSkills.RF = false;
        playerSkills.LC = false;
        playerSkills.C = false;
        playerSkills.Co = false;
        playerSkills.TC = false;
        playerSkills.CP = false;
        playerSkills.CF = false;
        playerSkills.LS = false;
        playerSkills.DB = false;
        playerSkills.LB = false; 
        playerSkills.TB = false;
        playerSkills.SyRe = false;
        playerSkills.DP = false;
        playerSkills.AA2 = false;
        playerSkills.SShi = false;
        playerSkills.TA = false;
        playerSkills.SSt = false;
        playerSkills.SB = false;
        playerSkills.SGR = false;
        playerSkills.VR = false;
        playerSkills.PSC = false;
        playerSkills.SR = false;
        playerSkills.PS = false;
        playerSkills.PD = false;
        playerSkills.LL = false;
        playerSkills.XV9 = false;
        playerSkills.AI = false;
        playerSkills.BE = false;
        playerSkills.FS = false;
        playerSkills.CP = false;
        playerSkills.CF = false;
        playerSkills.FA = false;
        playerSkills.CS = false;
        playerSkills.KS = false;
        playerSkills.LiS = false;
        playerSkills.SS = false;
        playerSkills.FiT = false;
        playerSkills.TC = false;
        playerSkills.WV = false;
        playerSkills.GF = false;
        playerSkills.PB = false;
        playerSkills.SSD = false;
        playerSkills.FC = false;
        playerSkills.CC = false;
        playerSkills.OH = false;
        playerSkills.AoV = false;
        // Loaded Weapon's crit-chance tiers give their crit chance back instead of damage.
        for (int i = 0; playerSkills.LW && i < playerScript.cCritTree.Count; i++)
        {
            // Each true entry in cCritTree reverses one crit tier. For example, two true entries
            // with cCritUp 5 and damageUp 3 raise baseCriticalChance by 10 and lower baseDamage by
            // 6. When LW is false the loop condition fails at once and nothing changes.
            if (playerScript.cCritTree[i] == true)
            {
                playerScript.baseCriticalChance += stats.cCritUp;
                playerScript.baseDamage -= stats.damageUp;
            }
        }
        // Cleared only after the loop above, whose condition reads LW on every pass; moving this
        // line earlier would skip the reversal entirely.
        playerSkills.LW = false;
        playerSkills.JoAT = false;
        playerSkills.DH = false;
        playerSkills.SingB = false;
        playerSkills.TT = false;
        playerSkills.EB = false;
        playerSkills.FC = false;
        playerSkills.GF = false;
        playerSkills.RM = false;
        playerSkills.DT = false;
        playerSkills.GG = false;
        playerSkills.CD = false;
        playerSkills.BackF = false;
        playerSkills.VZ = false;
        playerSkills.Fl = false;
        playerSkills.ES = false;
        playerSkills.NB = false;

        // Each returnFile() call fetches the file object again. The three branch skill counts go
        // to zero and every skill field is set to false.
        JsonStatsManager.instance.returnFile().vitalitySkillCount = 0;
        JsonStatsManager.instance.returnFile().utilitySkillCount = 0;
        JsonStatsManager.instance.returnFile().powerSkillCount = 0;
        // WD is the only field this reset sets to true.
        JsonStatsManager.instance.returnFile().WD = true;
        JsonStatsManager.instance.returnFile().AU = false;
        JsonStatsManager.instance.returnFile().FoB = false;
        JsonStatsManager.instance.returnFile().VS = false;

        JsonStatsManager.instance.returnFile().BF = false;
        JsonStatsManager.instance.returnFile().PS = false;
        JsonStatsManager.instance.returnFile().SR = false;
        JsonStatsManager.instance.returnFile().DM = false;

        JsonStatsManager.instance.returnFile().SyRe = false;
        JsonStatsManager.instance.returnFile().DP = false;
        JsonStatsManager.instance.returnFile().SShi = false;

        JsonStatsManager.instance.returnFile().SSt = false;
        JsonStatsManager.instance.returnFile().AA2 = false;
        JsonStatsManager.instance.returnFile().TA = false;
        JsonStatsManager.instance.returnFile().SB = false;
        JsonStatsManager.instance.returnFile().SGR = false;

        JsonStatsManager.instance.returnFile().PD = false;
        JsonStatsManager.instance.returnFile().VR = false;
        JsonStatsManager.instance.returnFile().PSC = false;
        JsonStatsManager.instance.returnFile().XV9 = false;
        JsonStatsManager.instance.returnFile().NB = false;
        JsonStatsManager.instance.returnFile().AI = false;
        JsonStatsManager.instance.returnFile().LL = false;

        JsonStatsManager.instance.returnFile().O = false;
        JsonStatsManager.instance.returnFile().RF = false;
        JsonStatsManager.instance.returnFile().LC = false;
        JsonStatsManager.instance.returnFile().C = false;
        JsonStatsManager.instance.returnFile().Co = false;
        JsonStatsManager.instance.returnFile().TC = false;
        JsonStatsManager.instance.returnFile().CP = false;
        JsonStatsManager.instance.returnFile().CF = false;
        

        JsonStatsManager.instance.returnFile().BE = false;
        JsonStatsManager.instance.returnFile().PB = false;
        JsonStatsManager.instance.returnFile().CC = false;
        JsonStatsManager.instance.returnFile().WV = false;
        JsonStatsManager.instance.returnFile().FS = false;
        JsonStatsManager.instance.returnFile().CS = false;
        JsonStatsManager.instance.returnFile().FA = false;
        JsonStatsManager.instance.returnFile().SSD = false;
        JsonStatsManager.instance.returnFile().FiT = false;
        JsonStatsManager.instance.returnFile().KS = false;
        JsonStatsManager.instance.returnFile().GF = false;
        JsonStatsManager.instance.returnFile().FC = false;
        JsonStatsManager.instance.returnFile().LS = false;
        JsonStatsManager.instance.returnFile().DB = false;
        JsonStatsManager.instance.returnFile().LB = false;
        JsonStatsManager.instance.returnFile().TB = false;
        JsonStatsManager.instance.returnFile().AoV = false;
        JsonStatsManager.instance.returnFile().OH = false;
        JsonStatsManager.instance.returnFile().LW = false;
        JsonStatsManager.instance.returnFile().JoAT = false;
        JsonStatsManager.instance.returnFile().DH = false;
        JsonStatsManager.instance.returnFile().CD = false;
        JsonStatsManager.instance.returnFile().TT = false;
        JsonStatsManager.instance.returnFile().BackF = false;
        JsonStatsManager.instance.returnFile().GG = false;
        JsonStatsManager.instance.returnFile().RM = false;
        JsonStatsManager.instance.returnFile().EB = false;
        JsonStatsManager.instance.returnFile().ES = false;
        JsonStatsManager.instance.returnFile().SingB = false;
        JsonStatsManager.instance.returnFile().DT = false;
        JsonStatsManager.instance.returnFile().LiS = false;

        JsonStatsManager.instance.returnFile().SS = false;
        JsonStatsManager.instance.returnFile().VZ = false;
        JsonStatsManager.instance.returnFile().Fl = false;
        // This repaint runs while all flags are false, so each branch's starting loop fires:
        // first-tier buttons become selectable and the rest dark.
        ButtonBoolCheck();
        AkSoundEngine.PostEvent("Play_Back", gameObject);
        // Refund: spent points move back into the unspent pool. For example, 3 unspent plus 4
        // spent gives 7 unspent, and the spent total then drops to 0.
        abilityPointsTemp = SaveGame.instance.totalSkillPoints + abilityPointsTemp;
        SaveGame.instance.abilityPoints = abilityPointsTemp; 
        SaveGame.instance.totalSkillPoints = 0;
        
        // SyRe, DP and SShi were all set false above, so this condition always holds here. The
        // three first-tier vitality buttons are re-enabled and painted selectable, and every other
        // button except "Image" is re-enabled and greyed.
        foreach (var a in vitButtons)
        {
            if (!playerSkills.SyRe && !playerSkills.DP && !playerSkills.SShi)
            {
                if (a.name == "System Restore" )
                {
                    // Re-enabling is needed because SelectedSkills disabled each purchased button,
                    // and ButtonBoolCheck never turns interactable back on.
                    a.GetComponent<Button>().interactable = true;
                    SkillsToSelect(a);
                }else if (a.name == "Defensive Protocol" )
                {
                    a.GetComponent<Button>().interactable = true;
                    SkillsToSelect(a);
                }else if (a.name == "Shell Shield" )
                {
                    a.GetComponent<Button>().interactable = true;
                    SkillsToSelect(a);
                }
                else if(a.name != "Image")
                {
                    a.GetComponent<Button>().interactable = true;
                    NotSelectedSkills(a);
                }
            }
        }
        
        // Same reset for utility, where Overclock and Rapid Fury are the only first-tier buttons;
        // O and RF are already false, so the condition always holds.
        foreach (var b in utiButtons)
        {
            if (!playerSkills.O && !playerSkills.RF)
            {
                if (b.name == "Overclock" )
                {
                    b.GetComponent<Button>().interactable = true;
                    SkillsToSelect(b);
                }else if (b.name == "Rapid Fury" )
                {
                   b.GetComponent<Button>().interactable = true;
                   SkillsToSelect(b);
                }
                else if(b.name != "Image")
                { 
                    b.GetComponent<Button>().interactable = true;
                    NotSelectedSkills(b);
                }
            }
        }
        // Same reset for power, with Amplify the Volume and Overheating as the first tier; AoV and
        // OH are already false here.
        foreach (var c in powButtons)
        {
            if (!playerSkills.AoV && !playerSkills.OH)
            {
                if (c.name == "Amplify the Volume" )
                {
                    c.GetComponent<Button>().interactable = true;
                    SkillsToSelect(c);
                }else if (c.name == "Overheating" )
                {
                    c.GetComponent<Button>().interactable = true;
                    SkillsToSelect(c);
                }
                else if(c.name != "Image")
                { 
                    c.GetComponent<Button>().interactable = true;
                    NotSelectedSkills(c);
                }
            }
        }
        

        // The label now shows the refunded total before the scene reloads.
        abPoints.text = "Ability Points: " + abilityPointsTemp.ToString();
       
       
        // The second repaint turns the greyed non-first-tier buttons from the loops above dark
        // again; the interactable state set by those loops stays true.
        ButtonBoolCheck();
        // Time.timeScale is global and survives a scene load, so it is restored to normal speed
        // before reloading.
        Time.timeScale = 1;
       // Writes the cleared flags and zeroed counts to disk before the reload, so the fresh scene
       // starts from the reset state.
       JsonStatsManager.instance.SaveToFile();
       AkSoundEngine.StopAll();
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        AkSoundEngine.PostEvent("Play_Music", gameObject);
        var scene = SceneManager.GetActiveScene();
        // Reloads the active scene by its build index so that all objects, this one included,
        // start again from the saved state. Unity performs the load on the next frame, so the
        // event posted after this call still runs against this object.
        SceneManager.LoadScene(scene.buildIndex);
        AkSoundEngine.PostEvent("Play_All", gameObject);
    }
    

    

   /// <summary>
   /// Charges one point after a purchase. Both the local count and SaveGame's unspent count drop by
   /// one, SaveGame's spent total rises by one, the file gets the new local count, and the file is
   /// saved and the tree repainted. For example, 5 unspent and 2 spent become 4 and 3. Callers set
   /// their skill flag before calling, so the repaint already shows the new pick.
   /// </summary>
   public void ButtonOff()
   {
       //after purchase turns button off and reduces skill points
       abilityPointsTemp -= 1;
       SaveGame.instance.abilityPoints -= 1;
       abPoints.text = "Ability Points: " + abilityPointsTemp.ToString();
       JsonStatsManager.instance.returnFile().abilityPoints = abilityPointsTemp;
       SaveGame.instance.totalSkillPoints += 1;
       // The file is saved here, before the calling method copies its skill flag into the file
       // object, so that flag reaches disk with the next SaveToFile call.
       JsonStatsManager.instance.SaveToFile();
       ButtonBoolCheck();
   }

   
   //skill Trees
   
   
   //vitality ------------>
   public void VT1_1()
   {
       //System Restore
       if (abilityPointsTemp > 0 && !playerSkills.DP && !playerSkills.SShi)
       {
           // First vitality tier, System Restore (SyRe). It needs no prerequisite, only a point
           // and neither of the other first-tier picks, DP or SShi. The method does not test SyRe
           // itself; buying it twice is prevented only because SelectedSkills disables the button
           // once SyRe is set.
           playerSkills.SyRe = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().SyRe = playerSkills.SyRe;
       }
   }
   /// <summary>
   /// First vitality tier, Defensive Protocol (DP); blocked once System Restore or Shell Shield is
   /// owned, so only one of the three first-tier picks can ever be set.
   /// </summary>
   public void VT1_2()
   {
       //Defensive Protocol
       if (abilityPointsTemp > 0 && !playerSkills.SyRe && !playerSkills.SShi)
       {
           playerSkills.DP = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().DP = playerSkills.DP;
       }
   }
   /// <summary>
   /// First vitality tier, Shell Shield (SShi). Owning any one of SyRe, DP or SShi is the
   /// prerequisite VT2 and VT22 check.
   /// </summary>
   public void VT1_3()
   {
       //Shell Shield
       if (abilityPointsTemp > 0 && !playerSkills.SyRe && !playerSkills.DP)
       {
           playerSkills.SShi = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().SShi = playerSkills.SShi;
       }
   }
   /// <summary>
   /// Tier two, Shielding Strikes (SSt): it needs any first-tier vitality flag and is excluded by
   /// Agility Attacks (AA2). The checks are nested, so a failed one just returns with no feedback.
   /// </summary>
   public void VT2()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SyRe || playerSkills.DP || playerSkills.SShi)
           {
               if (!playerSkills.AA2)
               {
                   playerSkills.SSt = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SSt = playerSkills.SSt;
               }
           }
       }
   }
   /// <summary>
   /// Tier two, Agility Attacks (AA2), the only alternative to SSt; tier three (VT3, VT32, VT33)
   /// accepts either of the two.
   /// </summary>
   public void VT22()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SyRe || playerSkills.DP || playerSkills.SShi)
           {
               if (!playerSkills.SSt)
               {
                   playerSkills.AA2 = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().AA2 = playerSkills.AA2;
               }
           }
       }
   }
   /// <summary>
   /// Tier three, Armor Up (AU): needs SSt or AA2 and neither Technical Advances (TA) nor Fervor of
   /// Battle (FoB). ButtonOff's repaint then greys those two siblings.
   /// </summary>
   public void VT3()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AA2 || playerSkills.SSt)
           {
               if (!playerSkills.TA && !playerSkills.FoB)
               {
                   playerSkills.AU = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().AU = playerSkills.AU;
               }
           }
       }
   }
   /// <summary>
   /// Tier three, Technical Advances (TA): needs a tier-two vitality pick and is excluded by AU and
   /// FoB.
   /// </summary>
   public void VT32()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AA2 || playerSkills.SSt)
           {
               if (!playerSkills.AU && !playerSkills.FoB)
               {
                   playerSkills.TA = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().TA = playerSkills.TA;
               }
           }
       }
   }
   /// <summary>
   /// Tier three, Fervor of Battle (FoB). Any of AU, TA or FoB opens tier four.
   /// </summary>
   public void VT33()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AA2 || playerSkills.SSt)
           {
               if (!playerSkills.TA && !playerSkills.AU)
               {
                   playerSkills.FoB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().FoB = playerSkills.FoB;
               }
           }
       }
   }
   /// <summary>
   /// Tier four, Defense Mechanism (DM): needs a tier-three vitality pick and no Security Barrier
   /// (SB).
   /// </summary>
   public void VT4()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.TA || playerSkills.AU || playerSkills.FoB)
           {
               if (!playerSkills.SB)
               {
                   playerSkills.DM = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().DM = playerSkills.DM;
               }
           }
       }
   }
   /// <summary>
   /// Tier four, Security Barrier (SB), the only alternative to DM; either one opens tier five.
   /// </summary>
   public void VT41()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.TA || playerSkills.AU || playerSkills.FoB)
           {
               if (!playerSkills.DM)
               {
                   playerSkills.SB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SB = playerSkills.SB;
               }
           }
       }
   }
   /// <summary>
   /// Tier five, Vital Strikes (VS): needs DM or SB, and is blocked by Brute Force (BF) and
   /// Safeguarded Revenge (SGR).
   /// </summary>
   public void VT5()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DM || playerSkills.SB)
           {
               if (!playerSkills.BF && !playerSkills.SGR)
               {
                   playerSkills.VS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().VS = playerSkills.VS;
               }
           }
       }
   }
   /// <summary>
   /// Tier five, Brute Force (BF): excluded by VS and SGR.
   /// </summary>
   public void VT52()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DM || playerSkills.SB)
           {
               if (!playerSkills.VS && !playerSkills.SGR)
               {
                   playerSkills.BF = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().BF = playerSkills.BF;
               }
           }
       }
   }
   /// <summary>
   /// Tier five, Safeguarded Revenge (SGR): excluded by VS and BF. Any of the three opens tier six.
   /// </summary>
   public void VT53()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DM || playerSkills.SB)
           {
               if (!playerSkills.VS && !playerSkills.BF)
               {
                   playerSkills.SGR = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SGR = playerSkills.SGR;
               }
           }
       }
   }
   /// <summary>
   /// Tier six, Perfect Durability (PD): needs VS, BF or SGR and neither Power Surge (PS) nor Sonic
   /// Rifts (SR).
   /// </summary>
   public void VT6()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VS || playerSkills.BF || playerSkills.SGR)
           {
               if (!playerSkills.PS && !playerSkills.SR)
               {
                   playerSkills.PD = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().PD = playerSkills.PD;
               }
           }
       }
   }
   /// <summary>
   /// Tier six, Power Surge (PS): excluded by PD and SR.
   /// </summary>
   public void VT62()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VS || playerSkills.BF || playerSkills.SGR)
           {
               if (!playerSkills.PD && !playerSkills.SR)
               {
                   playerSkills.PS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().PS = playerSkills.PS;
               }
           }
       }
   }
   /// <summary>
   /// Tier six, Sonic Rifts (SR): excluded by PS and PD. Any of the three opens tier seven.
   /// </summary>
   public void VT63()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VS || playerSkills.BF || playerSkills.SGR)
           {
               if (!playerSkills.PS && !playerSkills.PD)
               {
                   playerSkills.SR = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SR = playerSkills.SR;
               }
           }
       }
   }
   /// <summary>
   /// Tier seven, Vigorous Regeneration (VR): needs SR, PS or PD and no Protection Screen (PSC).
   /// </summary>
   public void VT7()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SR || playerSkills.PS || playerSkills.PD)
           {
               if (!playerSkills.PSC)
               {
                   playerSkills.VR = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().VR = playerSkills.VR;
               }
           }
       }
   }
   /// <summary>
   /// Tier seven, Protection Screen (PSC), the only alternative to VR.
   /// </summary>
   public void VT71()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SR || playerSkills.PS || playerSkills.PD)
           {
               if (!playerSkills.VR)
               {
                   playerSkills.PSC = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().PSC = playerSkills.PSC;
               }
           }
       }
   }
   /// <summary>
   /// Last vitality tier, flag XV9, shown on the "Automated XV9 - BOT" button: needs VR or PSC and
   /// is excluded by NB and LL. No purchase method uses these three flags as a prerequisite.
   /// </summary>
   public void VT8()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VR || playerSkills.PSC)
           {
               if (!playerSkills.LL && !playerSkills.NB)
               {
                   playerSkills.XV9 = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().XV9 = playerSkills.XV9;
               }
           }
       }
   }
   /// <summary>
   /// Last vitality tier, flag NB, which ButtonBoolCheck shows on the button named "All In!".
   /// </summary>
   public void VT81()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VR || playerSkills.PSC)
           {
               if (!playerSkills.LL && !playerSkills.XV9)
               {
                   playerSkills.NB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().NB = playerSkills.NB;
               }
           }
       }
   }
   /// <summary>
   /// Last vitality tier, Lifeline (LL): excluded by XV9 and NB.
   /// </summary>
   public void VT82()
   {
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.VR || playerSkills.PSC)
           {
               if (!playerSkills.XV9 && !playerSkills.NB)
               {
                   playerSkills.LL = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LL = playerSkills.LL;
               }
           }
       }
   }
   
   
   
   
   //utility -------
   public void UT1()
   {
       // First utility tier, Overclock (O). It has only one sibling, Rapid Fury (RF), so a single
       // exclusion check is enough.
       if (abilityPointsTemp > 0 && !playerSkills.RF)
       {
           playerSkills.O = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().O = playerSkills.O;
       }
   }
   public void UT12()
   {
       // First utility tier, Rapid Fury (RF). Either O or RF unlocks tier two.
       if (abilityPointsTemp > 0 && !playerSkills.O)
       {
           playerSkills.RF = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().RF = playerSkills.RF;
       }
   }
   public void UT2()
   {
       // Tier two, Boost Engine (BE): needs O or RF and neither Last Chance (LC) nor Slowball
       // Shooter (SS).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.O || playerSkills.RF)
           {
               if (!playerSkills.LC && !playerSkills.SS)
               {
                   playerSkills.BE = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().BE = playerSkills.BE;
               }
           }
       }
   }
   public void UT21()
   {
       // Tier two, Last Chance (LC): excluded by BE and SS.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.O || playerSkills.RF)
           {
               if (!playerSkills.BE && !playerSkills.SS)
               {
                   playerSkills.LC = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LC = playerSkills.LC;
               }
           }
       }
   }
   public void UT22()
   {
       // Tier two, Slowball Shooter (SS): excluded by BE and LC; any of the three opens tier
       // three.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.O || playerSkills.RF)
           {
               if (!playerSkills.BE && !playerSkills.LC)
               {
                   playerSkills.SS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SS = playerSkills.SS;
               }
           }
       }
   }
   public void UT3()
   {
       // Tier three, Charging Power (CP): needs BE, LC or SS and is excluded by Charging Fire (CF)
       // and Light Speed (LiS).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.BE || playerSkills.LC || playerSkills.SS)
           {
               if (!playerSkills.CF && !playerSkills.LiS)
               {
                   playerSkills.CP = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().CP = playerSkills.CP;
               }
           }
       }
   }
   public void UT32()
   {
       // Tier three, Charging Fire (CF): excluded by CP and LiS.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.BE || playerSkills.LC || playerSkills.SS)
           {
               if (!playerSkills.CP && !playerSkills.LiS)
               {
                   playerSkills.CF = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().CF = playerSkills.CF;
               }
           }
       }
   }
   public void UT33()
   {
       // Tier three, Light Speed, stored as LiS; the similar LS flag belongs to the power branch's
       // Lethal Strikes.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.BE || playerSkills.LC || playerSkills.SS)
           {
               if (!playerSkills.CP && !playerSkills.CF)
               {
                   playerSkills.LiS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LiS = playerSkills.LiS;
               }
           }
       }
   }
   public void UT4()
   {
       // Tier four, Pulse Blast (PB): needs CF, CP or LiS and neither Cooling Cell (CC) nor Warped
       // Visions (WV).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.CF || playerSkills.CP || playerSkills.LiS)
           {
               if (!playerSkills.CC && !playerSkills.WV)
               {
                   playerSkills.PB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().PB = playerSkills.PB;
               }
           }
       }
   }
   public void UT42()
   {
       // Tier four, Cooling Cell (CC): excluded by PB and WV.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.CF || playerSkills.CP || playerSkills.LiS)
           {
               if (!playerSkills.PB && !playerSkills.WV)
               {
                   playerSkills.CC = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().CC = playerSkills.CC;
               }
           }
       }
   }
   public void UT43()
   {
       // Tier four, Warped Visions (WV): excluded by CC and PB; any of the three opens tier five.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.CF || playerSkills.CP || playerSkills.LiS)
           {
               if (!playerSkills.CC && !playerSkills.PB)
               {
                   playerSkills.WV = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().WV = playerSkills.WV;
               }
           }
       }
   }
   public void UT5()
   {
       // Tier five, Focus (FS): needs PB, CC or WV and neither Clarity (C) nor Coherence (Co).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.PB || playerSkills.CC || playerSkills.WV)
           {
               if (!playerSkills.C && !playerSkills.Co)
               {
                   playerSkills.FS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().FS = playerSkills.FS;
               }
           }
       }
   }
   public void UT51()
   {
       // Tier five, Clarity (C): excluded by FS and Co.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.PB || playerSkills.CC || playerSkills.WV)
           {
               if (!playerSkills.FS && !playerSkills.Co)
               {
                   playerSkills.C = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().C = playerSkills.C;
               }
           }
       }
   }
   public void UT52()
   {
       // Tier five, Coherence (Co): excluded by C and FS.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.PB || playerSkills.CC || playerSkills.WV)
           {
               if (!playerSkills.C && !playerSkills.FS)
               {
                   playerSkills.Co = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().Co = playerSkills.Co;
               }
           }
       }
   }
   public void UT6()
   {
       // Tier six, Corrupted Shells (CS): needs C, Co or FS and neither Frost Ammunition (FA) nor
       // Supersonic Dash (SSD).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.C || playerSkills.Co || playerSkills.FS)
           {
               if (!playerSkills.SSD && !playerSkills.FA)
               {
                   playerSkills.CS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().CS = playerSkills.CS;
               }
           }
       }
   }
   public void UT61()
   {
       // Tier six, Frost Ammunition (FA): excluded by CS and SSD.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.C || playerSkills.Co || playerSkills.FS)
           {
               if (!playerSkills.CS && !playerSkills.SSD)
               {
                   playerSkills.FA = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().FA = playerSkills.FA;
               }
           }
       }
   }
   public void UT62()
   {
       // Tier six, Supersonic Dash (SSD): excluded by CS and FA; any of the three opens tier
       // seven.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.C || playerSkills.Co || playerSkills.FS)
           {
               if (!playerSkills.CS && !playerSkills.FA)
               {
                   playerSkills.SSD = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SSD = playerSkills.SSD;
               }
           }
       }
   }
   public void UT7()
   {
       // Tier seven, flag FiT, shown on the "Frozen in Space" button: needs CS, FA or SSD and no
       // Kickstarter (KS). This tier has two options, so each checks only one sibling.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.CS || playerSkills.FA || playerSkills.SSD)
           {
               if (!playerSkills.KS)
               {
                   playerSkills.FiT = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().FiT = playerSkills.FiT;
               }
           }
       }
   }
   public void UT72()
   {
       // Tier seven, Kickstarter (KS), the only alternative to FiT.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.CS || playerSkills.FA || playerSkills.SSD)
           {
               if (!playerSkills.FiT)
               {
                   playerSkills.KS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().KS = playerSkills.KS;
               }
           }
       }
   }
   public void UT8()
   {
       // Last utility tier, Gambler's Fallacy (GF): needs FiT or KS and neither Time Capsule (TC)
       // nor Firewall Cracker (FC).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.FiT || playerSkills.KS)
           {
               if (!playerSkills.TC && !playerSkills.FC)
               {
                   playerSkills.GF = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().GF = playerSkills.GF;
               }
           }
       }
   }
   public void UT82()
   {
       // Last utility tier, Time Capsule (TC): excluded by GF and FC.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.FiT || playerSkills.KS)
           {
               if (!playerSkills.GF && !playerSkills.FC)
               {
                   playerSkills.TC = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().TC = playerSkills.TC;
               }
           }
       }
   }
   public void UT83()
   {
       // Last utility tier, Firewall Cracker (FC): excluded by TC and GF.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.FiT || playerSkills.KS)
           {
               if (!playerSkills.TC && !playerSkills.GF)
               {
                   playerSkills.FC = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().FC = playerSkills.FC;
               }
           }
       }
   }
   
   
   
   
   //power ------
   public void PT1()
   {
       // First power tier, Amplify the Volume (AoV). Its only sibling is Overheating (OH).
       if (abilityPointsTemp > 0 && !playerSkills.OH)
       {
           playerSkills.AoV = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().AoV = playerSkills.AoV;
       }
   }
   public void PT11()
   {
       // First power tier, Overheating (OH). Either AoV or OH unlocks tier two.
       if (abilityPointsTemp > 0 && !playerSkills.AoV)
       {
           playerSkills.OH = true;
           ButtonOff();
           JsonStatsManager.instance.returnFile().OH = playerSkills.OH;
       }
   }
   public void PT2()
   {
       // Tier two, Loaded Weapon (LW): needs AoV or OH and is excluded by JoAT and DH. Unlike the
       // other purchases it also changes stats through StatsTree, which ClearSkills reverses.
       // Update also shows crit chance as 0% while LW is set.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AoV || playerSkills.OH)
           {
               if (!playerSkills.JoAT && !playerSkills.DH)
               {
                   playerSkills.LW = true;
                   // Lets StatsTree adjust crit-related stats for Loaded Weapon. This runs before
                   // ButtonOff, so its save keeps the refund.
                   stats.LoadedWeaponReturnCritDamageStats();
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LW = playerSkills.LW;
               }
           }
       }
   }
   public void PT21()
   {
       // Tier two, flag JoAT, shown on the "Jack of All Trades" button: excluded by LW and DH.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AoV || playerSkills.OH)
           {
               if (!playerSkills.LW && !playerSkills.DH)
               {
                   playerSkills.JoAT = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().JoAT = playerSkills.JoAT;
               }
           }
       }
   }
   public void PT22()
   {
       // Tier two, flag DH, shown on the "Datahack" button: excluded by JoAT and LW; any of the
       // three opens tier three.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.AoV || playerSkills.OH)
           {
               if (!playerSkills.JoAT && !playerSkills.LW)
               {
                   playerSkills.DH = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().DH = playerSkills.DH;
               }
           }
       }
   }
   public void PT3()
   {
       // Tier three, Lashing Blitz (LB): needs any tier-two power pick and no Collateral Damage
       // (CD).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.JoAT || playerSkills.LW || playerSkills.DH)
           {
               if (!playerSkills.CD)
               {
                   playerSkills.LB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LB = playerSkills.LB;
               }
           }
       }
   }
   public void PT32()
   {
       // Tier three, Collateral Damage (CD), the only alternative to LB.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.JoAT || playerSkills.LW || playerSkills.DH)
           {
               if (!playerSkills.LB)
               {
                   playerSkills.CD = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().CD = playerSkills.CD;
               }
           }
       }
   }
   public void PT4()
   {
       // Tier four, Lethal Strikes (LS): needs LB or CD. It is excluded by BackF, whose button is
       // named "Afterburner", and by Triple Threat (TT).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.LB || playerSkills.CD)
           {
               if (!playerSkills.BackF && !playerSkills.TT)
               {
                   playerSkills.LS = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().LS = playerSkills.LS;
               }
           }
       }
   }
   public void PT41()
   {
       // Tier four, flag BackF, which ButtonBoolCheck shows on the button named "Afterburner", not
       // "Backfire".
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.LB || playerSkills.CD)
           {
               if (!playerSkills.LS && !playerSkills.TT)
               {
                   playerSkills.BackF = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().BackF = playerSkills.BackF;
               }
           }
       }
   }
   public void PT42()
   {
       // Tier four, Triple Threat (TT): excluded by BackF and LS; any of the three opens tier
       // five.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.LB || playerSkills.CD)
           {
               if (!playerSkills.BackF && !playerSkills.LS)
               {
                   playerSkills.TT = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().TT = playerSkills.TT;
               }
           }
       }
   }
   public void PT5()
   {
       // Tier five, flag Fl, shown on the button named "Backfire": needs LS, BackF or TT and no
       // VZ.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.BackF || playerSkills.LS || playerSkills.TT)
           {
               if (!playerSkills.VZ)
               {
                   playerSkills.Fl = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().Fl = playerSkills.Fl;
               }
           }
       }
   }
   public void PT51()
   {
       // Tier five, flag VZ, shown on the "Trip Mine" button. Fl or VZ opens tier six.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.BackF || playerSkills.LS || playerSkills.TT)
           {
               if (!playerSkills.Fl)
               {
                   playerSkills.VZ = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().VZ = playerSkills.VZ;
               }
           }
       }
   }
   public void PT6()
   {
       // Tier six, Doom Blades (DB): needs Fl or VZ and is excluded by Gatling Gun (GG) and Rocket
       // Mayhem (RM).
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.Fl || playerSkills.VZ)
           {
               if (!playerSkills.GG && !playerSkills.RM)
               {
                   playerSkills.DB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().DB = playerSkills.DB;
               }
           }
       }
   }
   public void PT61()
   {
       // Tier six, Gatling Gun (GG): excluded by DB and RM.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.Fl || playerSkills.VZ)
           {
               if (!playerSkills.DB && !playerSkills.RM)
               {
                   playerSkills.GG = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().GG = playerSkills.GG;
               }
           }
       }
   }
   public void PT62()
   {
       // Tier six, Rocket Mayhem (RM): excluded by DB and GG; any of the three opens tier seven.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.Fl || playerSkills.VZ)
           {
               if (!playerSkills.DB && !playerSkills.GG)
               {
                   playerSkills.RM = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().RM = playerSkills.RM;
               }
           }
       }
   }
   public void PT7()
   {
       // Tier seven, flag SingB, shown on the "Singular Regulation" button: needs DB, GG or RM and
       // neither DT nor TB.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DB || playerSkills.GG || playerSkills.RM)
           {
               if (!playerSkills.DT && !playerSkills.TB)
               {
                   playerSkills.SingB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().SingB = playerSkills.SingB;
               }
           }
       }
   }
   public void PT71()
   {
       // Tier seven, flag DT, shown on "Double Trouble": excluded by SingB and TB.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DB || playerSkills.GG || playerSkills.RM)
           {
               if (!playerSkills.SingB && !playerSkills.TB)
               {
                   playerSkills.DT = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().DT = playerSkills.DT;
               }
           }
       }
   }
   public void PT72()
   {
       // Tier seven, flag TB, shown on "Triple Barrage": excluded by DT and SingB.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.DB || playerSkills.GG || playerSkills.RM)
           {
               if (!playerSkills.DT && !playerSkills.SingB)
               {
                   playerSkills.TB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().TB = playerSkills.TB;
               }
           }
       }
   }
   public void PT8()
   {
       // Last power tier, Engine Burst (EB): needs SingB, DT or TB and neither ES nor AI.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SingB || playerSkills.DT || playerSkills.TB)
           {
               if (!playerSkills.ES && !playerSkills.AI)
               {
                   playerSkills.EB = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().EB = playerSkills.EB;
               }
           }
       }
   }
   public void PT81()
   {
       // Last power tier, flag ES, shown on the "Bouncing Grenade" button.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SingB || playerSkills.DT || playerSkills.TB)
           {
               if (!playerSkills.EB && !playerSkills.AI)
               {
                   playerSkills.ES = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().ES = playerSkills.ES;
               }
           }
       }
   }
   public void PT82()
   {
       // Last power tier, flag AI, shown on the "Death Gate" button. The vitality button "All In!"
       // is driven by NB instead.
       if (abilityPointsTemp > 0)
       {
           if (playerSkills.SingB || playerSkills.DT || playerSkills.TB)
           {
               if (!playerSkills.ES && !playerSkills.EB)
               {
                   playerSkills.AI = true;
                   ButtonOff();
                   JsonStatsManager.instance.returnFile().AI = playerSkills.AI;
               }
           }
       }
   }

   /// <summary>
   /// Marks a purchased skill. It disables the button so it cannot be clicked again and tints it by
   /// branch. ButtonBoolCheck calls it for every owned flag, so it runs again on each repaint.
   /// </summary>
   public void SelectedSkills(GameObject button)
   {
       button.GetComponent<Button>().interactable = false;
       // Button.colors is a ColorBlock struct, so this is a copy; the changes only take effect
       // when it is assigned back at the end.
       var colours = button.GetComponent<Button>().colors;
       
       // The branch is chosen by list membership. A button in none of the three lists keeps its
       // current normal colour, but still gets the multiplier and is disabled.
       if (vitButtons.Contains(button))
       {
           colours.normalColor = new Color(0.03f,0.49f,0.00f,0.27f);
           
       }
       else if(utiButtons.Contains(button))
       {
           colours.normalColor = new Color(0.03f,0.00f,0.82f,0.27f);
          
       }
       else if (powButtons.Contains(button))
       {
           colours.normalColor = new Color(0.49f,0.03f,0.00f,0.27f);
           
       }

       // colorMultiplier scales the state colours; 5 brightens the faint branch tint, while the
       // other three painters reset it to 1.
       colours.colorMultiplier = 5;
       button.GetComponent<Button>().colors = colours;
   }

   /// <summary>
   /// Grey for an option passed over, that is, a sibling of the pick in the same tier. It leaves
   /// interactable untouched; the purchase methods' sibling checks are what refuse it.
   /// </summary>
   public void NotSelectedSkills(GameObject button)
   {
       var colours = button.GetComponent<Button>().colors;
       colours.normalColor = new Color(0.52f,0.51f,0.51f,0.29f);
       colours.colorMultiplier = 1;
       button.GetComponent<Button>().colors = colours;
   }

   /// <summary>
   /// Near-opaque light grey marking a skill whose prerequisite is met and that can be bought now.
   /// </summary>
   public void SkillsToSelect(GameObject button)
   {

       var colours = button.GetComponent<Button>().colors; 
       colours.normalColor = new Color(0.55f,0.55f,0.55f,0.92f);
       colours.colorMultiplier = 1;
       button.GetComponent<Button>().colors = colours;
   }
   /// <summary>
   /// Dark, near-opaque colour for a skill whose prerequisite is not yet owned. It does not disable
   /// the button; the purchase methods' prerequisite checks refuse the click instead.
   /// </summary>
   public void NonSelectableSkills(GameObject button)
   {
       var colours = button.GetComponent<Button>().colors;
       colours.normalColor = new Color(0.05f,0.05f,0.05f,0.84f);
       colours.colorMultiplier = 1;
       button.GetComponent<Button>().colors = colours;
   }

   /// <summary>
   /// Repaints every button from the Skills flags alone. Blocks run in tree order. The first loops
   /// set each branch's starting state; then each owned flag's block marks itself selected, greys
   /// its siblings and makes the next tier selectable. Later blocks overwrite earlier colours, so
   /// the deepest pick decides the colours around it. Buttons are matched by exact GameObject name,
   /// so renaming one in the scene leaves it unpainted.
   /// </summary>
   public void ButtonBoolCheck()
   {

       // Starting state for vitality, used only while no first-tier vitality skill is owned: the
       // three first-tier buttons become selectable and every other button except "Image" turns
       // dark.
       foreach (var a in vitButtons)
       {
           if (!playerSkills.SyRe && !playerSkills.DP && !playerSkills.SShi)
           {
               if (a.name == "System Restore")
               {
                   SkillsToSelect(a);
               }
               else if (a.name == "Defensive Protocol")
               {
                   SkillsToSelect(a);
               }
               else if (a.name == "Shell Shield")
               {
                   SkillsToSelect(a);
               }
               else if (a.name != "Image")
               {
                   NonSelectableSkills(a);
               }
           }
       }
       
       // Utility starting state with Overclock and Rapid Fury selectable. It is skipped once O or
       // RF is set; the O or RF block below then paints the remaining buttons dark instead.
       foreach (var b in utiButtons)
       {
           if (!playerSkills.O && !playerSkills.RF)
           {
               if (b.name == "Overclock" )
               {
                   SkillsToSelect(b);
               }else if (b.name == "Rapid Fury" )
               {
                   SkillsToSelect(b);
               }
               else if(b.name != "Image")
               { 
                   NonSelectableSkills(b);
               }
           }
       }
       // Power starting state; once AoV or OH is owned, the AoV and OH blocks take over darkening
       // the other buttons.
       foreach (var c in powButtons)
       {
           if (!playerSkills.AoV && !playerSkills.OH)
           {
               if (c.name == "Amplify the Volume" )
               {
                   SkillsToSelect(c);
               }else if (c.name == "Overheating" )
               {
                   SkillsToSelect(c);
               }
               else if(c.name != "Image")
               { 
                   NonSelectableSkills(c);
               }
           }
       }
       
       
        /// Vitality
        if (playerSkills.SyRe)
        {
            // System Restore owned: it is selected, the other two first-tier buttons are greyed,
            // the two tier-two buttons become selectable, and everything else except "Image" turns
            // dark. Blocks for deeper picks then repaint parts of this.
            foreach (var item in vitButtons)
            {
                if (item.name == "System Restore")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Defensive Protocol")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Shell Shield")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Shielding Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Agility Attacks")
                {
                    SkillsToSelect(item);
                }else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Defensive
        if (playerSkills.DP)
        {
            // Same as the SyRe block, with Defensive Protocol as the pick.
            foreach (var item in vitButtons)
            {
                if (item.name == "Defensive Protocol")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "System Restore")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Shell Shield")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Shielding Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Agility Attacks")
                {
                    SkillsToSelect(item);
                }
                else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Shell
        if (playerSkills.SShi)
        {
            // Same pattern for Shell Shield (SShi).
            foreach (var item in vitButtons)
            {
                if (item.name == "Shell Shield")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Defensive Protocol")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "System Restore")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Shielding Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Agility Attacks")
                {
                    SkillsToSelect(item);
                }
                else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Shielding Strikes
        if (playerSkills.SSt)
        {
            // Shielding Strikes owned: it is selected, Agility Attacks greyed and the three
            // tier-three buttons made selectable. There is no fallback branch here, so buttons not
            // named keep the colours set above.
            foreach (var item in vitButtons)
            {
                if (item.name == "Shielding Strikes")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Agility Attacks")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Armor Up")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Technical Advances")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Fervor of Battle")
                {
                    SkillsToSelect(item);
                }
            }
        }
        //Agility Attacks
        if (playerSkills.AA2)
        {
            // Agility Attacks (AA2) counterpart of the SSt block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Agility Attacks")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Shielding Strikes")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Armor Up")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Technical Advances")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Fervor of Battle")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Armor Up
        if (playerSkills.AU)
        {
            // Armor Up owned: the other tier-three buttons are greyed, and Defense Mechanism and
            // Security Barrier become selectable.
            foreach (var item in vitButtons)
            {
                if (item.name == "Armor Up")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Technical Advances")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Fervor of Battle")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Defense Mechanism")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Security Barrier")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Tech Advances
        if (playerSkills.TA)
        {
            // Technical Advances (TA) counterpart of the AU block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Technical Advances")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Armor Up")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Fervor of Battle")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Defense Mechanism")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Security Barrier")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Fervor of Battle
        if (playerSkills.FoB)
        {
            // Fervor of Battle (FoB) counterpart of the AU block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Fervor of Battle")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Technical Advances")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Armor Up")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Defense Mechanism")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Security Barrier")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Defense Mech
        if (playerSkills.DM)
        {
            // Defense Mechanism owned: Security Barrier is greyed and the three tier-five buttons
            // become selectable.
            foreach (var item in vitButtons)
            {
                if (item.name == "Defense Mechanism")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Security Barrier")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vital Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Brute Force")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Safeguarded Revenge")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Security Barrier
        if (playerSkills.SB)
        {
            // Security Barrier (SB) counterpart of the DM block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Security Barrier")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Defense Mechanism")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vital Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Brute Force")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Safeguarded Revenge")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Vital Strikes
        if (playerSkills.VS)
        {
            // Vital Strikes owned: Brute Force and Safeguarded Revenge are greyed, and the
            // tier-six buttons (Perfect Durability, Power Surge, Sonic Rifts) become selectable.
            foreach (var item in vitButtons)
            {
                if (item.name == "Vital Strikes")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Brute Force")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Safeguarded Revenge")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Perfect Durability")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Power Surge")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Sonic Rifts")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Brute Force
        if (playerSkills.BF)
        {
            // Brute Force (BF) counterpart of the VS block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Brute Force")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Vital Strikes")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Safeguarded Revenge")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Perfect Durability")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Power Surge")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Sonic Rifts")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Safeguarded Revenge
        if (playerSkills.SGR)
        {
            // Safeguarded Revenge (SGR) counterpart of the VS block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Safeguarded Revenge")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Brute Force")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vital Strikes")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Perfect Durability")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Power Surge")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Sonic Rifts")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Perfect Durability
        if (playerSkills.PD)
        {
            // Perfect Durability owned: Power Surge and Sonic Rifts are greyed, and Vigorous
            // Regeneration and Protection Screen become selectable.
            foreach (var item in vitButtons)
            {
                if (item.name == "Perfect Durability")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Power Surge")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Sonic Rifts")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vigorous Regeneration")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Protection Screen")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Power Surge
        if (playerSkills.PS)
        {
            // Power Surge (PS) counterpart of the PD block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Power Surge")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Perfect Durability")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Sonic Rifts")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vigorous Regeneration")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Protection Screen")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Sonic Rifts
        if (playerSkills.SR)
        {
            // Sonic Rifts (SR) counterpart of the PD block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Sonic Rifts")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Power Surge")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Perfect Durability")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Vigorous Regeneration")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Protection Screen")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Vigorous Regeneration
        if (playerSkills.VR)
        {
            // Vigorous Regeneration owned: Protection Screen is greyed, and the last-tier buttons
            // "Automated XV9 - BOT", "All In!" and "Lifeline" become selectable.
            foreach (var item in vitButtons)
            {
                if (item.name == "Vigorous Regeneration")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Protection Screen")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Automated XV9 - BOT")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "All In!")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Lifeline")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Protection Screen
        if (playerSkills.PSC)
        {
            // Protection Screen (PSC) counterpart of the VR block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Protection Screen")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Vigorous Regeneration")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Automated XV9 - BOT")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "All In!")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Lifeline")
                {
                    SkillsToSelect(item);
                } 
                
            }
        }

        //Automated XV9 - [BOT]
        if (playerSkills.XV9)
        {
            // Last vitality tier: only the pick and its two siblings are painted, as there is no
            // further tier to open.
            foreach (var item in vitButtons)
            {
                if (item.name == "Automated XV9 - BOT")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "All In!")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lifeline")
                {
                    NotSelectedSkills(item);
                } 
                
            }
        }

        //NB
        if (playerSkills.NB)
        {
            // The NB flag drives the button named "All In!".
            foreach (var item in vitButtons)
            {
                if (item.name == "All In!")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Automated XV9 - BOT")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lifeline")
                {
                    NotSelectedSkills(item);
                } 
                
            }
        }

        //Lifeline
        if (playerSkills.LL)
        {
            // Lifeline (LL) counterpart of the XV9 block.
            foreach (var item in vitButtons)
            {
                if (item.name == "Lifeline")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "All In!")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Automated XV9 - BOT")
                {
                    NotSelectedSkills(item);
                } 
                
            }
        }
        
        
        /// Utility
        //Overclock
        if (playerSkills.O)
        {
            // Overclock owned: Rapid Fury is greyed, the tier-two utility buttons become
            // selectable and all others except "Image" turn dark. This replaces the starting-state
            // loop, which skipped because O is set.
            foreach (var item in utiButtons)
            {
                if (item.name == "Overclock")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Rapid Fury")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Boost Engine")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Last Chance")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Slowball Shooter")
                {
                    SkillsToSelect(item);
                }else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Rapid Fury
        if (playerSkills.RF)
        {
            // Rapid Fury (RF) counterpart of the Overclock block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Rapid Fury")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Overclock")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Boost Engine")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Last Chance")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Slowball Shooter")
                {
                    SkillsToSelect(item);
                } else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Last Chance
        if (playerSkills.LC)
        {
            // Last Chance owned: the other tier-two buttons are greyed, and the three tier-three
            // buttons become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Last Chance")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Boost Engine")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Slowball Shooter")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Charging Power")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Charging Fire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Light Speed")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Boost Engine
        if (playerSkills.BE)
        {
            // Boost Engine (BE) counterpart of the LC block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Boost Engine")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Last Chance")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Slowball Shooter")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Charging Power")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Charging Fire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Light Speed")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Slowball Shooter
        if (playerSkills.SS)
        {
            // Slowball Shooter (SS) counterpart of the LC block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Slowball Shooter")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Last Chance")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Boost Engine")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Charging Power")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Charging Fire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Light Speed")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Charging Fire
        if (playerSkills.CF)
        {
            // Charging Fire owned: Charging Power and Light Speed are greyed, and Pulse Blast,
            // Cooling Cell and Warped Visions become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Charging Fire")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Charging Power")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Light Speed")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Pulse Blast")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Cooling Cell")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Warped Visions")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Charging Power
        if (playerSkills.CP)
        {
            // Charging Power (CP) counterpart of the CF block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Charging Power")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Charging Fire")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Light Speed")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Pulse Blast")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Cooling Cell")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Warped Visions")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Light Speed
        if (playerSkills.LiS)
        {
            // Light Speed uses the LiS flag; the LS flag belongs to Lethal Strikes in the power
            // branch.
            foreach (var item in utiButtons)
            {
                if (item.name == "Light Speed")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Charging Fire")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Charging Power")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Pulse Blast")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Cooling Cell")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Warped Visions")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Pulse Blast
        if (playerSkills.PB)
        {
            // Pulse Blast owned: Cooling Cell and Warped Visions are greyed, and Clarity,
            // Coherence and Focus become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Pulse Blast")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Cooling Cell")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Warped Visions")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Clarity")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Coherence")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Focus")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Cooling Cell
        if (playerSkills.CC)
        {
            // Cooling Cell (CC) counterpart of the PB block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Cooling Cell")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Pulse Blast")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Warped Visions")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Clarity")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Coherence")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Focus")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Warped Visions
        if (playerSkills.WV)
        {
            // Warped Visions (WV) counterpart of the PB block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Warped Visions")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Cooling Cell")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Pulse Blast")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Clarity")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Coherence")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Focus")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Coherence
        if (playerSkills.Co)
        {
            // Coherence (Co) owned: Clarity (C) and Focus (FS) are greyed, and the three tier-six
            // utility buttons become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Coherence")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Clarity")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Focus")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Corrupted Shells")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Frost Ammunition")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Supersonic Dash")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Clarity
        if (playerSkills.C)
        {
            // Clarity (C) counterpart of the Co block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Clarity")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Coherence")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Focus")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Corrupted Shells")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Frost Ammunition")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Supersonic Dash")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Focus
        if (playerSkills.FS)
        {
            // Focus (FS) counterpart of the Co block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Focus")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Coherence")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Clarity")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Corrupted Shells")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Frost Ammunition")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Supersonic Dash")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Corrupted Shells
        if (playerSkills.CS)
        {
            // Corrupted Shells owned: Frost Ammunition and Supersonic Dash are greyed, and the two
            // tier-seven buttons become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Corrupted Shells")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Frost Ammunition")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Supersonic Dash")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Frozen in Space")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Kickstarter")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Frost Ammunition
        if (playerSkills.FA)
        {
            // Frost Ammunition (FA) counterpart of the CS block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Frost Ammunition")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Corrupted Shells")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Supersonic Dash")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Frozen in Space")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Kickstarter")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Supersonic Dash
        if (playerSkills.SSD)
        {
            // Supersonic Dash (SSD) counterpart of the CS block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Supersonic Dash")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Corrupted Shells")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Frost Ammunition")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Frozen in Space")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Kickstarter")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Frozen in Space
        if (playerSkills.FiT)
        {
            // The FiT flag drives the "Frozen in Space" button. With it owned, Kickstarter is
            // greyed and the three last-tier utility buttons become selectable.
            foreach (var item in utiButtons)
            {
                if (item.name == "Frozen in Space")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Kickstarter")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Gambler's Fallacy")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Time Capsule")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Firewall Cracker")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Kickstarter
        if (playerSkills.KS)
        {
            // Kickstarter (KS) counterpart of the FiT block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Kickstarter")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Frozen in Space")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Gambler's Fallacy")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Time Capsule")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Firewall Cracker")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Gambler's Fallacy
        if (playerSkills.GF)
        {
            // Last utility tier: only the pick and its two siblings change colour.
            foreach (var item in utiButtons)
            {
                if (item.name == "Gambler's Fallacy")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Time Capsule")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Firewall Cracker")
                {
                    NotSelectedSkills(item);
                }
            }
        }

        //Time Capsule
        if (playerSkills.TC)
        {
            // Time Capsule (TC) counterpart of the GF block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Time Capsule")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Gambler's Fallacy")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Firewall Cracker")
                {
                    NotSelectedSkills(item);
                }
            }
        }

        //Firewall Cracker
        if (playerSkills.FC)
        {
            // Firewall Cracker (FC) counterpart of the GF block.
            foreach (var item in utiButtons)
            {
                if (item.name == "Firewall Cracker")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Gambler's Fallacy")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Time Capsule")
                {
                    NotSelectedSkills(item);
                }
            }
        }

        
        /// Power
        //Amplify the Volume
        if (playerSkills.AoV)
        {
            // Amplify the Volume owned: Overheating is greyed, the tier-two power buttons become
            // selectable and all remaining power buttons except "Image" turn dark.
            foreach (var item in powButtons)
            {
                if (item.name == "Amplify the Volume")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Overheating")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Loaded Weapon")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Jack of All Trades")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Datahack")
                {
                    SkillsToSelect(item);
                }else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Overheating
        if (playerSkills.OH)
        {
            // Overheating (OH) counterpart of the AoV block.
            foreach (var item in powButtons)
            {
                if (item.name == "Overheating")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Amplify the Volume")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Loaded Weapon")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Jack of All Trades")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Datahack")
                {
                    SkillsToSelect(item);
                } else if (item.name != "Image")
                {
                    NonSelectableSkills(item);
                }
            }
        }

        //Loaded Weapon
        if (playerSkills.LW)
        {
            // Loaded Weapon owned: Jack of All Trades and Datahack are greyed, and Lashing Blitz
            // and Collateral Damage become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Loaded Weapon")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Jack of All Trades")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Datahack")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lashing Blitz")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Collateral Damage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Jack of All Trades
        if (playerSkills.JoAT)
        {
            // JoAT counterpart of the LW block.
            foreach (var item in powButtons)
            {
                if (item.name == "Jack of All Trades")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Loaded Weapon")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Datahack")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lashing Blitz")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Collateral Damage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Datahack
        if (playerSkills.DH)
        {
            // DH counterpart of the LW block.
            foreach (var item in powButtons)
            {
                if (item.name == "Datahack")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Loaded Weapon")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Jack of All Trades")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lashing Blitz")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Collateral Damage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Lashing Blitz
        if (playerSkills.LB)
        {
            // Lashing Blitz owned: Collateral Damage is greyed, and the tier-four buttons Lethal
            // Strikes, Afterburner and Triple Threat become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Lashing Blitz")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Collateral Damage")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lethal Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Afterburner")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Triple Threat")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Collateral Damage
        if (playerSkills.CD)
        {
            // Collateral Damage (CD) counterpart of the LB block.
            foreach (var item in powButtons)
            {
                if (item.name == "Collateral Damage")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Lashing Blitz")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lethal Strikes")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Afterburner")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Triple Threat")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Lethal Strikes
        if (playerSkills.LS)
        {
            // Lethal Strikes owned: "Afterburner" and "Triple Threat" are greyed, and "Backfire"
            // (flag Fl) and "Trip Mine" (flag VZ) become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Lethal Strikes")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Afterburner")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Triple Threat")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Backfire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Trip Mine")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Afterburner
        if (playerSkills.BackF)
        {
            // The BackF flag paints the "Afterburner" button.
            foreach (var item in powButtons)
            {
                if (item.name == "Afterburner")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Lethal Strikes")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Triple Threat")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Backfire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Trip Mine")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Triple Threat
        if (playerSkills.TT)
        {
            // Triple Threat (TT) counterpart of the LS block.
            foreach (var item in powButtons)
            {
                if (item.name == "Triple Threat")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Afterburner")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Lethal Strikes")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Backfire")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Trip Mine")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Backfire
        if (playerSkills.Fl)
        {
            // The Fl flag paints the "Backfire" button; "Trip Mine" is greyed and the tier-six
            // buttons become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Backfire")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Trip Mine")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Doom Blades")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Gatling Gun")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Rocket Mayhem")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Trip Mine
        if (playerSkills.VZ)
        {
            // The VZ flag paints the "Trip Mine" button.
            foreach (var item in powButtons)
            {
                if (item.name == "Trip Mine")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Backfire")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Doom Blades")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Gatling Gun")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Rocket Mayhem")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Doom Blades
        if (playerSkills.DB)
        {
            // Doom Blades owned: Gatling Gun and Rocket Mayhem are greyed, and the three
            // tier-seven buttons become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Doom Blades")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Gatling Gun")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Rocket Mayhem")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Singular Regulation")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Double Trouble")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Triple Barrage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Gatling Gun
        if (playerSkills.GG)
        {
            // Gatling Gun (GG) counterpart of the DB block.
            foreach (var item in powButtons)
            {
                if (item.name == "Gatling Gun")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Doom Blades")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Rocket Mayhem")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Singular Regulation")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Double Trouble")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Triple Barrage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Rocket Mayhem
        if (playerSkills.RM)
        {
            // Rocket Mayhem (RM) counterpart of the DB block.
            foreach (var item in powButtons)
            {
                if (item.name == "Rocket Mayhem")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Doom Blades")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Gatling Gun")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Singular Regulation")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Double Trouble")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Triple Barrage")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Singular Regulation
        if (playerSkills.SingB)
        {
            // The SingB flag paints "Singular Regulation"; the last-tier buttons Engine Burst,
            // Bouncing Grenade and Death Gate become selectable.
            foreach (var item in powButtons)
            {
                if (item.name == "Singular Regulation")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Double Trouble")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Triple Barrage")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Engine Burst")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Bouncing Grenade")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Death Gate")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Double Trouble
        if (playerSkills.DT)
        {
            // Double Trouble (DT) counterpart of the SingB block.
            foreach (var item in powButtons)
            {
                if (item.name == "Double Trouble")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Singular Regulation")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Triple Barrage")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Engine Burst")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Bouncing Grenade")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Death Gate")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Triple Barrage
        if (playerSkills.TB)
        {
            // Triple Barrage (TB) counterpart of the SingB block.
            foreach (var item in powButtons)
            {
                if (item.name == "Triple Barrage")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Double Trouble")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Singular Regulation")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Engine Burst")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Bouncing Grenade")
                {
                    SkillsToSelect(item);
                }
                else if (item.name == "Death Gate")
                {
                    SkillsToSelect(item);
                }
            }
        }

        //Engine Burst
        if (playerSkills.EB)
        {
            // Last power tier: only the pick and its two siblings change colour.
            foreach (var item in powButtons)
            {
                if (item.name == "Engine Burst")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Bouncing Grenade")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Death Gate")
                {
                    NotSelectedSkills(item);
                }
            }
        }

        //Bouncing Grenade
        if (playerSkills.ES)
        {
            // The ES flag paints the "Bouncing Grenade" button.
            foreach (var item in powButtons)
            {
                if (item.name == "Bouncing Grenade")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Engine Burst")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Death Gate")
                {
                    NotSelectedSkills(item);
                }
            }
        }

        //Death Gate
        if (playerSkills.AI)
        {
            // The AI flag paints the "Death Gate" button.
            foreach (var item in powButtons)
            {
                if (item.name == "Death Gate")
                {
                    SelectedSkills(item);
                }
                else if (item.name == "Bouncing Grenade")
                {
                    NotSelectedSkills(item);
                }
                else if (item.name == "Engine Burst")
                {
                    NotSelectedSkills(item);
                }
            }
        }
   }
}
