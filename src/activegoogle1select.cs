/*
 * Every frame while active, shows the select control and hides the first buy button and the second
 * item's buy text.
 */
using UnityEngine;

public class activegoogle1select : MonoBehaviour
{
    public GameObject Select;
    public GameObject google1buy;
    public GameObject buy2Text;

    void Update()
    {
        if (gameObject.activeSelf)
        {
            Select.SetActive(true);
            google1buy.SetActive(false);
            buy2Text.SetActive(false);
        }
    }
}
