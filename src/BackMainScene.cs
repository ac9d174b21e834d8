/*
 * Handles an exit or back request by checking the active scene's name. Some scenes call the
 * Android activity's gameExit method, other scenes load a menu scene, and the menu scenes destroy
 * the persistent music object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class BackMainScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void GameExit()
    {
        Scene currentScene = SceneManager.GetActiveScene();   //當前場景
        if (currentScene.name == "HappyMain")
        {
            // 不能使用using
            
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Gets the current Android activity from Unity's player class so that its Java method
            // can be called.
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
        else if (SceneManager.GetActiveScene().name == "Main")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
        else if (SceneManager.GetActiveScene().name == "buddytoss" && Global_Sky.GameOver)
        {

            // In buddytoss, the player can leave once the game is over, or when the affichscore
            // flag is off.
            SceneManager.LoadScene("MainMenu");

        }

        else if (SceneManager.GetActiveScene().name == "buddytoss" && !TapTostart.affichscore)
        {
            SceneManager.LoadScene("MainMenu");

        }
        else if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            // Unity treats a destroyed object as false, so a later BGMusic passes its Awake check
            // and becomes the new kept instance.
            Destroy(BGMusic.instance.gameObject);
        }

        else if (SceneManager.GetActiveScene().name == "EnterName")
        {
            Destroy(BGMusic.instance.gameObject);
            SceneManager.LoadScene("HappyMain");
        }

        else if (SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            // Both mode menus go back to the same menu scene.
            SceneManager.LoadScene("BuddyMainMenu");
        }

    }
}
