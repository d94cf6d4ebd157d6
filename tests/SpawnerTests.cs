/*
 * Builds level pieces through LvKit and checks that spawners, generators, encounter triggers,
 * gates, survival spawning, the armada ship and small helpers behave correctly in play. The LvKit
 * builders are called inside a scene builder. Pools must run first because Spawner looks up the
 * pooled SpawnFX and DeathFX prefabs. Hit needs both the pooled PlayerBullet and a Hitbox child on
 * its target. Active finds live clones by name and Posted counts sound events, so assertions can
 * count what play produced.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static LvKit;

// Prefabs, pools and encounter pieces as a level's scene holds them (call inside a scene builder).
public static class LvKit
{
    /// <summary>
    /// Looked up on every access, so it always gives the current scene's tracker.
    /// </summary>
    public static ObjTrackerCollision Tracker => Object.FindObjectOfType<ObjTrackerCollision>();
    public static GameObject Ship => GameObject.FindGameObjectWithTag("Player");
    public static BaseMobScript.EnemyEnum Shell = BaseMobScript.EnemyEnum.ShellNode;

    // A prefab kept out of play, pooled under its name.
    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        // The prefab is deactivated so it never plays itself. The pool entry, keyed by the
        // prefab's name with room for 6, is what hands out copies.
        GameObject prefab = Scene.Object(name, tag);
        prefab.SetActive(false);
        Object.FindObjectOfType<ObjectPooling>().pools.Add(new ObjectPooling.Pool { tag = name, prefab = prefab, size = 6 });
        return prefab;
    }

    // The spawners' effects and the player's pooled bullet (damage 10).
    public static void Pools()
    {
        Prefab("SpawnFX");
        Prefab("DeathFX");
        GameObject bullet = Prefab("PlayerBullet", "PlayerBullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<Shoot>().sparks = Prefab("Sparks");
        // Player damage 10 sets the hit counts the tests rely on: 30 health takes three hits and
        // 20 takes two.
        Object.FindObjectOfType<Player>().baseDamage = 10;
    }

    // A pooled mob; Doom prefabs keep the mob script on a child.
    public static GameObject Mob(string name, BaseMobScript.EnemyEnum type, bool onChild = false)
    {
        GameObject prefab = Prefab(name, "Tier1");
        // For Doom prefabs the collider, agent, hurtbox and mob script go on a Body child, which
        // the survival test reads back with GetChild(0).
        GameObject body = onChild ? Scene.Object("Body", "Tier1", prefab.transform) : prefab;
        body.AddComponent<BoxCollider>();
        body.AddComponent<NavMeshAgent>();
        Scene.Object("Model", "Model", body.transform);
        Scene.Wire(Trigger<BaseMobDeath>("Hurtbox", body.transform));
        BaseMobScript mob = body.AddComponent<BaseMobScript>();
        (mob.enemyType, mob.maxHealth, mob.survHealth, mob.moveSpeed, mob.bulletSpeed, mob.bulletDamage) = (type, 10, 10, 4, 10, 5);
        // The mob is wired after its fields are set, including health 10 and bullet damage 5. The
        // armada test relies on damage 5 against 8 health.
        Scene.Wire(mob);
        return prefab;
    }

    // A spawner (30 health) with its hit box and flee zone; enemies[] filled by slot.
    public static EnemySpawner Spawner(string name, Vector3 at, params (int slot, GameObject mob)[] enemies)
    {
        EnemySpawner s = Scene.Make<EnemySpawner>(name, "Spawner");
        s.transform.position = at;
        s.gameObject.AddComponent<Animator>();
        (s.maxHealth, s.timeBetweenSpawns, s.spawnParticleLifetime, s.enemies) = (30, 5, 1, new GameObject[22]);
        // enemies has 22 slots, and each pair fills the slot it names; the survival test uses
        // slots 14 to 16.
        foreach (var (slot, mob) in enemies) s.enemies[slot] = mob;
        (s.spawnParticleEffect, s.deathVFX) = (Pooled("SpawnFX"), Pooled("DeathFX"));
        Scene.Wire(s);
        Scene.Object("Hitbox", "Untagged", s.transform).AddComponent<BoxCollider>().gameObject.AddComponent<EnemySpawnerDeath>();
        Trigger<EnemySpawnerFlee>("FleeZone", s.transform);
        return s;
    }

    /// <summary>
    /// First throws if no pool carries that tag, so Pools must run before Spawner.
    /// </summary>
    static GameObject Pooled(string name) => Object.FindObjectOfType<ObjectPooling>().pools.First(p => p.tag == name).prefab;

    public static T Trigger<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = Scene.Object(name, "Untagged", parent);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Every GameObject passed in is listed in Spawner. The generator test expects all of them
    /// destroyed when it dies, not only spawners.
    /// </summary>
    public static GeneratorScript Generator(params GameObject[] spawners)
    {
        GeneratorScript g = Scene.Wire(Scene.Make<GeneratorScript>("Generator"));
        g.maxHealth = 20;
        Scene.Object("Hitbox", "Untagged", g.transform).AddComponent<BoxCollider>().gameObject.AddComponent<GeneratorDeath>();
        g.Spawner.AddRange(spawners);
        return g;
    }

    // The player's bullet, taken from the pool as Player.Shoot takes it, striking the target's hit box.
    public static void Hit(Component target, int times = 1)
    {
        // Each bullet is taken from the pool at the ship's position, parented to the ship, and
        // then collides with the target's Hitbox child. A target with no such child makes Find
        // return null, and the call throws.
        for (int i = 0; i < times; i++)
            Engine.CollisionEnter(ObjectPooling.instance.SpawnObjectFromPool("PlayerBullet", Ship.transform.position, Quaternion.identity, Ship.transform),
                target.transform.Find("Hitbox").gameObject);
    }

    /// <summary>
    /// Clones carry the (Clone) suffix, and only objects active in the hierarchy count, so inactive
    /// pooled copies drop out.
    /// </summary>
    public static GameObject[] Active(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).ToArray();
    public static int Posted(string name) => AkSoundEngine.Posted.Count(p => p.Event == name);
    public static float Distance(GameObject a) => Vector3.Distance(a.transform.position, Ship.transform.position);
}

public class SpawnerTests : GameTest
{
    [Fact]
    public void SpawnerSendsPooledEnemiesAtThePlayerThenDiesToBulletsAndCounts()
    {
        EnemySpawner spawner = null;
        Scene.LoadLevel(2, () =>
        {
            (Tracker.spawnersObliterated, Tracker.spawnersTotalNumber) = (true, 1);
            Pools();
            spawner = Spawner("Spawner", new Vector3(0, 0, 20), (0, Mob("Shell", Shell)));
            (spawner.fleeBool, spawner.fleeSpeed) = (true, 5);
        });
        // SpawnFX shows at once, while the shell appears only after spawnParticleLifetime (1
        // second), hence the 1.1 second run.
        Assert.Single(Active("SpawnFX(Clone)"));
        Assert.Empty(Active("Shell(Clone)"));
        Engine.Run(1.1f);
        GameObject shell = Assert.Single(Active("Shell(Clone)"));
        float start = Distance(shell);
        Engine.Run(1f);
        // With moveSpeed 4, the shell must close at least 2 units on the player in one second.
        Assert.True(Distance(shell) < start - 2f);

        // Staying in the flee zone with fleeBool on moves the spawner away along z.
        Engine.TriggerStay(Ship, spawner.transform.Find("FleeZone").gameObject);
        Assert.True(spawner.transform.position.z > 20f);

        Hit(spawner);
        Engine.Frame();
        // One hit of 10 leaves 20 of 30 health, a fill of about 0.667, checked to 3 places.
        Assert.Equal(20f / 30f, spawner.HealthImage.fillAmount, 3);
        Hit(spawner, 2);
        Engine.Frames(2);
        Assert.True(spawner == null);
        // With the tracker counting spawners and a total of 1, the count reads 1, no objective is
        // left and the objective sound plays once.
        Assert.Equal(("1", 0, 1), (Tracker.spawnerCount.text, Tracker.TotalObjectiveCount, Posted("Play_OBJSound")));
        Assert.Single(Active("DeathFX(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EncounterTriggersStartStopAndWakeSpawners()
    {
        EnemySpawner waiting = null, stopped = null;
        SpawnEnemiesTrigger start = null;
        StopSpawnTrigger stop = null;
        SpawnerAggroRange aggro = null;
        Scene.LoadLevel(2, () =>
        {
            Pools();
            (waiting = Spawner("Waiting", new Vector3(0, 0, 20), (0, Mob("Shell", Shell)))).isSpawning = false;
            stopped = Spawner("Stopped", new Vector3(10, 0, 20), (0, Mob("StoppedShell", Shell)));
            (start = Trigger<SpawnEnemiesTrigger>("StartTrigger")).enemySpawner.Add(waiting.gameObject);
            start.enemies.Add(Scene.Object("Walls"));
            (stop = Trigger<StopSpawnTrigger>("StopTrigger")).enemySpawner.Add(stopped.gameObject);
            aggro = Trigger<SpawnerAggroRange>("AggroRange", stopped.transform);
        });
        // The walls listed in enemies start hidden. Entering the trigger shows them, starts the
        // waiting spawner and turns the trigger itself off.
        Assert.False(start.enemies[0].activeSelf);
        Engine.TriggerEnter(Ship, start.gameObject);
        Engine.Run(1.1f);
        Assert.Single(Active("Shell(Clone)"));
        Assert.False(start.gameObject.activeSelf || !start.enemies[0].activeSelf);

        // Leaving the aggro range puts its spawner away; coming back brings it out again.
        Engine.TriggerExit(Ship, aggro.gameObject);
        Assert.False(stopped.gameObject.activeSelf);
        Engine.TriggerEnter(Ship, aggro.gameObject);
        Assert.True(stopped.gameObject.activeSelf);

        Engine.TriggerEnter(Ship, stop.gameObject);
        // This counts the shells present when the stop trigger fires. Six seconds is longer than
        // the 5 seconds between spawns, so an unchanged count shows spawning stopped.
        int shells = Active("StoppedShell(Clone)").Length;
        Engine.Run(6f);
        Assert.Equal(shells, Active("StoppedShell(Clone)").Length);
    }

    [Fact]
    public void EnemyGateOpensOnceItsEnemiesAreDead()
    {
        EnemyGate gate = null;
        BaseMobScript[] guards = null;
        Scene.LoadLevel(2, () =>
        {
            Pools();
            GameObject shell = Mob("Shell", Shell);
            // Three copies of the shell prefab are made active by hand, because the prefab is kept
            // inactive.
            guards = Enumerable.Range(0, 3).Select(i => Object.Instantiate(shell, new Vector3(i * 3, 0, 30), Quaternion.identity).GetComponent<BaseMobScript>()).ToArray();
            foreach (BaseMobScript guard in guards) guard.gameObject.SetActive(true);
            gate = Scene.Make<EnemyGate>("Gate");
            gate.enemies.AddRange(guards.Select(g => g.gameObject));
        });
        // Zero health alone must make a guard deactivate within 1.5 seconds. The gate stays while
        // any guard lives and is destroyed once all three are gone.
        guards[0].currentHealth = 0;
        Engine.Run(1.5f);
        Assert.False(guards[0].gameObject.activeSelf);
        Assert.True(gate != null);
        guards[1].currentHealth = guards[2].currentHealth = 0;
        Engine.Run(1.1f);
        Assert.True(gate == null);
    }

    [Fact]
    public void SurvivalSpawnsByNameAndItsSpawnersDie()
    {
        EnemySpawner spawner = null;
        int spawned = 0;
        Scene.LoadLevel(10, () =>
        {
            Scene.Make<LevelManager>("LevelManager").mobCountManagement.INITEnemiesToSpawn = 50;
            // Survival loads no slot: the stat trees are the player prefab's own.
            Player p = Object.FindObjectOfType<Player>();
            System.Collections.Generic.List<bool> Tree() => new System.Collections.Generic.List<bool>(new bool[10]);
            (p.healthTree, p.armourTree, p.movementTree, p.rateOfFireTree, p.damageTree, p.cCritTree, p.dCritTree) = (Tree(), Tree(), Tree(), Tree(), Tree(), Tree(), Tree());
            Pools();
            // Slots 14, 15 and 16 hold Doom, Doom2 and Launcher; Doom and Doom2 keep their mob on
            // a child.
            spawner = Spawner("Spawner", new Vector3(0, 0, 20), (14, Mob("Doom", Shell, true)), (15, Mob("Doom2", Shell, true)), (16, Mob("Launcher", BaseMobScript.EnemyEnum.Launcher)));
        }, survival: true);
        GameEvents.current.OnSpawnedEnemy += () => spawned++;
        Engine.Run(6f);
        // Six seconds pass the 5 second spawn interval, yet in survival no SpawnFX appears, so the
        // spawner waits to be told what to spawn.
        Assert.Empty(Active("SpawnFX(Clone)"));

        spawner.StartCoroutine("SurvivalSpawn", "Doom");
        // OnSpawnedEnemy must fire before StartCoroutine returns, that is, before the coroutine's
        // first pause.
        Assert.Equal(1, spawned);
        Engine.Run(1.1f);
        // A Doom request may yield either Doom or Doom2, so exactly one clone across both names is
        // expected. Its first child is the Body carrying the mob.
        GameObject doom = Assert.Single(Active("Doom(Clone)").Concat(Active("Doom2(Clone)"))).transform.GetChild(0).gameObject;
        float start = Distance(doom);
        Engine.Run(1f);
        Assert.True(Distance(doom) < start);

        // Three hits of 10 take away the 30 health.
        Hit(spawner, 3);
        Engine.Frames(2);
        Assert.True(spawner == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GeneratorDiesCountsAndTakesItsSpawnersWithIt()
    {
        GeneratorScript gen = null;
        EnemySpawner spawner = null;
        GameObject plain = null, item = null;
        Scene.LoadLevel(2, () =>
        {
            (Tracker.generatorsDestroyed, Tracker.generatorsTotalNumber) = (true, 1);
            Pools();
            spawner = Spawner("Spawner", new Vector3(0, 0, 20), (0, Mob("Shell", Shell)));
            // The list holds the spawner and a plain Barrier, and both must be gone when the
            // generator dies.
            gen = Generator(spawner.gameObject, plain = Scene.Object("Barrier"));
            gen.AddItems.Add(item = Scene.Object("Reward"));
            item.SetActive(false);
        });
        GameObject sphere = gen.Spherethingy;
        Hit(gen);
        Engine.Frame();
        // One hit of 10 on 20 health gives a fill of 0.5, the text shows the 10 left, and one
        // damage number pops up.
        Assert.Equal((0.5f, "10"), (gen.HealthImage.fillAmount, gen.textmesh.text));
        Assert.Single(Active("DamageTextNum(Clone)"));

        Hit(gen);
        Engine.Frames(2);
        // The second hit kills it: the tracker count reads 1, no objective is left, and the
        // generator is counted once in the stats file.
        Assert.Equal(("1", 0, 1), (Tracker.generatorCount.text, Tracker.TotalObjectiveCount, JsonStatsManager.instance.returnFile().generatorCount));
        Assert.Equal((1, 1), (Posted("Play_GeneratorSound"), Posted("Play_OBJSound")));
        // Destroyed objects compare equal to null under Unity's ==. The listed objects and the
        // sphere must be destroyed, while the reward is shown.
        Assert.True(spawner == null && plain == null && sphere == null && item.activeSelf);
        Assert.Single(Active("DeathFX(Clone)"));

        // A dead generator takes no more hits.
        Hit(gen);
        // Two damage numbers remain, from the first two hits; the third adds none.
        Assert.Equal(2, Active("DamageTextNum(Clone)").Length);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PoolServesARoomThatSpawnsFromItsStartBeforeThePoolStarts()
    {
        TimerManager room = null;
        EnemySpawner spawner = null;
        // A timed room out of time at load (timer 0) puts its spawner away with the pooled effect; the scene lists it
        // ahead of the level's managers, so its Start runs before the pool's.
        Engine.RegisterScene(2, () =>
        {
            room = Scene.Make<TimerManager>("TimedRoom");
            Scene.Level();
            Pools();
            // objectsToDestroy holds what the room puts away. The DeathFX it shows must come from
            // the pool in spite of the start order.
            room.objectsToDestroy.Add((spawner = Spawner("RoomSpawner", new Vector3(0, 0, 20))).gameObject);
            Scene.Wire(room);
        });
        Engine.LoadScene(2);
        Engine.Frames(2);
        Assert.False(spawner.gameObject.activeSelf);
        Assert.Single(Active("DeathFX(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ArmadaShipTakesShotsHidesAndRevives()
    {
        ArmadaShip ship = null;
        SquadronColors squadron = null;
        GameObject mob = null;
        Scene.LoadLevel(2, () =>
        {
            Pools();
            GameObject bullet = Prefab("Speed Bullet");
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<SphereCollider>().isTrigger = true;
            bullet.AddComponent<SpeedNodeShoot>().sparks = Prefab("EnemySparks");
            // A SpeedNode mob with bullet damage 5 is placed at z 30. It is a copy of an inactive
            // prefab, so it is activated after load.
            mob = Object.Instantiate(Mob("Speed", BaseMobScript.EnemyEnum.SpeedNode), new Vector3(0, 0, 30), Quaternion.identity);
            ship = Scene.Make<ArmadaShip>("Ship", "Armada");
            ship.gameObject.AddComponent<BoxCollider>();
            (ship.maxHealth, ship.regenTimer) = (8, 5);
            (ship.shipmesh = Scene.Object("Mesh", "Untagged", ship.transform)).AddComponent<MeshRenderer>();
            squadron = Scene.Wire(Scene.Make<SquadronColors>("Squadron"));
            squadron.skins = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
            squadron.ships = new Renderer[] { ship.shipmesh.GetComponent<MeshRenderer>() };
        });
        mob.SetActive(true);
        Engine.Frame();
        MeshRenderer mesh = ship.shipmesh.GetComponent<MeshRenderer>();
        // SquadronColors must give the ship one of its two skins within a frame.
        Assert.Contains(mesh.material, squadron.skins);

        GameObject shot = ObjectPooling.instance.SpawnObjectFromPool("Speed Bullet", mob.transform.position, Quaternion.identity, mob.transform);
        Engine.TriggerEnter(shot, ship.gameObject);
        Assert.Single(Active("EnemySparks(Clone)"));
        // A hit spawns EnemySparks and returns the shot to the pool. Five damage leaves 3 of 8
        // health, so the collider stays on.
        Assert.False(shot.activeSelf);
        Engine.Frame();
        Assert.True(ship.GetComponent<Collider>().enabled);

        shot = ObjectPooling.instance.SpawnObjectFromPool("Speed Bullet", mob.transform.position, Quaternion.identity, mob.transform);
        Engine.TriggerEnter(shot, ship.gameObject);
        Engine.Frame();
        // The second shot brings the damage to 10 against 8 health, so the ship hides by turning
        // off its collider and mesh. After regenTimer, 5 seconds, both are back.
        Assert.False(ship.GetComponent<Collider>().enabled || mesh.enabled);
        Engine.Run(5f);
        Assert.True(ship.GetComponent<Collider>().enabled && mesh.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SmallHelpersFollowFaceAndDrop()
    {
        Eye eye = null;
        FollowPlayer follow = null;
        Billboard board = null;
        Scene.LoadLevel(2, () =>
        {
            eye = Scene.Make<Eye>("Eye");
            // Gravity is off, so only the eye's own movement changes its position.
            eye.gameObject.AddComponent<Rigidbody>().useGravity = false;
            (eye.collider = eye.gameObject.AddComponent<SphereCollider>()).enabled = false;
            // With destroyTimer 1, the eye is expected to fly forward with its collider off, then
            // stop and enable its collider by 1.5 seconds, and be inactive by 6.5 seconds.
            eye.destroyTimer = 1;
            follow = Scene.Make<FollowPlayer>("Follower");
            board = Scene.Make<Billboard>("HealthBar");
            board.transform.position = new Vector3(0, 0, 10);
            Scene.Make<DropKey>("KeyDropper").Key = Scene.Object("Key");
        });
        Ship.transform.position = new Vector3(3, 0, -2);
        Engine.Run(0.5f);
        Assert.True(eye.transform.position.z > 5f);
        Assert.False(eye.collider.enabled);
        Assert.Equal(Ship.transform.position, follow.transform.position);
        Vector3 toCamera = (Object.FindObjectOfType<PlayerCamera>().transform.position - board.transform.position).normalized;
        // A dot product above 0.99 means the health bar's forward direction points at the camera.
        Assert.True(Vector3.Dot(board.transform.forward, toCamera) > 0.99f);
        Assert.Single(Active("Key(Clone)"));

        Engine.Run(1f);
        Assert.Equal(Vector3.zero, eye.GetComponent<Rigidbody>().velocity);
        Assert.True(eye.collider.enabled);
        // The key dropper has made one Key clone by 0.5 seconds and a second by 1.5 seconds.
        Assert.Equal(2, Active("Key(Clone)").Length);
        Engine.Run(5f);
        Assert.False(eye.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
