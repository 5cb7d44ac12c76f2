/*
 * Drives the game through Session, which replays text commands such as click, tap, drag, key,
 * frames, show and color and returns what they print. Each test checks that output, prefs read
 * with Pref, objects found by path with Find and Get, and files written under the session's data
 * folder. The helpers build the commands: Game opens model 0 from the List, B names a block by row
 * and index, and Tap and Cmd turn several taps into separate command lines. Static state such as
 * GlobalValues, MostUsedMethod.Instance and Host.playing is read directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing a user does, through the player's commands.</summary>
public class JobTests
{
    /// <summary>
    /// Slot0 is the List's first slot, which opens model 0, and Picker prefixes the colour picker's
    /// controls; Check is the text a palette button shows once every block of its number is
    /// coloured.
    /// </summary>
    internal const string Check = "\uF05D", Slot0 = "click Canvas/Scroller/#0/#1", Picker = "PickerCanvas/ColorPallete/";
    internal const string Play = "https://play.google.com/store/apps/details?id=com.example.colorbynumber";

    /// <summary>Model 0 (2 rows of 4 blocks) opened from the List.</summary>
    internal static Session Game(string prefs = null)
    {
        var s = new Session(prefs);
        s.Run("click Canvas/Play", Slot0);
        return s;
    }

    internal static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1);

    /// <summary>
    /// B(1, 3) gives "character/#0/#1/#3", the fourth block of the second row of the opened model.
    /// </summary>
    internal static string B(int row, int block) => $"character/#0/#{row}/#{block}";
    internal static string Tap(int row, params int[] blocks) => string.Join("\n", blocks.Select(b => "tap " + B(row, b)));
    /// <summary>
    /// Tap joins its lines with newlines, so Cmd splits every argument on them to give Run one
    /// command per line.
    /// </summary>
    internal static string[] Cmd(params string[] lines) => lines.SelectMany(l => l.Split('\n')).ToArray();
    internal static Texture2D Image(string path)
    {
        // LoadImage replaces the 1-by-1 size with the file's own, so width and height report the
        // saved image.
        var t = new Texture2D(1, 1);
        t.LoadImage(File.ReadAllBytes(path));
        return t;
    }

    [Fact]
    public void Launch_restores_settings_and_saved_thumbnails()
    {
        var first = new Session();
        first.Run(Cmd("click Canvas/Settings", "click Canvas/SettingPanel/Music", "click Canvas/SettingPanel/LongPress",
            "click Canvas/Play", Slot0, "click Controls/Palette/#0", Tap(0, 0), "click Controls/Back"));
        Assert.Equal("1", first.Pref("isNewTemplate"));
        // The third argument reuses the first session's data folder, so this launch starts on Home
        // with its settings and thumbnail.
        var s = new Session(null, null, first.data);
        Assert.Equal("scene: Home", s.output[0]);
        Assert.Contains("sound: Background unmuted", s.output);
        Assert.True(s.Get<Toggle>("Canvas/SettingPanel/Music").isOn && s.Get<Toggle>("Canvas/SettingPanel/LongPress").isOn);
        Assert.NotNull(s.Find("Music"));
        // Slot 0 now uses the saved thumbnail file while slot 39 keeps its resource image.
        Assert.Equal("0.jpg", GlobalValues.images[0].name);
        Assert.Equal("Images/39", GlobalValues.images[39].name);
    }

    [Fact]
    public void Home_settings_switch_music_and_long_press_and_are_remembered()
    {
        var s = new Session();
        string o = s.Run("click Canvas/Settings", "click Canvas/SettingPanel/Music", "click Canvas/SettingPanel/LongPress", "click Canvas/SettingPanel/Close");
        Assert.Contains("sound: Background unmuted", o);
        Assert.False(s.Find("Canvas/SettingPanel").activeSelf);
        // Both toggles are stored as 1 and stay on after leaving Home and coming back; clicking
        // them again mutes the music and stores 0.
        Assert.Equal(("1", "1"), (s.Pref("IsMusicOn"), s.Pref("IsLongPress")));
        s.Run("click Canvas/Play", "click Canvas/Back");
        Assert.True(s.Get<Toggle>("Canvas/SettingPanel/Music").isOn && s.Get<Toggle>("Canvas/SettingPanel/LongPress").isOn);
        o = s.Run("click Canvas/Settings", "click Canvas/SettingPanel/Music", "click Canvas/SettingPanel/LongPress");
        Assert.Contains("sound: Background muted", o);
        Assert.Equal(("0", "0"), (s.Pref("IsMusicOn"), s.Pref("IsLongPress")));
        Assert.False(GlobalValues.isLongPress);
    }

    [Fact]
    public void Tutorial_plays_the_video_and_close_pauses_it()
    {
        var s = new Session();
        Assert.Equal("video: playing", s.Run("click Canvas/Tutorial"));
        Assert.True(s.Find("Canvas/TutorialPanel").activeSelf);
        Assert.Equal("video: paused", s.Run("click Canvas/TutorialPanel/Close"));
        Assert.False(s.Find("Canvas/TutorialPanel").activeSelf);
    }

    [Fact]
    public void Escape_opens_the_exit_dialog_no_closes_yes_quits()
    {
        var s = new Session();
        s.Run("key Escape");
        Assert.True(s.Find("Canvas/ExitPanel").activeSelf);
        s.Run("click Canvas/ExitPanel/No");
        Assert.False(s.Find("Canvas/ExitPanel").activeSelf);
        Assert.Equal("quit", s.Run("key Escape", "click Canvas/ExitPanel/Yes"));
    }

    [Fact]
    public void Home_links_like_rate_share_and_remove_ads()
    {
        var s = new Session();
        Assert.Equal("open url: https://www.facebook.com/Sample-Page-0000000000000000/", s.Run("click Canvas/LikeUs"));
        Assert.Equal("open url: " + Play, s.Run("click Canvas/RateUs"));
        Assert.Contains("This Game is Awsome Play it. " + Play, s.Run("click Canvas/ShareUs"));
        Assert.Equal(64, Image(Path.Combine(s.data, "screentoshare.png")).width);
        // Remove Ads hides both banners and stores removeAds, after which Back from a picture
        // prints no interstitial.
        Assert.Equal("ad: banner YOUR_BANNER_ID_1 hidden\nad: banner YOUR_BANNER_ID_2 hidden", s.Run("click Canvas/RemoveAds"));
        Assert.Equal("1", s.Pref("removeAds"));
        Assert.DoesNotContain("interstitial", s.Run("click Canvas/Play", Slot0, "click Controls/Back"));
    }

    [Fact]
    public void List_opens_pictures_goes_home_and_asks_for_a_rating_on_the_third_visit()
    {
        var s = new Session();
        s.Run("click Canvas/Play");
        // Each visit opens model 0 and returns to the List with Escape; the rating panel stays
        // hidden until after the third return.
        for (int visit = 1; visit <= 3; visit++)
        {
            Assert.False(s.Find("Canvas/RatingPanel").activeSelf);
            Assert.Equal("scene: Game", s.Run(Slot0).Split('\n')[0]);
            Assert.Equal(0, GlobalValues.currentModel);
            s.Run("key Escape");
        }
        Assert.True(s.Find("Canvas/RatingPanel").activeSelf);
        Assert.Equal("open url: " + Play, s.Run("click Canvas/RatingPanel/Yes"));
        Assert.Equal("1", s.Pref("remindLater"));
        Assert.False(s.Find("Canvas/RatingPanel").activeSelf);
        // Back and Escape on the List both return Home.
        Assert.Contains("scene: Home", s.Run("click Canvas/Back"));
        Assert.Contains("scene: Home", s.Run("click Canvas/Play", "key Escape"));
    }

    [Fact]
    public void Game_starts_with_numbered_coloured_palette_and_grey_model()
    {
        var s = Game();
        string o = s.Run("show Controls/Palette", "show " + B(0, 0), "show " + B(1, 3));
        // Palette buttons show their colour and number, one more than the index; row 0's blocks
        // carry number 1 and row 1's number 2.
        Assert.Equal("Palette\n  0 #E53935\n    Text \"1\"\n  1 #1E88E5\n    Text \"2\"\n1 [empty] material #6C6C6C\n2 [empty] material #737373", o);
        Assert.True(s.Find("character/#0").activeInHierarchy);
        Assert.False(s.Find("ResumeCanvas/ResumePanel").activeSelf);
    }

    [Fact]
    public void Resume_yes_replays_saved_progress_and_no_clears_it()
    {
        // Progress "0" holds rows split by colons, each a count of blocks left, a dash and a flag
        // per block; 4 of 8 blocks done matches p0 of 50.
        const string saved = "int isNewTemplate=1\nfloat p0=50\nstring 0=0-1,1,1,1:4-0,0,0,0";
        var s = Game(saved);
        Assert.True(s.Find("ResumeCanvas/ResumePanel").activeSelf);
        Assert.False(s.Find("character/#0").activeSelf || s.Find("Controls").activeSelf);
        // The replay needs frames; after eight, row 0 shows palette 0's colour, row 1 is still
        // empty and palette 0 shows Check.
        s.Run("click ResumeCanvas/ResumePanel/Yes", "frames 8");
        Assert.Equal("1 [color] material #E53935", s.Run("show " + B(0, 3)));
        Assert.Equal("empty", s.Find(B(1, 0)).tag);
        Assert.Equal((Check, "2"), (s.Get<Text>("Controls/Palette/#0/Text").text, s.Get<Text>("Controls/Palette/#1/Text").text));
        Assert.False(s.Find("Complete/Share").activeSelf);

        // C0-1 is a stored colour for palette 1 of model 0; No deletes it with the progress and
        // percentage, then shows the model.
        s = Game(saved + "\nstring C0-1=0.00,1.00,0.00");
        s.Run("click ResumeCanvas/ResumePanel/No");
        Assert.Equal((null, null, null), (s.Pref("0"), s.Pref("p0"), s.Pref("C0-1")));
        Assert.True(s.Find("character/#0").activeSelf && s.Get<Button>("Controls/Palette/#0").interactable);
    }

    [Fact]
    public void Palette_selects_then_picks_saves_and_resets_a_colour()
    {
        var s = Game();
        // Selecting number 1 tags its blocks grey and scores none of its 4 blocks coloured.
        s.Run("click Controls/Palette/#0");
        Assert.Equal("grey", s.Find(B(0, 1)).tag);
        Assert.Equal("Score\n  Coloured \"0\"\n  Total \"4\"", s.Run("show Controls/Score"));
        // Clicking the selected button again opens the picker; a pick recolours the button and
        // block at once, and Done stores it as C0-0 with two decimals per channel.
        s.Run("click Controls/Palette/#0", "color " + Picker + "Picker #00FF00");
        Assert.Contains("0 #00FF00", s.Run("show Controls/Palette"));
        Assert.Equal(Green, s.Get<CheckSameColorCompletion>("character/#0/#0").getMaterial().color);
        s.Run("click " + Picker + "Done");
        Assert.False(s.Find(Picker.TrimEnd('/')).activeSelf);
        Assert.Equal("0.00,1.00,0.00", s.Pref("C0-0"));
        s.Run("click Controls/Palette/#0", "click " + Picker + "Reset");
        Assert.Contains("0 #E53935", s.Run("show Controls/Palette"));
        Assert.Null(s.Pref("C0-0"));
    }

    [Fact]
    public void Colouring_by_tap_and_long_press_drag_finishes_rows_and_picture()
    {
        var s = new Session();
        s.Run("click Canvas/Settings", "click Canvas/SettingPanel/LongPress", "click Canvas/SettingPanel/Close", "click Canvas/Play", Slot0);
        s.Run(Cmd("click Controls/Palette/#0", Tap(1, 0), Tap(0, 0)));
        // A tap on a block of another number leaves it empty; a tap on a number-1 block colours it
        // and counts one.
        Assert.Equal(("empty", "color"), (s.Find(B(1, 0)).tag, s.Find(B(0, 0)).tag));
        Assert.Equal("1", s.Get<Text>("Controls/Score/Coloured").text);
        s.Run(Cmd(Tap(0, 1, 2, 3)));
        Assert.Equal(Check, s.Get<Text>("Controls/Palette/#0/Text").text);
        string a = B(1, 0);
        // Each drag argument names the block under the pointer at a step: holding four steps
        // colours only the held block, while holding six before moving colours every block passed.
        s.Run("click Controls/Palette/#1", $"drag {a} {a} {a} {a} {B(1, 1)}");
        Assert.Equal(("color", "grey"), (s.Find(B(1, 0)).tag, s.Find(B(1, 1)).tag));
        a = B(1, 1);
        s.Run($"drag {a} {a} {a} {a} {a} {a} {B(1, 2)} {B(1, 3)}");
        Assert.All(Enumerable.Range(0, 4), b => Assert.Equal("color", s.Find(B(1, b)).tag));
        // Finishing the picture shows Share and the fireworks and hides the score.
        Assert.True(s.Find("Complete/Share").activeSelf && s.Find("Complete/FireCrackers").activeSelf);
        Assert.False(s.Find("Controls/Score").activeSelf);
    }

    [Fact]
    public void View_switches_grey_and_numbered_colour_and_resets_with_animation()
    {
        var s = Game();
        // The Colour view shows the selected number's blocks grey and the others white, each with
        // its number's texture; Grey returns to the plain materials.
        Assert.Equal("1 [grey] material #808080 Textures/1\n2 [empty] material #FFFFFF Textures/2",
            s.Run("click Controls/Palette/#0", "click Controls/Colour", "show " + B(0, 0), "show " + B(1, 0)));
        Assert.Equal("1 [empty] material #FFFFFF Textures/1\n2 [grey] material #808080 Textures/2",
            s.Run("click Controls/Palette/#1", "show " + B(0, 0), "show " + B(1, 0)));
        Assert.Equal("1 [empty] material #6C6C6C", s.Run("click Controls/Grey", "show " + B(0, 0)));
        var camera = s.Get<Camera>("Camera");
        camera.transform.position = new Vector3(1, 2, -5);
        camera.fieldOfView = 30;
        s.Find("character/#0").transform.eulerAngles = new Vector3(0, 45, 0);
        s.Run("click Controls/Reset", "frames 8");
        // Eight frames in, the field of view lies between 30 and 60, so Reset animates; ten more
        // frames reach the rest pose.
        Assert.InRange(camera.fieldOfView, 31, 59);
        s.Run("frames 10");
        Assert.Equal((new Vector3(0, 0, -10), 60f), (camera.transform.position, camera.fieldOfView));
        Assert.True(Vector3.Distance(s.Find("character/#0").transform.eulerAngles, Vector3.zero) < 1e-3f);
    }

    [Fact]
    public void Back_saves_progress_and_thumbnail_and_shows_the_interstitial()
    {
        var s = Game();
        string o = s.Run(Cmd("click Controls/Palette/#0", Tap(0, 0), "click Controls/Back"));
        Assert.Contains("ad: interstitial YOUR_INTERSTITIAL_ID shown", o);
        Assert.EndsWith("scene: List", o);
        // One of 8 blocks coloured gives p0 12.5, and row 0 saves as 3 left with only its first
        // flag set.
        Assert.Equal(("3-1,0,0,0:4-0,0,0,0", "12.5"), (s.Pref("0"), s.Pref("p0")));
        Texture2D thumb = Image(Path.Combine(s.data, "List", "0.jpg"));
        Assert.Equal((256, 128), (thumb.width, thumb.height));
        Assert.Equal("Slot #FFFFFF sprite=0.jpg", s.Run("show Canvas/Scroller/#0/#1"));
    }

    [Fact]
    public void Completion_screen_shares_saves_to_gallery_and_rates()
    {
        // A saved finished picture, both rows at 0 left and p0 at 100, replayed over twenty frames
        // into the completion screen.
        var s = Game("int isNewTemplate=1\nfloat p0=100\nstring 0=0-1,1,1,1:0-1,1,1,1");
        s.Run("click ResumeCanvas/ResumePanel/Yes", "frames 20", "click Complete/FireCrackers/Rating/Later");
        Assert.False(s.Find("Complete/FireCrackers").activeSelf);
        // After Later hides the fireworks, Share shows them again with Download; the shared
        // image's first pixel is white, the camera background afterwards is not.
        string o = s.Run("click Complete/Share");
        Assert.Contains("share: action=android.intent.action.SEND", o);
        Assert.Equal(Color.white, Image(Path.Combine(s.data, "screentoshare.png")).GetPixels()[0]);
        Assert.True(s.Find("Complete/FireCrackers").activeSelf && s.Find("Complete/Download").activeSelf);
        Assert.NotEqual(Color.white, s.Get<Camera>("Camera").backgroundColor);
        // Download writes a file under the gallery folder and shows a toast at full alpha that
        // fades to 0 within twenty frames.
        o = s.Run("click Complete/Download");
        Assert.StartsWith("file written: " + Path.Combine(s.gallery, "Beauty 3D Color by Number", "Beauty3D_"), o);
        Assert.Equal("Toast alpha=1\n  Text \"Saved to Gallery\"", s.Run("show ToastCanvas/Toast"));
        Assert.StartsWith("Toast alpha=0", s.Run("frames 20", "show ToastCanvas/Toast"));
        Assert.Equal("open url: " + Play, s.Run("click Complete/FireCrackers/Rating/Yes"));
        Assert.Equal("1", s.Pref("remindLater"));
        Assert.EndsWith("scene: List", s.Run("click Complete/Home"));
        Assert.Equal("100", s.Pref("p0"));
    }

    [Fact]
    public void Key_S_writes_the_designer_thumbnail()
    {
        var s = Game();
        // Key S prints an error line holding the data folder, writes a 415-pixel-wide List/0.jpg
        // and stores no progress.
        Assert.Equal("error: " + s.data, s.Run("key S"));
        Assert.Equal(415, Image(Path.Combine(s.data, "List", "0.jpg")).width);
        Assert.Null(s.Pref("0"));
    }

    static GameObject Block(string name, Transform parent, float x)
    {
        var b = new GameObject(name);
        b.AddComponent<MeshFilter>();
        b.AddComponent<MeshRenderer>();
        b.transform.SetParent(parent, false);
        b.transform.position = new Vector3(x, 0, 0);
        return b;
    }

    /// <summary>A raw model: blocks named by colour at those x positions.</summary>
    internal static Transform Raw(params (string name, float x)[] blocks)
    {
        var raw = new GameObject("Raw").transform;
        foreach (var (name, x) in blocks) Block(name, raw, x);
        return raw;
    }

    [Fact]
    public void Editor_sets_up_raw_and_new_template_models_and_removes_extra_blocks()
    {
        new Session();
        // Host.playing is static, so the finally block turns it back on for the other tests.
        Host.playing = false;
        try
        {
            // Of five blocks, setUp keeps four in two rows, names rows and root by block count,
            // numbers blocks 1 and 2 and centres the new parent at x 3, between 0 and 6.
            Transform raw = Raw(("FF0000_a", 0f), ("FF0000_b", 0.5f), ("FF0000_c", 2f), ("00FF00_a", 4), ("00FF00_b", 6));
            var editor = new GameObject("Editor").AddComponent<Editor>();
            (editor.character, editor.parentPrefab, editor.newApplication) = (raw, new GameObject("Row"), true);
            editor.setUp();
            Assert.Equal(("4", 3f), (raw.name, raw.parent.position.x));
            Assert.Equal(new[] { "2:1,1", "2:2,2" }, raw.Cast<Transform>().Select(r => r.name + ":" + string.Join(",", r.Cast<Transform>().Select(b => b.name))));
            // colorList follows the hex prefixes in first-seen order, matching Red then Green.
            Assert.Equal(new[] { Red, Green }, raw.GetComponent<CheckLevelCompletion>().colorList);
            Transform block = raw.GetChild(1).GetChild(1);
            Assert.True(block.tag == "empty" && block.GetComponent<MouseListener>() && block.GetComponent<BoxCollider>());
            Assert.Equal("2", block.GetComponent<MeshRenderer>().sharedMaterial.name);

            new GameObject("Corners").transform.SetParent(raw, false);
            // removeExtraBlocks, run on the wrapper, drops the coloured blocks, renames the root
            // 2, keeps Corners and recentres the parent at 4, between 2 and 6.
            raw.GetChild(0).GetChild(1).tag = raw.GetChild(1).GetChild(1).tag = "color";
            editor.character = raw.parent;
            editor.removeExtraBlocks();
            Assert.Equal(new[] { "2", "1", "1", "Corners" }, new[] { raw }.Concat(raw.Cast<Transform>()).Select(t => t.name));
            Assert.Equal(("empty", 4f), (raw.GetChild(1).GetChild(0).tag, raw.parent.position.x));
            Assert.Equal((2f, 6f), (raw.GetChild(0).GetChild(0).position.x, raw.GetChild(1).GetChild(0).position.x));

            // Rows named 2 and 1 hold 3 and 1 blocks, and newApplication stays false.
            var template = new GameObject("T").transform;
            template.gameObject.AddComponent<CheckLevelCompletion>();
            foreach (var (row, blocks) in new[] { ("2", 3), ("1", 1) })
            {
                var r = new GameObject(row).transform;
                r.SetParent(template, false);
                for (int i = 0; i < blocks; i++) Block("b", r, i);
            }
            editor = new GameObject("Editor").AddComponent<Editor>();
            (editor.character, editor.colorList) = (template, new() { Red, Blue });
            // setUp renames root and rows by block count, reverses the colour list, turns shadows
            // on and wraps the model in a parent.
            editor.setUp();
            Assert.Equal(new[] { "4", "3", "1" }, new[] { template }.Concat(template.Cast<Transform>()).Select(t => t.name));
            Assert.Equal(new[] { Blue, Red }, template.GetComponent<CheckLevelCompletion>().colorList);
            Assert.Equal("2", template.GetChild(1).GetChild(0).name);
            Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.On, template.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode);
            Assert.NotNull(template.parent);
        }
        finally { Host.playing = true; }
    }

    [Fact]
    public void MostUsedMethod_rates_shares_takes_screenshots_and_gives_ad_ids()
    {
        var s = new Session("int gpcount=9", "com.android.vending");
        var m = MostUsedMethod.Instance;
        s.Run("frames 1");
        // With gpcount at 9, ShouldShowRate is true until YesRateUs opens the store and stores
        // israted1.
        Assert.True(m.ShouldShowRate());
        m.YesRateUs();
        Assert.Equal(("open url: " + Play, "1"), (s.output.Last(), s.Pref("israted1")));
        Assert.False(m.ShouldShowRate());
        Assert.Equal("market://search?q=pub:Sample+Games", m.getMoreAppLink());
        m.shareMethod("u", "hi", false);
        Assert.Equal("share: action=android.intent.action.SEND android.intent.extra.TEXT=hi u type=text/plain", s.output.Last());
        m.TakeScreenShotandSave();
        // The screenshot is written on the next frame, so the file line comes from frames 1.
        Assert.Equal("file written: " + Path.Combine(s.data, "screentoshare.png"), s.Run("frames 1"));
        Assert.Equal(("YOUR_ANDROID_BANNER_AD_UNIT_ID", "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID"), (m.getAdmobBannerId(), m.getAdmobInterId()));
        Assert.False(m.shouldShowRemoveAdsButton());
    }

    [Fact]
    public void Small_scene_scripts_animate_open_links_load_levels_and_colour_renderers()
    {
        var s = new Session();
        Transform icon = s.Find("Canvas/Icon").transform;
        float z = icon.eulerAngles.z;
        s.Run("frames 10");
        // The home icon turns 2 degrees about z over ten frames, and the background colour has
        // moved from white.
        Assert.Equal(2f, icon.eulerAngles.z - z, 3);
        Assert.NotEqual(Color.white, s.Get<Image>("Canvas/Background").color);
        Assert.Equal("open url: http://play.google.com/store/search?q=pub:Sample+Games", s.Run("click Canvas/MoreApps"));
        Assert.Contains("scene: Home", s.Run("click Canvas/Play", "click Canvas/Home"));

        var shared = new Material();
        var other = new GameObject("Other").AddComponent<MeshRenderer>();
        var go = new GameObject("Painted");
        // Both renderers share one material: while useSharedMaterial holds, RenderColor paints it,
        // so the other renderer sees Red; once off, Blue goes to its own material.
        other.sharedMaterial = go.AddComponent<MeshRenderer>().sharedMaterial = shared;
        var paint = go.AddComponent<RenderColor>();
        paint.color = Red;
        Assert.Equal(Red, other.sharedMaterial.color);
        paint.useSharedMaterial = false;
        paint.color = Blue;
        Assert.Equal((Blue, Red), (paint.color, shared.color));
    }
}
