/*
 * Counts keys picked up: each key trigger adds one to the saved total keys and to currentkeys,
 * which Start zeroes per scene and Update shows in the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class key : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.SetInt("currentkeys", 0);
	}

	private void Update()
	{
		this.keys.text = PlayerPrefs.GetInt("currentkeys").ToString();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "key")
		{
			other.gameObject.SetActive(false);
			PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") + 1);
			PlayerPrefs.SetInt("currentkeys", PlayerPrefs.GetInt("currentkeys") + 1);
			this.keysound.Play();
			other.gameObject.SetActive(false);
		}
	}

	public Text keys;

	public AudioSource keysound;
}
