using UnityEngine;

/// <summary>
/// The tossed character. Once the toss starts it flies at shootSpeed, slowing by slowDown each
/// second; the ground scrolls by speed. When the speed is spent the round ends and the distance
/// flown is the score.
/// </summary>
public class MoveShootedCharacter : MonoBehaviour
{
    public static float speed;
    public static float currentHighDistance;

    public float shootSpeed = 30f;
    public float slowDown = 5f;
    bool shooted;

    void Start()
    {
        speed = 0;
        currentHighDistance = 0;
        Global_Sky.GameOver = false;
    }

    void Update()
    {
        if (!TapTostart.affichscore || Global_Sky.GameOver)
        {
            return;
        }
        if (!shooted)
        {
            shooted = true;
            speed = shootSpeed;
        }
        currentHighDistance += speed * Time.deltaTime;
        speed -= slowDown * Time.deltaTime;
        if (speed <= 0)
        {
            speed = 0;
            Global_Sky.GameOver = true;
            Global_Sky.Score = currentHighDistance;
            // The best is kept only when beaten.
            if (currentHighDistance > PlayerPrefs.GetFloat("BestScore", 0))
            {
                PlayerPrefs.SetFloat("BestScore", currentHighDistance);
            }
        }
    }
}
