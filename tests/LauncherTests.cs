/*
 * Drives the launcher scenes, the main menu and the native bridge through the engine and checks
 * what they produce. A scene is built by loading it, stepping once and then attaching components
 * to new objects. The bridge is a Service or Service_water on the main camera: AndroidJavaObject
 * records every outgoing call, and Answer feeds callbacks back in. The exit tests reset the engine
 * before each run and compare a one-line summary made from the scene reached, the persistent
 * objects destroyed and whether the app was asked to quit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GlobalValue;

/// <summary>The launcher scenes and the bridge to the Android side.</summary>
public class LauncherTests : EngineTest
{
    /// <summary>
    /// Builds the Loading scene with four tip labels, named a to d, on an inactive object so that
    /// changeText's fields are set before it starts. The random seed is set just before activation,
    /// so the draw argument decides which tip shows: the theory below expects draws 0, 15, 30 and
    /// 45 to show d, c, a and b.
    /// </summary>
    Text[] LoadingScene(int draw)
    {
        SceneManager.LoadScene("Loading");
        Engine.Step();
        MainCamera().AddComponent<Service>();
        var loading = Go("Loading", active: false);
        Text[] tips = { Label("a", loading), Label("b", loading), Label("c", loading), Label("d", loading) };
        var changer = loading.AddComponent<changeText>();
        changer.a = tips[0]; changer.b = tips[1]; changer.c = tips[2]; changer.d = tips[3];
        Random.InitState(SeedFor(0, 60, draw));
        loading.SetActive(true);
        return tips;
    }

    [Fact]
    public void LoadingShowsOneTipAsksUiTypeAndLoadsMainUi()
    {
        // Draw 7 shows tip d. The UI-type request appears only after one more step, and the switch
        // to MainUI happens between 2.9 and 3.1 seconds of engine time.
        Text[] tips = LoadingScene(7);
        Assert.Equal(new[] { "d" }, tips.Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Engine.Step();
        Assert.Contains("get_UI_Type", AndroidMethods());
        Engine.Run(2.9f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(0, "d")]
    [InlineData(15, "c")]
    [InlineData(30, "a")]
    [InlineData(45, "b")]
    public void EveryDrawShowsExactlyOneTip(int draw, string tip)
    {
        Text[] tips = LoadingScene(draw);
        Assert.Equal(new[] { tip }, tips.Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void UiTypeTwoLoadsMainUi2()
    {
        LoadingScene(7);
        // Answering the UI-type callback with 2 sends the same loading run to MainUI2 instead of
        // MainUI.
        AndroidJavaObject.Answer("GetUIType", "2");
        Engine.Run(3.1f);
        Assert.Equal("MainUI2", SceneManager.GetActiveScene().name);
    }

    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Turns each recorded bridge call into its method name followed by its arguments, joined by
    /// spaces; a show_Cm_Dialog call with argument 2 becomes "show_Cm_Dialog 2".
    /// </summary>
    static string[] Asked() => AndroidJavaObject.Calls.Select(c => string.Join(" ", c.args.Prepend(c.method))).ToArray();

    static void Answer(string callback, string value) => AndroidJavaObject.Answer(callback, value);

    /// <summary>
    /// Invokes the button's click listeners directly, with no pointer event.
    /// </summary>
    static void Press(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Adds Service_water to the main camera when water is true and the plain Service otherwise,
    /// then returns the camera so that messages can be sent to it.
    /// </summary>
    static GameObject Bridge(bool water)
    {
        var camera = MainCamera();
        if (water) camera.AddComponent<Service_water>(); else camera.AddComponent<Service>();
        return camera;
    }

    /// <summary>
    /// Fills every public GameObject field of MainUIManager, through reflection, with a Canvas
    /// child named after that field. Each object's name therefore equals its field name, which is
    /// what MenuStartsThePickedGame compares. Buttons game_1 to game_6 are added before the final
    /// step, so they already exist when it runs.
    /// </summary>
    static MainUIManager MainUi()
    {
        SceneManager.LoadScene("MainUI");
        Engine.Step();
        var canvas = Go("Canvas");
        var menu = canvas.AddComponent<MainUIManager>();
        menu.service = Bridge(false).GetComponent<Service>();
        foreach (var f in typeof(MainUIManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(menu, Go(f.Name, canvas));
        menu.title = Label("title", canvas); menu.CoinText = Label("CoinText", canvas);
        for (int i = 1; i <= 6; i++) Go("game_" + i, canvas).AddComponent<Button>();
        Engine.Step();
        return menu;
    }

    [Theory]
    [InlineData("", "game5", "MainScene", "")]
    [InlineData("game_1", "flyBoy", "Main_Fly", "水上乐园沙雕模式")]
    [InlineData("game_2", "JYman", "JYMainMenu", "基友乐园激斗模式")]
    [InlineData("game_3", "StickMan", "Menu_HCR", "火柴人乐园飞跃模式")]
    [InlineData("game_4", "SkyMan", "Main_ST", "抛人乐园尖叫模式")]
    [InlineData("game_5", "newBoy", "NewFlyBoyGirl", "水上乐园极速模式")]
    [InlineData("game_6", "game5", "MainScene", "水上乐园跑酷模拟")]
    public void MenuStartsThePickedGame(string button, string preview, string scene, string title)
    {
        var m = MainUi();
        // COINS is set only after the menu's first step, and the assertion still expects the coin
        // text to read 70 once a game has been started.
        PlayerPrefs.SetInt("COINS", 70);
        // Every row that presses a button presses game_4 first, so the later press decides the
        // choice. The empty row presses nothing and expects the game5 preview, MainScene and an
        // empty title.
        if (button != "")
        {
            Press("game_4");
            Press(button);
        }
        m.GameBtn_Start();
        Engine.Step();
        // Single fails unless exactly one of the six preview objects is active.
        var shown = new[] { m.flyBoy, m.newBoy, m.SkyMan, m.JYman, m.StickMan, m.game5 }.Single(g => g.activeSelf);
        Assert.Equal(new[] { preview, "get_UI_Type", scene, "70", title }, new[] { shown.name, Asked().Last(), Scene(), m.CoinText.text, m.title.text });
    }

    [Fact]
    public void ShortcutsAndMoreGames()
    {
        // The menu is rebuilt before each call because each call leaves MainUI for another scene.
        var m = MainUi();
        m.GameBtn_1Selected();
        Engine.Step();
        Assert.Equal("Fly3", Scene());
        m = MainUi();
        m.GameBtn_2Selected();
        Engine.Step();
        Assert.Equal("NewFlyBoyGirl", Scene());
        m = MainUi();
        m.TurnMoreGame();
        Engine.Step();
        // Opening more games is expected to load Intro and to set landscape-left orientation, a
        // gravity of one unit downward and the three 2D physics flags.
        Assert.Equal(("Intro", ScreenOrientation.LandscapeLeft, new Vector3(0, -1, 0)), (Scene(), Screen.orientation, Physics.gravity));
        Assert.True(Physics2D.autoSyncTransforms && !Physics2D.queriesHitTriggers && !Physics2D.queriesStartInColliders);
    }

    [Fact]
    public void CommentUnlocksStickman()
    {
        var menu = MainUi();
        // With the comment flag set to 1, starting game 3 while the comment check answers false
        // should ask for comment dialog 2, stay on MainUI and show the lock.
        Answer("GetValueOfCommentCallback", "1");
        Engine.Step();
        Press("game_3");
        menu.GameBtn_Start();
        Answer("GetCmCallback", "false");
        Engine.Step();
        Assert.Equal(("show_Cm_Dialog 2", "MainUI", true), (Asked().Last(), Scene(), menu.Game3Lock.activeSelf));
        // A true answer hides the lock at once, with no engine step, and the next start loads
        // Menu_HCR.
        Answer("GetCmCallback", "true");
        Assert.False(menu.Game3Lock.activeSelf);
        menu.GameBtn_Start();
        Engine.Step();
        Assert.Equal("Menu_HCR", Scene());
        // The GlobalValue field is cleared before the menu is rebuilt, which shows that the unlock
        // is not held only in that field.
        TheRecordNumber = null;
        Assert.False(MainUi().Game3Lock.activeSelf);
    }

    /// <summary>Runs an exit; tells the scene loaded, the managers dropped and an app exit.</summary>
    static string Exit(string scene, string state, System.Action<GameObject> exit)
    {
        Engine.Reset();
        SceneManager.LoadScene(scene);
        Engine.Step();
        // Each kept object is marked to survive scene loads, so its name shows up in the summary
        // only when the exit destroys it. The check !k relies on Unity's overloaded bool, which is
        // false for a destroyed object.
        Component[] kept = { Go("BGMusic").AddComponent<BGMusic>(), Go("AAManager").AddComponent<AAManager>(),
            Go("JYGameBGM").AddComponent<JYGameBGM>(), Go("BraleBexBGM").AddComponent<BraleBexBGM>(),
            Go("OpenIABEventManager").transform, Go("Audio Source").transform };
        foreach (var k in kept) Object.DontDestroyOnLoad(k);
        var canvas = Go("Canvas");
        // The state string picks what is set. "open" passes true as the third argument for the
        // level selection object, "race" marks the GameController game over, "ui2" sets
        // UITypeAppear to 2, and "over" sets Global_Sky.GameOver. Any non-empty state sets
        // TapTostart.affichscore, so "tossed" differs from "" only in that flag.
        Go("LevelSElection", canvas, state == "open");
        Go("Play Button", Go("[MENU]", canvas));
        (GameController.instance = Go("Race", active: false).AddComponent<GameController>()).isGameOver = state == "race";
        UITypeAppear = state == "ui2" ? 2 : 1;
        TapTostart.affichscore = state != "";
        Global_Sky.GameOver = state == "over";
        // MainScene gets Service_water; every other scene gets the plain Service.
        exit(Bridge(scene == "MainScene"));
        Engine.Step();
        // The scene name is reported only if it changed, and the summary is trimmed. So "MainUI
        // -BGMusic" means MainUI loaded and BGMusic was destroyed, "exit" alone means the scene
        // stayed and gameExit was requested, and "" means none of these happened.
        string loaded = Scene() == scene ? "" : Scene();
        return (loaded + string.Concat(kept.Where(k => !k).Select(k => " -" + k.name)) + (Asked().Contains("gameExit") ? " exit" : "")).Trim();
    }

    [Theory]
    [InlineData("Main_ST", "MainUI -BGMusic", "")]
    [InlineData("Main_Fly", "MainUI", "")]
    [InlineData("Main_Fly", "MainUI2", "", "ui2")]
    [InlineData("Main_Fly", "", "", "race")]
    [InlineData("Menu_HCR", "MainUI -AAManager", "")]
    [InlineData("JYMainMenu", "MainUI -JYGameBGM", "")]
    [InlineData("HappyMain", "exit", "exit")]
    [InlineData("buddytoss", "Main_ST", "MainMenu")]
    [InlineData("buddytoss", "Main_ST", "MainMenu", "over")]
    [InlineData("buddytoss", "", "", "tossed")]
    [InlineData("MainMenu", "-BGMusic", "-BGMusic")]
    [InlineData("EnterName", "HappyMain -BGMusic", "HappyMain -BGMusic")]
    [InlineData("2PlayerModeMenu", "BuddyMainMenu", "BuddyMainMenu")]
    [InlineData("MainUI2", "exit", "")]
    [InlineData("Main", "", "exit")]
    [InlineData("MainScene", "MainUI -OpenIABEventManager -Audio Source", "")]
    [InlineData("MainScene", "", "", "open")]
    public void GameExitFollowsTheScene(string scene, string service, string back, string state = "")
    {
        // Each row runs the exit twice from a reset engine: service is the summary for a GameExit
        // message sent to the bridge camera, and back is the summary for BackMainScene.GameExit on
        // its own object.
        Assert.Equal(service, Exit(scene, state, c => c.SendMessage("GameExit")));
        Assert.Equal(back, Exit(scene, state, c => Go("Back").AddComponent<BackMainScene>().GameExit()));
    }

    [Theory]
    [InlineData("BackToMainUI", "MainUI -AAManager")]
    [InlineData("BackMainUI", "MainUI -BraleBexBGM")]
    [InlineData("BaMainUI", "MainUI2", "ui2")]
    [InlineData("backMainUI", "MainUI2 -OpenIABEventManager -Audio Source", "ui2")]
    [InlineData("OnBackMainBtnClick", "Main")]
    public void BackButtonsLeaveTheGame(string button, string seen, string state = "")
    {
        // Every button runs in a scene named Game except backMainUI, which runs in MainScene and
        // so gets Service_water. The mainmenumanager and SMenu handlers are called directly; the
        // other buttons are sent as messages to the Back object.
        Assert.Equal(seen, Exit(button == "backMainUI" ? "MainScene" : "Game", state, c =>
        {
            var back = Go("Back").AddComponent<Back>();
            back.service = c.GetComponent<Service>();
            var menus = Go("Menus", active: false); // inactive: their Start wants the whole menu
            if (button == "backMainUI") menus.AddComponent<mainmenumanager>().backMainUI();
            else if (button == "OnBackMainBtnClick") menus.AddComponent<SMenu>().OnBackMainBtnClick();
            else back.gameObject.SendMessage(button);
        }));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void AndroidSettingsAreKept(bool water)
    {
        // Before any answer, the GlobalValue settings hold 0, 0, 1, 100 and 0. Each callback then
        // writes one of them, with the percent callback going to GetNoTest_BL.
        Bridge(water);
        int[] Settings() => new[] { VideoAppear, CommentAppear, UITypeAppear, GetNoTest_BL, GetShowAdsLevel };
        Assert.Equal(new[] { 0, 0, 1, 100, 0 }, Settings());
        Answer("GetValueOfVideoCallback", "1");
        Answer("GetValueOfCommentCallback", "1");
        Answer("GetUIType", "2");
        Answer("GetPercentCallback", "30");
        Answer("GetShowAdsLevel", "4");
        Assert.Equal(new[] { 1, 1, 2, 30, 4 }, Settings());
    }

    [Theory, InlineData(false), InlineData(true)]
    public void RequestsReachTheAndroidSide(bool water)
    {
        var camera = Bridge(water);
        // Clearing drops anything recorded while the bridge was added, so Asked holds only the
        // calls made below, in order.
        AndroidJavaObject.Calls.Clear();
        // Each entry pairs a message sent to the camera with the bridge method it is expected to
        // call.
        string[] asks = { "CallShowAds show_Inter_Ad", "CallInMenu in_Maps_Screen", "CallInGame in_Game_Screen",
            "CallCdkey show_Ex_Dialog", "OpenMoreGame JD_MoreGame", "CallCheckAgain checkSendFlag_Again",
            "CallGetNoTest_BL get_NoTest_BL", "CallShowAdsLevel get_Show_Ad_Level", "CallUIType get_UI_Type",
            "CallVideoAppeared get_Show_Video_Button", "CallCommentAppeared get_Show_Cm_Button", "CallBudan check_Budan_Now" };
        foreach (string ask in asks) camera.SendMessage(ask.Split(' ')[0]);
        foreach (var (ask, arg) in new (string, object)[] { ("CallVideo", 3), ("CallComment", 1), ("CallShowToast", "hi"),
            ("CallShowPhoneShake", 5) }) camera.SendMessage(ask, arg);
        // With the plain Service, the phone-shake message also reaches the native side, and adding
        // CallShowAdsOnce makes one more show_Inter_Ad call. With Service_water, neither call is
        // expected.
        if (!water) Go("Ads").AddComponent<CallShowAdsOnce>();
        var asked = asks.Select(a => a.Split(' ')[1]).Concat(new[] { "show_Inter_Video_Ad 3", "show_Cm_Dialog 1", "showToast hi" });
        Assert.Equal(water ? asked : asked.Append("show_Phone_Vibrator 5").Append("show_Inter_Ad"), Asked());
    }

    [Theory, InlineData(false, "COINS"), InlineData(true, "Coin")]
    public void AndroidYesGrants(bool water, string key)
    {
        var camera = Bridge(water);
        var buy1 = Go("Buy1", Go("Commodity1", Go("MainMenuShop(Clone)", Go("Shop", Go("MainMenuBackground", Go("Canvas"))))));
        int coins = 0;
        // Orders 1 to 5 grant 500, 1000, 5000, 10000 and 20000 once the pay callback answers true,
        // and order 9 grants nothing. Before each answer the balance is unchanged and the last
        // call is SDKPay with price 7 and the order.
        foreach (var (order, add) in new[] { (1, 500), (2, 1000), (3, 5000), (4, 10000), (5, 20000), (9, 0) })
        {
            camera.SendMessage("CallPay" + order, 7);
            Assert.Equal((coins, "SDKPay 7 " + order), (Coin, Asked().Last()));
            Answer("GetPayCallback", "true");
            Assert.Equal(coins += add, Coin);
        }
        // After a Budan answer of 3, a comment request answered true adds 10000, hides Buy1 and
        // sets the first TheRecordNumber entry to 1.
        Answer("GetBudanCallback", "3");
        camera.SendMessage("CallComment", 1);
        Answer("GetCmCallback", "true");
        Assert.Equal((coins + 10000, false, 1), (Coin, buy1.activeSelf, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[0]));
        // With prefs cleared, each exchange ID grants 500 times the ID under key, so the running
        // total is 250 * id * (id + 1). For example, ID 1 gives 500, ID 2 adds 1000 for 1500, and
        // ID 3 adds 1500 for 3000.
        PlayerPrefs.DeleteAll();
        for (int id = 1; id <= 10; id++)
        {
            Answer("GetEx_ID", id.ToString());
            Assert.Equal(250 * id * (id + 1), PlayerPrefs.GetInt(key));
        }
    }

    [Fact]
    public void VideoAnswerGrantsByOrder()
    {
        var service = Bridge(false).GetComponent<Service>();
        service.gameObject.AddComponent<Service_water>();
        Service_water.order_num1 = 99;
        Go("DailyReward").AddComponent<SgLib.DailyRewardController_water>();
        // The seed fixes the random reward, which the panel is expected to show as 20.
        Random.InitState(SeedFor(20, 101, 23));
        GameObject panel = Go("RewardUI").AddComponent<RewardUIManager_water>().rewardUI = Go("Reward", active: false);
        Text amount = panel.AddComponent<RewardUIController_water>().rewardText = Label("Amount", panel);
        var player = service.playerController = Go("Player", active: false).AddComponent<PlayerController>();
        player.locked = Go("Locked"); player.playBtn = Go("Play", active: false);
        PlayerPrefs.SetInt("ColorIndex", 4);
        // A false video answer must grant nothing. Orders 1 to 3 answered true then leave 500
        // COINS, the reward panel shown with 20, cubeMaterial4 set to 1, the player's lock hidden
        // and the play button shown.
        service.CallVideo(1);
        Answer("GetVideoCallback", "false");
        for (int order = 1; order <= 3; order++)
        {
            service.CallVideo(order);
            Answer("GetVideoCallback", "true");
        }
        Assert.Equal((500, "20", 1), (PlayerPrefs.GetInt("COINS"), amount.text, PlayerPrefs.GetInt("cubeMaterial4")));
        Assert.True(panel.activeSelf && player.playBtn.activeSelf && !player.locked.activeSelf);
    }

    static System.DateTime[] ReadLottery()
    {
        // Loads both lottery times from prefs and returns the values left in the GlobalValue
        // fields.
        ReadLastChoujiangTime();
        ReadLastAutoOpenChoujiangTime();
        return new[] { LastChoujiangTime, LastAutoOpenChoujiangTime };
    }

    [Fact]
    public void LotteryTimesStartADayAgo()
    {
        // With nothing saved, both times come back as now minus one day, within five seconds, and
        // are stored as strings. A second read after the fields are cleared must restore those
        // same strings.
        System.DateTime dayAgo = System.DateTime.Now.AddDays(-1);
        Assert.All(ReadLottery(), t => Assert.InRange(t, dayAgo, dayAgo.AddSeconds(5)));
        string[] saved = { PlayerPrefs.GetString("LastChoujiangTime"), PlayerPrefs.GetString("LastAutoOpenChoujiangTime") };
        LastChoujiangTime = LastAutoOpenChoujiangTime = default;
        Assert.Equal(saved, ReadLottery().Select(t => t.ToString()));
    }
}
