/*
 * Handles menu actions: sound cues through AudioManager, the end-of-run stats text and score, and
 * scene changes. Each scene change hides the buttons, plays the exit transition, and waits two
 * seconds. It then stores the target scene in StatsManager and loads the Loading scene, which
 * loads that target. The score goes to PlayerPrefs only when it beats the saved highscore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuControll : MonoBehaviour
{
   
    public Animator Transition; 

    public GameObject buttons;

    public AudioClip[] sounds;

    public TextMeshProUGUI statsText;

    public GameObject explode;
    
    public Transform target;

    public AudioSource music;

    public AudioClip yippe;

    public void PlayImpact()
    {
        // Passes a single clip, so the random pick in RandomSoundEffect always lands on it and
        // only the pitch varies.
        AudioManager.Instance.RandomSoundEffect(sounds[0]);
    }

    public void PlayFall()
    {
        AudioManager.Instance.RandomSoundEffect(sounds[1]);
    }

    public void SetStats()
    {
        int score = 0;

        statsText.text = $"KILLS: {StatsManager.Instance.kills}\n" +
                         $"BOSSES: {StatsManager.Instance.bosses_killed}\n" +
                         $"WEAPONS: {StatsManager.Instance.weapons_got}\n" +
                         $"LAST WAVE: {StatsManager.Instance.last_wave}\n" +
                         $"UPGRADES: {StatsManager.Instance.upgrades_got}\n" + 
                         $"TOTAL DMG: {StatsManager.Instance.total_damage_delt}";


        // Each loop adds a fixed amount once per count, so the result equals count times that
        // amount, and a count of 0 or less adds nothing. For example, 3 kills, 1 boss, 2 weapons,
        // wave 5, 4 upgrades and 750 damage give 300 + 1000 + 1000 + 125 + 200 + 750 = 3375.
        for (int i = 0; i <= StatsManager.Instance.kills -1; i++)
            score = score + 100;

        for (int i = 0; i <= StatsManager.Instance.bosses_killed -1; i++)
            score = score + 1000;

        for (int i = 0; i <= StatsManager.Instance.weapons_got -1; i++)
            score = score + 500;

        for (int i = 0; i <= StatsManager.Instance.last_wave -1; i++)
            score = score + 25;

        for (int i = 0; i <= StatsManager.Instance.upgrades_got -1; i++)
            score = score + 50;

        score = score + StatsManager.Instance.total_damage_delt;
        
        statsText.text = statsText.text + $"\nFINAL SCORE: {score}";

        // The stored value defaults to 0, so on a first run any positive score is saved.
        if (score > PlayerPrefs.GetInt("Highscore", 0))
        {
            PlayerPrefs.SetInt("Highscore", score);
        }
        
    }

    public void YIPPEE()
    {
        AudioManager.Instance.RandomSoundEffect(yippe);
    }

    public void ChangeScene()
    {
        buttons.gameObject.SetActive(false);
        StartCoroutine(PlayGame());
    }

    public void MainGame()
    {
        buttons.gameObject.SetActive(false);
        StartCoroutine(MainGameChange());
    }
    
    public void BossChange()
    {
        buttons.gameObject.SetActive(false);
        StartCoroutine(BossMode());
    }
    private IEnumerator MainGameChange()
    {
        
        Transition.Play("Transition_Exit");
        yield return  new WaitForSeconds(2f);
        // scene_to_load is set before the switch because the Loading scene reads it in its Start.
        StatsManager.Instance.scene_to_load = "SampleScene";
        SceneManager.LoadScene("Loading");
        
    }
    
    private IEnumerator PlayGame()
    {
        
        Transition.Play("Transition_Exit");
        yield return  new WaitForSeconds(2f);
        StatsManager.Instance.scene_to_load = "Menu";
        SceneManager.LoadScene("Loading");
        
    }
    
    private IEnumerator BossMode()
    {
        
        Transition.Play("Transition_Exit");
        yield return  new WaitForSeconds(2f);
        StatsManager.Instance.scene_to_load = "BossesOnly";
        SceneManager.LoadScene("Loading");
        
    }

    
    public void PlayMusic()
    {
        music.Play();
    }

    public void Explosion()
    {
        Instantiate(explode, 
            new Vector2(target.position.x, target.position.y), 
            Quaternion.identity);
    }
    
}
