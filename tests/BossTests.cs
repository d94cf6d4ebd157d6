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
        return Scene.LoadLevel(index, () => { Object.FindObjectOfType<Player>().baseHealth = 1000; more(); });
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
