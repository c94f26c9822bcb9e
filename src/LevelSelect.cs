using UnityEngine;

/// <summary>
/// On the main camera of "Categories".
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public GameObject videoPopUp;

    /// <summary>
    /// The tap on a locked puzzle: it is kept for AdsManager.VideoRewardStatus, which unlocks it on "Reward#3",
    /// and the native side is asked whether a video is ready.
    /// </summary>
    public void LockedPuzzleClicked(Category category, int index)
    {
        GameManager.instance.catForWatchingVideoScene = category;
        GameManager.instance.indexForWacthingVideoScene = index;
        GameManager.instance.puzzleClickedShowVideo = category.puzzleStories[index];
        AdsManager.Instance.IsVideoRewardAvailable(AdsManager.ID_VideoReward);
    }
}
