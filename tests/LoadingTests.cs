/*
 * Drives level-loading, audio and menu-helper behaviours through scenes built in code. Each test
 * registers a builder for a build index, loads that index, and then inspects the components the
 * builder made. Load<T> is the shared path: it returns the builder's result after two frames, so
 * start-up work has already run. Time passes only through Engine.Run, Frames and RunUntil, so the
 * second counts in the tests are the thresholds being checked. AkSoundEngine.Posted and States
 * record the audio calls the components make.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.Switch;
using UnityEngine.InputSystem.XInput;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J11 level loading, J12 music and sounds, J13 menu helpers.
public class LoadingTests : GameTest
{
    /// <summary>
    /// Sprites are named img0 upward, so the backdrop a loader picks can be told apart by name
    /// alone; Sprites(3), for example, gives img0, img1 and img2.
    /// </summary>
    static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = "img" + i }).ToArray(); }

    /// <summary>
    /// Registers build at the given index, loads it and runs two frames. The builder's result comes
    /// back through the captured local, so the value stays default if the builder never ran during
    /// the load.
    /// </summary>
    static T Load<T>(int index, System.Func<T> build)
    {
        T made = default;
        Engine.RegisterScene(index, () => made = build());
        Engine.LoadScene(index);
        Engine.Frames(2);
        return made;
    }

    /// <summary>
    /// StartLevel must show the loading screen with the level's title and backdrop, pause time and
    /// stop all sounds, and it must switch scenes only once seven seconds have passed.
    /// </summary>
    [Fact]
    public void StartLevelShowsTheLevelAndLoadsItAfterSevenSeconds()
    {
        LoadLevel load = null;
        // The builder runs while scene 1 loads, so load is only set once LoadLevel returns; 26
        // sprites give the level a backdrop to choose from.
        Scene.LoadLevel(1, () => { load = Scene.Wire(Scene.Make<LoadLevel>("LoadLevel")); load.levelBackgroundImg = Sprites(26); });
        // The question panel starts hidden, and DontStartLevel must hide it again after it has
        // been shown.
        Assert.False(load.levelQuestion.activeSelf);
        load.levelQuestion.SetActive(true);
        load.DontStartLevel();
        Assert.False(load.levelQuestion.activeSelf);

        load.buildIndex = 3;   // as the hub door sets it
        load.StartLevel();
        // Title, backdrop, loading screen and a zero timeScale are checked together; with time
        // stopped, the seven-second wait still has to run, as the next steps show.
        Assert.Equal(("Circuit System", "img2", true, 0f), (load.levelText.text, load.levelBackgroud.sprite.name, load.loadingScreen.activeSelf, Time.timeScale));
        Assert.NotEqual("", load.tipText.text);
        // Stop_All on start and Play_All after the switch bracket the loading screen's silence.
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Stop_All");
        // At 6.9 seconds scene 1 is still active; the switch must come within the next 0.3, which
        // places the wait at seven seconds.
        Engine.Run(6.9f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 0.3f));
        Assert.Equal("L3 Loop", SceneManager.GetActiveScene().name);
        // timeScale must be back at 1 once the new scene is active, or the level would start
        // paused.
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_All");
        Assert.Empty(Engine.Exceptions);
    }

    // The loading screen of the menu: title, backdrop, tip, progress bar, then the scene; and the two plain loaders.
    [Fact]
    public void LoadingScreenAndLevelLoadersLoadTheirScene()
    {
        // Three sprites are enough for index 9, whose backdrop is expected to be img1.
        LoadingScreen screen = Load(0, () => { var s = Scene.Wire(Scene.Make<LoadingScreen>("LoadingScreen")); s.levelBackgroundImg = Sprites(3); return s; });
        screen.LoadLevelASync(9);
        Assert.Equal(("Toxic Drive", "img1", true), (screen.levelText.text, screen.levelBackgroud.sprite.name, screen.loadingScreen.activeSelf));
        Assert.NotEqual("", screen.tipText.text);
        // At 2.9 seconds scene 0 is still active; RunUntil then allows 0.3 more, so the switch
        // happens at about three seconds.
        Engine.Run(2.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The bar and the percentage text are held before the switch, so their last values (a full
        // bar and 100%) can still be read once the scene has changed.
        Slider bar = screen.LoadingBar;
        TextMeshProUGUI percent = screen.progressText;
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 9, 0.3f));
        Assert.Equal((1f, "100%"), (bar.value, percent.text));

        // LevelLoading shows its loading screen at once and reaches index 12 after a single frame,
        // with no timed wait.
        LevelLoading loading = Load(9, () => Scene.Wire(Scene.Make<LevelLoading>("LevelLoading")));
        loading.LoadLevel(12);
        Assert.True(loading.loadingScreen.activeSelf);
        Engine.Frame();
        Assert.Equal(12, SceneManager.GetActiveScene().buildIndex);

        // LevelLoadByID needs no wiring: it loads whatever levelID holds when OnClickID runs.
        LevelLoadByID byId = Load(12, () => Scene.Make<LevelLoadByID>("Level13Button"));
        byId.levelID = 13;
        byId.OnClickID();
        Engine.Frame();
        Assert.Equal(13, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Exceptions);
    }

    // The music state follows the active scene, set by the one persistent MusicManager.
    [Fact]
    public void MusicStateFollowsTheScene()
    {
        // Each load of index 0 runs this builder again and makes another MusicManager, so the
        // final Assert.Single checks that only one survives; MusicState starts at Menu.
        Load(0, () => Scene.Make<MusicManager>("MusicManager"));
        Assert.Equal("Menu", AkSoundEngine.States["MusicState"]);
        // Each pair is a build index and the MusicState it must produce; ending on 0 rebuilds the
        // menu scene and must bring back the menu state.
        foreach (var (index, state) in new[] { (1, "Tutorial"), (4, "Level1"), (6, "Level17"), (10, "Survival1"), (25, "Level25"), (0, "Menu") })
        {
            Engine.LoadScene(index);
            Engine.Frames(2);
            Assert.Equal(state, AkSoundEngine.States["MusicState"]);
        }
        Assert.Single(Object.FindObjectsOfType<MusicManager>());
    }

    /// <summary>
    /// Every GameEvents call must post exactly one sound. Posted keeps order, so the sequence shows
    /// three different events sharing Play_BuySound.
    /// </summary>
    [Fact]
    public void SoundManagerPlaysASoundForEachGameEvent()
    {
        // GameEvents is built before the SoundManager in the same builder, so GameEvents.current
        // is in place for the calls below.
        Load(10, () => { Scene.Make<GameEvents>("GameEvents"); return Scene.Make<SoundManager>("SoundManager"); });
        GameEvents.current.LevelUp();
        GameEvents.current.OpenSurvDoor();
        GameEvents.current.BuyBuff();
        GameEvents.current.BuyMysteryBox();
        Assert.Equal(new[] { "Play_LevelUp", "Play_BuySound", "Play_BuySound", "Play_BuySound" }, AkSoundEngine.Posted.Select(p => p.Event));
    }

    // Selection helpers: the first button chosen at start, the first vertical input choosing a button (again after
    // the menu is reopened), and the scroll views following the selection.
    [Fact]
    public void SelectionHelpersChooseAndFollowTheSelection()
    {
        // These locals are filled by the builder below and read only after Load has run it.
        EventSystem events = null;
        InitButtonSelect init = null;
        SelectInputs select = null;
        MoveScrollRect move = null;
        DropDownAdd dropDown = null;
        Load(0, () =>
        {
            events = Scene.Make<EventSystem>("EventSystem");
            init = Scene.Make<InitButtonSelect>("Menu");
            init.ButtonToSelect = Scene.Make<Button>("Play", "Untagged", init.transform);
            select = Scene.Make<SelectInputs>("Options");
            select.eventSystem = events;
            select.selectedObject = Scene.Object("Volume", "Untagged", select.transform);
            ScrollRect scroll = Scene.Make<Image>("Skins").gameObject.AddComponent<ScrollRect>();
            scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
            scroll.content = Scene.Make<Image>("Content", "Untagged", scroll.transform).rectTransform;
            Scene.Make<Image>("Skin1", "Untagged", scroll.content);
            Scene.Make<Image>("Skin2", "Untagged", scroll.content).rectTransform.anchoredPosition = new Vector2(500, 0);
            move = scroll.gameObject.AddComponent<MoveScrollRect>();
            // DropDownAdd sits on the list view itself, so selecting the view is what makes it
            // scroll.
            ScrollRect list = Scene.Make<Image>("List").gameObject.AddComponent<ScrollRect>();
            list.content = Scene.Make<Image>("ListContent", "Untagged", list.transform).rectTransform;
            list.content.sizeDelta = new Vector2(100, 1000);
            list.viewport = Scene.Make<Image>("Viewport", "Untagged", list.transform).rectTransform;
            list.viewport.sizeDelta = new Vector2(100, 200);
            list.transform.localPosition = new Vector3(0, -600, 0);
            dropDown = list.gameObject.AddComponent<DropDownAdd>();
            // The builder's return value is unused; 0 only gives Load a type.
            return 0;
        });
        // InitButtonSelect must have selected its button by the time Load's frames have run.
        Assert.Same(init.ButtonToSelect.gameObject, events.currentSelectedGameObject);

        // Holding down on the vertical axis is the first vertical input, and it makes SelectInputs
        // select its object.
        Devices.SetAxis("Vertical", -1f);
        Engine.Frame();
        Assert.Same(select.selectedObject, events.currentSelectedGameObject);
        // With the axis still held, clearing the selection must stick, because the input picks a
        // button only once.
        events.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Null(events.currentSelectedGameObject);
        // Turning the menu off and on re-arms it, so the still-held axis selects the object again
        // on the next frame.
        select.gameObject.SetActive(false);
        select.gameObject.SetActive(true);
        Engine.Frame();
        Assert.Same(select.selectedObject, events.currentSelectedGameObject);
        // Releasing the axis keeps the held input from affecting the scroll checks below.
        Devices.SetAxis("Vertical", 0f);

        // Skins 100 wide in a view 400 wide: the one at 500 moves the content left by 200, the one at 0 brings it back.
        RectTransform content = move.GetComponent<ScrollRect>().content;
        events.SetSelectedGameObject(content.GetChild(1).gameObject);
        Engine.Frame();
        Assert.Equal(new Vector2(-200, 0), content.anchoredPosition);
        events.SetSelectedGameObject(content.GetChild(0).gameObject);
        Engine.Frame();
        Assert.Equal(Vector2.zero, content.anchoredPosition);

        // The scroll view selected, 600 down a 1000 tall content with a 200 tall view at its top: it scrolls to show it.
        events.SetSelectedGameObject(dropDown.gameObject);
        Engine.Frame();
        // normalizedPosition.y runs from 0 at the bottom to 1 at the top; 0.4 is compared to three
        // decimal places.
        Assert.Equal(0.4f, dropDown.GetComponent<ScrollRect>().normalizedPosition.y, 3);
    }

    // The prompt's sprite follows the keyboard scheme, else the gamepad's make, else the control scheme.
    [Theory]
    [InlineData(null, "Keyboard", "Keyboard")]
    [InlineData(typeof(XInputController), "Keyboard", "Keyboard")]
    [InlineData(null, "Gamepad", "GamePad")]
    [InlineData(typeof(DualShock4GamepadHID), "Gamepad", "PS4")]
    [InlineData(typeof(XInputController), "Gamepad", "Xbox")]
    [InlineData(typeof(SwitchProControllerHID), "Gamepad", "Switch")]
    public void PromptSpriteFollowsTheDevice(System.Type gamepad, string scheme, string sprite)
    {
        // Each row gives the gamepad type to connect (null for none), the control scheme and the
        // expected sprite name. The keyboard scheme wins even with an XInput pad connected, and a
        // gamepad scheme with no pad falls back to GamePad.
        InputStringChange prompt = Load(0, () =>
        {
            var p = Scene.Wire(Scene.Make<InputStringChange>("Prompt"));
            p.InputScript = Scene.Make<PlayerInput>("PlayerInput");
            // The five sprites are set by reflection on the public fields named after each sprite
            // plus Bind. Each sprite carries that name, so the chosen one can be asserted.
            foreach (string s in new[] { "Xbox", "Keyboard", "PS4", "GamePad", "Switch" })
                typeof(InputStringChange).GetField(s + "Bind").SetValue(p, new Sprite { name = s });
            return p;
        });
        Devices.SetControlScheme(scheme);
        // The gamepad is built from the row's type, so each make reaches the prompt as a Gamepad
        // value.
        Devices.SetGamepad(gamepad == null ? null : (Gamepad)System.Activator.CreateInstance(gamepad));
        // A quarter second gives the prompt time to notice the change before its sprite is read.
        Engine.Run(0.25f);
        Assert.Equal(sprite, prompt.StringToChange.sprite.name);
    }

    // FadeInUI brings the image's and the text's alpha up at its speed, then turns the animator off.
    [Fact]
    public void FadeInRaisesAlphaThenStopsTheAnimator()
    {
        // Starting from alpha 0 at speed 5, the test expects a small alpha after Load's two
        // frames, about 0.5 at half a second, and at least 1 by 1.2 seconds, after which the
        // Animator is off.
        FadeInUI fade = Load(0, () =>
        {
            var f = Scene.Make<Image>("Title").gameObject.AddComponent<FadeInUI>();
            f.gameObject.AddComponent<Animator>();
            f.startingColor = new Color(1, 1, 1, 0);
            f.endAlphaValue = 1f;
            f.FadeInSpeed = 5f;
            return f;
        });
        Assert.InRange(fade.GetComponent<Image>().color.a, 0.01f, 0.2f);
        Engine.Run(0.5f);
        Assert.InRange(fade.GetComponent<Image>().color.a, 0.4f, 0.6f);
        Engine.Run(0.7f);
        Assert.True(fade.GetComponent<Image>().color.a >= 1f);
        Assert.False(fade.GetComponent<Animator>().enabled);

        // The second fade works on a TextMeshProUGUI instead of an Image and starts at alpha 0.5
        // with speed 10, so 0.4 seconds must carry it to 1.
        TextMeshProUGUI text = Scene.Make<TextMeshProUGUI>("Subtitle");
        fade = text.gameObject.AddComponent<FadeInUI>();
        fade.startingColor = new Color(1, 1, 1, 0.5f);
        fade.endAlphaValue = 1f;
        fade.FadeInSpeed = 10f;
        // AddComponent enables the component before these fields are set; switching it off and on
        // runs its enabling again with the settings in place.
        fade.enabled = false;
        fade.enabled = true;
        Engine.Run(0.4f);
        Assert.True(text.color.a >= 1f);
    }

    /// <summary>
    /// Trace: orthographic size 5 gives a view 10 units tall. At the 1920 by 1080 screen the
    /// expected value assumes, the view is 10 × 1920 / 1080 ≈ 17.78 units wide, which is the scale
    /// a one-unit sprite needs. y equals x, so the sprite keeps its proportions.
    /// </summary>
    [Fact]
    public void FitToWidthScalesTheSpriteToTheCameraWidth()
    {
        FitToWidth fit = Load(0, () =>
        {
            Scene.Make<Camera>("Main Camera", "MainCamera").orthographicSize = 5f;
            var go = Scene.Object("Backdrop");
            go.AddComponent<SpriteRenderer>().sprite = new Sprite();   // 100 pixels at 100 per unit: 1 unit wide
            return go.AddComponent<FitToWidth>();
        });
        Assert.Equal(10f * 1920 / 1080, fit.transform.localScale.x, 3);
        Assert.Equal(fit.transform.localScale.x, fit.transform.localScale.y);
    }

    // Capture on K, pause on start, an object kept across loads, the level select canvas on its input.
    [Fact]
    public void SmallHelpersDoWhatTheySay()
    {
        // ScreenCap, DoNotDestroyOnLoad and MainMenuTestingScene live in scene 0; PauseOnStart is
        // checked in scene 1 after the switch.
        MainMenuTestingScene testing = Load(0, () =>
        {
            Scene.Make<ScreenCap>("ScreenCap");
            Scene.Make<DoNotDestroyOnLoad>("Keep");
            var t = Scene.Wire(Scene.Make<MainMenuTestingScene>("Testing"));
            t.levelSelectCanvas.SetActive(false);
            return t;
        });
        Devices.PressKey(KeyCode.K);
        Engine.Frame();
        Assert.Single(ScreenCapture.screenshots);
        // The name must be screenshot, then 36 hex digits and hyphens (the length of a GUID
        // string), then .png.
        Assert.Matches("^screenshot[0-9a-f-]{36}\\.png$", ScreenCapture.screenshots[0]);

        Devices.Perform("PlayerControls", "LevelSelect");
        Engine.Frame();
        // The LevelSelect action of PlayerControls must turn the hidden level-select canvas on.
        Assert.True(testing.levelSelectCanvas.activeSelf);

        // Loading scene 1 shows which objects outlive the switch: Keep stays, Testing goes, and
        // PauseOnStart has stopped time.
        Load(1, () => Scene.Make<PauseOnStart>("Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Keep"));
        Assert.Null(GameObject.Find("Testing"));
    }
}
