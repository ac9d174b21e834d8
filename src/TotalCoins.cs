/*
 * Shows the saved coin count every frame and offers button handlers: two request videos with ids
 * 11 and 12 from the main camera's Service_water, one adds keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalCoins : MonoBehaviour
{
    public static TotalCoins instance;
    public Text totalcoins;
    Service_water service;

    void Start()
    {
        instance = this;
        service = Camera.main.GetComponent<Service_water>();
    }

    void Update()
    {
        totalcoins.text = "" + PlayerPrefs.GetInt("coins");
    }

    public void GetCoins()
    {
        service.CallVideo(11);
       
    }
    public void GetEnergyDrinks()
    {
        service.CallVideo(12);
        
    }

    public void GetKey()
    {
        // GetInt returns 0 for a missing key, so the first call stores 100.
        PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") + 100);
    }
}
