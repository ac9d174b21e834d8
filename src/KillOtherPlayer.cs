/*
 * Counts each AI racer it touches, switching off that racer's BoxCollider, updating the kill text
 * on the main camera and calling ShootAndKill.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillOtherPlayer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ai")
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            Global_newFly.Killed++;

            Camera.main.GetComponent<Global_newFly>().KillText.transform.GetChild(0).GetComponent<Text>().text =
                "击败 : " + Global_newFly.Killed.ToString();
            other.GetComponent<AiBehaviour>().ShootAndKill();
        }

    }
}
