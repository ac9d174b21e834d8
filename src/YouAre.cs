/*
 * Writes the player's finishing place from Global_newFly into this Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class YouAre : MonoBehaviour
{
    public void SetText()
    {
        GetComponent<Text>().text  = "获得第"+ Global_newFly.OurPlayerFinishLvl.ToString()+"名";
    }
}
