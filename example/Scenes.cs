/*
 * Builds each of the game's four scenes in code and registers the builders with PlayerLoop under
 * their scene names, so a load of a name runs its builder. Each builder creates root GameObjects,
 * adds the game's components and fills their public fields as an inspector would, using Child for
 * nested objects. Intro also makes the GameManager, holding the puzzle data from PuzzleData, and
 * the SoundManager; each of their Awake methods keeps its object through later loads. Categories
 * and table share Canvas and MainCamera and put their controller on the camera, where Camera.main
 * reaches it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the editor holds them; no art, blank placeholder sprites.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.RegisterScene("Intro", BuildIntro);
        PlayerLoop.RegisterScene("Splash", BuildSplash);
        PlayerLoop.RegisterScene("Categories", BuildCategories);
        PlayerLoop.RegisterScene("table", BuildTable);
    }

    /// <summary>
    /// worldPositionStays false leaves the child at its parent's origin; passing active false
    /// builds a hidden object, as the popups and the transition start.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.SetActive(active);
        return child;
    }

    static void BuildIntro()
    {
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.Mydata = PuzzleData();
        // Preselects the first puzzle of the first category, Animals 0.
        gameManager.PuzzleNextToLoad = gameManager.Mydata.categories[0].puzzleStories[0];
        // A child of the kept GameManager, so the transition outlives scene loads; hidden until
        // LoadTransitionThenNext shows it.
        gameManager.transition = Child(gameManager.gameObject, "Transition", false);

        GameObject sound = new GameObject("SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // Both sources sit on one object, where GetComponent would find only the first, so each
        // field is set directly.
        soundManager.gameplayMusic = sound.AddComponent<AudioSource>();
        soundManager.menuMusic = sound.AddComponent<AudioSource>();

        new GameObject("Ads").AddComponent<AdsManager>();

        GameObject intro = new GameObject("Intro");
        StartInterstitialIntro startInterstitialIntro = intro.AddComponent<StartInterstitialIntro>();
        startInterstitialIntro.progressBar = Child(intro, "ProgressBar").AddComponent<Image>();
        startInterstitialIntro.progressBar.fillAmount = 0;
        startInterstitialIntro.blackBg = Child(intro, "BlackBg").AddComponent<Image>();
        startInterstitialIntro.blackBg.enabled = false;
    }

    static void BuildSplash()
    {
        GameObject fakeLoading = new GameObject("FakeLoading");
        // Hidden at first; FakeLoading.Start shows it only while showFakeLoading is set.
        fakeLoading.AddComponent<FakeLoading>().loadingScreen = Child(fakeLoading, "LoadingScreen", false);
    }

    static void BuildCategories()
    {
        GameObject canvas = Canvas();
        // LevelSelect sits on the tagged camera, where the host's pick command finds it through
        // Camera.main.
        MainCamera().AddComponent<LevelSelect>().videoPopUp = Child(canvas, "VideoPopUp", false);
    }

    static void BuildTable()
    {
        GameObject canvas = Canvas();
        playSceneController controller = MainCamera().AddComponent<playSceneController>();
        controller.pozadina = Child(canvas, "Background");
        controller.pozadina.AddComponent<Image>();
        controller.level = Child(canvas, "Level");
        controller.level.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1500);
        GameObject table = Child(controller.level, "Table");
        table.AddComponent<Image>().enabled = false;
        // DragDrop parents a dragged piece here and looks for its outline among this object's
        // children.
        controller.table = table.transform;
        controller.scroll = Child(controller.level, "Scroll").transform;
        controller.scroll.localPosition = new Vector3(0, -650, 0);
        RectTransform content = Child(controller.scroll.gameObject, "Content").GetComponent<RectTransform>();
        content.sizeDelta = new Vector2(200, 0);
        // anchoredPosition is localPosition in this engine, so with the level at the canvas origin
        // the content lies at (0, -650 + 300) = (0, -350).
        content.anchoredPosition = new Vector2(0, 300);
        controller.scrollContent = content;

        GameObject part = new GameObject("Part");
        part.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
        part.AddComponent<Image>();
        // DragDrop.EndDragFunc reads the size of the BoxCollider2D on an outline as its drop area.
        part.AddComponent<BoxCollider2D>();
        part.AddComponent<DragDrop>();
        controller.puzzlePartPrefab = part;
        controller.colorForTableParts = new Color(0, 0, 0, 0.5f);
        controller.winPoupUp = Child(canvas, "WinPopUp", false);
        controller.exitpopup = Child(canvas, "ExitPopUp", false);
    }

    static GameObject Canvas()
    {
        // Categories and table each get their own MenuManager, with a hidden popup message holding
        // a Title and a Message text.
        GameObject canvas = new GameObject("Canvas");
        MenuManager menu = canvas.AddComponent<MenuManager>();
        menu.popUpMessage = Child(canvas, "PopUpMessage", false);
        menu.popUpMessageTitle = Child(menu.popUpMessage, "Title").AddComponent<Text>();
        menu.popUpMessageText = Child(menu.popUpMessage, "Message").AddComponent<Text>();
        return canvas;
    }

    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        // Camera.main needs this tag and a Camera component on an active object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static Data PuzzleData()
    {
        Data data = new Data();
        // Two categories of two puzzles each, a part given as x, y, width and height; Animals 1
        // has three parts.
        data.categories = new List<Category>
        {
            Category(PuzzleCategory.Animals,
                Puzzle(PuzzleCategory.Animals, 0, Part(-250, 300, 500, 400), Part(250, 300, 300, 450)),
                Puzzle(PuzzleCategory.Animals, 1, Part(-250, 300, 400, 300), Part(250, 300, 450, 500), Part(0, -100, 300, 300))),
            Category(PuzzleCategory.Nature,
                Puzzle(PuzzleCategory.Nature, 0, Part(0, 300, 500, 500), Part(0, -100, 300, 300)),
                Puzzle(PuzzleCategory.Nature, 1, Part(-250, 300, 300, 300), Part(250, 300, 300, 300), Part(0, -100, 400, 400)))
        };
        return data;
    }

    static Category Category(PuzzleCategory category, params Puzzle[] puzzles)
    {
        // The name is the enum's text, so pick Animals matches this category.
        return new Category { name = category.ToString(), puzzleStories = new List<Puzzle>(puzzles) };
    }

    static Puzzle Puzzle(PuzzleCategory category, int index, params puzzlePart[] parts)
    {
        // One list serves both the tray and the table fields, so a change made through one shows
        // through the other.
        List<puzzlePart> partList = new List<puzzlePart>(parts);
        return new Puzzle
        {
            categoryEnum = category, index = index, numOfPuzzleParts = parts.Length,
            background = new Sprite { name = category + " background " + index },
            puzzlePartsInScrollView = partList, puzzlePartsOnTable = partList
        };
    }

    static puzzlePart Part(float x, float y, float width, float height)
    {
        return new puzzlePart { partImage = new Sprite(), x = x, y = y, width = width, height = height };
    }
}
