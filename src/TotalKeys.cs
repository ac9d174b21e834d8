using UnityEngine;
using UnityEngine.UI;
public class TotalKeys : MonoBehaviour
{
public Text keys;

	// Update is called once per frame
	void Update()
	{

		keys.text = PlayerPrefs.GetInt("keys").ToString();

	}
}
