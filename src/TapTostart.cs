using UnityEngine;

/// <summary>
/// The toss starts at the first tap of the round; affichscore stays true from then on.
/// </summary>
public class TapTostart : MonoBehaviour
{
    public static bool affichscore;

    void Start()
    {
        affichscore = false;
    }

    void Update()
    {
        if (!affichscore && Input.GetMouseButtonDown(0))
        {
            affichscore = true;
        }
    }
}
