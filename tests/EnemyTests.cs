using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// What the enemy prefabs and the pool hold, as a level's scene and its prefabs wire them.
public static class Mobs
{
    static ObjectPooling Pooler { get { return Object.FindObjectOfType<ObjectPooling>(); } }

    // A prefab is an asset outside the scene: it sits under an inactive holder, so only its clones run.
    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject holder = Scene.Object("Asset " + name);
        holder.SetActive(false);
        return Scene.Object(name, tag, holder.transform);
    }

    // A pooled prefab, listed in the level's ObjectPooling under its own name (the game spawns by prefab name).
    public static GameObject Pooled(string name, int size, System.Action<GameObject> build = null, string tag = "Untagged")
    {
        ObjectPooling.Pool pool = Pooler.pools.FirstOrDefault(p => p.tag == name);
        if (pool != null) return pool.prefab;
        GameObject go = Prefab(name, tag);
        build?.Invoke(go);
        Pooler.pools.Add(new ObjectPooling.Pool { tag = name, prefab = go, size = size });
        return go;
    }

    public static GameObject Effect(string name) { return Pooled(name, 4, go => go.AddComponent<DestroyScript>().destroyTime = 0.5f); }

    public static GameObject Projectile<T>(string name, int size = 3, string tag = "Untagged") where T : Component
    {
        return Pooled(name, size, go =>
        {
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<SphereCollider>().isTrigger = true;
            go.AddComponent<T>();
        }, tag);
    }

    static GameObject DamageText()
    {
        GameObject text = Prefab("DamageText");
        text.AddComponent<TextMeshPro>();
        return text;
    }

    // A BaseMob prefab's contents: agent, body, model, aggro trigger, hit box (BaseMobDeath), muzzle.
    public static BaseMobScript Mob(BaseMobScript.EnemyEnum type, Vector3 at, Transform parent = null)
    {
        GameObject go = Scene.Object(type + "Mob", "Tier1", parent);
        go.transform.position = at;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>();
        go.AddComponent<NavMeshAgent>();
        BaseMobScript mob = go.AddComponent<BaseMobScript>();
        mob.enemyType = type;
        mob.maxHealth = 100; mob.moveSpeed = 4; mob.strafeSpeed = 1; mob.turningSpeed = 2; mob.collisionDamage = 20;
        mob.attackRange = 6; mob.attackSpeed = 1; mob.bulletSpeed = 10; mob.bulletDamage = 10;
        mob.rotatePos = go.transform;
        Scene.Object("Model", "Model", go.transform);
        mob.DamageTextNum = DamageText();
        mob.deathExplosion = Effect("Death Explosion");
        GameObject aggro = Scene.Object("Aggro", "Untagged", go.transform);
        aggro.AddComponent<SphereCollider>().isTrigger = true;
        aggro.AddComponent<BaseMobAggro>();
        go.AddComponent<BaseMobDeath>();
        mob.bulletSpawnPointOne = Scene.Object("Muzzle", "Untagged", go.transform);
        mob.bulletSpawnPointOne.transform.localPosition = new Vector3(0, 0, 1);
        if (type == BaseMobScript.EnemyEnum.SpeedNode || type == BaseMobScript.EnemyEnum.SplittingNode)
            mob.bullet = Projectile<SpeedNodeShoot>("Speed Bullet", 4);
        if (mob.bullet != null) mob.bullet.GetComponent<SpeedNodeShoot>().sparks = Effect("Sparks");
        return mob;
    }

    // A mob prefab handed out by the pool (as spawners and split nodes use them).
    public static BaseMobScript PooledMob(string name, BaseMobScript.EnemyEnum type, int size)
    {
        GameObject holder = Scene.Object("Asset " + name);
        holder.SetActive(false);
        BaseMobScript mob = Mob(type, Vector3.zero, holder.transform);
        mob.name = name;
        Pooler.pools.Add(new ObjectPooling.Pool { tag = name, prefab = mob.gameObject, size = size });
        return mob;
    }

    // A PathingMob prefab's contents: agent, body, aggro trigger, hit box (PathingMobDeath), its patrol points.
    public static PathingMobScript Runner(PathingMobScript.EnemyEnum type, Vector3 at, params Vector3[] points)
    {
        GameObject go = Scene.Object(type + "Runner", "Tier1");
        go.transform.position = at;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>();
        go.AddComponent<NavMeshAgent>();
        PathingMobScript mob = go.AddComponent<PathingMobScript>();
        mob.enemyType = type;
        mob.maxHealth = 100; mob.moveSpeed = 5; mob.turningSpeed = 2;
        mob.attackRange = 6; mob.attackSpeed = 1; mob.bulletSpeed = 10; mob.bulletDamage = 10;
        mob.movePoints = points.Select((p, i) => { GameObject m = Scene.Object("Point" + i); m.transform.position = p; return m; }).ToArray();
        mob.DamageTextNum = DamageText();
        mob.deathExplosion = Prefab("Runner Explosion");
        mob.keyRunnerKey = Prefab("Key", "Key");
        GameObject aggro = Scene.Object("Aggro", "Untagged", go.transform);
        aggro.AddComponent<SphereCollider>().isTrigger = true;
        aggro.AddComponent<PathingMobAggro>();
        go.AddComponent<PathingMobDeath>();
        mob.bulletSpawnPointOne = Scene.Object("Muzzle", "Untagged", go.transform);
        return mob;
    }

    // The scene's own pieces the mobs look up: the save object by its scene name, the objective rows in use.
    public static void LevelParts(bool countKills = true)
    {
        Object.FindObjectOfType<SaveGame>().gameObject.name = "SaveManager";
        Object.FindObjectOfType<ObjTrackerCollision>().enemiesKilled = countKills;
        Object.FindObjectOfType<ObjTrackerCollision>().enemiesTotalNumber = 5;
        Player player = Object.FindObjectOfType<Player>();
        player.baseDamage = 20;
        player.baseMovementSpeed = 10;
        Shoot bullet = Projectile<Shoot>("Player Bullet", 6, "PlayerBullet").GetComponent<Shoot>();
        bullet.sparks = Effect("Bullet Sparks");
        bullet.destroyTimer = 2;
    }

    // The player's gun hands out a bullet from the pool, as Player.Shoot does.
    public static GameObject Fire(Player player)
    {
        return ObjectPooling.instance.SpawnObjectFromPool("Player Bullet", player.transform.position, player.transform.rotation, player.transform);
    }

    public static void HitWithBullet(GameObject target, Player player) { Engine.TriggerEnter(target, Fire(player)); }
}

