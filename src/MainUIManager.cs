/*
 * Drives the mode-select menu. Start wires the six game_N buttons to OnClick, which sets the
 * title, shows one preview object and stores the scene to load; GameBtn_Start loads that scene.
 * Update refreshes the coin label from PlayerPrefs each frame, and shows Game3Lock only when
 * CommentAppear is 1 and TheRecordNumber[6] is 0. While the lock is shown, game_3 gets no scene,
 * and pressing start calls service.CallComment(2) instead of loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIManager : MonoBehaviour
{
    public Service service;
    public GameObject flyBoy;
    public GameObject newBoy;
    public GameObject SkyMan;
    public GameObject JYman;
    public GameObject StickMan;
    public GameObject game5;
    public Button startBtn;
    public GameObject Game3Lock;
    public Text title;
    public Text CoinText;
    private string sceneName;
    public static MainUIManager instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
        // The default scene and the visible game5 preview match the game_6 choice.
        sceneName = "MainScene";
        CoinText.text = PlayerPrefs.GetInt("COINS").ToString();
        flyBoy.gameObject.SetActive(false);
        SkyMan.gameObject.SetActive(false);
        JYman.gameObject.SetActive(false);
        StickMan.gameObject.SetActive(false);
        newBoy.gameObject.SetActive(false);
        game5.gameObject.SetActive(true);
        // 找到所有按钮游戏对象
        List<string> btnNames = new List<string>() { "game_1", "game_2","game_3","game_4","game_5","game_6" };
        foreach (string btnName in btnNames)
        {
            // 获取按钮游戏对象
            GameObject btnObject = GameObject.Find(btnName);

            // 获取Button组件
            Button button = btnObject.GetComponent<Button>();

            // 添加点击事件监听器
            button.onClick.AddListener(() => OnClick(btnObject));
        }
    }
    public void TurnMoreGame() {
        SceneManager.LoadScene("Intro");
                Screen.orientation = ScreenOrientation.LandscapeLeft;
        // The Vector2 converts to a Vector3 with z set to 0, giving a gravity of -1 on y.
        Physics.gravity = new Vector2(0f, -1f);
        Physics2D.autoSyncTransforms = true;
        Physics2D.queriesHitTriggers = false;
        Physics2D.queriesStartInColliders = false;
    }
    // Update is called once per frame
    void Update()
    {
        CoinText.text = PlayerPrefs.GetInt("COINS").ToString();

        if(GlobalValue.CommentAppear == 1){
            // Index 6 must exist in TheRecordNumber for this check.
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Game3Lock.SetActive(true);
            }
            else
            {
                Game3Lock.SetActive(false);
            }
        }else{
            Game3Lock.SetActive(false);
        }
        
    }

    public void OnClick(GameObject sender)
    {
        // 处理点击事件
        switch (sender.name)
        {
            case "game_1":
                title.text = "水上乐园沙雕模式";
                sceneName = "Main_Fly";
                game5.gameObject.SetActive(false);
                flyBoy.gameObject.SetActive(true);
                newBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(false);
                JYman.gameObject.SetActive(false);
                StickMan.gameObject.SetActive(false);
                break;
            case "game_2":
                title.text = "基友乐园激斗模式";
                sceneName = "JYMainMenu";
                game5.gameObject.SetActive(false);
                newBoy.gameObject.SetActive(false);
                flyBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(false);
                JYman.gameObject.SetActive(true);
                StickMan.gameObject.SetActive(false);
                break;
            case "game_3":
                title.text = "火柴人乐园飞跃模式";
                // game_3 starts with no scene and gets Menu_HCR only when the lock is hidden.
                sceneName = "";
                game5.gameObject.SetActive(false);
                flyBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(false);
                JYman.gameObject.SetActive(false);
                StickMan.gameObject.SetActive(true);
                 newBoy.gameObject.SetActive(false);
                if (!Game3Lock.activeSelf)
                {
                          sceneName = "Menu_HCR";
                }
                break;
            case "game_4":
                title.text = "抛人乐园尖叫模式";
                sceneName = "Main_ST";
                game5.gameObject.SetActive(false);
                flyBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(true);
                JYman.gameObject.SetActive(false);
                StickMan.gameObject.SetActive(false);
                newBoy.gameObject.SetActive(false);
                break;
            case "game_5":
                title.text = "水上乐园极速模式";
                sceneName = "NewFlyBoyGirl";
                game5.gameObject.SetActive(false);
                flyBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(false);
                JYman.gameObject.SetActive(false);
                newBoy.gameObject.SetActive(true);
                StickMan.gameObject.SetActive(false);
                break;
            case "game_6":
                title.text = "水上乐园跑酷模拟";
                sceneName = "MainScene";
                flyBoy.gameObject.SetActive(false);
                SkyMan.gameObject.SetActive(false);
                JYman.gameObject.SetActive(false);
                newBoy.gameObject.SetActive(false);
                StickMan.gameObject.SetActive(false);
                game5.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Loads Fly3 directly, bypassing the selection in OnClick.
    /// </summary>
    public void GameBtn_1Selected()
    {
        SceneManager.LoadScene("Fly3");
    }

    public void GameBtn_2Selected()
    {
        SceneManager.LoadScene("NewFlyBoyGirl");
    }

    public void GameBtn_3Selected()
    {
    }

    public void GameBtn_4Selected()
    {
    }

    public void GameBtn_Start()
    {
        service.CallUIType();
        // Re-checks the lock when start is pressed, since Update may have changed it after the
        // selection was made.
        if (title.text == "火柴人乐园飞跃模式" && Game3Lock.activeSelf)
        {
            sceneName = "";
            service.CallComment(2);
        }else if(title.text == "火柴人乐园飞跃模式" && !Game3Lock.activeSelf){
            sceneName = "Menu_HCR";
        }
        // An empty scene name keeps the player in the menu.
        if (sceneName == "")
        {
            return;
        }

        SceneManager.LoadScene(sceneName);
    }
}
