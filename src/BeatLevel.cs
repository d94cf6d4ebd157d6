/*
 * Ends a level when the player enters this trigger. It records the player's active skills as a
 * comma-separated code string, grants one-time rewards and achievement calls for the level, and
 * sends analytics. It then shows a loading screen and loads build index 1 after a real-time pause.
 * level_index picks the reward branch and the levelsDone slot that guards it, while skillCap, set
 * in Start from the save slot, limits ability points. All progress lives on SaveGame.instance and
 * JsonStatsManager.instance, which must exist before the trigger fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using TMPro;
using UnityEngine.SceneManagement;

public class BeatLevel : MonoBehaviour
{
    /// <summary>
    /// Expected range is 1 to 24, and each value n uses levelsDone[n - 1] so its rewards are
    /// granted once. Values outside that range reward nothing but still send analytics. Any value
    /// other than 4 also triggers the Pacifist achievement call.
    /// </summary>
    public int level_index;
    /// <summary>
    /// Overwritten with the hub name when the player enters, so the loading screen names the
    /// destination rather than this level.
    /// </summary>
    [Header("Loading Screen Parent Object")]
    public GameObject loadingScreen;
    [Header("Level Name Text Option")]
    public TextMeshProUGUI levelText;
    /// <summary>
    /// Filled from the entering player's Skills component in OnTriggerEnter; CheckLevel reads it,
    /// so it must be set before CheckLevel runs.
    /// </summary>
    public Skills skillScript;
    /// <summary>
    /// Starts as null and is only appended to; C# treats null as empty in concatenation, so it
    /// grows into strings like "Sy,DP," with a trailing comma, or stays null when no skill is set.
    /// It is never cleared, so a second CheckLevel call appends the codes again.
    /// </summary>
    string skillDataString;
    /// <summary>
    /// A first clear grants an ability point only while totalSkillPoints is below this value. It
    /// stays at 16 unless Start finds the third save slot.
    /// </summary>
    private int skillCap = 16;
    [Header("Tip Info")]
    public TextMeshProUGUI tipText;



    // Start is called before the first frame update
    void Start()
    {
        // Slots one and two both keep the default cap of 16.
        if (SaveGame.instance.saveSlot1)
        {
            skillCap = 16;
        }
        else if (SaveGame.instance.saveSlot2)
        {
            skillCap = 16;
        }
        // This check is a separate if, not part of the chain above, so when the third-slot flag is
        // set the cap becomes 8 even if an earlier slot flag was also true.
        if (SaveGame.instance.saveSlot3)
        {
            skillCap = 8;
        }
    }

    /// <summary>
    /// Only an object tagged Player ends the level; any other collider is ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            //Check Skill Array Here
            skillScript = other.gameObject.GetComponent<Skills>();
            // Order matters here: skillScript is taken from the player first because CheckLevel
            // reads it, and lvlDone is raised on the stats manager before rewards are counted.
            JsonStatsManager.instance.lvlDone = true;
            CheckLevel();
            // StartCoroutine runs the coroutine up to its first yield at once, so the loading
            // screen is already active and time frozen before the hub name and tip text below are
            // set.
            StartCoroutine(LoadAsynchronously(1));
            levelText.text = "Sector VIII HUB";
            // Halts all sound through the sound engine; the coroutine posts Play_All again just
            // before the next scene loads.
            AkSoundEngine.PostEvent("Stop_All", this.gameObject);
            tipText.text = "Remember to Visit the Garage to upgrade your stats and skills!";
        }
    }

    /// <summary>
    /// Walks the player's skill flags in a fixed order, appending a code for each true one, then
    /// awards rewards for level_index and reports both to Unity Analytics. It is public and can be
    /// called without the trigger, but it needs skillScript set first.
    /// </summary>
    public void CheckLevel()
    {
        // Codes are appended in this check order, so the same set of skills yields the same
        // string; for example, SyRe and DP set with nothing else gives "Sy,DP,".
        if (skillScript.SyRe == true)
        {
            skillDataString += "Sy,";
        }
        if (skillScript.DP == true)
        {
            skillDataString += "DP,";
        }
        if (skillScript.SShi == true)
        {
            skillDataString += "Sh,";
        }
        if (skillScript.SSt == true)
        {
            skillDataString += "SS,";
        }
        if (skillScript.AA2 == true)
        {
            skillDataString += "AA,";
        }
        if (skillScript.AU == true)
        {
            skillDataString += "AU,";
        }
        if (skillScript.TA == true)
        {
            skillDataString += "TA,";
        }
        if (skillScript.FoB == true)
        {
            skillDataString += "FB,";
        }
        if (skillScript.DM == true)
        {
            skillDataString += "DM,";
        }
        if (skillScript.SB == true)
        {
            skillDataString += "SB,";
        }
        if (skillScript.VS == true)
        {
            skillDataString += "VS,";
        }
        if (skillScript.BF == true)
        {
            skillDataString += "BF,";
        }
        if (skillScript.SGR == true)
        {
            skillDataString += "SG,";
        }
        if (skillScript.SR == true)
        {
            skillDataString += "SR,";
        }
        if (skillScript.PS == true)
        {
            skillDataString += "PS,";
        }
        if (skillScript.PD == true)
        {
            skillDataString += "PD,";
        }
        // Some codes do not follow the field name: VR writes RR here. The analytics string holds
        // these codes, not field names, so change them with care.
        if (skillScript.VR == true)
        {
            skillDataString += "RR,";
        }
        if (skillScript.PSC == true)
        {
            skillDataString += "PC,";
        }
        if (skillScript.XV9 == true)
        {
            skillDataString += "XV,";
        }
        if (skillScript.NB == true)
        {
            skillDataString += "NB,";
        }
        if (skillScript.LL == true)
        {
            skillDataString += "LL,";
        }
        if (skillScript.O == true)
        {
            skillDataString += "Oc,";
        }
        if (skillScript.RF == true)
        {
            skillDataString += "RF,";
        }
        if (skillScript.BE == true)
        {
            skillDataString += "BE,";
        }
        if (skillScript.LC == true)
        {
            skillDataString += "LC,";
        }
        if (skillScript.CP == true)
        {
            skillDataString += "CP,";
        }
        if (skillScript.CF == true)
        {
            skillDataString += "CF,";
        }
        if (skillScript.PB == true)
        {
            skillDataString += "PB,";
        }
        if (skillScript.CC == true)
        {
            skillDataString += "CC,";
        }
        if (skillScript.WV == true)
        {
            skillDataString += "WV,";
        }
        if (skillScript.Co == true)
        {
            skillDataString += "Co,";
        }
        if (skillScript.C == true)
        {
            skillDataString += "Cl,";
        }
        if (skillScript.FS == true)
        {
            skillDataString += "FS,";
        }
        // Another code that differs from its field: CS writes FD, and FA just below writes RD.
        if (skillScript.CS == true)
        {
            skillDataString += "FD,";
        }
        if (skillScript.FA == true)
        {
            skillDataString += "RD,";
        }
        if (skillScript.SSD == true)
        {
            skillDataString += "SD,";
        }
        if (skillScript.FiT == true)
        {
            skillDataString += "FT,";
        }
        if (skillScript.KS == true)
        {
            skillDataString += "Ks,";
        }
        // GF writes RB, and FC further down writes NT.
        if (skillScript.GF == true)
        {
            skillDataString += "RB,";
        }
        if (skillScript.TC == true)
        {
            skillDataString += "TC,";
        }
        if (skillScript.FC == true)
        {
            skillDataString += "NT,";
        }
        if (skillScript.AoV == true)
        {
            skillDataString += "AV,";
        }
        if (skillScript.OH == true)
        {
            skillDataString += "OH,";
        }
        if (skillScript.LW == true)
        {
            skillDataString += "LW,";
        }
        if (skillScript.JoAT == true)
        {
            skillDataString += "JT,";
        }
        if (skillScript.DH == true)
        {
            skillDataString += "DH,";
        }
        if (skillScript.LB == true)
        {
            skillDataString += "LB,";
        }
        if (skillScript.CD == true)
        {
            skillDataString += "CD,";
        }
        if (skillScript.LS == true)
        {
            skillDataString += "LS,";
        }
        // BackF writes Ab, and DT further down writes WR.
        if (skillScript.BackF == true)
        {
            skillDataString += "Ab,";
        }
        if (skillScript.TT == true)
        {
            skillDataString += "TT,";
        }
        if (skillScript.DB == true)
        {
            skillDataString += "DB,";
        }
        if (skillScript.GG == true)
        {
            skillDataString += "GG,";
        }
        if (skillScript.RM == true)
        {
            skillDataString += "RM,";
        }
        if (skillScript.SingB == true)
        {
            skillDataString += "SI,";
        }
        if (skillScript.DT == true)
        {
            skillDataString += "WR,";
        }
        if (skillScript.TB == true)
        {
            skillDataString += "TB,";
        }
        if (skillScript.EB == true)
        {
            skillDataString += "EB,";
        }
        if (skillScript.ES == true)
        {
            skillDataString += "ES,";
        }
        if (skillScript.AI == true)
        {
            skillDataString += "AI,";
        }

        // Called for every level except 4, before the reward branch and whether or not the level
        // was cleared before.
        if(level_index != 4)
        {
            SteamAchievements.script.Pacifist();
        }
        // Each branch follows one pattern. If levelsDone[level_index - 1] is still false, it
        // grants an ability point when under skillCap, adds stat points, marks the level done,
        // counts it in levelsBeaten and bumps its world counter. A replay of a cleared level skips
        // the whole block.
        if (level_index == 1)
        {
            if (SaveGame.instance.levelsDone[0] == false)
            {
                // Worked example: with the third slot (cap 8) and totalSkillPoints at 8, no
                // ability point is added, yet the stat point, done flag and counters below still
                // change.
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                // Setting the flag inside the guarded block is what limits these rewards to the
                // first clear of this level.
                SaveGame.instance.levelsDone[0] = true;
                // levelsBeaten is kept on the object returned by the stats manager's returnFile,
                // apart from the SaveGame counters.
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                // Levels 1 to 4 count toward world1Count; boss level 5 does not.
                SaveGame.instance.world1Count++;
            }
        }
        else if (level_index == 2)
        {
            if (SaveGame.instance.levelsDone[1] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[1] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world1Count++;
            }
        }
        else if (level_index == 3)
        {
            if (SaveGame.instance.levelsDone[2] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[2] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world1Count++;
            }
        }
        else if (level_index == 4)
        {
            // These achievement calls sit outside the levelsDone guard, so they run on every clear
            // of level 4, not only the first.
            SteamAchievements.script.CompleteLevel4();
            SteamAchievements.script.NoDamageTakenL4();
            if (SaveGame.instance.levelsDone[3] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[3] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world1Count++;
            }
        }
        else if (level_index == 5)
        {
            // Level 5 closes the first group. Its achievement calls also run on every clear, and
            // its first clear gives two stat points but bumps no world counter.
            SteamAchievements.script.BeatFirstBoss();
            SteamAchievements.script.CompleteLevelUnder140();
            if (SaveGame.instance.levelsDone[4] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                // Two stat points instead of one; the same bonus appears at levels 10, 15 and 20.
                SaveGame.instance.statPoints = SaveGame.instance.statPoints + 2;
                SaveGame.instance.levelsDone[4] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
            }
        }
        else if (level_index == 6)
        {
            if (SaveGame.instance.levelsDone[5] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[5] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                // Levels 6 to 9 feed world2Count.
                SaveGame.instance.world2Count++;
            }
        }
        else if (level_index == 7)
        {
            if (SaveGame.instance.levelsDone[6] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[6] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world2Count++;
            }
        }
        else if (level_index == 8)
        {
            if (SaveGame.instance.levelsDone[7] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[7] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world2Count++;
            }
        }
        else if (level_index == 9)
        {
            if (SaveGame.instance.levelsDone[8] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[8] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world2Count++;
            }
        }
        else if (level_index == 10)
        {
            // Boss level for the second group, rewarded like level 5; the achievement call runs on
            // every clear.
            SteamAchievements.script.BeatSecondBoss();
            if (SaveGame.instance.levelsDone[9] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints = SaveGame.instance.statPoints + 2;
                SaveGame.instance.levelsDone[9] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
            }
        }
        else if (level_index == 11)
        {
            if (SaveGame.instance.levelsDone[10] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[10] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                // Levels 11 to 14 feed world3Count.
                SaveGame.instance.world3Count++;
            }
        }
        else if (level_index == 12)
        {
            if (SaveGame.instance.levelsDone[11] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[11] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world3Count++;
            }
        }
        else if (level_index == 13)
        {
            if (SaveGame.instance.levelsDone[12] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[12] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world3Count++;
            }
        }
        else if (level_index == 14)
        {
            if (SaveGame.instance.levelsDone[13] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[13] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world3Count++;
            }
        }
        else if (level_index == 15)
        {
            // Third boss level: achievement call on every clear, double stat points only on the
            // first.
            SteamAchievements.script.BeatThirdBoss();
            if (SaveGame.instance.levelsDone[14] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints = SaveGame.instance.statPoints + 2;
                SaveGame.instance.levelsDone[14] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
            }
        }
        else if (level_index == 16)
        {
            if (SaveGame.instance.levelsDone[15] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[15] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                // Levels 16 to 19 feed world4Count.
                SaveGame.instance.world4Count++;
            }
        }
        else if (level_index == 17)
        {
            if (SaveGame.instance.levelsDone[16] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[16] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world4Count++;
            }
        }
        else if (level_index == 18)
        {
            if (SaveGame.instance.levelsDone[17] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[17] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world4Count++;
            }
        }
        else if (level_index == 19)
        {
            if (SaveGame.instance.levelsDone[18] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[18] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world4Count++;
            }
        }
        else if (level_index == 20)
        {
            // Fourth boss level, following the same pattern as 5, 10 and 15.
            SteamAchievements.script.BeatFourthBoss();
            if (SaveGame.instance.levelsDone[19] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints = SaveGame.instance.statPoints + 2;
                SaveGame.instance.levelsDone[19] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
            }
        }
        else if (level_index == 21)
        {
            if (SaveGame.instance.levelsDone[20] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[20] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                // Levels 21 to 24 feed world5Count; there is no boss branch after level 24.
                SaveGame.instance.world5Count++;
            }
        }
        else if (level_index == 22)
        {
            if (SaveGame.instance.levelsDone[21] == false)
            {
                // Here the stat point comes before the cap check; the order does not change the
                // result, since the check reads totalSkillPoints, not statPoints.
                SaveGame.instance.statPoints++;
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.levelsDone[21] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world5Count++;
            }
        }
        else if (level_index == 23)
        {
            if (SaveGame.instance.levelsDone[22] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[22] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world5Count++;
            }
        }
        else if (level_index == 24)
        {
            if (SaveGame.instance.levelsDone[23] == false)
            {
                if (SaveGame.instance.totalSkillPoints < skillCap)
                {
                    SaveGame.instance.abilityPoints = SaveGame.instance.abilityPoints + 1;
                }
                SaveGame.instance.statPoints++;
                SaveGame.instance.levelsDone[23] = true;
                JsonStatsManager.instance.returnFile().levelsBeaten++;
                SaveGame.instance.world5Count++;
            }
        }

        // Event names carry the level number, so level_index 3 sends LevelWin3 and Skills3. The
        // skills event carries the code string built above under the key Skills.
        AnalyticsResult analyticsResult = Analytics.CustomEvent("LevelWin" + level_index);
        AnalyticsResult analyticsResult2 = Analytics.CustomEvent("Skills" + level_index, new Dictionary<string, object>
        {
            {
                "Skills", skillDataString
                
            }
        });
        // The returned AnalyticsResult values are only logged, so a failed send does not stop the
        // level transition.
        Debug.Log(analyticsResult);
        Debug.Log(analyticsResult2);
    }

    /// <summary>
    /// Time.timeScale is 0 during the wait, so WaitForSecondsRealtime is needed; a scaled wait
    /// would never finish. The scale is restored to 1 before loading, so the next scene does not
    /// start paused. The sceneIndex parameter is not used: the scene loaded is always build index 1.
    /// </summary>
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        // Shown in the first synchronous step of the coroutine, so it is already visible when
        // OnTriggerEnter sets its texts.
        loadingScreen.SetActive(true);
        Time.timeScale = 0;
        // A fixed 7 second real-time pause, which also keeps the hub name and tip text on screen
        // for that long.
        yield return new WaitForSecondsRealtime(7);
        Time.timeScale = 1;

        // Restores the sound stopped in OnTriggerEnter before the next scene starts.
        AkSoundEngine.PostEvent("Play_All", this.gameObject);        
        
        // Default single-mode load, so the current scene holding this trigger is unloaded when the
        // load completes.
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);

        // Yields once per frame until Unity reports the load as done.
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 1f);

            yield return null;
        }

        StopCoroutine(LoadAsynchronously(1));
    }
}
