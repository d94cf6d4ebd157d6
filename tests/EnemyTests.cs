/*
 * Builds enemy prefabs, pools and the player's bullet in code, then checks how mobs move, fire,
 * take damage, die and come back through the object pool. Mobs puts together the pieces a level's
 * prefabs would carry. Inactive holders keep prefabs from running, Pooled lists them by name in
 * the level's ObjectPooling, and Level loads build index 2 with the parts wired inside the load
 * callback so their start code sees them. Tests drive triggers, input and time through Engine and
 * Devices, then assert on health, armour, positions, stats, save flags and posted sound events.
 * The player's damage of 20 and the mob defaults set here underlie the tests' arithmetic.
 */
using System;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

// What the enemy prefabs and the pool hold, as a level's scene and its prefabs wire them.
public static class Mobs
{
    /// <summary>
    /// The pooler is looked up on every use, so a pooler from an earlier scene is never reused.
    /// </summary>
    static ObjectPooling Pooler { get { return Object.FindObjectOfType<ObjectPooling>(); } }

    // A prefab is an asset outside the scene: it sits under an inactive holder, so only its clones run.
    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Each call makes a new holder, so two prefabs with one name are separate objects; the
        // child stays activeSelf but is inactive in the hierarchy.
        GameObject holder = Scene.Object("Asset " + name);
        holder.SetActive(false);
        return Scene.Object(name, tag, holder.transform);
    }

    // Listed in the level's ObjectPooling under the prefab's own name, as the game spawns by prefab name.
    public static GameObject Pooled(string name, int size, Action<GameObject> build = null, string tag = "Untagged")
    {
        // Pools are matched by tag equal to the name. An existing pool wins, so a second call
        // returns the first prefab and ignores the new size, build action and tag.
        ObjectPooling.Pool pool = Pooler.pools.FirstOrDefault(p => p.tag == name);
        if (pool != null) return pool.prefab;
        GameObject go = Prefab(name, tag);
        build?.Invoke(go);
        Pooler.pools.Add(new ObjectPooling.Pool { tag = name, prefab = go, size = size });
        return go;
    }

    /// <summary>
    /// Effects sit in a pool of 4 and last 0.5 s through their DestroyScript.
    /// </summary>
    public static GameObject Effect(string name) { return Pooled(name, 4, go => go.AddComponent<DestroyScript>().destroyTime = 0.5f); }

    public static GameObject Projectile<T>(string name, int size = 3, string tag = "Untagged") where T : Component
    {
        // The projectile gets a gravity-free rigidbody, a trigger sphere and the shot script T;
        // the tag goes on the prefab itself.
        return Pooled(name, size, go =>
        {
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<SphereCollider>().isTrigger = true;
            go.AddComponent<T>();
        }, tag);
    }

    // A mob prefab's body: rigidbody, collider, agent, the mob's script, its aggro trigger and its hit script.
    static T Body<T, TAggro, THit>(string name, Vector3 at, Transform parent) where T : Component where TAggro : Component where THit : Component
    {
        // Every mob body is tagged Tier1, whatever its type.
        GameObject go = Scene.Object(name, "Tier1", parent);
        go.transform.position = at;
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>();
        go.AddComponent<NavMeshAgent>();
        T mob = go.AddComponent<T>();
        // The aggro trigger is a child object, which is why tests enter it through the mob's
        // AggroScript and not the mob itself.
        GameObject aggro = Scene.Object("Aggro", "Untagged", go.transform);
        aggro.AddComponent<SphereCollider>().isTrigger = true;
        aggro.AddComponent<TAggro>();
        go.AddComponent<THit>();
        return mob;
    }

    public static BaseMobScript Mob(BaseMobScript.EnemyEnum type, Vector3 at, Transform parent = null)
    {
        // The name is the enum value followed by Mob, for example SpeedNodeMob.
        BaseMobScript mob = Body<BaseMobScript, BaseMobAggro, BaseMobDeath>(type + "Mob", at, parent);
        mob.enemyType = type;
        // These defaults carry the tests' numbers: 100 health, 20 collision damage and a bullet
        // damage of 10, which takes the player from 150 to 140.
        mob.maxHealth = 100; mob.moveSpeed = 4; mob.strafeSpeed = 1; mob.turningSpeed = 2; mob.collisionDamage = 20;
        mob.attackRange = 6; mob.attackSpeed = 1; mob.bulletSpeed = 10; mob.bulletDamage = 10;
        mob.rotatePos = mob.transform;
        Scene.Object("Model", "Model", mob.transform);
        (mob.DamageTextNum = Prefab("DamageText")).AddComponent<TextMeshPro>();
        mob.deathExplosion = Effect("Death Explosion");
        mob.bulletSpawnPointOne = Scene.Object("Muzzle", "Untagged", mob.transform);
        // The Speed Bullet pool and its Sparks effect are shared by every mob made in a scene,
        // because Pooled returns the existing prefab on later calls.
        mob.bullet = Projectile<SpeedNodeShoot>("Speed Bullet", 4);
        mob.bullet.GetComponent<SpeedNodeShoot>().sparks = Effect("Sparks");
        return mob;
    }

    // A mob prefab handed out by the pool, as spawners and split nodes take them.
    public static BaseMobScript PooledMob(string name, BaseMobScript.EnemyEnum type, int size)
    {
        // This mirrors Prefab's holder, but the whole mob body goes under it, so the pool's clones
        // are complete mobs.
        GameObject holder = Scene.Object("Asset " + name);
        holder.SetActive(false);
        BaseMobScript mob = Mob(type, Vector3.zero, holder.transform);
        // The mob takes the pool's name, so its clones' names start with it; the split test
        // filters children by that prefix.
        mob.name = name;
        // The pool is added directly instead of through Pooled, so two calls with one name add two
        // pools.
        Pooler.pools.Add(new ObjectPooling.Pool { tag = name, prefab = mob.gameObject, size = size });
        return mob;
    }

    public static PathingMobScript Runner(PathingMobScript.EnemyEnum type, Vector3 at, params Vector3[] points)
    {
        // Runners use the pathing scripts and are never parented.
        PathingMobScript mob = Body<PathingMobScript, PathingMobAggro, PathingMobDeath>(type + "Runner", at, null);
        mob.enemyType = type;
        mob.maxHealth = 100; mob.moveSpeed = 5; mob.turningSpeed = 2;
        // Each patrol point becomes its own scene object, named Point0, Point1 and so on, at that
        // position in the given order.
        mob.movePoints = points.Select((p, i) => { GameObject m = Scene.Object("Point" + i); m.transform.position = p; return m; }).ToArray();
        (mob.DamageTextNum = Prefab("DamageText")).AddComponent<TextMeshPro>();
        mob.deathExplosion = Prefab("Runner Explosion");
        // The key prefab is tagged Key, and its dropped clone is found as Key(Clone).
        mob.keyRunnerKey = Prefab("Key", "Key");
        return mob;
    }

    // The level's own pieces the mobs meet: the kill objective, the player's stats and pooled bullet.
    public static void LevelParts()
    {
        Object.FindObjectOfType<ObjTrackerCollision>().enemiesKilled = true;
        Player player = Object.FindObjectOfType<Player>();
        // A damage of 20 means one hit takes 15 from a mob with 25 armour (20 × 0.75).
        player.baseDamage = 20;
        player.baseMovementSpeed = 10;
        // A pool of 6 Player Bullets tagged PlayerBullet; later Pooled calls with this name, such
        // as the gate test's skin, get this same prefab.
        Shoot bullet = Projectile<Shoot>("Player Bullet", 6, "PlayerBullet").GetComponent<Shoot>();
        bullet.sparks = Effect("Bullet Sparks");
        bullet.destroyTimer = 2;
    }

    // A level (build index 2) holding one mob.
    public static Player Level(BaseMobScript.EnemyEnum type, Vector3 at, out BaseMobScript mob, Action<BaseMobScript> more = null)
    {
        BaseMobScript made = null;
        // Mob and callback run inside the load so the level's parts are already in place. made is
        // copied out after LoadLevel returns, because a lambda cannot assign an out parameter.
        Player player = Scene.LoadLevel(2, () => { LevelParts(); made = Mob(type, at); more?.Invoke(made); });
        mob = made;
        return player;
    }

    // The player's gun hands out a bullet from the pool, as Player.Shoot does.
    public static GameObject Fire(Player player)
    {
        // This needs LevelParts to have listed the Player Bullet pool, and the player is passed as
        // the spawn's parent.
        return ObjectPooling.instance.SpawnObjectFromPool("Player Bullet", player.transform.position, player.transform.rotation, player.transform);
    }

    /// <summary>
    /// Each hit uses a fresh pooled bullet.
    /// </summary>
    public static void Hit(GameObject target, Player player) { Engine.TriggerEnter(target, Fire(player)); }

    public static void Kill(GameObject target, Player player)
    {
        // Hits land one frame apart, up to 50, and stop once the target is inactive: 100 health at
        // 20 a hit takes 5, and at 15 a hit with 25 armour takes 7. A target that survives simply
        // ends the loop, and the caller's asserts catch it.
        for (int i = 0; i < 50 && target.activeSelf; i++) { Hit(target, player); Engine.Frame(); }
    }

    // A trigger collider under a tag: a skill's effect as the skills spawn it, or a zone of the level.
    public static GameObject Trigger(string tag)
    {
        // The object is named and tagged with the same string.
        GameObject go = Scene.Object(tag, tag);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    // A boom box's shockwave parts: its push area, muzzle and blast effect.
    public static void BoomBox(BaseMobScript m)
    {
        // With a range of 0 and a damage of 15, a shockwave takes the player from 150 to 135 and
        // pushes with a force of 500.
        m.attackRange = 0; m.attackSpeed = 10; m.pushForce = 500; m.bulletDamage = 15; m.moveSpeed = 0.2f;
        m.boomVFX = Prefab("Boom VFX");
        m.shootPos1 = Scene.Object("ShootPos1", "Untagged", m.transform);
        m.BBPushArea = Scene.Object("PushArea", "Untagged", m.transform);
        m.BBPushArea.AddComponent<SphereCollider>().isTrigger = true;
        m.BBPushArea.AddComponent<BoomBoxShoot>();
    }

    /// <summary>
    /// Returns the first component of type T found, or null when none is active.
    /// </summary>
    public static T Find<T>() where T : Component { return Object.FindObjectOfType<T>(); }
    public static bool Posted(string name) { return AkSoundEngine.Posted.Any(p => p.Event == name); }
}

