// The start: does Unity's part on the stand-in in stubs/. It builds each scene's objects in code, as
// the scene files would hold them, and plays the game the way its buttons and animation events do.
// Usage: dotnet run --project example -- KILLS BOSSES WEAPONS WAVE UPGRADES DAMAGE
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var stats = args.Select(int.Parse).Concat(new int[6]).ToArray();
// Null until the scene that sets each has been built: Menu sets menu and highscore, Loading sets
// bar, SampleScene sets endScreen, BossesOnly sets secret, and Menu or SampleScene sets camera.
MenuControll menu = null, endScreen = null;
Highscore highscore = null;
Slider bar = null;
Camera camera = null;
Secret secret = null;

// Builders run inside Engine.Load with building set, so each Awake waits until the builder returns
// and sees every field set after AddComponent.
Engine.Scenes.Add(("Menu", () =>
{
    camera = MainCamera();
    var menuCam = camera.gameObject.AddComponent<MenuCam>();
    menuCam.cam = camera;
    menuCam.player = new GameObject("Player").transform;
    menuCam.threshold = 3;
    Add<CursorMain>("Cursor");
    var effect = Engine.Prefab("Sound effect");
    effect.AddComponent<AudioSource>();
    effect.AddComponent<Destroy>().delay = 1;
    Add<AudioManager>("AudioManager").EffectsSource = effect;
    // On the return to Menu, this copy's Awake finds the kept StatsManager and removes its own
    // object, so the stats set below survive.
    Add<StatsManager>("StatsManager");
    menu = EndScreen();
    menu.sounds = new[] { Clip("impact"), Clip("fall") };
    menu.explode = Engine.Prefab("Explosion");
    menu.target = new GameObject("Target").transform;
    menu.music = Add<AudioSource>("Music");
    menu.yippe = Clip("yippee");
    highscore = Add<Highscore>("Highscore");
    highscore.label = Add<TextMeshProUGUI>("Highscore label");
    Add<Spn>("Spinner");
}));
Engine.Scenes.Add(("Loading", () =>
{
    bar = Add<Slider>("Loading bar");
    // progressBar is private to Loading, so it is set by reflection, as the Inspector would set
    // it.
    Engine.Serialize(Add<Loading>("Loading"), "progressBar", bar);
}));
Engine.Scenes.Add(("SampleScene", () =>
{
    var player = Player(new Vector3(4, 2, 0));
    camera = MainCamera();
    var follow = camera.gameObject.AddComponent<Cam>();
    follow.plr = player;
    follow.cam = camera;
    follow.cameraOffset = new Vector3(0, 0, -10);
    Add<CursorMain>("Cursor");
    endScreen = EndScreen();
}));
Engine.Scenes.Add(("BossesOnly", () =>
{
    Player(new Vector3(0, -3, 0));
    var boss = Add<Enemy>("Boss");
    boss.health = boss.max_health = 5000;
    boss.transform.position = new Vector3(0, 3, 0);
    secret = boss.gameObject.AddComponent<Secret>();
    secret.BOSS = boss;
    secret.bossHealth = Add<TextMeshProUGUI>("Boss health");
    secret.bossPosition = secret.tomfooleryPosition = boss.transform;
    // Muzzles sit at y 2 and are rotated 180 degrees about z, so each transform.up is (0, -1, 0).
    secret.muzzle1 = Muzzle(-1);
    secret.muzzle2 = Muzzle(1);
    secret.muzzle3 = Muzzle(0);
    secret.projectileSpeed = 5;
    secret.ProjectilePrefab = Engine.Prefab("Bullet");
    // Instantiate copies the tag, so Count finds each fired copy; the same holds for the explosion
    // and enemy tags below.
    secret.ProjectilePrefab.tag = "bullet";
    secret.ProjectilePrefab.AddComponent<Rigidbody2D>();
    secret.shootSounds = new[] { Clip("shot") };
    secret.explosionPrefab = Engine.Prefab("Explosion");
    secret.explosionPrefab.tag = "explosion";
    secret.heavy_enemy = Engine.Prefab("Heavy enemy");
    secret.heavy_enemy.tag = "enemy";
    secret.heavy_enemy.AddComponent<Enemy>();
    foreach (var x in new[] { -6, 6 })
    {
        // Integer division puts the explosion points at x -3 and 3.
        new GameObject("Spawn point") { tag = "spawncustom" }.transform.position = new Vector3(x, 0, 0);
        new GameObject("Explosion point") { tag = "point2" }.transform.position = new Vector3(x / 2, 3, 0);
    }
}));

