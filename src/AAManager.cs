using UnityEngine;

/// <summary>
/// Persistent manager of a mini-game: one instance kept across scenes, as BGMusic does.
/// </summary>
public class AAManager : MonoBehaviour
{
    public static AAManager instance;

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
