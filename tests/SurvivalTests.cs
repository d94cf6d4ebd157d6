/*
 * Runs the survival mode end to end on level 10. Each test builds the scene through LoadSurvival,
 * then drives it with simulated time, frames, trigger contacts and input actions. The tests check
 * what the player sees and owns: the round counter, the HUD prompt, currency, rooms unlocked,
 * buffs and the mystery box state. The fields are reassigned by every LoadSurvival call, so a test
 * may read them only after that call has run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
    Player player;
    UIManager ui;
    LevelManager levels;
    SpawnManager spawns;
    SurvStatsManager stats;
    S1Data data;

    // Scene 10 as survival holds it: the HUD manager, the round and spawn managers, two rooms on floor tiles.
    void LoadSurvival(System.Func<Room[]> rooms)
    {
        // The level data is created before the level loads so that the level manager built inside
        // the callback can be handed it. With NumPerksInLevel at 1, a single bought buff is enough
        // to complete the buff count checked in the door test.
        data = ScriptableObject.CreateInstance<S1Data>();
        data.NumPerksInLevel = 1;
        player = Scene.LoadLevel(10, () =>
        {
            // The UI manager comes first because the stats and level managers built below are
            // given references to it.
            ui = Scene.Wire(Scene.Make<UIManager>("UIManager", "UIManager"));
            stats = Scene.Wire(Scene.Make<SurvStatsManager>("SurvStats"));
            stats.uiManager = ui;
            stats.currencyPerKill = 100;
            // The score-change component is added and wired, and a TextMesh is placed on its
            // gui_Text object, before survScoreChange is read back from the same object.
            Scene.Wire(stats.gameObject.AddComponent<SurvScoreChange>()).gui_Text.gameObject.AddComponent<TextMesh>();
            stats.survScoreChange = stats.GetComponent<SurvScoreChange>();
            spawns = Scene.Make<SpawnManager>("SpawnManager");
            // The rooms are produced by the caller's function inside the build callback, so their
            // spawner objects are created in the loaded scene.
            spawns.AllRoomsInLevel = rooms().ToList();
            spawns.spawnGlobalCD = 0.5f;
            spawns.spawnDelayBetweenRounds = 3f;
            spawns.LevelsOneToFive = new SpawnChance { shell = 1 };
            levels = Scene.Make<LevelManager>("LevelManager");
            // With these settings the first round starts with 2 enemies, and the kill test below
            // expects 4 enemies to kill once round 2 begins.
            levels.mobCountManagement = new MobCountManagement { INITEnemiesToSpawn = 2, moreEnemiesPerRound = 1 };
            levels.uIManager = ui;
            levels.SpawnManager = spawns;
            levels.LevelData = data;
            // The spawn and level managers point at each other, so both references are set before
            // the scene starts.
            spawns.levelManager = levels;
            Scene.Make<SoundManager>("Sound");
            // Floor tile ID 1 sits at y = -1, under the player, which is what lets RoomLogic
            // report room 1 as the current room.
            Scene.Make<FloorTile>("Floor").ThisID = 1;
            GameObject.Find("Floor").AddComponent<BoxCollider>().transform.position = new Vector3(0, -1, 0);
        }, survival: true);
        // RoomLogic is added to the player only after the load returns, because the player object
        // does not exist until then; the 0.2 s ground check lets a 0.5 s run complete several
        // checks.
        spawns.roomLogic = player.gameObject.AddComponent<RoomLogic>();
        spawns.roomLogic.groundCheckInterval = 0.2f;
        player.gameObject.AddComponent<UnityEngine.InputSystem.PlayerInput>();
    }

    /// <summary>
    /// Each room gets exactly one spawner, named "Spawner" plus its id, and one adjacency entry per
    /// id passed in, so MakeRoom(1, true, 2) links room 1 to room 2.
    /// </summary>
    static Room MakeRoom(int id, bool unlocked, params int[] adjacent)
    {
        var spawner = Scene.Object("Spawner" + id);
        spawner.AddComponent<EnemySpawner>();
        return new Room
        {
            RoomName = "Room" + id, ThisRoomID = id, isUnlocked = unlocked, RoomSpawners = new List<GameObject> { spawner },
            AdjacentRooms = adjacent.Select(a => new AdjectentRoom { LinkedRoomID = a }).ToList()
        };
    }

    [Fact]
    public void RoundsAdvanceOnKillsAndSpawnsComeFromTheCurrentRoom()
    {
        // Room 1 starts unlocked and links to room 2, which starts locked.
        LoadSurvival(() => new[] { MakeRoom(1, true, 2), MakeRoom(2, false) });
        Assert.True(GameManager.instance.survival);
        // A fresh start is asserted: no stats file was loaded and no slot-1 save exists, so the
        // currency and round values below begin from zero and round 1.
        Assert.False(JsonStatsManager.instance.loadedFile);
        Assert.False(File.Exists(Path.Combine(DataPath, "saveSlot1.json")));
        Engine.Run(0.5f);
        Assert.Equal(1, spawns.roomLogic.currentRoomID);
        // A second collider at y = -0.6, above the floor, checks that the ground check keeps room
        // 1 and throws nothing when it hits a collider that has no floor tile.
        Engine.Build(() => Scene.Object("Pad").AddComponent<BoxCollider>().transform.position = new Vector3(0, -0.6f, 0));
        Engine.Run(0.5f);
        Assert.Equal(1, spawns.roomLogic.currentRoomID);
        Assert.DoesNotContain(Engine.Exceptions, e => e.TargetSite.DeclaringType == typeof(RoomLogic));
        // Only room 1's spawner counts as viable while room 2 is locked.
        Assert.Equal(new[] { "Spawner1" }, spawns.ViableSpawners(spawns.GetRoom(1)).Select(g => g.name));

        // Enough time passes for the 3 s delay between rounds plus several 0.5 s global spawn
        // cooldowns, so at least one spawn must have happened.
        Engine.Run(8.5f);
        Assert.True(spawns.currentEnemiesSpawnedThisRound >= 1);

        // While an object tagged Tier1 still exists, two kill events do not end round 1; the round
        // advances only once that straggler is destroyed.
        GameObject straggler = Scene.Object("Straggler", "Tier1");
        GameEvents.current.SurvivalEnemyDeath();
        GameEvents.current.SurvivalEnemyDeath();
        Engine.Frames(2);
        Assert.Equal(1, levels.currentLevel);
        Object.Destroy(straggler);
        Engine.Frames(2);
        Assert.Equal(2, levels.currentLevel);
        Assert.Equal("Round 2", ui.roundText.text);
        Assert.Equal(4f, levels.GetEnemiesToKill());
        Assert.False(spawns.CanSpawn());
        // Two kills at 100 currency each give 200.
        Assert.Equal(200f, stats.GetCurrency());
        Assert.Contains(AkSoundEngine.Posted, p => p.Item1 == "Play_LevelUp");
    }

    [Fact]
    public void RoundFiveOnTheFirstMapUnlocksItsAchievement()
    {
        LoadSurvival(() => new[] { MakeRoom(1, true) });
        // Four level-up events take the round from 1 to 5, and the test then expects an
        // achievement name to have been recorded.
        for (int i = 0; i < 4; i++) GameEvents.current.LevelUp();
        Assert.Equal(5, levels.currentLevel);
        Assert.Contains(Steamworks.SteamUserStats.Achievements, a => a.Length > 0);
    }

    [Fact]
    public void ADoorOpensItsRoomsWhenPaidAndCountsTowardBuyingEverything()
    {
        Room second = null;
        // The assignment inside the array keeps a handle on room 2, so the test can inspect its
        // lock state and spawner afterwards.
        LoadSurvival(() => new[] { MakeRoom(1, true, 2), second = MakeRoom(2, false) });
        SurvivalDoor door = null;
        Engine.Build(() =>
        {
            door = Scene.Make<SurvivalDoor>("Door");
            door.IdOfRoomsToOpen = new[] { 2 };
            door.CostToBuy = 150;
            door.UIText = "Open";
            door.KeyboardInteractBind = "E";
            door.statsManager = stats; door.spawnManager = spawns; door.levelManager = levels;
            var trigger = Scene.Make<SurvDoorTrigger>("Trigger", "Untagged", door.transform);
            trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        });
        // Room 2's spawner is switched off first so that its reactivation can be observed after
        // the purchase.
        second.RoomSpawners[0].SetActive(false);
        Engine.Frame();
        Engine.TriggerEnter(GameObject.Find("Trigger"), player.gameObject);
        // The expected prompt is the keyboard bind, a space, the UI text and the cost with no
        // separator: "E" + " " + "Open" + "150".
        Assert.Equal("E Open150", ui.promptText.text);
        Assert.True(player.inSurvDoorwayTrigger);

        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        // The first attempt happens with no currency, so the door must stay active.
        Assert.True(door.gameObject.activeSelf);

        stats.AddCurrency(0, 200);
        // One buff bought against NumPerksInLevel = 1, together with the door purchase, is what
        // the AllRoomsBuffsPurchased check below relies on.
        data.IncreaseBuffsPurchased(1);
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        Assert.False(door.gameObject.activeSelf);
        Assert.True(second.isUnlocked);
        Assert.True(second.RoomSpawners[0].activeSelf);
        // 200 added minus the door's cost of 150 leaves 50.
        Assert.Equal(50f, stats.GetCurrency());
        Assert.True(data.AllRoomsBuffsPurchased);
        Assert.Contains(AkSoundEngine.Posted, p => p.Item1 == "Play_BuySound");
    }

    [Fact]
    public void ABuffPadShowsItsPromptAndSellsItsBuff()
    {
        LoadSurvival(() => new[] { MakeRoom(1, true) });
        BuffPad pad = null;
        Engine.Build(() =>
        {
            pad = Scene.Make<BuffPad>("Pad");
            pad.gameObject.AddComponent<ParticleSystem>();
            pad.SoftCapNode = true;
            Scene.Make<SpriteRenderer>("Sprite", "Untagged", pad.transform);
            var trigger = Scene.Make<BuffPadTrigger>("Trigger", "Untagged", pad.transform);
            trigger.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            trigger.uiManager = ui;
            pad.ThisBuff = Buff.Buffs.IncreaseArmor;
            pad.UIText = "Armour";
            pad.CostToBuy = 100;
            pad.KeyboardInteractBind = "E";
            pad.GamepadInteractBind = "X";
            pad.statsManager = stats;
            pad.uiManager = ui;
            pad.gameObject.AddComponent<AttSpeedSoftCap>().CostMultiplier = 1.5f;
            Scene.Wire(pad.GetComponent<AttSpeedSoftCap>());
        });
        Engine.Frame();
        // With the gamepad scheme active, the prompt is expected to use the gamepad bind "X",
        // followed by a space before the cost.
        Devices.SetControlScheme("Gamepad");
        Engine.TriggerEnter(GameObject.Find("Trigger"), player.gameObject);
        Assert.Equal("X Armour 100", ui.promptText.text);
        Assert.True(ui.promptUI.activeSelf);

        float armour = player.baseArmour;
        stats.AddCurrency(0, 100);
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        // Buying IncreaseArmor is expected to add 5 to the base armour.
        Assert.Equal(armour + 5, player.baseArmour);
        // The next price is 100 × the 1.5 CostMultiplier of the soft-cap component, which gives
        // 150.
        Assert.Equal(150f, pad.CostToBuy);
        // The 100 added is fully spent, so the balance drops to 0 and the buff counter reaches 1.
        Assert.Equal(0f, stats.GetCurrency());
        Assert.Equal(1, data.GetCurBuffsPurchased());
    }

    [Fact]
    public void TheMysteryBoxIsBoughtAtItsPromptGivesItsPerkAndAReloadResetsIt()
    {
        LoadSurvival(() => new[] { MakeRoom(1, true) });
        var box = ScriptableObject.CreateInstance<MysteryBoxData>();
        // Each state lasts 1 s, so each Run(1.05f) below steps just past one stage.
        box.TimeToRoll = 1; box.TimeToPromptUI = 1; box.TimeToReposition = 1;
        StateManager states = null;
        Engine.Build(() =>
        {
            states = Scene.Make<StateManager>("Box");
            states.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            states.SOBoxData = box;
            states.SOPlayerPerks = ScriptableObject.CreateInstance<PlayerPerksData>();
            states.UIText = "E Mystery Box";
            // A buff pad with a sprite and a trigger child is built next to the box, and its UI
            // manager is set.
            Scene.Wire(Scene.Make<BuffPad>("Pad")).uiManager = ui;
            Scene.Make<SpriteRenderer>("Sprite", "Untagged", GameObject.Find("Pad").transform);
            Scene.Make<SphereCollider>("Trigger", "Untagged", GameObject.Find("Pad").transform);
        });
        Engine.Frame();
        Engine.TriggerEnter(states.gameObject, player.gameObject);
        Assert.Equal("E Mystery Box", ui.promptText.text);
        Assert.True(ui.promptUI.activeSelf);
        // One extra frame passes after the prompt appears and before the interact action is
        // performed.
        Engine.Frame();
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        Assert.Equal(MysteryBoxData.States.RollingPerk, box.GetCurrentState());
        Assert.False(ui.promptUI.activeSelf);
        Assert.Contains(AkSoundEngine.Posted, p => p.Item1 == "Play_BuySound");
        // After the 1 s roll the box waits for the player to take or swap the perk.
        Engine.Run(1.05f);
        Assert.Equal(MysteryBoxData.States.PromtSwap, box.GetCurrentState());
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        // Accepting the roll is expected to make VoltZap the active perk and to set the matching
        // flag on the player's Skills.
        Assert.Equal(Buff.Buffs.VoltZap, states.SOPlayerPerks.CurrentActivePerk.buff);
        Assert.True(player.GetComponent<Skills>().VZ);
        Engine.Run(1.05f);
        Assert.Equal(MysteryBoxData.States.Repositioning, box.GetCurrentState());
        Engine.Run(1.05f);
        Assert.Equal(MysteryBoxData.States.Idle, box.GetCurrentState());
        // After repositioning the box returns to Idle and reports itself as inactive.
        Assert.False(states.IsActive());

        // A second roll is started, and reloading the scene in the middle of it is expected to put
        // the box back to Idle. The 2 s run afterwards checks that the interrupted roll does not
        // resume.
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        Assert.Equal(MysteryBoxData.States.RollingPerk, box.GetCurrentState());
        player.ReloadScene();
        Assert.Equal(MysteryBoxData.States.Idle, box.GetCurrentState());
        Engine.Run(2f);
        Assert.Equal(MysteryBoxData.States.Idle, box.GetCurrentState());
    }

    [Fact]
    public void ThePowerSwitchOpensThePowerDoorsRooms()
    {
        Room second = null;
        LoadSurvival(() => new[] { MakeRoom(1, true, 2), second = MakeRoom(2, false) });
        SurvivalDoor door = null;
        Engine.Build(() =>
        {
            door = Scene.Make<SurvivalDoor>("PowerDoor");
            door.IdOfRoomsToOpen = new[] { 2 };
            // No cost or managers other than spawns are set here: the door depends on the power
            // switch, not on a purchase.
            door.OpensWithPower = true;
            door.spawnManager = spawns;
            Scene.Make<PowerSwitchTrigger>("PowerSwitch").gameObject.AddComponent<BoxCollider>().isTrigger = true;
        });
        Engine.Frame();
        // The player enters the switch's trigger and performs the interact action, which should
        // unlock room 2 and deactivate the door.
        Engine.TriggerEnter(GameObject.Find("PowerSwitch"), player.gameObject);
        Devices.Perform("PlayerControls", "SurvivalDoor");
        Engine.Frame();
        Assert.True(second.isUnlocked);
        Assert.False(door.gameObject.activeSelf);
    }
}
