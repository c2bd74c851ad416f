// The game's scenes, built as the Unity editor would have built them: the objects' names and
// components, the inspector's field values and each button's onClick. Full-screen panels and
// raycast blockers cover the screen for the event system.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    // The side of a prefecture's square on the map, in world units.
    const float Cell = 0.2f;

    /// <summary>
    /// Each scene name maps to the method that builds it, and registering a name again replaces its
    /// builder. A builder runs only when a load of that name reaches the end of a frame.
    /// </summary>
    public static void Register()
    {
        EngineStandIn.RegisterScene(Constants.MAIN_MENU_SCENE, MainMenu);
        EngineStandIn.RegisterScene(Constants.MAP_GAME_SCENE, MapGame);
        EngineStandIn.RegisterScene(Constants.WHICH_PREFECTURE_SCENE, WhichPrefecture);
        EngineStandIn.RegisterScene(Constants.WHICH_IMAGE_SCENE, WhichImage);
        EngineStandIn.RegisterScene(Constants.MY_MAP_SCENE, MyMap);
        EngineStandIn.RegisterScene("StudyScene", Study);
        EngineStandIn.RegisterScene("InitScene", Init);
        EngineStandIn.RegisterScene("QuestionCountScene", QuestionCount);
        EngineStandIn.RegisterScene("SpawnScene", Spawn);
    }

    static void MainMenu()
    {
        var audio = new GameObject("AudioController");
        // Effects, music, click, in that order.
        var sources = new[] { audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>() };
        var controller = audio.AddComponent<AudioController>();
        controller.CorrectClip = new AudioClip { name = "CorrectClip" };
        controller.IncorrectClip = new AudioClip { name = "IncorrectClip" };
        // The chained assignment puts the click clip both in the controller and on the third
        // source; the other two sources start with no clip.
        controller.ButtonClickedClip = sources[2].clip = new AudioClip { name = "ButtonClickedClip" };
        controller.MapUnlockedClip = new AudioClip { name = "MapUnlockedClip" };
        controller.BgmClip = new AudioClip { name = "BgmClip" };
        controller.ZoomClip = new AudioClip { name = "ZoomClip" };

        // Canvas also creates the EventSystem object that the UI raycasts use.
        var canvas = Canvas();
        var menu = new GameObject("MainMenu").AddComponent<MainMenuController>();
        Btn("MapGame", canvas, menu.OnMapGameClicked);
        Btn("WhichPrefecture", canvas, menu.OnWhichPrefectureClicked);
        Btn("WhichImage", canvas, menu.OnWhichImageClicked);
        Btn("MyMap", canvas, menu.OnMyMapClicked);

        // The question-count panel is a Cover, so it starts inactive; its 3, 5 and 10 buttons and
        // Back are its children and stay hidden until it is activated.
        var count = Cover("QuestionCount", canvas).AddComponent<QuestionCountController>();
        CountButtons(count.transform, count.OnQuestionCountButtonClicked);
        Btn("Back", count.transform, count.OnBackClicked);

        // Each Panel call returns its blocker and contents through out parameters; the info panel
        // below reuses the same variables.
        var quit = Panel<QuitDialogController>("QuitDialog", canvas, out var blocker, out var contents);
        quit.RaycastBlocker = blocker;
        quit.ZoomContents = contents;
        Btn("Resume", quit.ZoomContents, quit.ResumeClicked);
        Btn("Quit", quit.ZoomContents, quit.QuitClicked);

        var info = Panel<MainMenuInfoController>("InfoPanel", canvas, out blocker, out contents);
        info.RaycastBlocker = blocker;
        info.ZoomContents = contents;
        Btn("Resume", info.ZoomContents, info.ResumeClicked);
        Btn("Quit", info.ZoomContents, info.QuitClicked);
        Btn("Info", canvas, info.Show);

        // Wiring these last still comes before every Awake, because no Awake runs while a builder
        // is running; RunFrame wakes the roots only after it returns.
        menu.questionCountController = count;
        menu.quitDialogController = quit;
        menu.mainMenuInfoController = info;
    }

    static void MapGame()
    {
        // MapCamera builds the camera that Camera.main later finds.
        var camera = MapCamera();
        var regions = Map();
        var canvas = Canvas();
        var map = new GameObject("MapScene").AddComponent<MapSceneController>();
        map.MapCameraScript = camera;
        // The region fields take the objects by position in Constants.RegionList: index 0 is
        // whichever region is listed first there.
        map.HokkaidoObject = regions[0]; map.TohokuObject = regions[1]; map.KantoObject = regions[2];
        map.ChubuObject = regions[3]; map.KinkiObject = regions[4]; map.ChugokuObject = regions[5];
        map.ShikokuObject = regions[6]; map.KyushuObject = regions[7]; map.OkinawaObject = regions[8];
        map.QuestionText = Label("QuestionText", canvas);
        Label("QuestionTextKana", canvas);
        map.StaticQuestionText = Label("StaticQuestionText", canvas);
        map.CurrentScoreText = Label("CurrentScore", canvas);
        map.IncorrectText = Label("IncorrectText", canvas);
        // ZoomOut and Continue start inactive, and the controller holds their objects rather than
        // the buttons.
        map.ZoomOutButton = Btn("ZoomOut", canvas, map.ResetMap, false).gameObject;
        map.ContinueButton = Btn("Continue", canvas, map.ContinueButtonClicked, false).gameObject;
        Btn("EndGame", canvas, map.OnEndGameClicked);
        // PrefectureText is a bare UI object with no Text component.
        map.PrefectureTextObject = Ui("PrefectureText", canvas);
        map.answerCanvasController = Answer(canvas);
        map.ScoreCanvasObject = Score(canvas).gameObject;
        map.settingsController = Settings(canvas);
    }

    static void WhichPrefecture()
    {
        var canvas = Canvas();
        var game = new GameObject("WhichPrefecture").AddComponent<WhichPrefectureController>();
        game.PrefectureImage = Picture("PrefectureImage", canvas);
        // Each answer button holds its kanji text first and its kana text second.
        game.AnswerButtons = AnswerButtons(canvas, game.AnswerButtonClicked);
        // The labels are named after their button, for example Answer2Kanji and Answer2Kana.
        foreach (var b in game.AnswerButtons)
        {
            Label(b.name + "Kanji", b.transform);
            Label(b.name + "Kana", b.transform);
        }
        game.CurrentScoreText = Label("CurrentScore", canvas);
        game.answerController = Answer(canvas);
        game.scoreController = Score(canvas);
        game.settingsController = Settings(canvas);
        Btn("EndGame", canvas, game.OnEndGameClicked);
    }

    static void WhichImage()
    {
        var canvas = Canvas();
        var game = new GameObject("WhichImage").AddComponent<WhichImageController>();
        game.QuestionText = Label("QuestionText", canvas);
        Label("QuestionTextKana", canvas);
        // Here the answer buttons get no child labels.
        game.AnswerButtons = AnswerButtons(canvas, game.AnswerButtonClicked);
        game.CurrentScoreText = Label("CurrentScore", canvas);
        game.answerController = Answer(canvas);
        game.scoreController = Score(canvas);
        game.settingsController = Settings(canvas);
        Btn("EndGame", canvas, game.OnEndGameClicked);
    }

    static void MyMap()
    {
        MapCamera();
        Map();
        var canvas = Canvas();
        var myMap = new GameObject("MyMap").AddComponent<MyMapController>();
        myMap.PrefectureTextObject = Ui("PrefectureText", canvas);
        // The card is a Cover, so the whole card starts inactive with its contents inside it.
        var card = Cover("PrefectureCard", canvas).AddComponent<PrefectureOverlayController>();
        // The cast holds because Ui always adds a RectTransform.
        var contents = card.ZoomContents = (RectTransform)Ui("CardContents", card.transform).transform;
        card.TitleText = Label("CardTitle", contents);
        card.TitleTextKana = Label("CardTitleKana", contents);
        card.PrefectureImage = Picture("CardImage", contents);
        card.InfoText = Label("CardInfo", contents);
        card.PopulationText = Label("CardPopulation", contents);
        card.AreaText = Label("CardArea", contents);
        Btn("Close", contents, card.CloseClicked);
        myMap.prefectureOverlayController = card;
        myMap.settingsController = Settings(canvas);
        BackButton(canvas);
    }

    static void Study()
    {
        MapCamera();
        Map();
        var canvas = Canvas();
        var study = new GameObject("Study").AddComponent<StudySceneController>();
        study.PrefectureTextObject = Ui("PrefectureText", canvas);
        Btn("Regions", canvas, study.RegionsButtonClicked);
        Btn("Prefectures", canvas, study.PrefecturesButtonClicked);
        BackButton(canvas);
    }

    static void Init()
    {
        // The particle system is handed to InitScene through its ps field and is not started here.
        var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
        new GameObject("InitScene").AddComponent<InitScene>().ps = particles;
    }

    static void QuestionCount()
    {
        var canvas = Canvas();
        var controller = new GameObject("QuestionCountScene").AddComponent<QuestionCountSceneController>();
        // Unlike the main menu's panel, these count buttons sit on the canvas itself, and Return
        // takes the place of Back.
        CountButtons(canvas, controller.QuestionCountClicked);
        Btn("Return", canvas, controller.ReturnClicked);
    }

    static void Spawn()
    {
        var spawn = new GameObject("Spawn").AddComponent<SpawnScript>();
        // MakePrefab takes Little out of the scene, so it is never active itself and serves only
        // as the original that gets copied.
        spawn.SpawnObject = new GameObject("Little", typeof(SpriteRenderer));
        EngineStandIn.MakePrefab(spawn.SpawnObject);
        spawn.MonsterObject = new GameObject("Monster", typeof(SpriteRenderer));
        spawn.MonsterObject.SetActive(false);
        spawn.PlatformObject = new GameObject("Platform", typeof(SpriteRenderer), typeof(Rigidbody2D));
        // The platform sits at y = -3, below the origin.
        spawn.PlatformObject.transform.position = new Vector3(0, -3, 0);
        spawn.SPAWN_COUNT = 10;
        spawn.Images = new Sprite[0];
    }

    // The map: a patch of sea, and a region object per entry of Constants.RegionList, its collider
    // over its prefectures, which lie in a small grid about the region's ZoomLocation.
    static GameObject[] Map()
    {
        // The sea has no collider, so print reports its position.
        new GameObject("Sea", typeof(SpriteRenderer)).transform.position = new Vector3(-2.5f, 2.5f, 0);
        return Constants.RegionList.Select(region =>
        {
            var go = new GameObject(region.RegionName, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RegionController));
            go.transform.position = region.ZoomLocation;
            go.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.9f, 0.7f);
            // A prefecture belongs to a region when its Region plus "Region" equals the region
            // object's name, so a Region value of X matches a RegionName of XRegion.
            var prefectures = Constants.GetPrefectureList().Where(p => p.Region + "Region" == region.RegionName).ToList();
            // At most three columns, with rows rounded up: 7 prefectures give 3 columns and (7 +
            // 2) / 3 = 3 rows, so a 0.6 by 0.6 collider; 1 prefecture gives 1 by 1 and 0.2 by 0.2.
            int columns = Math.Min(3, prefectures.Count), rows = (prefectures.Count + columns - 1) / columns;
            go.GetComponent<BoxCollider2D>().size = new Vector2(columns * Cell, rows * Cell);
            for (int i = 0; i < prefectures.Count; i++)
            {
                var child = new GameObject(prefectures[i].Name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(HighlightedPrefectureScript));
                child.transform.SetParent(go.transform);
                // Cells fill left to right and top to bottom, centred on the region: with 3
                // columns and 3 rows, i = 0 sits at (-0.2, 0.2) and i = 4 at (0, 0), since 4 % 3 -
                // 1 = 0 and 1 - 4 / 3 = 0.
                child.transform.localPosition = new Vector3((i % columns - (columns - 1) / 2f) * Cell, ((rows - 1) / 2f - i / columns) * Cell, 0);
                // Each prefecture's collider covers exactly its own cell inside the region's box.
                child.GetComponent<BoxCollider2D>().size = new Vector2(Cell, Cell);
            }
            return go;
        }).ToArray();
    }

    static MapCameraController MapCamera()
    {
        // At (0.2, -1) with size 5.5, the camera shows 11 world units from bottom to top; z is
        // -10, behind the map at z 0.
        var go = new GameObject("Main Camera", typeof(Camera));
        go.transform.position = new Vector3(0.2f, -1, -10);
        go.GetComponent<Camera>().orthographicSize = 5.5f;
        return go.AddComponent<MapCameraController>();
    }

    static AnswerCanvasController Answer(Transform canvas)
    {
        // The answer panel is a Cover and starts inactive, and all its parts hang under
        // AnswerContents.
        var answer = Cover("AnswerCanvas", canvas).AddComponent<AnswerCanvasController>();
        var contents = answer.ZoomContents = (RectTransform)Ui("AnswerContents", answer.transform).transform;
        answer.image = Picture("AnswerImage", contents);
        answer.nameText = Label("AnswerName", contents);
        answer.nameTextKana = Label("AnswerNameKana", contents);
        answer.correctText = Label("AnswerResult", contents);
        answer.scoreText = Label("AnswerScore", contents);
        answer.showPrefectureButton = Btn("Show", contents, answer.ShowPrefecture);
        Btn("Next", contents, answer.NextClicked);
        return answer;
    }

    static ScoreCanvasController Score(Transform canvas)
    {
        var score = Cover("ScoreCanvas", canvas).AddComponent<ScoreCanvasController>();
        var contents = score.ZoomContents = Ui("ScoreContents", score.transform).transform;
        score.NumberCorrectText = Label("CorrectCount", contents);
        score.NumberIncorrectText = Label("IncorrectCount", contents);
        score.TotalPointsText = Label("TotalPoints", contents);
        score.PrefectureBackgroundImage = Picture("PrefectureBackground", contents);
        score.PrefectureImage = Picture("PrefectureFill", contents);
        score.UnlockedTextObject = Label("Unlocked", contents).gameObject;
        // ScoreCanvasController adds Finish's listener itself.
        score.FinishButton = Btn("Finish", contents, null);
        return score;
    }

    static SettingsController Settings(Transform canvas)
    {
        // Settings comes as a Panel: an inactive blocker and an inactive panel whose contents hold
        // the buttons.
        var settings = Panel<SettingsController>("Settings", canvas, out var blocker, out var contents);
        settings.RaycastBlocker = blocker;
        settings.ZoomContents = contents;
        // Each label is a child of its toggle button, and the Text that Label returns is kept in
        // the controller.
        settings.SoundEFfectsText = Label("SELabel", Btn("SE", settings.ZoomContents, settings.ToggleSoundEffectsClicked).transform);
        settings.BgmText = Label("BGMLabel", Btn("BGM", settings.ZoomContents, settings.ToggleBgmClicked).transform);
        Btn("Resume", settings.ZoomContents, settings.ResumeClicked);
        Btn("Quit", settings.ZoomContents, settings.QuitClicked);
        return settings;
    }

    static void BackButton(Transform canvas)
    {
        // Btn gets no listener here because the target is a BackButtonController that exists only
        // once it is added to the button's own object.
        var back = Btn("Back", canvas, null);
        back.onClick.AddListener(back.gameObject.AddComponent<BackButtonController>().BackButtonClicked);
    }

    static void CountButtons(Transform parent, Action<int> onCount)
    {
        // The buttons are named "3", "5" and "10"; each lambda captures its own loop value, so
        // clicking "5" calls onCount(5).
        foreach (var count in new[] { 3, 5, 10 }) Btn(count.ToString(), parent, () => onCount(count));
    }

    static Button[] AnswerButtons(Transform canvas, Action<Button> onClick) =>
        Enumerable.Range(1, 4).Select(i =>
        {
            // b is declared before it is assigned so that the lambda can hand the clicked button
            // itself to onClick; clicking Answer3 passes that button.
            Button b = null;
            b = Btn("Answer" + i, canvas, () => onClick(b));
            return b;
        }).ToArray();

    // A panel that zooms open: its raycast blocker, and the panel (inactive) with its ZoomContents.
    static T Panel<T>(string name, Transform canvas, out GameObject blocker, out Transform contents) where T : Component
    {
        // The blocker and the panel are both inactive at first.
        blocker = Cover(name + "Blocker", canvas);
        var panel = Ui(name, canvas, false).AddComponent<T>();
        contents = Ui(name + "Contents", panel.transform).transform;
        return panel;
    }

    static Transform Canvas()
    {
        // Every canvas built also makes an EventSystem object at the root.
        new GameObject("EventSystem", typeof(EventSystem));
        return Ui("Canvas", null).transform;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // A null parent keeps the object at the scene root.
        go.transform.SetParent(parent);
        // An object made inactive here gets no Awake for its behaviours until it is activated,
        // since RunFrame wakes only active objects after the builder.
        go.SetActive(active);
        return go;
    }

    // A full-screen object, inactive: a panel's background or a raycast blocker.
    static GameObject Cover(string name, Transform parent)
    {
        var go = Ui(name, parent, false);
        // The Image gives the cover a graphic, and CoverScreen lists the object so that print
        // marks it while it is active.
        go.AddComponent<Image>();
        EngineStandIn.CoverScreen(go);
        return go;
    }

    /// <summary>
    /// Labels and pictures are always active; only their parents hide them.
    /// </summary>
    static Text Label(string name, Transform parent) => Ui(name, parent).AddComponent<Text>();
    static Image Picture(string name, Transform parent) => Ui(name, parent).AddComponent<Image>();

    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var go = Ui(name, parent, active);
        // Each button gets an Image and a GenericButtonController beside the Button; a null
        // onClick adds no listener and leaves the caller to add one.
        go.AddComponent<Image>();
        go.AddComponent<GenericButtonController>();
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
