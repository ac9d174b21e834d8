using UnityEngine;

/// <summary>
/// Persistent manager of a mini-game: one instance kept across scenes, as BGMusic does.
/// </summary>
public class JYGameBGM : MonoBehaviour
{
    public static JYGameBGM instance;

    void Awake()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
}
