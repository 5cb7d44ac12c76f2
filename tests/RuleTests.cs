/*
 * Each test starts the player through a Session, drives it with text commands, and checks the
 * result through the saved preferences file, the printed output, scene objects or static
 * GlobalValues fields. Helpers such as Game, Cmd, Tap, Slot0 and Picker come from the statically
 * imported JobTests. Session resets every static field before starting, so a test never inherits
 * another's state. Tests that change process-wide settings, such as the current culture or
 * Host.playing, put them back in a finally block.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Progress_record_is_written_on_leave_and_replayed_on_resume()
    {
        var s = Game();
        // The last key Escape leaves the level, which is what writes the record checked next.
        s.Run(Cmd("click Controls/Palette/#0", Tap(0, 0, 2), "click Controls/Palette/#1", Tap(1, 0, 1, 2, 3), "key Escape"));
        // In the record "2-1,0,1,0:0-1,1,1,1", six of the eight flags are 1, and p0 is 75, so p0
        // reads as the share of set flags: 6 / 8 = 75%.
        Assert.Equal(("2-1,0,1,0:0-1,1,1,1", "75"), (s.Pref("0"), s.Pref("p0")));

        // Resuming from the first slot replays the saved record, and eight frames give the replay
        // time to finish before the scene is inspected.
        s.Run(Slot0, "click ResumeCanvas/ResumePanel/Yes", "frames 8");
        Assert.Equal("color,empty,color,empty", string.Join(",", Enumerable.Range(0, 4).Select(b => s.Find(B(0, b)).tag)));
        // These names are checked because the replay restores them as well as the block tags.
        Assert.Equal(("2", "2", "0"), (s.Find("character/#0").name, s.Find("character/#0/#0").name, s.Find("character/#0/#1").name));
        // The first palette entry still has blocks left while the second is complete and shows the
        // check mark.
        Assert.Equal(("1", Check), (s.Get<Text>("Controls/Palette/#0/Text").text, s.Get<Text>("Controls/Palette/#1/Text").text));
        // The level is not finished yet, so the share button stays hidden.
        Assert.False(s.Find("Complete/Share").activeSelf);
        s.Run(Cmd("click Controls/Palette/#0", Tap(0, 1), "key Escape"));
        // One more tap sets a seventh flag: 7 / 8 = 87.5%.
        Assert.Equal(("1-1,1,1,0:0-1,1,1,1", "87.5"), (s.Pref("0"), s.Pref("p0")));

        // Leaving while the replay still runs saves nothing.
        Assert.EndsWith("scene: List", s.Run(Slot0, "click ResumeCanvas/ResumePanel/Yes", "key Escape"));
        // These are the values from the previous leave, which shows that the interrupted replay
        // wrote nothing.
        Assert.Equal(("1-1,1,1,0:0-1,1,1,1", "87.5"), (s.Pref("0"), s.Pref("p0")));
    }

    [Fact]
    public void Old_saves_are_converted_on_first_launch()
    {
        // The old format stores progress as int, and that form must be detected and rewritten on
        // first launch.
        var s = new Session("int p1=40\nstring 1=a-1001:b-00\nint p2=0\nstring 2=x-11");
        string prefs = s.Run("prefs");
        // Progress keys become float, and the first record's group prefixes are rewritten to 2.
        // Key 2, whose progress is 0, keeps "x-11" as it was, and isNewTemplate marks the
        // conversion as done so it does not run again.
        foreach (string line in new[] { "float p1=40", "string 1=2-1001:2-00", "float p2=0", "string 2=x-11", "int isNewTemplate=1" })
            Assert.Contains(line, prefs.Split('\n'));
    }

    [Fact]
    public void List_has_23_rows_with_ad_slots_at_multiples_of_8_and_models_in_order()
    {
        var s = new Session();
        s.Run("click Canvas/Play");
        // 46 cells at 2 per row give 23 rows, and 6 of those cells are ads, which leaves 40
        // models.
        Assert.Equal((23, 6, 46), (GlobalValues.requiredDataBlocks(), GlobalValues.adsCells, GlobalValues.totalCells));
        var slots = s.Find("Canvas/Scroller").transform.Cast<Transform>().SelectMany(row => row.GetComponent<ListCellView>().slots);
        // Slot i is an ad when i % 8 == 0, and otherwise shows model i - i/8 - 1. For example,
        // slot 45 gives 45 - 5 - 1 = 39.
        Assert.Equal(Enumerable.Range(0, 46).Select(i => i % 8 == 0 ? null : "Images/" + (i - i / 8 - 1)), slots.Select(slot => slot.sprite?.name));
        // Row 4, slot 0 is overall slot 8, which is an ad slot and so cannot be clicked.
        Assert.Equal("not clickable: Canvas/Scroller/#4/#0", s.Run("click Canvas/Scroller/#4/#0"));
        // Row 22, slot 1 is overall slot 45, so it opens model 39, as the next assert checks.
        Assert.Equal("scene: Game", s.Run("click Canvas/Scroller/#22/#1"));
        Assert.Equal(39, GlobalValues.currentModel);
    }

    [Theory]
    [InlineData(60f, 1.5f, 256f, 127.69f)]
    [InlineData(60f, 5f, 153.53f, 256f)]
    [InlineData(150f, 1.5f, 64f, 32f)]
    public void Thumbnail_is_scaled_to_256_only_when_larger(float fieldOfView, float top, float width, float height)
    {
        var s = Game();
        var game = s.Get<GameManager>("Camera");
        s.Get<Camera>("Camera").fieldOfView = fieldOfView;
        // Moving corners 2 and 3 to ±top changes the height the camera has to frame, and so the
        // size of the captured image.
        Transform corners = s.Find("character/#0/Corners").transform;
        (corners.GetChild(2).position, corners.GetChild(3).position) = (new Vector3(0, top, 0), new Vector3(0, -top, 0));
        // textureCreation must run before textureSizeCalculation, because the size check reads
        // what it prepares.
        game.textureCreation();
        Vector2 size = game.textureSizeCalculation();
        // The last argument is the number of decimal places to compare, which allows for float
        // rounding.
        Assert.Equal(width, size.x, 1);
        Assert.Equal(height, size.y, 1);
    }

    [Fact]
    public void Custom_colour_is_saved_and_read_back_in_invariant_culture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with commas, so this shows whether saving and loading the
        // colour ignores the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var s = Game();
            s.Run(Cmd("click Controls/Palette/#0", "click Controls/Palette/#0", "color " + Picker + "Picker #FF8000",
                "click " + Picker + "Done", Tap(0, 0), "key Escape", Slot0, "click ResumeCanvas/ResumePanel/Yes", "frames 4"));
            // 0x80 is 128, and 128 / 255 ≈ 0.50. The dots prove the invariant culture was used
            // even under de-DE.
            Assert.Equal("1.00,0.50,0.00", s.Pref("C0-0"));
            Assert.Contains("0 #FF8000", s.Run("show Controls/Palette"));
            // Only the tapped block takes the custom colour, and the untapped block keeps its own
            // material.
            Assert.Equal("1 [color] material #FF8000\n1 [empty] material #979797", s.Run("show " + B(0, 0), "show " + B(0, 1)));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void Editor_removes_overlaps_groups_equal_neighbours_and_lists_row_colours()
    {
        new Session();
        // The editor code is tested with play mode off, and the flag is restored in finally
        // because it is static.
        Host.playing = false;
        try
        {
            Transform raw = Raw(("FF0000", 0f), ("FF0000", 0.3f), ("FF0000", 0.6f), ("FF0000", 1.2f), ("00FF00", 3), ("FF0000", 5), ("zzzzzz", 7));
            var editor = new GameObject("Editor").AddComponent<Editor>();
            (editor.character, editor.parentPrefab) = (raw, new GameObject("Row"));
            // Blocks at 0.3 and 0.6 overlap the one at 0 and are removed, while the block at 1.2
            // stays.
            editor.removeOverlap();
            Assert.Equal(new[] { 0f, 1.2f, 3, 5, 7 }, raw.Cast<Transform>().Select(b => b.position.x));
            // Only neighbours with the same name are grouped, so the two red runs stay separate
            // rows.
            editor.setParent();
            Assert.Equal(new[] { "FF0000:2", "00FF00:1", "FF0000:1", "zzzzzz:1" }, raw.Cast<Transform>().Select(r => r.name + ":" + r.childCount));
            raw.gameObject.AddComponent<CheckLevelCompletion>();
            // A name that is not a hex colour gives the default colour for that row.
            editor.makeColorList();
            Assert.Equal(new[] { Red, Green, Red, default }, raw.GetComponent<CheckLevelCompletion>().colorList);
            // The first block of the fourth row is expected to be named 4.
            Assert.Equal("4", raw.GetChild(3).GetChild(0).name);
        }
        finally { Host.playing = true; }
    }

    [Theory]
    [InlineData("int gpcount=5", false)]
    [InlineData("int gpcount=6", true)]
    [InlineData("int gpcount=6\nint israted1=1", false)]
    public void Rate_prompt_shows_after_five_games_until_rated(string prefs, bool shown)
    {
        new Session(prefs);
        // Six games are needed for the prompt to show, and the israted1 flag turns it off.
        Assert.Equal(shown, MostUsedMethod.Instance.ShouldShowRate());
    }

    const string Facebook = "https://www.facebook.com/Sample-Page-0000000000000000/", Amazon = "http://www.amazon.com/gp/mas/dl/android?p=ID";

    [Theory]
    [InlineData(false, null, Play, "http://play.google.com/store/search?q=pub:Sample+Games", Facebook)]
    [InlineData(false, "com.android.vending,com.facebook.katana", Play, "market://search?q=pub:Sample+Games", "fb://page/0000000000000000")]
    [InlineData(true, "com.amazon.venezia", "amzn://apps/android?p=ID", "amzn://apps/android?p=ID&showAll=1", Facebook)]
    [InlineData(true, null, Amazon, Amazon + "&showAll=1", Facebook)]
    public void Links_follow_the_store_and_the_installed_apps(bool amazon, string packages, string rate, string more, string like)
    {
        var s = new Session(null, packages);
        GlobalValues.isAmazon = amazon;
        string o = s.Run("click Canvas/LikeUs", "click Canvas/RateUs", "click Canvas/MoreApps", "click Canvas/ShareUs");
        // Only lines that open a URL are compared, in the order like, rate, more. The ID
        // placeholder is replaced by the package name.
        Assert.Equal(new[] { like, rate, more }.Select(url => "open url: " + url.Replace("ID", "com.example.colorbynumber")), o.Split('\n').Where(l => l.StartsWith("open url")));
        // The share text uses the Amazon link on the Amazon build and the Play link otherwise.
        Assert.Contains("Play it. " + (amazon ? Amazon.Replace("ID", "com.example.colorbynumber") : Play), o);
    }

    [Fact]
    public void Saved_thumbnail_missing_falls_back_to_the_bundled_one()
    {
        // The saved progress for models 5 and 6 has no saved image, so the bundled ones must stay.
        new Session("int isNewTemplate=1\nfloat p5=50\nfloat p6=20").Run("frames 1");
        Assert.Equal(new[] { "Images/4", "Images/5", "Images/6", "Images/39" }, new[] { 4, 5, 6, 39 }.Select(i => GlobalValues.images[i]?.name));
    }

    [Theory]
    [InlineData(3, 0, true)]
    [InlineData(4, 0, false)]
    [InlineData(3, 1, false)]
    public void Rating_panel_opens_on_the_third_game_visit_until_rated(int visits, int remindLater, bool shown)
    {
        // Choosing to be reminded later stops the panel from opening again.
        var s = new Session("int remindLater=" + remindLater);
        GlobalValues.numberofScreenOpen = visits;
        s.Run("click Canvas/Play");
        Assert.Equal(shown, s.Find("Canvas/RatingPanel").activeSelf);
    }

    [Fact]
    public void Escape_on_Home_closes_panels_before_opening_the_exit_dialog()
    {
        var s = new Session();
        foreach (string panel in new[] { "Tutorial", "Settings" })
        {
            s.Run("click Canvas/" + panel, "key Escape");
            // Each Escape closes only the panel that is open, so no panel, and no exit dialog, is
            // left open.
            Assert.False(s.Find("Canvas/SettingPanel").activeSelf || s.Find("Canvas/TutorialPanel").activeSelf || s.Find("Canvas/ExitPanel").activeSelf);
        }
        s.Run("key Escape");
        Assert.True(s.Find("Canvas/ExitPanel").activeSelf);
    }

    [Fact]
    public void Escape_on_List_closes_the_rating_panel_before_going_home()
    {
        var s = new Session();
        GlobalValues.numberofScreenOpen = 3;
        s.Run("click Canvas/Play");
        // The first Escape prints nothing and does not change the scene, because it only closes
        // the panel.
        Assert.Equal("", s.Run("key Escape"));
        Assert.False(s.Find("Canvas/RatingPanel").activeSelf);
        Assert.Equal("scene: Home", s.Run("key Escape"));
    }

    [Fact]
    public void Escape_in_Game_closes_the_picker_then_the_resume_panel_unsaved_else_saves()
    {
        var s = Game("int isNewTemplate=1");
        // The second click on the palette entry opens the picker, and Escape closes it without
        // leaving the level.
        s.Run(Cmd("click Controls/Palette/#1", Tap(1, 0), "click Controls/Palette/#1", "key Escape"));
        Assert.False(s.Find(Picker.TrimEnd('/')).activeSelf);
        // The custom colour is saved right away, but the progress is not saved until the level is
        // left.
        Assert.Equal(("0.12,0.53,0.90", null), (s.Pref("C0-1"), s.Pref("p0")));
        Assert.EndsWith("scene: List", s.Run("key Escape"));
        // One of the eight blocks is coloured: 1 / 8 = 12.5%. Leaving also writes the thumbnail,
        // as the next assert checks.
        Assert.Equal("12.5", s.Pref("p0"));
        Assert.True(File.Exists(Path.Combine(s.data, "List", "0.jpg")));

        // This session starts with saved progress and makes no change before leaving.
        s = Game("int isNewTemplate=1\nfloat p0=50\nstring 0=0-1,1,1,1:4-0,0,0,0");
        string o = s.Run("key Escape");
        // Leaving the level shows an interstitial ad.
        Assert.Contains("ad: interstitial YOUR_INTERSTITIAL_ID shown", o);
        Assert.EndsWith("scene: List", o);
        Assert.Equal(("50", "0-1,1,1,1:4-0,0,0,0"), (s.Pref("p0"), s.Pref("0")));
        // With nothing changed, the prefs stay the same and no thumbnail folder is created.
        Assert.False(Directory.Exists(Path.Combine(s.data, "List")));
    }
}
