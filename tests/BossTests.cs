/*
 * Drives the game's boss fights, breakable walls and firewall blocks through the Scene and Engine
 * test harness, and checks the results. Each test builds one level scene with Level, which arms
 * the player and pools the player's bullets. It then adds a boss built the way its level holds it,
 * by a helper such as Tom, XMan, Copier, HardDrive or DataWall. Time moves forward only through
 * Engine.Run, Frame, Frames and RunUntil, and collisions are sent by hand. Each test asserts on
 * states, health bars, posted sounds, pooled clones and the kill tracker, and ends by checking
 * that no exception was logged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    // A prefab: an asset outside the scene, so its scripts don't run; its clones are live.
    static Transform prefabs;
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Unity's bool check also treats a destroyed object as missing, so a holder that has been
        // lost is built again. Deactivating the holder keeps every prefab under it inert until it
        // is cloned.
        if (!prefabs) { prefabs = Scene.Object("Prefabs").transform; prefabs.gameObject.SetActive(false); }
        // The prefab is parented under the inactive holder, so its components stay dormant while
        // tests configure its fields.
        return Scene.Object(name, tag, prefabs);
    }

    static void AddPool(GameObject prefab, int size)
    {
        // The pool's tag is the prefab's name, so SpawnObjectFromPool("Bullet") finds it. Clones
        // get Unity's "(Clone)" suffix, which Active counts on.
        Object.FindObjectOfType<ObjectPooling>().pools.Add(new ObjectPooling.Pool { tag = prefab.name, prefab = prefab, size = size });
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
    static GameObject Child(string name, Component parent) { return Scene.Object(name, "Untagged", parent.transform); }
    static ObjTrackerCollision Tracker => Object.FindObjectOfType<ObjTrackerCollision>();
    /// <summary>
    /// FindObjectsOfType skips inactive objects by default, so this counts only live clones. Pooled
    /// objects that are switched off are not counted.
    /// </summary>
    static int Active(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }
    /// <summary>
    /// Looks through every event recorded as posted to the sound engine since the level loaded. It
    /// does not check how often an event was posted.
    /// </summary>
    static bool Posted(string name) { return AkSoundEngine.Posted.Any(p => p.Event == name); }

    // Something with a collider and a tag, touching what it is sent to.
    static GameObject Touching(string tag) { GameObject go = Scene.Object(tag, tag); Add<BoxCollider>(go); return go; }

    // A level scene as Scene.LoadLevel builds it, with the player's bullets (and sparks) in the pool.
    static Player Level(int index, System.Action more)
    {
        // The setup runs inside the level load, so the bullet pool and boss exist before the first
        // frame runs.
        return Scene.LoadLevel(index, () =>
        {
            Player p = Object.FindObjectOfType<Player>();
            // The high base health keeps the player alive through every boss attack that the tests
            // let land.
            p.baseHealth = 1000; p.baseMovementSpeed = 10;
            GameObject bullet = Prefab("Bullet", "PlayerBullet");
            Add<Rigidbody>(bullet).useGravity = false;
            Add<SphereCollider>(bullet);
            Shoot shoot = Add<Shoot>(bullet);
            // The sparks prefab gets its own pool of 5 as well, next to the bullet pool of 20.
            shoot.sparks = Prefab("Sparks"); shoot.destroyTimer = 3;
            AddPool(bullet, 20);
            AddPool(shoot.sparks, 5);
            // This is set for every level, so killing any boss should update the tracker's
            // bossCount text. Several tests assert that it reads "1".
            Tracker.bossesDefeated = true;
            // Lets the caller add its boss after the shared bullet setup.
            more();
        });
    }

    // A bullet fired by the player (handed out by the pool) with the player's damage.
    static GameObject Fire(Player player, float damage)
    {
        // The damage goes on the player, not on the bullet. The bullet spawns at the player's
        // position, parented to the player.
        player.damage = damage;
        return ObjectPooling.instance.SpawnObjectFromPool("Bullet", player.transform.position, Quaternion.identity, player.transform);
    }

    // A segmented boss bar: one image per segment.
    static List<Image> Bar(GameObject parent, int segments)
    {
        // Builds images Segment0..SegmentN-1 under the given parent. Each boss manager's healthBar
        // list is replaced by these, and the tests read fillAmount and Count from it.
        return Enumerable.Range(0, segments).Select(i => Scene.Make<Image>("Segment" + i, "Untagged", parent.transform)).ToList();
    }

    static GameObject Zone(string name)
    {
        GameObject zone = Scene.Object(name);
        // The trigger collider lets a zone respond to Engine.TriggerEnter from the player.
        Add<BoxCollider>(zone).isTrigger = true;
        TomLaser laser = Add<TomLaser>(zone);
        // Each zone does 10 instant damage. TomsShotsHurtThePlayer counts on that 10 per hit.
        laser.isLethalZonesAttack = true; laser.deathTimer = 1; laser.InstantDamage = 10;
        // Zones start inactive; the test expects TOM to switch them on.
        zone.SetActive(false);
        return zone;
    }

    // TOM as level 25 holds it: five turning rings under the boss, each with a hit box and its ring bullets; the
    // lethal zones, walls, a generator, the laser and the end credits.
    static TOMFSM Tom()
    {
        TOMFSM tom = Scene.Make<TOMFSM>("TOM");
        // Builds five rings whose health grows with the index: ring 0 (the core) has 100 and ring
        // 4 has 500. The tests fight them from ring 4 down to ring 0.
        tom.rings = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject ring = Child("Ring" + i, tom);
            simplerrotate spin = Add<simplerrotate>(ring);
            spin.axis = new Vector3(0, 15, 0); spin.speed = 1;
            // Every ring has a hit box child named "Hitbox", which HitRing finds by that name.
            Add<BoxCollider>(Child("Hitbox", ring.transform)).gameObject.AddComponent<TOMHitbox>();
            GameObject bullets = Child("Bullets", ring.transform);
            Add<ParticleSystem>(bullets);
            Add<TOMShoot>(bullets).bulletDamage = 5;
            // Each ring's ring bullets are one particle object whose TOMShoot does 5 damage. The
            // test reads bulletParticles[0].activeSelf to tell which ring is firing.
            return new MultiDimensionalInt { ring = ring, health = 100 * (i + 1), bulletParticles = new[] { bullets } };
        }).ToArray();
        // Ring 3 alone gets a simplerotate at speed 1. TomPhasesFollowTheRingsAndTheirHealth
        // expects that speed to become 2.
        Add<simplerotate>(tom.rings[3].ring).speed = 1;
        tom.topLeftBottomRight = new[] { Zone("TL"), Zone("BR") };
        tom.topRightBottomLeft = new[] { Zone("TR"), Zone("BL") };
        tom.generators = new[] { Scene.Object("Generator") };
        tom.generators[0].SetActive(false);
        tom.wallsToDissappear = new[] { Scene.Object("Wall1"), Scene.Object("Wall2") };
        tom.EndCredits = Scene.Object("EndCredits");
        tom.EndCredits.SetActive(false);
        tom.deathExplosion = Prefab("DeathExplosion"); tom.tomLaser = Prefab("TomLaser");
        Add<MeshCollider>(tom.tomLaser);
        // The laser prefab's TomLaser is flagged as a laser, so it is told apart from the zone
        // TomLasers.
        Add<TomLaser>(tom.tomLaser).isLaser = true; tom.tomLaser.GetComponent<TomLaser>().deathTimer = 1;
        tom.spawners = new EnemySpawner[0]; tom.idleDuration = 0.5f; tom.lethalAttackCountdown = 3;
        tom.laserStateDuration = 5; tom.p1WallTimer = 1; tom.wallDelay = 0.2f; tom.InvincibilityCountdown = 2;
        // A chained assignment, so all three timers are 1 second.
        tom.bulletHellCountdown = tom.bulletHellDuration = tom.ringRotateSwitchTimer = 1;
        return tom;
    }

    static void HitRing(TOMFSM tom, Player player, int ring, float damage)
    {
        // Fires a fresh pooled bullet with the given damage and sends it into the ring's hit box
        // as a trigger.
        Engine.TriggerEnter(tom.rings[ring].ring.transform.Find("Hitbox").gameObject, Fire(player, damage));
    }

    [Fact]
    public void TomRingsDieInTurnAndTheLastOneBeatsTheGame()
    {
        TOMFSM tom = null;
        // tom is assigned inside the load callback, so it is only non-null once Level returns.
        Player player = Level(25, () => tom = Tom());
        SaveGame save = SaveGame.instance;
        JsonStatsManager data = JsonStatsManager.instance;
        // Records levelsBeaten before the fight, so the final check can expect exactly one more.
        int beaten = data.returnFile().levelsBeaten;
        Engine.Run(1);
        // After 1 second only ring 4's bullets are expected to be on, which is Phase_1.
        Assert.True(tom.rings[4].bulletParticles[0].activeSelf);
        for (int r = 4; r >= 0; r--)
        {
            GameObject ring = tom.rings[r].ring;
            // Damage equal to the ring's health: 500 for ring 4, down to 100 for the core, so each
            // single shot should kill.
            HitRing(tom, player, r, tom.rings[r].health);
            // Unity destroys objects at the end of a frame, so one frame must pass before the
            // destroyed ring compares equal to null.
            Engine.Frame();
            // Rings 4 to 1 must be destroyed; the core (ring 0) may stay, because its death ends
            // the game instead.
            Assert.True(ring == null || r == 0);
            Engine.Run(0.1f);
        }
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.True(Posted("Play_OBJSound"));
        // Four seconds are given for the end credits to appear after the core falls.
        Engine.Run(4);
        Assert.True(tom.EndCredits.activeSelf);
        // The test expects index 24 of levelsDone to be set for build index 25.
        Assert.True(save.levelsDone[24]);
        Assert.Equal(beaten + 1, data.returnFile().levelsBeaten);
        Assert.Superset(new HashSet<string> { "Achievement_06", "Achievement_18", "Achievement_20" }, SteamUserStats.Achievements);
        // Waits up to 6 seconds for the scene with build index 1 to load. The time-scale check
        // then expects time to run normally again.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 6));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TomPhasesFollowTheRingsAndTheirHealth()
    {
        TOMFSM tom = null;
        Player player = Level(25, () => tom = Tom());
        // The player sits straight along +z from TOM, so rings turned toward the player face
        // Vector3.forward. The angle check below relies on this.
        tom.transform.position = new Vector3(10, 0, 0); player.transform.position = new Vector3(10, 0, 20);
        Engine.Run(1);
        // Ring4 (Phase_1): below half of its own health the walls go, one at a time.
        HitRing(tom, player, 4, 260);
        Engine.Run(1.5f);
        Assert.Single(tom.wallsToDissappear, w => !w.activeSelf);
        // Phase_1 leads to the laser: the rings turn toward the player before it comes out.
        Assert.True(Engine.RunUntil(() => tom.rings[0].ring.transform.Find("TomLaser(Clone)") != null, 20));
        Assert.True(Vector3.Angle(tom.rings[1].ring.transform.forward, Vector3.forward) < 5);
        // Ring3 (Phase_2): its ring bullets; below half of its own health the generators come on, ring 4 spins faster.
        HitRing(tom, player, 4, 1000);
        Engine.Run(1);
        Assert.True(tom.rings[3].bulletParticles[0].activeSelf);
        // The generator must still be off before ring 3 drops below half; otherwise the next check
        // would prove nothing.
        Assert.False(tom.generators[0].activeSelf);
        // 210 damage leaves ring 3 with 190 of its 400, under half (200).
        HitRing(tom, player, 3, 210);
        Engine.Frame();
        Assert.True(tom.generators[0].activeSelf);
        Assert.Equal(2, tom.rings[3].ring.GetComponent<simplerotate>().speed);
        // Its lethal attacks light one pair of zones at a time.
        bool first = false, second = false;
        // About 900 frames of watching: one zone from each pair must light at some point, and
        // never both together.
        for (int i = 0; i < 900; i++)
        {
            Engine.Frame();
            bool a = tom.topLeftBottomRight[0].activeSelf, b = tom.topRightBottomLeft[1].activeSelf;
            Assert.False(a && b);
            first |= a;
            second |= b;
        }
        Assert.True(first && second);
        // Ring2 (Phase_3) and Ring1 (Phase_4): their own ring bullets.
        for (int r = 3; r >= 2; r--)
        {
            // Kills ring 3, then ring 2; each death should turn on the next lower ring's bullets.
            HitRing(tom, player, r, 1000);
            Engine.Run(1);
            Assert.True(tom.rings[r - 1].bulletParticles[0].activeSelf);
        }
        // Core (Phase_5): invincible for its countdown, then hurt.
        HitRing(tom, player, 1, 1000);
        Engine.Run(1);
        // The core is hit during its invincibility, so no fifth explosion is expected. Four
        // explosions remain, one per ring already killed.
        HitRing(tom, player, 0, 1000);
        Engine.Frame();
        Assert.Equal(4, Active("DeathExplosion(Clone)"));
        // Waits out the 2-second InvincibilityCountdown, so the next hit lands and adds the fifth
        // explosion.
        Engine.Run(2);
        HitRing(tom, player, 0, 1000);
        Engine.Frame();
        Assert.Equal(5, Active("DeathExplosion(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TomsShotsHurtThePlayer()
    {
        TOMFSM tom = null;
        Player player = Level(25, () =>
        {
            tom = Tom();
            GameObject shot = Prefab("TOM Bullet");
            Add<SphereCollider>(shot).isTrigger = true;
            Add<TOMTripleFire>(shot);
            AddPool(shot, 3);
        });
        Engine.Run(1);
        // With the shield at 0, damage goes straight to currentHealth, so exact amounts can be
        // asserted.
        player.shield = 0;
        float health = player.currentHealth;
        // Ring bullets (particle collisions), on in Phase_1.
        tom.rings[4].bulletParticles[0].SendMessage("OnParticleCollision", player.gameObject);
        Assert.Equal(health - 5, player.currentHealth);
        // A pooled triple-fire bullet.
        GameObject shot = ObjectPooling.instance.SpawnObjectFromPool("TOM Bullet", Vector3.zero, Quaternion.identity, tom.transform);
        Engine.TriggerEnter(shot, player.gameObject);
        Assert.Equal(health - 35, player.currentHealth);
        Assert.False(shot.activeSelf);
        // A lethal zone over the player hurts each time the physics engine finds its collider turned live at a step.
        GameObject zone = tom.topLeftBottomRight[0];
        BoxCollider box = zone.GetComponent<BoxCollider>();
        // Runs after every physics step and sends one trigger each time the zone's collider goes
        // from disabled to enabled, as physics would on entry. The for-increment updates was only
        // after each check.
        IEnumerator Steps()
        {
            for (bool was = false; ; was = box.enabled)
            {
                yield return new WaitForFixedUpdate();
                if (box.enabled && !was) Engine.TriggerEnter(zone, player.gameObject);
            }
        }
        // Runs on the player, which stays alive the whole test. The zone object may switch itself
        // off.
        player.StartCoroutine(Steps());
        zone.SetActive(true);
        Engine.Run(5.5f);
        // 85 = 5 from the ring bullet + 30 from the shot + five zone hits of 10 each in 5.5
        // seconds.
        Assert.Equal(health - 85, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossZoneMovesTheCameraToTheBossView()
    {
        BossCamera zone = null;
        Player player = Level(25, () =>
        {
            zone = Scene.Wire(Scene.Make<BossCamera>("BossZone")); Add<BoxCollider>(zone.gameObject).isTrigger = true;
            // The camera target sits at (0,40,-10); the tagged player camera is expected to move
            // exactly there.
            zone.camPosition.transform.position = new Vector3(0, 40, -10);
        });
        // The camera target must start inactive; entering the zone is what turns it on.
        Assert.False(zone.camPosition.activeSelf);
        Engine.TriggerEnter(zone.gameObject, player.gameObject);
        Engine.Frame();
        Assert.True(zone.camPosition.activeSelf);
        Assert.Equal(new Vector3(0, 40, -10), GameObject.FindGameObjectWithTag("PlayerCamera").transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    // XMan as his level holds him: a gun with its line renderer, a move point, hit box, bar, the dialogue box and a
    // spawner to clean up.
    static XManFSM XMan()
    {
        XManFSM x = Scene.Make<XManFSM>("XMan");
        // Idle lasts 0.5 seconds, so XManMovesShootsLasersAndDiesOnce expects him still at the
        // origin at 0.4 seconds and moving by 0.6 seconds.
        x.maxHealth = 300; x.moveSpeed = 5; x.attackSpeed = 1; x.idleTimer = 0.5f;
        x.shootBullets = x.shootLasers = true;
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        x.laserLength = 50; x.laserDamage = 2; x.bullet = Prefab("Xman Bullet"); x.bullet.layer = 2;
        Add<Rigidbody>(x.bullet).useGravity = false; Add<SphereCollider>(x.bullet).isTrigger = true;
        // Each bullet does 10 damage; the test asserts exactly that drop.
        Add<XManShoot>(x.bullet).bulletDamage = 10;
        AddPool(x.bullet, 6);
        x.shootPos = new[] { Child("Gun", x) };
        // The gun sits 1 unit in front of XMan along z.
        x.shootPos[0].transform.localPosition = new Vector3(0, 0, 1);
        // The line renderer starts disabled; the test expects it on only while the laser fires.
        Add<LineRenderer>(x.shootPos[0]).enabled = false;
        x.movePoints = new[] { Scene.Object("MovePoint") };
        // The move point at z=-20 is why the test expects his z to turn negative.
        x.movePoints[0].transform.position = new Vector3(0, 0, -20); x.deathExplosion = Prefab("XManExplosion");
        // The dialogue box collider starts off; the test expects his death to enable it.
        x.DialogueBox = Scene.Object("DialogueBox"); Add<BoxCollider>(x.DialogueBox).enabled = false;
        x.Spawners.Add(Scene.Object("Spawner"));
        Add<BoxCollider>(Child("Hitbox", x)).gameObject.AddComponent<xManHitBox>();
        XManHPManager hp = Scene.Wire(Add<XManHPManager>(x.gameObject));
        hp.healthBar = Bar(hp.hpbar, 3);
        return x;
    }

    [Fact]
    public void XManMovesShootsLasersAndDiesOnce()
    {
        XManFSM x = null;
        Player player = Level(5, () => x = XMan());
        // The player sits at z=10, in front of XMan, so his shots must travel +z.
        player.transform.position = new Vector3(0, 0, 10); player.shield = 0;
        float health = player.currentHealth;
        XManHPManager hp = x.GetComponent<XManHPManager>();
        LineRenderer beam = x.shootPos[0].GetComponent<LineRenderer>();
        Engine.Run(0.4f);
        Assert.Equal(Vector3.zero, x.transform.position);
        // Moves, then shoots: a pooled bullet from the gun and the laser, which hits the player while it lasts.
        Engine.Run(0.2f);
        Assert.True(x.transform.position.z < 0);
        // Single() also asserts that exactly one XMan bullet exists at this point.
        GameObject shot = Object.FindObjectsOfType<XManShoot>().Single().gameObject;
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(beam.enabled);
        // The beam's end is expected at z 9.5, compared to 3 decimals.
        Assert.Equal(9.5f, beam.GetPosition(1).z, 3);
        Assert.True(player.currentHealth < health);
        // After a further 0.3 seconds the laser should be over.
        Engine.Run(0.3f);
        Assert.False(beam.enabled);
        health = player.currentHealth;
        Engine.TriggerEnter(shot, player.gameObject);
        Assert.Equal(health - 10, player.currentHealth);
        // Player bullets hurt him; the bar shows it in 125-point segments.
        GameObject hitbox = x.transform.Find("Hitbox").gameObject;
        Engine.CollisionEnter(hitbox, Fire(player, 100));
        Engine.Frame();
        Assert.Equal(2, hp.healthBar.Count);
        Assert.Equal(0.6f, hp.healthBar[1].fillAmount, 3);
        // Death: counted once, the dialogue box opens, spawners stop, one explosion, gone.
        Engine.CollisionEnter(hitbox, Fire(player, 200));
        Engine.CollisionEnter(hitbox, Fire(player, 200));
        Engine.Frames(3);
        Assert.True(x.DialogueBox.GetComponent<BoxCollider>().enabled);
        Assert.False(x.Spawners[0].activeSelf);
        Engine.Run(0.6f);
        // 0.6 seconds after death, XMan must be destroyed.
        Assert.True(x == null);
        Assert.Equal(1, Active("XManExplosion(Clone)"));
        // bossesCurrent must be exactly 1 even though two killing hits landed.
        Assert.Equal(1, Tracker.bossesCurrent);
        Assert.Empty(Engine.Exceptions);
    }

    // A pooled mob, as the enemy prefabs hold it.
    static GameObject Mob(string name)
    {
        // Tagged Tier1, with a NavMeshAgent and a BaseMobScript of 10 health. Six are pooled,
        // enough for three crates with two spawn points each.
        GameObject prefab = Prefab(name, "Tier1");
        Add<UnityEngine.AI.NavMeshAgent>(prefab);
        Scene.Wire(Add<BaseMobScript>(prefab)).maxHealth = 10;
        AddPool(prefab, 6);
        return prefab;
    }

    // The Copier as its level holds it: animator, renderer and materials, six drop points, the crate prefab (a
    // ContainerSpawner sending pooled mobs), its bar; a floor tile that falls.
    static CopierFSM Copier()
    {
        CopierFSM c = Scene.Make<CopierFSM>("Copier", "Copier");
        Add<Rigidbody>(c.gameObject).useGravity = false; Add<BoxCollider>(c.gameObject).isTrigger = true;
        Add<CopierHitBoxScript>(c.gameObject);
        c.maxHealth = 2000; c.idleTimer = c.chaseTimer = c.enrageTimer = 1;
        c.spawnDelay = 0.4f; c.spawnToIdleCountDown = 0.3f;
        c.chargeWindUpTime = c.timeInCharge = c.chargeCooldown = 0.5f; c.chargeSpeed = c.chargeHitForce = 10;
        c.collisionDamage = 20;
        // Two separate materials, so the tests can tell by reference which one the renderer holds.
        c.CopierMat = new[] { new Material((Shader)null), new Material((Shader)null) };
        c.deathExplosion = Prefab("CopierExplosion");
        Scene.Wire(c);
        c.spawnPoints = Enumerable.Range(0, 6).Select(i => Child("Drop" + i, c)).ToArray();
        // The six drop points lie on z=30 at x = 0, 10, ..., 50.
        for (int i = 0; i < 6; i++) c.spawnPoints[i].transform.position = new Vector3(10 * i, 0, 30);
        c.copierPosToSpawnTo = new[] { Scene.Object("Home").transform };
        // The Copier's home spot, (0,0,40), is where the test expects it after dropping.
        c.copierPosToSpawnTo[0].position = new Vector3(0, 0, 40);
        ContainerSpawner crate = Add<ContainerSpawner>(Prefab("Crate"));
        // A crate has 100 health and a 5-second spawn interval. A 40-point hit should leave its
        // bar at 0.6.
        Add<BoxCollider>(crate.gameObject).isTrigger = true; crate.maxHealth = 100; crate.timeBetweenSpawns = 5;
        crate.spawnParticleLifetime = 0.5f;
        crate.enemies = new[] { Mob("Shell") };
        AddPool(crate.spawnParticleEffect = Prefab("SpawnFX"), 6); AddPool(crate.deathVFX = Prefab("CrateFX"), 3);
        // Two spawn points per crate, so each crate wave is two mobs.
        Scene.Wire(crate).spawnPos = new[] { Child("Spawn1", crate), Child("Spawn2", crate) };
        c.crate = crate.gameObject;
        XCopierManager hp = Scene.Wire(Add<XCopierManager>(c.gameObject));
        hp.healthBar = Bar(hp.hpbar, 2);
        GameObject tile = Scene.Object("Tile");
        tile.transform.position = new Vector3(0, 0, 20);
        // The slab is kinematic; the test expects it to drop below y 0 when the tile falls, and
        // then to return.
        Add<Rigidbody>(Child("Slab", tile.transform)).isKinematic = true;
        // The FallOff collider starts disabled; the test expects the fall to enable it.
        Add<BoxCollider>(Child("FallOff", tile.transform)).enabled = false;
        // The tile's own trigger is what the Copier's "CopierCol" collider touches.
        Add<BoxCollider>(tile).isTrigger = true;
        Add<CopierTile>(tile);
        return c;
    }

    [Fact]
    public void CopierDropsChasesEnragesAndCharges()
    {
        CopierFSM c = null;
        Level(16, () => c = Copier());
        // "Tile/Slab" finds the slab through its path under the tile.
        GameObject tile = GameObject.Find("Tile"), slab = GameObject.Find("Tile/Slab");
        Assert.True(c.CargoAnim.GetBool("Idle") && Posted("CopierIdle"));
        // Drop: the Copier hops to three drop points, a crate at each.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Chase, 5));
        // Three distinct positions means three crates at three different drop points.
        Assert.Equal(3, Object.FindObjectsOfType<ContainerSpawner>().Select(k => k.transform.position).Distinct().Count());
        Assert.True(Posted("CopierDrop"));
        // The Copier's own count of live crates must match the three dropped.
        Assert.Equal(3, c.containerAliveCount);
        Assert.Equal(new Vector3(0, 0, 40), c.transform.position);
        // Chase: after the player.
        Engine.Frames(2);
        Assert.True(c.CargoAnim.GetBool("Chase") && Posted("CopierChase"));
        // The player is at lower z than the Copier, so a chase means negative z velocity.
        Assert.True(c.GetComponent<Rigidbody>().velocity.z < 0);
        // Enrage: its look, and a floor tile touched by it falls.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Enrage, 2));
        Engine.Frame();
        Assert.Same(c.CopierMat[0], c.CopierRenderer.sharedMaterial);
        Engine.TriggerEnter(tile, Touching("CopierCol"));
        Engine.Run(0.6f);
        Assert.True(slab.transform.position.y < 0);
        Assert.True(tile.transform.Find("FallOff").GetComponent<BoxCollider>().enabled);
        // Charge: calm look, the tile back in place; with crates alive the next Drop charges again.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Charge, 2));
        // Two frames let the Charge state swap the material and restore the tile.
        Engine.Frames(2);
        Assert.Same(c.CopierMat[1], c.CopierRenderer.sharedMaterial);
        Assert.Equal(tile.transform.position, slab.transform.position);
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Drop, 3));
        Assert.True(Posted("CopierChargeStop"));
        Engine.Frame();
        // With crates still alive, the next Drop should turn straight back into Charge within one
        // frame.
        Assert.Equal(CopierFSM.State.Charge, c.currentState);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CopierCratesSendWavesItsRamHurtsAndItDiesOnce()
    {
        CopierFSM c = null;
        Player player = Level(16, () => c = Copier());
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Chase, 5));
        ContainerSpawner[] crates = Object.FindObjectsOfType<ContainerSpawner>();
        // Each crate sends a wave of pooled mobs, one per spawn point.
        Engine.Run(0.5f);
        // Three crates with two spawn points each give six Shell clones.
        Assert.Equal(6, Active("Shell(Clone)"));
        // Shots wear a crate down (its bar shows it) until it dies; the Copier's front crushes one at once.
        Engine.TriggerEnter(crates[0].gameObject, Fire(player, 40));
        Engine.Frame();
        // 40 of 100 damage leaves 60, so the fill is 0.6.
        Assert.Equal(0.6f, crates[0].HealthImage.fillAmount, 3);
        // 60 more brings the crate to 0; two frames let it die and be destroyed.
        Engine.TriggerEnter(crates[0].gameObject, Fire(player, 60));
        Engine.Frames(2);
        Assert.True(crates[0] == null);
        Assert.Equal(2, c.containerAliveCount);
        // A collider tagged CopierFront destroys a crate in one contact.
        Engine.TriggerEnter(crates[1].gameObject, Touching("CopierFront"));
        Engine.TriggerEnter(crates[2].gameObject, Touching("CopierFront"));
        Engine.Frame();
        Assert.Equal(0, c.containerAliveCount);
        // One death effect per crate, whether it was shot or crushed.
        Assert.Equal(3, Active("CrateFX(Clone)"));
        // With no crate left, the next Drop drops three new ones.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<ContainerSpawner>().Length == 3, 10));
        // Its ram hurts and pushes the player; shots show on its bar; it dies once, counted.
        player.shield = 0;
        float health = player.currentHealth;
        // The Copier is placed 5 units further along z than the player, so the ram should push the
        // player toward negative z.
        c.transform.position = player.transform.position + new Vector3(0, 0, 5);
        Engine.TriggerEnter(c.gameObject, player.gameObject);
        // The ram does collisionDamage, which is 20.
        Assert.Equal(health - 20, player.currentHealth);
        Assert.True(player.MyRb.velocity.z < 0);
        Engine.TriggerEnter(c.gameObject, Fire(player, 500));
        Engine.Frame();
        // 500 of 2000 health is gone. With two segments of 1000, the second segment is half full.
        Assert.Equal(0.5f, c.GetComponent<XCopierManager>().healthBar[1].fillAmount, 3);
        // The remaining 1500 kills the Copier.
        Engine.TriggerEnter(c.gameObject, Fire(player, 1500));
        Engine.Run(1);
        Assert.True(c == null);
        Assert.Equal(1, Active("CopierExplosion(Clone)"));
        Assert.Equal("1", Tracker.bossCount.text);
        // Exactly one posting of Play_OBJSound shows the death was handled once.
        Assert.Single(AkSoundEngine.Posted, p => p.Event == "Play_OBJSound");
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject[] Areas(string name, int count, bool laser)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject area = Scene.Object(name + i);
            // Laser areas get mesh colliders; the others get box colliders.
            if (laser) Add<MeshCollider>(area); else Add<BoxCollider>(area);
            HardDriveSnap snap = Add<HardDriveSnap>(area);
            // Every area does 25 instant damage and has a 2-second death timer; the flags tell
            // laser areas from lethal zones.
            snap.isLaser = laser; snap.isLethalZonesAttack = !laser; snap.deathTimer = 2; snap.InstantDamage = 25;
            area.SetActive(false);
            return area;
        }).ToArray();
    }

    // HardDrive as its level holds it: its attack areas, spin vortex (off), centre, barriers, hit box and bar.
    static HardDriveFSM HardDrive()
    {
        HardDriveFSM h = Scene.Make<HardDriveFSM>("HardDrive");
        // 6000 health over three segments of 2000 each.
        h.maxHealth = 6000; h.SpinTimer = h.LaserTimer = 2; h.ShotgunTimer = h.BarrierTimer = 4;
        h.SpreadTimer = h.CenterTimer = 1;
        // Starting in Shotgun decides the order of sounds and areas the cycle test expects.
        h.OuterTimer = 7; h.startState = HardDriveFSM.State.Shotgun; h.ShotgunAreas = Areas("Shotgun", 3, false);
        h.LaserAreas = Areas("Laser", 6, true); h.SpreadAreas = Areas("Spread", 4, false);
        // SpinOrbit gets a VortexialOrbital, whose speed the tests read.
        Add<VortexialOrbital>(Scene.Wire(h).SpinOrbit);
        h.SpinOrbit.SetActive(false);
        Add<BoxCollider>(Child("Hitbox", h)).gameObject.AddComponent<HardDriveHitBox>();
        HardDriveManager hp = Scene.Wire(Add<HardDriveManager>(h.gameObject));
        hp.healthBar = Bar(hp.hpbar, 3);
        return h;
    }

    [Fact]
    public void HardDriveRunsItsCycleFromItsStartState()
    {
        HardDriveFSM h = null;
        Level(19, () => h = HardDrive());
        // The opening Shotgun state is expected to post HardDrive1 and to light one to three of
        // its three areas.
        Assert.True(Posted("HardDrive1"));
        Assert.False(h.SpinOrbit.activeSelf);
        Assert.InRange(h.ShotgunAreas.Count(a => a.activeSelf), 1, 3);
        Engine.Run(3.1f);
        Assert.DoesNotContain(h.ShotgunAreas, a => a.activeSelf);
        // After the shotgun areas go off, the laser state's sound HardDrive3 should follow within
        // a second.
        Assert.True(Engine.RunUntil(() => Posted("HardDrive3"), 1));
        Engine.Frame();
        Assert.Contains(h.LaserAreas, a => a.activeSelf);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive4"), 3));
        Assert.DoesNotContain(h.LaserAreas, a => a.activeSelf);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive2"), 2));
        // During the HardDrive2 state the damaging centre is expected at a height of 1.62.
        Assert.Equal(1.62f, h.damagingCenter.transform.position.y, 3);
        Assert.True(Engine.RunUntil(() => h.SpinOrbit.activeSelf, 2));
        Assert.DoesNotContain(h.SpreadAreas, a => a.activeSelf);
        // At full health the vortex turns at 0.6.
        Assert.Equal(0.6f, h.SpinOrbit.GetComponent<VortexialOrbital>().speed, 3);
        Assert.True(Engine.RunUntil(() => !h.SpinOrbit.activeSelf, 3));
        // Both sounds must have been posted by the time the vortex switches off.
        Assert.True(Posted("HardDrive6") && Posted("HardDrive5"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HardDriveHurtsTakesShotsOnItsBarAndDies()
    {
        HardDriveFSM h = null;
        Player player = Level(19, () => h = HardDrive());
        player.shield = 0;
        float health = player.currentHealth;
        // A shotgun area is live for the last 0.95 s of its cycle.
        GameObject area = h.ShotgunAreas.First(a => a.activeSelf);
        Assert.False(area.GetComponent<BoxCollider>().enabled);
        Engine.Run(1.1f);
        Assert.True(area.GetComponent<BoxCollider>().enabled);
        // A live shotgun area does its 25 to the player.
        Engine.TriggerEnter(area, player.gameObject);
        Assert.Equal(health - 25, player.currentHealth);
        Animator anim = Add<Animator>(h.gameObject);
        // Runs the idle behaviour's state-machine entry directly on a new Animator. It is expected
        // to pick IdleAnimID 0, 1 or 2.
        ScriptableObject.CreateInstance<BehaviorAnimHardDrive>().OnStateMachineEnter(anim, 0);
        Assert.InRange(anim.GetInteger("IdleAnimID"), 0, 2);
        HardDriveManager hp = h.GetComponent<HardDriveManager>();
        GameObject hitbox = h.transform.Find("Hitbox").gameObject;
        // 5400 of 6000 leaves 600: one segment of 2000 remains, at 0.3, and 600 is below a fifth
        // (1200).
        Engine.CollisionEnter(hitbox, Fire(player, 5400));
        Engine.Frame();
        Assert.Single(hp.healthBar);
        Assert.Equal(0.3f, hp.healthBar[0].fillAmount, 3);
        // Below a fifth its spin runs faster and stays on through the cycle.
        Assert.True(Engine.RunUntil(() => h.SpinOrbit.activeSelf, 10));
        // Below a fifth of its health the vortex turns at 0.825 instead of 0.6.
        Assert.Equal(0.825f, h.SpinOrbit.GetComponent<VortexialOrbital>().speed, 3);
        Assert.True(Engine.RunUntil(() => h.ShotgunAreas.Any(a => a.activeSelf), 3));
        Assert.True(h.SpinOrbit.activeSelf);
        // The last 600 kills HardDrive.
        Engine.CollisionEnter(hitbox, Fire(player, 600));
        Engine.Frames(2);
        Assert.True(h == null);
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.True(Posted("Play_OBJSound"));
        Assert.Empty(Engine.Exceptions);
    }

    // The DataWall as its level holds it: seven firing positions, the bullet particle systems timing them, hit box, bar.
    static DataWallFSM DataWall()
    {
        DataWallFSM d = Scene.Make<DataWallFSM>("DataWall");
        d.health = 7500; d.idleTimer = 0.5f;
        d.firingPositions = Enumerable.Range(0, 7).Select(i => Child("Fire" + i, d)).ToArray();
        // Each value sets a particle system's duration plus its 0.5-second lifetime, and this
        // total is how long one firing turn lasts.
        d.vfxBullets = new[] { 2f, 1, 1, 1, 0, 3 }.Select((length, i) =>
        {
            ParticleSystem ps = Scene.Make<ParticleSystem>("Bullets" + i);
            ParticleSystem.MainModule main = ps.main;
            main.startLifetime = 0.5f; main.duration = length - 0.5f;
            return ps;
        }).ToArray();
        Add<BoxCollider>(Child("Hitbox", d)).gameObject.AddComponent<DataWallHitBox>();
        DataWalHPManager hp = Scene.Wire(Add<DataWalHPManager>(d.gameObject));
        hp.healthBar = Bar(hp.hpbar, 3);
        return d;
    }

    [Fact]
    public void DataWallFiresInTurnTimedByItsParticlesAndDies()
    {
        DataWallFSM d = null;
        Player player = Level(28, () => d = DataWall());
        // Encodes which of the seven firing positions are on, as a string of 1s and 0s, with
        // position 0 first.
        string On() { return string.Concat(d.firingPositions.Select(f => f.activeSelf ? "1" : "0")); }
        // Waits add up to checks at 0.3, 1.5, 3.0, 4.0, 5.0, 6.5 and 9.0 seconds. At 9.0 the cycle
        // is back at position 0.
        var expected = new[] { (0.3f, "0000000"), (1.2f, "1000000"), (1.5f, "0100000"), (1, "0010000"), (1, "0001100"), (1.5f, "0000011"), (2.5f, "1000000") };
        foreach (var (wait, on) in expected)
        {
            Engine.Run(wait);
            Assert.Equal(on, On());
        }
        GameObject hitbox = d.transform.Find("Hitbox").gameObject;
        // 1250 of 7500 leaves 6250. The top segment of 2500 then has 1250 left, so it shows 0.5.
        Engine.CollisionEnter(hitbox, Fire(player, 1250));
        Engine.Frame();
        Assert.Equal(0.5f, d.GetComponent<DataWalHPManager>().healthBar[2].fillAmount, 3);
        // Exactly the remaining 6250 kills the DataWall.
        Engine.CollisionEnter(hitbox, Fire(player, 6250));
        Engine.Frames(2);
        Assert.True(d == null);
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.True(Posted("Play_OBJSound"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WallsBreakAndCountAndFirewallBlocksFallToShots()
    {
        WallDestroyScript wall = null;
        WallBlockDeath firewall = null;
        Player player = Level(2, () =>
        {
            // With one wall in total, destroying this single wall counts every wall.
            Tracker.wallsDecimated = true; Tracker.wallsTotalNumber = 1;
            wall = Scene.Wire(Scene.Make<WallDestroyScript>("Wall"));
            Add<BoxCollider>(wall.gameObject);
            wall.maxHealth = 50;
            // The debris tile is expected to stay hidden until the wall breaks.
            wall.tiles.Add(Scene.Object("Debris"));
            firewall = Scene.Make<WallBlockDeath>("Firewall");
            for (int i = 0; i < 3; i++)
            {
                WallBlockScript block = Scene.Wire(Scene.Make<WallBlockScript>("Block" + i, "Untagged", firewall.transform));
                Add<BoxCollider>(block.gameObject).isTrigger = true;
                block.transform.position = new Vector3(0, 0, 10 + i);
                firewall.firewallBalls.Add(block.gameObject);
            }
        });
        Assert.False(wall.tiles[0].activeSelf);
        Engine.CollisionEnter(wall.gameObject, Fire(player, 30));
        // 50 - 30 leaves 20 in maxHealth. This asserts right after the collision, without a frame
        // passing.
        Assert.Equal(20, wall.maxHealth);
        Assert.Equal("30", wall.textmesh.text);
        // A second 30 takes the wall below zero.
        Engine.CollisionEnter(wall.gameObject, Fire(player, 30));
        Engine.Frames(2);
        Assert.True(wall == null);
        Assert.True(GameObject.Find("Debris").activeSelf);
        Assert.Equal("1", Tracker.wallCount.text);
        Assert.True(Posted("Play_OBJSound"));
        // The firewall's blocks keep in the player's way; a shot removes the block it hits.
        player.transform.position = new Vector3(5, 2, 0);
        Engine.Frames(5);
        GameObject hit = firewall.firewallBalls[1];
        // Block 1 keeps z 11 and takes the player's x=5 and y=2.
        Assert.Equal(new Vector3(5, 2, 11), hit.transform.position);
        Engine.TriggerEnter(hit, Fire(player, 10));
        Engine.Frame();
        Assert.True(hit == null);
        // The hit block must also leave firewallBalls, so only live blocks remain.
        Assert.Equal(2, firewall.firewallBalls.Count);
        Assert.All(firewall.firewallBalls, b => Assert.True(b != null));
        Assert.Empty(Engine.Exceptions);
    }
}
