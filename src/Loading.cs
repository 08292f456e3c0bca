/*
 * Loads the scene named in StatsManager.Instance.scene_to_load in the background while a slider
 * animates toward the load progress. The new scene is activated only once the bar has visually
 * reached full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    
    [SerializeField] [Range(0f, 1f)] private float progressAnimationMultiplier = 1f;

    private AsyncOperation loadOperation;

    [SerializeField] private Slider progressBar;

    private float currentValue;
    private float targetValue;

    private void Start()
    {
        

        progressBar.value = currentValue = targetValue = 0;

        var currentSceneId = SceneManager.GetActiveScene().buildIndex;
        loadOperation = SceneManager.LoadSceneAsync(StatsManager.Instance.scene_to_load);
        loadOperation.allowSceneActivation = false;

        
    }

    private void Update()
    {
        // Unity holds progress at 0.9 while activation is blocked, so dividing by 0.9 maps that
        // point to 1.
        targetValue = loadOperation.progress / 0.9f;
        currentValue = Mathf.MoveTowards(currentValue, targetValue, progressAnimationMultiplier * Time.deltaTime);
        progressBar.value = currentValue;

        if (Mathf.Approximately(currentValue, 1))
            loadOperation.allowSceneActivation = true;
    }
    
}
