/*
 * Checks the rules and error paths under the features in JobTests, from the same GameTest launch.
 * It covers collider sizes for a second puzzle, drops outside an outline, repeated and prefix-like
 * win records, Escape over the win popup, the banner after ads are removed, how a pause affects a
 * loaded ad, and malformed native messages throwing parse exceptions.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TheColliderRuleHoldsOnTheOtherAxisToo()
    {
        // Parts of 400 x 300 and 450 x 500: with the table test, every case of the rule on both axes.
        GameManager.instance.PuzzleNextToLoad = GameManager.instance.Mydata.categories[0].puzzleStories[1];
        // The second puzzle of the first category is chosen before loading, so its parts of 400 ×
        // 300 and 450 × 500 must give colliders of 240 × 150 and 225 × 200.
        Load("table");
        Vector2 first = Child(Controller.table, "Part(Clone)1").GetComponent<BoxCollider2D>().size;
        Vector2 second = Child(Controller.table, "Part(Clone)2").GetComponent<BoxCollider2D>().size;
        Assert.Equal((240f, 150f, 225f, 200f), (first.x, first.y, second.x, second.y));
    }

    [Fact]
    public void APieceDroppedOutsideItsOutlineGoesBackAndAPlacedOneStays()
    {
        Load("table");
        // A drop at (-140, 300) is 110 right of the outline centre, past the half-width of 100, so
        // the piece returns to the scroll content at (0, 0) with both fields still empty.
        DragDrop piece = Drag("Part(Clone)1", -140, 300);
        Assert.Same(Controller.scrollContent, piece.transform.parent);
        Assert.Equal((0f, 0f), (piece.transform.localPosition.x, piece.transform.localPosition.y));
        Assert.Equal(2, Controller.numberOfEmptyFields);
        Drag("Part(Clone)1", -250, 300);
        // Once placed, the piece is locked: a further drag with no position must leave it on the
        // table with one field filled.
        piece.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData());
        piece.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
        Assert.Same(Controller.table, piece.transform.parent);
        Assert.Equal(1, Controller.numberOfEmptyFields);
    }

    [Fact]
    public void APuzzleWonTwiceIsRecordedOnce()
    {
        Load("table");
        // The second win of the same puzzle, with the counter reset to 0, must change neither the
        // record nor the counter.
        Send("Main Camera", "Win");
        Load("table");
        PlayerPrefs.SetInt("AnimalsintUnlockedForVideoWatch", 0);
        Send("Main Camera", "Win");
        Assert.Equal("#Animals0", PlayerPrefs.GetString("passedPuzzles"));
        Assert.Equal(0, PlayerPrefs.GetInt("AnimalsintUnlockedForVideoWatch"));
        // Puzzle 10 passed before does not count as puzzle 1.
        PlayerPrefs.SetString("passedPuzzles", "#Animals10");
        GameManager.instance.PuzzleNextToLoad = GameManager.instance.Mydata.categories[0].puzzleStories[1];
        Load("table");
        Send("Main Camera", "Win");
        // The new entry is appended after the existing text with its own '#'.
        Assert.Equal("#Animals10#Animals1", PlayerPrefs.GetString("passedPuzzles"));
    }

    [Fact]
    public void EscapeDoesNotOpenTheExitPopupOverTheWinPopup()
    {
        Load("table");
        // The win popup is forced on so that Escape must leave the exit popup closed.
        Controller.winPoupUp.SetActive(true);
        Press(KeyCode.Escape);
        Assert.False(Controller.exitpopup.activeSelf);
    }

    [Fact]
    public void TheBannerIsNotShownOnceAdsAreRemoved()
    {
        Load("table");
        // RemoveAds is set after loading and before the status arrives: Ready still sets
        // bannerReady, but ShowBanner is not called.
        PlayerPrefs.SetString("RemoveAds", "true");
        Send("AdsManager", "BannerStatus", "Ready");
        Assert.Equal("", Calls);
        Assert.True(AdsManager.bannerReady);
    }

    [Fact]
    public void AResumeClearsOnlyAnAdNotYetShown()
    {
        Send("AdsManager", "HandleOnAdLoaded", "x");
        // An ad loaded while the intro is still running is cleared by a pause and resume. Once the
        // 8.5 s intro has ended with the ad waiting, a pause and resume keep adLoaded.
        PlayerLoop.Pause(true);
        Assert.True(AdsManager.Instance.adLoaded);
        PlayerLoop.Pause(false);
        Assert.False(AdsManager.Instance.adLoaded);
        Send("AdsManager", "HandleOnAdLoaded", "x");
        PlayerLoop.Run(8.5f);
        PlayerLoop.Pause(true);
        PlayerLoop.Pause(false);
        Assert.True(AdsManager.Instance.adLoaded);
    }

    [Fact]
    public void MalformedNativeMessagesThrow()
    {
        Load("table");
        // A server reply with too few '#' parts throws IndexOutOfRangeException, and non-numeric
        // heights or counts throw FormatException back through Send.
        Assert.Throws<IndexOutOfRangeException>(() => Send("AdsManager", "ReturnedValueFromServer", "a#10"));
        Assert.Throws<FormatException>(() => Send("AdsManager", "SetCMSBannerHeight", "abc"));
        Assert.Throws<FormatException>(() => Send("AdsManager", "SetStartInterstitialAvailability", "x"));
    }
}
