/*
 * While active, each frame shows Select and hides both Stefani and Jasper buy texts and buttons,
 * overriding any other script that enables them.
 */
using UnityEngine;

public class SelectPearl : MonoBehaviour
{
	public GameObject Select;
	public GameObject buystefanitext;
	public GameObject buystefanibutton;
	public GameObject buyjaspertext;
	public GameObject buyjasperbutton;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		if(gameObject.activeSelf)
		{
			Select.SetActive(true);
			buystefanitext.SetActive(false);
			buystefanibutton.SetActive(false);
			buyjaspertext.SetActive(false);
			buyjasperbutton.SetActive(false);
		}
	
	}
}
