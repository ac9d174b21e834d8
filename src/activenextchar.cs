/*
 * When the player enters, swaps the visible character for the next one and saves this script's
 * index i into the first unlock slot whose daily flag is not yet 1.
 */
using UnityEngine;

public class activenextchar : MonoBehaviour
{
    public GameObject NextChar;
    public GameObject thisChar;
    public int i;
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
            NextChar.SetActive(true);
            thisChar.SetActive(false);
            // PlayerPrefs.GetInt returns 0 for a missing key, so an unset daily flag counts as
            // open. Example: daily1 = 1 and daily2 unset stores i in charunlock1; with all eight
            // flags at 1 nothing is saved.
            if (PlayerPrefs.GetInt("daily1") != 1)
            {
                PlayerPrefs.SetInt("charunlock", i);
            }
            else if (PlayerPrefs.GetInt("daily2") != 1)
            {
                PlayerPrefs.SetInt("charunlock1", i);
            }
            else if (PlayerPrefs.GetInt("daily3") != 1)
            {
                PlayerPrefs.SetInt("charunlock2", i);
            }
            else if (PlayerPrefs.GetInt("daily4") != 1)
            {
                PlayerPrefs.SetInt("charunlock3", i);
            }
            else if (PlayerPrefs.GetInt("daily5") != 1)
            {
                PlayerPrefs.SetInt("charunlock4", i);
            }
            else if (PlayerPrefs.GetInt("daily6") != 1)
            {
                PlayerPrefs.SetInt("charunlock5", i);
            }
            else if (PlayerPrefs.GetInt("daily7") != 1)
            {
                PlayerPrefs.SetInt("charunlock6", i);
            }
            else if (PlayerPrefs.GetInt("daily8") != 1)
            {
                PlayerPrefs.SetInt("charunlock7", i);
            }
        }
    }
}
