using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.UI;

public class CountName : MonoBehaviour
{
    public static CountName instance;

    // setup followers, add every entity which you want to follow on ranking
    public SplineFollower[] followers;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        RankPlayers();
    }

    /// <summary>
    /// Ranks the players.
    /// </summary>
    void RankPlayers()
    {
        // followers[0] is the ranked entity. Start from last place and move up once per follower
        // it is ahead of. Ties do not count. Example: four followers, ahead of two gives 4 − 2 =
        // 2.
        int pos = followers.Length;

        for (int i = 1; i < followers.Length; i++)
        {
            if (followers[0].result.percent > followers[i].result.percent) pos--;
        }

        switch (pos)
        {
            case 1: GetComponent<Text>().text = "第 1 名"; break;
            case 2: GetComponent<Text>().text = "第 2 名"; break;
            case 3: GetComponent<Text>().text = "第 3 名"; break;
            default: GetComponent<Text>().text = "第 " + pos + " 名"; break;
        }
    }
}
