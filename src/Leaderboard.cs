/*
 * Records finish order. Each time the player's "Character" object or the rival "AI_00" enters this
 * trigger, count goes up and str takes that racer's name. Update writes str into row count-1 with
 * its place prefix. GameController.SetGame resets count and str and calls InItName to fill every
 * row with the placeholder.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour {

	public static  Leaderboard instance;
	public int count;
public GameObject [] list;
public  string  str;
// Use this for initialization
void Start () {
		count = 0;
		instance = this;
}
	
	// Update is called once per frame
	void Update () {
// Writes only the row for the current count, so earlier rows keep their names; a count of 0 or
// above 6 writes nothing.
switch (count)
{
    case 1:
    list[0].GetComponent<Text>().text = " 第1："+str;
    break;
    case 2:
    list[1].GetComponent<Text>().text = " 第2："+str;
    break;
    case 3:
    list[2].GetComponent<Text>().text = " 第3："+str;
    break;
    case 4:
    list[3].GetComponent<Text>().text = " 第4："+str;
    break;
    case 5:
    list[4].GetComponent<Text>().text = " 第5："+str;
    break;
    case 6:
    list[5].GetComponent<Text>().text = " 第6："+str;  
    break;

    default: break;
}
	}

public void InItName()
{
    for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Text>().text = str;
            }
}
void OnTriggerEnter(Collider other)
    {
		// Only these exact tag-and-name pairs are counted; other racers pass through unrecorded.
		if (other.CompareTag("Player")&& other.gameObject.name == "Character" )
            {

                count++;
                str = other.gameObject.GetComponent<PlayerController>().name_Player.text;

            }
			if (other.CompareTag("AI")&& other.gameObject.name == "AI_00" )
            {
                count++;
                str = other.gameObject.GetComponent<AIController>().nameText.text;

            }
    }

}
