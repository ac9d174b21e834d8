/*
 * Hides each daily entry whose saved flag is set: PlayerPrefs key dailyN equal to 1 hides
 * daily[N-1] for N from 1 to 7, so daily3 hides daily[2].
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class complete1 : MonoBehaviour
{
	private void Start()
	{
		if (PlayerPrefs.GetInt("daily1") == 1)
		{
			this.daily[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily2") == 1)
		{
			this.daily[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily3") == 1)
		{
			this.daily[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily4") == 1)
		{
			this.daily[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily5") == 1)
		{
			this.daily[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily6") == 1)
		{
			this.daily[5].SetActive(false);
		}
		if (PlayerPrefs.GetInt("daily7") == 1)
		{
			this.daily[6].SetActive(false);
		}
	}

	public GameObject[] daily;
}
