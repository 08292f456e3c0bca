/*
 * The constructor runs before each test. It builds a boss with a Secret component at 700 of 1000
 * health, two spawn points and two explosion points. Each test drives Secret through its public
 * methods and steps frames, then checks the scene by tag: label text, heavy-enemy counts and
 * places, bullets moving and vanishing, explosions and healing.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class BossTests : World
{
    readonly Secret secret;

    public BossTests()
    {
        Sounds();
        var boss = Add<Enemy>("Boss");
        (boss.health, boss.max_health) = (700, 1000);
        boss.transform.position = new Vector3(0, 3, 0);
        // No scene is being built, so Secret's Awake runs here, before the fields below are set;
        // its Start waits for the first Step.
        secret = boss.gameObject.AddComponent<Secret>();
        secret.BOSS = boss;
        secret.bossHealth = Add<TextMeshProUGUI>();
        secret.bossPosition = secret.tomfooleryPosition = boss.transform;
        // All three muzzles are the boss transform, so they sit at (0, 3).
        secret.muzzle1 = secret.muzzle2 = secret.muzzle3 = boss.transform;
        secret.projectileSpeed = 5;
        secret.shootSounds = new[] { new AudioClip() };
        secret.ProjectilePrefab = Prefab("bullet");
        secret.ProjectilePrefab.AddComponent<Rigidbody2D>();
        secret.explosionPrefab = Prefab("explosion");
        secret.heavy_enemy = Prefab("enemy");
        foreach (var x in new[] { -4, 4 })
        {
            new GameObject("Spawn point") { tag = "spawncustom" }.transform.position = new Vector3(x, 0, 0);
            new GameObject("Explosion point") { tag = "point2" }.transform.position = new Vector3(x, 2, 0);
        }
    }

    static Vector3[] Places(string tag) => Tagged(tag).Select(o => o.transform.position).ToArray();

    [Fact]
    public void Health_label_reads_health_over_max_health()
    {
        Engine.Step(1 / 16f);
        Assert.Equal("700/1000", secret.bossHealth.text);
    }

    [Fact]
    public void SpawnEnemies_spawns_3_then_6_heavy_enemies_at_spawncustom_points()
    {
        secret.SpawnEnemies();
        Assert.Equal(3, Tagged("enemy").Length);
        secret.SpawnEnemies();
        // 3 from the first call plus 6 from the second makes 9.
        Assert.Equal(9, Tagged("enemy").Length);
        Assert.All(Places("enemy"), place => Assert.Contains(place, Places("spawncustom")));
    }

    [Theory]
    [InlineData("TopViewShooting", "EndTopShooting", false)]
    [InlineData("BasicShootGun1", "EndBasicShooting", false)]
    [InlineData("LoopCircleBullets", "StopBasicFireLoop", true)]
    [InlineData("LoopHemi", "EndHemi", true)]
    [InlineData("StartDoingTheMario", null, true)]
    public void Shooting_patterns_spawn_moving_bullets_until_stopped(string start, string stop, bool goneAfter3Seconds)
    {
        // Patterns are started and stopped by name. A null stop marks a pattern with no stopper,
        // and goneAfter3Seconds says whether the first bullet must be gone at the end.
        typeof(Secret).GetMethod(start).Invoke(secret, null);
        Play(0.25f);
        var first = Tagged("bullet").First();
        var position = first.transform.position;
        Play(0.25f);
        // Moving between 0.25 s and 0.5 s shows that the copy's Rigidbody2D carries a velocity.
        Assert.NotEqual(position, first.transform.position);
        if (stop != null)
        {
            typeof(Secret).GetMethod(stop).Invoke(secret, null);
            var count = Tagged("bullet").Length;
            Play(0.5f);
            // Once stopped, the count may fall as bullets are removed but must not grow.
            Assert.True(Tagged("bullet").Length <= count);
        }
        Play(3);
        Assert.Equal(goneAfter3Seconds, !Tagged("bullet").Contains(first));
    }

    [Fact]
    public void LoopExplosions_spawns_an_explosion_at_a_point2_every_0_3_seconds_until_stopped()
    {
        secret.LoopExplosions();
        Play(0.25f);
        Assert.Empty(Tagged("explosion"));
        Play(0.75f);
        // Per the test name, explosions at 0.3, 0.6 and 0.9 s give none by 0.25 s and 3 by 1 s.
        Assert.Equal(3, Tagged("explosion").Length);
        Assert.All(Places("explosion"), place => Assert.Contains(place, Places("point2")));
        secret.StopExplosions();
        Play(1);
        // Still 3 after another second: no new explosions and none removed.
        Assert.Equal(3, Tagged("explosion").Length);
    }

    [Fact]
    public void HealPlayer_adds_20_to_the_players_health()
    {
        var player = Add<Player>();
        player.health = 50;
        // Added last, so this GameManager's Awake has made it Instance before HealPlayer reads it.
        Add<GameManager>().player = player.gameObject;
        secret.HealPlayer();
        Assert.Equal(70, player.health);
    }
}
