/*
 * Checks the settings panel, the pause menu and the death menu from the player's side: values set
 * through sliders, toggles and inputs must take effect and survive Restart or a return to the main
 * menu. MenuScene_ builds the menu scene, wires the settings panel into the pause menu it holds,
 * and stores the SettingsMenu in Settings. StartGame loads that scene, Level loads a level with
 * its own event system, and Press sends an input action for one frame per repeat.
 * PauseMenu.instance is expected to be the same object across scene changes, so tests reach it
 * after changing level.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.XInput;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J4 settings, J5 pause menu, J6 death menu.
public class SettingsTests : GameTest
{
    /// <summary>
    /// Each build of the menu scene sets this, so it always refers to the settings of the latest
    /// pause menu built.
    /// </summary>
    static SettingsMenu Settings;

    // The main menu scene as the example builds it, the persistent pause menu's panels wired as its scene file wires
    // them and its settings panel holding the SettingsMenu, with the sliders and toggle calling it.
    static void MenuScene_()
    {
        MenuScene.Build();
        // Takes a pause menu other than PauseMenu.instance. When one is already kept from an
        // earlier scene, the fresh copy in this scene is the one that gets wired.
        PauseMenu pause = Scene.Wire(Object.FindObjectsOfType<PauseMenu>().First(p => p != PauseMenu.instance));
        // Twenty-five map sprites named map0 to map24; the pause test expects level 3 to show
        // map2.
        pause.levelBackgroundImg = Enumerable.Range(0, 25).Select(i => new Sprite { name = "map" + i }).ToArray();
        SettingsMenu s = Settings = Scene.Wire(pause.settings.AddComponent<SettingsMenu>());
        s.graphicsset.AddRange(QualitySettings.names);
        // The starting rate 30 sits at index 1, so one Right press selects 48.
        s.FrameValues.AddRange(new[] { "25", "30", "48", "54", "60", "75", "90", "120", "175", "240", "300" });
        // Unity sliders default to a maximum of 1, which would clamp the volume and sensitivity
        // values of 20 to 60 that the tests set. Gamma and brightness keep the 0 to 1 range.
        foreach (Slider v in new[] { s.masterVolSli, s.musicVolSli, s.sfxVolSli, s.dialogueVolSli, s.skillSense }) v.maxValue = 100;
        s.masterVolSli.onValueChanged.AddListener(s.MasterVol);
        s.musicVolSli.onValueChanged.AddListener(s.MusicVol);
        s.sfxVolSli.onValueChanged.AddListener(s.SFXVol);
        s.dialogueVolSli.onValueChanged.AddListener(s.DiaVol);
        s.skillSense.onValueChanged.AddListener(s.SkillSensitivity);
        s.gammaSli.onValueChanged.AddListener(s.OnGamma);
        s.brightnessSli.onValueChanged.AddListener(s.Brightness);
        // The toggle's new state is ignored and the toggle itself is passed on.
        s.isFullScreen.onValueChanged.AddListener(on => s.SetFullScreen(s.isFullScreen));
    }

    static void StartGame()
    {
        Engine.RegisterScene(0, MenuScene_);
        Engine.LoadScene(0);
        Engine.Frames(2);
    }

    static void Press(string action, int times = 1)
    {
        // Releasing after each frame makes every repeat a separate press rather than one held
        // input.
        for (int i = 0; i < times; i++) { Devices.Perform("PlayerControls", action); Engine.Frame(); Devices.Release("PlayerControls", action); }
    }

    // A level scene as the game holds it: what every level holds, with its own event system for the menus.
    static Player Level(int index, bool survival = false)
    {
        return Scene.LoadLevel(index, () => Scene.Make<EventSystem>("EventSystem"), survival);
    }

    [Fact]
    public void SettingsChangedInTheMenuAreInForceAfterARestart()
    {
        StartGame();
        PauseMenu.instance.OptionsSettings();
        Press("SettingsMenuDown"); Press("SettingsMenuRight");      // row 1, resolution: 1920 x 1080 -> 2560 x 1440
        Press("SettingsMenuDown"); Press("SettingsMenuLeft");       // row 2, quality: High -> Medium
        Press("SettingsMenuDown", 3); Press("SettingsMenuRight");   // row 5, frame rate: 30 -> 48
        Settings.masterVolSli.value = 20;
        Settings.musicVolSli.value = 30;
        Settings.sfxVolSli.value = 40;
        Settings.dialogueVolSli.value = 60;
        Settings.skillSense.value = 25;
        Settings.gammaSli.value = 0.4f;
        Settings.brightnessSli.value = 0.7f;
        Settings.isFullScreen.isOn = true;
        // Quality level 2 is Medium in Unity's default list, one below High. Gamma 0.4 is expected
        // to appear directly as the red part of the ambient light.
        Assert.Equal((2560, 1440, 2, 48, FullScreenMode.ExclusiveFullScreen), (Screen.width, Screen.height, QualitySettings.GetQualityLevel(), Application.targetFrameRate, Screen.fullScreenMode));
        Assert.Equal(0.4f, RenderSettings.ambientLight.r);

        Restart();
        StartGame();
        Assert.Equal((2560, 1440, 2, 48, FullScreenMode.ExclusiveFullScreen), (Screen.width, Screen.height, QualitySettings.GetQualityLevel(), Application.targetFrameRate, Screen.fullScreenMode));
        // Volumes are read back from AkSoundEngine.RTPCs under the names the game uses. The
        // dialogue volume, 60, is stored under Da.
        Assert.Equal(new[] { 20f, 30f, 40f, 60f }, new[] { "MasterVolume", "MusicVolume", "SFXVolume", "Da" }.Select(r => AkSoundEngine.RTPCs[r]));
        // The labels must show the restored choices too, not just the applied values.
        Assert.Equal(("2560 x 1440", "Medium", "48"), (Settings.text.text, Settings.graphtext.text, Settings.frametext.text));
        Assert.Equal(new[] { 25f, 0.4f, 0.7f }, new[] { Settings.skillSense.value, Settings.gammaSli.value, Settings.brightnessSli.value });
        Assert.Equal(0.4f, RenderSettings.ambientLight.r);
        Assert.Empty(Engine.Exceptions);
    }

    // Rows run 1..9 both ways: Down from 9 and Up from 1 wrap, and Up with no row chosen yet (0) goes to the last row.
    [Theory]
    [InlineData(0, "SettingsMenuUp", 9)]
    [InlineData(1, "SettingsMenuUp", 9)]
    [InlineData(9, "SettingsMenuDown", 1)]
    [InlineData(4, "SettingsMenuUp", 3)]
    public void SettingsRowsWrap(int from, string action, int to)
    {
        StartGame();
        PauseMenu.instance.OptionsSettings();
        // Writing oIndex directly sets the starting row without pressing through the rows first.
        Settings.oIndex = from;
        Press(action);
        Assert.Equal(to, Settings.oIndex);
    }

    // Settings changed during a level stay when the game returns to the main menu, whose scene holds the pause menu again.
    [Fact]
    public void SettingsStayWhenTheMenuSceneLoadsAgain()
    {
        StartGame();
        Level(3);
        PauseMenu.instance.OptionsSettings();
        Settings.masterVolSli.value = 20;
        Settings.skillSense.value = 25;
        // ExitGame loads the menu scene, whose builder wires a new SettingsMenu. That menu must
        // start from the stored PlayerPrefs values masterVol and SkillSe.
        PauseMenu.instance.ExitGame();
        Engine.Frames(2);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal((20f, 20f, 25f), (AkSoundEngine.RTPCs["MasterVolume"], PlayerPrefs.GetFloat("masterVol"), PlayerPrefs.GetFloat("SkillSe")));
        Assert.Equal(20f, Settings.masterVolSli.value);
    }

    // The skill sensitivity set in the menu moves the gamepad cursor of the time capsule.
    [Fact]
    public void SkillSensitivityMovesTheGamepadCursor()
    {
        StartGame();
        // This is set in the menu before the level loads, so the value must carry into the level's
        // player.
        Settings.skillSense.value = 25;
        Player player = Level(3);
        Skills skills = player.GetComponent<Skills>();
        skills.TC = true;
        // With an XInput gamepad and the fire direction held right at (1, 0), the cursor is
        // expected to move 25 units, the sensitivity, in one frame.
        Devices.SetGamepad(new XInputController());
        Devices.Perform("PlayerControls", "FireDirection1", new Vector2(1f, 0f));
        Press("UtilityActive2");
        float x = player.delta.x;
        Engine.Frame();
        Assert.Equal(25f, player.delta.x - x, 3);
    }

    [Fact]
    public void PauseStopsTimeAndEachButtonReachesItsScene()
    {
        StartGame();
        Player first = Level(3);
        PauseMenu pause = PauseMenu.instance;
        Press("Pause");
        Assert.Equal((0f, true), (Time.timeScale, pause.pauseMenu.activeSelf));
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Stop_All");
        Assert.Same(pause.InitalButton, EventSystem.current.currentSelectedGameObject);
        pause.ResumeGame();
        Assert.Equal((1f, false), (Time.timeScale, pause.pauseMenu.activeSelf));
        pause.OptionsSettings();
        Assert.True(pause.settings.activeSelf);
        pause.GoBack();
        Assert.False(pause.settings.activeSelf);
        pause.Map();
        // Level 3 shows map2, the sprite at index level minus one.
        Assert.Equal(("map2", true), (pause.levelBackground.sprite.name, pause.MapImage.activeSelf));
        pause.CloseMap();
        Assert.False(pause.MapImage.activeSelf);

        Press("Pause");
        pause.RestartLevel();
        Engine.Frames(2);
        Assert.Equal((3, 1f), (SceneManager.GetActiveScene().buildIndex, Time.timeScale));
        // Unity's == reports a destroyed object as null, so first == null shows the reload rebuilt
        // the player.
        Assert.True(first == null && Object.FindObjectOfType<Player>() != null);
        Engine.RegisterScene(1, () => Scene.Level());
        pause.ReturnToHub();
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        pause.ExitGame();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Returning to the menu keeps the same PauseMenu.instance, yet pressing Pause there must
        // not open it.
        Assert.Same(pause, PauseMenu.instance);
        Press("Pause");
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // The hub button is off in survival only: back in the story it is on again.
    [Fact]
    public void HubButtonIsOffInSurvivalOnly()
    {
        StartGame();
        Level(10, survival: true);
        Assert.False(PauseMenu.instance.Hub.enabled);
        PauseMenu.instance.ExitGame();
        Engine.Frame();
        Level(3);
        Assert.True(PauseMenu.instance.Hub.enabled);
    }

    // The death panel shows at 0 health; restart reloads the level, exit loads the main menu; PlayerRespawn reloads too.
    [Fact]
    public void DeathMenuShowsAtZeroHealthAndItsButtonsWork()
    {
        DeathMenu death = null;
        // An empty scene 0 is registered so ExitToMenu has a menu scene to load; the test then
        // expects that scene to be named MainMenu.
        Engine.RegisterScene(0, () => { });
        Player player = Scene.LoadLevel(3, () =>
        {
            GameObject.Find("Player").GetComponent<Player>().deathExplosionWaitTime = 3f;
            // This builder reassigns death at every load of level 3, which lets the checks below
            // see a new DeathMenu after each reload.
            death = Scene.Wire(Scene.Make<DeathMenu>("DeathCanvas"));
            Scene.Make<Text>("DeadText", "Untagged", death.deathMenu.transform);
            Scene.Make<PlayerRespawn>("Respawn");
        });
        DeathMenu first = death;
        Assert.False(death.deathMenu.activeSelf);
        player.InstantDeath();
        Engine.Frame();
        Assert.True(death.deathMenu.activeSelf);
        Assert.Equal("Dead", death.deathMenu.GetComponentInChildren<Text>().text);

        death.RestartLevel();
        Engine.Frames(2);
        // first, the old menu, must be destroyed, and death, set again by the builder, must be a
        // new hidden one.
        Assert.True(first == null && death != null && SceneManager.GetActiveScene().buildIndex == 3);
        Assert.False(death.deathMenu.activeSelf);
        first = death;
        // RespawnPlayer must reload level 3 the same way.
        Object.FindObjectOfType<PlayerRespawn>().RespawnPlayer();
        Engine.Frame();
        Assert.True(first == null && death != null && SceneManager.GetActiveScene().buildIndex == 3);
        death.ExitToMenu();
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }
}
