/*
 * Unlocks level buttons 1 through the saved unlockstatus; index 0 is never touched, so both arrays
 * need unlockstatus + 1 entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class lockmanager : MonoBehaviour
{
	private void Start()
	{
		for (int i = 1; i <= PlayerPrefs.GetInt("unlockstatus"); i++)
		{
			this.buttons[i].interactable = true;
			this.locks[i].SetActive(false);
		}
	}

	private void Update()
	{
	}

	public Button[] buttons;

	public GameObject[] locks;
}
