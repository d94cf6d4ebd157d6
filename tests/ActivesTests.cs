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
    Transform assets;

    // A level with the player and the skills' prefabs; the camera looks straight down (orthographic, size 10) so a screen
    // point maps onto the ground plane as Ground() says.
    void Load(params string[] owned)
    {
        player = Scene.LoadLevel(2, () =>
        {
            SteamAchievements steam = Object.FindObjectOfType<SteamAchievements>();
            steam.usedVital = new bool[21]; steam.usedUtil = new bool[22]; steam.usedPower = new bool[21];
            Scene.Object("AbilityManager");
            Camera cam = GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>();
            cam.orthographic = true; cam.orthographicSize = 10;
            cam.transform.position = new Vector3(0, 30, 0); cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        });
        skills = player.GetComponent<Skills>();
        skills.globalorbit = null;
        foreach (string f in owned) typeof(Skills).GetField(f).SetValue(skills, true);
        // Prefabs are assets outside the scene: kept under an inactive holder so that only their clones run.
        assets = Scene.Object("Assets").transform;
        assets.gameObject.SetActive(false);
        var rift = Prefab<SonicRifts>("Rift", "SonicRifts");
        rift.gameObject.AddComponent<SphereCollider>().enabled = false;
        skills.riftVFX = rift.gameObject;
        var pd = Prefab<PerfectDurability>("PD");
        pd.PD = pd.gameObject;
        skills.ChargeGateCircle = pd.gameObject;
        skills.neonOBJ = Prefab<NeonBarrier>("Neon").gameObject;
        var bot = Prefab<XV9BOT>("XV9");
        bot.partToRotate = Scene.Object("Head", "Untagged", bot.transform).transform;
        bot.firePoint = Scene.Object("Muzzle", "Untagged", bot.transform).transform;
        bot.bulletPrefab = Prefab<XV9Bullet>("XV9Bullet").gameObject;
        skills.AUTOMATEDXV9 = bot.gameObject;
        skills.PulseBlast = Prefab<PulseBlast>("PulseBlast").gameObject;
        var capsule = Prefab<TimeCapsule>("TimeCapsule", "TimeCapsule");
        capsule.gameObject.AddComponent<Rigidbody>();
        capsule.explodingCollider = capsule.gameObject.AddComponent<SphereCollider>();
        capsule.explodingCollider.enabled = false;
        skills.timeCapsule = capsule.gameObject;
        var nano = Prefab<Nano>("Nano");
        nano.gameObject.AddComponent<Rigidbody>();
        nano.collider = nano.gameObject.AddComponent<SphereCollider>();
        nano.destroyTimer = 2;
        skills.NanoObject = nano.gameObject;
        var beacon = Prefab<RokoBeacon>("Beacon");
        beacon.colliders = beacon.gameObject.AddComponent<SphereCollider>();
        beacon.destroyTime = 5;
        skills.RKBeacon = beacon.gameObject;
        var blade = Prefab<DoomBlades>("DoomBlade", "DoomBlade");
        blade.gameObject.AddComponent<Rigidbody>();
        blade.speed = 10;
        skills.DoomBladeSpawnable = blade.gameObject;
        skills.RocketPrefab = Prefab<RocketM>("Rocket").gameObject;
        skills.RocketPrefab.GetComponent<RocketM>().bulletPrefab = Prefab<XV9Bullet>("Missile").gameObject;
        var allIn = Prefab<AllIn>("AllIn");
        allIn.gameObject.AddComponent<Rigidbody>();
        allIn.destroyTimer = 1;
        skills.AIObject = allIn.gameObject;
        var eye = Prefab<Eye>("Eye", "EyeofSauron");
        eye.gameObject.AddComponent<Rigidbody>();
        eye.collider = eye.gameObject.AddComponent<SphereCollider>();
        eye.collider.enabled = false;
        eye.destroyTimer = 1;
        skills.EyeObject = eye.gameObject;
        skills.GatlingGunOBJ.tag = "GatlingGun";
        skills.GatlingGunOBJ.AddComponent<GatlingGun>();
        skills.GatlingGunOBJ.SetActive(false);
    }

    T Prefab<T>(string name, string tag = "Untagged") where T : Component { return Scene.Make<T>(name, tag, assets); }

    static void Press(string action)
    {
        Devices.Perform("PlayerControls", action);
        Engine.Frame();
        Devices.Release("PlayerControls", action);
    }

    // Where the straight-down orthographic camera's ray through a screen point meets the ground (1920x1080 screen).
    static Vector3 Ground(Vector2 screen)
    {
        return new Vector3((screen.x / 1920f * 2 - 1) * 10 * 1920f / 1080f, 0, (screen.y / 1080f * 2 - 1) * 10);
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

    static T One<T>() where T : Object { return Object.FindObjectsOfType<T>().Single(); }

    static GameObject Enemy(Vector3 position)
    {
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
        Devices.Perform("PlayerControls", "FireDirection2", new Vector2(1440, 810));
        Press("VitalityActive");
        Assert.Equal(90f, player.shield);
        Assert.Same(player.transform, One<SonicRifts>().transform.parent);
        Near(player.bulletSpawnPoint.transform.position, One<PerfectDurability>().transform.position);
        Assert.Equal(75f, skills.powerSurgeCooldown, 1);
        Assert.Equal(50f, skills.sonicRiftsCooldown, 1);
        Assert.Equal(110f, skills.PerfectDurabilityCooldown, 1);

        Press("VitalityActive2");
        Assert.Equal(0f, One<NeonBarrier>().transform.position.y);
        Vector3 target = Ground(new Vector2(1440, 810));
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
        Assert.Same(player.transform, Object.FindObjectsOfType<Transform>().Single(t => t.name == "CoolingCellObject(Clone)").parent);
        Assert.Equal(15f, skills.PulseBlastCooldown, 1);
        Assert.Equal(100f, skills.WarpedVisionsCooldown, 1);
        Assert.Equal(90f, skills.CoolingCellCooldown, 1);

        Press("UtilityActive2");
        Near(Ground(new Vector2(480, 270)), One<TimeCapsule>().transform.position);
        Near(player.transform.position, One<Nano>().transform.position);
        Near(player.transform.position, One<RokoBeacon>().transform.position);
        Assert.Equal(35f, skills.timeCapsuleCooldown, 1);
        Assert.Equal(150f, skills.FireWallCrackerCooldown, 1);
        Assert.Equal(100f, skills.RokorziumBeaconCooldown, 1);

        Press("UtilityActive");
        Press("UtilityActive2");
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
        Assert.Equal(12f, skills.attackRMCountDown, 1);
        Assert.Equal(2f, skills.GatlingGunCooldown, 1);

        Press("PowerActive2");
        Near(player.transform.position, One<AllIn>().transform.position);
        Near(player.transform.position, One<Eye>().transform.position);
        Assert.Same(GameObject.Find("AbilityManager").transform, Object.FindObjectsOfType<Transform>().Single(t => t.name == "EnginePrefab(Clone)").parent);
        Assert.Equal(25f, skills.AllInCooldown, 1);
        Assert.Equal(100f, skills.EngineBurstCooldown, 1);
        Assert.Equal(25f, skills.EyeCooldown, 1);

        Press("PowerActive2");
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
        Engine.Run(2);
        foreach (string a in new[] { "VitalityActive", "VitalityActive2", "UtilityActive", "UtilityActive2", "PowerActive", "PowerActive2" })
            Press(a);
        Assert.Equal(0f, player.shield);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(player.isInvincible);
        Assert.False(skills.GatlingGunOBJ.activeSelf);
        Assert.DoesNotContain(Object.FindObjectsOfType<MonoBehaviour>(), b => b is SonicRifts || b is XV9BOT || b is TimeCapsule || b is DoomBlades || b is AllIn || b is Eye);
        Assert.All(new[] { 13, 14, 15, 18, 19, 20, 27, 28, 29, 38, 39, 40, 53, 54, 55, 59, 60, 61 }, i => Assert.False(Used()[i]));
    }
}
