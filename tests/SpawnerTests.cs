using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Prefabs, pools and encounter pieces as a level's scene holds them; to be called inside a scene builder.
public static class EncounterKit
{
    public static GameObject SpawnFx, DeathFx;

    public static ObjTrackerCollision Tracker => Object.FindObjectOfType<ObjTrackerCollision>();
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    // A prefab kept out of play, registered in the scene's pool under its name.
    public static GameObject Prefab(string name, string tag = "Untagged", int size = 4)
    {
        GameObject prefab = Scene.Object(name, tag);
        prefab.SetActive(false);
        Object.FindObjectOfType<ObjectPooling>().pools.Add(new ObjectPooling.Pool { tag = name, prefab = prefab, size = size });
        return prefab;
    }

    // The effects every spawner uses and the player's pooled bullet (damage 10).
    public static void Pools()
    {
        Object.FindObjectOfType<SaveGame>().gameObject.name = "SaveManager";
        SpawnFx = Prefab("SpawnFX");
        DeathFx = Prefab("DeathFX");
        GameObject bullet = Prefab("PlayerBullet", "PlayerBullet", 8);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<Shoot>().sparks = Prefab("Sparks");
        bullet.GetComponent<Shoot>().destroyTimer = 2;
        Object.FindObjectOfType<Player>().baseDamage = 10;
    }

    // A pooled mob; Doom prefabs keep the mob script on a child.
    public static GameObject Mob(string name, BaseMobScript.EnemyEnum type, bool onChild = false)
    {
        GameObject prefab = Prefab(name, "Tier1");
        GameObject body = onChild ? Scene.Object("Body", "Tier1", prefab.transform) : prefab;
        body.AddComponent<BoxCollider>();
        body.AddComponent<NavMeshAgent>();
        Scene.Object("Model", "Model", body.transform);
        GameObject hurtbox = Scene.Object("Hurtbox", "Untagged", body.transform);
        hurtbox.AddComponent<SphereCollider>().isTrigger = true;
        Scene.Wire(hurtbox.AddComponent<BaseMobDeath>());
        BaseMobScript mob = body.AddComponent<BaseMobScript>();
        mob.enemyType = type;
        mob.maxHealth = mob.survHealth = 10;
        mob.moveSpeed = 4;
        mob.bulletSpeed = 10;
        mob.bulletDamage = 5;
        mob.bulletTimeToDeath = 3;
        Scene.Wire(mob);
        return prefab;
    }

    // A spawner with its hit box and flee zone; enemies[] filled as the spawner prefab orders them.
    public static EnemySpawner Spawner(string name, Vector3 position, params (int slot, GameObject mob)[] enemies)
    {
        EnemySpawner spawner = Scene.Make<EnemySpawner>(name, "Spawner");
        spawner.transform.position = position;
        spawner.gameObject.AddComponent<Animator>();
        spawner.maxHealth = 30;
        spawner.timeBetweenSpawns = 5;
        spawner.spawnParticleLifetime = 1;
        spawner.enemies = new GameObject[22];
        foreach (var (slot, mob) in enemies) spawner.enemies[slot] = mob;
        spawner.spawnParticleEffect = SpawnFx;
        spawner.deathVFX = DeathFx;
        Scene.Wire(spawner);
        GameObject hitbox = Scene.Object("Hitbox", "Untagged", spawner.transform);
        hitbox.AddComponent<BoxCollider>();
        hitbox.AddComponent<EnemySpawnerDeath>();
        GameObject flee = Scene.Object("FleeZone", "Untagged", spawner.transform);
        flee.AddComponent<SphereCollider>().isTrigger = true;
        flee.AddComponent<EnemySpawnerFlee>();
        return spawner;
    }

    public static T Trigger<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = Scene.Object(name, "Untagged", parent);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    public static GeneratorScript Generator(params GameObject[] spawners)
    {
        GeneratorScript generator = Scene.Make<GeneratorScript>("Generator");
        generator.maxHealth = 20;
        Scene.Wire(generator);
        GameObject hitbox = Scene.Object("Hitbox", "Untagged", generator.transform);
        hitbox.AddComponent<BoxCollider>();
        hitbox.AddComponent<GeneratorDeath>();
        generator.Spawner.AddRange(spawners);
        return generator;
    }

