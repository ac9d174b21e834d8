/*
 * Bridges the game to the Android host activity: most methods fetch the current UnityPlayer
 * activity and call a named Java method on it, and the Get... methods take the host's string
 * replies, parse them, and update coins in PlayerPrefs, GlobalValue fields or the UI. Requests and
 * replies are paired through static order numbers. A Call method stores which item or reward it
 * asked for, the matching callback reads that number to pick the reward, and on success resets it
 * to 99, which matches no branch. Awake asks for the button flags and, on the Loading scene, the
 * UI type. GameExit routes the exit action by active scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Service : MonoBehaviour {

    public static Service instance;
    /// <summary>
    /// Used by the video reply for order 3 to unlock a colour, so it must be assigned for that
    /// branch to work.
    /// </summary>
    public PlayerController playerController;

    public static bool UnityEditor = false;

    /// <summary>
    /// Pending purchase number shared by the CallPay methods, GetPayCallback and GetBudanCallback;
    /// 99 matches no reward branch.
    /// </summary>
    static int order_num = 99;

    /// <summary>
    /// Pending video reward number, read by GetVideoCallback.
    /// </summary>
    public static int order_num1 = 99;

    /// <summary>
    /// Pending comment reward number, read by GetCmCallback.
    /// </summary>
    public static int order_num2 = 99;

    public static int order_num3 = 99;

    /// <summary>
    /// Scratch total: each reward path reads the stored balance, adds the amount, and writes it
    /// back through this field.
    /// </summary>
    int _Coin;

    GameObject BackBtn;

    GameObject GW_GAME_SELECT;
    GameObject Menu;
    GameObject EndGameUI;

    GameObject BackMainmenuButton;
    GameObject WinPanel;
    GameObject LosePanel;

    public Service() { }

    void Awake() {
        // Loads the saved record flags into GlobalValue before any callback sets and saves entry 0
        // or 6.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        // Restores normal time so a scale of zero left by an earlier scene does not carry over.
        Time.timeScale = 1;

        // Asks the host for the video and comment button flags, whose replies are handled by
        // GetValueOfVideoCallback and GetValueOfCommentCallback.
        CallVideoAppeared();
        CallCommentAppeared();

        // The UI type is requested here only on the Loading scene; GameExit requests it again on
        // Main_Fly.
        if (SceneManager.GetActiveScene().name == "Loading") {
            CallUIType();
        }
    }

    void Start() {
        if (SceneManager.GetActiveScene().name =="Main") {
            // Looks up the play button only on the Main scene; if Canvas is missing,
            // GameObject.Find returns null and the lookup throws.
            EndGameUI = GameObject.Find("Canvas").transform.Find("[MENU]/Play Button").gameObject;
        }
    }

    //支付 第一项
    public void CallPay1(int index) {
        // Every host call takes the same steps: get the UnityPlayer class, read its
        // currentActivity static, then call a Java method by name on that activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // order_num is set before SDKPay so GetPayCallback can tell which item the reply is for;
        // starting another purchase before the reply arrives overwrites it.
        order_num = 1;
        // Passes both the caller's index and the fixed item number to the host.
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    //支付 第二项
    public void CallPay2(int index) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        order_num = 2;
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    //支付 第三项
    public void CallPay3(int index) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        order_num = 3;
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    //支付 第四项
    public void CallPay4(int index) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        order_num = 4;
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    //支付 第五项
    public void CallPay5(int index) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        order_num = 5;
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    //支付
    public void CallPay9(int index) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // Item 9 has no branch in GetPayCallback, so a successful reply only resets order_num to
        // 99.
        order_num = 9;
        jo.Call("SDKPay", new object[2] { index, order_num });
    }

    public void GetPayCallback(string str) {
        // bool.Parse accepts true or false in any letter case and throws FormatException on other
        // text.
        bool isPay = bool.Parse(str);

        // On a false reply nothing changes and order_num keeps its value.
        if (isPay == true) {
            if (order_num == 1) {
                // Reads the saved balance, defaulting to 0, and adds the item's amount: 500, 1000,
                // 5000, 10000 or 20000 for items 1 to 5.
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);

                // Item 1 is also marked in entry 0 of the record array, and the array is saved so
                // the mark persists.
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

                GameObject canvas = GameObject.Find("Canvas");
                // Hides the Buy1 button, so the shop clone must exist under Canvas when this reply
                // arrives.
                canvas.transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if (order_num == 2) {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3) {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4) {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5) {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }

            // Reset to a value no branch matches, so a repeated success reply grants nothing more.
            order_num = 99;
        }
    }

    public void CallInMenu() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen");
    }

    public void CallInGame() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen");
    }

    public void CallShowPhoneShake(int a) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stores the value before forwarding it; no method in this class reads order_num3
        // afterwards.
        order_num3 = a;
        jo.Call("show_Phone_Vibrator", order_num3);
    }

    public void CallVideo(int num) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Remembers the reward the video is for: 1 adds coins, 2 shows a random reward, 3 unlocks
        // the current colour.
        order_num1 = num;
        jo.Call("show_Inter_Video_Ad", order_num1);
    }

    public void GetVideoCallback(string str) {
        bool isPlayVideo = bool.Parse(str);

        if (isPlayVideo == true) {
            if (order_num1 == 1) {
                _Coin = PlayerPrefs.GetInt("COINS", 0) + 500;
                PlayerPrefs.SetInt("COINS", _Coin);
            }
            else if (order_num1 == 2) {
                int randCoin = SgLib.DailyRewardController_water.Instance.GetRandomReward();
                // Integer division truncates, so the reward rounds down to a multiple of five: 23
                // becomes 20, and 4 becomes 0.
                int multipleCoin = ((randCoin / 5) * 5); // 取5的整除
                RewardUIManager_water.instance.ShowRewardUI(multipleCoin);
            }
            else if (order_num1 == 3) {
                print("jiesuo");
                // Unlocks the material for the saved ColorIndex (default 0) by storing 1 under
                // cubeMaterial plus that index, for example cubeMaterial3, and then tells the
                // player controller.
                PlayerPrefs.SetInt("cubeMaterial" + PlayerPrefs.GetInt("ColorIndex"), 1);
                playerController.IsUnlock(PlayerPrefs.GetInt("ColorIndex"));
            }

            // Reset only after a successful reply, as with purchases.
            order_num1 = 99;
        }
    }

    public void CallComment(int num) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Remembers the comment reward: 1 adds 5000 coins, and 2 unlocks the third game and marks
        // record entry 6.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }

    public void GetCmCallback(string str) {
        bool isUnlock = bool.Parse(str);

        if (isUnlock == true) {
            if (order_num2 == 1) {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num2 == 2) {
                // Requires MainUIManager.instance to be set, which means the main UI must be
                // loaded for this branch.
                MainUIManager.instance.Game3Lock.SetActive(false);

                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }

            order_num2 = 99;

            // 再次监测
            CallCommentAppeared();
        }
    }

    public void CallVideoAppeared() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button");

    }

    public void GetValueOfVideoCallback(string str) {
        // int.Parse throws on text that is not a plain integer; this applies to every numeric
        // reply handler here.
        GlobalValue.VideoAppear = int.Parse(str);
    }

    public void CallCommentAppeared() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button");
    }

    public void GetValueOfCommentCallback(string str) {
        GlobalValue.CommentAppear = int.Parse(str);
    }

    public void CallCdkey() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog");
    }

    public void GetEx_ID(string str) {
        // IDs 1 to 10 add 500 times the ID to COINS; for example, ID 4 adds 2000.
        int Ex_ID = int.Parse(str);

        if (Ex_ID == 1) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 500;
        }
        else if (Ex_ID == 2) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 1000;
        }
        else if (Ex_ID == 3) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 1500;
        }
        else if (Ex_ID == 4) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 2000;
        }
        else if (Ex_ID == 5) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 2500;
        }
        else if (Ex_ID == 6) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 3000;
        }
        else if (Ex_ID == 7) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 3500;
        }
        else if (Ex_ID == 8) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 4000;
        }
        else if (Ex_ID == 9) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 4500;
        }
        else if (Ex_ID == 10) {
            _Coin = PlayerPrefs.GetInt("COINS", 0) + 5000;
        }
        // Written once, after the branch has chosen the amount.
        PlayerPrefs.SetInt("COINS", _Coin);
    }

    public void CallGetNoTest_BL() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_NoTest_BL");
    }

    public void GetPercentCallback(string str) {
        GlobalValue.GetNoTest_BL = int.Parse(str);
    }

    public void CallBudan() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("check_Budan_Now");
    }

    public void GetBudanCallback(string str) {
        int a = int.Parse(str);
        // A nonzero reply is replayed as a successful purchase of that item; for example, 3
        // becomes order_num and grants 5000 Coin through GetPayCallback. Zero does nothing.
        if (a != 0) {
            order_num = a;
            GetPayCallback("true");
        }
    }

    public void CallShowAdsLevel() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level");
    }

    public void GetShowAdsLevel(string str) {
        GlobalValue.GetShowAdsLevel = int.Parse(str);
    }

    public void CallShowAds() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }

    public void CallCheckAgain() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkSendFlag_Again");
    }

    public void CallShowToast(string str0) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showToast", str0);
    }

    public void GameExit() {
        // Branches test the active scene name in order and the first match wins; a scene not
        // listed does nothing.
        if (SceneManager.GetActiveScene().name == "Main_ST") {
            Destroy(BGMusic.instance.gameObject);
            SceneManager.LoadScene("MainUI");
        }
        else if (SceneManager.GetActiveScene().name == "Main_Fly" && !GameController.instance.isGameOver) {
            // Requests the UI type, then reads the value already in GlobalValue.UITypeAppear to
            // choose MainUI or MainUI2; any other value loads nothing.
            CallUIType();
            if (GlobalValue.UITypeAppear == 1) {
                SceneManager.LoadScene("MainUI");
            }
            else if (GlobalValue.UITypeAppear == 2) {
                SceneManager.LoadScene("MainUI2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "Menu_HCR") {
            SceneManager.LoadScene("MainUI");
            Destroy(AAManager.instance.gameObject);
        }
        else if (SceneManager.GetActiveScene().name == "JYMainMenu") {
            Destroy(JYGameBGM.instance.gameObject);
            SceneManager.LoadScene("MainUI");
        }
        else if (SceneManager.GetActiveScene().name == "HappyMain") {
            // HappyMain, like the two main UI scenes, hands the exit to the host's gameExit
            // instead of loading a scene.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
        else if (SceneManager.GetActiveScene().name == "buddytoss" && Global_Sky.GameOver) {
            SceneManager.LoadScene("Main_ST");
        }
        else if (SceneManager.GetActiveScene().name == "buddytoss" && !TapTostart.affichscore) {
            SceneManager.LoadScene("Main_ST");
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu") {
            // MainMenu only destroys the music object and stays in the current scene.
            Destroy(BGMusic.instance.gameObject);
        }
        else if (SceneManager.GetActiveScene().name == "EnterName") {
            Destroy(BGMusic.instance.gameObject);
            SceneManager.LoadScene("HappyMain");
        }
        else if (SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu") {
            SceneManager.LoadScene("BuddyMainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "MainUI" || SceneManager.GetActiveScene().name == "MainUI2") {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
    }

    public void OpenMoreGame() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("JD_MoreGame");
    }

    public void CallUIType() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }

    public void GetUIType(string str) {
        GlobalValue.UITypeAppear = int.Parse(str);
    }

    public void OpenInfo() {
        // Shows the Information panel when it exists under Canvas; Canvas itself must exist or the
        // lookup throws.
        Transform remind = GameObject.Find("Canvas").transform.Find("Information");
        if (remind != null) {
            remind.gameObject.SetActive(true);
        }
    }
}
