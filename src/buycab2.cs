/*
 * Shop entry for the second cab: Update keeps its select and buy controls in step with the saved
 * BuyCab2 flag every frame, and BuyCab2 spends bottles to set that flag.
 */
using UnityEngine;

public class buycab2 : MonoBehaviour
{
    public GameObject Select;
    public GameObject BuyText;
    public GameObject Buy;
    public GameObject buycab3text;
    public GameObject buycab3button;
    public GameObject NotEnoughEnergy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("BuyCab2") == 1) 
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
        // The third cab's buy controls stay hidden every frame while this is active.
        buycab3text.SetActive(false);
        buycab3button.SetActive(false);
    }
    public void BuyCab2()
    {
        // Costs 20 bottles: with 25 the flag is set and 5 remain; with 19 the warning shows for
        // half a second.
        if (PlayerPrefs.GetInt("bottle") >= 20)
        {
            PlayerPrefs.SetInt("BuyCab2", 1);
            PlayerPrefs.SetInt("bottle", PlayerPrefs.GetInt("bottle") - 20);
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
