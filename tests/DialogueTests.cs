/*
 * Drives the game's dialogue components through scripted frames and checks what the player sees,
 * hears and can control. Each test loads a level through Scene and wires or adjusts the objects
 * the dialogue code reads. It fires trigger entries and input actions through Engine and Devices,
 * advances simulated time, then asserts on UI text, animator bools, posted sound events, save
 * flags and the player's lockControls. The shared fields are filled only by LoadWithDialogue, so a
 * test that reads them must call it first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
    /// <summary>
    /// Set only by LoadWithDialogue; tests that build their own zones leave it null.
    /// </summary>
    NewDialogueBehavior dialogue;
    Player player;

    // A story trigger zone in a level: the scene's "Dialogue" object, with its box collider.
    void LoadWithDialogue(int dialogueChar, int buildIndex = 2)
    {
        // LoadLevel returns the level's Player. The default build index 2 serves the story-zone
        // tests, and the menu and hub tests below pass 0 and 1.
        player = Scene.LoadLevel(buildIndex);
        // FindGameObjectWithTag returns a single object, so the scene is expected to hold one
        // Dialogue-tagged object carrying NewDialogueBehavior; without it the lines below throw.
        dialogue = GameObject.FindGameObjectWithTag("Dialogue").GetComponent<NewDialogueBehavior>();
        // The trigger collider gives TriggerEnter something to fire on. The first test checks that
        // the collider is gone once the scene starts, which is how a zone plays only once.
        dialogue.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // The value picks which scene plays; the tests use 4, 29 and 100 and read back 101 after
        // save flags are applied.
        dialogue.DialogueChar = dialogueChar;
    }

    [Fact]
    public void StoryTriggerPlaysItsLinesLocksControlsAndPlaysOnce()
    {
        LoadWithDialogue(4);
        // Entering the zone starts the scene, and the single Frame lets the first line reach the
        // box.
        Engine.TriggerEnter(dialogue.gameObject, player.gameObject);
        Engine.Frame();
        // IsUp is the bool on the box's animator that the scene raises while lines show.
        Assert.True(dialogue.DialogueBox.GetBool("IsUp"));
        Assert.Equal("Logan", dialogue.names.text);
        Assert.StartsWith("Oh No!", dialogue.dialogue.text);
        Assert.True(player.lockControls);
        // Each shown line posts its voice event; this one is the first line's.
        Assert.Contains(AkSoundEngine.Posted, p => p.Item1 == "TutorialLine_11");
        // The zone's collider is removed as the scene starts, so a second entry finds nothing to
        // trigger.
        Assert.Null(dialogue.GetComponent<BoxCollider>());

        // After 16 s the second line has replaced the first.
        Engine.Run(16f);
        Assert.StartsWith("Your ship", dialogue.dialogue.text);
        // At 25 s the scene is over: the box is down, the controls are free and a save has been
        // written to saveSlot1.json under DataPath.
        Engine.Run(9f);
        Assert.False(dialogue.DialogueBox.GetBool("IsUp"));
        Assert.False(player.lockControls);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, "saveSlot1.json")));

        // Counting posted events before re-entering shows that a second entry posts nothing at
        // all.
        int posted = AkSoundEngine.Posted.Count;
        Engine.TriggerEnter(dialogue.gameObject, player.gameObject);
        Engine.Run(1f);
        Assert.Equal(posted, AkSoundEngine.Posted.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void OpenUISkipsTheSceneAndFreesTheControls()
    {
        LoadWithDialogue(4);
        Engine.TriggerEnter(dialogue.gameObject, player.gameObject);
        Engine.Run(1f);
        // OpenUI pressed one second into the scene skips the rest of it.
        Devices.Perform("PlayerControls", "OpenUI");
        Engine.Run(0.5f);
        Assert.Contains(AkSoundEngine.Posted, p => p.Item1 == "DialogueStop");
        Assert.False(player.lockControls);
        // Skipping clears the shown text to empty and posts DialogueStop.
        Assert.Equal("", dialogue.dialogue.text);
        // Thirty more seconds show that the skip ends the sequence instead of only hiding it,
        // because the next line's event never posts.
        Engine.Run(30f);
        Assert.DoesNotContain(AkSoundEngine.Posted, p => p.Item1 == "TutorialLine_12");
    }

    [Fact]
    public void AValueWithNoSceneEndsAtOnce()
    {
        LoadWithDialogue(29);
        // TriggerEnter runs on a worker task with a 5000 ms wait, so a value with no scene that
        // never returns fails the test instead of hanging it.
        Task enter = Task.Run(() => Engine.TriggerEnter(dialogue.gameObject, player.gameObject));
        Assert.True(enter.Wait(5000));
        // Three frames later the box has still not come up.
        Engine.Frames(3);
        Assert.False(dialogue.DialogueBox.GetBool("IsUp"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MenuSceneDialogueRunsWithoutATracker()
    {
        // Build index 0 with value 100; five quiet frames show the dialogue runs without the
        // objective tracker the levels carry.
        LoadWithDialogue(100, 0);
        Engine.Frames(5);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AfterTheHubIntroTheShipMoves()
    {
        LoadWithDialogue(100, 1);
        // A movement speed of 10 makes the move after the intro measurable within half a second.
        player.baseMovementSpeed = 10f;
        Engine.TriggerEnter(dialogue.gameObject, player.gameObject);
        Engine.Run(1f);
        Assert.True(player.lockControls);
        // With 102 more seconds the whole hub intro plays out, which sets the dial1 save flag.
        Engine.Run(102f);
        Assert.True(SaveGame.instance.dial1);
        // Half a second of moving right puts the ship at x above 0, so the intro has returned the
        // controls.
        Devices.Perform("PlayerControls", "Move", new Vector2(1, 0));
        Engine.Run(0.5f);
        Assert.True(player.transform.position.x > 0);
    }

    [Fact]
    public void SaveFlagsOpenAndCloseTheStoryZones()
    {
        Scene.LoadLevel(1);
        // Flags set before the zones start, as a loaded save leaves them.
        SaveGame.instance.dial1 = true;
        SaveGame.instance.dial5 = true;
        SaveGame.instance.levelsDone[24] = true;
        // Build creates the zone objects after the flags are set, so their start code reads the
        // flags the way it would after loading a save.
        Engine.Build(() =>
        {
            var start = Scene.Make<DestroyDialogueStart>("Start");
            start.DiaScript = GameObject.FindGameObjectWithTag("Dialogue").GetComponent<NewDialogueBehavior>();
            start.Dia1 = Scene.Make<BoxCollider>("Dia1");
            start.Dia2 = Scene.Make<BoxCollider>("Dia2");
            start.Dia3 = Scene.Make<BoxCollider>("Dia3");
            Scene.Make<DestroyDialogue>("Zone5");
            Scene.Make<EndGameDialogue>("End").Collider = Scene.Make<BoxCollider>("EndZone");
        });
        Engine.Frames(2);
        // With these flags, DestroyDialogueStart raises the dialogue's value to 101, Dia1 loses
        // its collider, the Zone5 object is destroyed and the end zone's collider stays enabled.
        Assert.Equal(101, GameObject.Find("Start").GetComponent<DestroyDialogueStart>().DiaScript.DialogueChar);
        Assert.Null(GameObject.Find("Dia1").GetComponent<BoxCollider>());
        Assert.Null(GameObject.Find("Zone5"));
        Assert.True(GameObject.Find("EndZone").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void GateTutorialSpeaksOnceItsMobsAreShotDown()
    {
        GateTutorial gate = null;
        // The callback runs during the level load, so the gate already lists the mob and the
        // player carries its bullet skin before any start code runs.
        Mobs.Level(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 20), out BaseMobScript mob, m =>
        {
            gate = Scene.Wire(Scene.Make<GateTutorial>("Gate"));
            gate.enemies.Add(m.gameObject);
            Player pl = Object.FindObjectOfType<Player>();
            // An attack rate of 4 and a skin whose bullet is the pooled Player Bullet make the
            // held Shoot keep firing.
            pl.baseAttackRate = 4f;
            pl.bulletvfxskins = new[] { new BulletSkins { bullet = new[] { Mobs.Pooled("Player Bullet", 0) } } };
        });
        // Each bullet the held Shoot fires reaches the mob once.
        var hit = new HashSet<Shoot>();
        Devices.Perform("PlayerControls", "Shoot");
        Assert.True(Engine.RunUntil(() =>
        {
            // Every live Shoot not yet seen enters the mob's trigger once; the loop ends when the
            // mob is deactivated or after 10 s.
            foreach (Shoot b in Object.FindObjectsOfType<Shoot>()) if (hit.Add(b)) Engine.TriggerEnter(mob.gameObject, b.gameObject);
            return !mob.gameObject.activeSelf;
        }, 10f));
        Devices.Release("PlayerControls", "Shoot");
        // The 7 s after release let the gate's line play and end: TutorialLine_05 posts exactly
        // once and the name text is empty again.
        Engine.Run(7f);
        Assert.Equal(1, AkSoundEngine.Posted.Count(e => e.Item1 == "TutorialLine_05"));
        Assert.Equal("", gate.names.text);
    }

    [Fact]
    public void TurningARowOnPlaysNoQuipAndCompletingItDoes()
    {
        TriggerObjective zone = null;
        // The tracker starts unfinished with one enemy in total, so the row's objective waits for
        // one kill.
        Player p = Mobs.Level(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 20), out BaseMobScript mob, m =>
        {
            var tracker = Object.FindObjectOfType<ObjTrackerCollision>();
            tracker.enemiesKilled = false;
            tracker.enemiesTotalNumber = 1;
            zone = Scene.Make<TriggerObjective>("EnemyRowZone");
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            zone.enemy = true;
        });
        // Entering the enemy row only turns it on, and no ObjComplete quip plays.
        Engine.TriggerEnter(zone.gameObject, p.gameObject);
        Engine.Run(1f);
        Assert.DoesNotContain(AkSoundEngine.Posted, e => e.Item1.StartsWith("ObjComplete"));
        // Killing the only mob completes the row, and Assert.Single demands exactly one
        // ObjComplete event.
        Mobs.Kill(mob.gameObject, p);
        Engine.Run(1f);
        Assert.Single(AkSoundEngine.Posted, e => e.Item1.StartsWith("ObjComplete"));
    }

    static Line Say(string who, string text)
    {
        // The character's FullName and its portrait sprite name are the same string, so a test can
        // check speaker and portrait against one name.
        var c = ScriptableObject.CreateInstance<Character>();
        c.FullName = who;
        c.Portrait = new Sprite { name = who };
        return new Line { character = c, text = text };
    }

    [Fact]
    public void AConversationZoneShowsItsLinesInTurnThenFreesTheControlsOnce()
    {
        var convo = ScriptableObject.CreateInstance<ConversationData>();
        // Both flags are set: the conversation locks the controls and triggers only once.
        convo.ShouldLockControls = convo.ShouldTriggerOnce = true;
        // A line longer than the 5 s of a line at 0.1 s a character is still being revealed when the next comes.
        convo.lines = new[] { Say("Pete", "Hey! The garage is open, come by for a new coat of paint soon."), Say("Damon", "Yo") };
        DialogueManager dm = null;
        TriggerDialogueCollision zone = null;
        // The build callback wires the manager, its animator, the typewriter and the zone before
        // any of their start code runs.
        Player p = Scene.LoadLevel(2, () =>
        {
            dm = Scene.Wire(Scene.Make<DialogueManager>("DialogueManager"));
            dm.dialogueAnimator = Scene.Wire(Scene.Make<DialogueAnimator>("DialogueAnimator"));
            dm.dialogueText.gameObject.AddComponent<TypewriterEffect>();
            zone = Scene.Make<TriggerDialogueCollision>("Zone");
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            zone.ConvoToTrigger = convo;
        });
        // Entering shows the first line at once: Pete's name and portrait, with only its first
        // character revealed.
        Engine.TriggerEnter(zone.gameObject, p.gameObject);
        Assert.Equal(("Pete", "Pete", "H"), (dm.speakerName.text, dm.portrait.sprite.name, dm.dialogueText.text));
        // The left text animator's _FadeInUp bool is up while the conversation shows.
        Assert.True(dm.dialogueAnimator.TextLeftUIAnimator.GetBool("_FadeInUp"));
        Assert.True(p.lockControls);
        // After 1 s about ten characters are out, so the text starts with "Hey! The".
        Engine.Run(1f);
        Assert.StartsWith("Hey! The", dm.dialogueText.text);
        // At 5.5 s the second line has replaced the first, and "Yo" is short enough to show whole.
        Engine.Run(4.5f);
        Assert.Equal(("Damon", "Damon", "Yo"), (dm.speakerName.text, dm.portrait.sprite.name, dm.dialogueText.text));
        // At 10.5 s the conversation is over: the portrait fades out and the controls are free.
        Engine.Run(5f);
        Assert.False(dm.dialogueAnimator.PortraitLeftUIAnimator.GetBool("_FadeInUp"));
        Assert.False(p.lockControls);
        // Because the conversation triggers once, entering again does not lock the controls.
        Engine.TriggerEnter(zone.gameObject, p.gameObject);
        Assert.False(p.lockControls);
        Assert.Empty(Engine.Exceptions);
    }
}
