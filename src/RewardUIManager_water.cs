/*
 * Drives a daily-reward button. Each frame it picks the button label from a global video flag or
 * from the reward controller's countdown. On press it either requests a video or grants a random
 * reward rounded down to a multiple of five, shows it and restarts the reward timer.
 */
using UnityEngine;
using SgLib;
using UnityEngine.UI;

public class RewardUIManager_water : MonoBehaviour
{
    public GameObject dailyRewardBtn;
    public GameObject rewardUI;
    public Text dailyRewardBtnText;
    private Animator dailyRewardAnimator;
    public AudioClip button;
    public AudioClip tick;
    public AudioClip rewarded;
    public AudioSource audioSource;

    public static RewardUIManager_water instance;
	// Use this for initialization
	void Awake () {
        // Static handle set on wake; if several instances wake, the last one to wake wins.
        instance = this;
        Camera.main.GetComponent<Service_water>().CallVideoAppeared();
        Camera.main.GetComponent<Service_water>().CallCommentAppeared();
    }

    void Start()
    {
        dailyRewardAnimator = dailyRewardBtn.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
        // While the video flag is 1, the label stays fixed and the timer branch, including both
        // animator triggers, is skipped.
        if (GlobalValue.VideoAppear == 1)
        {
            dailyRewardBtnText.text = "免费视频领取奖励";
        }else if (!DailyRewardController_water.Instance.disable && dailyRewardBtn.gameObject.activeSelf)
        {
            // Check to see if the reward can be awarded now
            if (DailyRewardController_water.Instance.CanRewardNow())
            {
                dailyRewardBtnText.text = "点击礼包领取奖励";
                dailyRewardAnimator.SetTrigger("activate");
            }
            else
            {
                // TimeUntilReward returns a TimeSpan, you can use it however you want.
                var timeleft = DailyRewardController_water.Instance.TimeUntilReward;
                // TimeSpan.Hours drops whole days, so 1 day 2 h 5 min 9 s shows as 02:05:09.
                dailyRewardBtnText.text = string.Format("{0:00}:{1:00}:{2:00}",
                   timeleft.Hours, timeleft.Minutes, timeleft.Seconds);
                dailyRewardAnimator.SetTrigger("deactivate");
            }
        }
    }

    public void GrabDailyReward()
    {
        // The click sound plays on every press; if neither branch below applies, the sound is all
        // that happens.
        audioSource.clip = button;
        audioSource.Play();
        if (GlobalValue.VideoAppear == 1)
        {
            GameObject.Find("Main Camera").GetComponent<Service_water>().CallVideo(17);
        }else if (DailyRewardController_water.Instance.CanRewardNow())
        {
            var reward = DailyRewardController_water.Instance.GetRandomReward();
            // Integer division then multiplication rounds down to a multiple of five, so 23
            // becomes 20 and 4 becomes 0.
            var rew = (reward / 5) * 5;
            ShowRewardUI(rew);

            // IMPORTANT: Let it know when you've awarded the timer reward
            DailyRewardController_water.Instance.ResetNextRewardTime();
        }
    }
    
    public void ShowRewardUI(int reward)
    {
        rewardUI.SetActive(true);
        rewardUI.GetComponent<RewardUIController_water>().Reward(reward);
    }
}
