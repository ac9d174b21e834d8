/*
 * Holds the level near-frozen until the player picks touch or tilt steering, then records the
 * choice in static flags that other scripts read; LevelComplete clears both at the finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class choosecontrol : MonoBehaviour
{
	private void Start()
	{
		this.left.SetActive(false);
		this.right.SetActive(false);
		// 0.001 rather than 0 keeps time creeping until Tilt or Touch restores 1.
		Time.timeScale = 0.001f;
	}

	public void Tilt()
	{
		choosecontrol.tilt = true;
		choosecontrol.touch = false;
		Time.timeScale = 1f;
		this.choosecontrolpannal.SetActive(false);
		this.left.SetActive(false);
		this.right.SetActive(false);
	}

	public void Touch()
	{
		choosecontrol.touch = true;
		choosecontrol.tilt = false;
		Time.timeScale = 1f;
		this.choosecontrolpannal.SetActive(false);
		this.left.SetActive(true);
		this.right.SetActive(true);
	}

	public static bool touch;

	public static bool tilt;

	public GameObject choosecontrolpannal;

	public GameObject left;

	public GameObject right;
}
