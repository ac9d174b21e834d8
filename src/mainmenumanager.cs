/*
 * Drives the menu scene: after a half-second loading screen it opens the main menu and character
 * selection, where left and right arrows cycle previews in three categories (characters, cabs,
 * goggles). SelectCharachter turns the visible previews into the static charachternum, cabnum and
 * gogglenum, falling back to 0 for unbought items, and SelectLevel stores levelnum before loading
 * the dummy scene. Those statics survive the scene load and are read by the level scripts. Reward
 * buttons follow GlobalValue.VideoAppear every frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainmenumanager : MonoBehaviour
{
	private void Start()
	{
		Camera.main.gameObject.GetComponent<Service_water>().CallVideoAppeared();
		Camera.main.gameObject.GetComponent<Service_water>().CallCommentAppeared();
		this.Loading.SetActive(true);
		// GoToMain runs 0.5 seconds later and hides Loading.
		base.Invoke("GoToMain", 0.5f);
		this.indexForThreeModel = 0;
		if (GlobalValue.VideoAppear == 1)
		{
			this.addBottle.SetActive(true);
			this.addCoin.SetActive(true);
			this.panReward.SetActive(true);
			return;
		}
		if (GlobalValue.VideoAppear == 0)
		{
			this.addBottle.SetActive(false);
			this.addCoin.SetActive(false);
			this.panReward.SetActive(false);
		}
	}

	private void Update()
	{
		// Rechecked every frame so a VideoAppear change after Start still shows or hides the
		// reward buttons; other values leave them as they are.
		if (GlobalValue.VideoAppear == 1)
		{
			this.addBottle.SetActive(true);
			this.addCoin.SetActive(true);
			this.panReward.SetActive(true);
			return;
		}
		if (GlobalValue.VideoAppear == 0)
		{
			this.addBottle.SetActive(false);
			this.addCoin.SetActive(false);
			this.panReward.SetActive(false);
		}
	}

	public void waitforPolicy()
	{
		// Only the first call, while the flag is 0, shows menuBtns; later calls change nothing.
		if (PlayerPrefs.GetInt("PrivacyPolicy") == 0)
		{
			PlayerPrefs.SetInt("PrivacyPolicy", 1);
			this.menuBtns.SetActive(true);
		}
	}

	private void GoToMain()
	{
		Camera.main.gameObject.GetComponent<Service_water>().CallVideoAppeared();
		Camera.main.gameObject.GetComponent<Service_water>().CallCommentAppeared();
		this.Loading.SetActive(false);
		this.MainMenu.SetActive(true);
		this.CharachterSelectionScene.SetActive(true);
		// Syncs the carousel to the character category and the visible model before any arrow
		// click.
		this.Charachterselection();
	}

	public void SelectCharachter()
	{
		// Checks run in array order and need a purchase flag, so Players[2] visible with BuyJasper
		// 0 gives charachternum 0.
		if (this.Players[0].activeSelf)
		{
			mainmenumanager.charachternum = 0;
		}
		else if (this.Players[1].activeSelf && PlayerPrefs.GetInt("BuyStefani") == 1)
		{
			mainmenumanager.charachternum = 1;
		}
		else if (this.Players[2].activeSelf && PlayerPrefs.GetInt("BuyJasper") == 1)
		{
			mainmenumanager.charachternum = 2;
		}
		else
		{
			mainmenumanager.charachternum = 0;
		}
		if (this.Cabs[0].activeSelf)
		{
			mainmenumanager.cabnum = 0;
		}
		else if (this.Cabs[1].activeSelf && PlayerPrefs.GetInt("BuyCab2") == 1)
		{
			mainmenumanager.cabnum = 1;
		}
		else if (this.Cabs[2].activeSelf && PlayerPrefs.GetInt("BuyCab3") == 1)
		{
			mainmenumanager.cabnum = 2;
		}
		else
		{
			mainmenumanager.cabnum = 0;
		}
		// Goggle 1 needs the BuyGoogle2 flag; anything else falls back to 0.
		if (this.Gogglles[0].activeSelf)
		{
			mainmenumanager.gogglenum = 0;
		}
		else if (this.Gogglles[1].activeSelf && PlayerPrefs.GetInt("BuyGoogle2") == 1)
		{
			mainmenumanager.gogglenum = 1;
		}
		else
		{
			mainmenumanager.gogglenum = 0;
		}
		this.CharachterSelectionScene.SetActive(false);
		this.LevelSelection.SetActive(true);
		Camera.main.gameObject.GetComponent<Service_water>().CallVideoAppeared();
		Camera.main.gameObject.GetComponent<Service_water>().CallCommentAppeared();
	}

	public void SelectLevel(int i)
	{
		// levelnum is 1-based; LevelManager indexes its arrays with levelnum - 1.
		mainmenumanager.levelnum = i;
		this.Loading.SetActive(true);
		SceneManager.LoadScene("dummy");
	}

	public void LeftClick()
	{
		// indexForThreeModel picks the category and indexForItem wraps within it: 0 Pearl, 1
		// Stefani, 2 Jasper; 0 to 2 for cabs; 0 to 1 for goggles. From 0 a left click gives -1,
		// wraps to 2 and shows Jasper.
		switch (this.indexForThreeModel)
		{
		case 0:
			this.indexForItem--;
			if (this.indexForItem < 0)
			{
				this.indexForItem = 2;
			}
			if (this.indexForItem == 1)
			{
				this.Stefani();
			}
			if (this.indexForItem == 2)
			{
				this.Jasper();
			}
			if (this.indexForItem == 0)
			{
				this.Pearl();
				return;
			}
			break;
		case 1:
			this.indexForItem--;
			if (this.indexForItem < 0)
			{
				this.indexForItem = 2;
			}
			if (this.indexForItem == 1)
			{
				this.Cab2();
			}
			if (this.indexForItem == 2)
			{
				this.Cab3();
			}
			if (this.indexForItem == 0)
			{
				this.Cab1();
				return;
			}
			break;
		case 2:
			this.indexForItem--;
			if (this.indexForItem < 0)
			{
				this.indexForItem = 1;
			}
			if (this.indexForItem == 1)
			{
				this.Goggle2();
			}
			if (this.indexForItem == 0)
			{
				this.Goggle1();
				return;
			}
			break;
		default:
			return;
		}
	}

	public void RgihtClick()
	{
		// Mirrors LeftClick in the other direction: from the last item, such as Jasper at 2, it
		// goes to 3 and wraps to 0, showing Pearl.
		switch (this.indexForThreeModel)
		{
		case 0:
			this.indexForItem++;
			if (this.indexForItem > 2)
			{
				this.indexForItem = 0;
			}
			if (this.indexForItem == 1)
			{
				this.Stefani();
			}
			if (this.indexForItem == 2)
			{
				this.Jasper();
			}
			if (this.indexForItem == 0)
			{
				this.Pearl();
				return;
			}
			break;
		case 1:
			this.indexForItem++;
			if (this.indexForItem > 2)
			{
				this.indexForItem = 0;
			}
			if (this.indexForItem == 1)
			{
				this.Cab2();
			}
			if (this.indexForItem == 2)
			{
				this.Cab3();
			}
			if (this.indexForItem == 0)
			{
				this.Cab1();
				return;
			}
			break;
		case 2:
			this.indexForItem++;
			if (this.indexForItem > 1)
			{
				this.indexForItem = 0;
			}
			if (this.indexForItem == 1)
			{
				this.Goggle2();
			}
			if (this.indexForItem == 0)
			{
				this.Goggle1();
				return;
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Pearl, Jasper and Stefani each leave exactly one player model active, which SelectCharachter
	/// and Charachterselection rely on.
	/// </summary>
	public void Pearl()
	{
		this.Players[0].SetActive(true);
		this.Players[1].SetActive(false);
		this.Players[2].SetActive(false);
	}

	public void Jasper()
	{
		this.Players[0].SetActive(false);
		this.Players[1].SetActive(false);
		this.Players[2].SetActive(true);
	}

	public void Stefani()
	{
		this.Players[0].SetActive(false);
		this.Players[2].SetActive(false);
		this.Players[1].SetActive(true);
	}

	public void Cab1()
	{
		this.Cabs[0].SetActive(true);
		this.Cabs[1].SetActive(false);
		this.Cabs[2].SetActive(false);
	}

	public void Cab2()
	{
		this.Cabs[0].SetActive(false);
		this.Cabs[1].SetActive(true);
		this.Cabs[2].SetActive(false);
	}

	public void Cab3()
	{
		this.Cabs[0].SetActive(false);
		this.Cabs[1].SetActive(false);
		this.Cabs[2].SetActive(true);
	}

	public void Goggle1()
	{
		// Goggle1 also clears Gogglles[2], so that array needs at least three entries.
		this.Gogglles[0].SetActive(true);
		this.Gogglles[1].SetActive(false);
		this.Gogglles[2].SetActive(false);
	}

	public void Goggle2()
	{
		this.Gogglles[0].SetActive(false);
		this.Gogglles[1].SetActive(true);
	}

	public void Charachterselection()
	{
		this.indexForThreeModel = 0;
		// FindIndex gives -1 when no model is active; a right click then moves to 0 and a left
		// click to -2, which wraps to 2.
		this.indexForItem = Array.FindIndex(this.Players, (GameObject p) => p.activeSelf);
		this.SelectionImages[0].SetActive(true);
		this.SelectionImages[1].SetActive(false);
		this.SelectionImages[2].SetActive(false);
		this.Selections[0].SetActive(true);
		this.Selections[1].SetActive(false);
		this.Selections[2].SetActive(false);
	}

	public void CabsSelection()
	{
		// Works as Charachterselection does, for the cab category.
		this.indexForThreeModel = 1;
		this.indexForItem = Array.FindIndex(this.Cabs, (GameObject c) => c.activeSelf);
		this.SelectionImages[0].SetActive(false);
		this.SelectionImages[1].SetActive(true);
		this.SelectionImages[2].SetActive(false);
		this.Selections[0].SetActive(false);
		this.Selections[1].SetActive(true);
		this.Selections[2].SetActive(false);
	}

	public void GoggleSelection()
	{
		this.indexForThreeModel = 2;
		this.indexForItem = Array.FindIndex(this.Gogglles, (GameObject g) => g.activeSelf);
		this.SelectionImages[0].SetActive(false);
		this.SelectionImages[1].SetActive(false);
		this.SelectionImages[2].SetActive(true);
		this.Selections[0].SetActive(false);
		this.Selections[1].SetActive(false);
		this.Selections[2].SetActive(true);
	}

	public void backfromlevelselection()
	{
		Camera.main.gameObject.GetComponent<Service_water>().CallVideoAppeared();
		Camera.main.gameObject.GetComponent<Service_water>().CallCommentAppeared();
		this.LevelSelection.SetActive(false);
		this.CharachterSelectionScene.SetActive(true);
	}

	public void backfromcharachterselection()
	{
		this.MainMenu.SetActive(true);
		this.CharachterSelectionScene.SetActive(false);
	}

	public void backMainUI()
	{
		// GameObject.Find returns null when no object has that name and the .gameObject access
		// then throws, so both objects must exist.
		UnityEngine.Object.Destroy(GameObject.Find("OpenIABEventManager").gameObject);
		UnityEngine.Object.Destroy(GameObject.Find("Audio Source").gameObject);
		Camera.main.gameObject.GetComponent<Service_water>().CallUIType();
		// After CallUIType, a UITypeAppear of 2 loads MainUI2, 1 loads MainUI and any other value
		// loads nothing.
		if (GlobalValue.UITypeAppear == 2)
		{
			SceneManager.LoadScene("MainUI2");
			return;
		}
		if (GlobalValue.UITypeAppear == 1)
		{
			SceneManager.LoadScene("MainUI");
		}
	}

	/// <summary>
	/// Static so the choice survives SceneManager.LoadScene into the level scenes.
	/// </summary>
	public static int levelnum;

	public static int charachternum;

	public static int cabnum;

	public static int gogglenum;

	public GameObject MainMenu;

	public GameObject LevelSelection;

	public GameObject Loading;

	public GameObject CharachterSelectionScene;

	public GameObject[] Players;

	public GameObject[] Cabs;

	public GameObject[] Gogglles;

	public GameObject[] SelectionImages;

	public GameObject[] Selections;

	public GameObject menuBtns;

	/// <summary>
	/// Position within the current category; only meaningful together with indexForThreeModel.
	/// </summary>
	private int indexForItem;

	/// <summary>
	/// 0 characters, 1 cabs, 2 goggles; any other value makes both arrow handlers do nothing.
	/// </summary>
	private int indexForThreeModel;

	public GameObject addCoin;

	public GameObject addBottle;

	public GameObject panReward;
}
