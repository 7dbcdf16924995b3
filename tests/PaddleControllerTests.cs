/*
 * Calls PaddleController's zero-fill and score-saving methods directly, each test with a new
 * temporary PlayerPrefs file. Parallel running is off for the whole assembly because the tests
 * share static state: the scene's object list, the PlayerPrefs file name and PaddleController's
 * score.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PaddleControllerTests
{
    public PaddleControllerTests()
    {
        PlayerPrefs.file = Path.GetTempFileName();
    }

    [Fact]
    public void ZeroFillPadsTheNumberToWidthDigits()
    {
        PaddleController paddle = new PaddleController();
        Assert.Equal("07", paddle.zeroFill(7, 2));
        Assert.Equal("3", paddle.zeroFill(3, 0));
    }

    [Fact]
    public void SaveScoreKeepsSixSlotsHighestFirst()
    {
        // Five stored slots plus a score of 5 fill six slots in descending order.
        int[] stored = { 4, 9, 0, 2, 6 };
        for (int i = 0; i < stored.Length; i++)
        {
            PlayerPrefs.SetInt("score" + i, stored[i]);
        }
        PaddleController.score = 5;
        new PaddleController().SaveScore();
        int[] slots = new int[6];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = PlayerPrefs.GetInt("score" + i);
        }
        Assert.Equal(new[] { 9, 6, 5, 4, 2, 0 }, slots);
        Assert.Equal(9, PlayerPrefs.GetInt("highscore"));
    }
}
