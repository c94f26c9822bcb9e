using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the GameObject "Canvas": shows and hides the popups of the scene.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public GameObject popUpMessage;
    public Text popUpMessageTitle;
    public Text popUpMessageText;

    public void ShowPopUpMenu(GameObject popUp)
    {
        popUp.SetActive(true);
    }

    public void ClosePopUpMenu(GameObject popUp)
    {
        popUp.SetActive(false);
    }

    public void ShowPopUpMessage(string title, string message)
    {
        popUpMessageTitle.text = title;
        popUpMessageText.text = message;
        ShowPopUpMenu(popUpMessage);
    }
}
