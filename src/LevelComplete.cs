/*
 * Runs the end-of-level sequence: reaching an End trigger turns off both control modes, saves the
 * level number as unlockstatus, starts the fall animation and slides the player toward Endcube,
 * then a timed coroutine plays the splash and rain and, 5 seconds in (3.2 + 1.2 + 0.6), stops the
 * slide, shows the complete panel, copies CoinNum from LevelManager and calls CallShowAds on
 * Service_water.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
	private void Start()
	{
		this.service = Camera.main.gameObject.GetComponent<Service_water>();
		LevelComplete.instance = this;
	}

	private void FixedUpdate()
	{
		if (this.move)
		{
			// MoveTowards never overshoots, so the player moves at most 1.5 units per second and
			// stops exactly on Endcube.
			this.player.transform.position = Vector3.MoveTowards(this.player.transform.position, this.Endcube.transform.position, 1.5f * Time.deltaTime);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "End" && other.tag == "End")
		{
			choosecontrol.touch = false;
			choosecontrol.tilt = false;
			// lockmanager unlocks level buttons 1 through this value in the menu.
			PlayerPrefs.SetInt("unlockstatus", mainmenumanager.levelnum);
			this.anim = this.player.GetComponent<Animator>();
			this.anim.SetBool("fall", true);
			this.move = true;
			base.StartCoroutine(this.EndDrop());
		}
	}

	private IEnumerator EndDrop()
	{
		yield return new WaitForSeconds(3.2f);
		this.watersplash.Play();
		this.rain.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.rainimage.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		this.move = false;
		this.LevelCompletePannal.SetActive(true);
		this.CompleteCoin = LevelManager.instance.CoinNum;
		this.service.CallShowAds();
		yield break;
	}

	private bool move;

	public GameObject player;

	public GameObject Endcube;

	public GameObject sidecam;

	public GameObject backcam;

	private Animator anim;

	public GameObject LevelCompletePannal;

	public AudioSource watersplash;

	public GameObject rain;

	public GameObject rainimage;

	public int CompleteCoin;

	public static LevelComplete instance;

	private Service_water service;
}
