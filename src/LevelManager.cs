/*
 * Sets up and runs one level scene from the static mainmenumanager.levelnum: Start activates that
 * level's object and skybox, zeroes the per-run coin and bottle counts and picks key or video save
 * buttons from GlobalValue.VideoAppear, while the button handlers pause, resume, restart, advance
 * or leave the level and spend a key or request a video to continue after failing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	private void Start()
	{
		LevelManager.instance = this;
		if (GlobalValue.VideoAppear == 1)
		{
			this.KeySave.SetActive(false);
			this.VideoSave.SetActive(true);
			this.VideoThree.SetActive(true);
		}
		else if (GlobalValue.VideoAppear == 0)
		{
			this.KeySave.SetActive(true);
			this.VideoSave.SetActive(false);
			this.VideoThree.SetActive(false);
		}
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		// levelnum is 1-based, so level 1 uses Levels[0] and skyboxes[0]; both arrays need at
		// least levelnum entries.
		this.Levels[mainmenumanager.levelnum - 1].SetActive(true);
		PlayerPrefs.SetInt("currentcoin", 0);
		PlayerPrefs.SetInt("currentbottle", 0);
		RenderSettings.skybox = this.skyboxes[mainmenumanager.levelnum - 1];
		this.LevelCountText.text = "第 " + mainmenumanager.levelnum.ToString() + " 关";
	}

	private void Update()
	{
		// Coins.text must hold an integer or int.Parse throws; LevelComplete reads CoinNum when
		// the level ends.
		this.CoinNum = int.Parse(this.Coins.text);
	}

	public void ThreeCoins()
	{
		Camera.main.gameObject.GetComponent<Service_water>().CallVideo(15);
	}

	public void Next()
	{
		this.loadingpanal.SetActive(true);
		// Levels stop at 15: from 14 this loads level 15 through the dummy scene, from 15 it
		// returns to MainScene.
		if (mainmenumanager.levelnum < 15)
		{
			mainmenumanager.levelnum++;
			SceneManager.LoadScene("dummy");
			return;
		}
		SceneManager.LoadScene("MainScene");
	}

	public void Home()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		SceneManager.LoadScene("MainScene");
	}

	public void Restart()
	{
		this.loadingpanal.SetActive(true);
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel(6);
	}

	public void Pause()
	{
		Time.timeScale = 0f;
		AudioListener.volume = 0f;
		this.pausepannal.SetActive(true);
	}

	public void Resume()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		this.pausepannal.SetActive(false);
	}

	public void SaveMe()
	{
		if (GlobalValue.VideoAppear == 1)
		{
			Camera.main.gameObject.GetComponent<Service_water>().CallVideo(13);
			return;
		}
		// A VideoAppear of neither 0 nor 1 makes this button do nothing.
		if (GlobalValue.VideoAppear != 0)
		{
			return;
		}
		if (PlayerPrefs.GetInt("keys") >= 1)
		{
			this.FailPanal.SetActive(false);
			PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") - 1);
			// The per-run count only drops while above zero, so spending a key held from earlier
			// runs doesn't drive it negative.
			if (PlayerPrefs.GetInt("currentkeys") > 0)
			{
				PlayerPrefs.SetInt("currentkeys", PlayerPrefs.GetInt("currentkeys") - 1);
			}
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			return;
		}
		this.NotEnoughKeys.SetActive(true);
		Camera.main.gameObject.GetComponent<Service_water>().CallShowToast("钥匙不足");
	}

	public void BackFromNotEnoughCoins()
	{
		this.NotEnoughKeys.SetActive(false);
	}

	public GameObject[] Levels;

	public Material[] skyboxes;

	public GameObject pausepannal;

	public GameObject FailPanal;

	public GameObject NotEnoughKeys;

	public GameObject loadingpanal;

	public Text LevelCountText;

	public GameObject KeySave;

	public GameObject VideoSave;

	public GameObject VideoThree;

	public Text Coins;

	public int CoinNum;

	public static LevelManager instance;
}
