/*
 * Shows the saved player name on this Text; if none is saved, or it is exactly "Player", the
 * placeholder is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SetNameAsText : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetString("NameNewFly", "Player6042") != "Player")
        {
            GetComponent<Text>().text = PlayerPrefs.GetString("NameNewFly", "你 的 名 字");
        }
        else
         {
        GetComponent<Text>().text = "你 的 名 字";
          }
    }

  
    void Update() 
    {
       
    }
}
