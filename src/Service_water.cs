/*
 * Bridges the game to the Android host activity. Each Call method gets UnityPlayer.currentActivity
 * and invokes a named Java method on it. The public Get methods are entry points the Android side
 * calls with a string reply. Pending requests are held in the static order_num, order_num1 and
 * order_num2, so each callback knows which reward to grant; the callback then resets the id to 99.
 * Rewards and host flags are written to PlayerPrefs and GlobalValue.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Service_water : MonoBehaviour
{
    [System.NonSerialized]
    public static Service_water instance;
    /// <summary>
    /// Pending purchase id, set by the CallPay methods and read by GetPayCallback and
    /// GetBudanCallback. 99 means nothing is pending. Because it is static, the id is kept if this
    /// component is recreated.
    /// </summary>
    static int order_num = 99;
    /// <summary>
    /// Pending video id from CallVideo, matched in GetVideoCallback; 99 when idle.
    /// </summary>
    public static int order_num1 = 99;
    /// <summary>
    /// Pending comment-dialog id from CallComment, matched in GetCmCallback; 99 when idle.
    /// </summary>
    public static int order_num2 = 99;
    public static bool UnityEditor;

    /// <summary>
    /// Holds the new balance for the "Coin" key, computed just before each PlayerPrefs write.
    /// </summary>
    private int _Coin;

    private GameObject levelSelected;

    void Awake()
    {
        // Only MainScene has the level selection panel that GameExit checks; in other scenes
        // levelSelected stays null.
        if ((SceneManager.GetActiveScene()).name == "MainScene")
        {
            levelSelected = GameObject.Find("Canvas").transform.Find("LevelSElection").gameObject;
        }

        // Loads the persisted record flag array. GetPayCallback sets index 0 and GetCmCallback
        // sets index 6, and both save the array back under the same key.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        Time.timeScale = 1;
        // Asks the host whether the video and comment buttons should show. The answers arrive
        // later through GetValueOfVideoCallback and GetValueOfCommentCallback.
        CallVideoAppeared();
        CallCommentAppeared();
    }




    //支付请求1
    public void CallPay1(int index)
    {
        // Every host call uses this pattern: fetch the current activity from UnityPlayer, then
        // call a Java method by name on it. It needs the Android player runtime.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The id is recorded before calling out because the result only comes back later, through
        // GetPayCallback, which reads this field.
        order_num = 1;
        jo.Call("SDKPay", index, order_num);
    }
    //支付请求2
    public void CallPay2(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 2;
        jo.Call("SDKPay", index, order_num);
    }
    //支付请求3
    public void CallPay3(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 3;
        jo.Call("SDKPay", index, order_num);
    }
    //支付请求4
    public void CallPay4(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 4;
        jo.Call("SDKPay", index, order_num);
    }
    //支付请求5
    public void CallPay5(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 5;
        jo.Call("SDKPay", index, order_num);
    }
    //支付请求9
    public void CallPay9(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Id 9 has no branch in GetPayCallback, so a success for it only resets order_num to 99.
        order_num = 9;
        jo.Call("SDKPay", index, order_num);
    }
    //这个方法是给安卓端调用的。
    public void GetPayCallback(string str)
    {
        // The host replies with "true" or "false"; bool.Parse throws on any other text.
        bool result = bool.Parse(str);
        if (result)
        {
            // Ids 1 to 5 add 500, 1000, 5000, 10000 and 20000 to the "Coin" key. Only id 1 also
            // sets record flag 0 and hides its Buy1 button.
            if (order_num == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[0] = 1;
                // 保存至本地
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                // Needs the shop panel to be instantiated. If any step of the path is missing,
                // GameObject.Find or Transform.Find returns null and the next member access
                // throws.
                GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }

            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            // The id is cleared only on success, so a repeated success callback grants nothing.
            // After a failure the id is kept until the next CallPay overwrites it.
            order_num = 99;
        }
    }
    //广告请求
    public void CallInMenu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen");
    }

    /// <summary>
    /// CallInMenu and CallInGame only tell the host which screen is showing; no reply is handled
    /// for them.
    /// </summary>
    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen");
    }
    //广告请求
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored before the call so GetVideoCallback knows which reward to grant; the same id is
        // also passed to the host.
        order_num1 = num;
        jo.Call("show_Inter_Video_Ad", order_num1);
    }
    //这个方法是给安卓端调用的。
    public void GetVideoCallback(string str)
    {
        bool result = bool.Parse(str);
        if (result)
        {
            // Video rewards use the "coins" key, which is separate from the "Coin" key used by
            // purchases and codes.
            if (order_num1 == 11)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);

            }
            else if (order_num1 == 12)
            {
                PlayerPrefs.SetInt("bottle", PlayerPrefs.GetInt("bottle") + 10);

            }
            else if (order_num1 == 13)
            {
                PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") + 1);
                // The key just granted is spent at once. The fail panel is hidden, the key is
                // taken back, and time scale and audio are restored.
                if (PlayerPrefs.GetInt("keys") >= 1)
                {
                    LevelManager.instance.FailPanal.SetActive(false);
                    PlayerPrefs.SetInt("keys", PlayerPrefs.GetInt("keys") - 1);
                    Time.timeScale = 1;
                    AudioListener.volume = 1;
                }
            }
            else if (order_num1 == 15)
            {
                // Adds twice the level's completion coins to the shown count, then adds that whole
                // new total to stored coins. For example, a label of 100 with CompleteCoin 50
                // becomes 200, and 200 is saved. int.Parse throws if the label is not a number.
                int needcoin = LevelComplete.instance.CompleteCoin;
                int coinNum = int.Parse(LevelManager.instance.Coins.text);
                coinNum += needcoin * 2;
                LevelManager.instance.Coins.text = coinNum.ToString();
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coinNum);
            }
            else if (order_num1 == 16)
            {
                RouletteUI_water.instance.StartSpinRoulette();
            }
            else if (order_num1 == 17)
            {
                int choice = SgLib.DailyRewardController_water.Instance.GetRandomReward();
                // Integer division rounds the reward down to a multiple of 5, so 23 becomes 20 and
                // 4 becomes 0.
                int rewardCoinNum = choice / 5 * 5;
                RewardUIManager_water.instance.ShowRewardUI(rewardCoinNum);
            }

            // Reset only on success, so after a failed video the id stays until the next
            // CallVideo.
            order_num1 = 99;
        }
    }

    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored before the call so GetCmCallback can match the host's reply to this request.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }

    public void GetCmCallback(string str)
    {
        bool result = bool.Parse(str);
        if (result)
        {
            // Id 1 adds 5000 to "Coin"; id 2 sets record flag 6 and saves the array.
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num2 == 2)
            {
                GlobalValue.TheRecordNumber[6] = 1;
                // 保存至本地
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            order_num2 = 99;
            // Asks the host again for the comment button state, so GlobalValue.CommentAppear is
            // refreshed after a completed comment.
            CallCommentAppeared();
        }
    }

    public void CallVideoAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button");
    }

    public void GetValueOfVideoCallback(string str)
    {
        // Stored as sent in GlobalValue.VideoAppear; int.Parse throws on non-numeric text.
        GlobalValue.VideoAppear = int.Parse(str);
    }

    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button");
    }
    public void GetValueOfCommentCallback(string str)
    {
        GlobalValue.CommentAppear = int.Parse(str);
    }

    //--------以上是给安卓调用的
    public void CallCdkey()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog");
    }

    /// <summary>
    /// Reply to show_Ex_Dialog. Ids 1 to 10 add 500 times the id to "Coin", so id 4 adds 2000.
    /// </summary>
    public void GetEx_ID(string str)
    {
        int id = int.Parse(str);
        if (id == 1)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
        }
        else if (id == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }
        else if (id == 3)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }
        else if (id == 4)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;

        }
        else if (id == 5)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;

        }
        else if (id == 6)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;

        }
        else if (id == 7)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;

        }
        else if (id == 8)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;

        }
        else if (id == 9)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;

        }
        else if (id == 10)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;

        }
        // Written for every id; for ids outside 1 to 10, whatever _Coin last held is written.
        PlayerPrefs.SetInt("Coin", _Coin);

    }

    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_NoTest_BL");
    }
    public void GetPercentCallback(string str)
    {
        // Reply to get_NoTest_BL, stored in GlobalValue.GetNoTest_BL.
        GlobalValue.GetNoTest_BL = int.Parse(str);
    }

    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("check_Budan_Now");
    }
    public void GetBudanCallback(string str)
    {
        // Replays a purchase the host reports as unfinished. A non-zero id becomes order_num and
        // is granted through GetPayCallback as a success; 0 means none is pending.
        int num = int.Parse(str);
        if (num != 0)
        {
            order_num = num;
            GetPayCallback("true");
        }
    }

    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level");
    }
    public void GetShowAdsLevel(string str)
    {
        // Reply to get_Show_Ad_Level, stored in GlobalValue.GetShowAdsLevel.
        GlobalValue.GetShowAdsLevel = int.Parse(str);
    }

    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }

    public void CallCheckAgain()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkSendFlag_Again");
    }

    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showToast", str0);

    }

    public void GameExit()
    {
        // Leaves only from MainScene while the level selection panel is hidden. In other scenes
        // the && stops before reading levelSelected, which is null there.
        if ((SceneManager.GetActiveScene()).name == "MainScene" && levelSelected.activeSelf == false)
        {
            // Both objects must exist; if either Find returns null, accessing gameObject throws
            // before the scene change.
            Destroy(GameObject.Find("OpenIABEventManager").gameObject);
            Destroy(GameObject.Find("Audio Source").gameObject);
            // GetUIType sets UITypeAppear when the host replies, so the branch below reads
            // whatever value is current now. If it is neither 1 nor 2, no scene loads.
            CallUIType();
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("MainUI");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("MainUI2");
            }
        }
    }

    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("JD_MoreGame");
    }

    public void CallUIType()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }
    public void GetUIType(string str)
    {
        GlobalValue.UITypeAppear = int.Parse(str);
    }


    public void OpenInfo()
    {
        // Transform.Find returns null when the panel is absent, and the check skips activation in
        // that case; Canvas itself must exist.
        Transform Information = GameObject.Find("Canvas").transform.Find("Information");
        if (Information != null)
        {
            Information.gameObject.SetActive(true);
        }
    }
}
