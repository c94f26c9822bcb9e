/*
 * Bridges the Unity game and an Android native ad and content layer in both directions. Public
 * methods such as ShowBanner or ShowVideoReward call Java methods of the same name on the current
 * Android activity. Handlers such as BannerStatus, VideoRewardStatus and ReturnedValueFromServer
 * receive string replies, often in "message#id" form, and either log them or reshape scene UI and
 * unlock content. Banner height arrives in device pixels and is scaled to a 1080-pixel-tall
 * reference. It is kept in the static bannerHeight, which SetCMSBannerHeight and
 * AdjustUserInterface use to move scene panels clear of the banner. The component renames its
 * GameObject and survives scene loads, so one instance serves every scene.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Bilo da se nalazi prazan u hijerarhiji ili na kameri!
/// </summary>
public class AdsManager : MonoBehaviour {



    /// <summary>
    /// Cached reference behind Instance; it stays null until the getter first finds a component in
    /// the loaded scenes.
    /// </summary>
    private static AdsManager instance;
    public static AdsManager Instance
    {
        get
        {
            // The search runs only while the cache is empty, so later calls are cheap; if no
            // AdsManager exists the getter keeps returning null and searches again on each call.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
            }
            return instance;
        }
    }
    void Awake()
    {
        // Gives the GameObject the fixed name "AdsManager" whatever it was called in the
        // hierarchy, so messages sent by object name always find it.
        name = GetType().Name;
        // Keeps this object alive across scene changes, so banner state and the static fields
        // persist from one scene to the next.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Expects a whole-number pixel height; a non-numeric string makes Int32.Parse throw before any
    /// layout changes.
    /// </summary>
    public void SetCMSBannerHeight(string msg)
    {
       
        bannerHeight = getHeightFromMSG(msg);
        if (SceneManager.GetActiveScene().name == "table")
        {
            // This is the same RectTransform object that the next lines modify, not a copy, so
            // after the reset below its sizeDelta already holds the start size.
            RectTransform levelTransfrom = Camera.main.GetComponent<playSceneController>().level.GetComponent<RectTransform>();
            // Restoring the start size and position first means repeated calls shrink from the
            // original layout instead of piling one banner offset on top of another.
            Camera.main.GetComponent<playSceneController>().level.GetComponent<RectTransform>().sizeDelta = Camera.main.GetComponent<playSceneController>().sizeOfScrollonStart;
            Camera.main.GetComponent<playSceneController>().level.transform.position = Camera.main.GetComponent<playSceneController>().positionofScrollonStart;
            // Example: a start height of 1600 with a bannerHeight of 84 leaves 1516, keeping the
            // original width.
            Camera.main.GetComponent<playSceneController>().level.GetComponent<RectTransform>().sizeDelta = new Vector2(levelTransfrom.sizeDelta.x, levelTransfrom.sizeDelta.y - bannerHeight);
            // Moves the level down by the banner height so its top edge sits just below the
            // banner, e.g. y = -84.
            Camera.main.GetComponent<playSceneController>().level.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0 - bannerHeight);

        }
    }

    /// <summary>
    /// Slot number passed to ShowBanner when BannerStatus reports a ready banner.
    /// </summary>
    public static int ID_Banner = 1;
    /// <summary>
    /// Set by SetStartInterstitialAvailability from the native count of start interstitials.
    /// </summary>
    public static bool startInterstitialReady = false;
    public static int ID_NextInterstitial = 2;
    public static int ID_VideoReward = 3;
    private string optionID;
    private string fieldID;
    public static bool CMSinitialized = false;
    public static bool wbBannerShown;
    public static GameObject itemToUnlock;
    /// <summary>
    /// Converts a native pixel height into units of a 1080-pixel-tall reference screen. Example:
    /// "150" on a 1920-pixel-high screen gives 150 × 0.5625 = 84.375, which the int cast truncates
    /// to 84; on a 2160-pixel screen it gives 75.
    /// </summary>
    private int getHeightFromMSG(string msg)
    {
        Debug.Log("Banner height: " + msg);
        // Throws FormatException for non-numeric input and OverflowException for values beyond the
        // int range; callers do not catch either.
        int height = Int32.Parse(msg);
        float heightOfTheScreen = Screen.height;
        Debug.Log("Banner Screen height: "+ heightOfTheScreen);
        Debug.Log("Banner Screen height ratio: " + 1080f / heightOfTheScreen);
        height = (int)(height * (1080f / heightOfTheScreen));
        Debug.Log("Banner height new: " + height);
        return height;
    }
    //FROM JAVA:
    private void OnCMSReady(string msg)
    {


        // Only logs the outcome: "true" means the native content system is ready, "false" means it
        // is not, and anything else is reported as a malformed message.
        switch (msg)
        {
            case "true":

                {
                    Debug.Log("CMS je inicijalizovan :)");

                    break;
                }
            case "false":

                {
                    Debug.Log("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
                    break;
                }
            default:

                {
                    Debug.Log("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
                    break;
                }
        }


    }

    private void ShowMessage(string msg)
    {
        Debug.Log("showMessage " + msg);
    }

    /// <summary>
    /// Expects "value#optionID#fieldID". A value that itself contains '#' is split as well, which
    /// shifts the IDs into the wrong parts.
    /// </summary>
    private void ReturnedValueFromServer(string msg)
    {
        string[] parts = msg.Split(new char[] { '#' });

        string serverValue = parts[0];
        string serverOptionID = parts[1];
        string serverFieldID = parts[2];
        // Only option "10" with field "83" is recognised; the value is logged and nothing else is
        // stored.
        switch (serverOptionID)
        {
            case "10": // test app kategorija
                {
                    switch (serverFieldID)
                    {
                        case "83": //polje sa URL-om
                            {
                                Debug.Log("Procitana vrednost sa servera je: " + serverValue
                                 + " , za optionID: " + serverOptionID + " , za fieldID: " + serverFieldID);
                                break;
                            }//end 83
                        default:

                            {
                                Debug.Log("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
                                break;
                            }

                    }
                    break;
                }//end case 10
            default:
                {
                    Debug.Log("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
                    break;
                }


        }
    }

    private void BannerStatus(string message)
    {


        // Called by the native side with "Ready" or "NotReady" to report banner availability.
        switch (message)
        {
            case "Ready":

                {
                    //DISPLAY THE BANNER
                if (!PlayerPrefs.HasKey("RemoveAds") || PlayerPrefs.GetString("RemoveAds") != "true")
                    {
                        // The banner is shown automatically only in the "table" scene and only
                        // while the RemoveAds preference is absent or not "true"; bannerReady
                        // becomes true whether or not it is shown.
                        if (SceneManager.GetActiveScene().name == "table")
                        {
                            ShowBanner(ID_Banner);
                        }
                    }
                    bannerReady = true;
                    Debug.Log("BANNER READY" +GlobalVariables.removeAds);
                    break;
                }
            case "NotReady":

                {
                    //BANNER NOT AVAILABLE MESSAGE
                    Debug.Log("BANNER UNAVAILABLE");
                    bannerReady = false;
                    // Hides any visible banner, then passes "0" so AdjustUserInterface sets
                    // bannerHeight to 0 and returns the panels to the top of the screen.
                    HideBanner();
                    AdjustUserInterface("0");
                    break;
                }
            default:

                {
                    Debug.Log("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
                    break;
                }
        }
    }

    /// <summary>
    /// An empty msg keeps the stored bannerHeight, which lets a scene reapply the last known offset
    /// without a new height from the native side.
    /// </summary>
    public void AdjustUserInterface(string msg)
    {
        // Any other value goes through getHeightFromMSG, so it must be an integer string or this
        // throws.
        if (msg != string.Empty) { bannerHeight = getHeightFromMSG(msg); }
        Debug.Log("Banner height: " + bannerHeight);
        // Applies the offset only in the "Decoration", "DressUp" and "Hidden" scenes; other scenes
        // are left unchanged. GameObject.Find needs these exact hierarchy paths and returns null
        // if one is missing.
        if (Application.loadedLevelName == "Decoration")
        {
            // A negative offsetMax.y lowers the panel's top edge by bannerHeight; this panel also
            // keeps a right offset of 155 while the others use 0.
            GameObject.Find("Canvas/ScrollHolder/AnimationHolder/ItemSelectionFishes").GetComponent<RectTransform>().offsetMax = new Vector2(155, 0 - bannerHeight);
            GameObject.Find("Canvas/ScrollHolder/AnimationHolder/ItemSelectionDecos").GetComponent<RectTransform>().offsetMax = new Vector2(0, 0 - bannerHeight);
        }
        else if (Application.loadedLevelName == "DressUp")
        {
            GameObject.Find("Canvas/MainMenu/AnimationHolder/CategoryHolder").GetComponent<RectTransform>().offsetMax = new Vector2(0, 0 - bannerHeight);
            GameObject.Find("Canvas/MainMenu/AnimationHolder/CategorySelectionHolder").GetComponent<RectTransform>().offsetMax = new Vector2(0, 0 - bannerHeight);
        }
        else if (Application.loadedLevelName == "Hidden")
        {
            GameObject.Find("Canvas/Main/UserInterface").GetComponent<RectTransform>().offsetMax = new Vector2(0, 0 - bannerHeight);
        }
    }

    /// <summary>
    /// Expects "message#id"; only id "3" is acted on, and a string with no '#' throws when parts[1]
    /// is read.
    /// </summary>
    public void VideoRewardStatus(string fullMessage)
    {

        string[] parts = fullMessage.Split(new char[] { '#' });

        string message = parts[0];
        string id = parts[1];
        switch (id)
        {
            case "3": //video reward

                {
                    switch (message)
                    {
                        case "Ready":

                            {

                                //DISPLAY THE VIDEO PLAY HERE
                                Debug.Log("VIDEO IS READY");
                                // A ready video opens the LevelSelect video pop-up through the
                                // Canvas MenuManager, so that pop-up must exist in the current
                                // scene.
                                GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(Camera.main.GetComponent<LevelSelect>().videoPopUp);
                                break;
                            }
                        case "NotReady":

                            {
                                //ERROR message
                                Debug.Log("VIDEO IS NOT READY");
                                GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage(string.Empty, "Video is currently unavailable,please try again later");
                                break;
                            }
                        case "Started":

                            {
                                Debug.Log("VIDEO AD STARTED");


                                break;
                            }
                        case "Ended":

                            {
                                Debug.Log("VIDEO AD ENDED");
                                break;
                            }
                        // Unlocks the puzzle the player asked to unlock with the video, both on
                        // the stored puzzle object and in its category's puzzleStories list, then
                        // queues the "table" scene with that puzzle.
                        case "Reward":

                            {
                                //SEND VIDEO REWARD - TO USER
                                Debug.Log("Dobio si nagradu");
                                GameManager.instance.puzzleClickedShowVideo.Videounlocked = true;
                                Debug.Log("Pogledan video");
                                GameManager.instance.PuzzleNextToLoad = GameManager.instance.puzzleClickedShowVideo;
                                GameManager.instance.lastLoadedScene = SceneManager.GetActiveScene().name;
                                GameManager.instance.nextToLoadScene = "table";
                                GameManager.instance.catForWatchingVideoScene.puzzleStories[GameManager.instance.indexForWacthingVideoScene].Videounlocked = true;
                                // Appends "#index" to the category's saved string, so each reward
                                // adds one more unlocked index, e.g. "#2" then "#2#5".
                                PlayerPrefs.SetString(GameManager.instance.catForWatchingVideoScene.name, PlayerPrefs.GetString(GameManager.instance.catForWatchingVideoScene.name) + "#" + GameManager.instance.indexForWacthingVideoScene);
                                // Writes the unlock to disk before the scene transition below
                                // starts.
                                PlayerPrefs.Save();
                                Debug.Log("OTKLJUCAN : " + GameManager.instance.indexForWacthingVideoScene);
                                PlayerPrefs.SetInt(GameManager.instance.catForWatchingVideoScene.name + "intUnlockedForVideoWatch", 0);
                                
                                // Runs last, after every GameManager field it needs has been set.
                                GameManager.instance.LoadTransitionThenNext();
                                break;
                            }
                        default:

                            {
                                Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + id);
                                break;
                            }

                    }
                    break;
                }//end case 3
            default:
                {
                    Debug.Log("Lose prosledjen ID " + id + " VideoADAlert-u");
                    break;
                }

        }
        // Runs after every message, whatever the id or text, so a banner never stays over the
        // video flow.
        HideBanner();



    }
    /// <summary>
    /// Shared by all banner-layout methods; it holds reference-scaled units when set through
    /// getHeightFromMSG and raw values when set through SetCMSBanerHeight.
    /// </summary>
    public static float bannerHeight;
    // JAVA CALLS TO UNITY
    public void SetCMSBanerHeight(string height)
    {
        
        // Takes the value as it arrives without the 1080 scaling, so until the next scaled update
        // bannerHeight is in device pixels rather than reference units.
        bannerHeight = (float)Convert.ToDouble(height);
        Debug.Log(bannerHeight);
    }
    public bool adLoaded;

    /// <summary>
    /// Expects "message#id" and only logs whether the ad with that id is ready.
    /// </summary>
    private void ADstatus(string fullMessage)
    {

        
        string[] parts = fullMessage.Split(new char[] { '#' });

        string message = parts[0];
        string id = parts[1];

        switch (message)
        {
            case "Ready":

                {
                    //YOUR AD WITH ID id IS READY
                    Debug.Log("AD WITH ID: " + id + " IS READY");
                    break;
                }
            case "NotReady":

                {
                    //YOUR AD WITH ID id IS NOT READY
                    Debug.Log("AD WITH ID: " + id + " IS NOT READY");
                    break;
                }
            default:

                {
                    Debug.Log("GRESKA. Lose prosledjena poruka f-ji ADstatus");
                    break;
                }
        }
    }

    private void OnFullScreenADdisplayed(string ID) //no more in use since 2.2.8
    {
    }
    public static bool bannerReady = false;

    /// <summary>
    /// Same "message#id" format as ADstatus; the result is only logged and no state changes.
    /// </summary>
    private void InterstitialStatus(string fullMessage)
    {
        string[] parts = fullMessage.Split(new char[] { '#' });

        string message = parts[0];
        string id = parts[1];

        switch (message)
        {
            case "Ready":

                {
                    //YOUR ADS WITH ID id  IS READY
                    Debug.Log("INTERSTITIAL/VIDEO WITH ID: " + id + " IS READY");
                    break;
                }
            case "NotReady":

                {
                    //YOUR ADS WITH ID id YOU REQUESTED NOT READY
                    Debug.Log("INTERSTITIAL/VIDEO WITH ID: " + id + " NOT READY");
                    break;
                }
            default:

                {
                    Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
                    break;
                }
        }
    }

    /// <summary>
    /// Same "message#id" format, logged only; its fallback log line carries the InterstitialStatus
    /// name.
    /// </summary>
    private void StickeeStatus(string fullMessage)
    {


        string[] parts = fullMessage.Split(new char[] { '#' });

        string message = parts[0];
        string id = parts[1];

        switch (message)
        {
            case "Ready":

                {
                    //YOUR ADS WITH ID id  IS READY
                    Debug.Log("Stickee WITH ID: " + id + " IS READY");
                    break;
                }
            case "NotReady":

                {
                    //YOUR ADS WITH ID id YOU REQUESTED NOT READY
                    Debug.Log("Stickee WITH ID: " + id + " NOT READY");
                    break;
                }
            default:

                {
                    Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
                    break;
                }
        }
    }

    private void CurrentTime(string date)
    {
        Debug.Log("Trenutno vreme na serveru je: " + date);
    }

    // MESSAGES TO UNITY:
    public void IsBannerAvailable(int ID)
    {
        try
        {
            // Gets the running activity from UnityPlayer; both Java references are released when
            // the using blocks end.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Calls the Java method of the same name with the ID as a string, e.g. 1 becomes
                // "1".
                jo.Call("IsBannerAvailable", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android! from IsBannerAvailable");
        }
    }

    /// <summary>
    /// ID_Banner (1) is the value passed from BannerStatus.
    /// </summary>
    public void ShowBanner(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowBanner", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android! from ShowBanner");
        }
    }

    /// <summary>
    /// BannerStatus and VideoRewardStatus both call this; like the other bridge calls, a failure is
    /// only logged.
    /// </summary>
    public void HideBanner()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("HideBanner");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsInterstitialAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("IsInterstitialAvailable", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowInterstitial", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
    public void ShowStartInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowStartInterstitial", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowExitInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowExitInterstitial", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsVideoRewardAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("IsVideoRewardAvailable", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// Starts the native video; its progress and reward arrive later through VideoRewardStatus.
    /// </summary>
    public void ShowVideoReward(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowVideoReward", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowStickeeAds(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowStickeeAds", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsStickeeAdsAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("IsStickeeAdsAvailable", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void GetCurrentTimeFromServer()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("GetCurrentTimeFromServer");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// Both IDs go to Java as strings; the reply comes back through ReturnedValueFromServer.
    /// </summary>
    public void GetValueFromServer(int serverOptionID, int serverFieldID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getValueFromServer", serverOptionID.ToString(), serverFieldID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
    /// <summary>
    /// Uses the IDs stored by SetOptionIDByButton and SetFieldIDByButton, so both must be called
    /// first. If either is still null, the ToString call throws inside the try and only the error
    /// is logged.
    /// </summary>
    public void GetValueFromServerByButton()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getValueFromServer", optionID.ToString(), fieldID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// Stores the option ID as a string for GetValueFromServerByButton.
    /// </summary>
    public void SetOptionIDByButton(int option_ID)
    {
        optionID = option_ID.ToString();
    }

    public void SetFieldIDByButton(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    public void BannerShowned(string msg)
    {
    }

    public void IsADreadyForActionForID(int ID)
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("IsADreadyForActionForID", ID.ToString());
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }
    /// <summary>
    /// In the "table" scene the play scene is unfocused before the native loading screen is
    /// requested.
    /// </summary>
    public void CMSLoadingStarted()
    {
        if (SceneManager.GetActiveScene().name == "table")
        {
            Debug.Log("PAUSE");
            Camera.main.GetComponent<playSceneController>().UnFocused();
        }
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CMSLoadingStarted");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }

    }

    public void CMSLoadingHidden()
    {

        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CMSLoadingHidden");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// The message text is ignored; this only forwards to the FakeLoading singleton.
    /// </summary>
    public void HideFakeLoadingCallback(string message)
    {
        FakeLoading.Instance.SetShowFakeLoading();

    }

    /// <summary>
    /// Any positive count marks the start interstitial as ready; zero or a negative count clears
    /// it. Example: "2" gives true and "0" gives false. Non-numeric text throws FormatException.
    /// </summary>
    public void SetStartInterstitialAvailability(string message)
    {
        if (Int32.Parse(message) > 0)
        {
            startInterstitialReady = true;
        }
        else
            startInterstitialReady = false;
    }

    public void StartInterstitialBeforeSplashFinished()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("StartInterstitialBeforeSplashFinished");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// The message text is ignored; only the adLoaded flag changes.
    /// </summary>
    public void HandleOnAdLoaded(string message)
    {
        adLoaded = true;
    }
    public void HandleOnAdFailedToLoad(string message)
    {
    }
    public void HandleOnAdClosed(string message)
    {
    }

    /// <summary>
    /// Tells the native side the app has finished starting; as with the other calls, failures are
    /// only logged.
    /// </summary>
    public void AppStartFinished()
    {
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AppStartFinished");
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

}
