/*
 * When a trigger tagged "coins" is entered, hides that coin, adds one to the saved "coins" and
 * "currentcoin" counters, shows currentcoin in the Coin label and plays the coin sound.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
public class PlayerTrigger : MonoBehaviour {
public AudioSource coinaudio;
	public GameObject PlayerCube;
	Animator anim;
	public int hurt;
	public GameObject[] hearts;
    public static int control;
	public GameObject[] Lvls;
	public Text Coin;
	// Use this for initialization
	void Start ()
	{ 
		
		anim = gameObject.GetComponent<Animator>();
	}
	
		// Update is called once per frame
		void Update ()
	{
		
	}
	private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "coins")
        {
            // Deactivating the coin, rather than destroying it, stops it from triggering again
            // while it stays inactive.
            other.gameObject.SetActive(false);
			
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+1);
			// "currentcoin" drives the label, while "coins" is the total that the mission checks
			// test.
			PlayerPrefs.SetInt("currentcoin",PlayerPrefs.GetInt("currentcoin")+1);
			Coin.text = PlayerPrefs.GetInt("currentcoin").ToString();
			coinaudio.Play();
		
	}
  }
}
