using UnityEngine;

public class activecab1select : MonoBehaviour
{
    public GameObject Select;
    public GameObject cab2text;
    public GameObject cab2buy;
    public GameObject cab3text;
    public GameObject cab3buy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf)
        {
            Select.SetActive(true);
            cab2text.SetActive(false);
            cab2buy.SetActive(false);
            cab3text.SetActive(false);
            cab3buy.SetActive(false);
        }
        
    }
}
