/*
 * Runs one timed round for up to four seats and scores it from four colour counts in ColorCount,
 * indexed Red, Blue, Green, Yellow. In cup mode, it also stores per-colour cup points in
 * PlayerPrefs. Awake reads the seat count and bot flag, and Start switches on the matching
 * players, AI players, joysticks and homes. After 0.5 s it plays the start cue, and after 1.2 s it
 * lets every tagged player move and starts an 85-second countdown. UpdateTimer lowers time on
 * repeated calls, while Update calls GameOver once time reaches zero. GameOver freezes the
 * players, then shows the buttons or loads the tournament scene, depending on IsCups.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BankgameController : MonoBehaviour
{
    /// <summary>
    /// Start activates every entry when bots fill the table, when one seat is chosen or when four
    /// seats are used; otherwise it activates only the first PlayerNumbers entries.
    /// </summary>
    public GameObject[] HomeObject;

    /// <summary>
    /// GameOver rebuilds this as a descending copy of ColorCount. ToArray makes a new array, so the
    /// sort never reorders ColorCount itself.
    /// </summary>
    public int[] TournamentArray;

    /// <summary>
    /// These are set in GameOver only in cup mode, for each colour that holds the top score. Once a
    /// flag is set, the ranking code leaves that colour's stored 3 points alone.
    /// </summary>
    bool IsRedWin;
    bool IsBlueWin;
    bool IsGreenWin;
    bool IsYellowWin;

    int WinValue;

    /// <summary>
    /// Holds the seconds left. It stays at 60 until StartGame sets it to 85, so Update's end checks
    /// cannot fire before the round starts.
    /// </summary>
    float time = 60f;
    float LastTimerTick;
    /// <summary>
    /// Starts at 2 so that the first frame inside the last two seconds plays TimerSound. Playing
    /// the sound resets this to 0.
    /// </summary>
    float CountDownSoundTimer = 2f;
    public ShowAds SA;
    public Text[] TimerText;
    public int[] ColorCount = new int[4];
    public Text[] ColorText;

    public GameObject BGMusic;
    public GameObject GameOverPanel;
    public GameObject[] WinObject;
    public GameObject GameOverButtons;
    public GameObject GameOverTie;
    public GameObject TimerAnimation;

    bool IsStart;

    public AudioClip ButtonSound;
    public AudioClip SoundGo;
    public AudioClip TimerSound;
    AudioSource Source;

    public GameObject[] Player;
    public GameObject[] JoystickObject;
    int PlayerNumbers;
    /// <summary>
    /// Start fills this once, after the seats are activated. FindGameObjectsWithTag returns only
    /// active objects, so the length counts the tagged seats in play, and that length picks the
    /// ranking branch in GameOver.
    /// </summary>
    GameObject[] ActivePlayers;

    string PlayerName;

    bool IsGameOver;

    public GameObject[] AiPlayer;

    /// <summary>
    /// Update copies ColorCount into these each frame. GameOver matches sorted ranks back to
    /// colours by comparing against these copies.
    /// </summary>
    int RedValue, BlueValue, GreenValue, YellowValue, NeedBot;

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key. If PlayerNumbers is 0 or above 4, no seat
    /// branch matches and nothing is activated.
    /// </summary>
    void Awake()
    {
        PlayerNumbers = PlayerPrefs.GetInt("PlayerNumers");
        NeedBot = PlayerPrefs.GetInt("NeedBot");
    }

    void Start()
    {
        SA = Camera.main.GetComponent<ShowAds>();
        // One seat puts a single player against three AI players. With NeedBot set to 1, two or
        // three seats are topped up with AI players. Four seats use every player and joystick and
        // no AI.
        if (PlayerNumbers == 1)
        {
            Player[0].SetActive(true);
            AiPlayer[0].SetActive(true);
            AiPlayer[1].SetActive(true);
            AiPlayer[2].SetActive(true);
            JoystickObject[0].SetActive(true);
            foreach (var item in HomeObject)
            {
                item.SetActive(true);
            }
        }
        if (PlayerNumbers == 2)
        {
            // AiPlayer[1] and AiPlayer[2] fill the two empty seats and all homes are shown;
            // without bots, only the first two homes appear.
            if (NeedBot == 1)
            {
                Player[0].SetActive(true);
                Player[1].SetActive(true);
                AiPlayer[1].SetActive(true);
                AiPlayer[2].SetActive(true);
                JoystickObject[0].SetActive(true);
                JoystickObject[1].SetActive(true);
                foreach (var item in HomeObject)
                {
                    item.SetActive(true);
                }
            }
            else
            {
                Player[0].SetActive(true);
                Player[1].SetActive(true);
                JoystickObject[0].SetActive(true);
                JoystickObject[1].SetActive(true);
                HomeObject[0].SetActive(true);
                HomeObject[1].SetActive(true);
            }

        }
        else if (PlayerNumbers == 3)
        {
            if (NeedBot == 1)
            {
                Player[0].SetActive(true);
                Player[1].SetActive(true);
                Player[2].SetActive(true);
                AiPlayer[2].SetActive(true);
                JoystickObject[0].SetActive(true);
                JoystickObject[1].SetActive(true);
                JoystickObject[2].SetActive(true);
                foreach (var item in HomeObject)
                {
                    item.SetActive(true);
                }
            }
            else
            {
                Player[0].SetActive(true);
                Player[1].SetActive(true);
                Player[2].SetActive(true);
                JoystickObject[0].SetActive(true);
                JoystickObject[1].SetActive(true);
                JoystickObject[2].SetActive(true);
                HomeObject[0].SetActive(true);
                HomeObject[1].SetActive(true);
                HomeObject[2].SetActive(true);
            }
        }
        else if (PlayerNumbers == 4)
        {
            foreach (var item in Player)
            {
                item.SetActive(true);
            }

            foreach (var item in JoystickObject)
            {
                item.SetActive(true);
            }

            foreach (var item in HomeObject)
            {
                item.SetActive(true);
            }
        }


        // The volume is set on the AudioSource attached to this same object, which also plays
        // every cue and button sound below.
        Source = GetComponent<AudioSource>();
        Source.volume = 0.8f;

        // These timings order the start: the go cue at 0.5 s, then movement and the countdown at
        // 1.2 s. Both run after ActivePlayers is filled below, since Invoke with a delay fires in
        // a later frame.
        Invoke("StartAnimation", 0.5f);
        Invoke("StartGame", 1.2f);

        ActivePlayers = GameObject.FindGameObjectsWithTag("Player");
    }

    void StartAnimation()
    {
        TimerAnimation.SetActive(true);
        Source.PlayOneShot(SoundGo);
    }

    void StartGame()
    {
        IsStart = true;

        // Each object tagged Player must carry a ChikkenPlayer, or GetComponent returns null and
        // this line throws.
        foreach (var item in ActivePlayers)
        {
            item.GetComponent<ChikkenPlayer>().IsSMove = true;
        }
        StartCountdownTimer();

    }

    private void StartCountdownTimer()
    {
        // 85 s matches the "01 : 25" label written next, so the text is already right before the
        // first tick.
        time = 85f;
        foreach (var item in TimerText)
        {
            item.text = "01 : 25";
        }

        // The interval of 0.01667 s is about 60 calls per second, but a frame may run it several
        // times or none, so each call takes off the time since the last one. The decrement stops
        // once IsGameOver is set, so the label then stays where it ended.
        LastTimerTick = Time.time;
        InvokeRepeating("UpdateTimer", 0.0f, 0.01667f);
    }

    private void UpdateTimer()
    {
        if (!IsGameOver)
            time -= Time.time - LastTimerTick;
        LastTimerTick = Time.time;
        // Example: time 84.4 gives Floor(84.4 / 60) = 1 and Floor(84.4 % 60) = 24, shown as "01 :
        // 24".
        string minutes = Mathf.Floor(time / 60).ToString("00");
        string seconds = Mathf.Floor(time % 60).ToString("00");
        foreach (var item in TimerText)
        {
            item.text = minutes + " : " + seconds;
        }
    }

    void FixedUpdate()
    {
        // Labels are refreshed on the physics step; index 0 to 3 follows the same Red, Blue,
        // Green, Yellow order as ColorCount.
        ColorText[0].text = "" + ColorCount[0];
        ColorText[1].text = "" + ColorCount[1];
        ColorText[2].text = "" + ColorCount[2];
        ColorText[3].text = "" + ColorCount[3];

    }

    void Update()
    {

        RedValue = ColorCount[0];
        BlueValue = ColorCount[1];
        GreenValue = ColorCount[2];
        YellowValue = ColorCount[3];

        // The sound fires only while CountDownSoundTimer is at least 2, and the reset to 0 keeps
        // later frames in this window from replaying it.
        if (time <= 2 && time > 0 && !IsGameOver)
        {
            if (CountDownSoundTimer >= 2f)
            {
                Source.PlayOneShot(TimerSound);
                CountDownSoundTimer = 0f;
            }
        }

        // The clamp to 0 covers UpdateTimer taking time slightly below zero between frames. The
        // IsGameOver check keeps GameOver to a single call from here.
        if (time <= 0f && !IsGameOver)
        {
            time = 0f;
            GameOver();
            IsGameOver = true;
        }
    }

    public void GameOver()
    {

        IsGameOver = true;
        IsStart = false;
        GameOverPanel.SetActive(true);
        BGMusic.SetActive(false);
        // Every colour equal to the maximum counts as a winner, so a tie at the top shows several
        // WinObjects and stores several 3s. A maximum of 0 means no colour scored, and the tie
        // branch runs.
        int maxNumber = Mathf.Max(ColorCount);

        // Everything down to the tie branch runs inside this loop, once per colour index. Win
        // flags set on earlier indices stop later passes from overwriting a winner's points. A
        // winner found on a later index writes its own 3 after any lower value an earlier pass
        // gave it.
        for (int i = 0; i < ColorCount.Length; i++)
        {
            if (maxNumber != 0)
            {
                if (ColorCount[i] == maxNumber)
                {

                    if (i == 0)
                    {
                        WinObject[0].SetActive(true);
                        // PlayerPrefs.GetInt returns 0 when IsCups is unset, so outside cup mode
                        // only the WinObjects change here.
                        if (PlayerPrefs.GetInt("IsCups") == 1)
                        {
                            PlayerPrefs.SetInt("RedNewCount", 3);
                            IsRedWin = true;
                        }
                    }
                    else if (i == 1)
                    {
                        WinObject[1].SetActive(true);
                        if (PlayerPrefs.GetInt("IsCups") == 1)
                        {
                            PlayerPrefs.SetInt("BlueNewCount", 3);
                            IsBlueWin = true;
                        }
                    }
                    else if (i == 2)
                    {
                        WinObject[2].SetActive(true);
                        if (PlayerPrefs.GetInt("IsCups") == 1)
                        {
                            PlayerPrefs.SetInt("GreenNewCount", 3);
                            IsGreenWin = true;
                        }
                    }
                    else if (i == 3)
                    {
                        WinObject[3].SetActive(true);
                        if (PlayerPrefs.GetInt("IsCups") == 1)
                        {
                            PlayerPrefs.SetInt("YellowNewCount", 3);
                            IsYellowWin = true;
                        }
                    }
                }
                TournamentArray = ColorCount;
                // Example: ColorCount {2, 7, 7, 0} sorts to {7, 7, 2, 0}, and ColorCount keeps its
                // own order.
                TournamentArray = TournamentArray.OrderByDescending(a => a).ToArray();

                if (PlayerPrefs.GetInt("IsCups") == 1)
                {
                    // The branch follows how many tagged players were active at Start, not how
                    // many colours scored. Example with two players: Red 5 and Blue 3 make pass 0
                    // mark Red the winner with 3, and every pass writes Blue 0. Red 3 and Blue 5
                    // make pass 0 write Red 0, pass 1 give Blue 3, and the later passes write Red
                    // 0 again.
                    if (ActivePlayers.Length == 2)
                    {

                        // Ranks are matched back to colours by score value, so here, on equal scores
                        // the else-if order decides: Red, then Blue. With {9, 9, 0, 0}, rank 0
                        // resolves to Red.
                        if (TournamentArray[0] == RedValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 3);
                            else if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 0);
                        }
                        else if (TournamentArray[0] == BlueValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 0);
                            else if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 3);
                        }
                    }
                    else if (ActivePlayers.Length == 3)
                    {

                        // From rank 1 on, every colour on the rank's score takes its points, so tied
                        // colours share them. A rank equal to the one above is skipped, as its
                        // colours already have theirs. With {9, 4, 4, 0}, Blue and Green both get 2.
                        if (TournamentArray[0] == RedValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 3);
                        }
                        else if (TournamentArray[0] == BlueValue)
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 3);
                        }
                        else if (TournamentArray[0] == GreenValue)
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 3);
                        }

                        if (TournamentArray[1] == RedValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 2);
                        }
                        if (TournamentArray[1] == BlueValue)
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 2);
                        }
                        if (TournamentArray[1] == GreenValue)
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 2);
                        }

                        if (TournamentArray[2] == RedValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 0);
                        }
                        if (TournamentArray[2] == BlueValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 0);
                        }
                        if (TournamentArray[2] == GreenValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 0);
                        }
                    }
                    else if (ActivePlayers.Length == 4)
                    {
                        // Points go 3, 2, 1 and 0 by rank. Rank 0 uses else-if, so only the first
                        // matching colour in Red, Blue, Green, Yellow order is written here; other
                        // colours tied at the top get their 3 through the win flags. Example: {9,
                        // 5, 2, 0} stores Red 3, Blue 2, Green 1 and Yellow 0.
                        if (TournamentArray[0] == RedValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 3);
                        }
                        else if (TournamentArray[0] == BlueValue)
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 3);
                        }
                        else if (TournamentArray[0] == GreenValue)
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 3);
                        }
                        else if (TournamentArray[0] == YellowValue)
                        {
                            if (!IsYellowWin)
                                PlayerPrefs.SetInt("YellowNewCount", 3);
                        }

                        if (TournamentArray[1] == RedValue)
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 2);
                        }
                        if (TournamentArray[1] == BlueValue)
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 2);
                        }
                        if (TournamentArray[1] == GreenValue)
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 2);
                        }
                        if (TournamentArray[1] == YellowValue)
                        {
                            if (!IsYellowWin)
                                PlayerPrefs.SetInt("YellowNewCount", 2);
                        }

                        // A rank equal to the one above it is skipped, so colours tied there keep
                        // the higher points. With {9, 4, 4, 4}, Blue, Green and Yellow all get 2,
                        // and ranks 2 and 3 write nothing.
                        if (TournamentArray[2] == RedValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 1);
                        }
                        if (TournamentArray[2] == BlueValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 1);
                        }
                        if (TournamentArray[2] == GreenValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 1);
                        }
                        if (TournamentArray[2] == YellowValue && TournamentArray[2] != TournamentArray[1])
                        {
                            if (!IsYellowWin)
                                PlayerPrefs.SetInt("YellowNewCount", 1);
                        }

                        if (TournamentArray[3] == RedValue && TournamentArray[3] != TournamentArray[2])
                        {
                            if (!IsRedWin)
                                PlayerPrefs.SetInt("RedNewCount", 0);
                        }
                        if (TournamentArray[3] == BlueValue && TournamentArray[3] != TournamentArray[2])
                        {
                            if (!IsBlueWin)
                                PlayerPrefs.SetInt("BlueNewCount", 0);
                        }
                        if (TournamentArray[3] == GreenValue && TournamentArray[3] != TournamentArray[2])
                        {
                            if (!IsGreenWin)
                                PlayerPrefs.SetInt("GreenNewCount", 0);
                        }
                        if (TournamentArray[3] == YellowValue && TournamentArray[3] != TournamentArray[2])
                        {
                            if (!IsYellowWin)
                                PlayerPrefs.SetInt("YellowNewCount", 0);
                        }
                    }
                }
            }
            else
            {
                // This is reached only when the top score is 0. All four cup counts are stored as
                // 0 whether or not cup mode is on, and the same writes repeat on each pass of the
                // loop.
                GameOverTie.SetActive(true);

                PlayerPrefs.SetInt("RedNewCount", 0);
                PlayerPrefs.SetInt("BlueNewCount", 0);
                PlayerPrefs.SetInt("GreenNewCount", 0);
                PlayerPrefs.SetInt("YellowNewCount", 0);
            }
        }

        // Players stop moving once the result is set, however the round ended.
        foreach (var item in ActivePlayers)
        {
            item.GetComponent<ChikkenPlayer>().IsSMove = false;
        }

        // Only IsCups values of 0 or 1 schedule a follow-up. Any other value leaves the panel
        // shown with no buttons and no scene change.
        if (PlayerPrefs.GetInt("IsCups") == 0)
        {
            Invoke("GetButtons", 2f);
        }
        else if (PlayerPrefs.GetInt("IsCups") == 1)
        {
            Invoke("GetCount", 3f);
        }
        AdsControl.Instance.showAds();
    }

    void GetButtons()
    {
        GameOverButtons.SetActive(true);
    }

    /// <summary>
    /// In cup mode this loads 3 s after GameOver, so the NewCount values written above are already
    /// stored when the tournament scene reads PlayerPrefs.
    /// </summary>
    void GetCount()
    {
        SceneManager.LoadScene("TournamentScene");
    }

    public void MainMenuButton()
    {
        Source.PlayOneShot(ButtonSound);
        // Scene 1 is loaded by build index right after the click sound starts.
        SceneManager.LoadScene(1);
    }

    public void RestartButton()
    {
        Source.PlayOneShot(ButtonSound);
        // Reloading the active scene by build index restarts the round from Awake with the same
        // seat and bot settings in PlayerPrefs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
