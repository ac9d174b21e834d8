using UnityEngine;

/// <summary>
/// Counts the hits of this level. Each "Barrier" hides a heart, and the third hit fails the level;
/// LevelManager.SaveMe undoes the fail.
/// </summary>
public class Barrier : MonoBehaviour
{
    public static int hurt;
    public GameObject[] hearts;

    void Start()
    {
        hurt = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Barrier")
        {
            hurt++;
            if (hurt >= 1 && hurt <= hearts.Length)
            {
                hearts[hurt - 1].SetActive(false);
            }
            if (hurt >= 3)
            {
                LevelManager.instance.FailPanal.SetActive(true);
                Time.timeScale = 0f;
                AudioListener.volume = 0f;
            }
        }
    }
}
