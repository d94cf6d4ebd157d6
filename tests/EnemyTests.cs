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
}
