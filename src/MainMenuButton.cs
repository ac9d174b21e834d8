/*
 * Loads the Main_ST scene when this object's collider is clicked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuButton : MonoBehaviour {

    private void OnMouseDown()
    {
        SceneManager.LoadScene("Main_ST");
    }
}
