/*
 * At scene start activates the player model at index mainmenumanager.charachternum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharachterSelection : MonoBehaviour
{
	private void Start()
	{
		this.Players[mainmenumanager.charachternum].SetActive(true);
	}

	private void Update()
	{
	}

	public GameObject[] Players;
}
