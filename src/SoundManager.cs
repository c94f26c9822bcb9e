/*
 * Holds the gameplay and menu music sources and plays or stops them on request. Instance finds the
 * first active SoundManager on first use and caches it, searching again once that one is
 * destroyed; Awake keeps the object through scene loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

    public AudioSource gameplayMusic;
    public AudioSource menuMusic;

    void Awake()
    {
        // Kept across scenes, so the music goes on between them.
        DontDestroyOnLoad(gameObject);
    }

    public void Play_GameplayMusic()
    {
        gameplayMusic.Play();
    }

    public void Stop_GameplayMusic()
    {
        gameplayMusic.Stop();
    }

    public void Stop_MenuMusic()
    {
        menuMusic.Stop();
    }
}
