/*
 * Integration tests that drive the game through the StandIn harness. Each test opens the start
 * menu and chooses save slot 1, and Level builds scenes 1 and 2. Level creates the player, its two
 * lights and the pooled red bullet, and for the hub it also creates the garage, its canvases and a
 * points badge. Tests push input actions through Devices, step time with Engine, and then check
 * save flags, materials, light intensities, time scale and recorded achievements.
 */
using System.Linq;
using StandIn;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Level reassigns these on every scene build, but garage and badge only in the hub, so in
    /// scene 2 they still hold the hub's objects.
    /// </summary>
    OpenGarage garage;
    GarageUpdateUI badge;
    Player player;

    // A level scene as the hub or a level holds it: the player's ship with its lights, the garage in the hub.
    void Level(bool hub)
    {
        player = Scene.Level();
        Scene.Make<Light>("Light1", "Untagged", player.transform);
        Scene.Make<Light>("Light2", "Untagged", player.transform);
        // the pool holds the red skin's bullets; the other skins' are not pooled here
        player.baseAttackRate = 4f;
        GameObject red = Scene.Object("Red Bullet");
        // The prefab stays inactive so FindObjectsOfType, which skips inactive objects, counts
        // only the pool's clones as shots.
        red.SetActive(false);
        red.AddComponent<Rigidbody>();
        red.AddComponent<Shoot>().destroyTimer = 5f;
        // The pool is keyed by the prefab's name and holds 10 copies.
        Object.FindObjectOfType<ObjectPooling>().pools.Add(new ObjectPooling.Pool { tag = red.name, prefab = red, size = 10 });
        // There are fifteen skin entries, one per index. Index 0 holds the red prefab and the
        // other fourteen each hold a single null bullet.
        player.bulletvfxskins = Enumerable.Range(0, 15).Select(i => new BulletSkins { bullet = new[] { i == 0 ? red : null } }).ToArray();
        // A level stops here, so scene 2 has no EventSystem, garage or badge.
        if (!hub) return;
        Scene.Make<EventSystem>("EventSystem");
        GameObject canvas = Scene.Object("GarageCanvas");
        canvas.AddComponent<Canvas>();
        garage = Scene.Make<OpenGarage>("Garage");
        garage.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        garage.changeSkinUI = Scene.Make<Canvas>("ChangeSkinUI", "Untagged", canvas.transform).gameObject;
        garage.skillTreeCanvas = Scene.Make<Canvas>("SkillTreeCanvas").gameObject;
        Scene.Wire(garage);
        // The spawn point is moved away from the origin so a test can tell that equipping a skin
        // moved the player there.
        garage.spawnPlayer.position = new Vector3(5, 0, 5);
        badge = Scene.Make<GarageUpdateUI>("PointsBadge");
        // This Points object is the badge's first child, and its active state is what the badge
        // test reads.
        Scene.Object("Points", "Untagged", badge.transform);
    }

    // Chooses slot 1 in the menu and runs until the hub is up.
    void Play()
    {
        // Both scenes are registered before the menu click, so loading slot 1 and a later
        // LoadScene(2) are both built by Level.
        Engine.RegisterScene(1, () => Level(true));
        Engine.RegisterScene(2, () => Level(false));
        MenuScene.Menu.Save1.GetComponent<Button>().onClick.Invoke();
        // The test fails if build index 1 is not active within 5 seconds of run time. After that,
        // two more frames are stepped before tests read the scene.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 5f));
        Engine.Frames(2);
    }

    void EnterGarage()
    {
        // This simulates the player's collider entering the garage's trigger box.
        Engine.TriggerEnter(garage.gameObject, player.gameObject);
    }

    /// <summary>
    /// Returns the intensities of every light under the player, which here are the two lights made
    /// in Level.
    /// </summary>
    float[] Lights() { return player.GetComponentsInChildren<Light>().Select(l => l.intensity).ToArray(); }

    /// <summary>
    /// Orange is still locked, so it only plays Play_Back and leaves the menu open. Phantom saves
    /// its flag, sets playerSkins[2], sets both lights to 1000, closes the menu, restores time,
    /// moves the player to the spawn and records Achievement_26. After Restart, phantom is still
    /// chosen.
    /// </summary>
    [Fact]
    public void UnlockedSkinIsEquippedAndKeptLockedOneIsNot()
    {
        StartMenu();
        SteamAchievements.script.BeatFirstBoss();
        Play();
        Assert.False(garage.skin3.activeSelf);
        Assert.True(garage.skin4.activeSelf);
        EnterGarage();
        Assert.True(garage.changeSkinText.activeSelf);
        Devices.Perform("PlayerControls", "OpenUI");
        Engine.Frame();
        Assert.True(garage.changeSkinUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        garage.EquipSkinOrange();
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_Back");
        Assert.False(SaveGame.instance.superSonicOrange);
        Assert.True(garage.changeSkinUI.activeSelf);

        garage.EquipPhantom();
        Assert.True(SaveGame.instance.phantomSkin);
        Assert.Same(SkinManager.instance.playerSkins[2], player.GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(new[] { 1000f, 1000f }, Lights());
        Assert.False(garage.changeSkinUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(5, 0, 5), player.transform.position);
        Assert.Contains("Achievement_26", SteamUserStats.Achievements);

        Restart();
        StartMenu();
        Play();
        Assert.True(SaveGame.instance.phantomSkin);
        Assert.False(SaveGame.instance.redSkin);
        Assert.Equal(new[] { 1000f, 1000f }, Lights());
        Assert.Equal("Skin2", player.GetComponent<Renderer>().sharedMaterial.name);
        Assert.Empty(Engine.Exceptions);
    }

    // A new slot wears red: in a level, holding Shoot fires the red skin's pooled bullets.
    [Fact]
    public void NewSlotFiresPooledRedBullets()
    {
        StartMenu();
        Play();
        // Level(false) builds this scene's player without a garage.
        SceneManager.LoadScene(2);
        Engine.Frames(2);
        Devices.Perform("PlayerControls", "Shoot");
        Engine.Run(1f);
        Shoot[] shots = Object.FindObjectsOfType<Shoot>();
        Assert.True(shots.Length > 1);
        // Every active shot is named as a clone of the red prefab, so no other skin's bullet was
        // fired.
        Assert.All(shots, b => Assert.Equal("Red Bullet(Clone)", b.name));
        Assert.Empty(Engine.Exceptions);
    }

    // The start's menu holds the SkinManager, so Blue, which needs no unlock, equips in the garage.
    [Fact]
    public void BlueEquipsWithTheStartMenusSkinManager()
    {
        StartMenu();
        Play();
        EnterGarage();
        garage.EquipBlue();
        Assert.True(SaveGame.instance.blueSkin);
        Assert.Equal("Skin1", player.GetComponent<Renderer>().sharedMaterial.name);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// With Bumble set to 1, equipping orange turns both lights off. The level scene's new player
    /// is also checked for 0 intensity.
    /// </summary>
    [Fact]
    public void SavedSkinLightsEveryLaterPlayer()
    {
        PlayerPrefs.SetInt("Bumble", 1);
        StartMenu();
        Play();
        EnterGarage();
        garage.EquipSkinOrange();
        Assert.Equal(new[] { 0f, 0f }, Lights());

        SceneManager.LoadScene(2);
        Engine.Frames(3);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { 0f, 0f }, Lights());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkillTreeCanvasBadgeAndIdleAchievement()
    {
        StartMenu();
        Play();
        Assert.False(badge.transform.GetChild(0).gameObject.activeSelf);
        // The badge turns its Points child on by the next frame after the points change.
        SaveGame.instance.abilityPoints = 1;
        Engine.Frame();
        Assert.True(badge.transform.GetChild(0).gameObject.activeSelf);

        // outside the garage the inputs do nothing
        Devices.Perform("PlayerControls", "SkilltreeUI");
        Engine.Frame();
        Assert.False(garage.skillTreeCanvas.activeSelf);

        EnterGarage();
        Devices.Perform("PlayerControls", "SkilltreeUI");
        Engine.Frame();
        Assert.True(garage.skillTreeCanvas.activeSelf && garage.First.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        garage.GoBack();
        Assert.False(garage.skillTreeCanvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // idling 300 s in the garage earns its achievement, and the garage still opens
        Engine.Run(301f);
        Assert.Contains("Achievement_00", SteamUserStats.Achievements);
        Devices.Perform("PlayerControls", "OpenUI");
        Engine.Frame();
        Assert.True(garage.changeSkinUI.activeSelf);
        garage.GoBack();
        Assert.False(garage.changeSkinUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Leaving the trigger hides the prompt, and OpenUI then stops opening the skin menu.
        Engine.TriggerExit(garage.gameObject, player.gameObject);
        Assert.False(garage.changeSkinText.activeSelf);
        Devices.Perform("PlayerControls", "OpenUI");
        Engine.Frame();
        Assert.False(garage.changeSkinUI.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
