/*
 * Runs the race through the MENU, GAME, LEVELCOMPLETE and GAMEOVER states; each Set method swaps
 * the visible canvas group, sets gameState and adjusts the camera and time scale. SetGame starts a
 * countdown coroutine that then releases the player and the AI racers. While in GAME, Update ranks
 * followers[0] against the other followers' track progress and drives the progression slider.
 * Coins live in the static COINS field, loaded from PlayerPrefs in Awake and saved on every
 * UpdateCoinsTexts. CameraJump and StopCameraJump switch between Cinemachine control and a fixed
 * camera aimed at the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cinemachine;
using Dreamteck.Splines;

public class GameController : MonoBehaviour
{
    public Service service;
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one kept.
    /// </summary>
    public static GameController instance;

    public GameObject TimeCount;
    public GameObject v2,v3;

    // -------------------------------------------- Public --------------------------------------------

    public enum GameState { MENU, GAME, LEVELCOMPLETE, GAMEOVER }
    /// <summary>
    /// Static, so the value is shared by every instance and outlives a scene reload.
    /// </summary>
    public static GameState gameState;

    public AudioClip didi;
    public AudioClip go;
    public GameObject camera_main;

    /// <summary>
    /// isBegin is set when the countdown shows its go text; Update clears it in any state other
    /// than GAME, unless the jump camera is active. isGameOver is true only after SetGame, and the
    /// other Set methods clear it.
    /// </summary>
    public bool isBegin , isGameOver;

    #region Static
    [Header(" Static ")]
    public static int COINS;
    #endregion

    #region Managers
    [Header(" Managers ")]
    public AIManager aiManager;
    public PlayerController playerController;
    #endregion

    #region Camera management
    [Header(" Camera Management ")]
    public Transform cameraMenuPosition;
    public Transform cameraJumpingPosition;
    public Cinemachine.CinemachineBrain cameraBrain;
    public CinemachineVirtualCamera virtualCam;
    Camera mainCamera;

    bool cameraLookPlayer;
    Coroutine fovCoroutine;
    #endregion

    #region Canvases
    [Header(" Canvases ")]
    public CanvasGroup MENU;
    public CanvasGroup GAME;
    public CanvasGroup LEVELCOMPLETE;
    public CanvasGroup GAMEOVER;

    CanvasGroup[] canvases;
    #endregion

    #region Ui Stuff
    [Header(" UI Stuff ")]
    public Text timerText;
    public Text liveRankingText;
    public Text[] coinTexts;
    #endregion

    #region Live Ranking
    [Header(" Live Ranking ")]
    public SplineFollower[] followers;
    public Slider progressionSlider;
    #endregion
    public OnTime ontime;
    private void Awake()
    {
        // A VideoAppear of 1 shows v2 and v3 and 0 hides them; any other value leaves them as they
        // are.
        if(GlobalValue.VideoAppear == 1){
            v2.gameObject.SetActive(true);
            v3.gameObject.SetActive(true);
        }else if(GlobalValue.VideoAppear == 0){
            v2.gameObject.SetActive(false);
             v3.gameObject.SetActive(false);
        }
        instance = this;
        // GetInt returns 0 when no value has been saved.
        COINS = PlayerPrefs.GetInt("COINS");
        UpdateCoinsTexts();
    }
    public void UpdateCoinsTexts()
    {
        for (int i = 0; i < coinTexts.Length; i++)
        {
            coinTexts[i].text = COINS.ToString();
        }

        // Every display refresh also persists the coin total.
        PlayerPrefs.SetInt("COINS", COINS);
    }

    void Start()
    {
        mainCamera = Camera.main;
        TimeCount.gameObject.SetActive(false);
        // Built before SetMenu, which passes this array to MyUtils.HideAllCGs.
        canvases = new CanvasGroup[] { MENU, GAME, LEVELCOMPLETE , GAMEOVER };

        SetMenu();

    }

    void Update()
    {
        // While the jump camera is active, ranking and the slider are not updated.
        if (cameraLookPlayer)
        {
            mainCamera.transform.LookAt(playerController.transform);
        }
        else
        {
            if (gameState == GameState.GAME)
            {
                RankPlayers();
            }
            else
            {
                isBegin = false;
            }
        }

    }

    private void RankPlayers()
    {
        // Starts from the field size and subtracts one for each rival the player is strictly ahead
        // of. With 4 followers and the player ahead of two, the result is 4 - 2 = place 2; a tie
        // does not count as ahead.
        int counter = followers.Length;

        for (int i = 1; i < followers.Length; i++)
        {
            if (followers[0].result.percent > followers[i].result.percent)
            {
                counter -= 1;
            }
        }

        switch (counter)
        {
            case 1:
                liveRankingText.text = "第 1 名";
                break;
            case 2:
                liveRankingText.text = "第 2 名";
                break;
            case 3:
                liveRankingText.text = "第 3 名";
                break;
            default:
                liveRankingText.text = "第 " + counter + " 名";
                break;
        }

        // The follower's double percent is cast to float for the slider.
        progressionSlider.value = (float)followers[0].result.percent;
    
    
    }

    public void SetMenu()
    {
        // Undoes the time freeze set by SetLevelComplete and SetGameover.
        Time.timeScale = 1;
        // Resets the visible race clock to 00:00:00 along with ontime's counter.
        TimeCount.gameObject.transform.Find("Text").GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0 ,0,0);
        ontime.timeSpend = 0;
        TimeCount.gameObject.SetActive(false);
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(MENU);

        gameState = GameState.MENU;
        isGameOver = false;

        // With the Cinemachine brain off, the manual placement at the menu pose sticks.
        cameraBrain.enabled = false;
        mainCamera.transform.position = cameraMenuPosition.position;
        mainCamera.transform.rotation = cameraMenuPosition.rotation;

        playerController.Reset();
        aiManager.Reset();

        // The menu uses a 60-degree field of view and the race uses 40.
        EaseCameraFOV(60);

        progressionSlider.value = (float)followers[0].result.percent;
    }

    public void SetGame()
    {
        service.CallVideoAppeared();
        service.CallCommentAppeared();
        // Clears the leaderboard count and fills every row with the placeholder str through
        // InItName before the race.
        Leaderboard.instance.count = 0;
        Leaderboard.instance.str = " 未 完 成 ";
        Leaderboard.instance.InItName();
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAME);

        gameState = GameState.GAME;
        isGameOver = true;

        cameraBrain.enabled = true;

        EaseCameraFOV(40);
        StartCoroutine("TimerCoroutine");
    }

    /// <summary>
    /// A new ease replaces one still running, so the two never pull against each other.
    /// </summary>
    void EaseCameraFOV(float targetFOV)
    {
        if (fovCoroutine != null)
            StopCoroutine(fovCoroutine);
        fovCoroutine = StartCoroutine(LerpCameraFOV(targetFOV));
    }

    IEnumerator LerpCameraFOV(float targetFOV)
    {
        // Moves 5% of the remaining gap each frame until within 0.1 degrees; from 40 toward 60
        // that gives 41.0, then 41.95, and so on.
        while (Mathf.Abs(virtualCam.m_Lens.FieldOfView - targetFOV) > 0.1f)
        {
            virtualCam.m_Lens.FieldOfView = Mathf.Lerp(virtualCam.m_Lens.FieldOfView,targetFOV, 0.05f);

            yield return null;
        }
    }

    IEnumerator TimerCoroutine()
    {
        timerText.transform.parent.gameObject.SetActive(true);

        // Shows 3, 2 and 1, each held one second with a beep, then the go text; the player and the
        // AIs are released 0.2 seconds later.
        int timer = 3;
        timerText.text = timer.ToString();
        camera_main.GetComponent<AudioSource>().PlayOneShot(didi);
        yield return new WaitForSeconds(1);
        for (int i = 0; i < 2; i++)
        {
            timer -= 1;
            timerText.text = timer.ToString();
            camera_main.GetComponent<AudioSource>().PlayOneShot(didi);
            yield return new WaitForSeconds(1);
        }

        // isBegin is raised with the go text, 0.2 seconds before the racers actually start moving.
        isBegin = true;
        timerText.text = "出发 !";
        TimeCount.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        camera_main.GetComponent<AudioSource>().PlayOneShot(go);
        timerText.transform.parent.gameObject.SetActive(false);
        playerController.Go();
        aiManager.ReleaseAIs();
    }

    public void SetLevelComplete()
    {
        if(GlobalValue.VideoAppear == 1){
            v2.gameObject.SetActive(true);
            v3.gameObject.SetActive(true);
        }else if(GlobalValue.VideoAppear == 0){
            v2.gameObject.SetActive(false);
             v3.gameObject.SetActive(false);
        }
        service.CallShowPhoneShake(75);
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(LEVELCOMPLETE);

        gameState = GameState.LEVELCOMPLETE;
        isGameOver = false;

        StopCameraJump();


        // Completing the level adds 100 coins, and UpdateCoinsTexts saves them at once.
        COINS += 100;
        UpdateCoinsTexts();
        // Freezes gameplay until SetMenu sets the time scale back to 1.
        Time.timeScale = 0;
        service.CallShowAds();
    }

    public void SetGameover()
    {
        if(GlobalValue.VideoAppear == 1){
            v2.gameObject.SetActive(true);
            v3.gameObject.SetActive(true);
        }else if(GlobalValue.VideoAppear == 0){
            v2.gameObject.SetActive(false);
             v3.gameObject.SetActive(false);
        }
        MyUtils.HideAllCGs(canvases);
        MyUtils.EnableCG(GAMEOVER);

        gameState = GameState.GAMEOVER;
        isGameOver = false;
        service.CallShowPhoneShake(75);
        Time.timeScale = 0;
        service.CallShowAds();
    }

    #region Public Functions
    /// <summary>
    /// With the brain off, the camera sits at the jump pose with a 60-degree field of view, and
    /// Update keeps it aimed at the player.
    /// </summary>
    public void CameraJump()
    {
        cameraBrain.enabled = false;
        mainCamera.transform.position = cameraJumpingPosition.position;
        mainCamera.fieldOfView = 60;
        cameraLookPlayer = true;
    }

    /// <summary>
    /// Hands the camera back to Cinemachine and lets Update resume ranking.
    /// </summary>
    public void StopCameraJump()
    {
        cameraBrain.enabled = true;
        cameraLookPlayer = false;
    }
    #endregion
}
