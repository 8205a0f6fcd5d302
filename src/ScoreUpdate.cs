/*
 * Resets the saved score to zero on start, then each frame copies a saved value into this object's
 * Text, choosing the current score or the high score by the object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Score", 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.name == "Score Points")
        {
            GetComponent<Text>().text = PlayerPrefs.GetInt("Score").ToString();
        }
        else if (gameObject.name == "HS Text")
        {
            GetComponent<Text>().text = "" + PlayerPrefs.GetInt("HighScore").ToString();
        }
        else
        {
            // Any other object name shows the high score with a "Best " prefix.
            GetComponent<Text>().text = "Best " + PlayerPrefs.GetInt("HighScore").ToString();
        }
    }
}
