/*
 * Keeps one persistent object alive across scene loads: the first to start claims the static
 * field, and later copies destroy their own object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QWaterPartyMusicManager : MonoBehaviour
{
    public static QWaterPartyMusicManager instance;

    void Start()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

}
