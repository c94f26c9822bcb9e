using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes: the puzzle data and what the next scene is to show.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Data Mydata;
    public Puzzle PuzzleNextToLoad;
    public Puzzle puzzleClickedShowVideo;
    public Category catForWatchingVideoScene;
    public int indexForWacthingVideoScene;
    public string lastLoadedScene;
    public string nextToLoadScene;
    public bool unlockedAll;
    public GameObject transition;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadTransitionThenNext()
    {
        transition.SetActive(true);
        SceneManager.LoadScene(nextToLoadScene);
    }

    public void HideTransition()
    {
        transition.SetActive(false);
    }
}
