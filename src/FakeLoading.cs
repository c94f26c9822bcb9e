using UnityEngine;

/// <summary>
/// In "Splash": the loading screen that covers the game until the native side sends HideFakeLoadingCallback.
/// </summary>
public class FakeLoading : MonoBehaviour
{
    public static bool showFakeLoading;

    private static FakeLoading instance;
    public static FakeLoading Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(FakeLoading)) as FakeLoading;
            }
            return instance;
        }
    }

    public GameObject loadingScreen;

    void Start()
    {
        if (showFakeLoading)
        {
            loadingScreen.SetActive(true);
        }
    }

    public void SetShowFakeLoading()
    {
        showFakeLoading = false;
        loadingScreen.SetActive(false);
    }
}
