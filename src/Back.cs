/*
 * Returns to the main menu scene: two handlers first destroy a singleton's GameObject, and the
 * third refreshes GlobalValue.UITypeAppear through the service before choosing which menu scene to
 * load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{
    public Service service;

    public void BackToMainUI()
    {
        Destroy(AAManager.instance.gameObject);
        SceneManager.LoadScene("MainUI");
    }

    public void BackMainUI()
    {
        Destroy(BraleBexBGM.instance.gameObject);
        SceneManager.LoadScene("MainUI");
    }

    // back to menu depend on chosen template
    public void BaMainUI()
    {
        service.CallUIType();
        // Any value other than 1 or 2 loads no scene.
        if (GlobalValue.UITypeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");
        }
        else if(GlobalValue.UITypeAppear == 2)
        {
            SceneManager.LoadScene("MainUI2");
        }
    }
}
