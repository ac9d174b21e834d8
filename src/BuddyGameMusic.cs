/*
 * Plays a clip chosen by index from a list on this object's AudioSource, through a static
 * reference.
 */
using UnityEngine;

public class BuddyGameMusic : MonoBehaviour {
    public static BuddyGameMusic _instance;
    public AudioClip[] GameMusic;
    AudioSource audioMusic;
    // Use this for initialization
    void Awake()
    {
        _instance = this;
        audioMusic = GetComponent<AudioSource>();
    }
    // 切換場景音樂
    public void Music(int i)
    {
        audioMusic.clip = GameMusic[i];
        audioMusic.Play();
    }
}
