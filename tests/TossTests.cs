/*
 * Exercises the toss game's menu component Global_Sky, its toss round and its music scripts
 * through a fake engine. Menu loads a named scene and adds Global_Sky to the main camera with
 * three stages, three characters and prices 0, 60 and 90. It also wires the images, buy button,
 * coin label and hidden panels before a second engine step. Tests then call the component's button
 * methods and check PlayerPrefs keys, shown sprites, panel visibility and the active scene one
 * step later. PlayerPrefs and GlobalValue.Coin are set before Menu or Toss runs, because the
 * values checked afterwards depend on them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The toss game's menus, its round and its music.</summary>
public class TossTests : EngineTest
{
    /// <summary>
    /// Loads the scene and steps once before adding the component. The second step comes only after
    /// every field is wired, so whatever the component does on that step finds them set and the
    /// assertions right after Menu see its result.
    /// </summary>
    Global_Sky Menu(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        var sky = MainCamera().AddComponent<Global_Sky>();
        // Both counts are 3, matching the three-sprite lists, so one step past index 2 wraps to 0
        // and one step before 0 wraps to 2.
        sky.OurSceneNumber = sky.OurPlayerNumber = 3;
        sky.OurScene = Sprites();
        sky.OurChar = Sprites();
        // Prices are indexed by character. Index 0 costs 0 and needs no purchase, index 1 costs 60
        // (bought with exactly 60 coins below), and index 2 costs 90 (the price label reads "90").
        sky.OurPrice = new List<int> { 0, 60, 90 };
        sky.SceneImage = Go("Stage");
        sky.PlayerOneImage = Go("P1");
        sky.PlayerTwoImage = Go("P2");
        // Each image gets an Image component so Shown can read the sprite it displays.
        foreach (var go in new[] { sky.SceneImage, sky.PlayerOneImage, sky.PlayerTwoImage }) go.AddComponent<Image>();
        sky.BuyAndPriceButton = Go("Buy");
        // The price label is the buy button's first child, which tests reach through GetChild(0).
        Label("Price", sky.BuyAndPriceButton);
        sky.CoinNumber = Label("Coins").gameObject;
        // These panels start hidden so a test can tell that the component turned them on.
        sky.GmCourse = Go("GmCourse", active: false);
        sky.CantBuy = Go("CantBuy", active: false);
        sky.PadLock = Go("PadLock", active: false);
        sky.PadLockP2 = Go("PadLockP2", active: false);
        Engine.Step();
        return sky;
    }

    /// <summary>
    /// Each call makes new sprite objects, so Assert.Same tells exactly which entry of OurScene or
    /// OurChar is displayed.
    /// </summary>
    static List<Sprite> Sprites() => new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };

    static Sprite Shown(GameObject image) => image.GetComponent<Image>().sprite;

    static string Says(GameObject go) => go.GetComponent<Text>().text;

    [Fact]
    public void MenusStepStagesAndCharactersAndSaveTheMode()
    {
        // Set to 7 to show that entering the one-player menu resets it; the assertion below
        // expects 0.
        PlayerPrefs.SetInt("PlayerOneScore", 7);
        var sky = Menu("1PlayerModeMenu");
        Assert.Equal((1, 0, 0, 1), (PlayerPrefs.GetInt("mode"), PlayerPrefs.GetInt("PlayerOneScore"), PlayerPrefs.GetInt("PlayerTwoScore"), PlayerPrefs.GetInt("Char1")));
        Assert.True(sky.GmCourse.activeSelf);
        Assert.False(sky.BuyAndPriceButton.activeSelf);
        Assert.Same(sky.OurScene[0], Shown(sky.SceneImage));
        // Three NextScene calls from the first of three stages wrap back to the first, and
        // CurrentScene stores 1 for it, so the saved stage number is one-based.
        for (int i = 0; i < 3; i++) sky.NextScene();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene"));
        sky.PreviousScene();
        Assert.Same(sky.OurScene[2], Shown(sky.SceneImage));
        // Character index 1 costs 60 and was not bought, so both the padlock and the buy button
        // appear.
        sky.NextPlayerOneChar();
        Assert.Same(sky.OurChar[1], Shown(sky.PlayerOneImage));
        Assert.True(sky.PadLock.activeSelf && sky.BuyAndPriceButton.activeSelf);
        sky.TwoPlayerMode();
        Engine.Step();
        Assert.Equal("2PlayerModeMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The InlineData strings are looked up with GetMethod, so each must match a public method name
    /// on Global_Sky exactly; a mismatch gives null and Invoke then throws.
    /// </summary>
    [Theory]
    [InlineData("OnePlayerMode", "1PlayerModeMenu")]
    [InlineData("MainMenuButton", "BuddyMainMenu")]
    [InlineData("BackHappyMain", "HappyMain")]
    public void MenuButtonsLoadTheirScenes(string button, string scene)
    {
        var sky = Menu("BuddyMainMenu");
        typeof(Global_Sky).GetMethod(button).Invoke(sky, null);
        Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void GmCourseShowsWhileFewerThanThreeGames(int games, bool shown)
    {
        // With 2 games counted the course panel shows; at 3 it stays hidden.
        PlayerPrefs.SetInt("GameCourse", games);
        Assert.Equal(shown, Menu("BuddyMainMenu").GmCourse.activeSelf);
    }

    [Fact]
    public void PlayerOneWrapsBothWaysAndUnlockedClearsPadlock()
    {
        var sky = Menu("1PlayerModeMenu");
        // Stepping back from character 0 wraps to character 2, whose price label reads "90";
        // stepping forward then wraps to 0, which costs nothing, so the padlock and button hide.
        sky.PreviousPlayerOneChar();
        Assert.Same(sky.OurChar[2], Shown(sky.PlayerOneImage));
        Assert.True(sky.PadLock.activeSelf && sky.BuyAndPriceButton.activeSelf);
        Assert.Equal("90", Says(sky.BuyAndPriceButton.transform.GetChild(0).gameObject));
        sky.NextPlayerOneChar();
        Assert.Same(sky.OurChar[0], Shown(sky.PlayerOneImage));
        Assert.False(sky.PadLock.activeSelf || sky.BuyAndPriceButton.activeSelf);
    }

    [Theory]
    [InlineData(2, 3, true, false)]
    [InlineData(1, 3, false, true)]
    public void TwoPlayerMenuLocksTheFirstLockedSide(int one, int two, bool lockOne, bool lockTwo)
    {
        // Characters are stored one-based here: 3 selects OurChar[2]. In the first row, both sides
        // sit on priced characters but only player one's padlock shows. In the second row, player
        // one is on character 1, whose price is 0, so player two's padlock shows.
        PlayerPrefs.SetInt("CurrentPlayerOne", one);
        PlayerPrefs.SetInt("CurrentPlayerTwo", two);
        var sky = Menu("2PlayerModeMenu");
        Assert.Equal(2, PlayerPrefs.GetInt("mode"));
        Assert.Same(sky.OurChar[two - 1], Shown(sky.PlayerTwoImage));
        Assert.Equal((lockOne, lockTwo), (sky.PadLock.activeSelf, sky.PadLockP2.activeSelf));
    }

    [Fact]
    public void PlayerTwoWrapsWithItsOwnPadlock()
    {
        var sky = Menu("2PlayerModeMenu");
        // Player two wraps like player one but uses PadLockP2, leaving player one's padlock
        // hidden.
        sky.PreviousPlayerTwoChar();
        Assert.Same(sky.OurChar[2], Shown(sky.PlayerTwoImage));
        Assert.True(sky.PadLockP2.activeSelf);
        Assert.False(sky.PadLock.activeSelf);
        sky.NextPlayerTwoChar();
        Assert.False(sky.PadLockP2.activeSelf);
    }

    [Fact]
    public void BuyPaysUnlocksAndShowsTheCoinsLeft()
    {
        // Exactly the 60-coin price: Buy leaves 0 coins, saves Char2 as 1 and updates the coin
        // label.
        GlobalValue.Coin = 60;
        var sky = Menu("1PlayerModeMenu");
        sky.NextPlayerOneChar();
        Assert.Equal(("60", "60"), (Says(sky.CoinNumber), Says(sky.BuyAndPriceButton.transform.GetChild(0).gameObject)));
        sky.Buy();
        Assert.Equal((0, 1, "0"), (GlobalValue.Coin, PlayerPrefs.GetInt("Char2"), Says(sky.CoinNumber)));
        Assert.False(sky.PadLock.activeSelf || sky.BuyAndPriceButton.activeSelf || sky.CantBuy.activeSelf);
    }

    [Fact]
    public void TooFewCoinsShowCantBuy()
    {
        // One coin short of 60: Buy shows CantBuy, keeps the padlock and changes neither the coins
        // nor Char2.
        GlobalValue.Coin = 59;
        var sky = Menu("1PlayerModeMenu");
        sky.NextPlayerOneChar();
        sky.Buy();
        Assert.True(sky.CantBuy.activeSelf && sky.PadLock.activeSelf);
        Assert.Equal((59, 0), (GlobalValue.Coin, PlayerPrefs.GetInt("Char2")));
    }

    /// <summary>
    /// CurrentScene takes the stage one-based. Random is seeded before StartGameButton, so the
    /// variant chosen is fixed by stage, max and draw, and the load shows after the step.
    /// </summary>
    void Start(Global_Sky sky, int stage, int max, int draw)
    {
        PlayerPrefs.SetInt("CurrentScene", stage);
        Random.InitState(SeedFor(1, max, draw));
        sky.StartGameButton();
        Engine.Step();
    }

    [Fact]
    public void StartCountsTheGameAndLoadsAStageVariant()
    {
        // Stage 2 with draw 2 loads S2-2, and starting from the mode menu raises GameCourse from 0
        // to 1.
        Start(Menu("1PlayerModeMenu"), 2, 3, 2);
        Assert.Equal("S2-2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("GameCourse"));
    }

    /// <summary>
    /// Stage 1 loads an S3 variant and stage 3 an S1 variant; in both rows the variant suffix
    /// equals the draw.
    /// </summary>
    [Theory]
    [InlineData(1, 4, 3, "S3-3")]
    [InlineData(3, 3, 1, "S1-1")]
    public void EachStageLoadsItsOwnVariants(int stage, int max, int draw, string level)
    {
        Start(Menu("2PlayerModeMenu"), stage, max, draw);
        Assert.Equal(level, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("1PlayerModeMenu", "1PlayerModeMenu")]
    [InlineData("BuddyMainMenu", "S3-1")]
    public void PadlockBlocksOnlyInModeMenusAndOnlyThoseCount(string menu, string loaded)
    {
        var sky = Menu(menu);
        // With player two's padlock shown, the one-player menu stays put. The main menu still
        // loads S3-1, and in neither case is a game counted.
        sky.PadLockP2.SetActive(true);
        Start(sky, 1, 4, 1);
        Assert.Equal(loaded, SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("GameCourse"));
    }

    (Rigidbody2D, Text, Text, Text) Toss()
    {
        // Builds the toss scene: tap, character, ground body and the three score labels Last, High
        // and Best. It then runs half a second with no input, so the first assertions see the idle
        // state.
        SceneManager.LoadScene("buddytoss");
        Engine.Step();
        Go("Tap").AddComponent<TapTostart>();
        Go("Character").AddComponent<MoveShootedCharacter>();
        var ground = Go("Ground");
        var body = ground.AddComponent<Rigidbody2D>();
        ground.AddComponent<GroundBehav>();
        var texts = (body, Label("Last"), Label("High"), Label("Best"));
        texts.Item2.gameObject.AddComponent<LastScore>();
        texts.Item3.gameObject.AddComponent<HighScoreOnBuddytossscene>();
        texts.Item4.gameObject.AddComponent<BestScoreScript>();
        Engine.Run(0.5f);
        return texts;
    }

    [Fact]
    public void TapTossesGroundScrollsThenScoresShow()
    {
        var (ground, last, high, best) = Toss();
        // Before a tap the ground is still and every label holds a single space.
        Assert.Equal((0f, " ", " ", " "), (ground.velocity.y, last.text, high.text, best.text));
        Input.SetMouseButton(0, true);
        Engine.Step();
        // The ground moves down at MoveShootedCharacter.speed, and the next line pins that speed
        // above 29 while the last score stays blank mid-flight.
        Assert.Equal(-MoveShootedCharacter.speed, ground.velocity.y);
        Assert.True(ground.velocity.y < -29 && last.text == " ");
        // After six seconds the ground stops and the run reads 90.25m. Both best labels show it
        // with the same prefix, but only the High label puts a space before the number.
        Engine.Run(6f);
        Assert.Equal((0f, "90.25m"), (ground.velocity.y, last.text));
        Assert.Equal(("最高分: 90.25m", "最高分:90.25m"), (high.text, best.text));
    }

    [Fact]
    public void BestIsKeptUnlessBeaten()
    {
        // A stored best of 100 beats the 90.25 run. The Best label shows 100.00m from the start,
        // the High label shows it after the toss, and the pref stays 100.
        PlayerPrefs.SetFloat("BestScore", 100);
        var (_, last, high, best) = Toss();
        Assert.Equal(("最高分:100.00m", " "), (best.text, high.text));
        Input.SetMouseButton(0, true);
        Engine.Run(7f);
        Assert.Equal(("90.25m", "最高分: 100.00m"), (last.text, high.text));
        Assert.Equal(100f, PlayerPrefs.GetFloat("BestScore"));
    }

    [Fact]
    public void MusicStaysOnceAndEffectsRun()
    {
        var bgm = Go("BGM");
        bgm.AddComponent<BGMusic>();
        var party = Go("Party");
        party.AddComponent<QWaterPartyMusicManager>();
        // Built inactive so GameMusic is assigned before the object is turned on.
        var music = Go("Music", active: false);
        var source = music.AddComponent<AudioSource>();
        var buddy = music.AddComponent<BuddyGameMusic>();
        buddy.GameMusic = new[] { new AudioClip(), new AudioClip() };
        music.SetActive(true);
        var fade = Go("Fade").AddComponent<SpriteRenderer>();
        fade.gameObject.AddComponent<Fadeout>();
        var dash = Go("Dash").transform;
        dash.localPosition = new Vector3(4, 1, 0);
        dash.gameObject.AddComponent<MoveDash>();
        // Music(1) puts the second clip on the source and starts it.
        buddy.Music(1);
        Assert.True(source.clip == buddy.GameMusic[1] && source.isPlaying);
        // After 0.2 s the dash has moved from x 4 to x 0. At 0.5 s elapsed the fade's alpha is
        // 0.5, and by 1 s it reaches 0.
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(0, 1, 0), dash.localPosition);
        Engine.Run(0.3f);
        Assert.Equal(0.5f, fade.color.a, 2);
        Engine.Run(0.5f);
        Assert.Equal(0f, fade.color.a, 3);
        // MainMenuButton reacts to OnMouseDown sent by SendMessage and loads Main_ST on the next
        // step.
        Go("Menu").AddComponent<MainMenuButton>().gameObject.SendMessage("OnMouseDown");
        Engine.Step();
        Assert.Equal("Main_ST", SceneManager.GetActiveScene().name);
        // A second BGM and Party are added after the scene change. After a step, only the first
        // copies still exist, while the new ones and the dash, which did not carry over, compare
        // false as destroyed objects.
        GameObject bgm2 = Go("BGM"), party2 = Go("Party");
        bgm2.AddComponent<BGMusic>();
        party2.AddComponent<QWaterPartyMusicManager>();
        Engine.Step();
        Assert.True(bgm && party && !bgm2 && !party2 && !dash);
    }
}
