/*
 * Plays the game through Program.Run with lines of typed commands, then checks the printed
 * drawings, scene objects, PaddleController's static lives and the saved PlayerPrefs. xUnit makes
 * a new instance per test, so the constructor gives each test a new empty temporary PlayerPrefs
 * file and stored names and scores don't carry between tests. A test that calls Play twice keeps
 * that file, while each Play starts again from the menu because Run clears the scene. Each command
 * constant holds several commands joined by newlines.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of JOBS.md, played through the example's typed commands.
/// </summary>
public class JobTests
{
    private const string Start = "type Ann\nclick START";

    /// <summary>
    /// One collision per hit point: Brick1 and Brick3 take one each and Brick2 and Brick4 two each,
    /// six in all, after which no brick is left.
    /// </summary>
    private const string Clear = "collide Bearing Brick1\ncollide Bearing Brick2\ncollide Bearing Brick2\ncollide Bearing Brick3\ncollide Bearing Brick4\ncollide Bearing Brick4";

    /// <summary>
    /// Releases the bearing, then moves it to y -9, below the view. At 60 pixels a unit (600 / 10)
    /// that is screen y -240, so the following frames see it leave view and send OnBecameInvisible.
    /// </summary>
    private const string Lose = "key space\nmove Bearing 0 -9";

    /// <summary>
    /// The menu's drawing once a name is stored; each test appends the high score it expects.
    /// </summary>
    private const string Menu = "BREAKOUT  Ann: Last High Score was ";

    public JobTests()
    {
        PlayerPrefs.file = Path.GetTempFileName();
    }

    private static string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        // Each argument may hold several lines, and the whole is read one line per command. Each
        // printed line is one command's last frame or a message.
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString().Trim();
    }

    [Fact]
    public void MenuStoresTheNameAndShowsItOnceStored()
    {
        // The first printed line is the menu before any name is stored, with an empty text field.
        // The second Play starts again at the menu, which now shows the stored name.
        Assert.StartsWith("BREAKOUT  ||  [START]", Play(Start));
        Assert.Equal(1, Application.loadedLevel);
        Assert.StartsWith(Menu + "0  [START]", Play("click START"));
        Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void ResetForgetsTheNameAndBringsTheFieldBack()
    {
        Play(Start);
        Assert.EndsWith("BREAKOUT  ||  [START]  [RESET]", Play("click RESET"));
        Assert.Equal("", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void WallsMoveToTheCameraEdges()
    {
        Play(Start);
        Assert.Equal(-6.667f, GameObject.Find("LeftWall").transform.position.x, 3);
        Assert.Equal(6.667f, GameObject.Find("RightWall").transform.position.x, 3);
        Assert.Equal(5f, GameObject.Find("TopWall").transform.position.y, 3);
    }

    [Fact]
    public void PaddleMovesAtPaddleSpeed()
    {
        Play(Start, "axis 1 0.1");
        // 10 units a second for 5 frames of 0.02 s moves the paddle 1 unit.
        Assert.Equal(1f, GameObject.Find("Paddle").transform.position.x, 3);
    }

    [Fact]
    public void PaddleStaysInsideBothWalls()
    {
        // 250 frames would carry the paddle 50 units, so only the walls stop it.
        Play(Start, "axis 1 5");
        Assert.Equal(4.667f, GameObject.Find("Paddle").transform.position.x, 3);
        Play(Start, "axis -1 5");
        Assert.Equal(-4.667f, GameObject.Find("Paddle").transform.position.x, 3);
    }

    [Fact]
    public void BearingFollowsThePaddleUntilSpaceReleasesIt()
    {
        Play(Start, "axis 1 0.1", "key space");
        Rigidbody bearing = GameObject.Find("Bearing").GetComponent<Rigidbody>();
        // The bearing kept the paddle's x of 1 until released, and space sets it moving up.
        Assert.Equal("(1.00, -3.25, 0.00)", bearing.position.ToString());
        Assert.False(bearing.isKinematic);
        Assert.Equal("(0.00, 300.00, 0.00)", bearing.velocity.ToString());
    }

    [Fact]
    public void BrickDiesScoresAndDropsItsPowerUp()
    {
        // The last line is the scoreboard: score 1 as two digits, 3 lives, level 1.
        Assert.EndsWith("01  3  1", Play(Start, "collide Bearing Brick1"));
        Assert.Null(GameObject.Find("Brick1"));
        Assert.Equal("(-3.00, 3.00, 0.00)", GameObject.Find("Health").transform.position.ToString());
    }

    [Fact]
    public void TwoPointBrickCracksThenDies()
    {
        // look runs between the two hits and lists Brick2 after it has lost one of its two hit
        // points.
        Assert.Contains("Brick2 [Brick] at (0.00, 3.00, 0.00) material Cracked", Play(Start, "collide Bearing Brick2", "look", "collide Bearing Brick2"));
        Assert.Null(GameObject.Find("Brick2"));
    }

    [Fact]
    public void HealthSpinsAndGivesALifeAtThePaddle()
    {
        // The spin is read after 5 frames of the dropped Health; touching the paddle then adds a
        // life to the 3.
        Assert.Contains("spin (0.00, 0.00, 70.00)", Play(Start, "collide Bearing Brick1", "wait 0.1", "look", "collide Health Paddle"));
        Assert.Equal(4, PaddleController.paddleLives);
        Assert.Null(GameObject.Find("Health"));
    }

    [Fact]
    public void HealthStaysWhenTouchedByAnythingElse()
    {
        Play(Start, "collide Bearing Brick1", "collide Health Bearing");
        Assert.Equal(3, PaddleController.paddleLives);
        Assert.NotNull(GameObject.Find("Health"));
    }

    [Fact]
    public void LostBearingCostsALifeAndANewOneIsServed()
    {
        Play(Start, Lose);
        Assert.Equal(2, PaddleController.paddleLives);
        Assert.True(GameObject.Find("Bearing").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void NoLivesLeftEndsTheGameAndReturnsToTheMenu()
    {
        // Three losses spend all 3 lives. The second Play waits 255 frames after its last loss,
        // ends on the menu and shows the stored high score of 1.
        string output = Play(Start, "collide Bearing Brick1", Lose, Lose, Lose);
        Assert.EndsWith("GAME OVER", output);
        Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
        Assert.StartsWith(Menu + "1", Play(Start, Lose, Lose, Lose, "wait 5.1").Split('\n')[^1]);
    }

    [Fact]
    public void BearingTakesItsSecondMaterialAboveTheBrownBricks()
    {
        Assert.Contains("material Steel", Play(Start, "key space", "look", "move Bearing 0 3"));
        Assert.Equal("Bronze", GameObject.Find("Bearing").renderer.material.name);
    }

    [Fact]
    public void ScoreboardShowsScoreLivesAndLevel()
    {
        Assert.EndsWith("01  2  1", Play(Start, "collide Bearing Brick1", Lose));
    }

    [Fact]
    public void LevelCompleteCarriesTheScoreToSceneTwoThenReturnsToTheMenu()
    {
        string output = Play(Start, Clear, "wait 5.1", "key space", Clear, "wait 5.1");
        // After scene 1 is cleared, wait and key space both print scene 2's scoreboard: score 4
        // (one point a brick), 3 lives, level 2. The menu then shows 8.
        Assert.Contains("LEVEL 1 COMPLETE\n04  3  2\n04  3  2", output);
        Assert.Contains("LEVEL 2 COMPLETE", output);
        Assert.StartsWith(Menu + "8", output.Split('\n')[^1]);
        // A new game from the menu starts again at score 0 and level 1.
        Assert.EndsWith("00  3  1", Play("click START"));
    }

    [Fact]
    public void EscapeEndsTheGameUnlessTheLevelIsWon()
    {
        Assert.EndsWith("GAME OVER", Play(Start, "key escape"));
        Assert.EndsWith("LEVEL 1 COMPLETE", Play(Start, Clear, "key escape"));
    }

    [Fact]
    public void MenuShowsTheHighestOfTheScoreTable()
    {
        PlayerPrefs.SetInt("score0", 5);
        PlayerPrefs.SetInt("score1", 3);
        // With 5 and 3 already stored, the one-point game is saved third and the menu shows the
        // highest, 5; slot 3 stays 0.
        Assert.StartsWith(Menu + "5", Play(Start, "collide Bearing Brick1", "key escape", "wait 5.1").Split('\n')[^1]);
        Assert.Equal(1, PlayerPrefs.GetInt("score2"));
        Assert.Equal(0, PlayerPrefs.GetInt("score3"));
    }

    [Fact]
    public void PaddleDeflectsTheBearingInSceneTwoOnly()
    {
        // Releases the bearing and strikes the paddle at x 0.5, halfway from its centre to its
        // right end, since the paddle is 2 units wide.
        const string Strike = "key space\nmove Bearing 0.5 -3.5\ncollide Bearing Paddle";
        Play(Start, Strike);
        Assert.Equal(0f, GameObject.Find("Bearing").GetComponent<Rigidbody>().velocity.x);
        // Clear and the wait bring scene 2, where the same strike that gave no sideways velocity
        // in scene 1 gives one.
        Play(Start, Clear, "wait 5.1", Strike);
        Assert.Equal(150f, GameObject.Find("Bearing").GetComponent<Rigidbody>().velocity.x, 3);
    }
}
