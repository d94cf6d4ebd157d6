/*
 * Runs survival rounds. Start subscribes to GameEvents, each survival enemy-death event counts a
 * kill, and Update raises LevelUp once the round's kill target is met and no Tier1-tagged object
 * remains. OnLevelUp, subscribed to that same event, advances the round, checks round achievements
 * on Systolis scenes, resets kills and sets the next target. Buff purchases and door openings
 * recheck the buy-everything achievement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class MobCountManagement
{
    [Header("Controls Amount of Mobs Each Round")]
    public float INITEnemiesToSpawn;
    public float moreEnemiesPerRound;

    [Header("Read Only")]
    public float enemiesRemaining;
    public float CurLevelKills;
}

public class LevelManager : MonoBehaviour
{
    public static LevelManager current;
    public bool s1;
    public bool s2;
    /// <summary>
    /// -1 marks that Start has not yet set a target, and Update ignores the round check until then.
    /// </summary>
    private float totalEnemiesToKill = -1f;

    public float currentLevel;

    public SpawnManager SpawnManager;
    public MobCountManagement mobCountManagement;
    public UIManager uIManager;
    public SurvivalLevelData LevelData;

    private void Awake()
    {
        currentLevel = 1;
        current = this;

        // s1 marks scenes whose name contains Systolis; every other scene sets s2.
        if (SceneManager.GetActiveScene().name.Contains("Systolis")) {
            s1 = true;
        } else {
            s2 = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        totalEnemiesToKill = mobCountManagement.INITEnemiesToSpawn;
        mobCountManagement.CurLevelKills = 0;
        mobCountManagement.enemiesRemaining = totalEnemiesToKill;

        GameEvents.current.OnLevelUp += OnLevelUp;
        GameEvents.current.OnSurvivalEnemyDeath += OnEnemyDeath;
        GameEvents.current.OnBuyBuff += IncreaseBuffCount;
        GameEvents.current.OnBuyBuff += UpdateStats;
        GameEvents.current.OnOpenSurvDoor += UpdateStats;
        GameEvents.current.OnReloadScene += ResetLevel;

        
    }

    // Update is called once per frame
    void Update()
    {
        // OnLevelUp runs synchronously inside LevelUp and zeroes CurLevelKills, so this fires once
        // per round; the tag search runs only after the kill target is met.
        if(mobCountManagement.CurLevelKills >= totalEnemiesToKill && totalEnemiesToKill != -1f && GameObject.FindWithTag("Tier1") == null)
        {
            GameEvents.current.LevelUp();
        }
    }

    public void UpdateStats()
    {
        // True only when every room is unlocked and every buff bought; this reruns on each buff
        // purchase or door opening.
        LevelData.AllRoomsBuffsPurchased = SpawnManager.AllRoomsUnlocked() && LevelData.AllBuffsPurchased();
        if (LevelData.AllRoomsBuffsPurchased) { SteamAchievements.script.BuyEverything(); }
    }

    public void ResetLevel()
    {
        LevelData.ResetLevel();
    }

    public void IncreaseBuffCount()
    {
        LevelData.IncreaseBuffsPurchased(1);
    }
    /// <summary>
    /// Minus Enemies Remaining
    /// And Increase Cur Level Kills
    /// </summary>
    void OnEnemyDeath()
    {
        mobCountManagement.enemiesRemaining--;
        mobCountManagement.CurLevelKills++;
    }

    //sets variables on round increase
    void OnLevelUp()
    {
        currentLevel++;

        #region SteamAchievementCheck
        if (currentLevel == 5 && s1)
        {
            SteamAchievements.script.Round5_Systolis();
        }
        else if (currentLevel == 15 && s1)
        {
            SteamAchievements.script.Round15_Systolis();
        }
        else if (currentLevel == 40 && s1)
        {
            SteamAchievements.script.Round40_Systolis();
        }
        #endregion

        mobCountManagement.CurLevelKills = 0;
        // Uses the already incremented level: INIT 10 and 2 more per round give 10 in round 1,
        // then 14 in round 2 and 16 in round 3.
        totalEnemiesToKill = mobCountManagement.INITEnemiesToSpawn + mobCountManagement.moreEnemiesPerRound * currentLevel;
        mobCountManagement.enemiesRemaining = totalEnemiesToKill;

        uIManager.IncreaseRoundUI();
    }
    //Get the amount of total enemies to kill in the following level
    public float GetEnemiesToKill()
    {
        return totalEnemiesToKill;
    }
}
