using System;
using StandIn;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    // A hazard or prop as the level holds it: its script on an object with a trigger collider.
    static T Make<T>(string name, Vector3 at, string tag = "Untagged", Transform parent = null) where T : Component
    {
        T c = Scene.Make<T>(name, tag, parent);
        // The trigger box is the collider the test's hand-fired trigger events act against. The
        // position is set last and as a world point, so a child made under a parent still lands
        // exactly where given.
        c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        c.transform.position = at;
        return c;
    }

    /// <summary>
    /// Health before minus health after: 7 means seven points were taken, 0 means none, and a heal
    /// would come out negative.
    /// </summary>
    static float Lost(Player player, Action act)
    {
        float before = player.currentHealth;
        act();
        return before - player.currentHealth;
    }

    [Fact]
    public void HazardsMetByThePlayerHurtAsCoded()
    {
        // These locals start null and are filled by the load callback, which runs before LoadLevel
        // returns the player, so the asserts below see the built objects.
        GasLeech leech = null; GasLeechDamage gas = null; LeechShoot shot = null; AOEDamage aoe = null; VortexDamage vortex = null;
        DoomBladeEnemy blade = null; MineDropperShoot mine = null; BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 30));
            leech = Scene.Make<GasLeech>("GasLeech");
            // The gas below drains only while this 0.1 second timer lasts, which is what bounds
            // the loss checked after loading.
            leech.damageTimer = 0.1f;
            (gas = Make<GasLeechDamage>("Gas", Vector3.zero, "Untagged", leech.transform)).leechDamage = 2;
            (shot = Make<LeechShoot>("LeechShot", Vector3.zero)).bulletDamage = 7;
            (aoe = Make<AOEDamage>("Blast", Vector3.zero)).areaDamage = 12;
            (vortex = Make<VortexDamage>("VortexCore", Vector3.zero)).vortexDamage = 3;
            (blade = Make<DoomBladeEnemy>("EnemyBlade", Vector3.zero)).mobScript = mob;
            (mine = Make<MineDropperShoot>("Mine", Vector3.zero)).mineDamage = 5;
            // The blast is the mine's child with its own damage of 8. It starts switched off, so
            // only the mine's own 5 applies until contact lights it.
            mine.ExplosionCollider = Make<MineDropperBoom>("Blast", Vector3.zero, "Untagged", mine.transform).gameObject;
            mine.ExplosionCollider.GetComponent<MineDropperBoom>().damage = 8;
            mine.ExplosionCollider.SetActive(false);
        });
        GameObject p = player.gameObject;
        // The gas drains every physics step until its parent's timer runs out; the timer is then set back.
        Assert.InRange(Lost(player, () => { Engine.TriggerStay(gas.gameObject, p); Engine.Run(0.5f); }), 10f, 12f);
        // Once the drain has stopped, a further half second costs nothing.
        Assert.Equal(0f, Lost(player, () => Engine.Run(0.5f)));
        Assert.Equal(0.1f, leech.damageTimer);

        // Single-hit hazards take exactly their set damage: 7 for the leech shot, 12 for the
        // blast.
        Assert.Equal(7f, Lost(player, () => Engine.TriggerEnter(shot.gameObject, p)));
        Assert.Equal(12f, Lost(player, () => Engine.TriggerEnter(aoe.gameObject, p)));
        // The same blast also damages a mob. 88 is 100 less the 12, so the SpeedNode mob is
        // expected to start at 100 health.
        Engine.TriggerEnter(aoe.gameObject, mob.gameObject);
        Assert.Equal(88f, mob.currentHealth);
        // The vortex hurts on every stay event rather than once: two stays at 3 each cost 6.
        Assert.Equal(6f, Lost(player, () => { Engine.TriggerStay(vortex.gameObject, p); Engine.TriggerStay(vortex.gameObject, p); }));
        // No damage is set on the blade, so the expected 10 comes through its mobScript link to
        // the mob made above.
        Assert.Equal(10f, Lost(player, () => Engine.TriggerEnter(blade.gameObject, p)));

        // A mine hurts on contact and lights its blast, which hurts the player standing in it and no one else.
        Assert.Equal(5f, Lost(player, () => Engine.TriggerEnter(mine.gameObject, p)));
        // One frame lets the blast lit by the contact come alive before it is touched.
        Engine.Frame();
        // The blast touching the mob leaves the player's health unchanged.
        Assert.Equal(0f, Lost(player, () => Engine.TriggerEnter(mine.ExplosionCollider, mob.gameObject)));
        Assert.Equal(8f, Lost(player, () => Engine.TriggerEnter(mine.ExplosionCollider, p)));
        // By 0.2 seconds after the blast, the mine has switched itself off.
        Engine.Run(0.2f);
        Assert.False(mine.gameObject.activeSelf);

        // A mob's leech bullet flies on the mob's stats and hurts by its damage.
        GameObject prefab = Mobs.Prefab("Leech Bullet");
        // The bullet prefab gets a gravity-free body and a trigger sphere, so it flies straight
        // and can register trigger hits.
        prefab.AddComponent<Rigidbody>().useGravity = false;
        prefab.AddComponent<SphereCollider>().isTrigger = true;
        prefab.AddComponent<LeechBullet>();
        // Parenting to the mob is what links the bullet to that mob's stats. One frame then lets
        // it start moving.
        GameObject bullet = UnityEngine.Object.Instantiate(prefab, mob.transform);
        Engine.Frame();
        // Speed 10 to three decimals, with nothing on the prefab setting it.
        Assert.Equal(10f, bullet.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal(10f, Lost(player, () => Engine.TriggerEnter(bullet, p)));
        Engine.Frame();
        // Unity's == reports destroyed objects as null, so this checks that both the bullet and
        // the earlier leech shot removed themselves after hitting.
        Assert.True(bullet == null && shot == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void VorticesAndWallsMoveThePlayer()
    {
        Vortex pull = null; VortexialOrbital orbit = null; WallBounceBack wall = null; Rigidbody copier = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            (pull = Make<Vortex>("Vortex", new Vector3(0, 0, 5))).speed = 0.5f;
            (orbit = Make<VortexialOrbital>("Orbital", new Vector3(-5, 0, 0))).speed = 90;
            (copier = Make<Rigidbody>("Copier", Vector3.zero, "Copier")).useGravity = false;
            wall = Make<WallBounceBack>("RightWall", Vector3.zero);
            wall.right = true; wall.wallForce = 4; wall.wallDamage = 6;
        });
        GameObject p = player.gameObject;
        // One stay event moves the player from the origin 0.5 units toward the vortex at z 5.
        Engine.TriggerStay(pull.gameObject, p);
        Assert.Equal(new Vector3(0, 0, 0.5f), p.transform.position);
        // Reset, so the orbit starts from a known offset of (5, 0, 0) from the orbital at (-5, 0,
        // 0).
        p.transform.position = Vector3.zero;
        Engine.TriggerStay(orbit.gameObject, p);
        // Turning that offset 90 degrees about the vertical gives (0, 0, -5), so the player lands
        // at (-5, 0, -5) and faces a yaw of 90.
        Assert.True(Vector3.Distance(new Vector3(-5, 0, -5), p.transform.position) < 1e-3f);
        Assert.Equal(90f, p.transform.eulerAngles.y, 2);

        Rigidbody body = p.GetComponent<Rigidbody>();
        // Zeroed, so the wall's push is the whole velocity afterward.
        body.velocity = Vector3.zero;
        Engine.TriggerEnter(wall.gameObject, p);
        // A right wall with force 4 throws the player toward negative x and deals its 6 damage;
        // 144 expects a start of 150.
        Assert.Equal(new Vector3(-4, 0, 0), body.velocity);
        Assert.Equal(144f, player.currentHealth);
        // An object tagged Copier is pushed the other way, toward positive x, by the same force.
        Engine.TriggerEnter(wall.gameObject, copier.gameObject);
        Assert.Equal(new Vector3(4, 0, 0), copier.velocity);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TripMineSetOffByAMobBlastsItOverThreeSeconds()
    {
        BaseMobScript mob = null; TripMine mine = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            (mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 30))).maxHealth = 200;
            // The mine sits on the mob's spot at z 30 with the TripMine tag. Its explosion child
            // and VFX both start off.
            mine = Make<TripMine>("TripMine", new Vector3(0, 0, 30), "TripMine");
            mine.ExplosionCollider = Make<TripMineExplosion>("Explosion", new Vector3(0, 0, 30), "TripMineExplosion", mine.transform).gameObject;
            mine.ExplosionVFX = Scene.Object("VFX", "Untagged", mine.transform);
            mine.ExplosionCollider.SetActive(false);
            mine.ExplosionVFX.SetActive(false);
        });
        // The mob entering the mine sets it off, and a frame later the explosion and VFX are both
        // on.
        Engine.TriggerEnter(mob.gameObject, mine.gameObject);
        Engine.Frame();
        Assert.True(mine.ExplosionCollider.activeSelf && mine.ExplosionVFX.activeSelf);
        // The mob entering the live explosion takes the first tick at once.
        Engine.TriggerEnter(mob.gameObject, mine.ExplosionCollider);
        // (20 * 2 + 40) / 4 = 80 / 4 = 20 per tick, so after the first tick the mob is at 180.
        float tick = (20 * 2 + 40) / 4f;
        Assert.Equal(200 - tick, mob.currentHealth);
        // Over 3.1 seconds three more ticks land, four in all, leaving 200 - 80 = 120. The mine is
        // then destroyed.
        Engine.Run(3.1f);
        Assert.Equal(200 - 4 * tick, mob.currentHealth);
        Assert.True(mine == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FansAndFireWallsHurtLessUnderDamageMitigation()
    {
        DamagingFan fan = null; FireWallDamage fire = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            fan = Make<DamagingFan>("Fan", Vector3.zero);
            fan.damage = 10; fan.rateOfDamage = 0.5f; fan.yRot = 5;
            (fire = Make<FireWallDamage>("Fire", Vector3.zero)).fireWallDamage = 20;
        });
        GameObject p = player.gameObject;
        // The fan posts its sound event as soon as the level loads.
        Assert.True(Mobs.Posted("Play_Fan"));
        // The first stay does no damage because the 0.5 second rateOfDamage has not yet passed.
        Assert.Equal(0f, Lost(player, () => Engine.TriggerStay(fan.gameObject, p)));
        Engine.Run(0.5f);
        // After 0.5 seconds, two back-to-back stays cost only one hit of 10, since the rate limits
        // hits and not the number of stay events.
        Assert.Equal(10f, Lost(player, () => { Engine.TriggerStay(fan.gameObject, p); Engine.TriggerStay(fan.gameObject, p); }));
        // With yRot 5 the fan has turned off zero yaw by now.
        Assert.NotEqual(0f, fan.transform.eulerAngles.y);
        Assert.Equal(20f, Lost(player, () => Engine.TriggerEnter(fire.gameObject, p)));

        player.GetComponent<Skills>().DM = true;
        // Mitigation cuts a share that grows with max health. A max health of 150, for example,
        // gives 0.1 + 0.075 = 0.175, so the 20 fire hit would cost 16.5.
        float cut = 0.1f + player.maxHealth * 0.0005f;
        Assert.Equal(20 - 20 * cut, Lost(player, () => Engine.TriggerEnter(fire.gameObject, p)), 3);
        Engine.Run(0.5f);
        // The fan is waited out again so its next stay can hit, and that hit is cut by the same
        // share.
        Assert.Equal(10 - 10 * cut, Lost(player, () => Engine.TriggerStay(fan.gameObject, p)), 3);
        // Taking mitigated damage records the DM skill as used, both in slot 8 and in PlayerPrefs
        // under DM.
        Assert.True(SaveGame.instance.skillsUsed[8]);
        Assert.Equal(1, PlayerPrefs.GetInt("DM"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WindTunnelPushesWhileItHoldsThePlayerAndFallingOffKills()
    {
        WindTunnel tunnel = null, other = null; GameObject edge = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            (tunnel = Make<WindTunnel>("Tunnel", Vector3.zero)).xForce = 100;
            (other = Make<WindTunnel>("Tunnel2", Vector3.zero)).zForce = 100;
            edge = Mobs.Trigger("Falloff");
            // The player is found by type here because the outer player local is only assigned
            // once LoadLevel returns. The one second FallOff is added before the level finishes
            // loading.
            GameObject p = UnityEngine.Object.FindObjectOfType<Player>().gameObject;
            p.AddComponent<FallOff>().timer = 1;
        });
        GameObject p = player.gameObject;
        Rigidbody body = p.GetComponent<Rigidbody>();
        player.pushingFan = null; // empty in a scene (the harness wires every GameObject field)
        // The first stay only claims the player for this tunnel: the pushed flag turns on, the
        // tunnel is recorded, and velocity stays zero.
        Engine.TriggerStay(tunnel.gameObject, p);
        Assert.True(player.isBeingPushed);
        Assert.Same(tunnel.gameObject, player.pushingFan);
        Assert.Equal(Vector3.zero, body.velocity);
        // The second stay from the claiming tunnel adds xForce 100 times one fixed step to x. The
        // other tunnel's zForce adds nothing, since it does not hold the player.
        Engine.TriggerStay(tunnel.gameObject, p);
        Engine.TriggerStay(other.gameObject, p);
        Assert.Equal(new Vector3(100 * Time.fixedDeltaTime, 0, 0), body.velocity);
        // Leaving the tunnel releases the player and clears the record.
        Engine.TriggerExit(tunnel.gameObject, p);
        Assert.False(player.isBeingPushed);
        Assert.Null(player.pushingFan);

        // Entering the fall-off trigger drops the player: gravity turns on, controls lock, and all
        // body constraints are lifted.
        Engine.TriggerEnter(p, edge);
        Assert.True(body.useGravity && player.lockControls);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        // With a timer of 1, the player is still alive at 0.9 seconds and dead by 1.1.
        Engine.Run(0.9f);
        Assert.True(player.currentHealth > 0);
        Engine.Run(0.2f);
        Assert.True(player.currentHealth <= 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PropsMoveAndToggleOnTheirTimers()
    {
        FireWall fire = null; MovingFan mover = null; simplerotate spin = null; simplerrotate spin2 = null; LightFollow light = null;
        RotateScript key = null; TutWall tutWall = null; Wall wall = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            (fire = Scene.Make<FireWall>("FireWall")).wallTimer = 1;
            // The flames child toggles on the one second wallTimer.
            fire.fireWall = Scene.Object("Flames", "Untagged", fire.transform);
            mover = Scene.Make<MovingFan>("MovingFan");
            Transform[] points = { Scene.Object("A").transform, Scene.Object("B").transform };
            points[0].position = new Vector3(0, 0, 2);
            points[1].position = new Vector3(2, 0, 2);
            // Positions and ObjectSpeed are private instance fields on MovingFan, so reflection
            // sets them: two points 2 units apart, at speed 4.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(MovingFan).GetField("Positions", flags).SetValue(mover, points);
            typeof(MovingFan).GetField("ObjectSpeed", flags).SetValue(mover, 4f);
            (spin = Scene.Make<simplerotate>("Spin")).speed = 90;
            spin2 = Scene.Make<simplerrotate>("Spin2");
            // Speed 45 about an axis of length 2 is expected to turn as fast as spin's 90 about
            // the vertical.
            spin2.speed = 45; spin2.axis = new Vector3(0, 2, 0);
            (light = Scene.Make<LightFollow>("Light")).height = 10;
            (key = Scene.Make<RotateScript>("Key")).yRot = 3;
            tutWall = Scene.Make<TutWall>("TutWall");
            (wall = Make<Wall>("Wall", new Vector3(0, 0, 20))).TripleFireDamage = 15;
        });
        // The light follows this position at its height of 10.
        player.transform.position = new Vector3(3, 0, 7);
        Engine.Run(0.5f);
        // From the origin at speed 4, the mover covers the 2 units to A in 0.5 seconds.
        Assert.Equal(new Vector3(0, 0, 2), mover.transform.position);
        Assert.Equal(new Vector3(3, 10, 7), light.transform.position);
        // With wallTimer 1, the flames are on at 0.5 seconds, off by 1.1 and back on by 2.1.
        Assert.True(fire.fireWall.activeSelf);
        Engine.Run(0.6f);
        Assert.False(fire.fireWall.activeSelf);
        Engine.Run(1f);
        Assert.True(fire.fireWall.activeSelf);
        Assert.True(Mobs.Posted("Play_FireWallSound"));
        // Both spinners should face forward turned by 90 degrees per second of game time, within
        // 0.02.
        Vector3 turned = Quaternion.Euler(0, Time.time * 90, 0) * Vector3.forward;
        Assert.True(Vector3.Distance(turned, spin.transform.forward) < 0.02f);
        Assert.True(Vector3.Distance(turned, spin2.transform.forward) < 0.02f);
        Assert.NotEqual(0f, key.transform.eulerAngles.y);
        // A to B and back are 2 units each, or 0.5 seconds at speed 4, well inside each 1 second
        // limit.
        Assert.True(Engine.RunUntil(() => mover.transform.position == new Vector3(2, 0, 2), 1f));
        Assert.True(Engine.RunUntil(() => mover.transform.position == new Vector3(0, 0, 2), 1f));

        // A wall hit by TOM's triple fire (Unity sends the particle system's object) drops and the player takes the hit.
        wall.gameObject.SendMessage("OnParticleCollision", Scene.Object("TripleFire", "TripleBALL"));
        Assert.False(wall.gameObject.activeSelf);
        // The wall's TripleFireDamage of 15 comes off the player, taking 150 down to 135.
        Assert.Equal(135f, player.currentHealth);

        // The tutorial wall goes once the player passes the wave-dash tutorial.
        player.GetComponent<Skills>().WDTutorial = true;
        // With the wave-dash tutorial already marked done, entering the WaveTutorial trigger
        // removes the wall within two frames.
        Engine.TriggerEnter(player.gameObject, Mobs.Trigger("WaveTutorial"));
        Engine.Frames(2);
        Assert.True(tutWall == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABarrelHitByTwoBulletsAtOnceCountsOnce()
    {
        BarrelExplodeFX barrel = null;
        Player player = Scene.LoadLevel(2, () => { Mobs.LevelParts(); barrel = Scene.Wire(Make<BarrelExplodeFX>("Barrel", Vector3.zero)); });
        // Two player bullets enter in the same step, and only the first is expected to count.
        Engine.TriggerEnter(barrel.gameObject, Mobs.Fire(player));
        Engine.TriggerEnter(barrel.gameObject, Mobs.Fire(player));
        // 2.1 seconds lets the barrel finish exploding before the stats are read.
        Engine.Run(2.1f);
        // The stats file and the sound log each show exactly one explosion.
        Assert.Equal(1, JsonStatsManager.instance.returnFile().barrelCount);
        Assert.Single(AkSoundEngine.Posted, p => p.Event == "BarrelEx");
        Assert.Empty(Engine.Exceptions);
    }
}
