/*
 * Exercises the water runner's MainScene menus with stub scripts. Scene loads MainScene and adds a
 * level-selection object under a canvas plus the camera service. Wire adds a script on a new
 * object and fills each public GameObject field with an object of its name, and each GameObject[]
 * field with n of them, inactive unless asked. On turns objects into a string of 1s and 0s for
 * active, so one assertion covers many panels; Save, Pref and Set read and write PlayerPrefs ints
 * and private fields. Video rewards are checked by the last show_Inter_Video_Ad id recorded and
 * completed by answering GetVideoCallback "true".
 */
using System.Linq;
using System.Reflection;
using SgLib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The water runner's menus (MainScene).</summary>
public class WaterMenuTests : EngineTest
{
    /// <summary>
    /// Filled by Roulette or Daily and read by the test that called them; xUnit makes a new
    /// instance for each test.
    /// </summary>
    Button spin, back;
    Transform wheel, view;
    Text shown;

    static void Scene()
    {
        SceneManager.LoadScene("MainScene");
        Engine.Step();
        Go("LevelSElection", Go("Canvas"));
        MainCamera().AddComponent<Service_water>();
    }

    // Wires each public GameObject field with an object of its name (n of them for an array).
    static T Wire<T>(int n = 0, bool active = false) where T : MonoBehaviour, new()
    {
        var t = Go(typeof(T).Name).AddComponent<T>();
        // Fields of any other type are left as the script sets them.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(t, Go(f.Name, active: active));
            else if (f.FieldType == typeof(GameObject[])) f.SetValue(t, Enumerable.Range(0, n).Select(i => Go(f.Name + i, active: active)).ToArray());
        return t;
    }

