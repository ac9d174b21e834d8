/*
 * Restores one lost heart on touching a heart pickup: for Barrier.hurt 1 to 3 it re-shows
 * hearts[hurt-1] and then lowers hurt, so hurt 2 re-shows hearts[1] and leaves 1; the particles
 * turn off after 2 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class heart : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "heart")
		{
			other.gameObject.SetActive(false);
			if (Barrier.hurt == 1)
			{
				this.hearts[0].SetActive(true);
			}
			else if (Barrier.hurt == 2)
			{
				this.hearts[1].SetActive(true);
			}
			else if (Barrier.hurt == 3)
			{
				this.hearts[2].SetActive(true);
			}
			Barrier.hurt--;
			this.heartaudio.Play();
			this.heartparticle.SetActive(true);
			other.gameObject.SetActive(false);
			base.Invoke("SetParticlesOff", 2f);
		}
	}

	private void SetParticlesOff()
	{
		this.heartparticle.SetActive(false);
	}

	public UnityEngine.AudioSource heartaudio;

	public GameObject[] hearts;

	public GameObject heartparticle;
}
