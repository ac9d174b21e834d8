/*
 * Activates Key at start with a one-in-five chance.
 */
using System;
using UnityEngine;

public class keyrandom : MonoBehaviour
{
	private void Start()
	{
		if (UnityEngine.Random.Range(0, 5) == 2)
		{
			this.Key.SetActive(true);
		}
	}

	public GameObject Key;
}
