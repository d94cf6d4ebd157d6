using System.Collections.Generic;
using System.Linq;
using StandIn;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    LoadLevel loader;
    GameObject panel, play;
    TextMeshProUGUI title;
    GameObject[] goals;
    readonly Dictionary<int, EnterLevel> doors = new Dictionary<int, EnterLevel>();

    static GameObject Player => EncounterKit.Player;
    static ObjTrackerCollision Tracker => EncounterKit.Tracker;
    static T Trigger<T>(string name, Transform parent = null) where T : Component => EncounterKit.Trigger<T>(name, parent);
    static void Enter(Component c) => Engine.TriggerEnter(Player, c.gameObject);
    static int Posted(string name) => AkSoundEngine.Posted.Count(p => p.Event == name);

    // A slot on disk as an earlier run of the game left it.
    void Saved(System.Action<SaveGame> set)
    {
        Scene.LoadLevel(2);
        set(SaveGame.instance);
        JsonStatsManager.instance.SaveToFile();
        Restart();
    }

    // The hub's level loader with its question panel (goal rows, play button), and the doors (door, build index).
    void Hub(params (int door, int level)[] entries)
    {
        loader = Scene.Make<LoadLevel>("LevelLoader");
        loader.levelBackgroundImg = new Sprite[31];
        Scene.Wire(loader);
        panel = loader.levelQuestion;
        play = Scene.Object("Play", "Untagged", panel.transform);
        play.AddComponent<Button>().onClick.AddListener(loader.StartLevel);
        title = Scene.Make<TextMeshProUGUI>("Title", "Untagged", panel.transform);
        goals = Enumerable.Range(0, 8).Select(i => Scene.Make<TextMeshProUGUI>("Count", "Untagged", Scene.Object("Goal" + i, "Untagged", panel.transform).transform).transform.parent.gameObject).ToArray();
        Scene.Make<EventSystem>("EventSystem");
        LevelScript select = Scene.Make<LevelScript>("LevelSelect");
        (select.LevelTextBox, select.initialButton) = (panel, play);
        foreach (var (n, level) in entries)
        {
            EnterLevel door = doors[n] = Trigger<EnterLevel>("Door" + n);
            (door.levelDoor, door.theLevel) = (n, level);
            (door.enterLevelText, door.playButton, door.textLevel, door.lvlObjectives) = (panel, play, title, goals);
            (door.lockedPortal, door.unlockedPortal, door.completedPortal) = (Scene.Object("Locked" + n), Scene.Object("Open" + n), Scene.Object("Done" + n));
        }
    }

    static string PortalAt(int door) => new[] { "Locked", "Open", "Done" }.Single(p => GameObject.Find(p + door + "(Clone)") != null);
    string Goal(int i) => goals[i].activeSelf ? goals[i].GetComponentInChildren<TextMeshProUGUI>().text : "-";

    static BeatLevel Exit(int level)
    {
        BeatLevel exit = Trigger<BeatLevel>("EndPortal");
        exit.level_index = level;
        return Scene.Wire(exit);
    }

    [Fact]
    public void HubDoorsFollowTheSaveAndAnOpenDoorLoadsItsLevel()
    {
        Saved(s => { s.levelsDone[0] = true; s.world1Count = 3; });
        Engine.RegisterScene(9, () => Scene.Level());
        Scene.LoadLevel(1, () => Hub((1, 4), (2, 9), (5, 7), (6, 12)));
        Assert.Equal(new[] { "Done", "Open", "Open", "Locked" }, new[] { 1, 2, 5, 6 }.Select(PortalAt));
        Assert.False(panel.activeSelf);

        Enter(doors[6]);
        Assert.True(panel.activeSelf);
        Assert.Equal("Locked", title.text);
        Assert.False(play.activeSelf);
        Assert.All(goals, g => Assert.False(g.activeSelf));
        Engine.TriggerExit(Player, doors[6].gameObject);
        Assert.False(panel.activeSelf);

        Enter(doors[2]);
        Engine.Frame();
        Assert.Equal("Teleport to this World?", title.text);
        Assert.True(play.activeSelf);
        Assert.Equal(9, loader.buildIndex);
        Assert.Equal("- - - 3 - - - -", string.Join(" ", Enumerable.Range(0, 8).Select(Goal)));
        Assert.Same(play, EventSystem.current.currentSelectedGameObject);

        play.GetComponent<Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 9, 10f));
        Assert.Equal("L2 Square", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EveryDoorShowsTheGoalsItCounts()
    {
        Saved(s => { for (int i = 0; i < 25; i++) s.levelsDone[i] = true; });
        Scene.LoadLevel(1, () => Hub(Enumerable.Range(1, 25).Select(n => (n, n + 1)).ToArray()));
        foreach (EnterLevel door in doors.Values)
        {
            foreach (GameObject g in goals) g.GetComponentInChildren<TextMeshProUGUI>().text = "";
            Enter(door);
            Assert.All(goals, g => Assert.True(g.activeSelf == (g.GetComponentInChildren<TextMeshProUGUI>().text != ""), "door " + door.levelDoor + " " + g.name));
        }
    }

    [Fact]
    public void BeatingALevelRewardsOnceSavesAndOpensTheNextDoor()
    {
        BeatLevel exit = null;
        Engine.RegisterScene(1, () => { Scene.Level(); Hub((1, 4), (2, 9)); });
        Scene.LoadLevel(4, () => exit = Exit(1));
        Enter(exit);
        SaveGame save = SaveGame.instance;
        Assert.Equal((1, 1, true, 1, 1), (save.abilityPoints, save.statPoints, save.levelsDone[0], save.world1Count, JsonStatsManager.instance.returnFile().levelsBeaten));
        Assert.Contains("Achievement_19", SteamUserStats.Achievements);
        Assert.Equal(new[] { "LevelWin1", "Skills1" }, Analytics.events.Select(e => e.Key));
        Assert.Equal(1, Posted("Stop_All"));
        Assert.True(exit.loadingScreen.activeSelf);
        Assert.Equal("Sector VIII HUB", exit.levelText.text);
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(6.9f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 1f));
        Engine.Frames(2);
        Assert.Equal(new[] { "Done", "Open" }, new[] { 1, 2 }.Select(PortalAt));

        Restart();
        Scene.LoadLevel(4, () => exit = Exit(1));
        Assert.True(SaveGame.instance.levelsDone[0]);
        Enter(exit);
        Assert.Equal((1, 1, 1), (SaveGame.instance.abilityPoints, SaveGame.instance.statPoints, JsonStatsManager.instance.returnFile().levelsBeaten));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(3, 1, 8, 0, 1, 1)]   // slot 3 stops ability points at 8
    [InlineData(1, 5, 15, 1, 2, 0)]  // a boss level gives two stat points and counts in no world
    public void LevelRewardsFollowTheSlotCapAndTheLevelKind(int slot, int level, int skillPoints, int ability, int stats, int world)
    {
        Scene.LoadLevel(4);
        SaveGame save = SaveGame.instance;
        (save.saveSlot1, save.saveSlot3, save.totalSkillPoints) = (slot == 1, slot == 3, skillPoints);
        BeatLevel exit = null;
        Engine.Build(() => exit = Exit(level));
        Engine.Frame();
        Enter(exit);
        Assert.Equal((ability, stats, world), (save.abilityPoints, save.statPoints, save.world1Count));
        Assert.Equal(level == 5, SteamUserStats.Achievements.Contains("Achievement_02"));
    }

    [Fact]
    public void ObjectivesCountDownAndOpenTheEndPortal()
    {
        OBJUI intro = null;
        TurnOnLevelOBJ turnOn = null;
        DisplayActiveObjective display = null;
        TriggerObjective room = null;
        GeneratorScript generator = null;
        EndLevelAfterDestroy afterDestroy = null;
        EndLevelAfterDialogue afterDialogue = null;
        Scene.LoadLevel(3, () =>
        {
            Tracker.generatorsTotalNumber = 1;
            EncounterKit.Pools();
            intro = Scene.Make<OBJUI>("ObjectivePanel");
            turnOn = Trigger<TurnOnLevelOBJ>("ShowObjectives");
            turnOn.OBJUI = new[] { Scene.Object("ObjectiveText") };
            display = Scene.Wire(Trigger<DisplayActiveObjective>("QuestZone"));
            room = Trigger<TriggerObjective>("GeneratorRoom");
            room.generator = true;
            generator = EncounterKit.Generator();
            afterDestroy = Scene.Make<EndLevelAfterDestroy>("EndAfterDestroy");
            afterDestroy.enemies.Add(generator.Spherethingy);
            afterDestroy.endPortal = Scene.Object("EndPortal");
            afterDialogue = Scene.Make<EndLevelAfterDialogue>("EndAfterDialogue");
            afterDialogue.enemies.Add(generator.Spherethingy);
            afterDialogue.endPortal = Scene.Object("EndPortal2");
            afterDialogue.endPortal.AddComponent<BoxCollider>().enabled = false;
        });
        Assert.Equal(0f, Time.timeScale);
        intro.OnOKClick();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(intro == null);

        Assert.False(turnOn.OBJUI[0].activeSelf);
        Enter(turnOn);
        Assert.True(turnOn.OBJUI[0].activeSelf);
        Enter(display);
        Assert.True(display.questDetails.enabled);
        Assert.Equal("Objective Text Level1", display.questDetails.text);

        Assert.Equal(0, Tracker.TotalObjectiveCount);
        Assert.False(Tracker.generatorsDestroyedObj.activeSelf);
        Enter(room);
        Engine.Frame();
        Assert.True(Tracker.generatorsDestroyedObj.activeSelf);
        Assert.Equal("1", Tracker.generatorsNeeded.text);
        Assert.Equal(1, Tracker.TotalObjectiveCount);

        Engine.Run(1.5f);
        Assert.False(afterDestroy.endPortal.activeSelf);
        EncounterKit.Hit(generator.transform.Find("Hitbox").gameObject, 2);
        Engine.Frames(2);
        Assert.Equal(0, Tracker.TotalObjectiveCount);
        Engine.Run(1.1f);
        Assert.True(afterDestroy.endPortal.activeSelf);
        Assert.True(afterDialogue.endPortal.GetComponent<BoxCollider>().enabled);

        StartObjectiveUI start = null;
        Engine.Build(() => start = Scene.Make<StartObjectiveUI>("StartPanel"));
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        start.StartLevel();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(start.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KeysCountAndGatesTakeThem()
    {
        RotateScript[] keys = null;
        KeyGate gate = null;
        KeyGateVariant bigGate = null;
        GameObject guard = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Tracker.keysCollected = true;
            Tracker.keyTotalNumber = 5;
            keys = Enumerable.Range(0, 5).Select(i => Trigger<RotateScript>("Key" + i)).ToArray();
            gate = Scene.Make<KeyGate>("Gate");
            gate.gameObject.AddComponent<BoxCollider>();
            gate.Spawner.Add(guard = Scene.Object("GateSpawner"));
            bigGate = Scene.Make<KeyGateVariant>("BigGate");
            bigGate.gameObject.AddComponent<BoxCollider>();
            bigGate.DialogueBox = Scene.Object("GateDialogue");
            bigGate.DialogueBox.AddComponent<BoxCollider>().enabled = false;
        });
        Assert.Equal(("0", "5", 1), (Tracker.keyCount.text, Tracker.keysNeeded.text, Tracker.TotalObjectiveCount));
        Assert.False(gate.GetComponent<BoxCollider>().isTrigger);
        Enter(keys[0]);
        Enter(keys[1]);
        Engine.Frame();
        Assert.Equal("2", Tracker.keyCount.text);
        Assert.True(keys[0] == null);
        Assert.True(gate.GetComponent<BoxCollider>().isTrigger);
        Assert.False(bigGate.GetComponent<BoxCollider>().isTrigger);
        Enter(gate);
        Engine.Frame();
        Assert.True(gate == null);
        Assert.False(guard.activeSelf);
        Assert.Empty(player.keys);

        Enter(keys[2]);
        Enter(keys[3]);
        Engine.Frame();
        Assert.False(bigGate.GetComponent<BoxCollider>().isTrigger);
        Enter(keys[4]);
        Engine.Frame();
        Assert.True(bigGate.GetComponent<BoxCollider>().isTrigger);
        Assert.True(bigGate.DialogueBox.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, Tracker.TotalObjectiveCount);
        Enter(bigGate);
        Engine.Frame();
        Assert.True(bigGate == null);
        Assert.Empty(player.keys);
        Assert.Equal((5, 1), (Posted("Play_Key"), Posted("Play_OBJSound")));
        Assert.Equal(5, JsonStatsManager.instance.returnFile().keyCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimedRoomsCountDownThenCountAndStopTheirSpawners()
    {
        TimerManager room = null;
        TripleTimer triple = null;
        TimerTrigger trigger = null;
        TripleTimerTrigger tripleTrigger = null;
        EnemySpawner spawner = null;
        GameObject wall = null, door = null;
        Scene.LoadLevel(2, () =>
        {
            Tracker.roomsCleared = true;
            Tracker.roomsTotalNumber = 2;
            EncounterKit.Pools();
            room = Scene.Wire(Scene.Make<TimerManager>("TimedRoom"));
            room.enemyTimer = 3;
            spawner = EncounterKit.Spawner("RoomSpawner", new Vector3(0, 0, 20));
            spawner.isSpawning = false;
            room.objectsToDestroy.Add(spawner.gameObject);
            room.objectsToDestroy.Add(wall = Scene.Object("RoomWall"));
            trigger = Trigger<TimerTrigger>("RoomTrigger", room.transform);
            triple = Scene.Wire(Scene.Make<TripleTimer>("TripleRoom"));
            triple.enemyTimer = 2;
            triple.objectsToNotDespawn.Add(door = Scene.Object("RoomDoor"));
            tripleTrigger = Trigger<TripleTimerTrigger>("TripleTrigger", triple.transform);
        });
        Assert.False(wall.activeSelf || room.timerText.enabled);
        Assert.True(spawner.gameObject.activeSelf && door.activeSelf);

        Enter(trigger);
        Enter(tripleTrigger);
        Engine.Frame();
        Assert.True(room.timerText.enabled && wall.activeSelf);
        Assert.StartsWith("00:02:", room.timerText.text);
        Engine.Run(2.2f);
        Assert.False(door.activeSelf || tripleTrigger.gameObject.activeSelf);
        Assert.Equal("1", Tracker.roomCount.text);
        Assert.True(spawner.gameObject.activeSelf);
        Engine.Run(1f);
        Assert.False(spawner.gameObject.activeSelf || wall.activeSelf || room.timerText.enabled || trigger.gameObject.activeSelf);
        Assert.Single(EncounterKit.Active("DeathFX(Clone)"));
        Assert.Equal("2", Tracker.roomCount.text);
        Assert.Equal(1, Posted("Play_OBJSound"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimedTrialCountsDownAndRaceForcePushes()
    {
        TimedTrial trial = null, shortTrial = null;
        RaceForce boost = null;
        Player player = Scene.LoadLevel(8, () =>
        {
            TimedTrial Trial(string name, float seconds)
            {
                TimedTrial t = Scene.Make<TimedTrial>(name);
                t.timer = seconds;
                t.startPoint = Trigger<TimedTrialTrigger>("Start", t.transform).gameObject;
                t.endPoint = Trigger<TimedTrialTrigger>("End", t.transform).gameObject;
                t.outOfTimeUI = Scene.Object("OutOfTime", "Untagged", t.transform);
                Scene.Make<Text>("Message", "Untagged", t.outOfTimeUI.transform);
                return Scene.Wire(t);
            }
            trial = Trial("Trial", 10);
            shortTrial = Trial("ShortTrial", 1);
            boost = Trigger<RaceForce>("Boost");
        });
        Assert.False(trial.timerText.enabled || trial.outOfTimeUI.activeSelf);
        Engine.TriggerEnter(Player, trial.startPoint);
        Engine.Run(2f);
        Assert.True(trial.timerText.enabled);
        Assert.Equal("8", trial.timerText.text);
        Engine.TriggerEnter(Player, trial.endPoint);
        Engine.Run(1f);
        Assert.False(trial.timerText.enabled || trial.outOfTimeUI.activeSelf);

        Engine.TriggerEnter(Player, shortTrial.startPoint);
        Engine.Run(1.2f);
        Assert.True(shortTrial.outOfTimeUI.activeSelf);
        Assert.Equal("Out of Time", shortTrial.outOfTimeUI.GetComponentInChildren<Text>().text);

        boost.transform.rotation = Quaternion.Euler(0, 90, 0);
        Vector3 before = player.GetComponent<Rigidbody>().velocity;
        Engine.TriggerStay(Player, boost.gameObject);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > before.x);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CooldownPortalsTeleportAfterTheDelayAndRestOnBothEnds()
    {
        CooldownPortal a = null, b = null, oneWay = null;
        Scene.LoadLevel(2, () =>
        {
            CooldownPortalSettings settings = ScriptableObject.CreateInstance<CooldownPortalSettings>();
            (settings.TeleportDelay, settings.PortalCooldown) = (0.5f, 2f);
            CooldownPortal Portal(string name, Vector3 at, bool twoWay)
            {
                CooldownPortal p = Trigger<CooldownPortal>(name, Scene.Object(name + "Frame").transform);
                p.transform.position = at;
                (p.CooldownPortalSettings, p.TwoWay) = (settings, twoWay);
                p.FloatingCooldownText = Scene.Make<TextMesh>("Cooldown", "Untagged", p.transform);
                p.FloatingCooldownText.gameObject.SetActive(false);
                p.Enable();
                return p;
            }
            a = Portal("A", new Vector3(10, 0, 0), true);
            b = Portal("B", new Vector3(50, 0, 0), true);
            oneWay = Portal("OneWay", new Vector3(-10, 0, 0), false);
            (a.EndLocation, b.EndLocation, oneWay.EndLocation) = (b.transform, a.transform, a.transform);
        });
        Enter(a);
        Engine.Run(0.4f);
        Assert.NotEqual(b.transform.position, Player.transform.position);
        Engine.Run(0.2f);
        Assert.Equal(b.transform.position, Player.transform.position);
        Assert.False(a.GetPortalState() || b.GetPortalState());
        Assert.Equal(("2", "2"), (a.FloatingCooldownText.text, b.FloatingCooldownText.text));
        Assert.True(b.FloatingCooldownText.gameObject.activeSelf);

        Enter(b);
        Engine.Run(1.2f);
        Assert.Equal(b.transform.position, Player.transform.position);
        Assert.Equal("1", b.FloatingCooldownText.text);
        Engine.Run(1f);
        Assert.True(a.GetPortalState() && b.GetPortalState());
        Assert.False(a.FloatingCooldownText.gameObject.activeSelf);

        Enter(oneWay);
        Engine.Run(0.6f);
        Assert.Equal(a.transform.position, Player.transform.position);
        Assert.True(oneWay == null && GameObject.Find("OneWayFrame") == null);
        Assert.False(a.GetPortalState());
        Assert.Empty(Engine.Exceptions);
    }
}
