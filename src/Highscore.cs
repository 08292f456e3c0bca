/*
 * Shows the saved best score in the label at start, or 0 if none has been stored.
 */
using UnityEngine;
using TMPro;

public class Highscore : MonoBehaviour
{
    public TextMeshProUGUI label;

    private void Start()
    {
        label.text = $"Highscore: {PlayerPrefs.GetInt("Highscore",0)}";
    }
}
