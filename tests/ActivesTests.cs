/*
 * Builds a top-down level with Load, sets the named Skills fields true by reflection, and gives
 * Skills small prefabs kept under an inactive holder, so each press of an input through Devices
 * casts real clones of them. The tests then step Engine by frames or by seconds and read the
 * results back: clones found with One or FindObjectsOfType, cooldowns, player stats,
 * Time.timeScale, AkSoundEngine.Posted, SaveGame's skillsUsed indices and SteamAchievements flags.
 * Ground gives the world point under a screen point for this camera, so placement checks are
 * worked out apart from the game's aiming code. Time windows are checked from both sides: a Run
 * just before an expected change asserts the old state, and a short Run after it asserts the new
 * one.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

// J20-J22: the vitality, utility and power actives, fired from their inputs through Skills and the skill scripts.
public class ActivesTests : GameTest
{
    Player player;
    Skills skills;
    /// <summary>
    /// Set by each Load; assets is the inactive holder under which Prefab puts every prefab.
    /// </summary>
    Transform assets;

    // A level with the player and the skills' prefabs; the camera looks straight down (orthographic, size 10) so a screen
    // point maps onto the ground plane as Ground() says.
    void Load(params string[] owned)
    {
        player = Scene.LoadLevel(2, () =>
        {
            // PowerActivesFireFromTheirInputs expects the EnginePrefab clone to end up under this
            // object.
            Scene.Object("AbilityManager");
            Camera cam = GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>();
            cam.orthographic = true; cam.orthographicSize = 10;
            // At height 30 and turned 90° about x, the camera looks down with its up along world
            // +z and its right along +x, which are the axes Ground assumes.
            cam.transform.position = new Vector3(0, 30, 0); cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        });
        skills = player.GetComponent<Skills>();
        skills.globalorbit = null;
        // Skills owned as the skill tree sets them.
        foreach (string f in owned) typeof(Skills).GetField(f).SetValue(skills, true);
        // Prefabs are assets outside the scene: kept under an inactive holder so that only their clones run.
        assets = Scene.Object("Assets").transform;
        assets.gameObject.SetActive(false);
        var rift = Prefab<SonicRifts>("Rift", "SonicRifts");
        // The collider starts off because VitalityEffectsRunTheirCourse expects a rift's collider
        // to switch on only near the end of its life.
        rift.gameObject.AddComponent<SphereCollider>().enabled = false;
        skills.riftVFX = rift.gameObject;
        var pd = Prefab<PerfectDurability>("PD");
        pd.PD = pd.gameObject;
        pd.gameObject.AddComponent<SphereCollider>();
        skills.ChargeGateCircle = pd.gameObject;
        skills.neonOBJ = Prefab<BoxCollider>("Neon").gameObject;
        skills.neonOBJ.AddComponent<NeonBarrier>();
        var bot = Prefab<XV9BOT>("XV9");
        bot.partToRotate = Scene.Object("Head", "Untagged", bot.transform).transform;
        // Head and Muzzle are children, so every clone carries its own copies; the turret test
        // reads the yaw of the clone's partToRotate.
        bot.firePoint = Scene.Object("Muzzle", "Untagged", bot.transform).transform;
        bot.bulletPrefab = Prefab<XV9Bullet>("XV9Bullet").gameObject;
        skills.AUTOMATEDXV9 = bot.gameObject;
        skills.PulseBlast = Prefab<SphereCollider>("PulseBlast").gameObject;
        skills.PulseBlast.AddComponent<PulseBlast>();
        var capsule = Prefab<TimeCapsule>("TimeCapsule", "TimeCapsule");
        Body(capsule);
        capsule.explodingCollider = capsule.gameObject.AddComponent<SphereCollider>();
        // Off at the start; UtilityObjectsRunTheirCourse expects it on 0.5 s after the cast.
        capsule.explodingCollider.enabled = false;
        skills.timeCapsule = capsule.gameObject;
        var nano = Prefab<Nano>("Nano");
        Body(nano);
        nano.collider = nano.gameObject.AddComponent<SphereCollider>();
        // The nano is expected to be inactive 2.1 s after its cast (0.5 + 1.6 in
        // UtilityObjectsRunTheirCourse), just past this 2 s.
        nano.destroyTimer = 2;
        skills.NanoObject = nano.gameObject;
        var beacon = Prefab<RokoBeacon>("Beacon");
        beacon.colliders = beacon.gameObject.AddComponent<SphereCollider>();
        // With 5 here, the beacon's collider still has radius 0.5 at 4.9 s after the cast, and by
        // 5.1 s it is shrunk to 0 and moved to y −50.
        beacon.destroyTime = 5;
        skills.RKBeacon = beacon.gameObject;
        var blade = Prefab<DoomBlades>("DoomBlade", "DoomBlade");
        Body(blade);
        // DoomBladesChargeAndKeepTheirSpacing expects the velocity magnitude of a thrown blade to
        // equal this speed.
        blade.speed = 10;
        blade.gameObject.AddComponent<BoxCollider>();
        skills.DoomBladeSpawnable = blade.gameObject;
        skills.RocketPrefab = Prefab<RocketM>("Rocket").gameObject;
        skills.RocketPrefab.GetComponent<RocketM>().bulletPrefab = Prefab<XV9Bullet>("Missile").gameObject;
        var allIn = Prefab<AllIn>("AllIn");
        Body(allIn);
        allIn.destroyTimer = 1;
        skills.AIObject = allIn.gameObject;
        var eye = Prefab<Eye>("Eye", "EyeofSauron");
        Body(eye);
        eye.collider = eye.gameObject.AddComponent<SphereCollider>();
        eye.collider.enabled = false;
        eye.destroyTimer = 1;
        skills.EyeObject = eye.gameObject;
        skills.GatlingGunOBJ.tag = "GatlingGun";
        skills.GatlingGunOBJ.AddComponent<GatlingGun>();
        // The level's own gun object gets its tag and script and is switched off, so the power
        // tests can see the input turn it on.
        skills.GatlingGunOBJ.SetActive(false);
        // These start off so that a test can see a skill, or the gamepad cursor, turn them on.
        foreach (GameObject off in new[] { skills.PowerSurgeRadiusObj, skills.WVFX, player.CursorImageController.gameObject, player.AbilityIndicator.gameObject })
            off.SetActive(false);
    }

    T Prefab<T>(string name, string tag = "Untagged") where T : Component { return Scene.Make<T>(name, tag, assets); }

    /// <summary>
    /// Gravity is off so that velocities stay as the skill set them; the speed checks (10 for
    /// blades, 20 for flares) compare exact magnitudes.
    /// </summary>
    static Rigidbody Body(Component c) { Rigidbody rb = c.gameObject.AddComponent<Rigidbody>(); rb.useGravity = false; return rb; }

    /// <summary>
    /// The action is held for exactly one frame, so each Press counts as one press to the skill
    /// code, however long the test runs afterwards.
    /// </summary>
    static void Press(string action)
    {
        Devices.Perform("PlayerControls", action);
        Engine.Frame();
        Devices.Release("PlayerControls", action);
    }

    // Where the straight-down orthographic camera's ray through a screen point meets the ground (1920x1080 screen).
    static Vector3 Ground(Vector2 screen)
    {
        // Orthographic size 10 is half the view height, and half the width is 10 × 1920/1080 ≈
        // 17.78. Screen point (1440, 810) lies halfway from the centre to the edge on both axes,
        // so it gives (8.889, 0, 5), and the centre (960, 540) gives the origin.
        return new Vector3((screen.x / 1920f * 2 - 1) * 10 * 1920f / 1080f, 0, (screen.y / 1080f * 2 - 1) * 10);
    }

    /// <summary>
    /// Passes within 1e-3 world units; on failure the message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

    /// <summary>
    /// Single fails unless exactly one object exists, so One also proves that a cast made one
    /// clone; prefabs under the inactive holder are not found, since FindObjectsOfType skips
    /// inactive objects.
    /// </summary>
    static T One<T>() where T : Object { return Object.FindObjectsOfType<T>().Single(); }

    static GameObject Enemy(Vector3 position)
    {
        // Tier1 is the tag the pulse blast pushes; PulseBlastPushesTier1Away retags one enemy
        // Tier2 to show that the tag decides.
        GameObject go = Scene.Object("Mob", "Tier1");
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<NavMeshAgent>();
        return go;
    }

    static bool[] Used() { return SaveGame.instance.skillsUsed; }

    [Fact]
    public void VitalityActivesFireFromTheirInputs()
    {
        Load("PS", "SR", "PD", "NB", "XV9", "LL");
        // The aim is held at (1440, 810) for the whole test; Ground maps it to (8.889, 0, 5) for
        // the XV9 check.
        Devices.Perform("PlayerControls", "FireDirection2", new Vector2(1440, 810));
        Press("VitalityActive");
        Assert.Equal(90f, player.shield);
        Assert.Same(player.transform, One<SonicRifts>().transform.parent);
        Near(player.bulletSpawnPoint.transform.position, One<PerfectDurability>().transform.position);
        // Cooldowns are compared to one decimal place, so the frame that passes inside Press does
        // not upset the value.
        Assert.Equal(75f, skills.powerSurgeCooldown, 1);
        Assert.Equal(50f, skills.sonicRiftsCooldown, 1);
        Assert.Equal(110f, skills.PerfectDurabilityCooldown, 1);

        Press("VitalityActive2");
        Assert.Equal(0f, One<NeonBarrier>().transform.position.y);
        Vector3 target = Ground(new Vector2(1440, 810));
        // The bot is placed on the aim point raised to y 0.1, that is (8.889, 0.1, 5).
        Near(new Vector3(target.x, 0.1f, target.z), One<XV9BOT>().transform.position);
        Assert.True(player.isInvincible);
        Assert.Equal(55f, skills.neonBarrierCooldown, 1);
        Assert.Equal(40f, skills.XV9Cooldown, 1);
        Assert.Equal(110f, skills.LifelineCooldown, 1);

        // Cooling down: a second press of each input casts nothing more.
        Press("VitalityActive");
        Press("VitalityActive2");
        Assert.Single(Object.FindObjectsOfType<XV9BOT>());
        Assert.Single(Object.FindObjectsOfType<SonicRifts>());
        Assert.Equal(90f, player.shield);
        Engine.Run(3);
        // These are the six first-use indices of the vitality actives, expected to be recorded
        // within 3 s of the casts.
        Assert.All(new[] { 13, 14, 15, 18, 19, 20 }, i => Assert.True(Used()[i]));
        Assert.True(SteamAchievements.script.vitalActiveUsed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UtilityActivesFireFromTheirInputs()
    {
        Load("PB", "WV", "CC", "TC", "FC", "GF");
        Devices.Perform("PlayerControls", "FireDirection2", new Vector2(480, 270));
        Press("UtilityActive");
        Near(player.bulletSpawnPoint.transform.position, One<PulseBlast>().transform.position);
        Assert.Equal(0.5f, Time.timeScale);
        // The cooling cell is matched by its clone name and must hang under the player.
        Assert.Same(player.transform, Object.FindObjectsOfType<Transform>().Single(t => t.name == "CoolingCellObject(Clone)").parent);
        Assert.Equal(15f, skills.PulseBlastCooldown, 1);
        Assert.Equal(100f, skills.WarpedVisionsCooldown, 1);
        Assert.Equal(90f, skills.CoolingCellCooldown, 1);

        Press("UtilityActive2");
        // (480, 270) mirrors the vitality aim point, so the capsule must land at (−8.889, 0, −5).
        Near(Ground(new Vector2(480, 270)), One<TimeCapsule>().transform.position);
        Near(player.transform.position, One<Nano>().transform.position);
        Near(player.transform.position, One<RokoBeacon>().transform.position);
        Assert.Equal(35f, skills.timeCapsuleCooldown, 1);
        Assert.Equal(150f, skills.FireWallCrackerCooldown, 1);
        Assert.Equal(100f, skills.RokorziumBeaconCooldown, 1);

        Press("UtilityActive");
        Press("UtilityActive2");
        // During cooldown the repeat presses leave one PulseBlast and one TimeCapsule.
        Assert.Single(Object.FindObjectsOfType<PulseBlast>());
        Assert.Single(Object.FindObjectsOfType<TimeCapsule>());
        Engine.Run(1.5f);
        Assert.All(new[] { 27, 28, 29, 38, 39, 40 }, i => Assert.True(Used()[i]));
        Assert.True(SteamAchievements.script.utilActiveUsed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PowerActivesFireFromTheirInputs()
    {
        Load("DB", "RM", "GG", "AI", "EB", "ES");
        // Two seconds with an enemy present bring DBCount to 1 before the press, which spends it
        // to 0 and throws the blade.
        Enemy(new Vector3(0, 0, 8));
        Engine.Run(2);
        Assert.Equal(1, skills.DBCount);
        Press("PowerActive");
        Assert.Equal(0, skills.DBCount);
        Near(player.bulletSpawnPoint.transform.position, One<DoomBlades>().transform.position);
        Assert.Single(Object.FindObjectsOfType<RocketM>());
        Assert.True(skills.GGActive);
        Assert.True(skills.GatlingGunOBJ.activeSelf);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_GG");
        // Each power active starts its own cooldown: 12 on the rocket countdown and 2 on the
        // gatling gun.
        Assert.Equal(12f, skills.attackRMCountDown, 1);
        Assert.Equal(2f, skills.GatlingGunCooldown, 1);

        Press("PowerActive2");
        Near(player.transform.position, One<AllIn>().transform.position);
        Near(player.transform.position, One<Eye>().transform.position);
        // The EnginePrefab clone hangs under the AbilityManager object that Load made, not under
        // the player.
        Assert.Same(GameObject.Find("AbilityManager").transform, Object.FindObjectsOfType<Transform>().Single(t => t.name == "EnginePrefab(Clone)").parent);
        Assert.Equal(25f, skills.AllInCooldown, 1);
        Assert.Equal(100f, skills.EngineBurstCooldown, 1);
        Assert.Equal(25f, skills.EyeCooldown, 1);

        Press("PowerActive2");
        // The repeat press during cooldown still leaves a single AllIn.
        Assert.Single(Object.FindObjectsOfType<AllIn>());
        Engine.Frames(10);
        Assert.All(new[] { 53, 54, 55, 59, 60, 61 }, i => Assert.True(Used()[i]));
        Assert.True(SteamAchievements.script.powerActiveUsed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ActivesDoNothingWhenNotOwned()
    {
        Load();
        // Two seconds pass first, so anything that charges over time has had time to, and still no
        // press may cast.
        Engine.Run(2);
        foreach (string a in new[] { "VitalityActive", "VitalityActive2", "UtilityActive", "UtilityActive2", "PowerActive", "PowerActive2" })
            Press(a);
        Assert.Equal(0f, player.shield);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(player.isInvincible);
        Assert.False(skills.GatlingGunOBJ.activeSelf);
        Assert.DoesNotContain(Object.FindObjectsOfType<MonoBehaviour>(), b => b is SonicRifts || b is XV9BOT || b is TimeCapsule || b is DoomBlades || b is AllIn || b is Eye);
        // None of the eighteen first-use indices from the three fire tests may be set.
        Assert.All(new[] { 13, 14, 15, 18, 19, 20, 27, 28, 29, 38, 39, 40, 53, 54, 55, 59, 60, 61 }, i => Assert.False(Used()[i]));
    }

    [Fact]
    public void VitalityEffectsRunTheirCourse()
    {
        Load("PS", "SR", "PD", "NB", "LL");
        Press("VitalityActive");
        Press("VitalityActive2");
        GameObject pd = One<PerfectDurability>().gameObject, neon = One<NeonBarrier>().gameObject;
        SphereCollider rift = One<SonicRifts>().GetComponent<SphereCollider>();
        // Invincibility from the casts still holds at 1.4 s and is gone by 1.6 s.
        Engine.Run(1.4f);
        Assert.True(player.isInvincible);
        Engine.Run(0.2f);
        Assert.False(player.isInvincible);

        // Perfect Durability: an enemy shot in its field heals 6 % of health, or gives that as shield at full health.
        GameObject shot = Scene.Object("Shot", "EnemyBullet");
        shot.AddComponent<SphereCollider>();
        player.currentHealth = 100;
        Engine.TriggerEnter(pd, shot);
        // 106 = 100 + 6 % of 100. At full health the next hit adds 9 shield on top of the 90, and
        // the asserts tie that 9 to 6 % of a maxHealth of 150.
        Assert.Equal(106f, player.currentHealth);
        player.currentHealth = player.maxHealth;
        Engine.TriggerEnter(pd, shot);
        Assert.Equal(90f + 9f, player.shield, 3);
        Engine.CollisionEnter(pd, shot);
        GameObject shot2 = Scene.Make<SphereCollider>("Shot2", "EnemyBullet").gameObject;
        // Colliding with the durability field or with the neon barrier removes an enemy shot; the
        // Frame lets both destroys take effect before the null checks.
        Engine.CollisionEnter(neon, shot2);
        Engine.Frame();
        Assert.True(shot == null && shot2 == null);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_NB2");

        // Power Surge: the radius pulses at 3.5 s, then all shield is gone.
        Assert.True(Engine.RunUntil(() => skills.PowerSurgeRadiusObj.activeSelf, 2.1f));
        Engine.Run(0.2f);
        Assert.False(skills.PowerSurgeRadiusObj.activeSelf);
        Assert.Equal(0f, player.shield);
        // Sonic Rifts: the rift's collider is live only in its last 0.75 s, and the rift is gone at 6.5 s.
        Engine.Run(1.8f);
        Assert.False(rift.enabled);
        Engine.Run(0.6f);
        Assert.True(rift.enabled);
        Engine.Run(0.4f);
        Assert.True(rift == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Xv9TurretShootsTheNearestEnemyInRange()
    {
        Load("XV9");
        // The screen centre maps to the origin, so the bot stands at (0, 0.1, 0), with one enemy 6
        // away on +x and another 12 away on +z.
        Devices.Perform("PlayerControls", "FireDirection2", new Vector2(960, 540));
        Press("VitalityActive2");
        XV9BOT bot = One<XV9BOT>();
        Assert.True(Used()[18] && SteamAchievements.script.vitalActiveUsed);
        GameObject near = Enemy(new Vector3(6, 0, 0)), far = Enemy(new Vector3(0, 0, 12));
        Engine.Run(0.3f);
        XV9Bullet bullet = Object.FindObjectsOfType<XV9Bullet>().First();
        // The first bullet targets the nearer enemy, not the one at 12.
        Assert.Same(near.transform, bullet.target);
        Engine.Run(3);
        // A yaw of 90° points the head along +x, toward the near enemy.
        Assert.Equal(90f, bot.partToRotate.eulerAngles.y, 0);
        Assert.True(bullet == null);
        float rate = 0.85f + player.attackRate * 0.5f + player.armour * 0.03f;
        int shots = AkSoundEngine.Posted.Count(p => p.Event == "Play_XV9");
        // The bound is 3.3 s of firing (0.3 + 3) times the rate, ±1 for frame rounding: attackRate
        // 1 and armour 0 give 1.35 shots a second and 4.455 in all, so 3 to 5 shots pass.
        Assert.InRange(shots, (int)(3.3f * rate) - 1, (int)(3.3f * rate) + 1);

        // The nearest enemy leaves the range: the turret holds its fire.
        near.transform.position = new Vector3(11, 0, 0);
        Engine.Run(1);
        int held = AkSoundEngine.Posted.Count(p => p.Event == "Play_XV9");
        Engine.Run(2);
        Assert.Equal(held, AkSoundEngine.Posted.Count(p => p.Event == "Play_XV9"));
        Assert.Empty(Engine.Exceptions);
    }

    // With a gamepad the first input arms the cursor, the stick moves it (XV9 by 10, TC by the skill sensitivity setting),
    // and the other input casts on the ground under it.
    [Theory]
    [InlineData("XV9", "VitalityActive2", "VitalityActive", 10f, 18)]
    [InlineData("TC", "UtilityActive2", "UtilityActive", 24f, 39)]
    public void GamepadTargetingCastsUnderTheCursor(string flag, string arm, string confirm, float gain, int used)
    {
        Load(flag);
        PlayerPrefs.SetFloat("SkillSe", 24f);
        Devices.SetGamepad(new Gamepad());
        Press(arm);
        Assert.True(player.CursorImageController.gameObject.activeSelf);
        // 0.5625 is 1080/1920, so the stick points along the screen diagonal; 40 frames at the
        // gain bring the cursor to (400, 225) for XV9 and to the centre, (960, 540), for TC.
        Devices.Perform("PlayerControls", "FireDirection1", new Vector2(1, 0.5625f));
        Engine.Frames(40);
        Devices.Perform("PlayerControls", "FireDirection1", Vector2.zero);
        Vector3 cursor = new Vector3(40 * gain, 40 * gain * 0.5625f, 0);
        Near(cursor, player.CursorImageController.transform.position);
        Assert.Empty(Object.FindObjectsOfType<XV9BOT>().Concat<Object>(Object.FindObjectsOfType<TimeCapsule>()));
        Press(confirm);
        Vector3 target = Ground(cursor);
        // The cast lands on the ground under the cursor: XV9 at (−10.37, 0.1, −5.83) from
        // Ground(400, 225), and TC at the origin.
        Near(flag == "XV9" ? new Vector3(target.x, 0.1f, target.z) : target,
            Object.FindObjectsOfType<XV9BOT>().Concat<Component>(Object.FindObjectsOfType<TimeCapsule>()).Single().transform.position);
        Assert.False(player.CursorImageController.gameObject.activeSelf);
        Assert.False(skills.Xv9Icon || skills.TCIcon);
        // A value above 39 or 34 means the cast started the 40 s or 35 s cooldown that the fire
        // tests check.
        Assert.True(skills.XV9Cooldown > 39 || skills.timeCapsuleCooldown > 34);
        Assert.True(Used()[used]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WarpedVisionsSlowsTimeThenRaisesFireRate()
    {
        Load("WV");
        float rate = player.attackRate;
        Press("UtilityActive");
        Assert.True(skills.WVFX.activeSelf);
        // Time stays at half speed until between 3.9 and 4.1 s. Then warp adds 60 % of
        // baseAttackRate (0.6 for a base of 1), and six seconds later everything is back to
        // normal.
        Engine.Run(3.9f);
        Assert.Equal(0.5f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(skills.warp);
        Assert.Equal(rate + player.baseAttackRate * 0.6f, player.attackRate, 3);
        Engine.Run(6);
        Assert.False(skills.warp);
        Assert.False(skills.WVFX.activeSelf);
        Assert.Equal(rate, player.attackRate, 3);
    }

    [Fact]
    public void PulseBlastPushesTier1Away()
    {
        Load("PB");
        Press("UtilityActive");
        GameObject blast = One<PulseBlast>().gameObject, mob = Enemy(new Vector3(0, 0, 5)), other = Enemy(new Vector3(0, 0, 5));
        other.tag = "Tier2";
        Engine.TriggerEnter(blast, mob);
        Engine.TriggerEnter(blast, other);
        // Both mobs sit 5 ahead on +z. Only the Tier1 one is pushed along +z, on both its body and
        // its agent; the Tier2 one keeps zero velocity.
        Assert.True(mob.GetComponent<Rigidbody>().velocity.z > 0 && mob.GetComponent<NavMeshAgent>().velocity.z > 0);
        Assert.Equal(Vector3.zero, other.GetComponent<Rigidbody>().velocity);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UtilityObjectsRunTheirCourse()
    {
        Load("TC");
        Devices.Perform("PlayerControls", "FireDirection2", new Vector2(960, 540));
        Press("UtilityActive2");
        Assert.True(SteamAchievements.script.utilActiveUsed);
        // These are turned on only after the first cast, so the second press adds the Nano and the
        // RokoBeacon, while the capsule, still cooling down, is not cast again.
        skills.FC = skills.GF = true;
        Press("UtilityActive2");
        TimeCapsule capsule = One<TimeCapsule>();
        Nano nano = One<Nano>();
        RokoBeacon beacon = One<RokoBeacon>();
        Engine.Run(0.5f);
        Assert.True(capsule.explodingCollider.enabled && skills.isTimeCap);
        Near(new Vector3(0.6f, 0.6f, 0.6f), nano.transform.localScale);
        Assert.Equal(1.3f, nano.collider.radius, 3);
        Assert.True(nano.GetComponent<Rigidbody>().velocity.z > 19);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_RB");
        Engine.Run(1.6f);
        Assert.False(nano.gameObject.activeSelf);
        Engine.Run(2.8f);
        Assert.Equal(0.5f, beacon.colliders.radius);
        Engine.Run(0.2f);
        Assert.Equal(0f, beacon.colliders.radius);
        Assert.Equal(new Vector3(0, -50, 0), beacon.colliders.center);
        // Counting from the second cast: the capsule is still there at 7.9 s and gone at 8.1 s,
        // and isTimeCap clears by 8.6 s.
        Engine.Run(2.8f);
        Assert.False(capsule == null);
        Engine.Run(0.2f);
        Assert.True(capsule == null);
        Engine.Run(0.5f);
        Assert.False(skills.isTimeCap);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DoomBladesChargeAndKeepTheirSpacing()
    {
        Load("DB");
        Engine.Run(1.4f);
        Press("PowerActive");
        // No blade appears at 1.4 s: the first charge is not ready yet, so the press throws
        // nothing.
        Assert.Empty(Object.FindObjectsOfType<DoomBlades>());
        Engine.Run(15.5f);
        Assert.Equal(2, skills.DBCount);
        Press("PowerActive");
        Engine.Run(0.5f);
        Press("PowerActive");
        // From 2 charges, only one of the two presses 0.5 s apart spends a charge; the press 1 s
        // later spends the other.
        Assert.Equal(1, skills.DBCount);
        Engine.Run(1);
        Press("PowerActive");
        Assert.Equal(0, skills.DBCount);
        Engine.Frame();
        DoomBlades blade = Object.FindObjectsOfType<DoomBlades>().Last();
        Assert.Equal(10f, blade.GetComponent<Rigidbody>().velocity.magnitude, 3);
        // Each bounce off a DeathCol wall weakens the blade.
        Assert.Equal(5 + player.damage * 1.45f, blade.damage, 3);
        Engine.TriggerEnter(blade.gameObject, Scene.Make<BoxCollider>("Wall", "DeathCol").gameObject);
        Engine.Frame();
        // 4.5 and 1.305 are 0.9 × 5 and 0.9 × 1.45, so one bounce takes 10 % off both parts of the
        // damage.
        Assert.Equal(4.5f + player.damage * 1.305f, blade.damage, 3);
    }

    [Fact]
    public void GatlingGunTogglesOnAndOff()
    {
        Load("GG");
        Press("PowerActive");
        Engine.Run(1);
        Press("PowerActive");
        // The 2 s cooldown started by turning the gun on makes the press 1 s later do nothing, so
        // the gun is still on.
        Assert.True(skills.GGActive && skills.GatlingGunOBJ.activeSelf);
        Engine.Run(1.1f);
        Press("PowerActive");
        Assert.False(skills.GGActive || skills.GatlingGunOBJ.activeSelf);
        // Turned off at about 2.1 s with a 0.1 s cooldown; after 0.2 s the next press turns it
        // back on.
        Assert.Equal(0.1f, skills.GatlingGunCooldown, 3);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Stop_GG");
        Engine.Run(0.2f);
        Press("PowerActive");
        Assert.True(skills.GGActive && skills.GatlingGunOBJ.activeSelf);
    }

    [Fact]
    public void RocketHomesOnTheNearestEnemyAndFiresItsBurst()
    {
        Load("RM");
        GameObject near = Enemy(new Vector3(0, 0, 6)), far = Enemy(new Vector3(0, 0, -12));
        Press("PowerActive");
        RocketM rocket = One<RocketM>();
        Engine.Run(0.5f);
        // The near enemy sits ahead at z 6 and the far one behind at −12, so movement along +z
        // shows that the rocket went for the nearer one.
        Assert.True(rocket.transform.position.z > 2);
        Engine.Run(2.5f);
        Assert.Equal(8, rocket.numShot);
        Object.Destroy(near);
        Engine.Run(0.8f);
        // Once the near enemy is destroyed the rocket turns back toward the far one, and with no
        // enemy left it is gone within three frames.
        Assert.True(rocket.transform.position.z < 3);
        Object.Destroy(far);
        Engine.Frames(3);
        Assert.True(rocket == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PowerObjectsRunTheirCourse()
    {
        Load("AI", "ES");
        // A child of the Eye prefab is copied with every Eye; it must outlive the AllIn and
        // disappear one frame after the Eye turns inactive.
        Scene.Make<SkillLingerDestroy>("Trail", "Untagged", skills.EyeObject.transform);
        Press("PowerActive2");
        AllIn allIn = One<AllIn>();
        Eye eye = One<Eye>();
        GameObject trail = eye.GetComponentInChildren<SkillLingerDestroy>().gameObject;
        Engine.Frame();
        // AllIn damage is 55 plus a quarter of the player's damage, read one frame after the cast.
        Assert.Equal(55 + player.damage * 0.25f, allIn.damage, 3);
        Engine.Run(1.5f);
        Assert.Equal(Vector3.zero, eye.GetComponent<Rigidbody>().velocity);
        Assert.True(eye.collider.enabled);
        Assert.True(allIn.flip == false && Vector3.Distance(allIn.transform.position, player.transform.position) > 5);
        Engine.Run(1);
        Assert.True(allIn.flip);
        Assert.True(Engine.RunUntil(() => !allIn.gameObject.activeSelf, 2.6f));
        Assert.False(trail == null);
        Assert.True(Engine.RunUntil(() => !eye.gameObject.activeSelf, 2));
        Engine.Frame();
        Assert.True(trail == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void VortexSpinsTheEnemyThatEntersNotThePlayer()
    {
        Load();
        VortexialOrbital vortex = Scene.Make<VortexialOrbital>("Vortex");
        vortex.transform.position = new Vector3(10, 0, 0);
        vortex.speed = 90;
        vortex.gameObject.AddComponent<SphereCollider>();
        GameObject mob = Enemy(new Vector3(15, 0, 0));
        Engine.Frame();
        Engine.TriggerStay(vortex.gameObject, mob);
        // One TriggerStay at speed 90 turns the mob a quarter turn about the vortex at (10, 0, 0),
        // from (15, 0, 0) to (10, 0, −5); the player at the origin stays put.
        Near(new Vector3(10, 0, -5), mob.transform.position);
        Near(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void SlowballFliesToItsMobFacingIt()
    {
        Load();
        GameObject ball = Prefab<Slowball>("Slowball", "Slowball").gameObject;
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<SphereCollider>();
        GameObject mob = Enemy(new Vector3(8, 0, 6));
        ball = Object.Instantiate(ball, new Vector3(0, -6, 0), Quaternion.identity, mob.transform);
        Engine.Frames(2);
        Vector3 toMob = (mob.transform.position - ball.transform.position).normalized;
        Near(toMob, ball.transform.forward);
        // After two frames the ball faces the mob and moves toward it at 10.7 units a second.
        Near(toMob * 10.7f, ball.GetComponent<Rigidbody>().velocity);
        Engine.TriggerEnter(ball, mob);
        Engine.Frame();
        Assert.True(ball == null);
    }

    [Fact]
    public void FlareFiresOnItsCountdown()
    {
        Load("Fl");
        Flare flare = Prefab<Flare>("Flare");
        Body(flare);
        skills.FlareObject = flare.gameObject;
        Engine.Frames(2);
        Rigidbody shot = One<Flare>().GetComponent<Rigidbody>();
        Assert.Equal(20f, shot.velocity.magnitude, 3);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_FireFlare");
        Assert.True(Used()[49]);
        // The next flare comes between 13.8 and 14.1 s after the first, counting from the two
        // frames after Load.
        Engine.Run(13.8f);
        Assert.Single(Object.FindObjectsOfType<Flare>());
        Engine.Run(0.3f);
        Assert.Equal(2, Object.FindObjectsOfType<Flare>().Length);
    }
}
