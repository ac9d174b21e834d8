/*
 * Shop entry for the third cab, kept in step with the saved BuyCab3 flag each frame; the method
 * named BuyCab2 here sets BuyCab3 and charges 40 bottles.
 */
using UnityEngine;

public class buycab3 : MonoBehaviour
{
public GameObject Select;
    public GameObject BuyText;
    public GameObject Buy;
    public GameObject buycab2text;
    public GameObject buycab2button;
    public GameObject NotEnoughEnergy;

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("BuyCab3") == 1) 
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
        // Hides the second cab's buy controls every frame while this is active.
        buycab2text.SetActive(false);
        buycab2button.SetActive(false);
    }
    public void BuyCab2()
    {
        if (PlayerPrefs.GetInt("bottle") >= 40)
        {
            PlayerPrefs.SetInt("BuyCab3", 1);
            PlayerPrefs.SetInt("bottle", PlayerPrefs.GetInt("bottle") - 40);
        }
        else
        {
            NotEnoughEnergy.SetActive(true);
            // HideTips is invoked by name, so renaming it stops the warning from hiding.
            Invoke("HideTips", 0.5f);
        }
    }
    public void HideTips()
    {
        NotEnoughEnergy.SetActive(false);
    }
}
