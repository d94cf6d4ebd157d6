/*
 * Checks the level flow around the hub: which door portals a save unlocks, the question panel each
 * door fills, and what beating a level awards. It also covers the objective, key, timer, trial,
 * portal and firewall scripts met inside levels. Saved writes a slot to disk and restarts, so the
 * next load reads it back like a new run. Hub builds the loader, panel and doors, and Exit builds
 * the end portal. Lambdas given to LoadLevel or RegisterScene build a scene's objects while it
 * loads, and later loads of a registered index rebuild it the same way.
 */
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
using static LvKit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Hub fills these shared fields, and each test that calls Hub reads the panel and goal rows
    /// through them.
    /// </summary>
    LoadLevel loader;
    GameObject panel, play;
    TextMeshProUGUI title;
    GameObject[] goals;
    /// <summary>
    /// Door number to its trigger, filled by Hub and read back by number.
    /// </summary>
    readonly Dictionary<int, EnterLevel> doors = new Dictionary<int, EnterLevel>();

    /// <summary>
    /// Sends Ship into the component's object as a trigger entry.
    /// </summary>
    static void Enter(Component c) => Engine.TriggerEnter(Ship, c.gameObject);
    /// <summary>
    /// Exactly one of the door's three portal clones must exist; Single throws if none or more than
    /// one does.
    /// </summary>
    static string PortalAt(int door) => new[] { "Locked", "Open", "Done" }.Single(p => GameObject.Find(p + door + "(Clone)") != null);
    /// <summary>
    /// The row's count text, found even while the row is inactive.
    /// </summary>
    static TextMeshProUGUI GoalText(GameObject g) => g.GetComponentInChildren<TextMeshProUGUI>(true);

    // A slot on disk as an earlier run of the game left it.
    void Saved(System.Action<SaveGame> set)
    {
        // Any level brings up SaveGame.instance. The slot is written to file and Restart follows,
        // so only what reached disk survives.
        Scene.LoadLevel(2);
        set(SaveGame.instance);
        JsonStatsManager.instance.SaveToFile();
        Restart();
    }

    // The hub: the level loader, its question panel (title, 8 goal rows, play button) and the doors (door, build index).
    void Hub(params (int door, int level)[] entries)
    {
        loader = Scene.Make<LoadLevel>("LevelLoader");
        // 31 background sprites, all left null.
        loader.levelBackgroundImg = new Sprite[31];
        // Wire supplies the loader's levelQuestion panel, and the title, goal rows and play button
        // are built under it.
        panel = Scene.Wire(loader).levelQuestion;
        (play = Scene.Object("Play", "Untagged", panel.transform)).AddComponent<Button>().onClick.AddListener(loader.StartLevel);
        title = Scene.Make<TextMeshProUGUI>("Title", "Untagged", panel.transform);
        // Eight rows, each an object named Goal i holding a Count text. The row objects are kept
        // rather than the texts, so tests read activeSelf on the row and the text through
        // GoalText.
        goals = Enumerable.Range(0, 8).Select(i => Scene.Make<TextMeshProUGUI>("Count", "Untagged", Scene.Object("Goal" + i, "Untagged", panel.transform).transform).transform.parent.gameObject).ToArray();
        Scene.Make<EventSystem>("EventSystem");
        // LevelSelect shares the panel and play button with the doors.
        LevelScript select = Scene.Make<LevelScript>("LevelSelect");
        (select.LevelTextBox, select.initialButton) = (panel, play);
        foreach (var (n, level) in entries)
        {
            // Each door reports to the shared panel. PortalAt later looks for exactly one
            // instantiated clone of its three portals.
            EnterLevel d = doors[n] = Trigger<EnterLevel>("Door" + n);
            (d.levelDoor, d.theLevel, d.enterLevelText, d.playButton, d.textLevel, d.lvlObjectives) = (n, level, panel, play, title, goals);
            (d.lockedPortal, d.unlockedPortal, d.completedPortal) = (Scene.Object("Locked" + n), Scene.Object("Open" + n), Scene.Object("Done" + n));
        }
    }

    static BeatLevel Exit(int level)
    {
        // level_index is the build index the end portal sends the player back to.
        BeatLevel exit = Trigger<BeatLevel>("EndPortal");
        exit.level_index = level;
        return Scene.Wire(exit);
    }

    [Fact]
    public void HubDoorsFollowTheSaveAndAnOpenDoorLoadsItsLevel()
    {
        // The slot has level 1 done and world1Count 3 before the hub ever loads.
        Saved(s => { s.levelsDone[0] = true; s.world1Count = 3; });
        // Build index 9 is registered as a bare level, so the door leading to it has something to
        // load.
        Engine.RegisterScene(9, () => Scene.Level());
        // Door 1 leads to index 4, door 2 to 9, door 5 to 7 and door 6 to 12.
        Scene.LoadLevel(1, () => Hub((1, 4), (2, 9), (5, 7), (6, 12)));
        // Door 1 shows done, doors 2 and 5 open, and door 6 still locked.
        Assert.Equal(new[] { "Done", "Open", "Open", "Locked" }, new[] { 1, 2, 5, 6 }.Select(PortalAt));
        Assert.False(panel.activeSelf);

        // A locked door still opens the panel, titled Locked, but with play hidden and no goal
        // rows.
        Enter(doors[6]);
        Assert.Equal(("Locked", true, false), (title.text, panel.activeSelf, play.activeSelf));
        Assert.All(goals, g => Assert.False(g.activeSelf));
        Engine.TriggerExit(Ship, doors[6].gameObject);
        Assert.False(panel.activeSelf);

        // Door 2 is open, and a frame later the panel is set for teleporting to its index 9.
        Enter(doors[2]);
        Engine.Frame();
        Assert.Equal(("Teleport to this World?", true, 9), (title.text, play.activeSelf, loader.buildIndex));
        // Only the fourth row shows, holding world1Count 3; each "-" stands for a hidden row.
        Assert.Equal("- - - 3 - - - -", string.Join(" ", goals.Select(g => g.activeSelf ? GoalText(g).text : "-")));
        // The play button is left as the event system's current selection.
        Assert.Same(play, EventSystem.current.currentSelectedGameObject);

        // The click runs loader.StartLevel, hooked up in Hub, and the active scene must become L2
        // Square within 10 seconds.
        play.GetComponent<Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "L2 Square", 10f));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EveryDoorShowsTheGoalsItCounts()
    {
        // All 25 levels are done, with doors 1 to 25 leading to indices 2 to 26.
        Saved(s => { for (int i = 0; i < 25; i++) s.levelsDone[i] = true; });
        Scene.LoadLevel(1, () => Hub(Enumerable.Range(1, 25).Select(n => (n, n + 1)).ToArray()));
        foreach (EnterLevel door in doors.Values)
        {
            // Rows are blanked before each door, so stale text from the previous door cannot pass.
            foreach (GameObject g in goals) GoalText(g).text = "";
            Enter(door);
            // Each row must be shown exactly when the door wrote text into it.
            Assert.All(goals, g => Assert.True(g.activeSelf == (GoalText(g).text != ""), "door " + door.levelDoor + " " + g.name));
        }
    }

    [Fact]
    public void BeatingALevelRewardsOnceSavesAndOpensTheNextDoor()
    {
        BeatLevel exit = null;
        // Index 1 is rebuilt as the hub on every load, so the return trip finds doors 1 and 2.
        Engine.RegisterScene(1, () => { Scene.Level(); Hub((1, 4), (2, 9)); });
        Scene.LoadLevel(4, () => exit = Exit(1));
        // Beating level 4 grants one ability point and one stat point, marks the first level done,
        // and counts it in world 1 and in the stats file.
        Enter(exit);
        SaveGame save = SaveGame.instance;
        Assert.Equal((1, 1, true, 1, 1), (save.abilityPoints, save.statPoints, save.levelsDone[0], save.world1Count, JsonStatsManager.instance.returnFile().levelsBeaten));
        Assert.Contains("Achievement_19", SteamUserStats.Achievements);
        // Two analytics events, in this order.
        Assert.Equal(new[] { "LevelWin1", "Skills1" }, Analytics.events.Select(e => e.Key));
        // All sound is stopped once, the loading screen is up naming the hub, and time is paused
        // at 0.
        Assert.Equal((1, true, "Sector VIII HUB", 0f), (Posted("Stop_All"), exit.loadingScreen.activeSelf, exit.levelText.text, Time.timeScale));
        // At 6.9 seconds the player is still in index 4, and the hub loads within the next second.
        Engine.Run(6.9f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 1f));
        Engine.Frames(2);
        // Back at the hub, door 1 now shows done and door 2 open.
        Assert.Equal(new[] { "Done", "Open" }, new[] { 1, 2 }.Select(PortalAt));

        // After the restart only saved data remains, and the done flag has survived.
        Restart();
        Scene.LoadLevel(4, () => exit = Exit(1));
        Assert.True(SaveGame.instance.levelsDone[0]);
        Enter(exit);
        // Beating the same level again adds nothing: points and levels beaten stay at 1.
        Assert.Equal((1, 1, 1), (SaveGame.instance.abilityPoints, SaveGame.instance.statPoints, JsonStatsManager.instance.returnFile().levelsBeaten));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ObjectivesCountDownAndOpenTheEndPortal()
    {
        OBJUI intro = null;
        TurnOnLevelOBJ turnOn = null;
        DisplayActiveObjective display = null;
        TriggerObjective room = null;
        GeneratorScript gen = null;
        EndLevelAfterDestroy afterDestroy = null;
        EndLevelAfterDialogue afterDialogue = null;
        Scene.LoadLevel(3, () =>
        {
            // This level has one generator in total.
            Tracker.generatorsTotalNumber = 1;
            Pools();
            intro = Scene.Make<OBJUI>("ObjectivePanel");
            (turnOn = Trigger<TurnOnLevelOBJ>("ShowObjectives")).OBJUI = new[] { Scene.Object("ObjectiveText") };
            display = Scene.Wire(Trigger<DisplayActiveObjective>("QuestZone"));
            (room = Trigger<TriggerObjective>("GeneratorRoom")).generator = true;
            gen = Generator();
            (afterDestroy = Scene.Make<EndLevelAfterDestroy>("EndAfterDestroy")).endPortal = Scene.Object("EndPortal");
            (afterDialogue = Scene.Make<EndLevelAfterDialogue>("EndAfterDialogue")).endPortal = Scene.Object("EndPortal2");
            afterDialogue.endPortal.AddComponent<BoxCollider>().enabled = false;
            afterDestroy.enemies.Add(gen.Spherethingy);
            afterDialogue.enemies.Add(gen.Spherethingy);
        });
        // The intro panel holds time at 0 until OK is clicked, and a frame later it has been
        // destroyed.
        Assert.Equal(0f, Time.timeScale);
        intro.OnOKClick();
        Engine.Frame();
        Assert.True(Time.timeScale == 1f && intro == null);

        Assert.False(turnOn.OBJUI[0].activeSelf);
        // The ShowObjectives trigger turns on its text, and the quest zone fills in its details.
        Enter(turnOn);
        Enter(display);
        Assert.True(turnOn.OBJUI[0].activeSelf && display.questDetails.enabled);
        Assert.Equal("Objective Text Level1", display.questDetails.text);

        Assert.False(Tracker.generatorsDestroyedObj.activeSelf);
        // Entering the generator room shows the generator objective with 1 left and adds it to the
        // total.
        Enter(room);
        Engine.Frame();
        Assert.Equal((true, "1", 1), (Tracker.generatorsDestroyedObj.activeSelf, Tracker.generatorsNeeded.text, Tracker.TotalObjectiveCount));

        // Nothing ends the level while the generator stands.
        Engine.Run(1.5f);
        Assert.False(afterDestroy.endPortal.activeSelf);
        // Two hits destroy the generator. Two frames on no objectives remain, and 1.1 seconds
        // later both end scripts have opened their portals.
        Hit(gen, 2);
        Engine.Frames(2);
        Assert.Equal(0, Tracker.TotalObjectiveCount);
        Engine.Run(1.1f);
        Assert.True(afterDestroy.endPortal.activeSelf && afterDialogue.endPortal.GetComponent<BoxCollider>().enabled);

        StartObjectiveUI start = null;
        // Built after loading, this panel pauses time on its first frame; StartLevel resumes time
        // and hides the panel.
        Engine.Build(() => start = Scene.Make<StartObjectiveUI>("StartPanel"));
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        start.StartLevel();
        Assert.True(Time.timeScale == 1f && !start.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KeysCountAndGatesTakeThem()
    {
        RotateScript[] keys = null;
        KeyGate gate = null;
        KeyGateVariant bigGate = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            (Tracker.keysCollected, Tracker.keyTotalNumber) = (true, 5);
            // Five keys, built as RotateScript triggers.
            keys = Enumerable.Range(0, 5).Select(i => Trigger<RotateScript>("Key" + i)).ToArray();
            (gate = Scene.Make<KeyGate>("Gate")).gameObject.AddComponent<BoxCollider>();
            gate.Spawner.Add(Scene.Object("GateSpawner"));
            (bigGate = Scene.Make<KeyGateVariant>("BigGate")).gameObject.AddComponent<BoxCollider>();
            (bigGate.DialogueBox = Scene.Object("GateDialogue")).AddComponent<BoxCollider>().enabled = false;
        });
        GameObject guard = gate.Spawner[0];
        // Before any pickup: 0 of 5 keys, one objective open, and the gate solid.
        Assert.Equal(("0", "5", 1), (Tracker.keyCount.text, Tracker.keysNeeded.text, Tracker.TotalObjectiveCount));
        Assert.False(gate.GetComponent<BoxCollider>().isTrigger);
        // Two keys are enough for the small gate, whose collider turns into a trigger, while the
        // big gate stays solid.
        Enter(keys[0]);
        Enter(keys[1]);
        Engine.Frame();
        Assert.True(Tracker.keyCount.text == "2" && keys[0] == null);
        Assert.True(gate.GetComponent<BoxCollider>().isTrigger);
        Assert.False(bigGate.GetComponent<BoxCollider>().isTrigger);
        // Passing the gate destroys it, switches off its spawner and takes the player's keys.
        Enter(gate);
        Engine.Frame();
        Assert.True(gate == null && !guard.activeSelf);
        Assert.Empty(player.keys);

        // Keys three and four leave the big gate solid. The fifth completes the count, which opens
        // the gate, enables its dialogue collider and closes the objective.
        Enter(keys[2]);
        Enter(keys[3]);
        Engine.Frame();
        Assert.False(bigGate.GetComponent<BoxCollider>().isTrigger);
        Enter(keys[4]);
        Engine.Frame();
        Assert.True(bigGate.GetComponent<BoxCollider>().isTrigger && bigGate.DialogueBox.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, Tracker.TotalObjectiveCount);
        // Passing the big gate removes it and empties the player's keys again.
        Enter(bigGate);
        Engine.Frame();
        Assert.True(bigGate == null);
        Assert.Empty(player.keys);
        // Five key sounds, one objective sound and five keys in the stats file.
        Assert.Equal((5, 1, 5), (Posted("Play_Key"), Posted("Play_OBJSound"), JsonStatsManager.instance.returnFile().keyCount));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InSceneSevenTheFinishedKeysLeaveTheOtherObjectivesCounting()
    {
        RotateScript key = null;
        GeneratorScript gen = null;
        Scene.LoadLevel(7, () =>
        {
            (Tracker.keysCollected, Tracker.keyTotalNumber, Tracker.generatorsDestroyed, Tracker.generatorsTotalNumber) = (true, 1, true, 1);
            Pools();
            key = Trigger<RotateScript>("Key");
            gen = Generator();
        });
        // The key and generator objectives both start open.
        Assert.Equal(2, Tracker.TotalObjectiveCount);
        Enter(key);
        // Finishing both leaves one objective still counted in build index 7.
        Hit(gen, 2);
        Engine.Frames(2);
        Assert.Equal(1, Tracker.TotalObjectiveCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimedRoomsCountDownThenCountAndStopTheirSpawners()
    {
        TimerManager room = null;
        TimerTrigger trigger = null;
        TripleTimerTrigger tripleTrigger = null;
        EnemySpawner spawner = null, tripleSpawner = null;
        GameObject wall = null, door = null;
        Scene.LoadLevel(2, () =>
        {
            (Tracker.roomsCleared, Tracker.roomsTotalNumber) = (true, 2);
            Pools();
            (room = Scene.Wire(Scene.Make<TimerManager>("TimedRoom"))).enemyTimer = 3;
            (spawner = Spawner("RoomSpawner", new Vector3(0, 0, 20))).isSpawning = false;
            // The timed room will remove its spawner and wall, while the triple room spares its
            // door.
            room.objectsToDestroy.AddRange(new[] { spawner.gameObject, wall = Scene.Object("RoomWall") });
            trigger = Trigger<TimerTrigger>("RoomTrigger", room.transform);
            TripleTimer triple = Scene.Wire(Scene.Make<TripleTimer>("TripleRoom"));
            triple.enemyTimer = 2;
            triple.objectsToNotDespawn.Add(door = Scene.Object("RoomDoor"));
            (tripleSpawner = Spawner("TripleSpawner", new Vector3(0, 0, -20))).isSpawning = false;
            triple.objectsToDestroy.Add(tripleSpawner.gameObject);
            tripleTrigger = Trigger<TripleTimerTrigger>("TripleTrigger", triple.transform);
        });
        // Before any trigger, the wall, timer text and both spawners are off and the door is on.
        Assert.False(wall.activeSelf || room.timerText.enabled || spawner.gameObject.activeSelf || tripleSpawner.gameObject.activeSelf);
        Assert.True(door.activeSelf);

        // Both rooms start, and a frame in, the room's timer text shows and its wall goes up.
        Enter(trigger);
        Enter(tripleTrigger);
        Engine.Frame();
        Assert.True(room.timerText.enabled && wall.activeSelf);
        // After that first frame, the room's 3 second clock already reads 00:02:.
        Assert.StartsWith("00:02:", room.timerText.text);
        // The triple room's 2 seconds end first: its door and trigger go, one room counts, and the
        // room spawner turns on.
        Engine.Run(2.2f);
        Assert.False(door.activeSelf || tripleTrigger.gameObject.activeSelf);
        Assert.True(Tracker.roomCount.text == "1" && spawner.gameObject.activeSelf);
        // The room's 3 seconds end next, removing its spawner, wall, text and trigger, and the
        // count reaches 2.
        Engine.Run(1f);
        Assert.False(spawner.gameObject.activeSelf || wall.activeSelf || room.timerText.enabled || trigger.gameObject.activeSelf);
        // Two DeathFX clones are active, and the objective sound has been posted only once for
        // both rooms.
        Assert.Equal(2, Active("DeathFX(Clone)").Length);
        Assert.Equal(("2", 1), (Tracker.roomCount.text, Posted("Play_OBJSound")));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimedTrialCountsDownAndRaceForcePushes()
    {
        TimedTrial trial = null, shortTrial = null;
        RaceForce boost = null;
        Player player = Scene.LoadLevel(8, () =>
        {
            // Builds a trial with start and end triggers and an out-of-time panel holding a Text.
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
        // The 10 second trial, run for 2 seconds, shows 8.
        Engine.TriggerEnter(Ship, trial.startPoint);
        Engine.Run(2f);
        Assert.True(trial.timerText.enabled && trial.timerText.text == "8");
        // Reaching the end in time hides the timer and never shows the out-of-time panel.
        Engine.TriggerEnter(Ship, trial.endPoint);
        Engine.Run(1f);
        Assert.False(trial.timerText.enabled || trial.outOfTimeUI.activeSelf);

        // The 1 second trial runs out by 1.2 seconds and shows its message.
        Engine.TriggerEnter(Ship, shortTrial.startPoint);
        Engine.Run(1.2f);
        Assert.True(shortTrial.outOfTimeUI.activeSelf);
        Assert.Equal("Out of Time", shortTrial.outOfTimeUI.GetComponentInChildren<Text>().text);

        // Turned 90 degrees about y, the boost faces positive x, so a stay raises x velocity.
        boost.transform.rotation = Quaternion.Euler(0, 90, 0);
        float before = player.GetComponent<Rigidbody>().velocity.x;
        Engine.TriggerStay(Ship, boost.gameObject);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > before);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CooldownPortalsTeleportAfterTheDelayAndRestOnBothEnds()
    {
        CooldownPortal a = null, b = null, oneWay = null;
        Scene.LoadLevel(2, () =>
        {
            // Shared settings: a 0.5 second teleport delay and a 2 second rest.
            CooldownPortalSettings settings = ScriptableObject.CreateInstance<CooldownPortalSettings>();
            (settings.TeleportDelay, settings.PortalCooldown) = (0.5f, 2f);
            CooldownPortal Portal(string name, float x, bool twoWay)
            {
                // Each portal is a trigger under its own Frame object at x, with a hidden cooldown
                // text, and Enable arms it.
                CooldownPortal p = Trigger<CooldownPortal>(name, Scene.Object(name + "Frame").transform);
                p.transform.position = new Vector3(x, 0, 0);
                (p.CooldownPortalSettings, p.TwoWay, p.FloatingCooldownText) = (settings, twoWay, Scene.Make<TextMesh>("Cooldown", "Untagged", p.transform));
                p.FloatingCooldownText.gameObject.SetActive(false);
                p.Enable();
                return p;
            }
            (a, b, oneWay) = (Portal("A", 10, true), Portal("B", 50, true), Portal("OneWay", -10, false));
            (a.EndLocation, b.EndLocation, oneWay.EndLocation) = (b.transform, a.transform, a.transform);
        });
        // After entering A, the player has not moved by 0.4 seconds and is at B by 0.6.
        Enter(a);
        Engine.Run(0.4f);
        Assert.NotEqual(b.transform.position, Ship.transform.position);
        Engine.Run(0.2f);
        Assert.Equal(b.transform.position, Ship.transform.position);
        // Both ends now rest, both counting down from 2, with B's text shown.
        Assert.False(a.GetPortalState() || b.GetPortalState());
        Assert.Equal(("2", "2", true), (a.FloatingCooldownText.text, b.FloatingCooldownText.text, b.FloatingCooldownText.gameObject.activeSelf));

        // B is resting, so entering it does nothing, and 1.2 seconds in its text reads 1.
        Enter(b);
        Engine.Run(1.2f);
        Assert.Equal(b.transform.position, Ship.transform.position);
        Assert.Equal("1", b.FloatingCooldownText.text);
        // After the 2 second rest both ends are back and A's text is hidden.
        Engine.Run(1f);
        Assert.True(a.GetPortalState() && b.GetPortalState() && !a.FloatingCooldownText.gameObject.activeSelf);

        // The one-way portal sends the player to A, then destroys itself and its frame and puts A
        // to rest.
        Enter(oneWay);
        Engine.Run(0.6f);
        Assert.Equal(a.transform.position, Ship.transform.position);
        Assert.True(oneWay == null && GameObject.Find("OneWayFrame") == null && !a.GetPortalState());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TwoFirewallBlocksHitInOneStepBothGo()
    {
        WallBlockDeath firewall = null;
        Scene.LoadLevel(2, () =>
        {
            Pools();
            firewall = Scene.Make<WallBlockDeath>("Firewall");
            // Three blocks, each a wired trigger under the firewall and listed in firewallBalls.
            for (int i = 0; i < 3; i++) firewall.firewallBalls.Add(Scene.Wire(Trigger<WallBlockScript>("Block" + i, firewall.transform)).gameObject);
        });
        GameObject[] hit = { firewall.firewallBalls[0], firewall.firewallBalls[2] };
        // Blocks 0 and 2 are each hit by a pooled player bullet in the same step, before any frame
        // runs.
        foreach (GameObject block in hit)
            Engine.TriggerEnter(block, ObjectPooling.instance.SpawnObjectFromPool("PlayerBullet", Ship.transform.position, Quaternion.identity, Ship.transform));
        // After one frame both hit blocks are destroyed, and only the middle block is left in the
        // list.
        Engine.Frame();
        Assert.True(hit[0] == null && hit[1] == null);
        Assert.Single(firewall.firewallBalls);
        Assert.Empty(Engine.Exceptions);
    }
}
