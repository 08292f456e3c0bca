/*
 * Tests the menu side of the game. It covers managers surviving a load, sound effects,
 * animation-event hooks, the end-screen stats and saved high score, the high-score label, the
 * scene buttons and the Loading bar. Each test builds its objects directly, so their Awake runs
 * inside Add. Time advances in multiples of 1/16 s, which floats hold exactly, so the two-second
 * and full-bar edges are checked to the frame. Scenes a test loads are registered in Engine.Scenes
 * with small builders.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    static MenuControll EndScreen()
    {
        // Added first so that StatsManager.Instance exists for Stats and for the scene buttons.
        Add<StatsManager>();
        var menu = Add<MenuControll>();
        menu.statsText = Add<TextMeshProUGUI>();
        menu.buttons = new GameObject("Buttons");
        menu.Transition = Add<Animator>();
        return menu;
    }

    static void Stats(int kills, int bosses, int weapons, int wave, int upgrades, int damage)
    {
        var stats = StatsManager.Instance;
        (stats.kills, stats.bosses_killed, stats.weapons_got) = (kills, bosses, weapons);
        (stats.last_wave, stats.upgrades_got, stats.total_damage_delt) = (wave, upgrades, damage);
    }

    [Fact]
    public void AudioManager_and_StatsManager_first_instances_survive_a_load_and_a_second_removes_itself()
    {
        // Next builds a second AudioManager and StatsManager, whose Awake runs once the builder
        // returns and finds the kept first instances.
        Engine.Scenes.Add(("Next", () => { Sounds(); Add<StatsManager>("Stats", "stats"); }));
        var first = Sounds();
        var stats = Add<StatsManager>("Stats", "stats");
        SceneManager.LoadScene("Next");
        // The load happens at the end of the first frame and the copies' Destroy takes effect at
        // the end of the next, so 0.25 s covers both.
        Play(0.25f);
        Assert.Same(first, AudioManager.Instance);
        Assert.Same(first.gameObject, Tagged("manager").Single());
        Assert.Same(stats, StatsManager.Instance);
        Assert.Same(stats.gameObject, Tagged("stats").Single());
    }

    [Fact]
    public void Play_spawns_a_playing_effect_at_the_managers_x_y_with_the_clip_and_a_pitch_in_range()
    {
        var manager = Sounds();
        // The z of 5 is dropped: the effect is expected at the manager's x and y with z 0.
        manager.transform.position = new Vector3(2, 3, 5);
        (manager.LowPitchRange, manager.HighPitchRange) = (0.5f, 0.6f);
        var clip = new AudioClip();
        manager.Play(clip);
        var effect = LastEffect();
        Assert.Equal(new Vector3(2, 3, 0), effect.transform.position);
        Assert.Same(clip, effect.clip);
        Assert.True(effect.isPlaying);
        Assert.InRange(effect.pitch, 0.5f, 0.6f);
    }

    [Fact]
    public void RandomSoundEffect_plays_each_of_the_clips_given_and_no_other()
    {
        var manager = Sounds();
        var clips = new[] { new AudioClip(), new AudioClip() };
        // 40 calls with two clips make it very likely that both get picked.
        for (int i = 0; i < 40; i++)
            manager.RandomSoundEffect(clips);
        var played = Tagged("effect").Select(e => e.GetComponent<AudioSource>()).ToList();
        Assert.All(played, effect => Assert.True(effect.isPlaying));
        Assert.True(clips.ToHashSet().SetEquals(played.Select(effect => effect.clip)));
    }

    [Fact]
    public void Menu_animation_events_play_their_sounds_and_music_and_spawn_the_explosion()
    {
        Sounds();
        var menu = EndScreen();
        menu.sounds = new[] { new AudioClip(), new AudioClip() };
        menu.yippe = new AudioClip();
        menu.music = Add<AudioSource>();
        menu.target = new GameObject("Target").transform;
        menu.target.position = new Vector3(4, 5, 6);
        menu.explode = Prefab("explosion");

        menu.PlayImpact();
        Assert.Same(menu.sounds[0], LastEffect().clip);
        menu.PlayFall();
        Assert.Same(menu.sounds[1], LastEffect().clip);
        menu.YIPPEE();
        Assert.Same(menu.yippe, LastEffect().clip);
        menu.PlayMusic();
        Assert.True(menu.music.isPlaying);
        menu.Explosion();
        Assert.Equal(new Vector3(4, 5, 0), Tagged("explosion").Single().transform.position);
    }

    [Fact]
    public void SetStats_lists_the_stats_and_score_and_saves_only_a_higher_score()
    {
        var menu = EndScreen();
        Stats(10, 1, 2, 5, 3, 400);
        menu.SetStats();
        // These six stats give a score of 3675, which becomes the saved Highscore.
        Assert.Equal("KILLS: 10\nBOSSES: 1\nWEAPONS: 2\nLAST WAVE: 5\nUPGRADES: 3\nTOTAL DMG: 400\nFINAL SCORE: 3675", menu.statsText.text);
        Assert.Equal(3675, PlayerPrefs.GetInt("Highscore"));

        // The lower score of 100 still shows in the text but leaves the stored 3675.
        Stats(-5, 0, 0, 0, 0, 100);
        menu.SetStats();
        Assert.EndsWith("FINAL SCORE: 100", menu.statsText.text);
        Assert.Equal(3675, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void Highscore_label_shows_0_until_a_score_is_saved()
    {
        var empty = Add<Highscore>();
        empty.label = Add<TextMeshProUGUI>();
        // One frame of 1/16 s lets the component write its label.
        Play(0.0625f);
        Assert.Equal("Highscore: 0", empty.label.text);

        PlayerPrefs.SetInt("Highscore", 3675);
        var saved = Add<Highscore>();
        saved.label = Add<TextMeshProUGUI>();
        Play(0.0625f);
        Assert.Equal("Highscore: 3675", saved.label.text);
    }

    [Theory]
    [InlineData("MainGame", "SampleScene")]
    [InlineData("ChangeScene", "Menu")]
    [InlineData("BossChange", "BossesOnly")]
    public void Scene_buttons_play_the_exit_and_open_Loading_for_their_scene_after_2_seconds(string button, string scene)
    {
        // An empty Loading scene, so the load lands there and nothing moves on.
        Engine.Scenes.Add(("Loading", () => { }));
        var menu = EndScreen();
        typeof(MenuControll).GetMethod(button).Invoke(menu, null);
        Assert.False(menu.buttons.activeSelf);
        Assert.Equal("Transition_Exit", menu.Transition.state);

        // Up to 1.9375 s nothing is stored and no scene has loaded, so the name is null; the next
        // 0.0625 s reaches exactly 2 s, when both happen.
        Play(1.9375f);
        Assert.Null(StatsManager.Instance.scene_to_load);
        Assert.Null(SceneManager.GetActiveScene().name);
        Play(0.0625f);
        Assert.Equal(scene, StatsManager.Instance.scene_to_load);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Loading_fills_the_bar_at_its_speed_and_opens_the_scene_only_once_full()
    {
        Slider bar = null;
        Engine.Scenes.Add(("Loading", () =>
        {
            bar = Add<Slider>();
            var loading = Add<Loading>();
            Engine.Serialize(loading, "progressBar", bar);
            // A multiplier of 0.5 limits each 1/16 s frame to a rise of 0.5/16, so filling the bar
            // takes at least 2 s; the loop also stops at 5 s of game time.
            Engine.Serialize(loading, "progressAnimationMultiplier", 0.5f);
        }));
        Engine.Scenes.Add(("Next", () => { }));
        // DontDestroyOnLoad keeps this object across the load, so it still holds Next when Loading
        // runs.
        Add<StatsManager>().scene_to_load = "Next";
        SceneManager.LoadScene("Loading");
        Play(0.0625f);

        for (float last = 0; SceneManager.GetActiveScene().name == "Loading" && Time.time < 5; last = bar.value)
        {
            Engine.Step(1 / 16f);
            Assert.InRange(bar.value - last, 0f, 0.5f / 16 + 1e-6f);
            if (SceneManager.GetActiveScene().name != "Loading")
                Assert.Equal(1f, last);
        }
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
    }
}
