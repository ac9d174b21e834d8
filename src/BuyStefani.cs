/*
 * Shows the Stefani shop entry as owned (Select) or buyable (BuyText and Buy) from the saved
 * BuyStefani flag, and spends 2000 coins to buy it; an exact balance of 2000 is enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyStefani : MonoBehaviour
{
	private void Update()
	{
		// Rechecked every frame, so the buttons switch right after a purchase writes the flag; the
		// Jasper buy controls stay hidden the whole time.
		if (PlayerPrefs.GetInt("BuyStefani") == 1)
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
		this.buyjasperbutton.SetActive(false);
		this.buyjaspertext.SetActive(false);
	}

	public void BuyStefaniCharachter()
	{
		if (PlayerPrefs.GetInt("coins") >= 2000)
		{
			PlayerPrefs.SetInt("BuyStefani", 1);
			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 2000);
		}
		else
		{
			this.NotEnoughcoins.SetActive(true);
			// Short of coins, the notice appears and HideTips hides it one second later.
			base.Invoke("HideTips", 1f);
		}
	}

	public void HideTips()
	{
		this.NotEnoughcoins.SetActive(false);
	}

	public GameObject Select;

	public GameObject BuyText;

	public GameObject Buy;

	public GameObject buyjaspertext;

	public GameObject buyjasperbutton;

	public GameObject NotEnoughcoins;
}
