using UnityEngine;

public class ActivePark : MonoBehaviour
{
    public GameObject Park;
    public GameObject L1;
    // Start is called before the first frame update
    void Start()
    {
        Park.SetActive(true);
        L1.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
