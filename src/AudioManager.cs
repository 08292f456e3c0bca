/*
 * Plays sound effects through one shared instance. Each call clones the EffectsSource prefab at
 * this object's x and y, gives its AudioSource a random pitch between the two range fields, and
 * starts it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{   
    public float LowPitchRange = .95f;

    public float HighPitchRange = 1.05f;

    public GameObject EffectsSource;

    public static AudioManager Instance;


    //************** LIFE CYCLE **************
    private void Awake()
    {
        // The first instance becomes Instance, and any later one destroys its own GameObject so
        // that callers keep using the first.
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    //************** METHODS **************
    public void Play(AudioClip clip)
    {
        GameObject effect = Instantiate(EffectsSource, 
            new Vector2(transform.position.x, transform.position.y), 
            transform.rotation);

        effect.GetComponent<AudioSource>().clip = clip;

        // Random.Range with floats includes both ends, so the default pitch falls between 0.95 and
        // 1.05.
        float pitch = Random.Range(LowPitchRange, HighPitchRange);
        effect.GetComponent<AudioSource>().pitch = pitch;
        effect.GetComponent<AudioSource>().Play();
    }


    public void RandomSoundEffect(params AudioClip[] clips)
    {
        GameObject effect = Instantiate(EffectsSource, 
            new Vector2(transform.position.x, transform.position.y), 
            transform.rotation);

        // The int overload excludes its upper bound, so with three clips the index is 0, 1 or 2.
        var randomIndex = Random.Range(0, clips.Length);
        float pitch = Random.Range(LowPitchRange, HighPitchRange);

        effect.GetComponent<AudioSource>().pitch = pitch; 
        effect.GetComponent<AudioSource>().clip = clips[randomIndex];
        effect.GetComponent<AudioSource>().Play();
    }




}
