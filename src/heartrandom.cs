/*
 * Activates Key at start with a one-in-five chance, since Range(0, 5) returns 0 to 4.
 */
using System;
using UnityEngine;

public class heartrandom : MonoBehaviour
{
	private void Start()
	{
		if (UnityEngine.Random.Range(0, 5) == 2)
		{
			this.Key.SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject Key;
}
