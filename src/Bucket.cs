using UnityEngine;

public class Bucket : MonoBehaviour
{
    public GameObject waterdroplets;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bucket")
        {
            other.gameObject.SetActive(false);
            waterdroplets.SetActive(true);
            Invoke("WaterDropsFalse", 2);
        }
    }
    void WaterDropsFalse()
    {
        waterdroplets.SetActive(false);
    }
}