public class EnemyTests : GameTest
{
    const BaseMobScript.EnemyEnum Speed = BaseMobScript.EnemyEnum.SpeedNode;

    [Fact]
    public void PoolHandsOutObjectsInTurnAndTakesThemBackAfterTheirTime()
    {
        Player player = Scene.LoadLevel(2, () =>
        {
            // Sparks pool of 2 lasting 0.5 s, Spawn Glow pool of 1 timed by SpawnPosTime at 1 s,
            // and Test Bullet pool of 1 lasting 1 s.
            Mobs.Pooled("Sparks", 2, go => go.AddComponent<DestroyScript>().destroyTime = 0.5f);
            Mobs.Pooled("Spawn Glow", 1, go => go.AddComponent<SpawnPosTime>().baseDestroyTimer = 1);
            Mobs.Projectile<DestroyScript>("Test Bullet", 1).GetComponent<DestroyScript>().destroyTime = 1;
        });
        ObjectPooling pool = ObjectPooling.instance;
        // Sparks keep the spawn position but not the parent passed in, while the Test Bullet below
        // stays under the player.
        GameObject a = pool.SpawnObjectFromPool("Sparks", new Vector3(1, 0, 2), Quaternion.identity, player.transform);
        GameObject b = pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, player.transform);
        Assert.Equal(new Vector3(1, 0, 2), a.transform.position);
        Assert.Null(a.transform.parent);
        GameObject shot = pool.SpawnObjectFromPool("Test Bullet", Vector3.zero, Quaternion.identity, player.transform);
        Assert.Same(player.transform, shot.transform.parent);
        GameObject glow = pool.SpawnObjectFromPool("Spawn Glow", Vector3.zero, Quaternion.identity, null);