    // The player's bullet, from the pool as Player.Shoot takes it, striking the target.
    public static void Hit(GameObject target, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            GameObject bullet = ObjectPooling.instance.SpawnObjectFromPool("PlayerBullet", Player.transform.position, Quaternion.identity, Player.transform);
            Engine.CollisionEnter(bullet, target);
        }
    }

    public static GameObject[] Active(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name && g.activeInHierarchy).ToArray();
}

public class SpawnerTests : GameTest
{
    static GameObject Player => EncounterKit.Player;

    [Fact]
    public void SpawnerSendsPooledEnemiesAtThePlayerThenDiesToBulletsAndCounts()
    {
        EnemySpawner spawner = null;
        Scene.LoadLevel(2, () =>
        {
            EncounterKit.Tracker.spawnersObliterated = true;
            EncounterKit.Tracker.spawnersTotalNumber = 1;
            EncounterKit.Pools();
            spawner = EncounterKit.Spawner("Spawner", new Vector3(0, 0, 20), (0, EncounterKit.Mob("Shell", BaseMobScript.EnemyEnum.ShellNode)));
            spawner.fleeBool = true;
            spawner.fleeSpeed = 5;
        });
        Assert.Single(EncounterKit.Active("SpawnFX(Clone)"));
        Assert.Empty(EncounterKit.Active("Shell(Clone)"));
        Engine.Run(1.1f);
        GameObject shell = Assert.Single(EncounterKit.Active("Shell(Clone)"));
        float start = Vector3.Distance(shell.transform.position, Player.transform.position);
        Engine.Run(1f);
        Assert.True(Vector3.Distance(shell.transform.position, Player.transform.position) < start - 2f);

        Engine.TriggerStay(Player, spawner.transform.Find("FleeZone").gameObject);
        Assert.True(spawner.transform.position.z > 20f);

        GameObject hitbox = spawner.transform.Find("Hitbox").gameObject;
        EncounterKit.Hit(hitbox);
        Engine.Frame();
        Assert.Equal(20f / 30f, spawner.HealthImage.fillAmount, 3);
        EncounterKit.Hit(hitbox, 2);
        Engine.Frames(2);
        Assert.True(spawner == null);
        Assert.Equal("1", EncounterKit.Tracker.spawnerCount.text);
        Assert.Equal(0, EncounterKit.Tracker.TotalObjectiveCount);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_OBJSound");
        Assert.Single(EncounterKit.Active("DeathFX(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EncounterTriggersStartStopAndClearSpawners()
    {
        EnemySpawner waiting = null, stopped = null, doomed = null;
        SpawnEnemiesTrigger start = null; StopSpawnTrigger stop = null, destroy = null; StopSpawnTriggerWall wall = null;
        SpawnerAggroRange aggro = null; GameObject walls = null, otherTrigger = null;
        Scene.LoadLevel(2, () =>
        {
            EncounterKit.Pools();
            waiting = EncounterKit.Spawner("Waiting", new Vector3(0, 0, 20), (0, EncounterKit.Mob("Shell", BaseMobScript.EnemyEnum.ShellNode)));
            waiting.isSpawning = false;
            stopped = EncounterKit.Spawner("Stopped", new Vector3(10, 0, 20), (0, EncounterKit.Mob("StoppedShell", BaseMobScript.EnemyEnum.ShellNode)));
            doomed = EncounterKit.Spawner("Doomed", new Vector3(-10, 0, 20), (0, EncounterKit.Mob("DoomedShell", BaseMobScript.EnemyEnum.ShellNode)));
            start = EncounterKit.Trigger<SpawnEnemiesTrigger>("StartTrigger");
            start.enemySpawner.Add(waiting.gameObject);
            start.enemies.Add(walls = Scene.Object("Walls"));
            start.triggers.Add(otherTrigger = Scene.Object("OtherTrigger"));
            stop = EncounterKit.Trigger<StopSpawnTrigger>("StopTrigger");
            stop.enemySpawner.Add(stopped.gameObject);
            destroy = EncounterKit.Trigger<StopSpawnTrigger>("DestroyTrigger");
            destroy.destroySpawner = true;
            destroy.enemySpawner.Add(doomed.gameObject);
            wall = EncounterKit.Trigger<StopSpawnTriggerWall>("EndWall");
            wall.enemySpawners.Add(waiting.gameObject);
            aggro = EncounterKit.Trigger<SpawnerAggroRange>("AggroRange", stopped.transform);
        });
        Assert.False(walls.activeSelf);

        Engine.TriggerEnter(Player, start.gameObject);
        Engine.Run(1.1f);
        Assert.Single(EncounterKit.Active("Shell(Clone)"));
        Assert.True(walls.activeSelf);
        Assert.False(otherTrigger.activeSelf);
        Assert.False(start.gameObject.activeSelf);

        // Leaving the aggro range puts its spawner away; coming back brings it out again.
        Engine.TriggerExit(Player, aggro.gameObject);
        Assert.False(stopped.gameObject.activeSelf);
        Engine.TriggerEnter(Player, aggro.gameObject);
        Assert.True(stopped.gameObject.activeSelf);

        Engine.TriggerEnter(Player, stop.gameObject);
        Engine.TriggerEnter(Player, destroy.gameObject);
        int shells = EncounterKit.Active("StoppedShell(Clone)").Length;
        Engine.Run(6f);
        Assert.Equal(shells, EncounterKit.Active("StoppedShell(Clone)").Length);
        Assert.True(doomed == null);

        GameObject tierMob = EncounterKit.Active("Shell(Clone)").First();
        Engine.TriggerEnter(tierMob, wall.gameObject);
        Assert.Equal(0f, tierMob.GetComponent<BaseMobScript>().currentHealth);
        Engine.TriggerEnter(Player, wall.gameObject);
        Engine.Frame();
        Assert.True(waiting == null);
    }

    [Fact]
    public void EnemyGateOpensOnceItsEnemiesAreDead()
    {
        EnemyGate gate = null;
        GameObject[] guards = null;
        Scene.LoadLevel(2, () =>
        {
            EncounterKit.Pools();
            GameObject shell = EncounterKit.Mob("Shell", BaseMobScript.EnemyEnum.ShellNode);
            guards = Enumerable.Range(0, 3).Select(i => Object.Instantiate(shell, new Vector3(i * 3, 0, 30), Quaternion.identity)).ToArray();
            foreach (GameObject guard in guards) guard.SetActive(true);
            gate = Scene.Make<EnemyGate>("Gate");
            gate.enemies.AddRange(guards);
        });
        guards[0].GetComponent<BaseMobScript>().currentHealth = 0;
        Engine.Run(1.5f);
        Assert.False(guards[0].activeSelf);
        Assert.True(gate != null);
        guards[1].GetComponent<BaseMobScript>().currentHealth = 0;
        guards[2].GetComponent<BaseMobScript>().currentHealth = 0;
        Engine.Run(1.1f);
        Assert.True(gate == null);
    }

    [Fact]
    public void TutorialEncounterRunsTwoWavesBehindWalls()
    {
        TutorialSpawners tutorial = null;
        EnemySpawner first = null;
        EnemySpawner[] wave = null;
        GameObject wall = null;
        Scene.LoadLevel(3, () =>
        {
            EncounterKit.Pools();
            GameObject shell = EncounterKit.Mob("Shell", BaseMobScript.EnemyEnum.ShellNode);
            tutorial = EncounterKit.Trigger<TutorialSpawners>("TutorialEncounter");
            tutorial.gameObject.AddComponent<BossCamera>();
            Scene.Wire(tutorial.GetComponent<BossCamera>());
            first = EncounterKit.Spawner("First", new Vector3(0, 0, 20), (0, shell));
            wave = Enumerable.Range(1, 4).Select(i => EncounterKit.Spawner("Wave" + i, new Vector3(i * 5, 0, 20), (0, shell))).ToArray();
            tutorial.initialSpawner = first.gameObject;
            (tutorial.spawner1, tutorial.spawner2, tutorial.spawner3, tutorial.spawner4) = (wave[0].gameObject, wave[1].gameObject, wave[2].gameObject, wave[3].gameObject);
            tutorial.walls = new[] { wall = Scene.Object("Wall") };
            Scene.Wire(tutorial);
        });
        Assert.False(first.gameObject.activeSelf || wall.activeSelf);
        Engine.TriggerEnter(Player, tutorial.gameObject);
        Engine.Frame();
        Assert.True(first.gameObject.activeSelf && wall.activeSelf);
        Assert.False(tutorial.GetComponent<BoxCollider>().enabled);

        Object.FindObjectOfType<PlayerCamera>().bossCam = true;
        EncounterKit.Hit(first.transform.Find("Hitbox").gameObject, 3);
        Engine.Frames(3);
        Assert.All(wave, s => Assert.True(s.gameObject.activeSelf));
        Assert.False(Object.FindObjectOfType<PlayerCamera>().bossCam);
        Assert.StartsWith("WATCH OUT!", tutorial.dialogue.text);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "TutorialLine_07");
        Engine.Run(8f);
        Assert.Equal("", tutorial.dialogue.text);
        Assert.True(wall.activeSelf);

        Engine.Frame();
        foreach (EnemySpawner s in wave) EncounterKit.Hit(s.transform.Find("Hitbox").gameObject, 3);
        Engine.Frames(3);
        Assert.False(wall.activeSelf);
        Assert.Equal("Nice Work!", tutorial.dialogue.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SurvivalSpawnsByNameAndItsSpawnersDie()
    {
        EnemySpawner spawner = null;
        int spawned = 0;
        Scene.LoadLevel(10, () =>
        {
            Scene.Make<LevelManager>("LevelManager").mobCountManagement.INITEnemiesToSpawn = 50;
            // Survival loads no slot, so the stat trees are the player's own, as its prefab holds them.
            Player p = Object.FindObjectOfType<Player>();
            System.Collections.Generic.List<bool> Tree() => new System.Collections.Generic.List<bool>(new bool[10]);
            (p.healthTree, p.armourTree, p.movementTree, p.rateOfFireTree, p.damageTree, p.cCritTree, p.dCritTree) = (Tree(), Tree(), Tree(), Tree(), Tree(), Tree(), Tree());
            EncounterKit.Pools();
            spawner = EncounterKit.Spawner("Spawner", new Vector3(0, 0, 20),
                (14, EncounterKit.Mob("Doom", BaseMobScript.EnemyEnum.ShellNode, true)), (15, EncounterKit.Mob("Doom2", BaseMobScript.EnemyEnum.ShellNode, true)),
                (16, EncounterKit.Mob("Launcher", BaseMobScript.EnemyEnum.Launcher)));
        }, survival: true);
        GameEvents.current.OnSpawnedEnemy += () => spawned++;
        Engine.Run(6f);
        Assert.Empty(EncounterKit.Active("SpawnFX(Clone)"));

        spawner.StartCoroutine("SurvivalSpawn", "Doom");
        Assert.Equal(1, spawned);
        Engine.Run(1.1f);
        GameObject doom = Assert.Single(EncounterKit.Active("Doom2(Clone)").Concat(EncounterKit.Active("Doom(Clone)")));
        Assert.Empty(EncounterKit.Active("Launcher(Clone)"));
        float start = Vector3.Distance(doom.transform.GetChild(0).position, Player.transform.position);
        Engine.Run(1f);
        Assert.True(Vector3.Distance(doom.transform.GetChild(0).position, Player.transform.position) < start);

        EncounterKit.Hit(spawner.transform.Find("Hitbox").gameObject, 3);
        Engine.Frames(2);
        Assert.True(spawner == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GeneratorDiesCountsAndTakesItsSpawnersWithIt()
    {
        GeneratorScript generator = null;
        EnemySpawner spawner = null;
        GameObject plain = null, item = null, sphere = null;
        Scene.LoadLevel(2, () =>
        {
            EncounterKit.Tracker.generatorsDestroyed = true;
            EncounterKit.Tracker.generatorsTotalNumber = 1;
            EncounterKit.Pools();
            spawner = EncounterKit.Spawner("Spawner", new Vector3(0, 0, 20), (0, EncounterKit.Mob("Shell", BaseMobScript.EnemyEnum.ShellNode)));
            generator = EncounterKit.Generator(spawner.gameObject, plain = Scene.Object("Barrier"));
            generator.AddItems.Add(item = Scene.Object("Reward"));
            item.SetActive(false);
        });
        sphere = generator.Spherethingy;
        GameObject hitbox = generator.transform.Find("Hitbox").gameObject;
        EncounterKit.Hit(hitbox);
        Engine.Frame();
        Assert.Equal(0.5f, generator.HealthImage.fillAmount, 3);
        Assert.Equal("10", generator.textmesh.text);
        Assert.Single(EncounterKit.Active("DamageTextNum(Clone)"));

        EncounterKit.Hit(hitbox);
        Engine.Frames(2);
        Assert.Equal("1", EncounterKit.Tracker.generatorCount.text);
        Assert.Equal(0, EncounterKit.Tracker.TotalObjectiveCount);
        Assert.Equal(1, JsonStatsManager.instance.returnFile().generatorCount);
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_GeneratorSound");
        Assert.Contains(AkSoundEngine.Posted, p => p.Event == "Play_OBJSound");
        Assert.True(spawner == null && plain == null && sphere == null);
        Assert.Single(EncounterKit.Active("DeathFX(Clone)"));
        Assert.True(item.activeSelf);

        // A dead generator takes no more hits.
        EncounterKit.Hit(hitbox);
        Assert.Equal(2, EncounterKit.Active("DamageTextNum(Clone)").Length);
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
            EncounterKit.Pools();
            GameObject bullet = EncounterKit.Prefab("Speed Bullet");
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<SphereCollider>().isTrigger = true;
            bullet.AddComponent<SpeedNodeShoot>().sparks = EncounterKit.Prefab("EnemySparks");
            mob = Object.Instantiate(EncounterKit.Mob("Speed", BaseMobScript.EnemyEnum.SpeedNode));
            mob.transform.position = new Vector3(0, 0, 30);
            ship = Scene.Make<ArmadaShip>("Ship", "Armada");
            ship.gameObject.AddComponent<BoxCollider>();
            ship.maxHealth = 8;
            ship.regenTimer = 5;
            ship.shipmesh = Scene.Object("Mesh", "Untagged", ship.transform);
            ship.shipmesh.AddComponent<MeshRenderer>();
            squadron = Scene.Make<SquadronColors>("Squadron");
            squadron.skins = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
            squadron.ships = new Renderer[] { ship.shipmesh.GetComponent<MeshRenderer>() };
            Scene.Wire(squadron);
        });
        mob.SetActive(true);
        Engine.Frame();
        Assert.Contains(ship.shipmesh.GetComponent<MeshRenderer>().material, squadron.skins);

        GameObject shot = ObjectPooling.instance.SpawnObjectFromPool("Speed Bullet", mob.transform.position, Quaternion.identity, mob.transform);
        Engine.TriggerEnter(shot, ship.gameObject);
        Assert.Single(EncounterKit.Active("EnemySparks(Clone)"));
        Assert.False(shot.activeSelf);
        Engine.Frame();
        Assert.True(ship.GetComponent<Collider>().enabled);

        shot = ObjectPooling.instance.SpawnObjectFromPool("Speed Bullet", mob.transform.position, Quaternion.identity, mob.transform);
        Engine.TriggerEnter(shot, ship.gameObject);
        Engine.Frame();
        Assert.False(ship.GetComponent<Collider>().enabled || ship.shipmesh.GetComponent<MeshRenderer>().enabled);
        Engine.Run(5f);
        Assert.True(ship.GetComponent<Collider>().enabled && ship.shipmesh.GetComponent<MeshRenderer>().enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SmallHelpersFollowFaceAndDrop()
    {
        Eye eye = null;
        FollowPlayer follow = null;
        Billboard board = null;
        DropKey dropper = null;
        Scene.LoadLevel(2, () =>
        {
            eye = Scene.Make<Eye>("Eye");
            eye.gameObject.AddComponent<Rigidbody>().useGravity = false;
            eye.collider = eye.gameObject.AddComponent<SphereCollider>();
            eye.collider.enabled = false;
            eye.destroyTimer = 1;
            follow = Scene.Make<FollowPlayer>("Follower");
            follow.transform.position = new Vector3(5, 0, 5);
            board = Scene.Make<Billboard>("HealthBar");
            board.transform.position = new Vector3(0, 0, 10);
            dropper = Scene.Make<DropKey>("KeyDropper");
            dropper.Key = Scene.Object("Key");
        });
        Player.transform.position = new Vector3(3, 0, -2);
        Engine.Run(0.5f);
        Assert.True(eye.transform.position.z > 5f);
        Assert.False(eye.collider.enabled);
        Assert.Equal(Player.transform.position, follow.transform.position);
        Vector3 toCamera = (Object.FindObjectOfType<PlayerCamera>().transform.position - board.transform.position).normalized;
        Assert.True(Vector3.Dot(board.transform.forward, toCamera) > 0.99f);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Key(Clone)");

        Engine.Run(1f);
        Assert.Equal(Vector3.zero, eye.GetComponent<Rigidbody>().velocity);
        Assert.True(eye.collider.enabled);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Key(Clone)"));
        Engine.Run(5f);
        Assert.False(eye.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
