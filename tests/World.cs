using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh, empty scene for each test, with the game's singletons cleared.</summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        AudioManager.Instance = null;
        StatsManager.Instance = null;
        GameManager.Instance = null;
        Input.mousePosition = new Vector3(400, 300, 0);
    }

    protected static T Add<T>(string name = "Object", string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>Frames of 1/16 s, which add up exactly.</summary>
    protected static void Play(float seconds)
    {
        for (int frame = 0; frame < seconds * 16; frame++)
            Engine.Step(1 / 16f);
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    /// <summary>A prefab tagged with its name, so that its copies can be found.</summary>
    protected static GameObject Prefab(string tag)
    {
        var prefab = Engine.Prefab(tag);
        prefab.tag = tag;
        return prefab;
    }

    protected static AudioManager Sounds()
    {
        var manager = Add<AudioManager>("AudioManager", "manager");
        manager.EffectsSource = Prefab("effect");
        manager.EffectsSource.AddComponent<AudioSource>();
        return manager;
    }

    protected static AudioSource LastEffect() => Tagged("effect").Last().GetComponent<AudioSource>();
}
