/*
 * Shows the saved best distance only after the game ends, and blanks the text while play is
 * running.
 */
using UnityEngine.UI;
using UnityEngine;

public class HighScoreOnBuddytossscene : MonoBehaviour
{
    Text BestScore;
    void Start()
    {
        BestScore = GetComponent<Text>();
    }
    void Update()
    {
        if (Global_Sky.GameOver)
        {
            // If the game is over but no saved score is above zero, the text is left as it was.
            if (PlayerPrefs.GetFloat("BestScore", 0) > 0)
            {
                BestScore.text = "最高分: " + PlayerPrefs.GetFloat("BestScore", 0).ToString("F2") + "m";
            }
        }
        else
        {
            BestScore.text = " ";
        }
        

    }

}
