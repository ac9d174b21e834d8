using UnityEngine;
using UnityEngine.UI;

public class KillOtherPlayer : MonoBehaviour
{
    private void OnTriggerEnter(Collider COl)
    {
        if (COl.gameObject.tag == "Ai")
        {
            COl.gameObject.GetComponent<BoxCollider>().enabled = false;
            Global_newFly.Killed++;

            Camera.main.GetComponent<Global_newFly>().KillText.transform.GetChild(0).GetComponent<Text>().text =
                "击败 : " + Global_newFly.Killed.ToString();
            COl.GetComponent<AiBehaviour>().ShootAndKill();
        }

    }
}
