/*
 * When enabled, shows one of four tip texts at random; on Start it refreshes the UI type through
 * the main camera's Service and, three seconds later, loads the matching menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class changeText : MonoBehaviour
{
    public Text a;
    public Text b;
    public Text c;
    public Text d;

    private void OnEnable()
    {
        // Gives 0–59, and every draw shows exactly one tip.
        int n = Random.Range(0, 60);

        // Ranges map to tips: 0–14 d, 15–29 c, 30–44 a, 45–59 b.
        if (n >= 30 && n < 45)
        {
            // Each branch turns its own text on and the other three off, so a tip left visible
            // from an earlier enable is hidden.
            a.gameObject.SetActive(true);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(false);

        }
        if (n >= 45 && n < 60)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(true);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(false);
        }
        if (n >= 0 && n < 15)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(true);
        }
        if (n >= 15 && n < 30)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(true);
            d.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unity runs OnEnable before Start, so the tip appears first; Start runs only once, so
    /// re-enabling picks a new tip without restarting the timer.
    /// </summary>
    private void Start()
    {
        // Called before the 3 s wait. The scene choice in changescene reads
        // GlobalValue.UITypeAppear.
        Camera.main.GetComponent<Service>().CallUIType();
        StartCoroutine(changescene());
    }

    IEnumerator changescene()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the load.
        yield return new WaitForSeconds(3f);
        // If UITypeAppear is neither 1 nor 2, this scene stays loaded.
        if(GlobalValue.UITypeAppear == 2)
        SceneManager.LoadScene("MainUI2");
        else if (GlobalValue.UITypeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");

        }

    }
}
