/*
 * Drives levels through scripted taps, swipes, waits and key presses, then checks the HUD labels,
 * the flipped and swiped state of tiles, the follower's position, saved stars and scene changes.
 * Each test loads a scene by index, sometimes after replacing level layouts and star thresholds
 * through Levels, and feeds its input through Run before asserting. Move and tile counts are read
 * as label text, so the move totals below are traced as sums of the tiles each tap flipped or
 * unflipped.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TapsAndSwipesFlipRowsFromTheCurrentTile()
    {
        Load(1);
        // From the start tile, a tap three tiles along flips the whole row at once: three tiles
        // and three moves, so the tile count goes from 1/12 to 4/12.
        Run("tap 3 0");
        Assert.Equal("3", Label("MoveCount"));
        Assert.Equal("4/12", Label("TileCount"));
        Assert.Contains("  soo@#\n", Program.Screen());
        // The swipe adds (3,-1) and then the row (2,-1), (1,-1), (0,-1): four more tiles and four
        // more moves, giving 7 and 8/12.
        Run("swipe 3 0 3 -1 0 -1");
        Assert.Equal("7", Label("MoveCount"));
        Assert.Equal("8/12", Label("TileCount"));
        Assert.Contains("  sooo#\n  @ooo", Program.Screen());
        // Once the swipe has ended, a tile it crossed is no longer marked as swiped.
        Assert.False(Tile(0, -1).swiped);
    }

    [Fact]
    public void TappingBackAlongThePathUnflipsIt()
    {
        Load(1);
        // Tapping (1,0) from (3,0) unflips (3,0) and (2,0), and each unflipped tile also costs a
        // move, so the count is 3 + 2 = 5 and the tiles drop from 4/12 to 2/12.
        Run("tap 3 0", "tap 1 0");
        Assert.Equal("5", Label("MoveCount"));
        Assert.Equal("2/12", Label("TileCount"));
        Assert.True(Tile(1, 0).flipped);
        Assert.False(Tile(2, 0).flipped || Tile(3, 0).flipped);
    }

    [Fact]
    public void UndoOnlyGoesBackAlongThePath()
    {
        Load(1);
        // The first three taps flip 3 + 1 + 3 = 7 tiles; the count is still 7 after the taps on
        // (0,0) and (1,0), so neither of them changed anything.
        Run("tap 3 0", "tap 3 -1", "tap 0 -1", "tap 0 0", "tap 1 0");
        Assert.Equal("7", Label("MoveCount"));
        Assert.True(Tile(0, -1).flipped);
        // Tapping back along the row to (2,-1) unflips (0,-1) and (1,-1) for two more moves, and
        // the follower returns to that tile.
        Run("tap 2 -1");
        Assert.Equal("9", Label("MoveCount"));
        Assert.False(Tile(0, -1).flipped || Tile(1, -1).flipped);
        Assert.Equal(new Vector3(2, 0, -1), GameObject.Find("Follower").transform.position);
    }

    [Fact]
    public void AnUndoTapOffThePathLeavesNoMarkThatStopsALaterUndo()
    {
        Levels(1, new[] { "S.D.", "...." });
        Load(1);
        // After the tap on (3,-1), the taps back through (1,0) to (0,0) must still undo both row
        // tiles and bring the follower to the origin.
        Run("tap 2 0", "tap 3 -1", "tap 1 0", "tap 2 0", "tap 0 0");
        Assert.False(Tile(1, 0).flipped || Tile(2, 0).flipped);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Follower").transform.position);
    }

    [Fact]
    public void TheTeleporterPairCarriesThePath()
    {
        Load(2);
        // One tap covers the two tiles up to the entry teleporter; both ends of the pair flip and
        // the follower comes out at the exit (0,0,-2), for only two moves.
        Run("tap 2 0");
        Assert.True(GameObject.Find("Teleporter").GetComponent<Cube>().flipped);
        Assert.True(GameObject.Find("Teleporter2").GetComponent<Cube>().flipped);
        Assert.Equal(new Vector3(0, 0, -2), GameObject.Find("Follower").transform.position);
        Assert.Equal("2", Label("MoveCount"));
        Assert.NotNull(GameObject.Find("TeleporterEffect(Clone)"));
    }

    [Fact]
    public void HoldingTheTeleporterExitTakesTheJumpBack()
    {
        Load(2);
        Run("tap 2 0");
        var exit = Program.At(0, -2);
        // Seventeen copies of one point keep the touch on the exit tile for the whole swipe; this
        // undoes the jump, unflips both teleporters, returns the follower to (1,0,0) and adds one
        // move, 2 + 1 = 3.
        Program.Swipe(exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit, exit);
        Assert.False(GameObject.Find("Teleporter").GetComponent<Cube>().flipped);
        Assert.False(GameObject.Find("Teleporter2").GetComponent<Cube>().flipped);
        Assert.Equal(new Vector3(1, 0, 0), GameObject.Find("Follower").transform.position);
        Assert.Equal("3", Label("MoveCount"));
    }

    [Fact]
    public void ABlockerStopsARow()
    {
        Levels(1, new[] { "S.#.." });
        Load(1);
        // Only one move is counted in all, the tap on (1,0), so the taps whose row runs across
        // (2,0) flip nothing at all.
        Run("tap 3 0");
        Assert.False(Tile(3, 0).flipped);
        Run("tap 1 0", "tap 4 0");
        Assert.True(Tile(1, 0).flipped);
        Assert.False(Tile(4, 0).flipped);
        Assert.Equal("1", Label("MoveCount"));
    }

    [Fact]
    public void FromADiagonalTileOnlyTheDiagonalsAreOpenAndTheStepBackUndoesIt()
    {
        Load(2);
        // Two moves reach the exit at (0,-2) and the tap on (0,-1) adds a third; from there the
        // straight neighbour (1,-1) is refused.
        Run("tap 2 0", "tap 0 -1", "tap 1 -1");
        Assert.True(Tile(0, -1).flipped);
        Assert.False(Tile(1, -1).flipped);
        // The diagonal (1,-2) is accepted as a fourth move, and tapping (0,-1) again unflips it as
        // a fifth, leaving the follower on (0,-1).
        Run("tap 1 -2");
        Assert.True(Tile(1, -2).flipped);
        Run("tap 0 -1");
        Assert.False(Tile(1, -2).flipped);
        Assert.Equal("5", Label("MoveCount"));
        Assert.Equal(new Vector3(0, 0, -1), GameObject.Find("Follower").transform.position);
    }

    [Fact]
    public void ATwisterTurnsItsRingClockwise()
    {
        Load(3);
        var left = Tile(1, -1);
        // A second after the tap the ring has turned: the tile held as left now sits at (1,0), the
        // start and end tiles at (2,0) and (0,0), and the tap cost one move.
        Run("tap 2 -1", "wait 1");
        Assert.True(Tile(2, 0).startCube);
        Assert.Same(left, Tile(1, 0));
        Assert.True(Tile(0, 0).endCube);
        Assert.Equal("1", Label("MoveCount"));
        // (3,0) can then be flipped from the start tile's new place.
        Run("tap 3 0");
        Assert.True(Tile(3, 0).flipped);
    }

    [Fact]
    public void FinishingALevelAwardsStarsPostsTheScoreAndFadesToTheNext()
    {
        Load(2);
        SolveLevel2();
        Assert.Equal(3, PlayerPrefs.GetInt("Level2Star"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalStars"));
        Assert.Contains(Host.Drawn, d => d.Texture == "perfect");
        Assert.NotNull(GameObject.Find("EndStar(Clone)"));
        Assert.NotNull(GameObject.Find("WinEffect(Clone)"));
        // The posted score carries an empty name, since no PlayerName is saved in this test, and
        // the earned stars as the score.
        Assert.Contains("addscore.php?name=&score=3&hash=", Printed);
        // Three seconds after the win a single AutoFade exists, and a second later scene 3, the
        // level after 2, has loaded.
        Run("wait 3");
        Assert.Single(Object.FindObjectsOfType<AutoFade>());
        Run("wait 1");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Theory]
    [InlineData(3, 2, 0, 3, "perfect")]
    [InlineData(2, 1, 0, 2, "great")]
    [InlineData(1, 0, 0, 1, "nice")]
    [InlineData(1, 0, 2, 2, "nice")]
    public void StarsFollowTheMovesAgainstBothThresholdsAndTheBestIsKept(int twoStar, int threeStar, int before, int after, string award)
    {
        // The layout is solved in two moves. The stars are three when the moves are at or below
        // the three-star threshold and two when at or below the two-star one: thresholds (3,2)
        // give 3, (2,1) give 2 and (1,0) give 1. The last row earns one star but keeps the stored
        // 2, while the award drawn still follows this run.
        Levels(1, new[] { "S.E" }, twoStar, threeStar);
        PlayerPrefs.SetInt("Level1Star", before);
        Load(1);
        Run("tap 1 0", "tap 2 0");
        Assert.Equal(after, PlayerPrefs.GetInt("Level1Star"));
        Assert.Contains(Host.Drawn, d => d.Texture == award);
    }

    [Fact]
    public void TheMoonIsRefusedWhileATileIsLeft()
    {
        Load(1);
        // The third tap reaches (3,-2) while tiles are still unflipped; it is refused, no
        // completion starts and the count stays 3 + 1 = 4.
        Run("tap 3 0", "tap 3 -1", "tap 3 -2");
        Assert.False(Tile(3, -2).flipped);
        Assert.False(GameObject.Find("GC").GetComponent<GC>().startedCompletion);
        Assert.Equal("4", Label("MoveCount"));
    }

    [Fact]
    public void AfterTheStopLevelTheLevelSelectFollows()
    {
        Load(3);
        // Solving level 3 leads to scene 6, the level select, rather than to scene 4.
        Run("tap 2 -1", "wait 1", "tap 3 0", "tap 3 -2", "tap 1 -2", "tap 1 0", "tap 0 0", "wait 4");
        Assert.Equal(3, PlayerPrefs.GetInt("Level3Star"));
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void RRestartsTheLevel()
    {
        Load(1);
        // R and two seconds of waiting reload scene 1 with the move count back at zero and (3,0)
        // unflipped.
        Run("tap 3 0", "key R", "wait 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("0", Label("MoveCount"));
        Assert.False(Tile(3, 0).flipped);
    }

    [Fact]
    public void OnADesktopTheMouseButtonPlaysAndTouchesDoNot()
    {
        // On a desktop platform tap input is ignored; the held mouse button then plays and marks
        // the tile as swiped, and releasing it clears the mark.
        Scenes.Setup(1280, 720, RuntimePlatform.WindowsPlayer);
        Load(1);
        Run("tap 3 0");
        Assert.False(Tile(3, 0).flipped);
        Host.Key(KeyCode.Mouse0, true);
        Host.Frame();
        Assert.True(Tile(3, 0).flipped && Tile(3, 0).swiped);
        Host.Key(KeyCode.Mouse0, false);
        Host.Frame();
        Assert.False(Tile(3, 0).swiped);
    }

    [Fact]
    public void TheHudNamesTheLevelCountsTilesAndShowsTheTipAndTheHands()
    {
        Load(1);
        Assert.Equal("Getting Started - 1", Label("LevelName"));
        // The font size is the screen width divided by 30 in integer arithmetic: 1280 / 30 = 42.
        Assert.Equal(1280 / 30, GameObject.Find("LevelName").GetComponent<UILabel>().fontSize);
        Assert.Equal("1/12", Label("TileCount"));
        // Both tile labels start at 1/12, counting the start tile.
        Assert.Equal("1/12", Label("Tiles"));
        Assert.Contains(Host.Drawn, d => d.Text == "Flip every tile on your way from the sun to the moon.");
        Run("wait 3");
        Assert.Contains(Host.Drawn, d => d.Texture == "hand");
        // After a tap and eleven more seconds, the dialogue texture is no longer drawn.
        Run("tap 3 0", "wait 11");
        Assert.DoesNotContain(Host.Drawn, d => d.Texture == "dialogue");
        // Scene 5 is the menu; its hand shows after three seconds and disappears once Menu is
        // pressed.
        Load(5);
        Run("wait 3");
        Assert.Contains(Host.Drawn, d => d.Texture == "hand");
        Run("press Menu");
        Assert.DoesNotContain(Host.Drawn, d => d.Texture == "hand");
    }

    [Theory]
    [InlineData(30, "Getting Started - 30")]
    [InlineData(31, "Level Up! - 1")]
    [InlineData(61, "Spinning! - 1")]
    [InlineData(91, "Patterns - 1")]
    public void TheLevelNameFollowsThePack(int level, string name)
    {
        // Levels are grouped in packs of 30, and the number shown is the level's place in its
        // pack: level 30 is "Getting Started - 30", level 31 is "Level Up! - 1".
        Levels(91, new[] { "S.E" });
        Load(level);
        Assert.Equal(name, Label("LevelName"));
    }
}
