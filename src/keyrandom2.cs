/*
 * Activates the heart object at start with a one-in-five chance.
 */
using System;
using UnityEngine;

public class keyrandom2 : MonoBehaviour
{
	private void Start()
	{
		if (UnityEngine.Random.Range(0, 5) == 2)
		{
			this.heart.SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject heart;
}
