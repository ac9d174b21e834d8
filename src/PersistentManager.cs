using UnityEngine;

/// <summary>
/// A manager that keeps its one instance across scenes, as BGMusic does: a second copy is dropped.
/// </summary>
public class PersistentManager<T> : MonoBehaviour where T : PersistentManager<T>
{
    public static T instance;

    void Awake()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = (T)this;
        }
    }
}
