using System.Linq;
using StandIn;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests : GameTest
{
    // A prefab: an asset outside the scene, so its scripts don't run; its clones are live.
    static Transform prefabs;
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        if (!prefabs) { prefabs = Scene.Object("Prefabs").transform; prefabs.gameObject.SetActive(false); }
        return Scene.Object(name, tag, prefabs);
    }

    // The player's bullet and its sparks in the pool, as every level holds them.
    static void BulletPool()
    {
        GameObject bullet = Prefab("Bullet", "PlayerBullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<Shoot>().sparks = Prefab("Sparks");
        bullet.GetComponent<Shoot>().destroyTimer = 3;
        AddPool(bullet, 20);
        AddPool(bullet.GetComponent<Shoot>().sparks, 5);
    }

    static void AddPool(GameObject prefab, int size)
    {
        Object.FindObjectOfType<ObjectPooling>().pools.Add(new ObjectPooling.Pool { tag = prefab.name, prefab = prefab, size = size });
    }

    // A bullet fired by the player (handed out by the pool) with the player's damage.
    static GameObject Fire(Player player, float damage)
    {
        player.damage = damage;
        return ObjectPooling.instance.SpawnObjectFromPool("Bullet", player.transform.position, Quaternion.identity, player.transform);
    }

    static GameObject Zone(string name, Transform parent)
    {
        GameObject zone = Scene.Object(name, "Untagged", parent);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        TomLaser laser = zone.AddComponent<TomLaser>();
        laser.isLethalZonesAttack = true;
        laser.deathTimer = 1;
        laser.InstantDamage = 10;
        zone.SetActive(false);
        return zone;
    }

    // TOM as level 25 holds it: five rings under the boss (each turning, with a hitbox and its ring bullets), the
    // lethal zones, walls, generators and a spawner.
    static TOMFSM Tom()
    {
        TOMFSM tom = Scene.Make<TOMFSM>("TOM");
        tom.rings = new MultiDimensionalInt[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject ring = Scene.Object("Ring" + i, "Untagged", tom.transform);
            ring.AddComponent<simplerrotate>().axis = new Vector3(0, 15, 0);
            ring.GetComponent<simplerrotate>().speed = 1;
            Scene.Make<TOMHitbox>("Hitbox", "Untagged", ring.transform).gameObject.AddComponent<BoxCollider>().isTrigger = true;
            GameObject bullets = Scene.Object("Bullets", "Untagged", ring.transform);
            bullets.AddComponent<ParticleSystem>();
            bullets.AddComponent<TOMShoot>().bulletDamage = 5;
            tom.rings[i] = new MultiDimensionalInt { ring = ring, health = 100 * (i + 1), bulletParticles = new[] { bullets } };
        }
        tom.rings[3].ring.AddComponent<simplerotate>().speed = 1;
        Transform arena = Scene.Object("Arena").transform;
        tom.topLeftBottomRight = new[] { Zone("TL", arena), Zone("BR", arena) };
        tom.topRightBottomLeft = new[] { Zone("TR", arena), Zone("BL", arena) };
        tom.generators = new[] { Scene.Object("Generator", "Untagged", arena) };
        tom.generators[0].SetActive(false);
        tom.wallsToDissappear = new[] { Scene.Object("Wall1", "Untagged", arena), Scene.Object("Wall2", "Untagged", arena) };
        tom.EndCredits = Scene.Object("EndCredits", "Untagged", arena);
        tom.EndCredits.SetActive(false);
        tom.deathExplosion = Prefab("DeathExplosion");
        GameObject laser = Prefab("TomLaser");
        laser.AddComponent<MeshCollider>();
        laser.AddComponent<TomLaser>().isLaser = true;
        laser.GetComponent<TomLaser>().deathTimer = 1;
        tom.tomLaser = laser;
        tom.spawners = new EnemySpawner[0];
        tom.idleDuration = 0.5f;
        tom.lethalAttackCountdown = 3;
        tom.laserStateDuration = 5;
        tom.p1WallTimer = 1;
        tom.wallDelay = 0.2f;
        tom.InvincibilityCountdown = 2;
        tom.bulletHellCountdown = 1;
        tom.bulletHellDuration = 1;
        tom.ringRotateSwitchTimer = 1;
        return tom;
    }

    // A level scene as Scene.LoadLevel builds it, the player with the health its prefab gives.
    static Player Level(int index, System.Action more)
    {
        return Scene.LoadLevel(index, () => { Player p = Object.FindObjectOfType<Player>();
            p.baseHealth = 1000;
            p.baseMovementSpeed = 10;
            Object.FindObjectOfType<SaveGame>().gameObject.name = "SaveManager"; more(); });
    }

    static void HitRing(TOMFSM tom, Player player, int ring, float damage)
    {
        Engine.TriggerEnter(tom.rings[ring].ring.transform.Find("Hitbox").gameObject, Fire(player, damage));
    }

    [Fact]
    public void TomRingsDieInTurnAndTheLastOneBeatsTheGame()
    {
        TOMFSM tom = null;
        Player player = Level(25, () => { BulletPool(); tom = Tom(); });
        SaveGame save = SaveGame.instance;
        JsonStatsManager data = JsonStatsManager.instance;
        ObjTrackerCollision tracker = Object.FindObjectOfType<ObjTrackerCollision>();
        int beaten = data.returnFile().levelsBeaten;
        Engine.Run(1);
        Assert.True(tom.rings[4].bulletParticles[0].activeSelf);
        for (int r = 4; r >= 0; r--)
        {
            GameObject ring = tom.rings[r].ring;
            HitRing(tom, player, r, tom.rings[r].health);
            Engine.Frame();
            if (r > 0) Assert.True(ring == null);
            Assert.Empty(Engine.Exceptions);
            Engine.Run(0.1f);
        }
        Assert.Equal(1, tracker.bossesCurrent);
        Assert.Equal("1", tracker.bossCount.text);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_OBJSound");
        Engine.Run(4);
        Assert.True(tom.EndCredits.activeSelf);
        Assert.True(save.levelsDone[24]);
        Assert.Equal(beaten + 1, data.returnFile().levelsBeaten);
        Assert.Contains("Achievement_06", SteamUserStats.Achievements);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 6));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TomPhasesFollowTheRingsAndTheirHealth()
    {
        TOMFSM tom = null;
        Player player = Level(25, () => { BulletPool(); tom = Tom(); });
        tom.transform.position = new Vector3(10, 0, 0);
        player.transform.position = new Vector3(10, 0, 20);
        Engine.Run(1);
        // Ring4 (Phase_1): below half of its own health the walls go, one at a time.
        HitRing(tom, player, 4, 260);
        Engine.Run(1.5f);
        Assert.Single(tom.wallsToDissappear, w => !w.activeSelf);
        // Phase_1 leads to the laser: the rings turn toward the player before it comes out.
        Assert.True(Engine.RunUntil(() => tom.rings[0].ring.transform.Find("TomLaser(Clone)") != null, 20));
        Assert.True(Vector3.Angle(tom.rings[1].ring.transform.forward, Vector3.forward) < 5);
        // Ring3 (Phase_2): its ring bullets; below half of its own health the generators come on and ring 4 spins faster.
        HitRing(tom, player, 4, 1000);
        Engine.Run(1);
        Assert.True(tom.rings[3].bulletParticles[0].activeSelf);
        Assert.False(tom.generators[0].activeSelf);
        HitRing(tom, player, 3, 210);
        Engine.Frame();
        Assert.True(tom.generators[0].activeSelf);
        Assert.Equal(2, tom.rings[3].ring.GetComponent<simplerotate>().speed);
        // Its lethal attacks light one pair of zones at a time.
        bool first = false, second = false;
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
        HitRing(tom, player, 3, 1000);
        Engine.Run(1);
        Assert.Empty(Engine.Exceptions);
        Assert.True(tom.rings[2].bulletParticles[0].activeSelf);
        HitRing(tom, player, 2, 1000);
        Engine.Run(1);
        Assert.True(tom.rings[1].bulletParticles[0].activeSelf);
        // Core (Phase_5): invincible for its countdown, then hurt.
        HitRing(tom, player, 1, 1000);
        Engine.Run(1);
        HitRing(tom, player, 0, 1000);
        Engine.Run(0.5f);
        Assert.False(tom.EndCredits.activeSelf);
        Engine.Run(2);
        HitRing(tom, player, 0, 1000);
        Engine.Run(4);
        Assert.True(tom.EndCredits.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TomsShotsHurtThePlayer()
    {
        TOMFSM tom = null;
        GameObject tripleFire = null;
        Player player = Level(25, () =>
        {
            tom = Tom();
            tripleFire = Prefab("TOM Bullet");
            tripleFire.AddComponent<SphereCollider>().isTrigger = true;
            tripleFire.AddComponent<TOMTripleFire>();
            AddPool(tripleFire, 3);
        });
        Engine.Run(1);
        player.shield = 0;
        float health = player.currentHealth;
        // Ring bullets (particle collisions), on in Phase_1.
        tom.rings[4].bulletParticles[0].SendMessage("OnParticleCollision", player.gameObject);
        Assert.True(player.currentHealth < health);
        // A pooled triple-fire bullet hits with its damage.
        health = player.currentHealth;
        GameObject shot = ObjectPooling.instance.SpawnObjectFromPool("TOM Bullet", Vector3.zero, Quaternion.identity, tom.transform);
        Engine.TriggerEnter(shot, player.gameObject);
        Assert.True(player.currentHealth < health);
        Assert.False(shot.activeSelf);
        // A lethal zone hurts only on the frame its collider is live.
        GameObject zone = tom.topLeftBottomRight[0];
        zone.SetActive(true);
        Engine.Frame();
        Assert.False(zone.GetComponent<BoxCollider>().enabled);
        Assert.True(Engine.RunUntil(() => zone.GetComponent<BoxCollider>().enabled, 2));
        health = player.currentHealth;
        Engine.TriggerEnter(zone, player.gameObject);
        Assert.True(player.currentHealth < health);
        Assert.Empty(Engine.Exceptions);
    }

    static ObjTrackerCollision Tracker => Object.FindObjectOfType<ObjTrackerCollision>();

    static int Active(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }

    // A segmented boss bar: one image per segment.
    static System.Collections.Generic.List<UnityEngine.UI.Image> Bar(Transform parent, int segments)
    {
        var bar = new System.Collections.Generic.List<UnityEngine.UI.Image>();
        for (int i = 0; i < segments; i++) bar.Add(Scene.Make<UnityEngine.UI.Image>("Segment" + i, "Untagged", parent));
        return bar;
    }

    // A pooled mob as the enemy prefabs hold it.
    static GameObject Mob(string name)
    {
        GameObject prefab = Prefab(name, "Tier1");
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<UnityEngine.AI.NavMeshAgent>();
        Scene.Object("Model", "Model", prefab.transform);
        GameObject hurtbox = Scene.Object("Hurtbox", "Untagged", prefab.transform);
        hurtbox.AddComponent<SphereCollider>().isTrigger = true;
        Scene.Wire(hurtbox.AddComponent<BaseMobDeath>());
        BaseMobScript mob = Scene.Wire(prefab.AddComponent<BaseMobScript>());
        mob.maxHealth = mob.survHealth = 10;
        mob.moveSpeed = 4;
        AddPool(prefab, 6);
        return prefab;
    }

    // XMan as his level holds him: guns with line renderers, a move point, a hit box, his bar, the dialogue box and
    // a spawner to clean up.
    static XManFSM XMan()
    {
        XManFSM x = Scene.Make<XManFSM>("XMan");
        x.maxHealth = 300;
        x.moveSpeed = 5;
        x.attackSpeed = 1;
        x.idleTimer = 0.5f;
        x.shootBullets = x.shootLasers = true;
        x.laserLength = 50;
        x.laserDamage = 2;
        x.laserWidth = 0.5f;
        x.bullet = Prefab("Xman Bullet");
        x.bullet.layer = 2;
        x.bullet.AddComponent<Rigidbody>().useGravity = false;
        x.bullet.AddComponent<SphereCollider>().isTrigger = true;
        x.bullet.AddComponent<XManShoot>().bulletDamage = 10;
        AddPool(x.bullet, 6);
        GameObject gun = Scene.Object("Gun", "Untagged", x.transform);
        gun.transform.localPosition = new Vector3(0, 0, 1);
        gun.AddComponent<LineRenderer>().enabled = false;
        x.shootPos = new[] { gun };
        x.movePoints = new[] { Scene.Object("MovePoint") };
        x.movePoints[0].transform.position = new Vector3(0, 0, -20);
        x.deathExplosion = Prefab("XManExplosion");
        x.DialogueBox = Scene.Object("DialogueBox");
        x.DialogueBox.AddComponent<BoxCollider>().enabled = false;
        x.Spawners.Add(Scene.Object("Spawner"));
        GameObject hitbox = Scene.Object("Hitbox", "Untagged", x.transform);
        hitbox.AddComponent<BoxCollider>();
        hitbox.AddComponent<xManHitBox>();
        XManHPManager hp = Scene.Wire(x.gameObject.AddComponent<XManHPManager>());
        hp.healthBar = Bar(hp.hpbar.transform, 3);
        Tracker.bossesDefeated = true;
        Tracker.bossesTotalNumber = 1;
        return x;
    }

    [Fact]
    public void XManMovesShootsLasersAndDiesOnce()
    {
        XManFSM x = null;
        Player player = Level(5, () => { BulletPool(); x = XMan(); });
        player.transform.position = new Vector3(0, 0, 10);
        player.shield = 0;
        float health = player.currentHealth;
        XManHPManager hp = x.GetComponent<XManHPManager>();
        LineRenderer beam = x.shootPos[0].GetComponent<LineRenderer>();
        Engine.Run(0.4f);
        Assert.Equal(Vector3.zero, x.transform.position);
        Assert.Equal(0, Active("Xman Bullet(Clone)"));
        // Moves, then shoots: a pooled bullet from the gun and the laser, which hits the player while it lasts.
        Engine.Run(0.2f);
        Assert.True(x.transform.position.z < 0);
        GameObject shot = Object.FindObjectsOfType<XManShoot>().Single().gameObject;
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(beam.enabled);
        Assert.Equal(player.transform.position.z - 0.5f, beam.GetPosition(1).z, 3);
        Assert.True(player.currentHealth < health);
        Engine.Run(0.3f);
        Assert.False(beam.enabled);
        health = player.currentHealth;
        Engine.TriggerEnter(shot, player.gameObject);
        Assert.True(player.currentHealth < health);
        Assert.False(shot.activeSelf);
        // Player bullets hurt him; the bar shows it in 125-point segments.
        Assert.True(hp.hpbar.activeSelf);
        GameObject hitbox = x.transform.Find("Hitbox").gameObject;
        Engine.CollisionEnter(hitbox, Fire(player, 100));
        Engine.Frame();
        Assert.Equal(200, x.currentHealth);
        Assert.Equal(2, hp.healthBar.Count);
        Assert.Equal(0.6f, hp.healthBar[1].fillAmount, 3);
        // Death: counted once, the dialogue box opens, spawners stop, one explosion, gone.
        Engine.CollisionEnter(hitbox, Fire(player, 200));
        Engine.CollisionEnter(hitbox, Fire(player, 200));
        Engine.Frames(3);
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.True(x.DialogueBox.GetComponent<BoxCollider>().enabled);
        Assert.False(x.Spawners[0].activeSelf);
        Engine.Run(0.6f);
        Assert.True(x == null);
        Assert.Equal(1, Active("XManExplosion(Clone)"));
        Assert.Equal(1, Tracker.bossesCurrent);
        Assert.Empty(Engine.Exceptions);
    }

    // The Copier as its level holds it: animator, renderer and materials, six crate drop points, the crate prefab
    // (a ContainerSpawner sending pooled mobs), its bar; a falling floor tile.
    static CopierFSM Copier()
    {
        CopierFSM c = Scene.Make<CopierFSM>("Copier", "Copier");
        c.gameObject.AddComponent<Rigidbody>().useGravity = false;
        c.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        c.gameObject.AddComponent<CopierHitBoxScript>();
        c.maxHealth = 2000;
        c.idleTimer = 1;
        c.spawnDelay = 0.4f;
        c.spawnToIdleCountDown = 0.3f;
        c.chaseTimer = 1;
        c.enrageTimer = 1;
        c.chargeWindUpTime = 0.5f;
        c.timeInCharge = 0.5f;
        c.chargeCooldown = 0.5f;
        c.chargeSpeed = 10;
        c.collisionDamage = 20;
        c.chargeHitForce = 10;
        c.CopierMat = new[] { new Material((Shader)null) { name = "Enraged" }, new Material((Shader)null) { name = "Calm" } };
        c.deathExplosion = Prefab("CopierExplosion");
        Scene.Wire(c);
        c.spawnPoints = Enumerable.Range(0, 6).Select(i => Scene.Object("Drop" + i, "Untagged", c.transform)).ToArray();
        for (int i = 0; i < 6; i++) c.spawnPoints[i].transform.position = new Vector3(10 * i, 0, 30);
        c.copierPosToSpawnTo = new[] { Scene.Object("Home").transform };
        c.copierPosToSpawnTo[0].position = new Vector3(0, 0, 40);
        ContainerSpawner crate = Prefab("Crate").AddComponent<ContainerSpawner>();
        crate.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        crate.maxHealth = 100;
        crate.timeBetweenSpawns = 5;
        crate.spawnParticleLifetime = 0.5f;
        crate.enemies = new[] { Mob("Shell") };
        crate.spawnParticleEffect = Prefab("SpawnFX");
        crate.deathVFX = Prefab("CrateFX");
        AddPool(crate.spawnParticleEffect, 6);
        AddPool(crate.deathVFX, 3);
        Scene.Wire(crate);
        crate.spawnPos = new[] { Scene.Object("Spawn1", "Untagged", crate.transform), Scene.Object("Spawn2", "Untagged", crate.transform) };
        c.crate = crate.gameObject;
        XCopierManager hp = Scene.Wire(c.gameObject.AddComponent<XCopierManager>());
        hp.healthBar = Bar(hp.hpbar.transform, 2);
        Tracker.bossesDefeated = true;
        Tracker.bossesTotalNumber = 1;
        GameObject tile = Scene.Object("Tile");
        tile.transform.position = new Vector3(0, 0, 20);
        GameObject slab = Scene.Object("Slab", "Untagged", tile.transform);
        slab.AddComponent<Rigidbody>().isKinematic = true;
        Scene.Object("FallOff", "Untagged", tile.transform).AddComponent<BoxCollider>().enabled = false;
        tile.AddComponent<BoxCollider>().isTrigger = true;
        tile.AddComponent<CopierTile>();
        return c;
    }

    // Something with a collider and a tag, touching what it is sent to.
    static GameObject Touching(string tag)
    {
        GameObject go = Scene.Object(tag, tag);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static bool Posted(string name) { return AkSoundEngine.Posted.Any(p => p.Event == name); }

    [Fact]
    public void CopierDropsChasesEnragesAndCharges()
    {
        CopierFSM c = null;
        Player player = Level(16, () => { BulletPool(); c = Copier(); });
        GameObject tile = GameObject.Find("Tile"), slab = GameObject.Find("Tile/Slab");
        Assert.True(c.CargoAnim.GetBool("Idle") && Posted("CopierIdle"));
        // Drop: the Copier hops to three drop points, a crate at each.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Chase, 5));
        ContainerSpawner[] crates = Object.FindObjectsOfType<ContainerSpawner>();
        Assert.Equal(3, crates.Select(k => k.transform.position).Distinct().Count());
        Assert.True(Posted("CopierDrop") && Posted("CopierIdleStop"));
        Assert.Equal(3, c.containerAliveCount);
        Assert.Equal(new Vector3(0, 0, 40), c.transform.position);
        // Chase: after the player.
        Engine.Frames(2);
        Assert.True(c.CargoAnim.GetBool("Chase") && Posted("CopierChase"));
        Assert.True(c.GetComponent<Rigidbody>().velocity.z < 0);
        // Enrage: its look, and a floor tile touched by it falls.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Enrage, 2));
        Engine.Frame();
        Assert.Same(c.CopierMat[0], c.CopierRenderer.sharedMaterial);
        Engine.TriggerEnter(tile, Touching("CopierCol"));
        Engine.Run(0.6f);
        Assert.True(slab.transform.position.y < 0);
        Assert.True(tile.transform.Find("FallOff").GetComponent<BoxCollider>().enabled);
        // Charge: calm look, the tile back in place, a ram forward; with crates alive the next Drop charges again.
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Charge, 2));
        Engine.Frame();
        Assert.Same(c.CopierMat[1], c.CopierRenderer.sharedMaterial);
        Assert.True(Posted("CopierCharge"));
        Engine.Frame();
        Assert.Equal(tile.transform.position, slab.transform.position);
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Drop, 3));
        Engine.Frame();
        Assert.Equal(CopierFSM.State.Charge, c.currentState);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CopierCratesSendWavesAndDieByShotsOrRam()
    {
        CopierFSM c = null;
        Player player = Level(16, () => { BulletPool(); c = Copier(); });
        Assert.True(Engine.RunUntil(() => c.currentState == CopierFSM.State.Chase, 5));
        ContainerSpawner[] crates = Object.FindObjectsOfType<ContainerSpawner>();
        // Each crate sends a wave of pooled mobs, one per spawn point.
        Engine.Run(0.5f);
        Assert.Equal(6, Active("Shell(Clone)"));
        // Shots wear a crate down (its bar shows it) until it dies; the Copier's front crushes one at once.
        Engine.TriggerEnter(crates[0].gameObject, Fire(player, 40));
        Engine.Frame();
        Assert.Equal(0.6f, crates[0].HealthImage.fillAmount, 3);
        Engine.TriggerEnter(crates[0].gameObject, Fire(player, 60));
        Engine.Frames(2);
        Assert.True(crates[0] == null);
        Assert.Equal(2, c.containerAliveCount);
        Engine.TriggerEnter(crates[1].gameObject, Touching("CopierFront"));
        Engine.TriggerEnter(crates[2].gameObject, Touching("CopierFront"));
        Engine.Frame();
        Assert.Equal(0, c.containerAliveCount);
        Assert.Equal(3, Active("CrateFX(Clone)"));
        // With no crate left, the next Drop drops three new ones.
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<ContainerSpawner>().Length == 3, 10));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CopierRamHurtsThePlayerAndItDiesOnce()
    {
        CopierFSM c = null;
        Player player = Level(16, () => { BulletPool(); c = Copier(); });
        player.shield = 0;
        float health = player.currentHealth;
        c.transform.position = new Vector3(0, 0, 5);
        Engine.TriggerEnter(c.gameObject, player.gameObject);
        Assert.True(player.currentHealth < health);
        Assert.True(player.MyRb.velocity.z < 0);
        XCopierManager hp = c.GetComponent<XCopierManager>();
        Engine.TriggerEnter(c.gameObject, Fire(player, 500));
        Engine.Frame();
        Assert.Equal(1500, c.currentHealth);
        Assert.Equal(0.5f, hp.healthBar[1].fillAmount, 3);
        Engine.TriggerEnter(c.gameObject, Fire(player, 1500));
        Engine.Run(1);
        Assert.True(c == null);
        Assert.Equal(1, Active("CopierExplosion(Clone)"));
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.Single(AkSoundEngine.Posted, p => p.Event == "Play_OBJSound");
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject[] Areas(string name, int count, bool laser)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject area = Scene.Object(name + i);
            if (laser) area.AddComponent<MeshCollider>(); else area.AddComponent<BoxCollider>();
            HardDriveSnap snap = area.AddComponent<HardDriveSnap>();
            snap.isLaser = laser;
            snap.isLethalZonesAttack = !laser;
            snap.deathTimer = 2;
            snap.InstantDamage = 25;
            area.SetActive(false);
            return area;
        }).ToArray();
    }

    // HardDrive as its level holds it: its attack areas, spin vortex, centre, barriers, hit box and bar.
    static HardDriveFSM HardDrive()
    {
        HardDriveFSM h = Scene.Make<HardDriveFSM>("HardDrive");
        h.maxHealth = 6000;
        h.SpinTimer = h.LaserTimer = 2;
        h.ShotgunTimer = 4;
        h.SpreadTimer = h.CenterTimer = 1;
        h.BarrierTimer = 4;
        h.OuterTimer = 7;
        h.startState = HardDriveFSM.State.Shotgun;
        h.ShotgunAreas = Areas("Shotgun", 3, false);
        h.LaserAreas = Areas("Laser", 6, true);
        h.SpreadAreas = Areas("Spread", 4, false);
        Scene.Wire(h).SpinOrbit.AddComponent<VortexialOrbital>();
        h.SpinOrbit.SetActive(false);
        Scene.Object("Hitbox", "Untagged", h.transform).AddComponent<BoxCollider>().gameObject.AddComponent<HardDriveHitBox>();
        HardDriveManager hp = Scene.Wire(h.gameObject.AddComponent<HardDriveManager>());
        hp.healthBar = Bar(hp.hpbar.transform, 3);
        Tracker.bossesDefeated = true;
        return h;
    }

    [Fact]
    public void HardDriveRunsItsCycleFromItsStartState()
    {
        HardDriveFSM h = null;
        Level(19, () => { BulletPool(); h = HardDrive(); });
        Assert.True(Posted("HardDrive1"));
        Assert.False(h.SpinOrbit.activeSelf);
        Assert.InRange(h.ShotgunAreas.Count(a => a.activeSelf), 1, 3);
        Engine.Run(3.1f);
        Assert.DoesNotContain(h.ShotgunAreas, a => a.activeSelf);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive3"), 1));
        Engine.Frame();
        Assert.Contains(h.LaserAreas, a => a.activeSelf);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive4"), 3));
        Assert.DoesNotContain(h.LaserAreas, a => a.activeSelf);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive2"), 2));
        Assert.Equal(1.62f, h.damagingCenter.transform.position.y, 3);
        Assert.True(Engine.RunUntil(() => h.SpinOrbit.activeSelf, 2));
        Assert.DoesNotContain(h.SpreadAreas, a => a.activeSelf);
        Assert.Equal(-0.5f, h.damagingCenter.transform.position.y, 3);
        Assert.Equal(0.6f, h.SpinOrbit.GetComponent<VortexialOrbital>().speed, 3);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive1") && !h.SpinOrbit.activeSelf, 3));
        Assert.True(Posted("HardDrive6") && Posted("HardDrive5"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HardDriveHurtsTakesShotsOnItsBarAndDies()
    {
        HardDriveFSM h = null;
        Player player = Level(19, () => { BulletPool(); h = HardDrive(); });
        player.shield = 0;
        float health = player.currentHealth;
        // A shotgun area is live for the last 0.95 s of its cycle.
        GameObject area = h.ShotgunAreas.First(a => a.activeSelf);
        Assert.False(area.GetComponent<BoxCollider>().enabled);
        Engine.Run(1.1f);
        Assert.True(area.GetComponent<BoxCollider>().enabled);
        Engine.TriggerEnter(area, player.gameObject);
        Assert.Equal(health - 25, player.currentHealth);
        var anim = h.gameObject.AddComponent<Animator>();
        ScriptableObject.CreateInstance<BehaviorAnimHardDrive>().OnStateMachineEnter(anim, 0);
        Assert.InRange(anim.GetInteger("IdleAnimID"), 0, 2);
        HardDriveManager hp = h.GetComponent<HardDriveManager>();
        GameObject hitbox = h.transform.Find("Hitbox").gameObject;
        Engine.CollisionEnter(hitbox, Fire(player, 5400));
        Engine.Frame();
        Assert.Single(hp.healthBar);
        Assert.Equal(0.3f, hp.healthBar[0].fillAmount, 3);
        // Below a fifth its spin stays on through the cycle, faster.
        Assert.True(Engine.RunUntil(() => h.SpinOrbit.activeSelf, 10));
        Assert.Equal(0.825f, h.SpinOrbit.GetComponent<VortexialOrbital>().speed, 3);
        Assert.True(Engine.RunUntil(() => Posted("HardDrive1"), 3));
        Assert.True(h.SpinOrbit.activeSelf);
        Engine.CollisionEnter(hitbox, Fire(player, 600));
        Engine.Frames(2);
        Assert.True(h == null);
        Assert.Equal("1", Tracker.bossCount.text);
        Assert.True(Posted("Play_OBJSound"));
        Assert.Empty(Engine.Exceptions);
    }

    // The DataWall as its level holds it: seven firing positions, the bullet particle systems that time them, hit box, bar.
    static DataWallFSM DataWall()
    {
        DataWallFSM d = Scene.Make<DataWallFSM>("DataWall");
        d.health = 7500;
        d.idleTimer = 0.5f;
        d.firingPositions = Enumerable.Range(0, 7).Select(i => Scene.Object("Fire" + i, "Untagged", d.transform)).ToArray();
        d.vfxBullets = new[] { 2f, 1, 1, 1, 0, 3 }.Select((length, i) =>
        {
            ParticleSystem ps = Scene.Make<ParticleSystem>("Bullets" + i);
            ParticleSystem.MainModule main = ps.main;
            main.startLifetime = 0.5f;
            main.duration = length - 0.5f;
            return ps;
        }).ToArray();
        Scene.Object("Hitbox", "Untagged", d.transform).AddComponent<BoxCollider>().gameObject.AddComponent<DataWallHitBox>();
        DataWalHPManager hp = Scene.Wire(d.gameObject.AddComponent<DataWalHPManager>());
        hp.healthBar = Bar(hp.hpbar.transform, 3);
        Tracker.bossesDefeated = true;
        return d;
    }

    [Fact]
    public void DataWallFiresInTurnTimedByItsParticlesAndDies()
    {
        DataWallFSM d = null;
        Player player = Level(28, () => { BulletPool(); d = DataWall(); });
        GameObject[] fire = d.firingPositions;
        string On() { return string.Concat(fire.Select(f => f.activeSelf ? "1" : "0")); }
        Engine.Run(0.3f);
        Assert.Equal("0000000", On());
        Engine.Run(1.2f);
        Assert.Equal("1000000", On());
        Engine.Run(1.5f);
        Assert.Equal("0100000", On());
        Engine.Run(1);
        Assert.Equal("0010000", On());
        Engine.Run(1);
        Assert.Equal("0001100", On());
        Engine.Run(1.5f);
        Assert.Equal("0000011", On());
        Engine.Run(2.5f);
        Assert.Equal("1000000", On());
        DataWalHPManager hp = d.GetComponent<DataWalHPManager>();
        GameObject hitbox = d.transform.Find("Hitbox").gameObject;
        Engine.CollisionEnter(hitbox, Fire(player, 1250));
        Engine.Frame();
        Assert.Equal(0.5f, hp.healthBar[2].fillAmount, 3);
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
            BulletPool();
            Tracker.wallsDecimated = true;
            Tracker.wallsTotalNumber = 1;
            wall = Scene.Wire(Scene.Make<WallDestroyScript>("Wall"));
            wall.gameObject.AddComponent<BoxCollider>();
            wall.maxHealth = 50;
            wall.tiles.Add(Scene.Object("Debris"));
            firewall = Scene.Make<WallBlockDeath>("Firewall");
            for (int i = 0; i < 3; i++)
            {
                WallBlockScript block = Scene.Wire(Scene.Make<WallBlockScript>("Block" + i, "Untagged", firewall.transform));
                block.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                block.transform.position = new Vector3(0, 0, 10 + i);
                firewall.firewallBalls.Add(block.gameObject);
            }
        });
        Assert.False(wall.tiles[0].activeSelf);
        Engine.CollisionEnter(wall.gameObject, Fire(player, 30));
        Assert.Equal(20, wall.maxHealth);
        Assert.Equal("30", wall.textmesh.text);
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
        Assert.Equal(new Vector3(5, 2, 11), hit.transform.position);
        Engine.TriggerEnter(hit, Fire(player, 10));
        Engine.Frame();
        Assert.True(hit == null);
        Assert.Equal(2, firewall.firewallBalls.Count);
        Assert.All(firewall.firewallBalls, b => Assert.True(b != null));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossZoneMovesTheCameraToTheBossView()
    {
        BossCamera zone = null;
        Player player = Level(25, () =>
        {
            zone = Scene.Wire(Scene.Make<BossCamera>("BossZone"));
            zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            zone.camPosition.transform.position = new Vector3(0, 40, -10);
        });
        Transform cam = GameObject.FindGameObjectWithTag("PlayerCamera").transform;
        Assert.False(zone.camPosition.activeSelf);
        Engine.TriggerEnter(zone.gameObject, player.gameObject);
        Engine.Frame();
        Assert.True(zone.camPosition.activeSelf);
        Assert.Equal(new Vector3(0, 40, -10), cam.position);
        Assert.Empty(Engine.Exceptions);
    }
}
