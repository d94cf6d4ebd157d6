/*
 * Drives the player ship and its skills in a level built at build index 2. Own writes the save
 * slot the level reads, Level registers and loads the scene, and Devices feeds actions from the
 * PlayerControls map. Assertions then read the player's stats, the Skills component, the HUD, the
 * pooled bullets, and the flags in SaveGame.instance.skillsUsed and PlayerPrefs. Own must run
 * before Level, because the save has to be on disk before the scene is built; survival levels skip
 * the save, so their tests set skills on Skills directly. Every number traces back to the base
 * values Level sets and the 150 maximum health.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Name of the input action map that every Perform and Release call targets.
    /// </summary>
    const string Map = "PlayerControls";

    // The save slot the level loads, holding what the player owns (skills, skins, stat tiers).
    void Own(Action<JsonStatsManager.Stats> set)
    {
        // A default Stats record changed only by the caller, so anything not set stays unowned.
        var file = new JsonStatsManager.Stats();
        set(file);
        // CreateDirectory runs first so the write does not fail when DataPath is missing; the file
        // is overwritten on each call.
        Directory.CreateDirectory(DataPath);
        File.WriteAllText(Path.Combine(DataPath, "saveSlot1.json"), JsonUtility.ToJson(file));
    }

    // A level (build index 2) as its scene holds it: the player's inspector values, a renderer, a top-down camera,
    // inactive dash objects and a bullet pool for every skin. Prefabs sit under an inactive holder: only their clones run.
    Player player;
    Transform assets;
    /// <summary>
    /// The builder runs on every load of index 2, including a reload after death, so the player
    /// field always refers to the newest ship. setup runs last, so a test can override any value
    /// set here.
    /// </summary>
    Player Level(Action<Player, Skills> setup = null, bool survival = false)
    {
        Engine.RegisterScene(2, () =>
        {
            player = Scene.Level(survival);
            Skills s = player.GetComponent<Skills>();
            assets = Scene.Object("Assets").transform;
            // The holder is inactive from the start, so the bullet and spark prefabs under it
            // never run themselves and are never found by FindObjectsOfType.
            assets.gameObject.SetActive(false);
            // These base values are the source of the numbers the tests assert: speed 10, attack
            // rate 4, damage 10 and critical damage 1.5.
            player.baseMovementSpeed = 10f; player.baseAttackRate = 4f; player.baseDamage = 10f;
            player.baseCriticalDamage = 1.5f; player.deathExplosionWaitTime = 1f;
            s.waveDashForce = 20f;
            // Both dash objects start off, so the tests can see a dash variant switch one on.
            s.SuperSonic.SetActive(false);
            s.RingDashObj.SetActive(false);
            s.RingDashObj.AddComponent<Ring>();
            s.RingDashObj.AddComponent<BoxCollider>().isTrigger = true;
            // Two TB and four DT firing points match the two and four side bullets per main bullet
            // in OneShotPerSkinWithSideBullets.
            s.TriBFiringLocs = new[] { Scene.Object("TB0", "Untagged", player.transform), Scene.Object("TB1", "Untagged", player.transform) };
            s.DTFiringLocs = Enumerable.Range(0, 4).Select(i => Scene.Object("DT" + i, "Untagged", player.transform)).ToArray();
            // A camera 20 units above the origin looking straight down gives the top-down view
            // that the mouse aim is projected through.
            Transform cam = GameObject.FindWithTag("PlayerCamera").transform;
            cam.position = new Vector3(0, 20, 0);
            cam.rotation = Quaternion.Euler(90, 0, 0);
            var pool = GameObject.Find("ObjectPooling").GetComponent<ObjectPooling>();
            GameObject sparks = Scene.Object("Sparks", "Untagged", assets);
            GameObject main = Bullet("Player Bullet", false, sparks), side = Bullet("Player Side Bullet", true, sparks);
            // Pools are tagged with the prefab names: five sparks, and 30 each of main and side
            // bullets.
            pool.pools.Add(new ObjectPooling.Pool { tag = sparks.name, prefab = sparks, size = 5 });
            pool.pools.Add(new ObjectPooling.Pool { tag = main.name, prefab = main, size = 30 });
            pool.pools.Add(new ObjectPooling.Pool { tag = side.name, prefab = side, size = 30 });
            // All 15 skin entries use the same two prefabs, so the bullets are these whichever
            // skins are owned.
            player.bulletvfxskins = Enumerable.Range(0, 15).Select(i => new BulletSkins { bullet = new[] { main }, TriFiringBullet = new[] { side } }).ToArray();
            setup?.Invoke(player, s);
        });
        Engine.LoadScene(2);
        Engine.Frames(2);
        return player;
    }

    static GameObject Bullet(string name, bool side, GameObject sparks)
    {
        // Bullets are made next to the sparks, under the inactive Assets holder, and tagged
        // PlayerBullet. The side flag sets triBBullets, which the tests use to tell side bullets
        // from main ones.
        GameObject b = Scene.Object(name, "PlayerBullet", sparks.transform.parent);
        b.AddComponent<Rigidbody>().useGravity = false;
        b.AddComponent<BoxCollider>();
        Shoot shoot = b.AddComponent<Shoot>();
        // This five-second timer is what returns unhit bullets to the pool in the shooting test.
        shoot.destroyTimer = 5f;
        shoot.triBBullets = side;
        shoot.sparks = sparks;
        return b;
    }

    /// <summary>
    /// Counts how many times one event name has been posted.
    /// </summary>
    static int Posted(string name) => AkSoundEngine.Posted.Count(p => p.Event == name);
    /// <summary>
    /// FindObjectsOfType leaves out inactive objects, so this returns only bullets in flight, not
    /// pooled ones or the prefabs.
    /// </summary>
    static Shoot[] Bullets() => UnityEngine.Object.FindObjectsOfType<Shoot>();
    // A hard drive's disc: 12 + 2% of max health.
    static void Hit(Player p) => Engine.TriggerEnter(p.gameObject, Scene.Make<BoxCollider>("Disc", "HardDriveDisc").gameObject);

    /// <summary>
    /// One frame lets the pickup start before the trigger is sent.
    /// </summary>
    static HealthPickup Pickup()
    {
        var pickup = Scene.Make<HealthPickup>("HealthPickup");
        pickup.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Engine.Frames(1);
        return pickup;
    }

    /// <summary>
    /// Moving right must push the ship along +x, and aiming at (0, -1) on the gamepad must turn it
    /// to a yaw of 180 degrees.
    /// </summary>
    [Fact]
    public void MovePushesTheShipAndAimTurnsIt()
    {
        Player p = Level();
        Devices.SetGamepad(new Gamepad());
        Devices.Perform(Map, "Move", new Vector2(1, 0));
        Devices.Perform(Map, "FireDirection1", new Vector2(0, -1));
        Engine.Run(0.5f);
        Assert.True(p.MyRb.velocity.x > 0 && p.transform.position.x > 0);
        Assert.Equal(180f, p.transform.eulerAngles.y, 1);

        // with no gamepad the mouse point on the ground (right of the screen centre) turns the ship
        Devices.SetGamepad(null);
        // The point is the middle of the right screen edge; with the camera looking down from
        // above, the ship should face about 90 degrees.
        Devices.Perform(Map, "FireDirection2", new Vector2(Screen.width, Screen.height / 2f));
        Engine.Frames(2);
        Assert.InRange(p.transform.eulerAngles.y, 80f, 100f);

        // With controls locked, half a second must leave the velocity exactly as it was.
        p.lockControls = true;
        Vector3 v = p.MyRb.velocity;
        Engine.Run(0.5f);
        Assert.Equal(v, p.MyRb.velocity);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// At attack rate 4, a second of holding gives four or five shots. Only the red skin is owned,
    /// so each shot is one bullet, the bullet count equals the shot count, and each bullet deals
    /// the base damage of 10.
    /// </summary>
    [Fact]
    public void HoldingShootFiresPooledBulletsAtTheRateAndReleaseStops()
    {
        Own(f => f.redSkin = true);
        Player p = Level();
        Devices.Perform(Map, "Shoot");
        Engine.Run(1f);
        int shots = Posted("Play_bullet");
        Assert.InRange(shots, 4, 5);
        Assert.Equal(shots, Bullets().Length);
        Assert.All(Bullets(), b => Assert.Equal(10f, b.bulletDamage));
        // After release, a further second must add no shots.
        Devices.Release(Map, "Shoot");
        Engine.Run(1f);
        Assert.Equal(shots, Posted("Play_bullet"));
        // a bullet that hits a wall sparks and goes back to the pool; the rest go back after their time
        Shoot first = Bullets()[0];
        // The wall hit must deactivate the bullet at once and leave a spark clone. The remaining
        // bullets are gone four seconds later, past their five-second timer counted from firing.
        Engine.CollisionEnter(first.gameObject, Scene.Make<BoxCollider>("Wall").gameObject);
        Assert.False(first.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Sparks(Clone)"));
        Engine.Run(4f);
        Assert.Empty(Bullets());
        Assert.Empty(Engine.Exceptions);
    }

    // One shot: a bullet per owned skin, side bullets with TB (2) or DT (4), damage as Shoot sets it; a sure crit.
    [Theory]
    [InlineData("TB", 2, 2, 9f, 3.5f)]
    [InlineData("DT", 1, 4, 2.5f, 2.5f)]
    [InlineData("crit", 1, 0, 15f, 0f)]
    public void OneShotPerSkinWithSideBullets(string variant, int skins, int sides, float mainDamage, float sideDamage)
    {
        // blueSkin adds a second owned skin in the TB row, so one shot fires two main bullets and
        // 2 × 2 side bullets.
        Own(f => { f.redSkin = true; f.blueSkin = skins > 1; f.TB = variant == "TB"; f.DT = variant == "DT"; });
        // Critical chance 100 makes the crit row certain, giving 15 = 10 × 1.5; the other rows use
        // 0, so their damage is never a crit.
        Level((p, s) => p.baseCriticalChance = variant == "crit" ? 100f : 0f);
        Devices.Perform(Map, "Shoot");
        // Shoot is released straight after the first shot, so only one volley is counted.
        Assert.True(Engine.RunUntil(() => Posted("Play_bullet") > 0, 1f));
        Devices.Release(Map, "Shoot");
        Shoot[] main = Bullets().Where(b => !b.triBBullets).ToArray(), side = Bullets().Where(b => b.triBBullets).ToArray();
        Assert.Equal(skins, main.Length);
        Assert.Equal(skins * sides, side.Length);
        Assert.All(main, b => Assert.Equal(mainDamage, b.bulletDamage, 3));
        Assert.All(side, b => Assert.Equal(sideDamage, b.bulletDamage, 3));
        // skillsUsed[57] must be set by firing with DT and by nothing else.
        Assert.Equal(variant == "DT", SaveGame.instance.skillsUsed[57]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AHitTakesShieldThenHealthByArmourAndFlashes()
    {
        // Armour 75 halves what reaches health, as the traces below use.
        Player p = Level((pl, s) => pl.baseArmour = 75f);
        var flash = p.GetComponentInChildren<TakeDamageVisual>().damageFlash;
        Assert.False(flash.activeSelf);
        p.shield = 10f;
        Hit(p); // 12 + 2% of 150 = 15: 10 into the shield, 5 halved by armour 75
        Assert.Equal(0f, p.shield);
        Assert.Equal(147.5f, p.currentHealth);
        Assert.True(flash.activeSelf);
        // The damage flash is off again within 0.3 seconds.
        Engine.Run(0.3f);
        Assert.False(flash.activeSelf);
        // On the second hit there is no shield left: 15 halved is 7.5, so 147.5 falls to 140.
        // While invincible, a third hit changes nothing.
        Hit(p);
        Assert.Equal(140f, p.currentHealth);
        p.isInvincible = true;
        Hit(p);
        Assert.Equal(140f, p.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InsideAChargeGateHitsAreCutAndTheShieldStopsAtZero()
    {
        // chargeGateCalled is the scene's: no code sets it
        Player p = Level((pl, s) => s.chargeGateCalled = true);
        GameObject gate = Scene.Make<BoxCollider>("Gate", "ChargeGate").gameObject;
        // Entering the gate's trigger is what cuts the hits to 80 percent; leaving it restores the
        // full 15.
        Engine.TriggerEnter(p.gameObject, gate);
        p.shield = 10f;
        Hit(p); // 80% of 15 into the shield of 10, nothing beyond it
        Assert.Equal(0f, p.shield);
        Assert.Equal(150f, p.currentHealth);
        // With no shield now, 80 percent of 15 is 12, so 150 falls to 138; after leaving the gate,
        // the full 15 takes it to 123.
        Hit(p);
        Assert.Equal(138f, p.currentHealth);
        Engine.TriggerExit(p.gameObject, gate);
        Hit(p);
        Assert.Equal(123f, p.currentHealth);
    }

    [Fact]
    public void AtZeroHealthThePlayerDiesAndTheLevelReloads()
    {
        Player p = Level();
        bool reloaded = false;
        GameEvents.current.OnReloadScene += () => reloaded = true;
        // Health 10 against a 15-point hit kills at once: controls lock, the mesh hides and
        // DeathCount becomes 1.
        p.currentHealth = 10f;
        Hit(p);
        Assert.True(p.lockControls);
        Assert.False(p.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathCount"));
        // deathExplosionWaitTime 1 lets the ship be destroyed within two seconds, and the reload
        // event must have fired.
        Assert.True(Engine.RunUntil(() => p == null, 2f));
        Assert.True(reloaded);
        // Two frames let index 2 rebuild. player now holds the new ship from the builder, back at
        // full health with controls free.
        Engine.Frames(2);
        Assert.NotNull(player);
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(150f, player.currentHealth);
        Assert.False(player.lockControls);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheHudShowsHealthAndShieldInSegmentsOf25()
    {
        Own(f => f.SyRe = true); // max health 200: 8 segments
        HealthUpdate hud = null;
        Player p = Level((pl, s) =>
        {
            // the HUD holds segments for the largest health; it keeps as many as the maximum needs
            hud = Scene.Wire(pl.gameObject.AddComponent<HealthUpdate>());
            // There are 21 of each segment list, more than 200 health needs, so the trimming to
            // eight can be seen.
            for (int i = 0; i < 21; i++)
            {
                hud.healthBar.Add(Scene.Make<Image>("H" + i, "Untagged", pl.transform));
                hud.shieldBar.Add(Scene.Make<Image>("S" + i, "Untagged", pl.transform));
                hud.activeHealthSegments.Add(Scene.Make<Image>("F" + i, "Untagged", pl.transform));
            }
        });
        Engine.Frames(2);
        // After start, 200 / 25 gives 8 active segments, the spare ones are hidden, and the health
        // bar list keeps eight, all full. The width is 160, which is 20 per segment.
        Assert.Equal(8, hud.activeHealthSegments.Count);
        Assert.False(hud.inactiveHealthSegments[0].gameObject.activeSelf);
        Assert.Equal(8, hud.healthBar.Count);
        Assert.Equal(1f, hud.healthBar[7].fillAmount);
        Assert.Equal(160f, hud.HealthBarWidth.rectTransform.sizeDelta.x);
        // Trace: health 60 is two full segments plus 10 of 25 in the third, a fill of 0.4. Shield
        // 30 is one full segment plus 5 of 25, a fill of 0.2. The RTPC gets 60 of 200 as a
        // percentage, 30.
        p.currentHealth = 60f;
        p.shield = 30f;
        Engine.Frames(2);
        Assert.Equal("60", p.playerHealth.text);
        Assert.Equal("/200", p.playerMaxHealth.text);
        Assert.Equal("30", p.playerShield.text);
        Assert.Equal(30f, AkSoundEngine.RTPCs["playerHealth"], 3);
        Assert.Equal(3, hud.healthBar.Count);
        Assert.Equal(0.4f, hud.healthBar[2].fillAmount, 3);
        Assert.Equal(2, hud.shieldBar.Count);
        Assert.Equal(0.2f, hud.shieldBar[1].fillAmount, 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCooldownIconsShowTheirOwnCooldowns()
    {
        // With Fl and TT owned, both icons show. After one second the Fl icon's fill must be its
        // countdown over its base, and only Fl shows a number.
        Own(f => { f.Fl = true; f.TT = true; });
        Player p = Level();
        Engine.Run(1f);
        Skills s = p.GetComponent<Skills>();
        Assert.True(p.goFl.activeSelf && p.goTT.activeSelf);
        Assert.Equal(s.attackFlCountDown / s.baseAttackFlCountDown, p.bimgFl.fillAmount, 2);
        Assert.Equal("13", p.FlText.text);
        Assert.Equal("", p.TTText.text);
    }

    [Fact]
    public void APickupHealsUpToTheMaximumAndIsGone()
    {
        // From 100, the pickup heals by 5, 10 or 25, all below the 150 maximum, and is then
        // destroyed within a frame; from 149, the heal is capped at 150.
        Player p = Level();
        p.currentHealth = 100f;
        var pickup = Pickup();
        Engine.TriggerEnter(pickup.gameObject, p.gameObject);
        Assert.Contains(p.currentHealth, new[] { 105f, 110f, 125f });
        Engine.Frames(1);
        Assert.True(pickup == null);
        p.currentHealth = 149f;
        var second = Pickup();
        Engine.TriggerEnter(second.gameObject, p.gameObject);
        Assert.Equal(150f, p.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OwnedSkillsAndStatTiersRebuildTheStats(bool owned)
    {
        // Each row writes every listed skill and the three rate-of-fire tiers as either all owned
        // or all not, so each stat is either its base or the sum in its comment.
        Own(f =>
        {
            f.SyRe = f.VR = f.SShi = f.DP = f.JoAT = f.DH = f.SingB = f.CP = f.CF = owned;
            for (int i = 0; i < 3; i++) f.rateOfFireTree[i] = owned;
        });
        Player p = Level((pl, s) => { pl.baseArmour = 10f; pl.baseCriticalChance = 5f; });
        Engine.Frames(1);
        // Traces: health 150 + 50 + 50 + 25 = 275; armour 10 + 6 + 20 = 36; attack rate 4 + 0.45 +
        // 0.8 + 0.6 = 5.85; damage 10 + 1 + 15 + 10 = 36; critical chance 5 + 10 + 50 = 65;
        // critical damage 1.5 + 0.3 + 0.15 = 1.95.
        Assert.Equal(owned ? 275f : 150f, p.maxHealth); // SyRe 50, VR 50, SShi 25
        // Current health starts at the rebuilt maximum, not at the base 150.
        Assert.Equal(p.maxHealth, p.currentHealth);
        Assert.Equal(owned ? 36f : 10f, p.armour); // SShi 6, DP 20
        Assert.Equal(owned ? 5.85f : 4f, p.attackRate, 3); // 3 tiers of 0.15, SingB 20% and CF 15% of base
        Assert.Equal(owned ? 36f : 10f, p.damage); // CP 10% of base, SingB 15, JoAT 10
        Assert.Equal(owned ? 65f : 5f, p.criticalChance); // JoAT 10, DH 50
        Assert.Equal(owned ? 1.95f : 1.5f, p.criticalDamage, 3); // JoAT 0.3, DH 0.15
        // These skills have their use recorded both in skillsUsed and as a PlayerPrefs flag;
        // SkillCount must match the five of them.
        foreach (var (skill, index) in new[] { ("CP", 25), ("CF", 26), ("JoAT", 44), ("DH", 45), ("SingB", 56) })
        {
            Assert.Equal(owned, SaveGame.instance.skillsUsed[index]);
            Assert.Equal(owned ? 1 : 0, PlayerPrefs.GetInt(skill));
        }
        Assert.Equal(owned ? 5 : 0, PlayerPrefs.GetInt("SkillCount"));
        Assert.Empty(Engine.Exceptions);
    }

    // A mob shot dead adds a Rapid Fury stack; its first use is recorded only when RF is owned.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AKillRecordsRapidFuryOnlyWhenOwned(bool owned)
    {
        Own(f => f.RF = owned);
        // A SpeedNode placed 20 units ahead is killed through Mobs.Kill, and the mob is
        // deactivated rather than destroyed.
        Player p = Mobs.Level(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 20), out BaseMobScript mob);
        Mobs.Kill(mob.gameObject, p);
        Assert.False(mob.gameObject.activeSelf);
        // skillsUsed[22] and the RF flag follow ownership alone; a kill without RF records
        // nothing.
        Assert.Equal(owned, SaveGame.instance.skillsUsed[22]);
        Assert.Equal(owned ? 1 : 0, PlayerPrefs.GetInt("RF"));
        Assert.Empty(Engine.Exceptions);
    }

    // The calls an enemy hit or kill makes (BaseMobDeath, BaseMobScript): restore, shell shield, protocol, the stacks, the agility,
    // regeneration and screen procs.
    [Fact]
    public void EnemyHitProcsAndStacksChangeTheStats()
    {
        Own(f => f.SyRe = f.DP = f.SShi = f.O = f.AA2 = f.VR = f.PSC = f.AU = f.RF = f.AoV = true);
        Player p = Level(); // max health 150 + 50 + 25 + 50, armour 6 + 20 + 20
        Skills s = p.GetComponent<Skills>();
        // With SyRecount at 14 and full health, it only counts down to 13; from 100 health it
        // heals to 111.875 and resets to 0.
        s.SyRecount = 14f;
        s.SystemRestore();
        Assert.Equal(13f, s.SyRecount); // at full health it waits one hit
        p.currentHealth = 100f;
        s.SyRecount = 14f;
        s.SystemRestore();
        Assert.Equal(111.875f, p.currentHealth, 3);
        Assert.Equal(0f, s.SyRecount);
        // Shell Shield from a count of 14 gives 11.725 shield, and Defensive Protocol from 14
        // turns DPSlow on.
        s.SShicount = 14f;
        s.ShellShield();
        Assert.Equal(11.725f, p.shield, 3);
        s.DPcount = 14f;
        s.DefensiveProtocol();
        Assert.True(s.DPSlow);
        // Each stack's countdown is set right after adding it, so the timers are known: 7 for O, 5
        // for AU, 2.5 for AoV and RF's base, all over within the 7.5-second run below.
        for (int i = 0; i < 4; i++) { s.AddOStack(); s.attackOCountDown = 7f; }
        for (int i = 0; i < 2; i++) { s.AddStack(); s.attackAUCountDown = 5f; s.AddAoVStack(); s.attackAoVCountDown = 2.5f; }
        s.AddRFStack();
        s.attackRFCountDown = s.baseAttackRFCountDown;
        s.AAAttack2();
        Engine.Frames(1);
        // Trace: attack rate 4 × (1 + 0.10 + 0.35) = 5.8; speed 10 × 1.15 = 11.5; armour 46 + 9 +
        // 5.5 + 4.5 = 65; damage 10 + 2 × (2 + 0.1) = 14.2.
        Assert.Equal(5.8f, p.attackRate, 3); // O 4 x 2.5%, RF 35%
        Assert.Equal(11.5f, p.movementSpeed, 3); // AA2 15%
        Assert.Equal(65f, p.armour, 3); // AA2 9 + 2% of max health, AU 2 x 2.25
        Assert.Equal(14.2f, p.damage, 3); // AoV 2 x (2 + 1% of the damage before)
        // Once every stack and proc has run out, the stats are the base ones again, with armour
        // back at 46.
        Engine.Run(7.5f);
        Assert.Equal(4f, p.attackRate);
        Assert.Equal(10f, p.movementSpeed);
        Assert.Equal(46f, p.armour);
        Assert.Equal(10f, p.damage);
        // after 8 s below full health the regeneration and the screen wait for the next hit, which heals over 2.5 s
        Assert.False(s.VRhealAttack || s.PSChealAttack);
        // 0.6 seconds more crosses the eight-second mark and arms both heals. The hit that follows
        // heals 22 health and adds 28 shield over the next three seconds.
        Engine.Run(0.6f);
        Assert.True(s.VRhealAttack && s.PSChealAttack);
        s.VRHealAttack(10f);
        s.PSCHealAttack();
        Engine.Run(3f);
        Assert.Equal(133.875f, p.currentHealth, 3);
        Assert.Equal(39.725f, p.shield, 3);
        // Every skill that took part has its use recorded at its index and as a PlayerPrefs flag.
        foreach (var (skill, index) in new[] { ("SyRe", 0), ("DP", 1), ("SShi", 2), ("AA2", 3), ("AU", 5), ("VR", 16), ("PSC", 17), ("O", 21), ("RF", 22), ("AoV", 41) })
        {
            Assert.True(SaveGame.instance.skillsUsed[index]);
            Assert.Equal(1, PlayerPrefs.GetInt(skill));
        }
        Assert.Empty(Engine.Exceptions);
    }

    // Perfect Durability and Pulse Blast set the base cooldown as they start; Update then sets the reduced one the HUD divides by.
    [Fact]
    public void PerfectDurabilityAndPulseBlastKeepTheReducedCooldown()
    {
        // Co is owned, which supplies the 0.85 factor the traces use; both actives are triggered
        // in the same frames.
        Own(f => f.PD = f.PB = f.Co = true);
        Player p = Level();
        Skills s = p.GetComponent<Skills>();
        Devices.Perform(Map, "VitalityActive");
        Devices.Perform(Map, "UtilityActive");
        Engine.Frames(2);
        Assert.InRange(s.PerfectDurabilityCooldown, 93.4f, 93.5f); // 110 x 0.85
        Assert.InRange(s.PulseBlastCooldown, 12.7f, 12.75f); // 15 x 0.85
        // The fill divides by the reduced cooldown, so just after starting it is close to 1.
        Assert.InRange(p.bimgPD.fillAmount, 0.99f, 1f);
        Assert.InRange(p.bimgPB.fillAmount, 0.99f, 1f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WaveDashPushesAlongTheMotionAndCoolsDown()
    {
        Player p = Level();
        Skills s = p.GetComponent<Skills>();
        // Moving along +x for 0.2 seconds first means the dash is taken along that motion.
        Devices.Perform(Map, "Move", new Vector2(1, 0));
        Engine.Run(0.2f);
        float before = p.MyRb.velocity.x;
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(2);
        Assert.Equal(1, Posted("Play_WaveDash"));
        // The push adds the dash force of 20 along x, with up to 1 more from moving in the same
        // frames, and nothing along z.
        Assert.InRange(p.MyRb.velocity.x - before, 20f, 21f);
        Assert.Equal(0f, p.MyRb.velocity.z);
        Assert.Equal(1, PlayerPrefs.GetInt("waveDashCount"));
        // One dash gives Momentum 5 and a ten-second cooldown, shown as 10.
        Assert.Equal(5, s.Momentum);
        Assert.InRange(s.waveDashCooldown, 9.9f, 10f);
        Assert.Equal("10", p.WDText.text);
        // A second press during the cooldown posts nothing.
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(2);
        Assert.Equal(1, Posted("Play_WaveDash"));
        // After the cooldown, locked controls still block a dash; unlocking lets the second one
        // through.
        Engine.Run(10f);
        p.lockControls = true;
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(2);
        Assert.Equal(1, Posted("Play_WaveDash"));
        p.lockControls = false;
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(2);
        Assert.Equal(2, Posted("Play_WaveDash"));
        Assert.Empty(Engine.Exceptions);
    }

    // C: 0.25 off, before FS: 0.5 off; otherwise the active reduction (Co 0.15); survival: the base, always.
    [Theory]
    [InlineData(false, false, false, false, 10f)]
    [InlineData(true, false, false, false, 7.5f)]
    [InlineData(false, true, false, false, 5f)]
    [InlineData(true, true, false, false, 7.5f)]
    [InlineData(false, false, true, false, 8.5f)]
    [InlineData(false, true, false, true, 10f)]
    public void WaveDashCooldownRules(bool c, bool fs, bool co, bool survival, float cooldown)
    {
        // Trace: with C the cooldown is 10 × 0.75 = 7.5 even with FS; with FS alone it is 10 × 0.5
        // = 5; with Co alone it is 10 × 0.85 = 8.5; in survival, FS leaves the base 10.
        Own(f => { f.C = c; f.FS = fs; f.Co = co; });
        // survival loads no save: the skills are the scene's
        Player p = Level((pl, s) => { s.WD = true; s.C = c; s.FS = fs; s.Co = co; }, survival);
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(1);
        Assert.InRange(p.GetComponent<Skills>().waveDashCooldown, cooldown - 0.05f, cooldown);
        // skillsUsed[32] is set only when FS is what cut the cooldown: not with C and not in
        // survival.
        Assert.Equal(fs && !c && !survival, SaveGame.instance.skillsUsed[32]);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("SSD", 35)]
    [InlineData("CS", 33)]
    [InlineData("FA", 34)]
    public void DashVariantsMakeThePlayerInvincibleAndAddTheirEffect(string variant, int used)
    {
        Own(f => { f.SSD = variant == "SSD"; f.CS = variant == "CS"; f.FA = variant == "FA"; });
        // Each row owns one dash variant. EmberObj is a prefab under the inactive holder, so only
        // its clones run.
        Player p = Level((pl, s) => s.EmberObj = Scene.Make<EmberDash>("Ember", "Untagged", assets).gameObject);
        Skills s = p.GetComponent<Skills>();
        Devices.Perform(Map, "Move", new Vector2(0, 1));
        Engine.Run(0.2f);
        Devices.Perform(Map, "WaveDash");
        Engine.Frames(1);
        // One frame after the dash the player is invincible and the variant's use is recorded at
        // its index; SuperSonic belongs to SSD and the ring to CS.
        Assert.True(p.isInvincible);
        Assert.True(SaveGame.instance.skillsUsed[used]);
        Assert.Equal(variant == "SSD", s.SuperSonic.activeSelf);
        Assert.Equal(variant == "CS", s.RingDashObj.activeSelf);
        Engine.Frames(1);
        if (variant == "CS")
        {
            // Touching the ring adds 2.5 along z, the direction of the dash.
            float v = p.MyRb.velocity.z;
            Engine.TriggerEnter(s.RingDashObj, p.gameObject);
            Assert.Equal(v + 2.5f, p.MyRb.velocity.z, 3);
        }
        Assert.Equal(variant == "FA" ? 1 : 0, Posted("Play_Ember"));
        // Invincibility and SuperSonic end within 0.3 seconds, while the ring lasts until 0.8
        // seconds later.
        Engine.Run(0.3f);
        Assert.False(p.isInvincible);
        Assert.False(s.SuperSonic.activeSelf);
        Engine.Run(0.8f);
        Assert.False(s.RingDashObj.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnAfterburnerTrailPieceGoesAfterTwoSeconds()
    {
        Player p = Level((pl, s) => s.AfterburnerTrailElement = Scene.Make<AfterburnerTrail>("Trail", "Untagged", assets).gameObject);
        // A clone made outside the inactive holder is the one that runs; it must exist at 1.9
        // seconds and be gone by 2.1.
        GameObject trail = UnityEngine.Object.Instantiate(p.GetComponent<Skills>().AfterburnerTrailElement);
        Engine.Run(1.9f);
        Assert.True(trail != null);
        Engine.Run(0.2f);
        Assert.True(trail == null);
    }
}
