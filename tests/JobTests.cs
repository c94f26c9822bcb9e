/*
 * Drives the game through the GameTest harness and checks each feature from start to finish: the
 * intro timer and its ad branches, the native ad callbacks that AdsManager receives by
 * SendMessage, the locked-puzzle video unlock, building and playing the table scene, and the win,
 * restart and escape handlers. Each test begins from the "Intro" launch done by the base
 * constructor, then steps the player loop by simulated seconds or single frames. Results are read
 * from scene objects, PlayerPrefs, the console text captured in output, and the Calls string that
 * records what reached the Android side. In several tests a message must be sent before the loop
 * runs for its effect to be checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, started as the player or the native side starts it.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void IntroWithoutAdFillsTheBarForEightSecondsThenLoadsSplash()
    {
        // After 4.2 s the bar is expected at 0.49 to 0.51, so about halfway, and nothing has
        // reached the native side yet; only the second 4.2 s run must complete the fill.
        Image bar = StartInterstitialIntro.Instance.progressBar;
        PlayerLoop.Run(4.2f);
        Assert.InRange(bar.fillAmount, 0.49f, 0.51f);
        Assert.Equal("", Calls);
        PlayerLoop.Run(4.2f);
        Assert.Equal(1f, bar.fillAmount);
        // When the fill completes, the native side must get CMSLoadingHidden, then
        // AppStartFinished, then CMSLoadingHidden again in exactly that order, and Splash opens
        // with the fake loading flag and screen on.
        Assert.Equal("CMSLoadingHidden() AppStartFinished() CMSLoadingHidden()", Calls);
        Assert.Equal("Splash", Scene);
        Assert.True(FakeLoading.showFakeLoading);
        Assert.True(FakeLoading.Instance.loadingScreen.activeSelf);
    }

    [Fact]
    public void SpeedUpAddsAStepEachFrameAndEndsTheWaitEarly()
    {
        Image bar = StartInterstitialIntro.Instance.progressBar;
        PlayerLoop.Run(0.3f);
        // SpeedUp is sent to the Intro object 0.3 s in. From then on, ten frames must raise the
        // fill by 0.16 to 0.18, about 0.017 a frame, and a further 1.2 s is enough to reach
        // Splash, well before the unaided fill would end.
        Send("Intro", "SpeedUp");
        float before = bar.fillAmount;
        PlayerLoop.Run(10 * PlayerLoop.FrameTime);
        Assert.InRange(bar.fillAmount - before, 0.16f, 0.18f);
        PlayerLoop.Run(1.2f);
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void IntroWithALoadedAdWaitsForTheNativeSideBeforeSplash()
    {
        // A loaded ad (any argument to HandleOnAdLoaded) changes the end of the intro. After the
        // full wait the black background shows and the scene stays on Intro with no native calls.
        // The scene changes only after the native side sends EnableFakeLoadingAndLoadSplash and
        // one more frame runs.
        Send("AdsManager", "HandleOnAdLoaded", "x");
        PlayerLoop.Run(8.5f);
        Assert.True(StartInterstitialIntro.Instance.blackBg.enabled);
        Assert.Equal("Intro", Scene);
        Assert.Equal("", Calls);
        Send("Intro", "EnableFakeLoadingAndLoadSplash");
        PlayerLoop.Frame();
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void HideFakeLoadingCallbackHidesTheLoadingScreen()
    {
        // The intro runs to the end first so that Splash has turned the loading screen on; the
        // callback must then clear both the screen and the static flag.
        PlayerLoop.Run(8.5f);
        Send("AdsManager", "HideFakeLoadingCallback", "x");
        Assert.False(FakeLoading.Instance.loadingScreen.activeSelf);
        Assert.False(FakeLoading.showFakeLoading);
    }

    [Fact]
    public void StartInterstitialAvailabilityFollowsTheCount()
    {
        // The argument is parsed as a count: "2" marks the start interstitial ready and "0" clears
        // it again; a non-numeric value throws, as RuleTests shows.
        Send("AdsManager", "SetStartInterstitialAvailability", "2");
        Assert.True(AdsManager.startInterstitialReady);
        Send("AdsManager", "SetStartInterstitialAvailability", "0");
        Assert.False(AdsManager.startInterstitialReady);
    }

    [Fact]
    public void WatchingAVideoUnlocksTheTappedPuzzleAndOpensIt()
    {
        Load("Categories");
        Category animals = GameManager.instance.Mydata.categories[0];
        // Tapping locked puzzle 1 of the first category asks the native side whether video reward
        // 3 is available. Replies come back as "status#id": NotReady#3 puts the unavailable text
        // in the popup, and Ready#3 opens the video popup.
        Camera.main.GetComponent<LevelSelect>().LockedPuzzleClicked(animals, 1);
        Assert.Equal("IsVideoRewardAvailable(3)", Calls);
        Send("AdsManager", "VideoRewardStatus", "NotReady#3");
        Assert.Equal("Video is currently unavailable,please try again later", GameObject.Find("Canvas/PopUpMessage/Message").GetComponent<Text>().text);
        Send("AdsManager", "VideoRewardStatus", "Ready#3");
        Assert.True(Camera.main.GetComponent<LevelSelect>().videoPopUp.activeSelf);
        Send("AdsManager", "ShowVideoReward", "3");
        // After Reward#3, the id that was asked for, the puzzle must be unlocked, saved as "#1"
        // under the category name, and the category's counter reset to 0. The table scene then
        // opens with its three pieces after a 0.1 s run.
        Send("AdsManager", "VideoRewardStatus", "Reward#5");
        Send("AdsManager", "VideoRewardStatus", "Reward#3");
        // The expected string fixes the exact order and count of native calls across the whole
        // exchange, including two HideBanner calls on each side of ShowVideoReward(3).
        Assert.Equal("IsVideoRewardAvailable(3) HideBanner() HideBanner() ShowVideoReward(3) HideBanner() HideBanner()", Calls);
        Assert.True(animals.puzzleStories[1].Videounlocked);
        Assert.Equal("#1", PlayerPrefs.GetString("Animals"));
        Assert.Equal(0, PlayerPrefs.GetInt("AnimalsintUnlockedForVideoWatch"));
        PlayerLoop.Run(0.1f);
        Assert.Equal("table", Scene);
        Assert.Equal(3, Controller.scrollContent.Cast<Transform>().Count());
    }

    [Fact]
    public void TableIsBuiltFromThePuzzle()
    {
        // SoundOn is set to 1 so that gameplay music is expected when the table loads.
        // LoadTransitionThenNext shows the transition at once; the table, built from
        // PuzzleNextToLoad, appears after a 0.1 s run.
        PlayerPrefs.SetInt("SoundOn", 1);
        GameManager.instance.nextToLoadScene = "table";
        GameManager.instance.LoadTransitionThenNext();
        Assert.True(GameManager.instance.transition.activeSelf);
        PlayerLoop.Run(0.1f);
        Puzzle puzzle = GameManager.instance.PuzzleNextToLoad;
        Assert.Same(puzzle.background, Controller.table.GetComponent<Image>().sprite);
        Assert.Same(puzzle.background, Controller.pozadina.GetComponent<Image>().sprite);
        Assert.Equal(2, Controller.scrollContent.Cast<Transform>().Count());
        RectTransform content = Controller.scrollContent.GetComponent<RectTransform>();
        // Scroll content height is (pieces + 1) × 175 + 50; for 2 pieces that is 3 × 175 + 50 =
        // 575, and it starts at y 0.
        Assert.Equal((2 + 1) * 175 + 50, content.sizeDelta.y);
        Assert.Equal(0, content.anchoredPosition.y);
        // Part 1 is 500 x 400 and part 2 is 300 x 450: every branch of the collider rule.
        RectTransform outline = Child(Controller.table, "Part(Clone)1").GetComponent<RectTransform>();
        // The outline for part 1 sits at (-250, 300) at its full 500 × 400 size, is drawn at half
        // alpha and carries no DragDrop, so it cannot be dragged.
        Assert.Equal((-250, 300, 500f, 400f), (outline.localPosition.x, outline.localPosition.y, outline.sizeDelta.x, outline.sizeDelta.y));
        Assert.Equal(0.5f, outline.GetComponent<Image>().color.a);
        Assert.Null(outline.GetComponent<DragDrop>());
        Vector2 box = outline.GetComponent<BoxCollider2D>().size;
        // Expected collider sizes: 500 × 400 gives 200 × 240, and 300 × 450 gives 150 × 225.
        Assert.Equal((200f, 240f), (box.x, box.y));
        box = Child(Controller.table, "Part(Clone)2").GetComponent<BoxCollider2D>().size;
        Assert.Equal((150f, 225f), (box.x, box.y));
        // Once the table is ready, the music must be playing on loop and the transition hidden
        // again.
        Assert.True(SoundManager.Instance.gameplayMusic.isPlaying && SoundManager.Instance.gameplayMusic.loop);
        Assert.False(GameManager.instance.transition.activeSelf);
    }

    [Fact]
    public void PlacingTheLastPieceShowsTheWinPopup()
    {
        Load("table");
        // The outline's box is 200 x 240 around (-250, 300).
        DragDrop piece = Drag("Part(Clone)1", -160, 410);
        Assert.True(piece.inposibleToMoveItAfterRightPlace);
        Assert.Equal((-250f, 300f), (piece.transform.localPosition.x, piece.transform.localPosition.y));
        Assert.Equal(1, Controller.numberOfEmptyFields);
        // After the last piece is placed, the win popup is still hidden at 0.5 s but shown by 0.7
        // s, so it appears after a delay between those times.
        Drag("Part(Clone)2", 250, 300);
        PlayerLoop.Run(0.5f);
        Assert.False(Controller.winPoupUp.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.True(Controller.winPoupUp.activeSelf);
    }

    [Fact]
    public void WinRecordsThePuzzleAndGoesBackToCategories()
    {
        Load("table");
        // Win on the camera appends "#Animals" plus puzzle index 0 to passedPuzzles, raises the
        // category counter to 1, hides the popup and stops the music; Categories opens one frame
        // later.
        Send("Main Camera", "Win");
        Assert.Equal("#Animals0", PlayerPrefs.GetString("passedPuzzles"));
        Assert.Equal(1, PlayerPrefs.GetInt("AnimalsintUnlockedForVideoWatch"));
        Assert.False(Controller.winPoupUp.activeSelf);
        Assert.False(SoundManager.Instance.gameplayMusic.isPlaying);
        PlayerLoop.Frame();
        Assert.Equal("Categories", Scene);
    }

    [Fact]
    public void RestartLoadsTheSamePuzzleAgain()
    {
        Load("table");
        Puzzle puzzle = GameManager.instance.PuzzleNextToLoad;
        // Restart must load the table a second time, so the console shows "[Scene] table" twice.
        // The same Puzzle object stays in PuzzleNextToLoad, and two pieces are built again, not
        // four.
        Send("Main Camera", "Restart");
        PlayerLoop.Run(0.1f);
        Assert.Equal(2, output.ToString().Split("[Scene] table").Length - 1);
        Assert.Equal("table", Scene);
        Assert.Same(puzzle, GameManager.instance.PuzzleNextToLoad);
        Assert.Equal(2, Controller.scrollContent.Cast<Transform>().Count());
    }

    [Fact]
    public void EscapeTogglesTheExitPopupAtMostOnceASecond()
    {
        Load("table");
        // The first Escape opens the exit popup. A second press right after leaves it open, and a
        // press after 1 s closes it.
        Press(KeyCode.Escape);
        Assert.True(Controller.exitpopup.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(Controller.exitpopup.activeSelf);
        PlayerLoop.Run(1f);
        Press(KeyCode.Escape);
        Assert.False(Controller.exitpopup.activeSelf);
    }

    [Fact]
    public void BannerMessagesShowHideAndMakeRoomForTheBanner()
    {
        Load("table");
        // BannerStatus Ready sets bannerReady and calls ShowBanner(1). Height "150" sent twice
        // must still give 84, not a doubled value. The level panel then shrinks from 1500 to 1416
        // and moves down by 84.
        Send("AdsManager", "BannerStatus", "Ready");
        Assert.True(AdsManager.bannerReady);
        Send("AdsManager", "SetCMSBannerHeight", "150");
        Send("AdsManager", "SetCMSBannerHeight", "150");
        Assert.Equal(84, AdsManager.bannerHeight);
        RectTransform level = Controller.level.GetComponent<RectTransform>();
        Assert.Equal((1080f, 1500f - 84), (level.sizeDelta.x, level.sizeDelta.y));
        Assert.Equal((0f, -84f), (level.anchoredPosition.x, level.anchoredPosition.y));
        // NotReady calls HideBanner, clears bannerReady and resets the height to 0. The
        // differently spelled SetCMSBanerHeight stores its value unchanged, so 12.5 stays 12.5.
        Send("AdsManager", "BannerStatus", "NotReady");
        Assert.Equal("ShowBanner(1) HideBanner()", Calls);
        Assert.False(AdsManager.bannerReady);
        Assert.Equal(0, AdsManager.bannerHeight);
        Send("AdsManager", "SetCMSBanerHeight", "12.5");
        Assert.Equal(12.5f, AdsManager.bannerHeight);
    }

    [Fact]
    public void AdjustUserInterfacePullsThePanelsBelowTheBanner()
    {
        // A Decoration scene is registered holding a canvas with the two item-selection panels
        // under ScrollHolder/AnimationHolder, the paths that AdjustUserInterface looks up by name.
        PlayerLoop.RegisterScene("Decoration", () =>
        {
            GameObject holder = Scenes.Child(Scenes.Child(new GameObject("Canvas"), "ScrollHolder"), "AnimationHolder");
            Scenes.Child(holder, "ItemSelectionFishes");
            Scenes.Child(holder, "ItemSelectionDecos");
        });
        Load("Decoration");
        // With "150", the top offset of both panels becomes -84 and the fishes panel also gets a
        // right offset of 155. An empty argument uses the stored bannerHeight instead, here 40,
        // giving -40.
        Send("AdsManager", "AdjustUserInterface", "150");
        RectTransform fishes = GameObject.Find("Canvas/ScrollHolder/AnimationHolder/ItemSelectionFishes").GetComponent<RectTransform>();
        RectTransform decos = GameObject.Find("Canvas/ScrollHolder/AnimationHolder/ItemSelectionDecos").GetComponent<RectTransform>();
        Assert.Equal((155f, -84f, 0f, -84f), (fishes.offsetMax.x, fishes.offsetMax.y, decos.offsetMax.x, decos.offsetMax.y));
        Send("AdsManager", "SetCMSBanerHeight", "40");
        Send("AdsManager", "AdjustUserInterface", "");
        Assert.Equal(-40f, fishes.offsetMax.y);
    }

    [Fact]
    public void AdLoadingScreenEndsADragAndReachesTheNativeSide()
    {
        Load("table");
        // A drag is left open with no drop. CMSLoadingStarted must end it, returning the piece to
        // the scroll content with no field filled, and still forward the call to the native side.
        DragDrop piece = Drag("Part(Clone)1", 100, 100, drop: false);
        Send("AdsManager", "CMSLoadingStarted");
        Assert.Same(Controller.scrollContent, piece.transform.parent);
        Assert.Equal(2, Controller.numberOfEmptyFields);
        AdsManager.Instance.CMSLoadingHidden();
        AdsManager.Instance.AppStartFinished();
        AdsManager.Instance.StartInterstitialBeforeSplashFinished();
        Assert.Equal("CMSLoadingStarted() CMSLoadingHidden() AppStartFinished() StartInterstitialBeforeSplashFinished()", Calls);
    }

    [Fact]
    public void AdRequestsReachTheNativeSideWithTheId()
    {
        // Each request forwards to the native side under its own name with the id as its argument;
        // HideBanner takes none.
        AdsManager ads = AdsManager.Instance;
        ads.IsBannerAvailable(1);
        ads.ShowBanner(1);
        ads.HideBanner();
        ads.IsInterstitialAvailable(2);
        ads.ShowInterstitial(2);
        ads.ShowStartInterstitial(2);
        ads.ShowExitInterstitial(2);
        ads.IsVideoRewardAvailable(3);
        ads.ShowVideoReward(3);
        ads.ShowStickeeAds(4);
        ads.IsStickeeAdsAvailable(4);
        ads.IsADreadyForActionForID(5);
        Assert.Equal("IsBannerAvailable(1) ShowBanner(1) HideBanner() IsInterstitialAvailable(2) ShowInterstitial(2) ShowStartInterstitial(2) "
            + "ShowExitInterstitial(2) IsVideoRewardAvailable(3) ShowVideoReward(3) ShowStickeeAds(4) IsStickeeAdsAvailable(4) IsADreadyForActionForID(5)", Calls);
    }

    [Fact]
    public void ServerValuesAreAskedForAndLogged()
    {
        AdsManager ads = AdsManager.Instance;
        // With no option or field id set, the button call only logs an error. After both are set
        // by button to 10 and 83, it forwards the same pair that GetValueFromServer(10, 83) sent.
        ads.GetValueFromServerByButton();
        Assert.Contains("Error Contacting Android!", output.ToString());
        ads.GetValueFromServer(10, 83);
        Send("AdsManager", "SetOptionIDByButton", "10");
        Send("AdsManager", "SetFieldIDByButton", "83");
        ads.GetValueFromServerByButton();
        ads.GetCurrentTimeFromServer();
        Assert.Equal("getValueFromServer(10, 83) getValueFromServer(10, 83) GetCurrentTimeFromServer()", Calls);
        // Replies are "value#optionID#fieldID" and are checked against the stored 10 and 83: "#84"
        // logs the field-id message and "#11" the option-id message.
        Send("AdsManager", "ReturnedValueFromServer", "x#10#83");
        Assert.Contains("Procitana vrednost sa servera je: x , za optionID: 10 , za fieldID: 83", output.ToString());
        Send("AdsManager", "ReturnedValueFromServer", "x#10#84");
        Assert.Contains("Lose prosledjena field_ID", output.ToString());
        Send("AdsManager", "ReturnedValueFromServer", "x#11#83");
        Assert.Contains("Lose prosledjena option_ID", output.ToString());
        Send("AdsManager", "CurrentTime", "2026-12-13");
        Assert.Contains("Trenutno vreme na serveru je: 2026-12-13", output.ToString());
    }

    [Fact]
    public void NativeStatusMessagesAreLogged()
    {
        // OnCMSReady accepts "true" and "false" and logs a bad-message line for anything else.
        // Status messages take "status#id", and HandleOnAdLoaded sets adLoaded.
        Send("AdsManager", "OnCMSReady", "true");
        Send("AdsManager", "OnCMSReady", "false");
        Send("AdsManager", "OnCMSReady", "maybe");
        Send("AdsManager", "ShowMessage", "hi");
        Send("AdsManager", "ADstatus", "Ready#2");
        Send("AdsManager", "InterstitialStatus", "NotReady#2");
        Send("AdsManager", "StickeeStatus", "Other#2");
        Send("AdsManager", "HandleOnAdLoaded", "x");
        string log = output.ToString();
        Assert.Contains("CMS je inicijalizovan :)", log);
        Assert.Contains("CMS jos uvek nije inicijalizovan!", log);
        Assert.Contains("Lose prosledjena poruka f-ji OnCMSReady", log);
        Assert.Contains("showMessage hi", log);
        Assert.Contains("AD WITH ID: 2 IS READY", log);
        Assert.Contains("INTERSTITIAL/VIDEO WITH ID: 2 NOT READY", log);
        Assert.Contains("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus", log);
        Assert.True(AdsManager.Instance.adLoaded);
    }
}
