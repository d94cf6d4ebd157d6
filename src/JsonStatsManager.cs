/*
 * Holds the three story save slots as Stats objects in memory, read from their JSON files once
 * when the first instance wakes, and moves them between disk and the live game. LoadFile copies
 * the chosen slot into SaveGame, SteamAchievements and the scene's Player with its Skills, and
 * makes the Player's stat tree lists the very lists of the slot; SaveToFile copies those places
 * back into the slot and overwrites its file. Kill and pickup counters change the in-memory slot
 * directly and reach disk only at the next SaveToFile. The chosen slot is read from SaveGame's
 * flags on every call, so changing those flags changes which Stats every method uses.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the three story save slots, one JSON file each under Application.persistentDataPath.
/// SaveGame.saveSlot1..3 picks the slot; SaveToFile gathers what the scene changed into it and
/// writes it, LoadFile puts it back into SaveGame, the Player and its Skills. Survival never
/// loads or saves a slot.
/// </summary>
public class JsonStatsManager : MonoBehaviour
{
    /// <summary>
    /// Serialized whole by JsonUtility, each public field name being its JSON key, so renaming a
    /// field leaves a value saved under the old name unread; the field initializers are what a new
    /// or emptied slot starts with.
    /// </summary>
    [System.Serializable]
    public class Stats
    {
        // door n of the hub is levelDoors[n - 1]; mirrors SaveGame.levelsDone
        public bool[] levelDoors = new bool[25];
        public int levelsBeaten;

        public int abilityPoints, statPoints, totalSkillPoints, totalStatPoints;
        /// <summary>
        /// Filled from SaveGame.world1Count to world5Count; the names here, not SaveGame's, are the
        /// keys in the file.
        /// </summary>
        public int world1lvlCount, world2lvlCount, world3lvlCount, world4lvlCount, world5lvlCount;

        // equipped skin, as in SaveGame; a new slot wears red, the skin that needs no unlock
        public bool redSkin = true, blueSkin, phantomSkin, superSonicOrange, poisonPurple, electricBlue, venom,
            superSonicWhite, Passion, rainbow, destinationZero, Space, lava, ghost, gold;

        /// <summary>
        /// Copied one to one with SaveGame.dial1 to dial18, in both directions.
        /// </summary>
        public bool dial1, dial2, dial3, dial4, dial5, dial6, dial7, dial8, dial9,
            dial10, dial11, dial12, dial13, dial14, dial15, dial16, dial17, dial18;

        // stat tree tiers, shared with the Player's lists once loaded
        public List<bool> healthTree = NewTree(), armourTree = NewTree(), movementTree = NewTree(),
            rateOfFireTree = NewTree(), damageTree = NewTree(), cCritTree = NewTree(), dCritTree = NewTree();

        // skill flags, named as in Skills; wave dash is owned from the start
        public bool WD = true;
        public bool SyRe, DP, SShi, AA2, SSt, AU, TA, FoB, DM, SB, VS, BF, SGR, SR, PS, PD, VR, PSC, XV9, NB, LL;
        public bool O, RF, BE, LC, SS, CP, CF, LiS, PB, CC, WV, Co, C, FS, CS, FA, SSD, FiT, KS, GF, TC, FC;
        public bool AoV, OH, LW, JoAT, DH, LB, CD, LS, BackF, TT, DB, GG, RM, SingB, DT, TB, EB, ES, AI, Fl, VZ;
        public int vitalitySkillCount, utilitySkillCount, powerSkillCount;
        /// <summary>
        /// Mirror the flags of the same names on SteamAchievements.
        /// </summary>
        public bool vitalActiveUsed, utilActiveUsed, powerActiveUsed;

        // the Player's base stats as the stat tree left them; kept once a loaded Player was saved
        public bool playerSaved;
        /// <summary>
        /// Applied to the Player by LoadFile only when playerSaved is true, so a new slot leaves
        /// the scene's own base values in place instead of zeros.
        /// </summary>
        public float baseHealth, baseArmour, baseMovementSpeed, baseDamage, baseCriticalChance, baseCriticalDamage;

        // kill counters
        public int enemiesKilledCounter, speedNodeCounter, shellNodeCounter, tankNodeCounter,
            pulsatingNodeCounter, boomBoxCounter, keyRunnerCount, launcherCount, splitNodeCounter;
        /// <summary>
        /// Raised by AddKey, AddRocket, AddBarrel and AddGenerator, outside survival only.
        /// </summary>
        public int keyCount, rocketCount, barrelCount, generatorCount;

        // seconds played on this slot
        public float playTime;

        /// <summary>
        /// Ten false tiers; each call builds its own list, so no two trees share one.
        /// </summary>
        static List<bool> NewTree()
        {
            return new List<bool>(new bool[10]);
        }
    }

    /// <summary>
    /// Set by the first Awake; every later instance destroys itself.
    /// </summary>
    public static JsonStatsManager instance;

    /// <summary>
    /// returnFile hands out these same objects, so changes made through it alter the slot in memory
    /// until SaveToFile writes it or DestroyFile replaces it.
    /// </summary>
    public Stats saveSlot1, saveSlot2, saveSlot3;
    /// <summary>
    /// Gates the play timer in Update; LoadFile sets it even in survival.
    /// </summary>
    public bool loadedFile;
    public bool lvlDone;
    // play time of the chosen slot, in seconds
    public float timerSlot;
    // the Player LoadFile handed the slot to; a later scene's Player replaces it
    Player loadedPlayer;

    /// <summary>
    /// DontDestroyOnLoad comes before the duplicate check, so the first instance outlives scene
    /// loads; a duplicate returns before reading any file, so the slots in memory, unsaved counters
    /// included, are not replaced from disk.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        saveSlot1 = ReadSlot(1);
        saveSlot2 = ReadSlot(2);
        saveSlot3 = ReadSlot(3);
    }

    private void Update()
    {
        // counts story play time of the chosen slot, pauses excluded
        if (loadedFile && !InSurvival() && SceneManager.GetActiveScene().buildIndex != 0)
        {
            timerSlot += Time.deltaTime;
        }
    }

    /// <summary>
    /// The slot SaveGame has chosen; slot 1 when none is.
    /// </summary>
    public Stats returnFile()
    {
        return GetSlot(ChosenSlot());
    }

    /// <summary>
    /// Each source is copied only when it exists, so fields whose source is absent keep what the
    /// slot already held; in survival nothing is gathered or written.
    /// </summary>
    public void SaveToFile()
    {
        if (InSurvival())
        {
            return;
        }
        Stats file = returnFile();
        SaveGame save = SaveGame.instance;
        if (save != null)
        {
            // A copy, so later changes to SaveGame's array reach the slot only through the next
            // save.
            file.levelDoors = CopyLevels(save.levelsDone);
            file.abilityPoints = save.abilityPoints;
            file.statPoints = save.statPoints;
            file.totalSkillPoints = save.totalSkillPoints;
            file.totalStatPoints = save.totalStatPoints;
            file.world1lvlCount = save.world1Count;
            file.world2lvlCount = save.world2Count;
            file.world3lvlCount = save.world3Count;
            file.world4lvlCount = save.world4Count;
            file.world5lvlCount = save.world5Count;

            file.redSkin = save.redSkin; file.blueSkin = save.blueSkin; file.phantomSkin = save.phantomSkin;
            file.superSonicOrange = save.superSonicOrange; file.poisonPurple = save.poisonPurple;
            file.electricBlue = save.electricBlue; file.venom = save.venom; file.superSonicWhite = save.superSonicWhite;
            file.Passion = save.Passion; file.rainbow = save.rainbow; file.destinationZero = save.destinationZero;
            file.Space = save.Space; file.lava = save.lava; file.ghost = save.ghost; file.gold = save.gold;

            file.dial1 = save.dial1; file.dial2 = save.dial2; file.dial3 = save.dial3; file.dial4 = save.dial4;
            file.dial5 = save.dial5; file.dial6 = save.dial6; file.dial7 = save.dial7; file.dial8 = save.dial8;
            file.dial9 = save.dial9; file.dial10 = save.dial10; file.dial11 = save.dial11; file.dial12 = save.dial12;
            file.dial13 = save.dial13; file.dial14 = save.dial14; file.dial15 = save.dial15; file.dial16 = save.dial16;
            file.dial17 = save.dial17; file.dial18 = save.dial18;
        }
        if (SteamAchievements.script != null)
        {
            file.vitalActiveUsed = SteamAchievements.script.vitalActiveUsed;
            file.utilActiveUsed = SteamAchievements.script.utilActiveUsed;
            file.powerActiveUsed = SteamAchievements.script.powerActiveUsed;
        }
        // the Player the slot was loaded into, while its scene lasts: its skills, trees and base stats
        if (loadedPlayer != null)
        {
            // The check above uses Unity's equality, which treats a destroyed Player as null, so
            // once its scene is gone the trees, base stats and skills stay as last gathered.
            GatherPlayer(file, loadedPlayer);
        }
        // LoadFile started timerSlot from the saved time, so a slot saved at 100 seconds and
        // played 30 more saves 130.
        file.playTime = timerSlot;
        // With no slot chosen, ChosenSlot gives 0 and WriteSlot writes slot 1, the same Stats that
        // returnFile gave.
        WriteSlot(ChosenSlot(), file);
    }

    /// <summary>
    /// Restores the chosen slot into the running game; the Player part runs only when a Player is
    /// already in the loaded scenes.
    /// </summary>
    public void LoadFile()
    {
        // Set before the survival check, so the flag is on in survival as well.
        loadedFile = true;
        if (InSurvival())
        {
            return;
        }
        Stats file = returnFile();
        timerSlot = file.playTime;
        SaveGame save = SaveGame.instance;
        if (save != null)
        {
            // CopyLevels gives SaveGame its own array of at least 25: a file holding 20 doors
            // yields 25 entries, the last 5 false.
            save.levelsDone = CopyLevels(file.levelDoors);
            save.abilityPoints = file.abilityPoints;
            save.statPoints = file.statPoints;
            save.totalSkillPoints = file.totalSkillPoints;
            save.totalStatPoints = file.totalStatPoints;
            save.world1Count = file.world1lvlCount;
            save.world2Count = file.world2lvlCount;
            save.world3Count = file.world3lvlCount;
            save.world4Count = file.world4lvlCount;
            save.world5Count = file.world5lvlCount;

            save.redSkin = file.redSkin; save.blueSkin = file.blueSkin; save.phantomSkin = file.phantomSkin;
            save.superSonicOrange = file.superSonicOrange; save.poisonPurple = file.poisonPurple;
            save.electricBlue = file.electricBlue; save.venom = file.venom; save.superSonicWhite = file.superSonicWhite;
            save.Passion = file.Passion; save.rainbow = file.rainbow; save.destinationZero = file.destinationZero;
            save.Space = file.Space; save.lava = file.lava; save.ghost = file.ghost; save.gold = file.gold;

            save.dial1 = file.dial1; save.dial2 = file.dial2; save.dial3 = file.dial3; save.dial4 = file.dial4;
            save.dial5 = file.dial5; save.dial6 = file.dial6; save.dial7 = file.dial7; save.dial8 = file.dial8;
            save.dial9 = file.dial9; save.dial10 = file.dial10; save.dial11 = file.dial11; save.dial12 = file.dial12;
            save.dial13 = file.dial13; save.dial14 = file.dial14; save.dial15 = file.dial15; save.dial16 = file.dial16;
            save.dial17 = file.dial17; save.dial18 = file.dial18;
        }
        if (SteamAchievements.script != null)
        {
            SteamAchievements.script.vitalActiveUsed = file.vitalActiveUsed;
            SteamAchievements.script.utilActiveUsed = file.utilActiveUsed;
            SteamAchievements.script.powerActiveUsed = file.powerActiveUsed;
        }

        // With no Player in the loaded scenes, as in the main menu, only SaveGame and
        // SteamAchievements are restored and loadedPlayer keeps its earlier value.
        Player player = FindObjectOfType<Player>();
        if (player == null)
        {
            return;
        }
        loadedPlayer = player;
        if (file.playerSaved)
        {
            player.baseHealth = file.baseHealth;
            player.baseArmour = file.baseArmour;
            player.baseMovementSpeed = file.baseMovementSpeed;
            player.baseDamage = file.baseDamage;
            player.baseCriticalChance = file.baseCriticalChance;
            player.baseCriticalDamage = file.baseCriticalDamage;
        }
        // the Player's lists are the file's, so a bought tier is in the file at the next save
        player.healthTree = file.healthTree;
        player.armourTree = file.armourTree;
        player.movementTree = file.movementTree;
        player.rateOfFireTree = file.rateOfFireTree;
        player.damageTree = file.damageTree;
        player.cCritTree = file.cCritTree;
        player.dCritTree = file.dCritTree;
        Skills skills = player.GetComponent<Skills>();
        // Without a Skills component on the Player, its skill flags are left as they are.
        if (skills != null)
        {
            skills.WD = file.WD;
            skills.SyRe = file.SyRe; skills.DP = file.DP; skills.SShi = file.SShi; skills.AA2 = file.AA2;
            skills.SSt = file.SSt; skills.AU = file.AU; skills.TA = file.TA; skills.FoB = file.FoB;
            skills.DM = file.DM; skills.SB = file.SB; skills.VS = file.VS; skills.BF = file.BF;
            skills.SGR = file.SGR; skills.SR = file.SR; skills.PS = file.PS; skills.PD = file.PD;
            skills.VR = file.VR; skills.PSC = file.PSC; skills.XV9 = file.XV9; skills.NB = file.NB; skills.LL = file.LL;

            skills.O = file.O; skills.RF = file.RF; skills.BE = file.BE; skills.LC = file.LC;
            skills.SS = file.SS; skills.CP = file.CP; skills.CF = file.CF; skills.LiS = file.LiS;
            skills.PB = file.PB; skills.CC = file.CC; skills.WV = file.WV; skills.Co = file.Co;
            skills.C = file.C; skills.FS = file.FS; skills.CS = file.CS; skills.FA = file.FA;
            skills.SSD = file.SSD; skills.FiT = file.FiT; skills.KS = file.KS; skills.GF = file.GF;
            skills.TC = file.TC; skills.FC = file.FC;

            skills.AoV = file.AoV; skills.OH = file.OH; skills.LW = file.LW; skills.JoAT = file.JoAT;
            skills.DH = file.DH; skills.LB = file.LB; skills.CD = file.CD; skills.LS = file.LS;
            skills.BackF = file.BackF; skills.TT = file.TT; skills.DB = file.DB; skills.GG = file.GG;
            skills.RM = file.RM; skills.SingB = file.SingB; skills.DT = file.DT; skills.TB = file.TB;
            skills.EB = file.EB; skills.ES = file.ES; skills.AI = file.AI; skills.Fl = file.Fl; skills.VZ = file.VZ;
        }
    }

    /// <summary>
    /// Takes the Player's tree lists by reference, so slot and Player keep sharing them, and sets
    /// playerSaved so the next LoadFile applies the base stats. A Player without Skills still saves
    /// its trees and base stats, while the slot's skill flags keep their old values.
    /// </summary>
    static void GatherPlayer(Stats file, Player player)
    {
        file.healthTree = player.healthTree;
        file.armourTree = player.armourTree;
        file.movementTree = player.movementTree;
        file.rateOfFireTree = player.rateOfFireTree;
        file.damageTree = player.damageTree;
        file.cCritTree = player.cCritTree;
        file.dCritTree = player.dCritTree;
        file.playerSaved = true;
        file.baseHealth = player.baseHealth;
        file.baseArmour = player.baseArmour;
        file.baseMovementSpeed = player.baseMovementSpeed;
        file.baseDamage = player.baseDamage;
        file.baseCriticalChance = player.baseCriticalChance;
        file.baseCriticalDamage = player.baseCriticalDamage;
        Skills skills = player.GetComponent<Skills>();
        if (skills == null)
        {
            return;
        }
        file.WD = skills.WD;
        file.SyRe = skills.SyRe; file.DP = skills.DP; file.SShi = skills.SShi; file.AA2 = skills.AA2;
        file.SSt = skills.SSt; file.AU = skills.AU; file.TA = skills.TA; file.FoB = skills.FoB;
        file.DM = skills.DM; file.SB = skills.SB; file.VS = skills.VS; file.BF = skills.BF;
        file.SGR = skills.SGR; file.SR = skills.SR; file.PS = skills.PS; file.PD = skills.PD;
        file.VR = skills.VR; file.PSC = skills.PSC; file.XV9 = skills.XV9; file.NB = skills.NB; file.LL = skills.LL;

        file.O = skills.O; file.RF = skills.RF; file.BE = skills.BE; file.LC = skills.LC;
        file.SS = skills.SS; file.CP = skills.CP; file.CF = skills.CF; file.LiS = skills.LiS;
        file.PB = skills.PB; file.CC = skills.CC; file.WV = skills.WV; file.Co = skills.Co;
        file.C = skills.C; file.FS = skills.FS; file.CS = skills.CS; file.FA = skills.FA;
        file.SSD = skills.SSD; file.FiT = skills.FiT; file.KS = skills.KS; file.GF = skills.GF;
        file.TC = skills.TC; file.FC = skills.FC;

        file.AoV = skills.AoV; file.OH = skills.OH; file.LW = skills.LW; file.JoAT = skills.JoAT;
        file.DH = skills.DH; file.LB = skills.LB; file.CD = skills.CD; file.LS = skills.LS;
        file.BackF = skills.BackF; file.TT = skills.TT; file.DB = skills.DB; file.GG = skills.GG;
        file.RM = skills.RM; file.SingB = skills.SingB; file.DT = skills.DT; file.TB = skills.TB;
        file.EB = skills.EB; file.ES = skills.ES; file.AI = skills.AI; file.Fl = skills.Fl; file.VZ = skills.VZ;
    }

    /// <summary>
    /// Empties the given slot and deletes its file; the active scene (the main menu) loads again so
    /// that its slot texts show the emptied slot.
    /// </summary>
    public void DestroyFile(Stats file)
    {
        for (int slot = 1; slot <= 3; slot++)
        {
            // Matched by reference, so only saveSlot1, saveSlot2 or saveSlot3 itself, as
            // returnFile gives it, is cleared; any other Stats clears nothing, yet the scene still
            // reloads.
            if (GetSlot(slot) == file)
            {
                // The new Stats carries the starting defaults: red skin and wave dash on, ten
                // false tiers in every tree.
                SetSlot(slot, new Stats());
                if (File.Exists(SlotPath(slot)))
                {
                    File.Delete(SlotPath(slot));
                }
            }
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Each changes only the Stats passed in, so callers pass returnFile() for the chosen slot;
    /// nothing is written until SaveToFile.
    /// </summary>
    public void AddKill(Stats file) { if (!InSurvival()) file.enemiesKilledCounter++; }
    public void AddSpeedNodeKill(Stats file) { if (!InSurvival()) file.speedNodeCounter++; }
    public void AddShellNodeKill(Stats file) { if (!InSurvival()) file.shellNodeCounter++; }
    public void AddTankNodeKill(Stats file) { if (!InSurvival()) file.tankNodeCounter++; }
    public void AddPulsatingNodeKill(Stats file) { if (!InSurvival()) file.pulsatingNodeCounter++; }
    public void AddBoomBoxKill(Stats file) { if (!InSurvival()) file.boomBoxCounter++; }
    public void AddKeyRunnerKill(Stats file) { if (!InSurvival()) file.keyRunnerCount++; }
    public void AddLauncherKill(Stats file) { if (!InSurvival()) file.launcherCount++; }
    public void AddSplitNodeKill(Stats file) { if (!InSurvival()) file.splitNodeCounter++; }

    // These also feed the lifetime counters SteamAchievements reads from PlayerPrefs at start.
    public void AddKey()
    {
        // The slot's own count rises only in story, while the SteamAchievements call below runs in
        // both modes.
        if (!InSurvival()) returnFile().keyCount++;
        if (SteamAchievements.script != null)
        {
            int count = SteamAchievements.script.GetKeyCount();
            // survival starts these counters at 0 (SteamAchievements.Start), so only story keeps the lifetime count
            if (!InSurvival()) PlayerPrefs.SetInt("keyCount", count);
        }
    }

    public void AddRocket()
    {
        if (!InSurvival()) returnFile().rocketCount++;
        if (SteamAchievements.script != null)
        {
            int count = SteamAchievements.script.GetRocketCount();
            // survival starts these counters at 0 (SteamAchievements.Start), so only story keeps the lifetime count
            if (!InSurvival()) PlayerPrefs.SetInt("rocketCount", count);
        }
    }

    public void AddBarrel()
    {
        if (!InSurvival()) returnFile().barrelCount++;
        if (SteamAchievements.script != null)
        {
            SteamAchievements.script.GetBarrelCount();
        }
    }

    public void AddGenerator()
    {
        if (!InSurvival()) returnFile().generatorCount++;
        if (SteamAchievements.script != null)
        {
            int count = SteamAchievements.script.GetGenCount();
            // survival starts these counters at 0 (SteamAchievements.Start), so only story keeps the lifetime count
            if (!InSurvival()) PlayerPrefs.SetInt("genCount", count);
        }
    }

    // 1, 2 or 3 as SaveGame selects, 0 when no slot is chosen
    int ChosenSlot()
    {
        SaveGame save = SaveGame.instance;
        if (save == null) return 0;
        // Checked in order, so when several flags are set the lowest slot wins: saveSlot1 and
        // saveSlot3 both true give 1.
        if (save.saveSlot1) return 1;
        if (save.saveSlot2) return 2;
        if (save.saveSlot3) return 3;
        return 0;
    }

    bool InSurvival()
    {
        // No GameManager counts as story mode.
        return GameManager.instance != null && GameManager.instance.survival;
    }

    Stats GetSlot(int slot)
    {
        // Anything but 2 or 3, including 0 for no chosen slot, gives slot 1.
        if (slot == 2) return saveSlot2;
        if (slot == 3) return saveSlot3;
        return saveSlot1;
    }

    void SetSlot(int slot, Stats file)
    {
        // Values outside 1 to 3 change nothing.
        if (slot == 1) saveSlot1 = file;
        if (slot == 2) saveSlot2 = file;
        if (slot == 3) saveSlot3 = file;
    }

    // a copy at least 25 long, one entry per level
    static bool[] CopyLevels(bool[] levels)
    {
        // Longer arrays keep every entry, so 30 in gives 30 out; a null array throws.
        bool[] copy = new bool[Mathf.Max(25, levels.Length)];
        levels.CopyTo(copy, 0);
        return copy;
    }

    static string SlotPath(int slot)
    {
        // Slot 2 maps to saveSlot2.json in the persistent data folder.
        return Path.Combine(Application.persistentDataPath, "saveSlot" + slot + ".json");
    }

    static Stats ReadSlot(int slot)
    {
        string path = SlotPath(slot);
        if (!File.Exists(path))
        {
            // A missing file gives a fresh slot with the class defaults.
            return new Stats();
        }
        Stats file = JsonUtility.FromJson<Stats>(File.ReadAllText(path));
        // A null result from FromJson falls back to a fresh slot as well.
        return file ?? new Stats();
    }

    static void WriteSlot(int slot, Stats file)
    {
        if (slot == 0)
        {
            // Same fallback as GetSlot, so saving with no chosen slot goes to slot 1's file.
            slot = 1;
        }
        // Makes sure the folder exists before writing; WriteAllText then replaces any earlier file
        // whole.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SlotPath(slot), JsonUtility.ToJson(file));
    }
}
