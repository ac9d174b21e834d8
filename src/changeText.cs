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
        // Gives 0–59. The bounds are exclusive, so 0, 15, 30 and 45 match no range and leave
        // whichever tips were already active.
        int n = Random.Range(0, 60);

        // Ranges map to tips: 1–14 d, 16–29 c, 31–44 a, 46–59 b.
        if (n > 30 && n < 45)
        {
            a.gameObject.SetActive(true);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(false);

        }
        if (n > 45 && n < 60)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(true);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(false);
        }
        if (n > 0 && n < 15)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(true);
        }
        if (n > 15 && n < 30)
        {
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(true);
            d.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        // Called before the 3 s wait. The scene choice in changescene reads
        // GlobalValue.UITpyeAppear.
        Camera.main.GetComponent<Service>().CallUIType();
        StartCoroutine(changescene());
    }

    IEnumerator changescene()
    {
        yield return new WaitForSeconds(3f);
        // Values other than 1 or 2 load nothing.
        if(GlobalValue.UITpyeAppear == 2)
        SceneManager.LoadScene("MainUI2");
        else if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");

        }

    }
}
