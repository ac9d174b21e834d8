/*
 * Shows the Jasper shop entry as owned (Select) or buyable (BuyText and Buy) from the saved
 * BuyJasper flag, and spends 4000 coins to buy it; an exact balance of 4000 is enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyjasper : MonoBehaviour
{
	private void Update()
	{
		// Rechecked every frame, so the buttons switch right after a purchase writes the flag; the
		// Stefani buy controls stay hidden the whole time.
		if (PlayerPrefs.GetInt("BuyJasper") == 1)
		{
			this.Select.SetActive(true);
			this.BuyText.SetActive(false);
			this.Buy.SetActive(false);
		}
		else
		{
			this.Select.SetActive(false);
			this.BuyText.SetActive(true);
			this.Buy.SetActive(true);
		}
		this.buystefanitext.SetActive(false);
		this.buystefanibutton.SetActive(false);
	}

	public void BuyJasperCharachter()
	{
		if (PlayerPrefs.GetInt("coins") >= 4000)
		{
			PlayerPrefs.SetInt("BuyJasper", 1);
			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 4000);
		}
		else
		{
			this.NotEnoughCoins.SetActive(true);
			// Short of coins, the notice appears and HideTips hides it one second later.
			base.Invoke("HideTips", 1f);
		}
	}

	public void HideTips()
	{
		this.NotEnoughCoins.SetActive(false);
	}

	public GameObject Select;

	public GameObject BuyText;

	public GameObject Buy;

	public GameObject buystefanitext;

	public GameObject buystefanibutton;

	public GameObject NotEnoughCoins;
}
