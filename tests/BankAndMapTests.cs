/*
 * Drives the bank round's controller through whole rounds by stepping frames, and the level-map
 * menu through a step or two. Round seeds the PlayerPrefs the controller reads and loads Bank as
 * build index 2. It then wires seats, bots, joysticks, homes, win badges, score texts and the
 * clock into a fresh controller. The helpers read back which objects are active, the saved cup
 * counts and whether a seat is moving. Timing is checked by running to just before and just after
 * each expected change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The bank round and the level map.</summary>
public class BankAndMapTests : EngineTest
{
    BankgameController c;
    GameObject[] seats, wins, all;
    GameObject tie, buttons, anim;
    Text clock;
    AudioSource source;

    static GameObject[] Four(string name) => Enumerable.Range(0, 4).Select(i => Go(name + i, active: false)).ToArray();

    static readonly string[] Colours = { "Red", "Blue", "Green", "Yellow" };

    void Round(int players, int bot, int cups, string scores)
    {
        PlayerPrefs.SetInt("PlayerNumers", players);
        PlayerPrefs.SetInt("NeedBot", bot);
        PlayerPrefs.SetInt("IsCups", cups);
        // Every colour starts at 7 cup points, so a seat the round leaves out can be spotted: its
        // count stays 7 in the cup assertions.
        foreach (var k in Colours) PlayerPrefs.SetInt(k + "NewCount", 7);
        // Bank is the third build scene, so it has index 2, which the restart test expects to be
        // reloaded.
        SceneManager.buildScenes.AddRange(new[] { "Loading", "MainUI", "Bank" });
        SceneManager.LoadScene("Bank");
        Engine.Step();
        MainCamera().AddComponent<ShowAds>();
        Go("Ads").AddComponent<AdsControl>();
        var go = Go("Controller");
        source = go.AddComponent<AudioSource>();
        c = go.AddComponent<BankgameController>();
        c.Player = seats = Four("P");
        foreach (var s in seats)
        {
            s.tag = "Player";
            s.AddComponent<ChikkenPlayer>();
        }
        c.AiPlayer = Four("AI");
        c.JoystickObject = Four("J");
        c.HomeObject = Four("H");
        all = seats.Concat(c.AiPlayer).Concat(c.JoystickObject).Concat(c.HomeObject).ToArray();
        c.WinObject = wins = Four("W");
        c.ColorText = Four("S").Select(g => g.AddComponent<Text>()).ToArray();
        c.TimerText = new[] { clock = Label("Clock") };
        c.BGMusic = Go("Music");
        c.GameOverPanel = Go("Over", active: false);
        c.GameOverButtons = buttons = Go("Buttons", active: false);
        c.GameOverTie = tie = Go("Tie", active: false);
        c.TimerAnimation = anim = Go("Anim", active: false);
        c.SoundGo = new AudioClip();
        c.TimerSound = new AudioClip();
        // Scores are given per colour in the order Red, Blue, Green, Yellow, the same order Cups
        // reads them back.
        c.ColorCount = scores.Split(',').Select(int.Parse).ToArray();
    }

    static string Cups() => string.Join(",", Colours.Select(k => PlayerPrefs.GetInt(k + "NewCount")));

    string Active(GameObject[] gos) => string.Join(" ", gos.Where(g => g.activeSelf).Select(g => g.name));

    bool Moving(int seat) => seats[seat].GetComponent<ChikkenPlayer>().IsSMove;

    [Fact]
    public void BankRoundRunsClockScoresAndEndsWithWinnersButtonsAndAd()
    {
        Round(2, 1, 0, "3,5,5,0");
        // The timer animation and the start sound come between 0.45 s and 0.55 s into the round.
        // The seats start moving only on the frame after 1.2 s have run.
        Engine.Run(0.45f);
        Assert.False(anim.activeSelf);
        Engine.Run(0.1f);
        Assert.True(anim.activeSelf);
        Assert.Equal(new[] { c.SoundGo }, source.oneShots);
        Assert.Equal("P0 P1 AI1 AI2 J0 J1 H0 H1 H2 H3", Active(all));
        Engine.Run(0.65f);
        Assert.False(Moving(0));
        Engine.Step();
        Assert.True(Moving(0) && Moving(1));
        // The clock starts at 01 : 25, that is 85 s. After 85.2 s more it reads zero, the timer
        // sound has played once and the music is off. Blue and Green tie at 5, so both their
        // badges show.
        Assert.Equal("01 : 25", clock.text);
        Assert.Equal("3 5 5 0", string.Join(" ", c.ColorText.Select(t => t.text)));
        Engine.Run(85.2f);
        Assert.Equal("00 : 00", clock.text);
        Assert.Single(source.oneShots, c.TimerSound);
        Assert.False(c.BGMusic.activeSelf || Moving(0) || Moving(1) || tie.activeSelf);
        Assert.Equal("W1 W2", Active(wins));
        Engine.Run(1.5f);
        Assert.False(buttons.activeSelf);
        Engine.Run(0.6f);
        Assert.True(buttons.activeSelf);
        Assert.Equal(1, AdsControl.requests);
        c.MainMenuButton();
        Engine.Step();
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ClockCountsSecondsAtAnyFrameRate()
    {
        Round(2, 0, 0, "0,0,0,0");
        // At 120 frames a second, 11.5 s take the clock from 85 s to 74 s, shown as 01 : 14, so
        // whole seconds are counted however small the frames are.
        Engine.Run(11.5f, 1f / 120);
        Assert.Equal("01 : 14", clock.text);
    }

    /// <summary>
    /// Each case lists the objects left active. With one player, three AI seats fill the table;
    /// with three players and the bot flag, AI2 takes the fourth seat; with 0 players nothing is
    /// active.
    /// </summary>
    [Theory]
    [InlineData(0, 0, "")]
    [InlineData(1, 0, "P0 AI0 AI1 AI2 J0 H0 H1 H2 H3")]
    [InlineData(2, 0, "P0 P1 J0 J1 H0 H1")]
    [InlineData(3, 1, "P0 P1 P2 AI2 J0 J1 J2 H0 H1 H2 H3")]
    [InlineData(3, 0, "P0 P1 P2 J0 J1 J2 H0 H1 H2")]
    [InlineData(4, 0, "P0 P1 P2 P3 J0 J1 J2 J3 H0 H1 H2 H3")]
    public void SeatsFollowPlayersAndBots(int players, int bot, string active)
    {
        Round(players, bot, 0, "0,0,0,0");
        Engine.Step();
        Assert.Equal(active, Active(all));
    }

    /// <summary>
    /// The cases expect points by rank, with tied seats sharing the better rank's points. For
    /// example, 4,9,0,9 gives 1,3,0,3, and with three players 5,0,0,0 gives 3,2,2,7, the unused
    /// fourth colour keeping its 7.
    /// </summary>
    [Theory]
    [InlineData(4, "2,9,5,0", "1,3,2,0", "W1")]
    [InlineData(4, "4,9,0,9", "1,3,0,3", "W1 W3")]
    [InlineData(3, "2,9,5,0", "0,3,2,7", "W1")]
    [InlineData(2, "2,9,0,0", "0,3,7,7", "W1")]
    [InlineData(2, "9,2,0,0", "3,0,7,7", "W0")]
    [InlineData(4, "9,4,4,0", "3,2,2,0", "W0")]
    [InlineData(3, "5,0,0,0", "3,2,2,7", "W0")]
    public void CupPointsSavedByRankThenTournamentAfter3s(int players, string scores, string cups, string won)
    {
        Round(players, 0, 1, scores);
        Engine.Run(86.5f);
        Assert.Equal(cups, Cups());
        Assert.Equal(won, Active(wins));
        Engine.Run(2.5f);
        Assert.False(buttons.activeSelf);
        Assert.Equal("Bank", SceneManager.GetActiveScene().name);
        Engine.Run(0.5f);
        Assert.Equal("TournamentScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AllZeroShowsTieZeroesCupsAndRestartReloads()
    {
        Round(4, 0, 1, "0,0,0,0");
        Engine.Run(88f);
        Assert.True(tie.activeSelf);
        Assert.Equal("", Active(wins));
        Assert.Equal("0,0,0,0", Cups());
        c.RestartButton();
        Engine.Step();
        // Restart reloads build index 2, the Bank scene, and the controller of this round is
        // destroyed with the old scene.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(c);
    }

    SMenu Map()
    {
        var menu = Go("Map").AddComponent<SMenu>();
        menu.pointA = Go("A").transform;
        menu.pointB = Go("B").transform;
        menu.line = Go("Line").AddComponent<LineRenderer>();
        menu.videoReward = Go("Video", active: false);
        return menu;
    }

    [Fact]
    public void MapSavesFirstRunLineFollowsVideoShownBackLoadsMain()
    {
        // With num at 1 and nothing saved, building the map writes 1 for both activeLvNum and num,
        // and the video flag makes the reward show.
        SMenu.num = 1;
        GlobalValue.VideoAppear = 1;
        var manager = Go("Auido&AdManager");
        Object.DontDestroyOnLoad(manager);
        var menu = Map();
        Assert.Equal(1, PlayerPrefs.GetInt("activeLvNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("num"));
        menu.pointB.position = Vector3.up;
        Engine.Step();
        Assert.True(menu.videoReward.activeSelf);
        Assert.Equal(Vector3.up, menu.line.GetPosition(1));
        menu.pointA.position = Vector3.one;
        Engine.Step();
        Assert.Equal(Vector3.one, menu.line.GetPosition(0));
        menu.OnBackMainBtnClick();
        Engine.Step();
        Assert.False(manager);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SavedLevelAndNumAreReadVideoOffHidesReward()
    {
        PlayerPrefs.SetInt("activeLvNum", 3);
        PlayerPrefs.SetInt("num", 5);
        GlobalValue.VideoAppear = 0;
        var menu = Map();
        Engine.Step();
        Assert.False(menu.videoReward.activeSelf);
        // Saved values take over the static num, and LevelSelection loads the scene named after
        // the saved level, here 3.
        Assert.Equal(5, SMenu.num);
        menu.LevelSelection();
        Engine.Step();
        Assert.Equal("3", SceneManager.GetActiveScene().name);
    }
}
