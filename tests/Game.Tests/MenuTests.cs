/*
 * Covers the menu scene (index 5) and the level select (index 6): solving the menu's own tile
 * puzzle, stepping back with Escape through panels and scenes, the panels shown for a saved name,
 * star totals, sound toggling with one surviving music object, when ads print, the Giftiz button
 * and mission, and the camera size picked for each resolution. Tests begin through Program.Start
 * or by loading a scene index, and read their results from labels, sprites, PlayerPrefs, printed
 * output and the loaded scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SolvingTheMenuPuzzleOpensTheLevelSelect()
    {
        Program.Start();
        // A swipe from (0,0) through (5,0) to (6,0) solves the menu puzzle; four seconds later the
        // level select is loaded with its packs and without the intro.
        Run("swipe 0 0 5 0 6 0", "wait 4");
        Assert.Equal(6, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Packs"));
        Assert.Null(GameObject.Find("Intro"));
    }

    [Fact]
    public void BackStepsThroughTheMenuPanelsReshowsTheTilesAndQuitsFromTheFront()
    {
        Program.Start();
        // Hide and Menu lead on to the Scores panel, whose first name label then exists.
        Run("press Menu Hide", "press Menu", "press Scores");
        Assert.NotNull(GameObject.Find("Name0"));
        // Escape from the scores panel returns to Levels with no objects tagged Cube; a second
        // Escape brings back the menu with its seven cubes, the hand and the follower. Only Escape
        // from the front menu asks the host to quit.
        Run("key Escape");
        Assert.NotNull(GameObject.Find("Levels"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Cube"));
        Run("key Escape");
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.Equal(7, GameObject.FindGameObjectsWithTag("Cube").Length);
        Assert.NotNull(GameObject.Find("Hand"));
        Assert.NotNull(GameObject.Find("Follower"));
        Assert.False(Host.QuitRequested);
        Run("key Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void BackStepsFromAPackToThePacksAndOnToTheMenu()
    {
        Load(6);
        // Escape from a pack returns to the pack list and removes the level buttons; Escape there
        // fades back to scene 5.
        Run("press GettingStarted", "key Escape");
        Assert.NotNull(GameObject.Find("Packs"));
        Assert.Null(GameObject.Find("Level1"));
        Run("key Escape", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void BackFromALevelFadesToTheMenu()
    {
        Load(1);
        Run("key Escape", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
    }

    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, true, false)]
    public void HidePanelsFollowsWhetherANameIsSaved(bool named, bool panel4, bool panel5)
    {
        // With a saved PlayerName, panel4 is shown and panel5 hidden; without one it is the other
        // way round.
        if (named) PlayerPrefs.SetString("PlayerName", "ann");
        Program.Start();
        var panels = GameObject.Find("BackButton").GetComponent<BackButtonPanels>();
        Assert.Equal(panel4, panels.panel4.activeSelf);
        Assert.Equal(panel5, panels.panel5.activeSelf);
    }

    [Fact]
    public void TheLevelSelectShowsPackTotalsAndEachLevelsStars()
    {
        PlayerPrefs.SetInt("Level1Star", 3);
        PlayerPrefs.SetInt("Level2Star", 1);
        PlayerPrefs.SetInt("Level31Star", 2);
        Load(6);
        // Pack totals sum the saved stars of their levels out of 90, that is 30 levels at three
        // stars: 3 + 1 = 4 for Getting Started, and 2 for Level Up from level 31.
        Assert.Equal("4/90", Label("GettingStartedStars"));
        Assert.Equal("2/90", Label("LevelUpStars"));
        // The total's font size is 1280 / 40 = 32.
        Assert.Equal(1280 / 40, GameObject.Find("LevelUpStars").GetComponent<UILabel>().fontSize);
        Run("press GettingStarted");
        // Three stars show the ThreeStar sprite, one star the Star sprite, and no stars hide the
        // sprite with alpha 0.
        Assert.Equal("ThreeStar", GameObject.Find("Level1Stars").GetComponent<UISprite>().spriteName);
        Assert.Equal("Star", GameObject.Find("Level2Stars").GetComponent<UISprite>().spriteName);
        Assert.Equal(0, GameObject.Find("Level3Stars").GetComponent<UISprite>().alpha);
        Run("press Level2", "wait 2");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SoundTogglesAfterTheForgivenFirstCallAndTheMusicStaysSingle()
    {
        Program.Start();
        var music = GameObject.Find("Music");
        // The first OnClicked after opening the menu leaves the volume at 1; later calls toggle it
        // between 0 and 1 and save Off and On.
        Run("press Menu", "press Sound OnClicked");
        Assert.Equal(1, AudioListener.volume);
        Run("press Sound OnClicked");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Run("press Sound OnClicked");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
        // After going to the levels and back, the menu holds exactly one object tagged Music, the
        // one found at start.
        Run("press Levels", "wait 2", "key Escape", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("Music")));
    }

    [Fact]
    public void AnAdShowsNowAndThenWhenALevelPastSixLoads()
    {
        Levels(8, new[] { "S.E" });
        Random.seed = 1;
        // Both loads are past level 6: seed 1 gives no ad on level 7, seed 0 gives one on level 8.
        Load(7);
        Assert.DoesNotContain("[AdBuddiz]", Printed);
        Random.seed = 0;
        Load(8);
        Assert.Contains("[AdBuddiz] an ad was shown", Printed);
    }

    // Seed 0 makes the first roll of each load 7, an ad's roll.
    [Fact]
    public void NoAdOnTheFirstSixLevelsTheSameLevelTwiceOrTheMenu()
    {
        Levels(8, new[] { "S.E" });
        // Of these four loads only one prints, so the level select, the second load of 7 and scene
        // 10 show no ad.
        foreach (var level in new[] { 6, 7, 7, 10 })
        {
            Random.seed = 0;
            Load(level);
        }
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "AdBuddiz"));
    }

    [Theory]
    [InlineData(GiftizBinding.GiftizButtonState.NoAlert, "GiftizTileLogo")]
    [InlineData(GiftizBinding.GiftizButtonState.NewBadge, "GiftizTileLogoBadge")]
    [InlineData(GiftizBinding.GiftizButtonState.NewMessage, "GiftizTileLogoWarning")]
    public void TheGiftizButtonFollowsTheStateAndPassesClicksOn(GiftizBinding.GiftizButtonState state, string sprite)
    {
        // The button's sprite follows the state set before the menu starts, and a press on it is
        // passed on to Giftiz.
        GiftizBinding.giftizButtonState = state;
        Program.Start();
        Run("press Menu", "press Giftiz");
        Assert.Equal(sprite, GameObject.Find("Giftiz").GetComponent<UISprite>().spriteName);
        Assert.Contains("[Giftiz] button clicked", Printed);
    }

    [Fact]
    public void TheGiftizMissionIsReportedOnceAt25Stars()
    {
        Levels(9, new[] { "S.E" });
        // Seven levels at three stars give 21; solving level 9 on top stays short of the 25 in the
        // test name, while one star saved for level 8 brings the total there. The mission is
        // reported on that solve and not again on the next.
        for (int level = 1; level <= 7; level++) PlayerPrefs.SetInt("Level" + level + "Star", 3);
        Load(9);
        Run("tap 1 0", "tap 2 0");
        Assert.DoesNotContain("mission complete", Printed);
        PlayerPrefs.SetInt("Level8Star", 1);
        Load(9);
        Run("tap 1 0", "tap 2 0");
        Assert.Contains("[Giftiz] mission complete", Printed);
        Load(9);
        Run("tap 1 0", "tap 2 0");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed, "mission complete"));
    }

    [Theory]
    [InlineData(1280, 720, 2.8f)]
    [InlineData(1920, 1200, 3.2f)]
    [InlineData(1024, 600, 3.3f)]
    [InlineData(800, 480, 3.1f)]
    [InlineData(854, 480, 3.4f)]
    [InlineData(960, 640, 3.5f)]
    [InlineData(1000, 500, 3f)]
    public void TheCameraSizeFollowsTheResolution(int width, int height, float size)
    {
        // Each resolution maps to its own orthographic size, and the UI Root stays in the scene.
        Scenes.Setup(width, height);
        Load(1);
        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.NotNull(GameObject.Find("UI Root"));
    }

    [Fact]
    public void OnFourToThreeTheUiPadTakesTheUiRootsPlace()
    {
        // At 1024 x 768, a 4:3 screen, the UI Root is gone and a HUD clone holds the labels, with
        // camera size 3.6 and a shifted position. Moves, the level name and Escape still work, and
        // the menu then uses size 4.
        Scenes.Setup(1024, 768);
        Load(1);
        Assert.Null(GameObject.Find("UI Root"));
        Assert.NotNull(GameObject.Find("HUD(Clone)"));
        Assert.Equal(3.6f, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(2.5f, 10, -1.5f), Camera.main.transform.position);
        Run("tap 3 0");
        Assert.Equal("3", Label("MoveCount"));
        Assert.Equal("Getting Started - 1", Label("LevelName"));
        Run("key Escape", "wait 2");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(4, Camera.main.orthographicSize);
    }
}
