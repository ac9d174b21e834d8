/*
 * Skateboard power-up. Touching a "SkateBoard" trigger hides the cab, plays the magic effect, and
 * after 0.7 s shows the skateboard model and starts a 10-second timer. When the timer expires, the
 * swap runs in reverse and the cab returns 0.7 s later. Each pickup adds one to the saved
 * "SkateBoard" count that the mission checks read.
 */
using UnityEngine;
using UnityEngine.UI;
public class skateboard : MonoBehaviour
{
	public GameObject SkateBoardPlayer;
	public GameObject CabPlayer;
	public GameObject magic;
	bool skateboardcarry;
	public AudioSource magicsound;
	/// <summary>
	/// Static, so every instance shares one timer.
	/// </summary>
	public static float time;
	public GameObject SkateBoardImage;
	// Use this for initialization
	void Start()
	{
		time =0;
	}

	// Update is called once per frame
	void Update()
	{
	}
	void FixedUpdate(){
	if(skateboardcarry)
	{
		// Inside FixedUpdate, deltaTime is the fixed timestep, so the 10 seconds count physics
		// steps.
		time +=1*Time.deltaTime;
		if(time >=10)
		{
			skateboardcarry = false;
			magic.SetActive(true);
			SkateBoardPlayer.SetActive(false);
			magicsound.Play();
			time = 0;
			SkateBoardImage.SetActive(false);
			Invoke("magicfalse",0.7f);
		}
			
	}
	}
	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SkateBoard")
        {
			other.gameObject.SetActive(false);
			// A second pickup while riding resets the timer, extending the ride to a fresh 10
			// seconds.
			time = 0;
			CabPlayer.SetActive(false);
			magic.SetActive(true);
			magicsound.Play();
			if(SkateBoardImage.activeSelf)
			{
				SkateBoardImage.SetActive(false);
			}
				SkateBoardImage.SetActive(true);
			// Invoke finds the method by its name as a string, so renaming ActiveSkateboard or
			// magicfalse silently stops these calls.
			Invoke("ActiveSkateboard",0.7f);
			PlayerPrefs.SetInt("SkateBoard",PlayerPrefs.GetInt("SkateBoard")+1);
				
		}
	}
	void ActiveSkateboard()
	{
		magic.SetActive(false);
			skateboardcarry = true;
	
		SkateBoardPlayer.SetActive(true);
	}
	void magicfalse()
	{
		magic.SetActive(false);
		CabPlayer.SetActive(true);
	}
}
