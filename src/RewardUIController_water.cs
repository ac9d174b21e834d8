using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward panel: shows the amount won and adds it to the saved coins.
/// </summary>
public class RewardUIController_water : MonoBehaviour
{
    public Text rewardText;

    public void Reward(int reward)
    {
        rewardText.text = reward.ToString();
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + reward);
    }
}
