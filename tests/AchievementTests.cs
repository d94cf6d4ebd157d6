/*
 * Runs the game's achievement and stat counters in level 2 and checks what they leave behind: the
 * names in SteamUserStats.Achievements and its StoreStatsCount, PlayerPrefs flags and counts, and
 * the JsonStatsManager save file. Each test either calls the counters directly or fires a trigger
 * or input through Engine and Devices, then reads those records. Where a value has to outlive a
 * run, Restart splits the test in two, and the second half checks what was kept in prefs or save
 * files. TrophyRoomTests uses the same setup to check that the trophy room shows the chosen slot's
 * saved counts and that a shot barrel is counted once.
 */
using System.Linq;
using StandIn;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    /// <summary>
    /// Read on every use, so after Restart or a level load it gives whichever JsonStatsManager
    /// instance is current then.
    /// </summary>
    static JsonStatsManager Data { get { return JsonStatsManager.instance; } }

    [Fact]
    public void CallsFromTheGameEndInSteam()
    {
        Scene.LoadLevel(2);
        SteamAchievements steam = SteamAchievements.script;

        steam.CompleteLevel4();
        steam.BeatFirstBoss();
        // 49 barrels are still too few for Achievement_31; 151 more make 200, and by then the
        // final list expects it.
        for (int i = 0; i < 49; i++) Data.AddBarrel();
        Assert.DoesNotContain("Achievement_31", SteamUserStats.Achievements);
        for (int i = 0; i < 151; i++) Data.AddBarrel();
        for (int i = 0; i < 30; i++) Data.AddKey();
        Data.timerSlot = 5400;
        steam.Mach1();
        for (int i = 0; i < 250; i++) steam.KillDoom();

        // Sorted because unlock order is not under test; seven names against a StoreStatsCount of
        // 7 means stats were stored once per unlock, not once per counter call.
        Assert.Equal(new[] { "Achievement_01", "Achievement_02", "Achievement_12", "Achievement_20", "Achievement_27", "Achievement_31", "Achievement_32" },
            SteamUserStats.Achievements.OrderBy(a => a));
        Assert.Equal(7, SteamUserStats.StoreStatsCount);
        // skins unlocked by them
        Assert.Equal(1, PlayerPrefs.GetInt("Orange"));
        Assert.Equal(1, PlayerPrefs.GetInt("Venom"));
        Assert.Equal(1, PlayerPrefs.GetInt("BPinstripe"));
        Assert.Equal(30, PlayerPrefs.GetInt("keyCount"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnlockAndLockNameTheAchievementAndSetItOnce()
    {
        Scene.LoadLevel(2);
        SaveGame.instance.UnlockSteamAchievement(7);
        // The repeated unlock of 7 adds no second name and no second store: three calls give two
        // names and a StoreStatsCount of 2.
        SaveGame.instance.UnlockSteamAchievement(7);
        SaveGame.instance.UnlockSteamAchievement(12);
        Assert.Equal(new[] { "Achievement_07", "Achievement_12" }, SteamUserStats.Achievements.OrderBy(a => a));
        Assert.Equal(2, SteamUserStats.StoreStatsCount);
        SaveGame.instance.LockSteamAchievement(7);
        Assert.Equal(new[] { "Achievement_12" }, SteamUserStats.Achievements);

        // without Steam the achievements object is off and nothing is sent
        Restart();
        // Switched off after Restart and before the load, so the level starts without Steam, and
        // the unlock that follows must record nothing.
        SteamManager.Initialized = false;
        Scene.LoadLevel(2);
        Assert.False(SteamAchievements.script.gameObject.activeSelf);
        SaveGame.instance.UnlockSteamAchievement(3);
        Assert.Empty(SteamUserStats.Achievements);
    }

    [Fact]
    public void LifetimeCountsComeFromTheThreeSlotsAndPrefs()
    {
        Scene.LoadLevel(2);
        int[] shells = { 400, 350, 250 };
        for (int slot = 1; slot <= 3; slot++)
        {
            // One flag is true on each pass, so each SaveToFile writes the slot whose count was
            // just set; the three counts sum to 400 + 350 + 250 = 1000.
            SaveGame.instance.saveSlot1 = slot == 1; SaveGame.instance.saveSlot2 = slot == 2; SaveGame.instance.saveSlot3 = slot == 3;
            Data.returnFile().shellNodeCounter = shells[slot - 1];
            Data.SaveToFile();
        }
        for (int i = 0; i < 29; i++) Data.AddKey();
        // Nothing yet: 29 keys is one short of the 30 that brought Achievement_12 in
        // CallsFromTheGameEndInSteam, and no shell-node check has run.
        Assert.Empty(SteamUserStats.Achievements);

        Restart();
        Scene.LoadLevel(2);
        SteamAchievements.script.shellNodeAchievment();
        // The 30th key comes after Restart, so the first 29 must have been kept; together with the
        // summed slots it brings both 07 and 12.
        Data.AddKey();
        Assert.Equal(new[] { "Achievement_07", "Achievement_12" }, SteamUserStats.Achievements.OrderBy(a => a));
        Assert.Equal(1, PlayerPrefs.GetInt("NeonLights"));
    }

    [Fact]
    public void SkillFirstUsesCountOnceAcrossRuns()
    {
        PlayerPrefs.SetInt("SkillCount", 61);
        Player player = Scene.LoadLevel(2);
        player.GetComponent<Skills>().AI = true;
        Devices.Perform("PlayerControls", "PowerActive2");
        Engine.Frames(2);
        Assert.Contains("Achievement_13", SteamUserStats.Achievements);
        Assert.Equal(1, PlayerPrefs.GetInt("AI"));
        Assert.Equal(62, PlayerPrefs.GetInt("SkillCount"));

        // the records are read back at the next start, up to the last index of each group
        PlayerPrefs.SetInt("LL", 1);
        PlayerPrefs.SetInt("LiS", 1);
        Restart();
        player = Scene.LoadLevel(2);
        SteamAchievements steam = SteamAchievements.script;
        Assert.True(steam.usedVital[20] && steam.usedUtil[21] && steam.usedPower[20]);
        Assert.True(SaveGame.instance.skillsUsed[20] && SaveGame.instance.skillsUsed[63] && SaveGame.instance.skillsUsed[61]);
        player.GetComponent<Skills>().AI = true;
        Engine.Run(2f);
        Devices.Perform("PlayerControls", "PowerActive2");
        Engine.Frames(2);
        // Still 62: in the new run the same input is no longer a first use, because the records
        // were read back from prefs.
        Assert.Equal(62, PlayerPrefs.GetInt("SkillCount"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkillFirstUsesOnAHitAreRecorded()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            GameObject enemy = Scene.Object("Enemy", "Tier1");
            enemy.AddComponent<UnityEngine.AI.NavMeshAgent>();
            enemy.AddComponent<BoxCollider>();
            mob = Scene.Wire(enemy.AddComponent<BaseMobScript>());
            mob.maxHealth = 1000;
            mob.DamageTextNum.AddComponent<TextMeshPro>();
            Scene.Wire(enemy.AddComponent<BaseMobDeath>());
        });
        Skills skills = player.GetComponent<Skills>();
        skills.SS = skills.LiS = skills.TT = true;
        skills.Momentum = 60;
        GameObject bullet = Scene.Object("Bullet", "PlayerBullet");
        bullet.AddComponent<BoxCollider>();
        Scene.Wire(bullet.AddComponent<Shoot>()).bulletDamage = 10;

        Engine.TriggerEnter(mob.gameObject, bullet);
        Assert.Empty(Engine.Exceptions);
        // One hit records three first uses at once, both as prefs and as skillsUsed 50, 62 and 63.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "TT", "SS", "LiS" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.True(SaveGame.instance.skillsUsed[50] && SaveGame.instance.skillsUsed[62] && SaveGame.instance.skillsUsed[63]);
    }

    [Fact]
    public void KillCountsAreKeptInPrefs()
    {
        Scene.LoadLevel(2);
        StatsManager stats = Object.FindObjectOfType<StatsManager>();
        stats.AddEnemiesKilled("ShellNode");
        stats.AddEnemiesKilled("ShellNode");
        stats.AddEnemiesKilled("Leech");
        // The total of 4 counts every call, but shellNodesKilled is 2: the lowercase name is not
        // matched as ShellNode and counts only toward the total.
        stats.AddEnemiesKilled("shellnode");

        Restart();
        Scene.LoadLevel(2);
        stats = Object.FindObjectOfType<StatsManager>();
        Assert.Equal(new[] { 4, 2, 1, 0 }, new[] { stats.enemiesKilled, stats.shellNodesKilled, stats.leechesKilled, stats.speedNodesKilled });
    }
}

public class TrophyRoomTests : GameTest
{
    [Fact]
    public void TrophyRoomShowsTheChosenSlotsCounts()
    {
        Scene.LoadLevel(2);
        SaveGame.instance.saveSlot2 = true;
        JsonStatsManager data = JsonStatsManager.instance;
        // Written to slot 2's file: 3 pulsating node kills, 1 split node kill, 1 kill and 4 levels
        // beaten, which are the figures the room must show.
        for (int i = 0; i < 3; i++) data.AddPulsatingNodeKill(data.returnFile());
        data.AddSplitNodeKill(data.returnFile());
        data.AddKill(data.returnFile());
        data.returnFile().levelsBeaten = 4;
        data.SaveToFile();

        Restart();
        StartMenu().Save2.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        TrophyRoomTrigger room = null;
        // Registered after the Save2 click, so the load started by the button builds it; RunUntil
        // then waits up to 5 s and takes a non-empty levelBeatenText as the sign that the texts
        // are filled.
        Engine.RegisterScene(1, () => { Scene.Level(); room = Scene.Wire(Scene.Make<TrophyRoomTrigger>("TrophyRoom")); });
        Assert.True(Engine.RunUntil(() => room != null && room.levelBeatenText.text != "", 5f));
        Assert.Equal("Pulsating Node Kills: 3", room.pulsatingNodeText.text);
        Assert.Equal("Split Node Kills: 1", room.splitNodeText.text);
        Assert.Equal("Total Kills: 1", room.killsText.text);
        Assert.Equal("4/25 Levels Completed", room.levelBeatenText.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AShotBarrelExplodesCountsOnceAndGoes()
    {
        BarrelExplodeFX barrel = null;
        Transform loose = null;
        Scene.LoadLevel(2, () =>
        {
            barrel = Scene.Wire(Scene.Make<BarrelExplodeFX>("Barrel"));
            barrel.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            loose = Scene.Make<Detach>("Debris", "Untagged", barrel.transform).transform;
        });
        Assert.Null(loose.parent);
        GameObject bullet = Scene.Object("Bullet", "PlayerBullet");
        bullet.AddComponent<BoxCollider>();

        Engine.TriggerEnter(barrel.gameObject, bullet);
        Engine.Frames(5);
        // A second hit five frames later must not explode the barrel or count it again.
        Engine.TriggerEnter(barrel.gameObject, bullet);
        Assert.False(barrel.Barrel.activeSelf);
        Assert.True(barrel.Explosion.activeSelf);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "BarrelEx" && p.Obj == barrel.gameObject);
        // Not counted at the hit: the count rises to 1 only once the barrel object is gone, which
        // happens within 2.1 s.
        Assert.Equal(0, JsonStatsManager.instance.returnFile().barrelCount);

        Engine.Run(2.1f);
        Assert.True(barrel == null);
        Assert.Equal(1, JsonStatsManager.instance.returnFile().barrelCount);
        Assert.Empty(Engine.Exceptions);
    }
}
