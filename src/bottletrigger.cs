/*
 * Collects bottles the player touches: each one plays the effect and sound, adds one to both the
 * spendable total and the round count, and shows the round count.
 */
using UnityEngine;
using UnityEngine.UI;

public class bottletrigger : MonoBehaviour
{
    public GameObject bottlemagic;
    public AudioSource bottlesound;
    public Text bottles;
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
        if (other.tag == "bottle")
        {
            bottlemagic.SetActive(true);
            other.gameObject.SetActive(false);
            // "bottle" is the total spent by the shop scripts; "currentbottle" is the count shown
            // in the text.
            PlayerPrefs.SetInt("bottle", PlayerPrefs.GetInt("bottle") + 1);
            PlayerPrefs.SetInt("currentbottle", PlayerPrefs.GetInt("currentbottle") + 1);
            bottles.text = PlayerPrefs.GetInt("currentbottle").ToString();
            bottlesound.Play();
            Invoke("setmagicfalse", 1);
        }
    }
    void setmagicfalse()
    {
        bottlemagic.SetActive(false);
    }
}
