/*
 * Drives the character and stage select menus of a Unity game. The chosen stage and the characters
 * of players one and two are kept as 1-based numbers in PlayerPrefs ("CurrentScene",
 * "CurrentPlayerOne", "CurrentPlayerTwo"), and each is shown as the sprite at that number minus
 * one. A character counts as owned when its PlayerPrefs flag "Char" + number is nonzero. The
 * cycling buttons wrap around at both ends and turn padlocks on or off; in the one-player menu
 * they also show or hide the buy button, whose label SetPrices fills. Buy spends GlobalValue.Coin
 * to set an ownership flag, and StartGameButton loads a random level scene for the chosen stage
 * unless a padlock is showing in a mode menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global_Sky : MonoBehaviour
{
    /// <summary>
    /// Turned on by Start while the saved "GameCourse" count is below 3; it may be left unassigned,
    /// since Start checks for null.
    /// </summary>
    public GameObject GmCourse;

    /// <summary>
    /// Upper bound for the stage cycling. Sprites are read at index CurrentScene - 1, so this must
    /// not exceed the count of OurScene.
    /// </summary>
    public int OurSceneNumber;
    /// <summary>
    /// Upper bound for the character cycling of both players; it must not exceed the counts of
    /// OurChar and OurPrice, which are indexed with the character number minus one.
    /// </summary>
    public int OurPlayerNumber;


    /// <summary>
    /// Stage preview sprites; index 0 belongs to stage 1.
    /// </summary>
    public List<Sprite> OurScene;
    public GameObject SceneImage;

    public GameObject PlayerOneImage;
    public GameObject PlayerTwoImage;
    /// <summary>
    /// Character sprites; index 0 belongs to character 1.
    /// </summary>
    public List<Sprite> OurChar;
    // The price of each character, in the order of OurChar.
    public List<int> OurPrice;


    /// <summary>
    /// Its first child must carry a Text, because SetPrices writes the price there.
    /// </summary>
    public GameObject BuyAndPriceButton;
    public GameObject CantBuy;
    /// <summary>
    /// Whether this or PadLockP2 is active in the hierarchy decides whether StartGameButton may
    /// start a game from a mode menu.
    /// </summary>
    public GameObject PadLock;
    public GameObject PadLockP2;


    /// <summary>
    /// Needs a Text component, because SetPrices writes the coin count into it.
    /// </summary>
    public GameObject CoinNumber;

    /// <summary>
    /// These statics are shared by every instance and outlive scene loads; Start sets GameStart to
    /// true and GameOver to false on each menu load.
    /// </summary>
    public static bool GameStart;
    public static float Score;
    public static bool GameOver;

    public GameObject CantPlay;
    public static int PlaySessionCounterBeforeShowingAds;


    // Start is called before the first frame update
    void Start()
    {
        GameStart = true;

        GameOver = false;

        // Character 1 is marked as owned on every start, so the default selection is never locked.
        PlayerPrefs.SetInt("Char1", 1);

        // For an owned player-one character the one-player menu hides the buy button; for an
        // unowned one, Start leaves the button as the scene set it.
        if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) != 0)
        {
            if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
            {
                BuyAndPriceButton.SetActive(false);
            }
        }

        GameStart = true;

        // StartGameButton raises "GameCourse" by one on each start from a mode menu. GmCourse is
        // therefore shown at counts 0, 1 and 2 and no longer from 3 on; no code here hides it
        // again.
        if (PlayerPrefs.GetInt("GameCourse", 0) < 3)
        {
            if (GmCourse != null)
            {
                GmCourse.SetActive(true);
            }

        }


        // The main menu needs none of the per-mode setup below.
        if (SceneManager.GetActiveScene().name == "BuddyMainMenu")
        {

        }
        else if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
        {
            // Records which mode menu was entered and clears both players' scores before a new
            // game.
            PlayerPrefs.SetInt("mode", 1);

            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);

            // Shows the saved selections, for example CurrentScene 2 gives OurScene[1]. A saved
            // number outside the list throws here.
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];

            //call money func
            SetPrices();
            // Only the padlock is turned on for a locked character; the buy button is left as it
            // is.
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                // This padlock is read from the Global_Sky component on the main camera, so that
                // camera must carry one.
                Camera.main.GetComponent<Global_Sky>().PadLock.SetActive(true);
            }

        }
        else if (SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            PlayerPrefs.SetInt("mode", 2);

            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);

            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];



            // Player two's lock is checked only when player one's character is owned, so with both
            // locked only PadLock shows. StartGameButton blocks the start in either case.
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global_Sky>().PadLock.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global_Sky>().PadLockP2.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Steps the saved stage forward and wraps after the last one. With OurSceneNumber 3 the order
    /// is 1, 2, 3, 1, and the preview sprite is refreshed from the value just saved.
    /// </summary>
    public void NextScene()
    {
        if (PlayerPrefs.GetInt("CurrentScene", 1) < OurSceneNumber)
        {
            PlayerPrefs.SetInt("CurrentScene", PlayerPrefs.GetInt("CurrentScene", 1) + 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene", 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
    }

    /// <summary>
    /// Steps the saved stage back and wraps from 1 to OurSceneNumber; with 3 stages the order is 3,
    /// 2, 1, 3.
    /// </summary>
    public void PreviousScene()
    {
        if (PlayerPrefs.GetInt("CurrentScene", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentScene", PlayerPrefs.GetInt("CurrentScene", 1) - 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene", OurSceneNumber);
            SceneImage.GetComponent<Image>().sprite = OurScene[PlayerPrefs.GetInt("CurrentScene", 1) - 1];
        }
    }

    /// <summary>
    /// Buys player one's shown character with the coins of GlobalValue.Coin, or shows CantBuy when
    /// they are too few.
    /// </summary>
    public void Buy()
    {
        int current = PlayerPrefs.GetInt("CurrentPlayerOne", 1);
        int price = OurPrice[current - 1];
        // An equal amount is enough: with 300 coins and a price of 300 the purchase goes through
        // and leaves 0. On success the character is flagged as owned, its padlock and the buy
        // button are hidden, and SetPrices refreshes the coin text.
        if (GlobalValue.Coin >= price)
        {
            GlobalValue.Coin -= price;
            PlayerPrefs.SetInt("Char" + current.ToString(), 1);
            PadLock.SetActive(false);
            BuyAndPriceButton.SetActive(false);
            SetPrices();
        }
        else
        {
            // CantBuy is only turned on here; no code in this class turns it off again.
            CantBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the coins and the price of player one's shown character, on the buy button's label.
    /// </summary>
    public void SetPrices()
    {
        CoinNumber.GetComponent<Text>().text = GlobalValue.Coin.ToString();
        // The label always shows the price of player one's character, even when a player-two
        // method calls this.
        BuyAndPriceButton.transform.GetChild(0).GetComponent<Text>().text = OurPrice[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1].ToString();
    }

    /// <summary>
    /// Advances player one's character and wraps from OurPlayerNumber back to 1. Both branches then
    /// refresh the lock state: an unowned character turns PadLock on and, in the one-player menu,
    /// shows the buy button with fresh prices; an owned one hides both.
    /// </summary>
    public void NextPlayerOneChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerOne", 1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", PlayerPrefs.GetInt("CurrentPlayerOne", 1) + 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }

            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Moves player one's character back and wraps from 1 to OurPlayerNumber. The lock refresh
    /// works as in NextPlayerOneChar.
    /// </summary>
    public void PreviousPlayerOneChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerOne", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }

            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerOne", OurPlayerNumber);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Advances player two's character and wraps to 1 after the last one, switching PadLockP2 by
    /// ownership. The buy-button steps run only under the one-player menu's scene name.
    /// </summary>
    public void NextPlayerTwoChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerTwo", 1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", PlayerPrefs.GetInt("CurrentPlayerTwo", 1) + 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Moves player two's character back and wraps from 1 to OurPlayerNumber. PadLockP2 is
    /// refreshed as in NextPlayerTwoChar.
    /// </summary>
    public void PreviousPlayerTwoChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerTwo", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }

        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo", OurPlayerNumber);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];

            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }
            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Each of these four buttons loads a scene by name, and Unity can load it only if that scene
    /// is in the build settings.
    /// </summary>
    public void MainMenuButton()
    {
        SceneManager.LoadScene("BuddyMainMenu");
    }

    public void TwoPlayerMode()
    {
        SceneManager.LoadScene("2PlayerModeMenu");
    }

    public void OnePlayerMode()
    {
        SceneManager.LoadScene("1PlayerModeMenu");
    }

    public void BackHappyMain()
    {
        SceneManager.LoadScene("HappyMain");
    }

    public void StartGameButton()
    {
        // Inside a mode menu the start is gated by the padlocks and counted in "GameCourse"; from
        // any other scene the else branch below picks a level without either step.
        if (SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            // activeInHierarchy is also false when a parent object is inactive, so a padlock under
            // a hidden parent does not block the start.
            if (PadLock.activeInHierarchy || PadLockP2.activeInHierarchy)
            {
                //Can't start game

            }
            else
            {
                // The count is raised before the scene loads, and Start reads it on the next menu
                // load to decide whether GmCourse is shown.
                PlayerPrefs.SetInt("GameCourse", PlayerPrefs.GetInt("GameCourse", 0) + 1);

                // Stage numbers map to level groups in reverse order: stage 1 loads an "S3-"
                // scene, stage 2 an "S2-" scene and stage 3 an "S1-" scene. Any other saved stage
                // loads nothing.
                if (PlayerPrefs.GetInt("CurrentScene", 1) == 1)
                {
                    // Unity's integer Random.Range excludes its upper bound, so this yields 1, 2
                    // or 3, each with equal chance.
                    int variant = Random.Range(1, 4);
                    if (variant == 1)
                    {
                        SceneManager.LoadScene("S3-1");
                    }
                    else if (variant == 2)
                    {
                        SceneManager.LoadScene("S3-2");
                    }
                    else if (variant == 3)
                    {
                        SceneManager.LoadScene("S3-3");
                    }
                }
                else if (PlayerPrefs.GetInt("CurrentScene", 1) == 2)
                {
                    // The upper bound is excluded, so this yields only 1 or 2.
                    int variant = Random.Range(1, 3);
                    if (variant == 1)
                    {
                        SceneManager.LoadScene("S2-1");
                    }
                    else if (variant == 2)
                    {
                        SceneManager.LoadScene("S2-2");
                    }

                }
                else if (PlayerPrefs.GetInt("CurrentScene", 1) == 3)
                {
                    int variant = Random.Range(1, 3);
                    if (variant == 1)
                    {
                        SceneManager.LoadScene("S1-1");
                    }
                    else if (variant == 2)
                    {
                        SceneManager.LoadScene("S1-2");
                    }
                }
            }
        }


        else
        {
            // The same stage-to-level mapping and random choice as above, but without the padlock
            // check and without raising "GameCourse".
            if (PlayerPrefs.GetInt("CurrentScene", 1) == 1)
            {
                int variant = Random.Range(1, 4);
                if (variant == 1)
                {
                    SceneManager.LoadScene("S3-1");
                }
                else if (variant == 2)
                {
                    SceneManager.LoadScene("S3-2");
                }
                else if (variant == 3)
                {
                    SceneManager.LoadScene("S3-3");
                }
            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 2)
            {
                int variant = Random.Range(1, 3);
                if (variant == 1)
                {
                    SceneManager.LoadScene("S2-1");
                }
                else if (variant == 2)
                {
                    SceneManager.LoadScene("S2-2");
                }

            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 3)
            {
                int variant = Random.Range(1, 3);
                if (variant == 1)
                {
                    SceneManager.LoadScene("S1-1");
                }
                else if (variant == 2)
                {
                    SceneManager.LoadScene("S1-2");
                }
            }
        }


    }
}
