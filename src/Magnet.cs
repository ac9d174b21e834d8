/*
 * Gives the player a 10-second coin magnet after touching a Magnet pickup: Update shows the hand
 * model and icon while it lasts and refreshes the list of active coins, and FixedUpdate counts the
 * time and pulls each coin within one unit of the hand toward it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Magnet : MonoBehaviour
{
	private void Start()
	{
		this.COINS = GameObject.FindGameObjectsWithTag("coins");
		this.handmagnet = GameObject.FindGameObjectWithTag("hand");
	}

	private void Update()
	{
		if (!this.magnetCarry)
		{
			this.handmagnet = GameObject.FindGameObjectWithTag("hand");
			this.handmagnet.GetComponent<MeshRenderer>().enabled = false;
			this.magnetimage.SetActive(false);
			return;
		}
		if (this.magnetCarry)
		{
			this.COINS = GameObject.FindGameObjectsWithTag("coins");
			this.handmagnet = GameObject.FindGameObjectWithTag("hand");
			this.handmagnet.GetComponent<MeshRenderer>().enabled = true;
			this.magnetimage.SetActive(true);
		}
	}

	private void FixedUpdate()
	{
		if (this.magnetCarry)
		{
			this.time += 1f * Time.deltaTime;
			// Another pickup during an active magnet leaves time as is, so it doesn't extend the
			// 10 seconds; coins are still pulled in the expiring step.
			if (this.time >= 10f)
			{
				this.magnetCarry = false;
				this.time = 0f;
				this.magneteffect.SetActive(false);
			}
			for (int i = 0; i < this.COINS.Length; i++)
			{
				Transform coin = this.COINS[i].GetComponent<Transform>();
				this.handmagnet = GameObject.FindGameObjectWithTag("hand");
				// At 4 units per second with a 0.02 s step a coin moves 0.08 units per step, so
				// one 0.9 units away reaches the hand in about 12 steps.
				if (this.handmagnet != null && Vector3.Distance(this.handmagnet.transform.position, coin.position) < 1f)
				{
					coin.gameObject.transform.Translate((this.handmagnet.transform.position - coin.position).normalized * 4f * Time.deltaTime, Space.World);
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Magnet")
		{
			if (this.magnetimage.activeSelf)
			{
				this.magnetimage.SetActive(false);
			}
			other.gameObject.SetActive(false);
			this.magnetaudio.Play();
			this.magnetCarry = true;
			this.handmagnet = GameObject.FindGameObjectWithTag("hand");
			this.handmagnet.GetComponent<MeshRenderer>().enabled = true;
			this.magneteffect.SetActive(true);
			PlayerPrefs.SetInt("Magnet", PlayerPrefs.GetInt("Magnet") + 1);
		}
	}

	public Transform player;

	public float Speed;

	private bool magnetCarry;

	private float time;

	public GameObject[] COINS;

	public GameObject handmagnet;

	public GameObject magneteffect;

	public AudioSource magnetaudio;

	public GameObject magnetimage;
}
