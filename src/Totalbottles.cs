using UnityEngine;
using UnityEngine.UI;
public class Totalbottles : MonoBehaviour
{
public Text bottles;

	// Update is called once per frame
	void Update()
	{

		bottles.text = PlayerPrefs.GetInt("bottle").ToString();

	}
}
