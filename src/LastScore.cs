/*
 * Shows the current run's highest distance to two decimals with an m after game over, and a blank
 * during play.
 */
using UnityEngine.UI;
using UnityEngine;

public class LastScore : MonoBehaviour
{
    Text BestScore;
    void Start()
    {
        BestScore = GetComponent<Text>();
    }
    void Update()
    {
        if(Global_Sky.GameOver)
        BestScore.text = MoveShootedCharacter.currentHighDistance.ToString("F2")+"m";
        else
            BestScore.text = " ";

    }

}
