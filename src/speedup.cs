using UnityEngine;

public class speedup : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "speedup")
        {
		print("hahaha");
		gameObject.GetComponent<SplineWalker>().Speed = 6;

		}
	}
}
