/*
 * Activates the cab chosen in the menu, Cabs[mainmenumanager.cabnum], at scene start; values other
 * than 0, 1 or 2 activate none.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cabmanager : MonoBehaviour
{
	private void Start()
	{
		if (mainmenumanager.cabnum == 0)
		{
			this.Cabs[0].SetActive(true);
			return;
		}
		if (mainmenumanager.cabnum == 1)
		{
			this.Cabs[1].SetActive(true);
			return;
		}
		if (mainmenumanager.cabnum == 2)
		{
			this.Cabs[2].SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject[] Cabs;
}
