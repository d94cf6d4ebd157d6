/*
 * Tracks game progress and turns it into Steam achievements and cosmetic unlock flags stored in
 * PlayerPrefs. One instance survives scene loads and is shared through the static script field.
 * Start sums lifetime counters over the three JSON save slots and reads other counters from
 * PlayerPrefs. Update times scene 5, watches player health in scenes 8 and 31, and on its first
 * two passes loads cosmetic flags and per-skill usage into SaveGame.instance.skillsUsed and the
 * three usage arrays. Counter methods raise a count and pass it to its check; each check queries
 * Steam through GetAchievementStatus, reads the shared unlockTest result and, if still locked,
 * hands its achievement number to SaveGame.instance.UnlockSteamAchievement.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SteamAchievements : MonoBehaviour
{
    /// <summary>
    /// The single live instance, set in Awake; a second copy that finds this already set to another
    /// object destroys itself.
    /// </summary>
    public static SteamAchievements script;
    
    #region Stat and Achievments

    /// <summary>
    /// Looked up again on every frame spent in scene 8 or 31, so it always refers to the player of
    /// the current scene.
    /// </summary>
    private Player playerscript;
    
    
    /// <summary>
    /// Lifetime totals summed over all three save slots in Start; they stay zero when Start returns
    /// early in survival mode.
    /// </summary>
    int shellNodeCount;
    int pulseNodeCount;
    int boomBoxNodeCount;
    int speedNodeCount;
    int killCount;
    /// <summary>
    /// Seeded from PlayerPrefs in Start and then raised by the Get... counter methods below.
    /// </summary>
    int keyCount;
    int generatorCount;
    int launcherCount;
    int rocketCount;
    /// <summary>
    /// barrelCount, doomCount and DeathCount are not loaded from anywhere, so each starts at zero
    /// in every session.
    /// </summary>
    int barrelCount;
    int doomCount;
    int DeathCount;
    /// <summary>
    /// Seconds spent in scene build index 5, summed per frame in Update and reset to zero only by
    /// CompleteLevelUnder140.
    /// </summary>
    float level5Timer;
    int waveDashCount;

    /// <summary>
    /// Starts true and is set false in Update once the player's health in scene 8 or 31 drops below
    /// maximum; nothing here sets it true again.
    /// </summary>
    private bool NoDamage = true;
    /// <summary>
    /// Switched only through PacfistTrue and PacfistFalse, and read by Pacifist.
    /// </summary>
    private bool pacifist = true;

    /// <summary>
    /// Filled from PlayerPrefs in Update: usedVital mirrors skillsUsed 0 to 20 and usedUtil mirrors
    /// 21 to 40 plus 62 and 63, so usedVital[21] keeps its default false.
    /// </summary>
    public bool[] usedVital = new bool[22];
    public bool[] usedUtil = new bool[22];

    
    /// <summary>
    /// Mirrors skillsUsed 41 to 61 in slots 0 to 20, so usedPower[21] keeps its default false.
    /// </summary>
    public bool[] usedPower = new bool[22];
    /// <summary>
    /// Cosmetic unlock flags cached from PlayerPrefs keys of matching names; the check methods
    /// below treat only the value 1 as unlocked.
    /// </summary>
    public int orange;
    public int bumble;
    public int confetti;
    public int chromium;
    public int chromiumR;
    public int lavatube;
    public int venom;
    public int neonlights;
    public int phantom;
    public int ghost;
    public int bpinstripe;
    public int poison;
    public int gold;
    [HideInInspector]
    public bool vitalActiveUsed;
    [HideInInspector]
    public bool utilActiveUsed;
    [HideInInspector]
    public bool powerActiveUsed;

    /// <summary>
    /// Counts runs of the loading block in Update. Because the test there is callUpdate &lt;= 1,
    /// the block runs on two frames, at callUpdate 0 and at 1, then stops.
    /// </summary>
    int callUpdate;

    /// <summary>
    /// DontDestroyOnLoad comes first, so the surviving instance outlives scene changes. A duplicate
    /// is still checked against Steam below, because Destroy takes effect only at the end of the
    /// frame.
    /// </summary>
    void Awake()
    {              
        DontDestroyOnLoad(gameObject);

        if (script == null)
        {
            script = this;
        }
        else if (script != this)
        {
            Destroy(gameObject);
        }

        // An inactive object gets no Start or Update calls, so when Steam is not initialized
        // nothing here reads saves, tracks scenes or calls SteamUserStats.
        if (!SteamManager.Initialized)
        {
            gameObject.SetActive(false);
            return; 
        }
    }

    /// <summary>
    /// Survival mode skips all loading, so every counter stays at zero.
    /// </summary>
    void Start()
    {
        if (GameManager.instance.survival)
        {
            return;
        }

        // Each total adds the same field from slots 1, 2 and 3. For example, shell counters of
        // 400, 350 and 300 give 1050, which is enough for the 1000 shell-node check.
        shellNodeCount = JsonStatsManager.instance.saveSlot1.shellNodeCounter + JsonStatsManager.instance.saveSlot2.shellNodeCounter + JsonStatsManager.instance.saveSlot3.shellNodeCounter;
        pulseNodeCount = JsonStatsManager.instance.saveSlot1.pulsatingNodeCounter + JsonStatsManager.instance.saveSlot2.pulsatingNodeCounter + JsonStatsManager.instance.saveSlot3.pulsatingNodeCounter;
        boomBoxNodeCount = JsonStatsManager.instance.saveSlot1.boomBoxCounter + JsonStatsManager.instance.saveSlot2.boomBoxCounter + JsonStatsManager.instance.saveSlot3.boomBoxCounter;
        speedNodeCount = JsonStatsManager.instance.saveSlot1.speedNodeCounter + JsonStatsManager.instance.saveSlot2.speedNodeCounter + JsonStatsManager.instance.saveSlot3.speedNodeCounter;
        killCount = JsonStatsManager.instance.saveSlot1.enemiesKilledCounter + JsonStatsManager.instance.saveSlot2.enemiesKilledCounter + JsonStatsManager.instance.saveSlot3.enemiesKilledCounter;
        launcherCount = JsonStatsManager.instance.saveSlot1.launcherCount + JsonStatsManager.instance.saveSlot2.launcherCount + JsonStatsManager.instance.saveSlot3.launcherCount;
        

        // GetInt returns 0 for a key that was never saved, so a fresh install starts these counts
        // at zero.
        keyCount = PlayerPrefs.GetInt("keyCount");
        generatorCount = PlayerPrefs.GetInt("genCount");
        waveDashCount = PlayerPrefs.GetInt("waveDashCount");

        rocketCount = PlayerPrefs.GetInt("rocketCount");
    }

    private void Update()
    {
        // Time.deltaTime is added every frame while scene 5 is active. Leaving the scene does not
        // clear the timer, so time from earlier visits carries over until CompleteLevelUnder140
        // resets it.
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            level5Timer += Time.deltaTime;
        }
        // Player health is checked every frame in scene 8 or 31. The first frame with health below
        // maximum clears NoDamage for good. That frame then returns early, so the loading block
        // below does not run on it.
        if(SceneManager.GetActiveScene().buildIndex == 8 || SceneManager.GetActiveScene().buildIndex == 31)
        {
            playerscript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            if(playerscript.currentHealth < playerscript.maxHealth)
            {
                NoDamage = false;
                return;
            }
        }
        // Loads saved state on the first two frames that reach this point, not only on the first
        // frame after startup.
        if(callUpdate <= 1)
        {
            orange = PlayerPrefs.GetInt("Orange");
            bumble = PlayerPrefs.GetInt("Bumble");
            confetti = PlayerPrefs.GetInt("Confetti");
            chromium = PlayerPrefs.GetInt("Chromium");
            chromiumR = PlayerPrefs.GetInt("ChromiumR");
            lavatube = PlayerPrefs.GetInt("LavaTube");
            venom = PlayerPrefs.GetInt("Venom");
            neonlights = PlayerPrefs.GetInt("NeonLights");
            phantom = PlayerPrefs.GetInt("Phantom");
            ghost = PlayerPrefs.GetInt("Ghost");
            bpinstripe = PlayerPrefs.GetInt("BPinstripe");
            poison = PlayerPrefs.GetInt("Poison");
            gold = PlayerPrefs.GetInt("Gold");
            // Each skill key is applied only if it exists. A stored 1 marks the skill as used, and
            // any other stored value marks it as unused. The result goes to
            // SaveGame.instance.skillsUsed and to its slot in the matching usage array.
            if (PlayerPrefs.HasKey("SyRe")){SaveGame.instance.skillsUsed[0] = PlayerPrefs.GetInt("SyRe") == 1; usedVital[0] = SaveGame.instance.skillsUsed[0];}
            if (PlayerPrefs.HasKey("DP")) { SaveGame.instance.skillsUsed[1] = PlayerPrefs.GetInt("DP") == 1; usedVital[1] = SaveGame.instance.skillsUsed[1];}
            if (PlayerPrefs.HasKey("SShi")) { SaveGame.instance.skillsUsed[2] = PlayerPrefs.GetInt("SShi") == 1; usedVital[2] = SaveGame.instance.skillsUsed[2];}
            if (PlayerPrefs.HasKey("AA2")) { SaveGame.instance.skillsUsed[3] = PlayerPrefs.GetInt("AA2") == 1; usedVital[3] = SaveGame.instance.skillsUsed[3];}
            if (PlayerPrefs.HasKey("SSt")) { SaveGame.instance.skillsUsed[4] = PlayerPrefs.GetInt("SSt") == 1; usedVital[4] = SaveGame.instance.skillsUsed[4];}
            if (PlayerPrefs.HasKey("AU")) { SaveGame.instance.skillsUsed[5] = PlayerPrefs.GetInt("AU") == 1; usedVital[5] = SaveGame.instance.skillsUsed[5];}
            if (PlayerPrefs.HasKey("TA")) { SaveGame.instance.skillsUsed[6] = PlayerPrefs.GetInt("TA") == 1; usedVital[6] = SaveGame.instance.skillsUsed[6];}
            if (PlayerPrefs.HasKey("FoB")) { SaveGame.instance.skillsUsed[7] = PlayerPrefs.GetInt("FoB") == 1; usedVital[7] = SaveGame.instance.skillsUsed[7];}
            if (PlayerPrefs.HasKey("DM")) { SaveGame.instance.skillsUsed[8] = PlayerPrefs.GetInt("DM") == 1; usedVital[8] = SaveGame.instance.skillsUsed[8];}
            if (PlayerPrefs.HasKey("SB")) { SaveGame.instance.skillsUsed[9] = PlayerPrefs.GetInt("SB") == 1; usedVital[9] = SaveGame.instance.skillsUsed[9];}
            if (PlayerPrefs.HasKey("VS")) { SaveGame.instance.skillsUsed[10] = PlayerPrefs.GetInt("VS") == 1; usedVital[10] = SaveGame.instance.skillsUsed[10];}
            if (PlayerPrefs.HasKey("BF")) { SaveGame.instance.skillsUsed[11] = PlayerPrefs.GetInt("BF") == 1; usedVital[11] = SaveGame.instance.skillsUsed[11];}
            if (PlayerPrefs.HasKey("SGR")) { SaveGame.instance.skillsUsed[12] = PlayerPrefs.GetInt("SGR") == 1; usedVital[12] = SaveGame.instance.skillsUsed[12];}
            if (PlayerPrefs.HasKey("SR")) { SaveGame.instance.skillsUsed[13] = PlayerPrefs.GetInt("SR") == 1; usedVital[13] = SaveGame.instance.skillsUsed[13];}
            if (PlayerPrefs.HasKey("PS")) { SaveGame.instance.skillsUsed[14] = PlayerPrefs.GetInt("PS") == 1; usedVital[14] = SaveGame.instance.skillsUsed[14];}
            if (PlayerPrefs.HasKey("PD")) { SaveGame.instance.skillsUsed[15] = PlayerPrefs.GetInt("PD") == 1; usedVital[15] = SaveGame.instance.skillsUsed[15];}
            if (PlayerPrefs.HasKey("VR")) { SaveGame.instance.skillsUsed[16] = PlayerPrefs.GetInt("VR") == 1; usedVital[16] = SaveGame.instance.skillsUsed[16];}
            if (PlayerPrefs.HasKey("PSC")) { SaveGame.instance.skillsUsed[17] = PlayerPrefs.GetInt("PSC") == 1; usedVital[17] = SaveGame.instance.skillsUsed[17];}
            if (PlayerPrefs.HasKey("XV9")) { SaveGame.instance.skillsUsed[18] = PlayerPrefs.GetInt("XV9") == 1; usedVital[18] = SaveGame.instance.skillsUsed[18];}
            if (PlayerPrefs.HasKey("NB")) { SaveGame.instance.skillsUsed[19] = PlayerPrefs.GetInt("NB") == 1; usedVital[19] = SaveGame.instance.skillsUsed[19];}
            if (PlayerPrefs.HasKey("LL")) { SaveGame.instance.skillsUsed[20] = PlayerPrefs.GetInt("LL") == 1; usedVital[20] = SaveGame.instance.skillsUsed[20];}
            // From here the indexes shift: skillsUsed 21 to 40 fill usedUtil 0 to 19.
            if (PlayerPrefs.HasKey("O")) { SaveGame.instance.skillsUsed[21] = PlayerPrefs.GetInt("O") == 1; usedUtil[0] = SaveGame.instance.skillsUsed[21];}
            if (PlayerPrefs.HasKey("RF")) { SaveGame.instance.skillsUsed[22] = PlayerPrefs.GetInt("RF") == 1; usedUtil[1] = SaveGame.instance.skillsUsed[22];}
            if (PlayerPrefs.HasKey("BE")) { SaveGame.instance.skillsUsed[23] = PlayerPrefs.GetInt("BE") == 1; usedUtil[2] = SaveGame.instance.skillsUsed[23];}
            if (PlayerPrefs.HasKey("LC")) { SaveGame.instance.skillsUsed[24] = PlayerPrefs.GetInt("LC") == 1; usedUtil[3] = SaveGame.instance.skillsUsed[24];}
            if (PlayerPrefs.HasKey("CP")) { SaveGame.instance.skillsUsed[25] = PlayerPrefs.GetInt("CP") == 1; usedUtil[4] = SaveGame.instance.skillsUsed[25];}
            if (PlayerPrefs.HasKey("CF")) { SaveGame.instance.skillsUsed[26] = PlayerPrefs.GetInt("CF") == 1; usedUtil[5] = SaveGame.instance.skillsUsed[26];}
            if (PlayerPrefs.HasKey("PB")) { SaveGame.instance.skillsUsed[27] = PlayerPrefs.GetInt("PB") == 1; usedUtil[6] = SaveGame.instance.skillsUsed[27];}
            if (PlayerPrefs.HasKey("CC")) { SaveGame.instance.skillsUsed[28] = PlayerPrefs.GetInt("CC") == 1; usedUtil[7] = SaveGame.instance.skillsUsed[28];}
            if (PlayerPrefs.HasKey("WV")) { SaveGame.instance.skillsUsed[29] = PlayerPrefs.GetInt("WV") == 1; usedUtil[8] = SaveGame.instance.skillsUsed[29];}
            if (PlayerPrefs.HasKey("Co")) { SaveGame.instance.skillsUsed[30] = PlayerPrefs.GetInt("Co") == 1; usedUtil[9] = SaveGame.instance.skillsUsed[30];}
            if (PlayerPrefs.HasKey("C")) { SaveGame.instance.skillsUsed[31] = PlayerPrefs.GetInt("C") == 1; usedUtil[10] = SaveGame.instance.skillsUsed[31];}
            if (PlayerPrefs.HasKey("FS")) { SaveGame.instance.skillsUsed[32] = PlayerPrefs.GetInt("FS") == 1; usedUtil[11] = SaveGame.instance.skillsUsed[32];}
            if (PlayerPrefs.HasKey("CS")) { SaveGame.instance.skillsUsed[33] = PlayerPrefs.GetInt("CS") == 1; usedUtil[12] = SaveGame.instance.skillsUsed[33];}
            if (PlayerPrefs.HasKey("FA")) { SaveGame.instance.skillsUsed[34] = PlayerPrefs.GetInt("FA") == 1; usedUtil[13] = SaveGame.instance.skillsUsed[34];}
            if (PlayerPrefs.HasKey("SSD")) { SaveGame.instance.skillsUsed[35] = PlayerPrefs.GetInt("SSD") == 1; usedUtil[14] = SaveGame.instance.skillsUsed[35];}
            if (PlayerPrefs.HasKey("FiT")) { SaveGame.instance.skillsUsed[36] = PlayerPrefs.GetInt("FiT") == 1; usedUtil[15] = SaveGame.instance.skillsUsed[36];}
            if (PlayerPrefs.HasKey("KS")) { SaveGame.instance.skillsUsed[37] = PlayerPrefs.GetInt("KS") == 1; usedUtil[16] = SaveGame.instance.skillsUsed[37];}
            if (PlayerPrefs.HasKey("GF")) { SaveGame.instance.skillsUsed[38] = PlayerPrefs.GetInt("GF") == 1; usedUtil[17] = SaveGame.instance.skillsUsed[38];}
            if (PlayerPrefs.HasKey("TC")) { SaveGame.instance.skillsUsed[39] = PlayerPrefs.GetInt("TC") == 1; usedUtil[18] = SaveGame.instance.skillsUsed[39];}
            if (PlayerPrefs.HasKey("FC")) { SaveGame.instance.skillsUsed[40] = PlayerPrefs.GetInt("FC") == 1; usedUtil[19] = SaveGame.instance.skillsUsed[40];}
            // The last two utility slots take skillsUsed 62 and 63, which are read before the
            // power block that uses 41 to 61.
            if (PlayerPrefs.HasKey("SS")) { SaveGame.instance.skillsUsed[62] = PlayerPrefs.GetInt("SS") == 1; usedUtil[20] = SaveGame.instance.skillsUsed[62];}
            if (PlayerPrefs.HasKey("LiS")) { SaveGame.instance.skillsUsed[63] = PlayerPrefs.GetInt("LiS") == 1; usedUtil[21] = SaveGame.instance.skillsUsed[63];}
            // skillsUsed 41 to 61 fill usedPower 0 to 20.
            if (PlayerPrefs.HasKey("AoV")) { SaveGame.instance.skillsUsed[41] = PlayerPrefs.GetInt("AoV") == 1; usedPower[0] = SaveGame.instance.skillsUsed[41];}
            if (PlayerPrefs.HasKey("OH")) { SaveGame.instance.skillsUsed[42] = PlayerPrefs.GetInt("OH") == 1; usedPower[1] = SaveGame.instance.skillsUsed[42];}
            if (PlayerPrefs.HasKey("LW")) { SaveGame.instance.skillsUsed[43] = PlayerPrefs.GetInt("LW") == 1; usedPower[2] = SaveGame.instance.skillsUsed[43];}
            if (PlayerPrefs.HasKey("JoAT")) { SaveGame.instance.skillsUsed[44] = PlayerPrefs.GetInt("JoAT") == 1; usedPower[3] = SaveGame.instance.skillsUsed[44];}
            if (PlayerPrefs.HasKey("DH")) { SaveGame.instance.skillsUsed[45] = PlayerPrefs.GetInt("DH") == 1; usedPower[4] = SaveGame.instance.skillsUsed[45];}
            if (PlayerPrefs.HasKey("LB")) { SaveGame.instance.skillsUsed[46] = PlayerPrefs.GetInt("LB") == 1; usedPower[5] = SaveGame.instance.skillsUsed[46];}
            if (PlayerPrefs.HasKey("CD")) { SaveGame.instance.skillsUsed[47] = PlayerPrefs.GetInt("CD") == 1; usedPower[6] = SaveGame.instance.skillsUsed[47];}
            if (PlayerPrefs.HasKey("LS")) { SaveGame.instance.skillsUsed[48] = PlayerPrefs.GetInt("LS") == 1; usedPower[7] = SaveGame.instance.skillsUsed[48];}
            if (PlayerPrefs.HasKey("FL")) { SaveGame.instance.skillsUsed[49] = PlayerPrefs.GetInt("FL") == 1; usedPower[8] = SaveGame.instance.skillsUsed[49];}
            if (PlayerPrefs.HasKey("TT")) { SaveGame.instance.skillsUsed[50] = PlayerPrefs.GetInt("TT") == 1; usedPower[9] = SaveGame.instance.skillsUsed[50];}
            if (PlayerPrefs.HasKey("BackF")) { SaveGame.instance.skillsUsed[51] = PlayerPrefs.GetInt("BackF") == 1; usedPower[10] = SaveGame.instance.skillsUsed[51];}
            if (PlayerPrefs.HasKey("VZ")) { SaveGame.instance.skillsUsed[52] = PlayerPrefs.GetInt("VZ") == 1; usedPower[11] = SaveGame.instance.skillsUsed[52];}
            if (PlayerPrefs.HasKey("DB")) { SaveGame.instance.skillsUsed[53] = PlayerPrefs.GetInt("DB") == 1; usedPower[12] = SaveGame.instance.skillsUsed[53];}
            if (PlayerPrefs.HasKey("GG")) { SaveGame.instance.skillsUsed[54] = PlayerPrefs.GetInt("GG") == 1; usedPower[13] = SaveGame.instance.skillsUsed[54];}
            if (PlayerPrefs.HasKey("RM")) { SaveGame.instance.skillsUsed[55] = PlayerPrefs.GetInt("RM") == 1; usedPower[14] = SaveGame.instance.skillsUsed[55];}
            if (PlayerPrefs.HasKey("SingB")) { SaveGame.instance.skillsUsed[56] = PlayerPrefs.GetInt("SingB") == 1; usedPower[15] = SaveGame.instance.skillsUsed[56];}
            if (PlayerPrefs.HasKey("DT")) { SaveGame.instance.skillsUsed[57] = PlayerPrefs.GetInt("DT") == 1; usedPower[16] = SaveGame.instance.skillsUsed[57];}
            if (PlayerPrefs.HasKey("TB")) { SaveGame.instance.skillsUsed[58] = PlayerPrefs.GetInt("TB") == 1; usedPower[17] = SaveGame.instance.skillsUsed[58];}
            if (PlayerPrefs.HasKey("EB")) { SaveGame.instance.skillsUsed[59] = PlayerPrefs.GetInt("EB") == 1; usedPower[18] = SaveGame.instance.skillsUsed[59];}
            if (PlayerPrefs.HasKey("ES")) { SaveGame.instance.skillsUsed[60] = PlayerPrefs.GetInt("ES") == 1; usedPower[19] = SaveGame.instance.skillsUsed[60];}
            if (PlayerPrefs.HasKey("AI")) { SaveGame.instance.skillsUsed[61] = PlayerPrefs.GetInt("AI") == 1; usedPower[20] = SaveGame.instance.skillsUsed[61];}

            // usedVital and usedPower both have 22 entries, so one loop logs both arrays.
            for (int i = 0; i < usedVital.Length; i++)
            {
                Debug.Log(usedVital[i]);
                Debug.Log(usedPower[i]);
            }

            for (int i = 0; i < usedUtil.Length; i++)
            {
                Debug.Log(usedUtil[i]);
            }
            
            // Restores the running count that UseAllSkills compares with 62.
            skillUse = PlayerPrefs.GetInt("SkillCount");

            callUpdate++;
        }      
    }


    #endregion

    #region Stat Counters

    /// <summary>
    /// Adds one to the key count loaded in Start and checks the 30-key achievement at once, so the
    /// key that brings the count to 30 triggers it.
    /// </summary>
    public int GetKeyCount()
    {
        keyCount++;
        OpenSesame(keyCount);
        return keyCount;
    }

    /// <summary>
    /// Adds one to the rocket count seeded from the rocketCount key and checks it against 100 in
    /// DestroyRocketsAchievement.
    /// </summary>
    public int GetRocketCount()
    {
        rocketCount++;
        DestroyRocketsAchievement(rocketCount);
        return rocketCount;
    }
    /// <summary>
    /// One count feeds two tiers: 50 barrels unlock Achievement_31 and 200 unlock Achievement_32.
    /// </summary>
    public int GetBarrelCount()
    {
        barrelCount++;
        BarrelBuddy(barrelCount);
        BarrelBuddy2(barrelCount);
        return barrelCount;
    }

    /// <summary>
    /// Adds one to the generator count from the genCount key and checks it against 20 in
    /// OutOfPower, which also sets the LavaTube flag.
    /// </summary>
    public int GetGenCount()
    {
        generatorCount++;
        OutOfPower(generatorCount);
        return generatorCount;
    }
    /// <summary>
    /// Adds one to the wave-dash count from PlayerPrefs and checks it against 100 in GetOutOfDodge.
    /// </summary>
    public int GetWaveDashCount()
    {
        waveDashCount++;
        GetOutOfDodge(waveDashCount);
        return waveDashCount;
    }
    /// <summary>
    /// The first call makes DeathCount 1 and unlocks Achievement_30. Any call in this session also
    /// blocks the Gold flag and Achievement_34 in BeatFinalBoss.
    /// </summary>
    public int PlayerDeathCount()
    {
        DeathCount++;
        PlayerDeath(DeathCount);
        return DeathCount;
    }
    /// <summary>
    /// The value returned is that of the assignment, so this always returns true and PacfistFalse
    /// always returns false.
    /// </summary>
    public bool PacfistTrue()
    {
        return pacifist = true;
    }
    public bool PacfistFalse()
    {
        return pacifist = false;
    }
    #endregion

    #region Achievements
    int skillUse;
    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, including the cosmetic flags and saved counters,
    /// not only skill entries. Fields already loaded into memory keep their values; only skillUse
    /// and the saved SkillCount are set back to zero here.
    /// </summary>
    public void DeleteSkills()
    {
        PlayerPrefs.DeleteAll();
        skillUse = 0;
        PlayerPrefs.SetInt("SkillCount", skillUse);
    }

    #region Unlocking/Locking Achievements

    /// <summary>
    /// Queries Steam first and calls SetAchievement only while the achievement is still locked.
    /// StoreStats then sends the change to Steam.
    /// </summary>
    public void UnlockAchievement(string ID)
    {
        
            TestAchievement(ID);

            if(unlockTest == false)
            {
                SteamUserStats.SetAchievement(ID);
                SteamUserStats.StoreStats();
            }
    }


    /// <summary>
    /// Clears the achievement only if Steam reports it as unlocked. No StoreStats call follows
    /// here.
    /// </summary>
    public void LockAchivement(string ID)
    {
            TestAchievement(ID);
            if(unlockTest == true)
            {
                SteamUserStats.ClearAchievement(ID);
            }                     

                
    }

    /// <summary>
    /// Returns the Steam state and also leaves it in unlockTest. The achievement methods below call
    /// this and then read unlockTest, so nothing may query another ID between the call and that
    /// read.
    /// </summary>
    public bool GetAchievementStatus(string ID)
    {
        TestAchievement(ID);

        return unlockTest;
    }
    private void TestAchievement(string ID)
    {
        // The out argument writes straight into the shared field, replacing whatever the last
        // query left there.
        SteamUserStats.GetAchievement(ID, out unlockTest);
    }
    /// <summary>
    /// Holds the result of the most recent Steam query, shared by every achievement method in this
    /// class.
    /// </summary>
    private bool unlockTest = false;
    /// <summary>
    /// Set to the number in the achievement ID just before each UnlockSteamAchievement call; for
    /// example, the check on Achievement_07 passes 7.
    /// </summary>
    private int steam_UnlockCounter = 0;
    private int steam_LockCounter = 0;
    #endregion

    #region BossDefeated
    //garage idle - SteamAchievements.script.GarageIdle();
    public void GarageIdle()
    {
        GetAchievementStatus("Achivement_00");
        if (!unlockTest)
        {
            steam_UnlockCounter = 0;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //level 4 - SteamAchievements.script.CompleteLevel4();
    public void CompleteLevel4()
    {
        GetAchievementStatus("Achievement_01");
        if (!unlockTest)
        {
            steam_UnlockCounter = 1;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //beat boss 1 - SteamAchievements.script.BeatFirstBoss();
    public void BeatFirstBoss()
    {
        // The Orange flag is written before the Steam check, so it is stored even when the
        // achievement was unlocked in an earlier session.
        PlayerPrefs.SetInt("Orange", 1);
        GetAchievementStatus("Achievement_02");
        if (!unlockTest)
        {
            steam_UnlockCounter = 2;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //beat boss 2 - SteamAchievements.script.BeatSecondBoss()
    public void BeatSecondBoss()
    {
        PlayerPrefs.SetInt("Bumble", 1);
        GetAchievementStatus("Achievement_03");
        if (!unlockTest)
        {
            steam_UnlockCounter = 3;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //beat boss 3 - SteamAchievements.script.BeatThirdBoss();
    public void BeatThirdBoss()
    {
        PlayerPrefs.SetInt("Confetti", 1);
        GetAchievementStatus("Achievement_04");
        if (!unlockTest)
        {
            steam_UnlockCounter = 4;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //beat Systolis - SteamAchievements.script.BeatFourthBoss();
    public void BeatFourthBoss()
    {
        PlayerPrefs.SetInt("Chromium", 1);
        GetAchievementStatus("Achievement_05");
        if (!unlockTest)
        {
            steam_UnlockCounter = 5;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //beat Diastilis - SteamAchievements.script.BeatFinalBoss();
    public void BeatFinalBoss()
    {
        // Three awards can follow one final-boss win: Achievement_06 always, Achievement_33 and
        // the Poison flag only when SaveGame.instance.saveSlot3 is true, and Achievement_34 with
        // the Gold flag only when no death was counted this session.
        PlayerPrefs.SetInt("ChromiumR", 1);
        GetAchievementStatus("Achievement_06");
        if (!unlockTest)
        {
            steam_UnlockCounter = 6;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
        if (SaveGame.instance.saveSlot3)
        {
            PlayerPrefs.SetInt("Poison", 1);
            GetAchievementStatus("Achievement_33");
            if (!unlockTest)
            {
                steam_UnlockCounter = 33;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
        // The status of Achievement_34 is fetched before the death test, so unlockTest refers to
        // it inside the if block below.
        GetAchievementStatus("Achievement_34");
        if(DeathCount == 0)
        {
            // Set whenever DeathCount is 0, even if Achievement_34 is already unlocked on Steam.
            PlayerPrefs.SetInt("Gold", 1);
            if (!unlockTest)
            {
                steam_UnlockCounter = 34;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    #endregion
    #region Node And Key Counts
    //1000 shell nodes - SteamAchievements.script.shellNodeAchievment();
    public void shellNodeAchievment()
    {
        // The NeonLights flag depends only on the count, so it is set on every call at 1000 or
        // more, whatever Steam reports.
        if (shellNodeCount >= 1000)
        {
            PlayerPrefs.SetInt("NeonLights", 1);
        }
        GetAchievementStatus("Achievement_07");
        if (!unlockTest)
        {
            if (shellNodeCount >= 1000)
            {
                steam_UnlockCounter = 7;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //500 pulse nodes - SteamAchievements.script.PulseAchivement();
    public void PulseAchivement()
    {
        // pulseNodeCount, speedNodeCount, killCount and launcherCount are only set in
        // Start. Later gains made elsewhere are not seen by these checks in the same session.
        GetAchievementStatus("Achievement_08");
        if (!unlockTest)
        {
            if (pulseNodeCount >= 500)
            {
                steam_UnlockCounter = 8;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //250 boombox nodes - SteamAchievements.script.BoomBoxAchivement();
    public void BoomBoxAchivement()
    {
        // The Phantom flag is set at 250 or more BoomBox nodes, whatever Steam reports; the unlock
        // below uses the same threshold.
        if (boomBoxNodeCount >= 250)
        {
            PlayerPrefs.SetInt("Phantom", 1);
        }
        GetAchievementStatus("Achievement_09");
        if (!unlockTest)
        {
            if (boomBoxNodeCount >= 250)
            {
                steam_UnlockCounter = 9;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }

    /// <summary>
    /// Unlocks Achievement_10 once the summed speed-node count is at least 2500.
    /// </summary>
    public void SpeedAchivement()
    {
        GetAchievementStatus("Achievement_10");
        if (!unlockTest)
        {
            if (speedNodeCount >= 2500)
            {
                steam_UnlockCounter = 10;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //10000 kills - SteamAchievements.script.KillsAchivement();
    public void KillsAchivement()
    {
        // Compares the killCount total from Start with 10000; reaching exactly 10000 counts.
        GetAchievementStatus("Achievement_11");
        if (!unlockTest)
        {
            if (killCount >= 10000)
            {
                steam_UnlockCounter = 11;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //30 keys - SteamAchievements.script.OpenSesame(function call from script was from);
    public void OpenSesame(int count)
    {
        // The Venom flag is written for any count of 30 or more, whether or not Steam already
        // lists Achievement_12.
        if (count >= 30)
        {
            PlayerPrefs.SetInt("Venom", 1);
        }
        GetAchievementStatus("Achievement_12");
        if (!unlockTest)
        {
            if (count >= 30)
            {
                steam_UnlockCounter = 12;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //all skills once - SteamAchievements.script.UseAllSkills(which Investment)
    public void UseAllSkills(int skillNumber)
    {
        // The count rises only while the achievement is locked and only when
        // skillsUsed[skillNumber] is true. Each such call adds one, so the same skill reported
        // twice counts twice. The unlock needs the count to equal exactly 62.
        GetAchievementStatus("Achievement_13");
        if (!unlockTest)
        {
            if (SaveGame.instance.skillsUsed[skillNumber])
            {
                skillUse++;
                Debug.Log(skillUse);
                // Saving after each increment lets the Update loading block restore the count in
                // the next session.
                PlayerPrefs.SetInt("SkillCount", skillUse);
            }
            if (skillUse == 62)
            {
                steam_UnlockCounter = 13;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //20 gens - SteamAchievements.script.OutOfPower();
    public void OutOfPower(int count)
    {
        // The LavaTube flag is written at 20 or more generators, whatever Steam reports.
        if (count >= 20)
        {
            PlayerPrefs.SetInt("LavaTube", 1);
        }
        GetAchievementStatus("Achievement_14");
        if (!unlockTest)
        {
            if (count >= 20)
            {
                steam_UnlockCounter = 14;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    #endregion
    #region Challenge One Shots
    //level 5 under 180 seconds - SteamAchievements.script.CompleteLevelUnder140();
    public void CompleteLevelUnder140()
    {
        // 180 or fewer seconds in scene 5 unlocks the achievement; for example, 175.3 s qualifies
        // and 180.4 s does not. Both branches reset the timer, but only while the achievement is
        // still locked.
        GetAchievementStatus("Achievement_15");
        if (!unlockTest)
        {
            if (level5Timer <= 180)
            {
                steam_UnlockCounter = 15;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
                level5Timer = 0;
            }
            else
            {
                
                level5Timer = 0;
            }
        }
    }
    /// <summary>
    /// Each check method reads the field loaded by Update, not PlayerPrefs, so a flag written later
    /// in the session shows only after the next load. Any stored value other than 1 returns 0.
    /// </summary>
    public int checkOrange()
    {
        if(orange == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkBumble()
    {
        if(bumble == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkConfetti()
    {
        if(confetti == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkChromium()
    {
        if(chromium == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkChromiumR()
    {
        if(chromiumR == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkLavaTube()
    {
        if(lavatube == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkVenom()
    {
        if(venom == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkNeonLights()
    {
        if(neonlights == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkPhantom()
    {
        if(phantom == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkGhost()
    {
        if(ghost == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkBluePinstripe()
    {
        if(bpinstripe == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkPoison()
    {
        if(poison == 1)
        {
            return 1;
        }
        return 0;
    }
    public int checkGold()
    {
        if(gold == 1)
        {
            return 1;
        }
        return 0;
    }
    //don't take damage in the last level - SteamAchievements.script.NoDamageTakenL4();
    public void NoDamageTakenL4()
    {
        // NoDamage reflects only the frames spent in scenes 8 and 31, as watched by Update.
        if (NoDamage)
        {
            PlayerPrefs.SetInt("Ghost", 1);
        }
        GetAchievementStatus("Achievement_16");
        if (!unlockTest)
        {
            if (NoDamage)
            {
                steam_UnlockCounter = 16;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    
    #endregion
    #region Risk of Rain esque
    //clear game without using any actives - SteamAchievements.script.CompleteGameNoActives();
    public void CompleteGameNoActives()
    {
        // The three flags come from the file returned by JsonStatsManager.instance.returnFile(),
        // not from this class's own vitalActiveUsed, utilActiveUsed and powerActiveUsed fields.
        // Any one of them being true ends the method without unlocking.
        GetAchievementStatus("Achievement_18");
        if (!unlockTest)
        {
            
            if(JsonStatsManager.instance.returnFile().vitalActiveUsed || JsonStatsManager.instance.returnFile().utilActiveUsed || JsonStatsManager.instance.returnFile().powerActiveUsed)
            {
                return;
            }
            else
            {
                steam_UnlockCounter = 18;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    #endregion
    #region Beat Diastilis under certain conditions
    //didn't do any damage to anything - SteamAchievements.script.Pacifist();
    public void Pacifist()
    {
        // The unlock depends only on the last value set through PacfistTrue or PacfistFalse;
        // pacifist starts as true.
        GetAchievementStatus("Achievement_19");
        if (!unlockTest)
        {
            if (pacifist)
            {
                steam_UnlockCounter = 19;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //Beat Diastilis under 90 minutes - SteamAchievements.script.Mach1();
    public void Mach1()
    {
        // The limit is inclusive, so a timerSlot of exactly 5400 still sets BPinstripe and
        // qualifies below.
        if(JsonStatsManager.instance.timerSlot <= 5400)
        {
            PlayerPrefs.SetInt("BPinstripe", 1);
        }
        GetAchievementStatus("Achievement_20");
        if (!unlockTest)
        {
            if(JsonStatsManager.instance.timerSlot <= 5400)
            {
                steam_UnlockCounter = 20;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    #endregion
    #region Boss battle challenges
    //SteamAchievements.script.Round5_Systolis();
    public void Round5_Systolis()
    {
        // No condition is tested here beyond the Steam status; reaching this call is what earns
        // Achievement_21.
        GetAchievementStatus("Achievement_21");
        if (!unlockTest)
        {
            steam_UnlockCounter = 21;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //SteamAchievements.script.Round15_Systolis();
    public void Round15_Systolis()
    {
        // Unconditional apart from the Steam status, like the other round methods.
        GetAchievementStatus("Achievement_22");
        if (!unlockTest)
        {
            steam_UnlockCounter = 22;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    //SteamAchievements.script.Round40_Systolis();
    public void Round40_Systolis()
    {
        GetAchievementStatus("Achievement_23");
        if (!unlockTest)
        {
            steam_UnlockCounter = 23;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }
    #endregion
    #region Garage upgrades
    //Buy every upgrade in the game - SteamAchievements.script.BuyEverything();
    public void BuyEverything()
    {
        // Unlocks Achievement_24 whenever it is called while the achievement is still locked.
        GetAchievementStatus("Achievement_24");
        if (!unlockTest)
        {
            steam_UnlockCounter = 24;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }

    #endregion
    #region Character stat based
    //100 wavedashes - SteamAchievements.script.GetOutOfDodge(waveDashCount);
    public void GetOutOfDodge(int count)
    {
        // count is the wave-dash total passed in by GetWaveDashCount; 100 or more unlocks
        // Achievement_25.
        GetAchievementStatus("Achievement_25");
        if (!unlockTest)
        {
            if (count >= 100)
            {
                steam_UnlockCounter = 25;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //change a blink color - SteamAchievements.script.ChangeSkinAchievement();
    public void ChangeSkinAchievement()
    {
        // Any call unlocks Achievement_26 if it is still locked.
        GetAchievementStatus("Achievement_26");
        if (!unlockTest)
        {
            steam_UnlockCounter = 26;
            SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
        }
    }

    //250 doom kills - SteamAchievements.script.KillDoom();
    public void KillDoom()
    {
        // Each call is one doom kill, counted in this session.
        doomCount++;
        // The counter rises even when the achievement is already unlocked, and the threshold of
        // 250 is inclusive.
        GetAchievementStatus("Achievement_27");
        if (!unlockTest)
        {
            if (doomCount >= 250)
            {
                steam_UnlockCounter = 27;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //400 launcher kills - SteamAchievements.script.KillLaunchers();
    public void KillLaunchers()
    {
        // Compares the launcher total from Start with 400; reaching exactly 400 counts.
        GetAchievementStatus("Achievement_28");
        if (!unlockTest)
        {
            if (launcherCount >= 400)
            {
                steam_UnlockCounter = 28;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
      
    #endregion
    #region Deaths, Rockets, and Barrels
    //100 rockets destroyed - SteamAchievements.script.GetRocketCount();
    public void DestroyRocketsAchievement(int count)
    {
        // count comes from GetRocketCount, so it includes rockets counted in earlier sessions
        // through the rocketCount key.
        GetAchievementStatus("Achievement_29");
        if (!unlockTest)
        {
            if (count >= 100)
            {
                steam_UnlockCounter = 29;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }

    //first death - SteamAchievements.script.PlayerDeathCount();
    public void PlayerDeath(int count)
    {
        // Because the test is count >= 1, the first death reported through PlayerDeathCount
        // unlocks Achievement_30.
        GetAchievementStatus("Achievement_30");
        if (!unlockTest)
        {
            if (count >= 1)
            {
                steam_UnlockCounter = 30;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }
    //each barrel destroyed
    
    public void BarrelBuddy(int count)
    {
        // count comes from GetBarrelCount and starts at zero each session, so the 50 barrels must
        // be destroyed in one session.
        GetAchievementStatus("Achievement_31");
        if (!unlockTest)
        {
            if (count >= 50)
            {
                steam_UnlockCounter = 31;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }

    public void BarrelBuddy2(int count)
    {
        // Same session-only count as BarrelBuddy, with the threshold at 200 barrels.
        GetAchievementStatus("Achievement_32");
        if (!unlockTest)
        {
            if (count >= 200)
            {
                steam_UnlockCounter = 32;
                SaveGame.instance.UnlockSteamAchievement(steam_UnlockCounter);
            }
        }
    }

    #endregion

    #endregion

}
