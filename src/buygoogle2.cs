/*
 * Shop entry for the google2 item: Update mirrors the saved BuyGoogle2 flag in its controls, and
 * BuyGoogle2 charges 40 bottles to set it.
 */
using UnityEngine;

public class buygoogle2 : MonoBehaviour
{
public GameObject Select;
    public GameObject BuyText;
    public GameObject Buy;
    public GameObject NotEnoughEnergy;
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("BuyGoogle2") == 1) 
        {
            Select.SetActive(true);
            BuyText.SetActive(false);
            Buy.SetActive(false);
        }
        else
        {
            Select.SetActive(false);
            BuyText.SetActive(true);
            Buy.SetActive(true);
        }
    }
    public void BuyGoogle2()
    {
        // Example: with 45 bottles the purchase leaves 5; with 39 nothing is spent and the warning
        // shows for 0.5 seconds.
        if (PlayerPrefs.GetInt("bottle") >= 40)
        {
            PlayerPrefs.SetInt("BuyGoogle2", 1);
            PlayerPrefs.SetInt("bottle", PlayerPrefs.GetInt("bottle") - 40);
        }
        else
        {
            NotEnoughEnergy.SetActive(true);
            Invoke("HideTips", 0.5f);
        }
    }
    public void HideTips()
    {
        NotEnoughEnergy.SetActive(false);
    }
}
