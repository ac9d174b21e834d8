/*
 * Restores the saved level and counter from PlayerPrefs, shows the reward object from a global
 * flag, redraws a two-point line each frame, and loads scenes from button handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SMenu : MonoBehaviour
{
    public Transform pointA, pointB;
    public LineRenderer line;
    int activeLv = 1;
    public static int num = 1;
    public GameObject videoReward;

    private void Awake()
    {
        // On first run the key is written as 1, matching activeLv's default, so later runs read
        // the same value.
        if (!PlayerPrefs.HasKey("activeLvNum"))
        {
            PlayerPrefs.SetInt("activeLvNum", 1);
        }
        else
        {
            activeLv = PlayerPrefs.GetInt("activeLvNum");
        }

        if (!PlayerPrefs.HasKey("num"))
        {
            PlayerPrefs.SetInt("num", num);
        }
        else
        {
            num = PlayerPrefs.GetInt("num");
        }
    }

    private void Start()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            videoReward.SetActive(true);
        }
        else
        {
            videoReward.SetActive(false);
        }
    }

    void Update()
    {
        line.SetPosition(0, pointA.position);
        line.SetPosition(1, pointB.position);
    }

    public void LevelSelection()
    {
        // The scene name is the level number as text, so level 3 loads scene "3".
        SceneManager.LoadScene(activeLv.ToString());
    }

    public void OnBackMainBtnClick()
    {
        Destroy(GameObject.Find("Auido&AdManager"));
        SceneManager.LoadScene("Main");
    }

}
