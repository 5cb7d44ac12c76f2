// The start's stand-in for the game's Unity assets and scenes, which are not in the repository: their
// plainest working form built in code. Missing art is a blank placeholder.
using System.Linq;
using EnhancedUI.EnhancedScroller;
using uCPf;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public static class World
{
    /// <summary>
    /// Block names in Model start with one of these eight entries, picked by (index + row) mod 8,
    /// so all blocks in a row of a model share one prefix.
    /// </summary>
    static readonly string[] palette = { "E53935", "1E88E5", "43A047", "FDD835", "8E24AA", "FB8C00", "6D4C41", "00ACC1" };
    /// <summary>
    /// These are made once by BuildAssets and handed to the scenes that the builders below make, so
    /// BuildAssets must run before any scene loads.
    /// </summary>
    static GameObject music, colorButton;
    static ListCellView cellView;
    static Material colorMaterial;
    static Font fontAwesome;

    /// <summary>Builds the assets in edit mode: no Awake, Start or Update for them.</summary>
    public static void BuildAssets()
    {
        Host.playing = false;
        for (int i = 1; i <= 4; i++)
        {
            // Four materials and four textures are stored under the keys Models/Materials/1..4 and
            // Models/Textures/1..4; each texture's name includes its folder.
            Host.resources["Models/Materials/" + i] = new Material { name = i.ToString() };
            Host.resources["Models/Textures/" + i] = new Texture2D(1, 1) { name = "Textures/" + i };
        }
        // Each model index from 0 to totalModels - 1 gets a 1x1 picture and a shape.
        for (int i = 0; i < GlobalValues.totalModels; i++)
        {
            Host.resources["Images/" + i] = Sprite.Create(new Texture2D(1, 1) { name = "Images/" + i }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            Host.resources["Shapes/" + i] = Model(i);
        }
        colorMaterial = new Material { name = "Color" };
        fontAwesome = new Font { name = "FontAwesome" };

        // The music object holds MusicManager and LoadingScript, plus one AudioSource child each
        // for background, click and error; Home passes it on as musicPrefab.
        music = new GameObject("Music");
        MusicManager manager = music.AddComponent<MusicManager>();
        music.AddComponent<LoadingScript>();
        manager.backgroundSource = Child("Background", music.transform).AddComponent<AudioSource>();
        manager.clickSource = Child("Click", music.transform).AddComponent<AudioSource>();
        manager.errorSource = Child("Error", music.transform).AddComponent<AudioSource>();
        // Only the error source stays unmuted, so of the three, only its Play calls print.
        manager.backgroundSource.mute = manager.clickSource.mute = true;

        // The colour button template starts not interactable; a click runs
        // ColorSelection.selectColor, and its Text child starts empty.
        colorButton = new GameObject("ColorButton");
        colorButton.AddComponent<Image>();
        Button button = colorButton.AddComponent<Button>();
        button.interactable = false;
        button.onClick.AddListener(colorButton.AddComponent<ColorSelection>().selectColor);
        Text(colorButton.transform, "Text", "");

        // This is the row template for the List: two slot buttons, the first opening its model
        // through openFirst and the second through openSecond. The scroller copies it for each
        // row.
        cellView = new GameObject("Row").AddComponent<ListCellView>();
        cellView.slots = new Image[2];
        for (int i = 0; i < 2; i++)
        {
            cellView.slots[i] = Child("Slot", cellView.transform).AddComponent<Image>();
            // i == 0 is evaluated when the listener is added, so the lambda-free choice does not
            // capture the loop variable.
            cellView.slots[i].gameObject.AddComponent<Button>().onClick.AddListener(i == 0 ? cellView.openFirst : cellView.openSecond);
        }
        // Playing is switched back on before any scene loads, so the objects the scenes build run
        // as usual.
        Host.playing = true;
    }

    /// <summary>
    /// A raw model of blocks named by colour, made a template by the designer's own Editor.setUp, then
    /// given the last row of four corner points (right, left, top, bottom) that the game frames it by.
    /// </summary>
    static GameObject Model(int index)
    {
        var raw = new GameObject("Raw" + index);
        // Gives two to four rows: index 0 gives 2, 1 gives 3, 2 gives 4, and 3 gives 2 again.
        int rows = 2 + index % 3;
        for (int row = 0; row < rows; row++)
            for (int column = 0; column < 4; column++)
            {
                // Row 0, column 0 gets two blocks at the same place, with copy numbers 0 and 1
                // (prefix_00 and prefix_01); every other cell gets one block.
                for (int copy = 0; copy < (row + column == 0 ? 2 : 1); copy++)
                {
                    GameObject block = Child(palette[(index + row) % palette.Length] + "_" + column + copy, raw.transform);
                    block.AddComponent<MeshFilter>();
                    block.AddComponent<MeshRenderer>();
                    // Blocks sit 1.5 apart and are centred on the origin: columns at -2.25, -0.75,
                    // 0.75 and 2.25, and with three rows, rows at -1.5, 0 and 1.5.
                    block.transform.position = new Vector3(column * 1.5f - 2.25f, row * 1.5f - (rows - 1) * 0.75f, 0);
                }
            }
        var editor = new GameObject("Editor").AddComponent<Editor>();
        editor.character = raw.transform;
        editor.parentPrefab = new GameObject("Row");
        editor.cubeMesh = new Mesh { name = "Cube" };
        editor.newApplication = true;
        // setUp runs on raw before the corners are added to it.
        editor.setUp();
        Transform corners = Child("Corners", raw.transform).transform;
        // Corners lie half a block past the outer block centres. With two rows they are (3, 0),
        // (-3, 0), (0, 1.5) and (0, -1.5), since 2.25 + 0.75 = 3 and 0.75 + 0.75 = 1.5.
        float x = 3, y = rows * 0.75f;
        foreach (Vector3 p in new[] { new Vector3(x, 0, 0), new Vector3(-x, 0, 0), new Vector3(0, y, 0), new Vector3(0, -y, 0) })
            Child("Corner", corners).transform.position = p;
        // Returns the object that setUp left raw under, not raw itself.
        return raw.transform.parent.gameObject;
    }

    public static void RegisterScenes()
    {
        // Host.LoadScene builds a scene by calling the function stored under its name, so these
        // names must match the ones passed to LoadScene and LevelLoader.LoadLevel.
        Host.scenes["Home"] = Home;
        Host.scenes["List"] = List;
        Host.scenes["Game"] = Game;
    }

    static void Home()
    {
        Common();
        var home = new GameObject("Home").AddComponent<Home>();
        new GameObject("Sharing").AddComponent<Sharing>();
        new GameObject("Ads").AddComponent<Ads_Script>();
        Transform canvas = Canvas("Canvas");
        Child("Background", canvas).AddComponent<BackGroundEffect>().gameObject.AddComponent<Image>();
        Child("Icon", canvas).AddComponent<IconRotater>();
        Button(canvas, "Play", home.Play);
        Button(canvas, "LikeUs", home.likeUs);
        Button(canvas, "RateUs", home.rateUs);
        Button(canvas, "ShareUs", home.shareUs);
        Button(canvas, "RemoveAds", home.removeAds);
        Button(canvas, "Settings", home.setting);
        Button(canvas, "Tutorial", home.openTutorialPanel);
        // The button is added with no click first, so the listener can refer to the OpenBrowser
        // component; the link is read at click time.
        var browser = Button(canvas, "MoreApps", null).gameObject.AddComponent<OpenBrowser>();
        browser.GetComponent<Button>().onClick.AddListener(() => browser.OpenHTML(MostUsedMethod.Instance.getMoreAppLink()));
        home.icon = new Texture2D(64, 64) { name = "icon" };
        home.musicPrefab = music;
        // The setting, tutorial and exit panels are built inactive, and Home's methods show and
        // hide them.
        home.settingPanel = Child("SettingPanel", canvas, false);
        home.music = Toggle(home.settingPanel.transform, "Music", home.musicFunction);
        home.longPress = Toggle(home.settingPanel.transform, "LongPress", home.brushSelection);
        Button(home.settingPanel.transform, "Close", home.closeSettingPanel);
        home.tutorialPanel = Child("TutorialPanel", canvas, false);
        home.videoPlayer = Child("Video", home.tutorialPanel.transform).AddComponent<VideoPlayer>();
        Button(home.tutorialPanel.transform, "Close", home.closeTutorialPanel);
        home.exitPanel = Child("ExitPanel", canvas, false);
        Button(home.exitPanel.transform, "Yes", home.yes);
        Button(home.exitPanel.transform, "No", home.no);
    }

    static void List()
    {
        Common();
        var list = new GameObject("List").AddComponent<ListManager>();
        Transform canvas = Canvas("Canvas");
        Button(canvas, "Back", list.back);
        // The Home button here goes through LevelLoader.LoadLevel rather than through a Home
        // method.
        var loader = Button(canvas, "Home", null).gameObject.AddComponent<LevelLoader>();
        loader.GetComponent<Button>().onClick.AddListener(() => loader.LoadLevel("Home"));
        var controller = Child("Scroller", canvas).AddComponent<ListController>();
        // The scroller sits on the controller's own object; ListController's Start registers
        // itself and reloads, which fills the rows from cellView.
        controller.scroller = controller.gameObject.AddComponent<EnhancedScroller>();
        controller.cellViewPrefab = cellView;
        list.ratingPanel = Child("RatingPanel", canvas, false);
        Button(list.ratingPanel.transform, "Yes", list.yesRating);
        Button(list.ratingPanel.transform, "No", list.noRating);
    }

    static void Game()
    {
        // GameManager must sit on the camera tagged MainCamera, because CheckLevelCompletion sends
        // onComplete to Camera.main's object when the last block is coloured.
        GameObject camera = Common();
        var game = camera.AddComponent<GameManager>();
        var ui = camera.AddComponent<UIManager>();
        ui.gameManager = game;
        new GameObject("Sharing").AddComponent<Sharing>();
        GameObject toast = Child("Toast", Canvas("ToastCanvas"));
        toast.AddComponent<CanvasGroup>();
        Text(toast.transform, "Text", "");
        toast.AddComponent<Toast>();
        game.fireCrackerCamera = new GameObject("FireCrackerCamera");
        game.effects = new GameObject("Effects").AddComponent<ParticleSystem>();
        game.colorMaterial = colorMaterial;
        game.fontAwesome = fontAwesome;
        game.colorButton = colorButton;

        Transform controls = Canvas("Controls");
        game.controls = controls.gameObject;
        game.buttonList = Child("Palette", controls).transform;
        game.brush = Child("Brush", controls);
        // The brush starts hidden, and Brush.activeBrush shows it.
        game.brush.AddComponent<Image>().enabled = false;
        game.brush.AddComponent<Brush>();
        game.resetGameObject = Button(controls, "Reset", game.resetWithAnimation).gameObject;
        Button(controls, "Grey", game.convertGrayScale);
        Button(controls, "Colour", game.convertRGB);
        ui.backButton = Button(controls, "Back", ui.back).gameObject;
        game.score = Child("Score", controls);
        game.colorCellsInBlock = Text(game.score.transform, "Coloured", "0");
        game.totalCellsInBlock = Text(game.score.transform, "Total", "0");

        game.colorPallete = Child("ColorPallete", Canvas("PickerCanvas"), false);
        game.colorPicker = Child("Picker", game.colorPallete.transform).AddComponent<ColorPicker>();
        // The picked colour is dropped; changeColor is only told that the colour changed.
        game.colorPicker.onValueChanged.AddListener(c => game.changeColor());
        game.defaultColorinColorPallete = Child("Default", game.colorPallete.transform).AddComponent<Image>();
        game.currentColorinColorPallete = Child("Current", game.colorPallete.transform).AddComponent<Image>();
        Button(game.colorPallete.transform, "Done", game.done);
        Button(game.colorPallete.transform, "Reset", game.resetColor);

        game.resumePanel = Child("ResumePanel", Canvas("ResumeCanvas"), false);
        Button(game.resumePanel.transform, "Yes", game.yes);
        Button(game.resumePanel.transform, "No", game.no);

        Transform complete = Canvas("Complete");
        // The complete screen's buttons and fireworks start inactive, and GameManager and
        // UIManager each hold the same objects in their own fields.
        game.shareGameobject = ui.shareButton = Button(complete, "Share", ui.share, false).gameObject;
        game.downloadGameobject = ui.downloadButton = Button(complete, "Download", ui.downloadImageToGallery, false).gameObject;
        game.homeGameobject = ui.homeButton = Button(complete, "Home", ui.home, false).gameObject;
        game.fireCrackers = ui.fireCrackers = Child("FireCrackers", complete, false);
        Transform rating = Child("Rating", game.fireCrackers.transform).transform;
        Button(rating, "Yes", ui.yesRating);
        Button(rating, "No", ui.noRating);
        Button(rating, "Later", ui.activeButtons);
    }

    static GameObject Common()
    {
        // The tag lets Camera.main, which looks for an active object tagged MainCamera, find this
        // camera.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // The camera sits ten units behind the models at z = 0 and looks along +z toward them.
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        return camera;
    }

    static GameObject Child(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // false keeps the local position and scale as set, relative to the parent.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each canvas is a root of its own, with no parent.
    /// </summary>
    static Transform Canvas(string name) => new GameObject(name).AddComponent<Canvas>().transform;

    static Button Button(Transform parent, string name, UnityAction click, bool active = true)
    {
        GameObject go = Child(name, parent, active);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        // A null click leaves the listener to the caller, which adds one once its component
        // exists.
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Toggle Toggle(Transform parent, string name, UnityAction change)
    {
        var toggle = Child(name, parent).AddComponent<Toggle>();
        // The toggle's new value is dropped, and the handler is called with no argument.
        toggle.onValueChanged.AddListener(on => change());
        return toggle;
    }

    static Text Text(Transform parent, string name, string text)
    {
        var t = Child(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
}