public class EnemyTests : GameTest
{
    // A skill's effect object as the player's skills spawn it: a trigger collider under the skill's tag.
    public static GameObject Skill(string tag)
    {
        GameObject go = Scene.Object(tag, tag);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static bool Posted(string name) { return AkSoundEngine.Posted.Any(p => p.Event == name); }

    [Fact]
    public void PoolHandsOutObjectsInTurnAndTakesThemBackAfterTheirTime()
    {
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.Pooled("Sparks", 2, go => go.AddComponent<DestroyScript>().destroyTime = 0.5f);
            Mobs.Pooled("Spawn Glow", 1, go =>
            {
                go.AddComponent<SpawnPosTime>().baseDestroyTimer = 1;
                Scene.Make<ParticleSystem>("Glow", "Untagged", go.transform);
            });
            Mobs.Projectile<DestroyScript>("Test Bullet", 1).GetComponent<DestroyScript>().destroyTime = 1;
        });
        ObjectPooling pool = ObjectPooling.instance;
        GameObject a = pool.SpawnObjectFromPool("Sparks", new Vector3(1, 0, 2), Quaternion.identity, player.transform);
        GameObject b = pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, player.transform);
        Assert.NotSame(a, b);
        Assert.True(a.activeSelf);
        Assert.Equal(new Vector3(1, 0, 2), a.transform.position);
        Assert.Null(a.transform.parent);
        GameObject shot = pool.SpawnObjectFromPool("Test Bullet", Vector3.zero, Quaternion.identity, player.transform);
        Assert.Same(player.transform, shot.transform.parent);
        GameObject glow = pool.SpawnObjectFromPool("Spawn Glow", Vector3.zero, Quaternion.identity, null);
        Assert.Null(pool.SpawnObjectFromPool("Nothing", Vector3.zero, Quaternion.identity, null));

        Engine.Run(0.6f);
        Assert.False(a.activeSelf);
        Assert.False(b.activeSelf);
        Assert.True(shot.activeSelf && glow.activeSelf);
        Engine.Run(0.5f);
        Assert.False(shot.activeSelf);
        Assert.False(glow.activeSelf);

        // Spawns go round both objects in turn; the reused ones count down again from OnObjectSpawn.
        Assert.Same(a, pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, null));
        Assert.Same(b, pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, null));
        Engine.Run(0.3f);
        Assert.True(a.activeSelf);
        Engine.Run(0.3f);
        Assert.False(a.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AggroedSpeedNodeChasesAndItsPooledShotsHurtThePlayer()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () => { Mobs.LevelParts(); mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 20)); });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.Equal(1, player.GetComponent<Skills>().aggroedNum);
        Assert.True(Engine.RunUntil(() => Posted("Play_EnemyBullet"), 10f));
        float distance = Vector3.Distance(mob.transform.position, player.transform.position);
        Assert.InRange(distance, 0f, 6f);
        GameObject shot = Object.FindObjectsOfType<SpeedNodeShoot>().Single().gameObject;
        Assert.Null(shot.transform.parent);
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z < -9f);
        float health = player.currentHealth;
        Engine.TriggerEnter(shot, player.gameObject);
        Assert.Equal(health - 10, player.currentHealth);
        Assert.False(shot.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(2, AkSoundEngine.Posted.Count(p => p.Event == "Play_EnemyBullet"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayerBulletsKillAMobByArmourAndTheKillIsCountedAndPooled()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 20));
            mob.armour = 25;
        });
        Mobs.HitWithBullet(mob.gameObject, player);
        Assert.Equal(100 - 20 * 0.75f, mob.currentHealth, 3);
        for (int i = 0; i < 6; i++) Mobs.HitWithBullet(mob.gameObject, player);
        Engine.Frame();
        Assert.False(mob.gameObject.activeSelf);
        JsonStatsManager.Stats file = JsonStatsManager.instance.returnFile();
        Assert.Equal(1, file.enemiesKilledCounter);
        Assert.Equal(1, file.speedNodeCounter);
        ObjTrackerCollision tracker = Object.FindObjectOfType<ObjTrackerCollision>();
        Assert.Equal(1, tracker.enemiesCurrent);
        Assert.Equal("1", tracker.enemyCount.text);
        Assert.True(Posted("Play_DeathSound"));
        Assert.Contains(Object.FindObjectsOfType<DestroyScript>(), d => d.name.StartsWith("Death Explosion"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TankShellFallsOnItsMarkerAndKnocksThePlayerAway()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.TankNode, new Vector3(0, 0, 5));
            mob.bullet = Mobs.Projectile<TankNodeShoot>("Tank Bullet", 4);
            mob.bullet.GetComponent<TankNodeShoot>().bulletHitVFX = Mobs.Effect("Shell Blast");
            mob.bulletSpawnPointFake = Scene.Object("FakeMuzzle", "Untagged", mob.transform);
            mob.bulletIndicatorPoint = Mobs.Prefab("Shell Marker");
            mob.grenadeForce = 300;
        });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Posted("Play_TankBullet"), 5f));
        Vector3 mark = GameObject.Find("Shell Marker(Clone)").transform.position;
        Assert.Equal(0.01f, mark.y, 3);
        Assert.InRange(Vector2.Distance(new Vector2(mark.x, mark.z), new Vector2(mob.transform.position.x, mob.transform.position.z)), 0f, 6.01f);
        GameObject shell = Object.FindObjectsOfType<TankNodeShoot>().Select(t => t.gameObject)
            .Single(g => Mathf.Abs(g.transform.position.x - mark.x) < 1e-3f && Mathf.Abs(g.transform.position.z - mark.z) < 1e-3f);
        Assert.True(shell.transform.position.y >= 7f);
        Vector3 away = (player.transform.position - shell.transform.position).normalized;
        Engine.TriggerEnter(shell, player.gameObject);
        Assert.Equal(140, player.currentHealth);
        Assert.True(Vector3.Dot(player.GetComponent<Rigidbody>().velocity.normalized, away) > 0.99f);
        Assert.False(shell.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BoomBoxWindsUpThenPushesAndHurtsThePlayerOncePerCooldown()
    {
        BaseMobScript mob = null;
        GameObject area = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.BoomBox, new Vector3(0, 0, 3));
            mob.attackRange = 0; mob.attackSpeed = 10; mob.pushForce = 500; mob.bulletDamage = 15; mob.moveSpeed = 0.2f;
            mob.boomVFX = Mobs.Prefab("Boom VFX");
            mob.shootPos1 = Scene.Object("ShootPos1", "Untagged", mob.transform);
            area = Scene.Object("PushArea", "Untagged", mob.transform);
            area.AddComponent<SphereCollider>().isTrigger = true;
            area.AddComponent<BoomBoxShoot>();
        });
        Assert.Equal(75, mob.armour);
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Engine.TriggerEnter(area, player.gameObject);
        Engine.Run(4.5f);
        Assert.Equal(225, mob.armour);
        Assert.Equal(150, player.currentHealth);
        Assert.True(Engine.RunUntil(() => Posted("Play_BoomBox"), 2f));
        Assert.Equal(135, player.currentHealth);
        Assert.True(player.GetComponent<Rigidbody>().velocity.z < 0);
        Engine.Run(5f);
        Assert.Equal(75, mob.armour);
        Assert.Single(AkSoundEngine.Posted, p => p.Event == "Play_BoomBox");
        Assert.Equal(135, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TierThreePulseHurtsAndSlowsThePlayerOnceAtATime()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.PulsatingNode, new Vector3(0, 0, 4));
            mob.bullet = Mobs.Pooled("Node_Pulse", 3, go =>
            {
                go.AddComponent<SphereCollider>().isTrigger = true;
                PulsatingNodeShoot pulse = go.AddComponent<PulsatingNodeShoot>();
                pulse.tierThree = true; pulse.slowTime = 1; pulse.slowAmount = 0.5f;
            });
        });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<PulsatingNodeShoot>() != null, 2f));
        GameObject pulse = Object.FindObjectOfType<PulsatingNodeShoot>().gameObject;
        Engine.TriggerEnter(pulse, player.gameObject);
        Engine.TriggerEnter(pulse, player.gameObject);
        Assert.Equal(130, player.currentHealth);
        Assert.Equal(5, player.movementSpeed);
        Assert.True(pulse.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(10, player.movementSpeed);
        Assert.False(player.isCurrentlySlowed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LauncherRocketHomesHurtsAndCanBeShotDown()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.Launcher, new Vector3(3, 0, 5));
            mob.bullet = Mobs.Projectile<LauncherShoot>("Rocket", 2);
            mob.bullet.GetComponent<LauncherShoot>().bulletHitVFX = Mobs.Effect("Rocket Blast");
            mob.bulletSpeed = 2; mob.bulletTimeToDeath = 5; mob.attackSpeed = 2;
        });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<LauncherShoot>() != null, 2f));
        GameObject rocket = Object.FindObjectOfType<LauncherShoot>().gameObject;
        float start = Vector3.Distance(rocket.transform.position, player.transform.position);
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(rocket.transform.position, player.transform.position) < start - 0.8f);
        GameObject bullet = Mobs.Fire(player);
        Engine.TriggerEnter(rocket, bullet);
        Assert.Equal(1, JsonStatsManager.instance.returnFile().rocketCount);
        Assert.False(rocket.activeSelf || bullet.activeSelf);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<LauncherShoot>() != null, 3f));
        Engine.TriggerEnter(Object.FindObjectOfType<LauncherShoot>().gameObject, player.gameObject);
        Assert.Equal(140, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkillHitsImmobiliseFearAndWeakenUntilTheirTimersEnd()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 4));
            mob.maxHealth = 1000;
        });
        Engine.TriggerEnter(mob.gameObject, Skill("NanoTornado"));
        Assert.Equal(1000 - (95 + 0.45f * 20), mob.currentHealth, 3);
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Vector3 at = mob.transform.position;
        Engine.Run(1f);
        Assert.True(mob.immboilized);
        Assert.Equal(at, mob.transform.position);
        Assert.False(Posted("Play_EnemyBullet"));

        Engine.TriggerEnter(mob.gameObject, Skill("LifeLine"));
        Assert.True(mob.feared && mob.weakened);
        float health = mob.currentHealth;
        Mobs.HitWithBullet(mob.gameObject, player);
        Assert.Equal(health - 20 * 1.15f, mob.currentHealth, 3);
        Engine.TriggerEnter(mob.gameObject, Skill("Slowball"));
        Engine.Frame();
        Assert.True(mob.slowed);
        Assert.True(SaveGame.instance.skillsUsed[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("DP"));

        Engine.Run(4f);
        Assert.False(mob.immboilized || mob.feared || mob.weakened || mob.slowed);
        Assert.True(Posted("Play_EnemyBullet"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AfterburnerBlightCutsTheMobsShotAndCollisionDamage()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 30));
            mob.damageOnCollision = true;
        });
        player.GetComponent<Skills>().BackF = true;
        Mobs.HitWithBullet(mob.gameObject, player);
        Engine.Frame();
        Assert.True(mob.blighted);
        Assert.True(SaveGame.instance.skillsUsed[51]);
        Assert.Equal(7.5f, mob.bulletDamage);
        Engine.TriggerEnter(mob.gameObject, player.gameObject);
        Assert.Equal(135, player.currentHealth);
        Engine.Run(2f);
        Assert.False(mob.blighted);
        Assert.Equal(10, mob.bulletDamage);
        Assert.Equal(20, mob.collisionDamage);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AcidStacksLowerArmourForOneLifeOfAPooledMob()
    {
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            Mobs.PooledMob("Acid Node", BaseMobScript.EnemyEnum.SpeedNode, 1).armour = 10;
        });
        Skills skills = player.GetComponent<Skills>();
        skills.LS = true;
        skills.AcidPrime = Mobs.Prefab("AcidPrime");
        for (int life = 0; life < 2; life++)
        {
            GameObject go = ObjectPooling.instance.SpawnObjectFromPool("Acid Node", new Vector3(0, 0, 30), Quaternion.identity, null);
            BaseMobScript mob = go.GetComponent<BaseMobScript>();
            Engine.Frame();
            Assert.Equal(100, mob.currentHealth);
            Mobs.HitWithBullet(go, player);
            Assert.Equal(1, mob.DeathScript.AcidPrimeStacks);
            Assert.Equal(10 - 2.4f, mob.armour, 3);
            while (go.activeSelf) { Mobs.HitWithBullet(go, player); Engine.Frame(); }
            Assert.Equal(10, mob.armour, 3);
            Assert.Equal(0, mob.DeathScript.AcidPrimeStacks);
        }
        Assert.True(SaveGame.instance.skillsUsed[48]);
        Assert.Equal(2, JsonStatsManager.instance.returnFile().enemiesKilledCounter);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SplitNodeDiesIntoFourChasingChildrenFromThePool()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            mob = Mobs.Mob(BaseMobScript.EnemyEnum.SplittingNode, new Vector3(0, 0, 30));
            mob.spawnedObject = Mobs.PooledMob("Split Child", BaseMobScript.EnemyEnum.ShellNode, 4).gameObject;
            GameObject[] points = Enumerable.Range(0, 4).Select(i => Scene.Object("Split" + i, "Untagged", mob.transform)).ToArray();
            for (int i = 0; i < 4; i++) points[i].transform.localPosition = new Vector3(i, 0, 0);
            mob.splitSpawnOne = points[0]; mob.splitSpawnTwo = points[1]; mob.splitSpawnThree = points[2]; mob.splitSpawnFour = points[3];
        });
        while (mob.gameObject.activeSelf) { Mobs.HitWithBullet(mob.gameObject, player); Engine.Frame(); }
        BaseMobScript[] children = Object.FindObjectsOfType<BaseMobScript>().Where(m => m.name.StartsWith("Split Child")).ToArray();
        Assert.Equal(4, children.Length);
        Assert.All(children, c => Assert.True(c.isASplitNode && c.GetIsMoving()));
        Assert.Equal(new[] { 0f, 1f, 2f, 3f }, children.Select(c => c.transform.position.x).OrderBy(x => x));
        Assert.Equal(1, JsonStatsManager.instance.returnFile().splitNodeCounter);
        Engine.Run(1f);
        Assert.All(children, c => Assert.True(c.transform.position.z < 30f - 3f));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KeyRunnerPatrolsItsPointsAndDropsAKeyWhenShot()
    {
        PathingMobScript runner = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            runner = Mobs.Runner(PathingMobScript.EnemyEnum.KeyRunner, new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(20, 0, 10));
            runner.armour = 25;
        });
        Assert.True(Engine.RunUntil(() => Vector3.Distance(runner.transform.position, new Vector3(20, 0, 10)) < 0.5f, 5f));
        Assert.True(Engine.RunUntil(() => Vector3.Distance(runner.transform.position, new Vector3(10, 0, 10)) < 0.5f, 5f));
        Mobs.HitWithBullet(runner.gameObject, player);
        Assert.Equal(100 - 20 * 0.75f, runner.currentHealth, 3);
        while (runner.gameObject.activeSelf) { Mobs.HitWithBullet(runner.gameObject, player); Engine.Frame(); }
        GameObject key = GameObject.Find("Key(Clone)");
        Assert.True(Vector3.Distance(runner.transform.position, key.transform.position) < 1e-3f);
        JsonStatsManager.Stats file = JsonStatsManager.instance.returnFile();
        Assert.Equal(1, file.keyRunnerCount);
        Assert.Equal(1, file.enemiesKilledCounter);
        Assert.Equal(1, Object.FindObjectOfType<ObjTrackerCollision>().enemiesCurrent);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FleeingRunnerRunsAndPathingHitsRecordLSAndLBUnderTheirOwnIndexes()
    {
        PathingMobScript runner = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            runner = Mobs.Runner(PathingMobScript.EnemyEnum.FleeingKeyRunner, new Vector3(0, 0, 3), new Vector3(0, 0, 3));
        });
        Engine.Run(1f);
        Assert.True(runner.transform.position.z > 6f);
        Skills skills = player.GetComponent<Skills>();
        skills.LS = true;
        skills.LB = true;
        skills.LashingBlitzCollider = Mobs.Prefab("Lashing Blitz");
        GameObject bullet = Mobs.Fire(player);
        Engine.TriggerEnter(runner.gameObject, bullet);
        Assert.Equal(80, runner.currentHealth);
        Assert.True(bullet.activeSelf);
        Assert.Equal(4, bullet.GetComponent<Shoot>().bulletDamage);
        Assert.True(SaveGame.instance.skillsUsed[48] && SaveGame.instance.skillsUsed[46]);
        Assert.False(SaveGame.instance.skillsUsed[38] || SaveGame.instance.skillsUsed[33]);
        Assert.Equal(1, PlayerPrefs.GetInt("LS"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AfterburnerKeepsBurningOnceTheTimeCapsuleIsGone()
    {
        BaseMobScript mob = null;
        Player player = Scene.LoadLevel(2, () => { Mobs.LevelParts(); mob = Mobs.Mob(BaseMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 30)); });
        // The capsule lives 8 s and the skill's flag 8.5 s: this is that last half second.
        player.GetComponent<Skills>().isTimeCap = true;
        Engine.TriggerEnter(mob.gameObject, Skill("Afterburner"));
        Engine.Run(1f);
        Assert.True(mob.currentHealth <= 100 - 4 * (6 + 20 * 0.18f) / 5);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SurvivalMobsHitHarderAndTheirDeathsGoToTheRound()
    {
        BaseMobScript mob = null;
        LevelManager level = null;
        Player player = Scene.LoadLevel(10, () =>
        {
            Mobs.LevelParts();
            level = Scene.Make<LevelManager>("LevelManager");
            level.mobCountManagement.INITEnemiesToSpawn = 5;
            Mobs.PooledMob("Survival Node", BaseMobScript.EnemyEnum.SpeedNode, 1).survHealth = 100;
        }, survival: true);
        level.currentLevel = 4;
        GameObject go = ObjectPooling.instance.SpawnObjectFromPool("Survival Node", new Vector3(0, 0, 4), Quaternion.identity, null);
        mob = go.GetComponent<BaseMobScript>();
        Engine.Frame();
        Assert.Equal(100 * 1.6f, mob.currentHealth, 3);
        Assert.True(mob.bulletDamage >= Mathf.Ceil(10 * 1.12f));
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<SpeedNodeShoot>() != null, 2f));
        float health = player.currentHealth;
        Engine.TriggerEnter(Object.FindObjectOfType<SpeedNodeShoot>().gameObject, player.gameObject);
        Assert.Equal(health - mob.bulletDamage, player.currentHealth);
        while (go.activeSelf) { Mobs.HitWithBullet(go, player); Engine.Frame(); }
        Assert.Equal(1, level.mobCountManagement.CurLevelKills);
        Assert.Equal(0, JsonStatsManager.instance.returnFile().enemiesKilledCounter);
        // The player's own stat trees are not filled in survival here (Skills.ROFSTAT): not the mobs' part.
        Assert.DoesNotContain(Engine.Exceptions, e => !e.StackTrace.Contains("Skills.ROFSTAT"));
    }
}