// This only records the name; Menu is built at the end of the first Step inside PlayUntil.
SceneManager.LoadScene("Menu");
PlayUntil("Menu");
Console.WriteLine(highscore.label.text);

menu.MainGame();
PlayUntil("SampleScene");
// On the 800 by 600 stub screen with orthographic size 5, one pixel is 1/60 unit, so this point
// lies (3.33, 1.67) from the camera's position.
Input.mousePosition = new Vector3(600, 400, 0);
Play(1);
Console.WriteLine($"Cam moved the camera to {camera.transform.position}");

(StatsManager.Instance.kills, StatsManager.Instance.bosses_killed, StatsManager.Instance.weapons_got) = (stats[0], stats[1], stats[2]);
(StatsManager.Instance.last_wave, StatsManager.Instance.upgrades_got, StatsManager.Instance.total_damage_delt) = (stats[3], stats[4], stats[5]);
endScreen.SetStats();
Console.WriteLine(endScreen.statsText.text.Replace("\n", ", "));
// The rebuilt Menu reassigns menu and highscore, so the next print reads the new label.
endScreen.ChangeScene();
PlayUntil("Menu");
Console.WriteLine(highscore.label.text);

menu.BossChange();
PlayUntil("BossesOnly");
secret.LoopCircleBullets();
secret.BasicShootGun1();
secret.TopViewShooting();
secret.LoopHemi();
secret.StartDoingTheMario();
secret.SpawnEnemies();
secret.LoopExplosions();
Play(1);
Console.WriteLine($"Boss health: {secret.bossHealth.text}");
Console.WriteLine($"In the scene: {Count("bullet")} bullets, {Count("enemy")} heavy enemies, {Count("explosion")} explosions");
secret.HealPlayer();
Console.WriteLine($"Player health after HealPlayer: {GameManager.Instance.player.GetComponent<Player>().health}");
secret.StopBasicFireLoop();
secret.EndBasicShooting();
secret.EndTopShooting();
secret.EndHemi();
secret.StopExplosions();

// Steps frames until the scene is active, and one more so that its Start calls run.
void PlayUntil(string scene)
{
    for (int frame = 1; SceneManager.GetActiveScene().name != scene; frame++)
    {
        var before = SceneManager.GetActiveScene().name;
        Engine.Step(1 / 60f);
        var now = SceneManager.GetActiveScene().name;
        // Reports every 15th frame and on the frame that leaves Loading, when bar still refers to
        // the removed Loading slider.
        if (before == "Loading" && (frame % 15 == 0 || now != before))
            Console.WriteLine($"Loading bar: {bar.value:0.00}");
        if (now != before)
            Console.WriteLine($"Active scene: {now}");
    }
    // Load runs at the end of Step, after that frame's Start pass, so the newly built objects get
    // Start only on this extra frame.
    Engine.Step(1 / 60f);
}

void Play(float seconds)
{
    for (int frame = 0; frame < seconds * 60; frame++)
        Engine.Step(1 / 60f);
}

static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

static AudioClip Clip(string name) => new AudioClip { name = name };

static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

static Camera MainCamera()
{
    var camera = Add<Camera>("Main Camera");
    camera.gameObject.tag = "MainCamera";
    camera.transform.position = new Vector3(0, 0, -10);
    return camera;
}

static GameObject Player(Vector3 position)
{
    var player = Add<Player>("Player");
    player.health = 100;
    player.transform.position = position;
    Add<GameManager>("GameManager").player = player.gameObject;
    return player.gameObject;
}

static MenuControll EndScreen()
{
    var controll = Add<MenuControll>("MenuControll");
    controll.buttons = new GameObject("Buttons");
    controll.Transition = Add<Animator>("Transition");
    controll.statsText = Add<TextMeshProUGUI>("Stats");
    return controll;
}

static Transform Muzzle(float x)
{
    var muzzle = new GameObject("Muzzle").transform;
    muzzle.position = new Vector3(x, 2, 0);
    muzzle.rotation = Quaternion.Euler(0, 0, 180);
    return muzzle;
}
