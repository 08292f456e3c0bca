using UnityEngine;

/// <summary>
/// Scene-persistent run statistics, and the scene that "Loading" loads next.
/// </summary>
public class StatsManager : MonoBehaviour
{
    public int kills;

    public int bosses_killed;

    public int weapons_got;

    public int last_wave;

    public int upgrades_got;

    public int total_damage_delt;

    public string scene_to_load;

    public static StatsManager Instance;


    //************** LIFE CYCLE **************
    private void Awake()
    {
        // The first instance is kept across scene loads; a later copy removes its own object.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
