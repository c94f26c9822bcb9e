/*
 * Runs one puzzle round. Start reads the puzzle chosen in GameManager and sets the backgrounds,
 * then after a frame LoadSceneFromData builds parts from one prefab into a scroll list and as
 * tinted fixed targets on the table, setting numberOfEmptyFields to the puzzle's part count. Each
 * CountEmptyFields call lowers that count, and reaching zero shows the win popup after a short
 * delay. Win records the puzzle in PlayerPrefs and moves to the Categories scene, while Restart
 * moves to the Table scene. FixedUpdate toggles an exit popup on Escape, with a one-second lockout
 * between toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playSceneController : MonoBehaviour
{

    public Transform scrollContent;
    public Transform scroll;
    public Transform table;
    public GameObject puzzlePartPrefab;
    public Color colorForTableParts;
    /// <summary>
    /// Unfilled places left in the puzzle: set from numOfPuzzleParts on load, lowered by
    /// CountEmptyFields, and the win popup starts at zero.
    /// </summary>
    public int numberOfEmptyFields;

    public GameObject winPoupUp;
    public GameObject interstatial;
    public GameObject exitpopup;

    /// <summary>
    /// True while the exit popup opened by the Escape handler is showing.
    /// </summary>
    private bool popupactivated;

    /// <summary>
    /// Debounce flag that is set when Escape toggles the popup and cleared by waitforsec one second
    /// later, so a held key does not toggle on every fixed step.
    /// </summary>
    private bool pressed;
    
    public GameObject level;

    /// <summary>
    /// Captured in Start; savePuzzleinPrefs reads its category and index.
    /// </summary>
    Puzzle loadedPuzle;

    public GameObject pozadina;
    public GameObject topyt;

    public bool bannerHeightChangedScroll;
    /// <summary>
    /// Size and world position of level, recorded at the start of Start.
    /// </summary>
    public Vector3 sizeOfScrollonStart;
    public Vector3 positionofScrollonStart;


    
    public void CountEmptyFields()
    {
        // The guard keeps the count from going below zero.
        if (numberOfEmptyFields > 0)
        {
            numberOfEmptyFields--;
        }
        if (numberOfEmptyFields == 0)
        {
            Debug.Log("Pobeda");
             StartCoroutine(WaitThenShowWinPopUp());
        }
    }

    IEnumerator WaitThenShowWinPopUp()
    {
        // Delays the popup by 0.6 seconds after the count reaches zero.
        yield return new WaitForSeconds(0.6f);
        winPoupUp.active = true;
        // The popup is activated first and then handed to the MenuManager on the object named
        // Canvas.
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(winPoupUp);
    }

    public void savePuzzleinPrefs()
    {
        // Entries are stored as "#" plus the category name and index, each checked as a whole entry.
        if (!(PlayerPrefs.GetString("passedPuzzles") + "#").Contains("#" + loadedPuzle.categoryEnum.ToString() + loadedPuzle.index + "#"))
        {
            // Example: if the stored value is "#Animals3" and the same puzzle is won again, the
            // check looks for "#Animals3#" in "#Animals3#" and finds it, so nothing is appended
            // twice.
            PlayerPrefs.SetString("passedPuzzles", PlayerPrefs.GetString("passedPuzzles") + "#" + loadedPuzle.categoryEnum.ToString() + loadedPuzle.index);
            // A per-category flag whose key is the category name plus a fixed suffix, set only
            // when the puzzle is first recorded.
            PlayerPrefs.SetInt(loadedPuzle.categoryEnum.ToString() + "intUnlockedForVideoWatch", 1);
            Debug.Log("UNLOCKING");
        }
    }

    public void LoadSceneFromData(Puzzle p)
    {
        GameManager.instance.lastLoadedScene = SceneManager.GetActiveScene().name;
        numberOfEmptyFields = p.numOfPuzzleParts;
        int k= 1;
        table.GetComponent<Image>().sprite = p.background;

        // Scroll parts get a running name suffix starting at 1.
        foreach (puzzlePart pp in p.puzzlePartsInScrollView)
        {
            GameObject go = Instantiate(puzzlePartPrefab);
            go.GetComponent<Image>().sprite = pp.partImage;
            go.name = go.name + k;
            // Passing false keeps the prefab's local layout instead of its world position.
            go.transform.SetParent(scrollContent, false);
            go.GetComponent<Image>().preserveAspect = true;
            k++;
        }
        // k ends one past the part count, so the height is (count+1)*175+50; for example, four
        // parts give 5*175+50 = 925.
        scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(scrollContent.GetComponent<RectTransform>().sizeDelta.x, k*175+50);
        // Setting y to 0 shows the list from its start.
        scrollContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(scrollContent.GetComponent<RectTransform>().anchoredPosition.x, 0);
        k = 1;
        foreach (puzzlePart pp in p.puzzlePartsOnTable)
        {
            Debug.Log("X: " + pp.x + " Y: " + pp.y);
            // Table parts use a trigger collider and centred anchors and pivot, so pp.x and pp.y
            // are offsets from the table's centre.
            GameObject go = Instantiate(puzzlePartPrefab, table);
            go.GetComponent<Image>().preserveAspect = true;
            
            go.GetComponent<BoxCollider2D>().isTrigger = true;

            go.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            go.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            go.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            go.transform.localPosition = new Vector3(pp.x, pp.y, 0);
            go.name = go.name + k;
            go.GetComponent<Image>().sprite = pp.partImage;
            // Tints the fixed targets so they look different from the scroll parts.
            go.GetComponent<Image>().color = colorForTableParts;
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(pp.width, pp.height);
            go.GetComponent<RectTransform>().localScale= new Vector3(1,1,1);
            // Removing DragDrop keeps the table targets from being moved.
            Destroy(go.GetComponent<DragDrop>());
            k++;
            // Destroy takes effect only at the end of the frame, so this lookup still returns the
            // component being removed.
            go.GetComponent<DragDrop>().inposibleToMoveItAfterRightPlace = true;

            float valuex=0;
            float valuey=0;

            // Collider width depends on image width: above 450 it is 2/5 (500 gives 200), between
            // 350 and 450 it is 3/5 (400 gives 240), and otherwise it is 1/2 (300 gives 150). A
            // width of exactly 450 takes the last branch.
            if (go.GetComponent<RectTransform>().sizeDelta.x > 450)
            {
                 valuex= (go.GetComponent<RectTransform>().sizeDelta.x/5)*2;
            }
            else if (go.GetComponent<RectTransform>().sizeDelta.x > 350 && go.GetComponent<RectTransform>().sizeDelta.x < 450)
            {
                valuex = (go.GetComponent<RectTransform>().sizeDelta.x / 5) * 3;
            }
            else
            {
                valuex = (go.GetComponent<RectTransform>().sizeDelta.x / 2) ;
            }

            // Height follows the same rule as width.
            if (go.GetComponent<RectTransform>().sizeDelta.y > 450)
            {
                valuey = (go.GetComponent<RectTransform>().sizeDelta.y / 5) * 2;
            }
            else if (go.GetComponent<RectTransform>().sizeDelta.y > 350 && go.GetComponent<RectTransform>().sizeDelta.y < 450)
            {
                valuey = (go.GetComponent<RectTransform>().sizeDelta.y / 5) * 3;
            }
            else
            {
                valuey = (go.GetComponent<RectTransform>().sizeDelta.y / 2);
            }
            
            // The collider stays centred on the image and smaller than it.
            go.GetComponent<BoxCollider2D>().size = new Vector2(valuex, valuey);
        }

        GameManager.instance.lastLoadedScene = SceneManager.GetActiveScene().name;
        SoundManager.Instance.Play_GameplayMusic();
        SoundManager.Instance.Stop_MenuMusic();
    }

    IEnumerator Start()
    {
        sizeOfScrollonStart = level.GetComponent<RectTransform>().sizeDelta;
        positionofScrollonStart = level.transform.position;

        GameManager.instance.HideTransition();
        pozadina.GetComponent<Image>().sprite = GameManager.instance.PuzzleNextToLoad.background;
        table.gameObject.GetComponent<Image>().enabled = true;

        loadedPuzle = GameManager.instance.PuzzleNextToLoad;

        // Parts are built only after the first frame has ended.
        yield return new WaitForEndOfFrame();
        LoadSceneFromData(GameManager.instance.PuzzleNextToLoad);
        
        
        yield return new WaitForEndOfFrame();

        
        // Gameplay music is restarted and set to loop only if either the MusicOn or the SoundOn
        // preference is 1.
        if (PlayerPrefs.GetInt("MusicOn") == 1 || PlayerPrefs.GetInt("SoundOn") == 1) 
        {
            SoundManager.Instance.Stop_MenuMusic();
            SoundManager.Instance.Play_GameplayMusic();
            SoundManager.Instance.gameplayMusic.loop = true;
        }

        if(!GameManager.instance.unlockedAll)
        {
        }

       
    }

    public void Win()
    {
        // Hides the popup before saving progress and leaving the scene.
        winPoupUp.active = false;
        savePuzzleinPrefs();
        Data d = GameManager.instance.Mydata;
        Puzzle loaded = GameManager.instance.PuzzleNextToLoad;
        Debug.Log("Win poceo  INDEX OVE PUZLE JE: "+loaded.index);
        // Only a category whose name equals the puzzle's enum string starts the transition; if no
        // name matches, the scene stays. The value sledeci is only logged.
        foreach(Category cat in d.categories)
        {
            Debug.Log(cat.name+"  "+ loaded.categoryEnum.ToString());
            if (cat.name == loaded.categoryEnum.ToString())
            {
                Debug.Log("Za Category " +cat.name +" Sledeci je: ");
                int sledeci = cat.puzzleStories.IndexOf(loaded) + 1;
                Debug.Log("SLEDECI ZA LOAD JE: "+sledeci );
                SoundManager.Instance.Stop_GameplayMusic();
                GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(winPoupUp);
                GameManager.instance.nextToLoadScene = "Categories";
                GameManager.instance.LoadTransitionThenNext();

            }
        }
    }
    void FixedUpdate()
    {
        // GetKey is true on every fixed step while the key is held, so pressed is what stops
        // repeated toggles.
        if (Input.GetKey(KeyCode.Escape))
        {
            // Opens the exit popup when it and the win popup are both hidden; otherwise the else
            // branch closes it.
            if (!popupactivated && !winPoupUp.active && !pressed)
            {
                GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(exitpopup);
                popupactivated = true;
                pressed = true;
               
            }
            else if (!pressed)
            {
                GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(exitpopup);
                popupactivated = false;
                pressed = true;
            }
            // A coroutine starts on every step the key is held, and each one clears pressed one
            // second later.
            StartCoroutine(waitforsec());
            

        }
       
    }

    IEnumerator waitforsec()
    {
        yield return new WaitForSeconds(1f);
        pressed = false;
    }

    public void Restart()
    {
       
        // Uses the same category lookup as Win but loads "Table", without saving progress or
        // closing the popup through MenuManager.
        winPoupUp.active = false;
        Debug.Log("Win poceo");
        Data d = GameManager.instance.Mydata;
        Puzzle loaded = GameManager.instance.PuzzleNextToLoad;
        foreach (Category cat in d.categories)
        {
            Debug.Log(cat.name + "  " + loaded.categoryEnum.ToString());
            if (cat.name == loaded.categoryEnum.ToString())
            {
                Debug.Log("Sledeci je: ");
                int sledeci = cat.puzzleStories.IndexOf(loaded) + 1;
                Debug.Log("SLEDECI ZA LOAD JE: " + sledeci);
                SoundManager.Instance.Stop_GameplayMusic();
                GameManager.instance.nextToLoadScene = "Table";
                GameManager.instance.LoadTransitionThenNext();

            }
        }

    }


    public void UnFocused()
    {
      // Calls EndDragFunc on every table child that still has a DragDrop.
      foreach (Transform child in table.transform)
        {
            if (child.gameObject.GetComponent<DragDrop>() != null)
            {
                child.gameObject.GetComponent<DragDrop>().EndDragFunc();
            }

        }
    }
}
