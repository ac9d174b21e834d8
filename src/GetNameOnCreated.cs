/*
 * Fills this object's UI Text with a name: objects named "PlayerAi" take a random line from the
 * OurListOfNames resource, and others take the saved NameNewFly preference.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GetNameOnCreated : MonoBehaviour
{
    public string[] lines;
    public List<string> names;
    string TheNameTodisplay;
    Text nameText;

    void Start()
    {
        nameText = GetComponent<Text>();

       
        if (gameObject.name == "PlayerAi")
        {
            TextAsset textAsset = (TextAsset)Resources.Load("OurListOfNames");
            // Splitting on both CR and LF and dropping empty entries copes with either line-ending
            // style without producing blank names.
            lines = textAsset.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            TheNameTodisplay = lines[Random.Range(0, lines.Length)];

        }
        else
        {
            // The second argument is returned when no name has been saved.
            TheNameTodisplay = PlayerPrefs.GetString("NameNewFly","叫我第一名");
        }
        
            nameText.text = TheNameTodisplay;





    }

 
}
