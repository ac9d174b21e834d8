/*
 * At scene start activates the goggle chosen in the menu; a gogglenum other than 0 or 1 activates
 * none.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoggleManager : MonoBehaviour
{
	private void Start()
	{
		if (mainmenumanager.gogglenum == 0)
		{
			this.Gogglles[0].SetActive(true);
			return;
		}
		if (mainmenumanager.gogglenum == 1)
		{
			this.Gogglles[1].SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject[] Gogglles;
}