    static GameObject[] Fields(object o) =>
        o.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(o)).ToArray();

    static int Pref(string k) => PlayerPrefs.GetInt(k);

    static void Save(params (string, int)[] prefs)
    {
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
    }

    /// <summary>
    /// For example, three objects with only the middle one active give "010".
    /// </summary>
    static string On(params GameObject[] a) => string.Concat(a.Select(g => g.activeSelf ? 1 : 0));

    /// <summary>
    /// The first argument of the most recent video request; Last throws if none was recorded.
    /// </summary>
    static object LastVideo() => AndroidJavaObject.Calls.Last(c => c.method == "show_Inter_Video_Ad").args[0];

    static T Set<T>(object o, string field, T v)
    {
        // Writes a non-public instance field by reflection and hands the value back so the caller
        // can keep it.
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
        return v;
    }

    [Fact]
    public void MainMenuLoadsThenTabsAndArrowsCycleWithWrap()
    {
        Scene();
        GlobalValue.VideoAppear = 1;
        var m = Wire<mainmenumanager>(3);
        Engine.Step();
        // With videos on, after one step the loading screen and the three video buttons show while
        // the main menu is still hidden. At 0.5 s the main menu and character selection show with
        // the first tab selected.
        Assert.Equal("10111", On(m.Loading, m.MainMenu, m.addBottle, m.addCoin, m.panReward));
        Engine.Run(0.5f);
        Assert.Equal("011100100", On(m.Loading, m.MainMenu, m.CharachterSelectionScene) + On(m.SelectionImages) + On(m.Selections));
        GlobalValue.VideoAppear = 0;
        Engine.Step();
        Assert.Equal("000", On(m.addBottle, m.addCoin, m.panReward));
        // waitforPolicy shows the menu buttons once; after they are hidden, a second call leaves
        // them hidden.
        m.waitforPolicy();
        Assert.True(m.menuBtns.activeSelf);
        m.menuBtns.SetActive(false);
        m.waitforPolicy();
        Assert.False(m.menuBtns.activeSelf);
        // Left from the first rider wraps to the last; two Rights then go 2 to 0 to 1.
        m.LeftClick();
        Assert.Equal("001", On(m.Players));
        m.RgihtClick();
        m.RgihtClick();
        Assert.Equal("010", On(m.Players));
        m.CabsSelection();
        Assert.Equal("010010", On(m.SelectionImages) + On(m.Selections));
        m.RgihtClick();
        Assert.Equal("100", On(m.Cabs));
        m.RgihtClick();
        Assert.Equal("010", On(m.Cabs));
        m.GoggleSelection();
        m.LeftClick();
        Assert.Equal("010001001", On(m.Gogglles) + On(m.SelectionImages) + On(m.Selections));
        m.RgihtClick();
        Assert.Equal("100", On(m.Gogglles));
        m.SelectCharachter();
        m.backfromlevelselection();
        Assert.Equal("01", On(m.LevelSelection, m.CharachterSelectionScene));
        m.backfromcharachterselection();
        Assert.Equal("10", On(m.MainMenu, m.CharachterSelectionScene));
    }

    [Fact]
    public void ShopPaysSavesAndShowsSelect()
    {
        Save(("coins", 6500), ("bottle", 100));
        var s = Wire<BuyStefani>();
        var j = Wire<buyjasper>();
        var c2 = Wire<buycab2>();
        var c3 = Wire<buycab3>();
        var g2 = Wire<buygoogle2>();
        MonoBehaviour[] items = { s, j, c2, c3, g2, Wire<SelectPearl>(), Wire<activecab1select>(), Wire<activegoogle1select>() };
        s.BuyStefaniCharachter();
        j.BuyJasperCharachter();
        c2.BuyCab2();
        c3.BuyCab2();
        g2.BuyGoogle2();
        Engine.Step();
        // After trimming trailing zeros each string must be exactly "1": the item's first
        // GameObject field shows and every later one is hidden.
        Assert.All(items, b => Assert.Equal("1", On(Fields(b)).TrimEnd('0')));
        // The sums fix each price: 6000 coins for Stefani and Jasper, and 100 bottles for the cabs
        // and goggle. With the one-short rows below, that means 2000, 4000, 20, 40 and 40.
        Assert.Equal((500, 0), (Pref("coins"), Pref("bottle")));
        Assert.All(new[] { "BuyStefani", "BuyJasper", "BuyCab2", "BuyCab3", "BuyGoogle2" }, k => Assert.Equal(1, Pref(k)));
    }

    [Theory]
    [InlineData(0, "BuyStefaniCharachter", "coins", 1999, 1f)]
    [InlineData(1, "BuyJasperCharachter", "coins", 3999, 1f)]
    [InlineData(2, "BuyCab2", "bottle", 19, 0.5f)]
    [InlineData(3, "BuyCab2", "bottle", 39, 0.5f)]
    [InlineData(4, "BuyGoogle2", "bottle", 39, 0.5f)]
    public void TooLittleShowsATipAndPaysNothing(int row, string buy, string money, int have, float tip)
    {
        Save((money, have));
        // Only the row's script is built, so Fields(b) holds just its objects.
        MonoBehaviour b = new System.Func<MonoBehaviour>[]
        {
            () => Wire<BuyStefani>(), () => Wire<buyjasper>(), () => Wire<buycab2>(), () => Wire<buycab3>(), () => Wire<buygoogle2>()
        }[row]();
        b.gameObject.SendMessage(buy);
        // The checks sit 0.05 s either side of the tip's duration: the last field is still shown
        // just before it and hidden just after.
        Engine.Run(tip - 0.05f);
        Assert.True(Fields(b).Last().activeSelf);
        Engine.Run(0.1f);
        // After the tip the first field is hidden, the next two show and the last is hidden again,
        // and the money is untouched.
        Assert.Matches("^011.*0$", On(Fields(b)));
        Assert.Equal(have, Pref(money));
    }

    [Fact]
    public void ChoiceKeepsBoughtItemsThenLevelLoadsDummy()
    {
        Save(("BuyJasper", 1), ("BuyCab2", 1), ("unlockstatus", 2));
        Scene();
        var m = Wire<mainmenumanager>(3);
        Engine.Run(0.6f);
        m.LeftClick();
        m.Cab2();
        m.Goggle2();
        m.SelectCharachter();
        // Left from the first rider reaches Jasper (2), Cab2 is kept, and Goggle2 was not bought,
        // so the goggle stays 0.
        Assert.Equal((2, 1, 0), (mainmenumanager.charachternum, mainmenumanager.cabnum, mainmenumanager.gogglenum));
        Assert.Equal("10", On(m.LevelSelection, m.CharachterSelectionScene));
        var l = Go("Levels").AddComponent<lockmanager>();
        l.locks = Enumerable.Range(0, 4).Select(i => Go("lock" + i)).ToArray();
        l.buttons = l.locks.Select(g => g.AddComponent<Button>()).ToArray();
        foreach (Button b in l.buttons) b.interactable = false;
        Engine.Step();
        // With unlockstatus 2, buttons 1 and 2 are interactable and locks 0 and 3 show.
        Assert.Equal("0110", string.Concat(l.buttons.Select(b => b.interactable ? 1 : 0)));
        Assert.Equal("1001", On(l.locks));
        m.SelectLevel(3);
        Engine.Step();
        Assert.Equal(3, mainmenumanager.levelnum);
        Assert.Equal("dummy", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CountersShowSavesAndVideos11And12Pay()
    {
        Scene();
        Save(("coins", 40));
        var t = Go("Coins").AddComponent<TotalCoins>();
        t.totalcoins = Label("c");
        Text keys = Go("Keys").AddComponent<TotalKeys>().keys = Label("k");
        Text bottles = Go("Bottles").AddComponent<Totalbottles>().bottles = Label("b");
        Engine.Step();
        t.GetKey();
        t.GetCoins();
        Assert.Equal(11, LastVideo());
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        t.GetEnergyDrinks();
        Assert.Equal(12, LastVideo());
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        Engine.Step();
        // The coin video raises 40 to 540; the keys and bottles labels read 100 and 10.
        Assert.Equal("540 100 10", $"{t.totalcoins.text} {keys.text} {bottles.text}");
    }

    RewardUIManager_water Daily()
    {
        Scene();
        var go = Go("Daily");
        go.AddComponent<DailyRewardController_water>();
        var r = go.AddComponent<RewardUIManager_water>();
        (r.dailyRewardBtn = Go("Btn")).AddComponent<Animator>();
        r.dailyRewardBtnText = Label("BtnText");
        r.rewardUI = Go("RewardUI", active: false);
        // The reward amount label is kept in shown for the assertions.
        shown = r.rewardUI.AddComponent<RewardUIController_water>().rewardText = Label("Amount", r.rewardUI);
        r.audioSource = go.AddComponent<AudioSource>();
        r.button = new AudioClip();
        Engine.Step();
        return r;
    }

    [Fact]
    public void DueRewardIsRoundedDownPaidThenTheWaitShows()
    {
        var r = Daily();
        Assert.Equal("点击礼包领取奖励", r.dailyRewardBtnText.text);
        // Both daily tests expect the draw rounded down to a multiple of five: 99 gives 95 here
        // and 24 gives 20 below.
        Random.InitState(SeedFor(20, 101, 99));
        r.GrabDailyReward();
        Assert.True(r.audioSource.isPlaying && r.audioSource.clip == r.button && r.rewardUI.activeSelf);
        Assert.Equal("95", shown.text);
        Engine.Step();
        // After the claim the button counts down from under six hours, and a second grab pays
        // nothing, leaving 95 coins.
        Assert.StartsWith("05:59:", r.dailyRewardBtnText.text);
        r.GrabDailyReward();
        Assert.Equal(95, Pref("coins"));
    }

    [Fact]
    public void WithVideosTheRewardComesWithVideo17()
    {
        GlobalValue.VideoAppear = 1;
        var r = Daily();
        Assert.Equal("免费视频领取奖励", r.dailyRewardBtnText.text);
        r.GrabDailyReward();
        Assert.Equal(17, LastVideo());
        Assert.False(r.rewardUI.activeSelf);
        // Seeded after the request but before the answer, because the amount is drawn when the
        // video completes.
        Random.InitState(SeedFor(20, 101, 24));
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        Assert.Equal("20 20", $"{shown.text} {Pref("coins")}");
    }

    void Roulette()
    {
        Scene();
        shown = Go("Coins").AddComponent<TotalCoins>().totalcoins = Label("c");
        var ui = Go("Roulette").AddComponent<RouletteUI_water>();
        var part = Engine.Prefab("Part").AddComponent<RoulettePart_water>();
        part.image = part.gameObject.AddComponent<Image>();
        part.icon = Go("Icon", part.gameObject).AddComponent<Image>();
        part.text = Label("Text", part.gameObject);
        UnityAction[] pay = { ui.RewardOfAddCoinsOne, ui.RewardOfAddCoinsTwo, ui.RewardOfAddCoinsThree };
        // Three rewards with probabilities 0.5, 0.3 and 0.2, labelled 100, 200 and 300, each
        // paying through its own RewardOfAddCoins method.
        Set(ui, "rewards", new[] { 0.5f, 0.3f, 0.2f }.Select((p, i) =>
        {
            var d = new RouletteUI_water.RewardData { probability = p, text = $"{i + 1}00", PartBasePrefab = part, action = new UnityEvent() };
            d.action.AddListener(pay[i]);
            return d;
        }).ToArray());
        spin = Set(ui, "StartSpinButton", Go("Spin").AddComponent<Button>());
        back = Set(ui, "BackButton", Go("Back").AddComponent<Button>());
        wheel = Set(ui, "rouletteRotaterBase", Go("Wheel", ui.gameObject).transform);
        view = Set(ui, "RewardViewBase", Go("View").transform);
        Set(ui, "roulettePartitionPrefab", Engine.Prefab("Partition").AddComponent<Image>());
        Set(ui, "RewardViewIcon", Go("Icon").AddComponent<Image>());
        Set(ui, "RewardViewName", Label("Name"));
        ui.coinsPrefab = Engine.Prefab("Coin");
        ui.targetPos = Go("Target").transform;
        // 0.4 s lets the wheel build its slices and the buttons settle before the spin.
        Engine.Run(0.4f);
    }

    [Fact]
    public void SpinTurnsIntoTheChosenSlicePaysItAndFliesCoins()
    {
        Roulette();
        var slices = Enumerable.Range(0, 6).Select(i => wheel.GetChild(i));
        Assert.Equal(new float[] { 0, 180, 72, 0, 180, 72 }, slices.Select(c => Mathf.Floor(c.localEulerAngles.z + 0.5f)));
        Assert.Equal("0.5 0.3 0.2", string.Join(" ", slices.Take(3).Select(c => c.GetComponent<Image>().fillAmount)));
        spin.onClick.Invoke();
        Assert.False(back.gameObject.activeSelf);
        // A second tap while the button slides out: a press reaches onClick only while it is interactable.
        if (spin.interactable) spin.onClick.Invoke();
        float turned = 0, last = 0;
        for (int i = 0; i < 510; i++)
        {
            Engine.Step();
            float z = wheel.localEulerAngles.z;
            // Adding 360 before the modulo counts a wrap past 0 as forward motion, which holds
            // while the wheel turns less than a full circle per step.
            turned += (z - last + 360) % 360;
            last = z;
        }
        Assert.InRange(turned, 12 * 360, 18 * 360);
        // The slice bounds are the cumulative fills 0.5 and 0.8 of 360: under 180 pays 100, under
        // 288 pays 200, and the rest pays 300.
        int won = turned % 360 < 180 ? 100 : turned % 360 < 288 ? 200 : 300;
        Assert.Equal($"{won}", shown.text);
        // Four coins fly in the reward view and are gone 3 s later, when the spin and back buttons
        // show again and the view hides.
        Assert.Equal(4, view.childCount);
        Engine.Run(3f);
        Assert.Equal(0, view.childCount);
        Assert.Equal("110", On(spin.gameObject, back.gameObject, view.gameObject));
        Assert.True(spin.interactable);
    }

    [Fact]
    public void WithVideosTheSpinWaitsForVideo16()
    {
        GlobalValue.VideoAppear = 1;
        Roulette();
        spin.onClick.Invoke();
        Assert.Equal(16, LastVideo());
        Assert.Equal("1", On(back.gameObject));
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        // With videos on, the back button stays until video 16 completes, then hides as the spin
        // starts.
        Assert.Equal("0", On(back.gameObject));
    }

    [Fact]
    public void MissionsGrantInOrderShowTheirSetAndDoneDailiesHide()
    {
        Save(("coins", 300), ("bottle", 2), ("Magnet", 4), ("SkateBoard", 2), ("daily2", 1), ("daily7", 1));
        var m = Wire<ManageMissionSets>(10);
        var d = Wire<complete1>(7, true);
        Engine.Step();
        // Two missions complete: coins rise by 500 and bottles by 2, and set 2 shows. The daily
        // string hides entries 1 and 6, matching the saved daily2 and daily7.
        Assert.Equal((2, 800, 4), (Pref("missioncompleted"), Pref("coins"), Pref("bottle")));
        Assert.Equal("0010000000", On(m.MissionSets));
        Assert.Equal("1011110", On(d.daily));
        Go("Shown").AddComponent<ManageMissionSets1>();
        Save(("coins", 1000), ("SkateBoard", 12), ("BuyStefani", 1));
        Engine.Step();
        // After more progress, ManageMissionSets1 leaves showed2 at 0 and sets showed3 to 1.
        Assert.Equal((0, 1), (Pref("showed2"), Pref("showed3")));
    }

    [Fact]
    public void AMissionWaitsForTheOneBefore()
    {
        Save(("coins", 800), ("Magnet", 4), ("SkateBoard", 2));
        var m = Wire<ManageMissionSets>(10);
        Engine.Step();
        // Unlike the test above, bottle is left at 0. No mission completes even though Magnet and
        // SkateBoard match, so coins stay 800 and the first set shows.
        Assert.Equal((0, 800), (Pref("missioncompleted"), Pref("coins")));
        Assert.Equal("1000000000", On(m.MissionSets));
    }
}