        // At 0.6 s only the 0.5 s sparks are back in the pool.
        Engine.Run(0.6f);
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.True(shot.activeSelf && glow.activeSelf);
        // At 1.1 s the bullet and the glow have returned as well.
        Engine.Run(0.5f);
        Assert.False(shot.activeSelf || glow.activeSelf);
        // Spawns go round the pool in turn; a reused object counts down again from OnObjectSpawn.
        Assert.Same(a, pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, null));
        Assert.Same(b, pool.SpawnObjectFromPool("Sparks", Vector3.zero, Quaternion.identity, null));
        // a was respawned 0.3 s ago and is still active, and it goes out at 0.6 s, so its 0.5 s
        // count started again at the respawn.
        Engine.Run(0.3f);
        Assert.True(a.activeSelf);
        Engine.Run(0.3f);
        Assert.False(a.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AggroedSpeedNodeChasesAndItsPooledShotsHurtThePlayer()
    {
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 20), out BaseMobScript mob);
        // Entering the aggro trigger adds one to the player's Skills.aggroedNum.
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.Equal(1, player.GetComponent<Skills>().aggroedNum);
        // Up to 10 s for the first shot; by then the mob has closed to within its attack range of
        // 6.
        Assert.True(Engine.RunUntil(() => Mobs.Posted("Play_EnemyBullet"), 10f));
        Assert.InRange(Vector3.Distance(mob.transform.position, player.transform.position), 0f, 6f);
        GameObject shot = Mobs.Find<SpeedNodeShoot>().gameObject;
        // The shot flies toward the player along -z at about bulletSpeed 10, so it is faster than
        // 9.
        Assert.True(shot.GetComponent<Rigidbody>().velocity.z < -9f);
        Engine.TriggerEnter(shot, player.gameObject);
        // 150 − 10 = 140, and the shot goes back to the pool on impact.
        Assert.Equal(140, player.currentHealth);
        Assert.False(shot.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlayerBulletsKillAMobByArmourAndTheKillIsCountedAndPooled()
    {
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 20), out BaseMobScript mob, m => m.armour = 25);
        Mobs.Hit(mob.gameObject, player);
        // 25 armour cuts the 20 damage to 15, which leaves 85.
        Assert.Equal(100 - 20 * 0.75f, mob.currentHealth, 3);
        Mobs.Kill(mob.gameObject, player);
        Assert.False(mob.gameObject.activeSelf);
        // The kill adds one to the total and the SpeedNode counters, and the tracker's text reads
        // 1.
        JsonStatsManager.Stats file = JsonStatsManager.instance.returnFile();
        Assert.Equal(1, file.enemiesKilledCounter);
        Assert.Equal(1, file.speedNodeCounter);
        Assert.Equal("1", Mobs.Find<ObjTrackerCollision>().enemyCount.text);
        // The death explosion is a pooled DestroyScript effect whose clone name starts with its
        // prefab's name.
        Assert.Contains(Object.FindObjectsOfType<DestroyScript>(), d => d.name.StartsWith("Death Explosion"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AKillOnceTheSavedKillsReachTenThousandUnlocksItsAchievement()
    {
        Scene.LoadLevel(2, Mobs.LevelParts);
        // The count is saved before Restart, so the achievement after the next kill depends on the
        // saved value.
        JsonStatsManager.instance.returnFile().enemiesKilledCounter = 10000;
        JsonStatsManager.instance.SaveToFile();
        Restart();
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob);
        Assert.Empty(Steamworks.SteamUserStats.Achievements);
        Mobs.Kill(mob.gameObject, player);
        // The kill takes the count past 10000 and unlocks Achievement_11.
        Assert.Contains("Achievement_11", Steamworks.SteamUserStats.Achievements);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TankShellFallsOnItsMarkerAndKnocksThePlayerAway()
    {
        Player player = Mobs.Level(BaseMobScript.EnemyEnum.TankNode, new Vector3(0, 0, 5), out BaseMobScript mob, m =>
        {
            m.bullet = Mobs.Projectile<TankNodeShoot>("Tank Bullet", 4);
            m.bullet.GetComponent<TankNodeShoot>().bulletHitVFX = Mobs.Effect("Shell Blast");
            m.bulletSpawnPointFake = Scene.Object("FakeMuzzle", "Untagged", m.transform);
            m.bulletIndicatorPoint = Mobs.Prefab("Shell Marker");
            m.grenadeForce = 300;
        });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        // Up to 5 s for the tank's shot sound.
        Assert.True(Engine.RunUntil(() => Mobs.Posted("Play_TankBullet"), 5f));
        Vector3 mark = GameObject.Find("Shell Marker(Clone)").transform.position;
        // The marker sits on the ground at y 0.01.
        Assert.Equal(0.01f, mark.y, 3);
        // The shell is the one standing over the marker in x and z to within 1e-3, and Single
        // fails if none or more than one does.
        GameObject shell = Object.FindObjectsOfType<TankNodeShoot>().Select(t => t.gameObject)
            .Single(g => Mathf.Abs(g.transform.position.x - mark.x) < 1e-3f && Mathf.Abs(g.transform.position.z - mark.z) < 1e-3f);
        // The away direction is taken before the hit, from the shell to the player.
        Vector3 away = (player.transform.position - shell.transform.position).normalized;
        Engine.TriggerEnter(shell, player.gameObject);
        Assert.Equal(140, player.currentHealth);
        // A dot product above 0.99 keeps the knockback within about 8° of straight away from the
        // shell.
        Assert.True(Vector3.Dot(player.GetComponent<Rigidbody>().velocity.normalized, away) > 0.99f);
        Assert.False(shell.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BoomBoxWindsUpThenPushesAndHurtsThePlayerOncePerCooldown()
    {
        Player player = Mobs.Level(BaseMobScript.EnemyEnum.BoomBox, new Vector3(0, 0, 3), out BaseMobScript mob, Mobs.BoomBox);
        // The boom box starts at 75 armour.
        Assert.Equal(75, mob.armour);
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        // The player stands in the push area, which is what lets a shockwave reach them.
        Engine.TriggerEnter(mob.BBPushArea, player.gameObject);
        // After a 4.5 s wind-up the armour has tripled to 225.
        Engine.Run(4.5f);
        Assert.Equal(225, mob.armour);
        Assert.True(Engine.RunUntil(() => Mobs.Posted("Play_BoomBox"), 2f));
        // The shockwave takes 15 (150 → 135) and pushes the player toward -z, away from the box at
        // z 3.
        Assert.Equal(135, player.currentHealth);
        Assert.True(player.GetComponent<Rigidbody>().velocity.z < 0);
        // Five seconds on, the armour is back to 75 and there has been only one shockwave.
        Engine.Run(5f);
        Assert.Equal(75, mob.armour);
        Assert.Single(AkSoundEngine.Posted, p => p.Event == "Play_BoomBox");
        // Blighted by an afterburner hit just before the next shockwave, it deals its blighted 75%.
        Engine.Run(4.5f);
        // BackF is set before the hit, so this bullet blights the box.
        player.GetComponent<Skills>().BackF = true;
        Mobs.Hit(mob.gameObject, player);
        Assert.True(Engine.RunUntil(() => AkSoundEngine.Posted.Count(p => p.Event == "Play_BoomBox") == 2, 2f));
        // 135 − 15 × 0.75 = 123.75.
        Assert.Equal(135 - 15 * 0.75f, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABoomBoxKilledInItsShockwaveComesBackFromThePoolAsItWas()
    {
        // The pool holds a single Boom Box, so the respawn below must hand back the same object.
        Player player = Scene.LoadLevel(2, () => { Mobs.LevelParts(); Mobs.BoomBox(Mobs.PooledMob("Boom Box", BaseMobScript.EnemyEnum.BoomBox, 1)); });
        GameObject go = ObjectPooling.instance.SpawnObjectFromPool("Boom Box", new Vector3(0, 0, 3), Quaternion.identity, null);
        BaseMobScript mob = go.GetComponent<BaseMobScript>();
        // One frame runs the spawned mob's start before its aggro is entered.
        Engine.Frame();
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Engine.TriggerEnter(mob.BBPushArea, player.gameObject);
        Engine.Run(4.5f);
        Assert.Equal(225, mob.armour);
        // The box is killed while wound up at 225 armour.
        Mobs.Kill(go, player);
        // Coming back from the pool resets its armour to 75 and its turningSpeed to 2.
        Assert.Same(go, ObjectPooling.instance.SpawnObjectFromPool("Boom Box", new Vector3(0, 0, 30), Quaternion.identity, null));
        Assert.Equal(75, mob.armour);
        Assert.Equal(2, mob.turningSpeed);
        // Back from the pool far away, it hurts no one until the player steps into its push area again.
        Engine.Frame();
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        // Twelve seconds without entering the push area leave the player at a full 150.
        Engine.Run(12f);
        Assert.Equal(150, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TierThreePulseHurtsAndSlowsThePlayerOnceAtATime()
    {
        Player player = Mobs.Level(BaseMobScript.EnemyEnum.PulsatingNode, new Vector3(0, 0, 4), out BaseMobScript mob, m =>
            m.bullet = Mobs.Pooled("Node_Pulse", 3, go =>
            {
                go.AddComponent<SphereCollider>().isTrigger = true;
                PulsatingNodeShoot pulse = go.AddComponent<PulsatingNodeShoot>();
                // The tier three pulse slows by half for 1 s.
                pulse.tierThree = true; pulse.slowTime = 1; pulse.slowAmount = 0.5f;
            }));
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Mobs.Find<PulsatingNodeShoot>() != null, 2f));
        GameObject pulse = Mobs.Find<PulsatingNodeShoot>().gameObject;
        Engine.TriggerEnter(pulse, player.gameObject);
        // Two entries into the same pulse cost 20 in all, so only one hit lands, and speed falls
        // from 10 to 5.
        Engine.TriggerEnter(pulse, player.gameObject);
        Assert.Equal(130, player.currentHealth);
        Assert.Equal(5, player.movementSpeed);
        // After 1.1 s, past slowTime 1, the speed is back to 10.
        Engine.Run(1.1f);
        Assert.Equal(10, player.movementSpeed);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LauncherRocketHomesHurtsAndCanBeShotDown()
    {
        Player player = Mobs.Level(BaseMobScript.EnemyEnum.Launcher, new Vector3(3, 0, 5), out BaseMobScript mob, m =>
        {
            m.bullet = Mobs.Projectile<LauncherShoot>("Rocket", 2);
            m.bullet.GetComponent<LauncherShoot>().bulletHitVFX = Mobs.Effect("Rocket Blast");
            // Rockets move at 2, live 5 s and come every 2 s.
            m.bulletSpeed = 2; m.bulletTimeToDeath = 5; m.attackSpeed = 2;
        });
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Mobs.Find<LauncherShoot>() != null, 2f));
        GameObject rocket = Mobs.Find<LauncherShoot>().gameObject;
        float start = Vector3.Distance(rocket.transform.position, player.transform.position);
        Engine.Run(0.5f);
        // Half a second at speed 2 covers 1 unit, so homing closes more than 0.8.
        Assert.True(Vector3.Distance(rocket.transform.position, player.transform.position) < start - 0.8f);
        GameObject bullet = Mobs.Fire(player);
        // A player bullet shoots the rocket down: rocketCount goes up by one and both return to
        // the pool.
        Engine.TriggerEnter(rocket, bullet);
        Assert.Equal(1, JsonStatsManager.instance.returnFile().rocketCount);
        Assert.False(rocket.activeSelf || bullet.activeSelf);
        Assert.True(Engine.RunUntil(() => Mobs.Find<LauncherShoot>() != null, 3f));
        // The next rocket, within 3 s, hits the player for 10, which leaves 140.
        Engine.TriggerEnter(Mobs.Find<LauncherShoot>().gameObject, player.gameObject);
        Assert.Equal(140, player.currentHealth);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkillHitsImmobiliseFearWeakenAndSlowUntilTheirTimersEnd()
    {
        // Health of 1000 keeps the mob alive through every hit below.
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 4), out BaseMobScript mob, m => m.maxHealth = 1000);
        // NanoTornado holds the mob in place and stops its fire for the first second.
        Engine.TriggerEnter(mob.gameObject, Mobs.Trigger("NanoTornado"));
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Vector3 at = mob.transform.position;
        Engine.Run(1f);
        Assert.Equal(at, mob.transform.position);
        Assert.False(Mobs.Posted("Play_EnemyBullet"));

        Engine.TriggerEnter(mob.gameObject, Mobs.Trigger("LifeLine"));
        // LifeLine both fears and weakens the mob.
        Assert.True(mob.feared && mob.weakened);
        float health = mob.currentHealth;
        Mobs.Hit(mob.gameObject, player);
        // A weakened mob takes 20 × 1.15 = 23 from one bullet.
        Assert.Equal(health - 20 * 1.15f, mob.currentHealth, 3);
        Engine.TriggerEnter(mob.gameObject, Mobs.Trigger("Slowball"));
        // The slow shows after a frame, and Slowball marks skillsUsed[1].
        Engine.Frame();
        Assert.True(mob.slowed);
        Assert.True(SaveGame.instance.skillsUsed[1]);
        // Once it can move again, the feared mob backs away from the player.
        float distance = Vector3.Distance(mob.transform.position, player.transform.position);
        // Within 2 s the feared mob moves more than 0.5 further from the player.
        Engine.Run(2f);
        Assert.True(Vector3.Distance(mob.transform.position, player.transform.position) > distance + 0.5f);

        // By about 5 s every effect has ended and the mob fires again.
        Engine.Run(2f);
        Assert.False(mob.immboilized || mob.feared || mob.weakened || mob.slowed);
        Assert.True(Mobs.Posted("Play_EnemyBullet"));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("XV9BOT")]
    [InlineData("PulseBlast")]
    [InlineData("SupersonicDash")]
    [InlineData("RingDash")]
    [InlineData("Flare")]
    [InlineData("CoolingCell")]
    [InlineData("CollateralDamage")]
    [InlineData("NeonBarrier")]
    [InlineData("ReactorRetaliation")]
    [InlineData("EngineBurst")]
    [InlineData("RocketMayhem")]
    public void EachSkillTagHurtsTheMob(string tag)
    {
        // The mob at 30 has 1000 health, so any damage within 0.5 s shows as health below 1000.
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob, m => m.maxHealth = 1000);
        Engine.TriggerEnter(mob.gameObject, Mobs.Trigger(tag));
        Engine.Run(0.5f);
        Assert.True(mob.currentHealth < 1000);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AfterburnerBlightCutsTheMobsDamageAndItsBurnOutlastsTheTimeCapsule()
    {
        // damageOnCollision lets the mob hurt the player by touch.
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob, m => m.damageOnCollision = true);
        Skills skills = player.GetComponent<Skills>();
        skills.BackF = true;
        // With BackF on, one bullet blights the mob and marks skillsUsed[51], cutting its bullet
        // damage to 10 × 0.75 = 7.5.
        Mobs.Hit(mob.gameObject, player);
        Engine.Frame();
        Assert.True(mob.blighted);
        Assert.True(SaveGame.instance.skillsUsed[51]);
        Assert.Equal(7.5f, mob.bulletDamage);
        // Its touch is cut the same way, 20 × 0.75 = 15, which leaves 135.
        Engine.TriggerEnter(mob.gameObject, player.gameObject);
        Assert.Equal(135, player.currentHealth);
        // After 2 s the blight is gone and both damages are back at 10 and 20.
        Engine.Run(2f);
        Assert.False(mob.blighted);
        Assert.Equal(10, mob.bulletDamage);
        Assert.Equal(20, mob.collisionDamage);

        // The capsule lives 8 s and the skill's flag 8.5 s: in that last half second the burn still ticks.
        skills.isTimeCap = true;
        float health = mob.currentHealth;
        Engine.TriggerEnter(mob.gameObject, Mobs.Trigger("Afterburner"));
        Engine.Run(1f);
        // Over 1 s the burn ticks at least 4 times at (6 + 20 × 0.18) / 5 = 1.92 each, 7.68 in
        // all.
        Assert.True(mob.currentHealth <= health - 4 * (6 + 20 * 0.18f) / 5);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MobsRunOnWhileTheRiftsOfTwoCastsEnd()
    {
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob);
        Skills skills = player.GetComponent<Skills>();
        // SR is on with a rift prefab tagged SonicRifts, whose collider starts disabled.
        skills.SR = true;
        skills.riftVFX = Mobs.Prefab("Rift", "SonicRifts");
        skills.riftVFX.AddComponent<SonicRifts>();
        skills.riftVFX.AddComponent<SphereCollider>().enabled = false;
        // Two casts: 50 s after the first covers the cooldown, and 7 s after the second outlasts
        // the rift.
        for (int cast = 0; cast < 2; cast++)
        {
            Devices.Perform("PlayerControls", "VitalityActive");
            Engine.Frame();
            Devices.Release("PlayerControls", "VitalityActive");
            Engine.Run(cast == 0 ? 50f : 7f); // the rift's cooldown, then its 6.5 s life
        }
        // No rift remains, and the mob ran through both casts without exceptions.
        Assert.Null(Mobs.Find<SonicRifts>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AcidStacksLowerArmourForOneLifeOfAPooledMob()
    {
        // One pooled Acid Node with 10 armour.
        Player player = Scene.LoadLevel(2, () => { Mobs.LevelParts(); Mobs.PooledMob("Acid Node", Speed, 1).armour = 10; });
        Skills skills = player.GetComponent<Skills>();
        skills.LS = true;
        skills.AcidPrime = Mobs.Prefab("AcidPrime");
        // Both lives use the same pooled object.
        for (int life = 0; life < 2; life++)
        {
            GameObject go = ObjectPooling.instance.SpawnObjectFromPool("Acid Node", new Vector3(0, 0, 30), Quaternion.identity, null);
            BaseMobScript mob = go.GetComponent<BaseMobScript>();
            Engine.Frame();
            // Each life starts at full health.
            Assert.Equal(100, mob.currentHealth);
            Mobs.Hit(go, player);
            // One LS hit lowers armour by 2.4, to 7.6.
            Assert.Equal(10 - 2.4f, mob.armour, 3);
            Mobs.Kill(go, player);
            // At death the armour goes back to 10 and the stacks to 0, so the next life starts
            // clean.
            Assert.Equal(10, mob.armour, 3);
            Assert.Equal(0, mob.DeathScript.AcidPrimeStacks);
        }
        Assert.True(SaveGame.instance.skillsUsed[48]);
        // Both lives' kills are counted.
        Assert.Equal(2, JsonStatsManager.instance.returnFile().enemiesKilledCounter);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SplitNodeDiesIntoFourChasingChildrenFromThePool()
    {
        Player player = Mobs.Level(BaseMobScript.EnemyEnum.SplittingNode, new Vector3(0, 0, 30), out BaseMobScript mob, m =>
        {
            // The children come from a pool of 4 ShellNodes.
            m.spawnedObject = Mobs.PooledMob("Split Child", BaseMobScript.EnemyEnum.ShellNode, 4).gameObject;
            GameObject[] points = Enumerable.Range(0, 4).Select(i => Scene.Object("Split" + i, "Untagged", m.transform)).ToArray();
            // The split points sit at local x 0 to 3 under a parent at x 0, so the children spawn
            // at world x 0, 1, 2 and 3.
            for (int i = 0; i < 4; i++) points[i].transform.localPosition = new Vector3(i, 0, 0);
            m.splitSpawnOne = points[0]; m.splitSpawnTwo = points[1]; m.splitSpawnThree = points[2]; m.splitSpawnFour = points[3];
        });
        Mobs.Kill(mob.gameObject, player);
        BaseMobScript[] children = Object.FindObjectsOfType<BaseMobScript>().Where(m => m.name.StartsWith("Split Child")).ToArray();
        // Sorting the children's x values matches them to the four points whatever order the pool
        // returns.
        Assert.Equal(new[] { 0f, 1f, 2f, 3f }, children.Select(c => c.transform.position.x).OrderBy(x => x));
        Assert.All(children, c => Assert.True(c.isASplitNode && c.GetIsMoving()));
        Assert.Equal(1, JsonStatsManager.instance.returnFile().splitNodeCounter);
        Engine.Run(1f);
        // Within 1 s every child has moved more than 3 units toward the player from z 30.
        Assert.All(children, c => Assert.True(c.transform.position.z < 27f));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SurvivalMobsHitHarderAndTheirDeathsGoToTheRound()
    {
        LevelManager level = null;
        Player player = Scene.LoadLevel(10, () =>
        {
            Mobs.LevelParts();
            level = Scene.Make<LevelManager>("LevelManager");
            // The round is set to spawn 5 enemies.
            level.mobCountManagement.INITEnemiesToSpawn = 5;
            Mobs.PooledMob("Survival Node", Speed, 1).survHealth = 100;
        }, survival: true);
        // currentLevel is set after the load, before the mob spawns.
        level.currentLevel = 4;
        GameObject go = ObjectPooling.instance.SpawnObjectFromPool("Survival Node", new Vector3(0, 0, 4), Quaternion.identity, null);
        BaseMobScript mob = go.GetComponent<BaseMobScript>();
        Engine.Frame();
        // At level 4 the bullet damage is ceil(10 × 1.12) = ceil(11.2) = 12.
        Assert.Equal(Mathf.Ceil(10 * 1.12f), mob.bulletDamage);
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Mobs.Find<SpeedNodeShoot>() != null, 2f));
        float health = player.currentHealth;
        Engine.TriggerEnter(Mobs.Find<SpeedNodeShoot>().gameObject, player.gameObject);
        // The player loses exactly the scaled damage.
        Assert.Equal(health - mob.bulletDamage, player.currentHealth);
        Mobs.Kill(go, player);
        // The kill counts toward the round's CurLevelKills, and the saved kill counter stays at 0.
        Assert.Equal(1, level.mobCountManagement.CurLevelKills);
        Assert.Equal(0, JsonStatsManager.instance.returnFile().enemiesKilledCounter);
        // Respawning from the pool leaves the damage at 12, not compounded to ceil(12 × 1.12) =
        // 14.
        ObjectPooling.instance.SpawnObjectFromPool("Survival Node", new Vector3(0, 0, 30), Quaternion.identity, null);
        Engine.Frame();
        Assert.Equal(Mathf.Ceil(10 * 1.12f), mob.bulletDamage);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KeyRunnerPatrolsItsPointsAndDropsAKeyWhenShot()
    {
        PathingMobScript runner = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            // Starts at (10, 0, 0) and patrols (10, 0, 10) and (20, 0, 10).
            runner = Mobs.Runner(PathingMobScript.EnemyEnum.KeyRunner, new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(20, 0, 10));
            runner.armour = 25;
        });
        // At speed 5 the runner reaches the far point and then comes back to the first, so the
        // patrol loops.
        Assert.True(Engine.RunUntil(() => Vector3.Distance(runner.transform.position, new Vector3(20, 0, 10)) < 0.5f, 5f));
        Assert.True(Engine.RunUntil(() => Vector3.Distance(runner.transform.position, new Vector3(10, 0, 10)) < 0.5f, 5f));
        Mobs.Hit(runner.gameObject, player);
        // 25 armour cuts the 20 damage to 15, as for base mobs.
        Assert.Equal(100 - 20 * 0.75f, runner.currentHealth, 3);
        Mobs.Kill(runner.gameObject, player);
        Assert.False(runner.gameObject.activeSelf);
        // The key drops where the runner died.
        Assert.True(Vector3.Distance(runner.transform.position, GameObject.Find("Key(Clone)").transform.position) < 1e-3f);
        JsonStatsManager.Stats file = JsonStatsManager.instance.returnFile();
        Assert.Equal(1, file.keyRunnerCount);
        Assert.Equal(1, file.enemiesKilledCounter);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FleeingRunnerRunsAndItsHitsRecordLSAndLBUnderTheirOwnIndexes()
    {
        PathingMobScript runner = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            // A single point at its own start.
            runner = Mobs.Runner(PathingMobScript.EnemyEnum.FleeingKeyRunner, new Vector3(0, 0, 3), new Vector3(0, 0, 3));
        });
        Engine.Run(1f);
        // After 1 s it has fled more than 3 units along +z.
        Assert.True(runner.transform.position.z > 6f);
        Skills skills = player.GetComponent<Skills>();
        // LS and LB are both on for the next hit.
        skills.LS = skills.LB = true;
        skills.LashingBlitzCollider = Mobs.Prefab("Lashing Blitz");
        GameObject bullet = Mobs.Fire(player);
        Engine.TriggerEnter(runner.gameObject, bullet);
        // The hit takes 20 (100 → 80), and the bullet stays active with its damage cut to 4.
        Assert.Equal(80, runner.currentHealth);
        Assert.True(bullet.activeSelf);
        Assert.Equal(4, bullet.GetComponent<Shoot>().bulletDamage);
        // The hit marks skillsUsed 48 and 46 and leaves 38 and 33 unset.
        Assert.True(SaveGame.instance.skillsUsed[48] && SaveGame.instance.skillsUsed[46]);
        Assert.False(SaveGame.instance.skillsUsed[38] || SaveGame.instance.skillsUsed[33]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MobsKilledWithAFullDropTableDropTheirItem()
    {
        PathingMobScript runner = null;
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob, m =>
        {
            // The drop table's single entry, with a 100 chance, makes every kill drop a Health.
            Mobs.Find<RandomDrop>().drops = new[] { new RandomDrop.DropRates { powerUp = Mobs.Prefab("Health"), dropChance = 100 } };
            runner = Mobs.Runner(PathingMobScript.EnemyEnum.KeyRunner, new Vector3(10, 0, 0), new Vector3(10, 0, 0));
        });
        Mobs.Kill(mob.gameObject, player);
        Mobs.Kill(runner.gameObject, player);
        // Both the base mob and the runner dropped one, for 2 clones.
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Health(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACooledMobChasesAtFortyPercentOfItsSpeed()
    {
        BaseMobScript near = null;
        // The near mob at z 5 is inside the attack range of 6, and the far one at z 30 is not.
        Player player = Mobs.Level(Speed, new Vector3(0, 0, 30), out BaseMobScript mob, m => near = Mobs.Mob(Speed, new Vector3(0, 0, 5)));
        Skills skills = player.GetComponent<Skills>();
        skills.CC = true;
        // The cooling cell object is tagged and given a trigger so mobs register its clone.
        skills.CoolingCellObject.tag = "CoolingCell";
        skills.CoolingCellObject.AddComponent<SphereCollider>().isTrigger = true;
        Engine.TriggerEnter(mob.AggroScript.gameObject, player.gameObject);
        Engine.TriggerEnter(near.AggroScript.gameObject, player.gameObject);
        // UtilityActive casts the cooling cell, and two frames let its clone appear.
        Devices.Perform("PlayerControls", "UtilityActive");
        Engine.Frames(2);
        Engine.TriggerEnter(mob.gameObject, GameObject.Find("CoolingCellObject(Clone)"));
        Engine.TriggerEnter(near.gameObject, GameObject.Find("CoolingCellObject(Clone)"));
        Engine.Frame();
        float z = mob.transform.position.z, nearZ = near.transform.position.z;
        Engine.Run(1f);
        // The far mob closes 4 × 0.4 = 1.6 units in 1 s, checked to one decimal.
        Assert.Equal(4 * 0.4f, z - mob.transform.position.z, 1);
        // Inside its attack range it closes at forty percent of its strafe speed.
        Assert.Equal(1 * 0.4f, nearZ - near.transform.position.z, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PathingSpeedNodeShotsHurtThePlayer()
    {
        PathingMobScript node = null;
        Player player = Scene.LoadLevel(2, () =>
        {
            Mobs.LevelParts();
            node = Mobs.Runner(PathingMobScript.EnemyEnum.SpeedNode, new Vector3(0, 0, 5), new Vector3(0, 0, 5));
            node.attackRange = 6; node.attackSpeed = 1; node.bulletSpeed = 10; node.bulletDamage = 10;
            node.bulletSpawnPointOne = Scene.Object("Muzzle", "Untagged", node.transform);
            // The pathing bullet is a plain prefab that is not listed in any pool.
            node.bullet = Mobs.Prefab("Pathing Bullet");
            node.bullet.AddComponent<Rigidbody>().useGravity = false;
            node.bullet.AddComponent<SphereCollider>().isTrigger = true;
            node.bullet.AddComponent<SpeedNodeShootPathing>().sparks = Mobs.Prefab("Pathing Sparks");
        });
        // The aggro trigger is found among the node's children.
        Engine.TriggerEnter(node.GetComponentInChildren<PathingMobAggro>().gameObject, player.gameObject);
        Assert.True(Engine.RunUntil(() => Mobs.Find<SpeedNodeShootPathing>() != null, 2f));
        // One more frame, after which the shot has no parent.
        Engine.Frame();
        GameObject shot = Mobs.Find<SpeedNodeShootPathing>().gameObject;
        Assert.Null(shot.transform.parent);
        Engine.TriggerEnter(shot, player.gameObject);
        // 150 − 10 = 140.
        Assert.Equal(140, player.currentHealth);
        Engine.Frame();
        // Unity's == reports a destroyed object as null, so this shows the shot was destroyed, not
        // returned to a pool.
        Assert.True(shot == null);
        Assert.Empty(Engine.Exceptions);
    }
}
