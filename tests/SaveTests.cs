/*
 * Drives the main menu, the three save slots and the erase panel through whole play sessions, and
 * checks that slot data written to disk is what the menu and the hub show after Restart. Menu
 * builds the menu scene plus a hub at build index 1. Choose clicks a slot button and waits for the
 * hub. Back presses the input the menus answer as going back. Tests that save call SaveToFile
 * before Restart, because only what was written is expected to come back.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J1 main menu, J2 save slots, J3 erasing a slot.
public class SaveTests : GameTest
{
    /// <summary>
    /// The scene 0 builder reassigns this every time the menu scene loads. After any reload it
    /// therefore points at that scene's erase panel, not a destroyed one.
    /// </summary>
    static DeleteFileUI erase;

    // The main menu scene with its erase panel, and the hub the slots lead to.
    MainMenu Menu()
    {
        Engine.RegisterScene(0, () => { MenuScene.Build(); erase = Scene.Wire(Scene.Make<DeleteFileUI>("DeleteFileUI")); });
        Engine.RegisterScene(1, () => Scene.Level());
        Engine.LoadScene(0);
        Engine.Frames(2);
        return MenuScene.Menu;
    }

    static void Choose(int slot)
    {
        GameObject save = slot == 1 ? MenuScene.Menu.Save1 : slot == 2 ? MenuScene.Menu.Save2 : MenuScene.Menu.Save3;
        save.GetComponent<Button>().onClick.Invoke();
        // RunUntil returns false if the hub (build index 1) is not active within 5 seconds, and
        // that fails the test here.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 5f));
        Engine.Frames(2);
    }

    static void Back()
    {
        // PowerActive2 is the input the menus treat as going back; the frame after it lets them
        // react.
        Devices.Perform("PlayerControls", "PowerActive2");
        Engine.Frame();
    }

    [Fact]
    public void MenuPanelsSwitchAndBackClosesThem()
    {
        MainMenu menu = Menu();
        menu.Story();
        Assert.True(menu.Save1.activeSelf && menu.Save3.activeSelf && menu.DeleteFile_2.activeSelf);
        Back();
        Assert.False(menu.Save1.activeSelf || menu.Save3.activeSelf || menu.DeleteFile_2.activeSelf);
        foreach (var (open, panel) in new (System.Action, GameObject)[] {
            (menu.Information, menu.InfoTab), (menu.Controls1, menu.Controls), (menu.Credits1, menu.Credits), (menu.Survival, menu.S1Tab) })
        {
            open();
            Assert.True(panel.activeSelf);
            Back();
            Assert.False(panel.activeSelf);
            // Each Back must also return the event system's selection to FirstButton.
            Assert.Same(menu.FirstButton, menu.Events.currentSelectedGameObject);
        }
        menu.Quit();
        Assert.True(Application.quitRequested);
        menu.SurvivalModeStart();
        Engine.Frame();
        Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayedSlotIsReadBackAfterARestart()
    {
        Menu();
        Choose(2);
        BeatLevel portal = null;
        // Level 2 holds an end portal for level_index 1. Once a kill has been counted, touching
        // the portal must bring the player back to the hub.
        Engine.RegisterScene(2, () => { Scene.Level(); portal = Scene.Wire(Scene.Make<BeatLevel>("EndPortal")); portal.level_index = 1; portal.gameObject.AddComponent<BoxCollider>().isTrigger = true; });
        SceneManager.LoadScene(2);
        Engine.Frames(2);
        JsonStatsManager.instance.AddKill(JsonStatsManager.instance.returnFile());
        Engine.TriggerEnter(portal.gameObject, Object.FindObjectOfType<Player>().gameObject);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 10f));
        Engine.Frames(2);
        SaveGame.instance.SaveSkin5();           // as the garage equips a skin
        // This is written before Restart, and the slot's flags, points, kill counter and timer
        // checked below are expected to come only from this file.
        JsonStatsManager.instance.SaveToFile();

        Restart();
        Menu();
        // Slot 2 shows the skin equipped above and the progress from one beaten level. Slot 1 was
        // never played and keeps its defaults.
        Assert.Equal("slot 2: Toxic Drive, skills 0/16, stats 0/30, 4% done", MenuScene.Describe(2));
        Assert.Equal("slot 1: Solid State, skills 0/16, stats 0/30, 0% done", MenuScene.Describe(1));
        Choose(2);
        SaveGame save = SaveGame.instance;
        // Beating level_index 1 marks levelsDone[0], one below the level number, just as the TOM
        // test expects levelsDone[24] for level 25.
        Assert.True(save.levelsDone[0] && !save.levelsDone[1] && save.poisonPurple);
        Assert.Equal((1, 1, 1), (save.abilityPoints, save.statPoints, save.world1Count));
        Assert.Equal(1, JsonStatsManager.instance.returnFile().enemiesKilledCounter);
        Assert.True(JsonStatsManager.instance.timerSlot > 0f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ErasedSlotShowsEmptyAndTheOthersKeepTheirData()
    {
        MainMenu menu = Menu();
        for (int slot = 1; slot <= 3; slot++)
        {
            Choose(slot);
            // Each slot gets its own number as totalStatPoints, so before the erase the slot texts
            // read 1/30, 2/30 and 3/30.
            SaveGame.instance.totalStatPoints = slot;
            JsonStatsManager.instance.SaveToFile();
            SceneManager.LoadScene(0);
            Engine.Frames(2);
        }
        Assert.Equal("2/30", MenuScene.Menu.Slot2StatsPointText.text);
        erase.OpenDeleteUI(2);
        Assert.True(erase.FileUI.activeSelf);
        erase.EraseFile();
        Engine.Frames(2);
        Assert.False(erase.FileUI.activeSelf);
        Assert.False(File.Exists(Path.Combine(DataPath, "saveSlot2.json")));
        // Pass 0 checks the menu right after the erase and pass 1 checks it after Restart. Slot 2
        // must therefore read 0/30 both in memory and from disk, while slots 1 and 3 keep their
        // values.
        for (int pass = 0; pass < 2; pass++)
        {
            menu = MenuScene.Menu;
            Assert.Equal(("1/30", "0/30", "3/30"), (menu.Slot1StatsPointText.text, menu.Slot2StatsPointText.text, menu.Slot3StatsPointText.text));
            Restart();
            Menu();
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CountersKeepLifetimeTotalsAndSurvivalNeitherLoadsNorSaves()
    {
        Scene.LoadLevel(2);
        JsonStatsManager data = JsonStatsManager.instance;
        // Two keys and one each of generator, rocket and barrel are counted into the stats file.
        data.AddKey(); data.AddKey(); data.AddGenerator(); data.AddRocket(); data.AddBarrel();
        JsonStatsManager.Stats file = data.returnFile();
        Assert.Equal((2, 1, 1, 1), (file.keyCount, file.generatorCount, file.rocketCount, file.barrelCount));
        SaveGame.instance.statPoints = 3;
        data.SaveToFile();

        Restart();
        // Survival at build index 10 must start with no slot loaded (0 stat points). The key and
        // the 9 points set here must not reach the file.
        Scene.LoadLevel(10, survival: true);
        Assert.Equal(0, SaveGame.instance.statPoints);
        JsonStatsManager.instance.AddKey();
        SaveGame.instance.statPoints = 9;
        JsonStatsManager.instance.SaveToFile();

        Restart();
        Scene.LoadLevel(2);
        // Back in the story the values saved before survival remain: 3 points and 2 keys.
        Assert.Equal(3, SaveGame.instance.statPoints);
        Assert.Equal(2, JsonStatsManager.instance.returnFile().keyCount);
        // SteamAchievements.Start read the lifetime counts: the next key, generator and rocket are the 3rd, 2nd, 2nd
        Assert.Equal((3, 2, 2), (SteamAchievements.script.GetKeyCount(), SteamAchievements.script.GetGenCount(), SteamAchievements.script.GetRocketCount()));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BeatingTomIsKeptWhenTheHubReadsTheSlotBack()
    {
        TOMFSM tom = null;
        // TOM is disabled, so only the EndLevel25 coroutine, started by name below, drives the
        // ending.
        Scene.LoadLevel(25, () => { tom = Scene.Wire(Scene.Make<TOMFSM>("TOM")); tom.enabled = false; });
        Engine.RegisterScene(1, () => Scene.Level());
        tom.StartCoroutine("EndLevel25");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 10f));
        Engine.Frames(2);
        Assert.True(SaveGame.instance.levelsDone[24]);
        Assert.Equal(1, JsonStatsManager.instance.returnFile().levelsBeaten);
        Restart();
        Scene.LoadLevel(1);
        Assert.True(SaveGame.instance.levelsDone[24]);
    }
}
