/*
 * Keeps one music object alive across scene loads and destroys any later duplicate on wake-up.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour {
    
    public static BGMusic instance;
	void Awake () {//防止物件被摧毀
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
	}
	
	
}
