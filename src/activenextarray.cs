using UnityEngine;

public class activenextarray : MonoBehaviour
{
    public GameObject NextCoinarray;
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
        if (other.tag == "Player")
        {
            NextCoinarray.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
