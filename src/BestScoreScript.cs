/*
 * Shows the saved best distance with two decimals and an m suffix, or a blank when no stored score
 * is above zero.
 */
using UnityEngine.UI;
using UnityEngine;

public class BestScoreScript : MonoBehaviour {
    Text BestScore;
    void Start () {
        BestScore = GetComponent<Text>();
    }
    void Update () {
        if (PlayerPrefs.GetFloat("BestScore", 0) > 0)
        {
            BestScore.text = "最高分:"+ PlayerPrefs.GetFloat("BestScore", 0).ToString("F2")+"m";
        }
        else 
        {
            BestScore.text = " ";
        }
	}

}
