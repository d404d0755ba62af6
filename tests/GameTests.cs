/*
 * Plays the example scene frame by frame and checks what the screen drew and what was printed.
 * Each test gets a fresh instance, and the constructor sends console output to a StringWriter,
 * points saves at a new temporary folder and relaunches with the welcome flag reset, so every test
 * starts on the welcome screen with no saved best. Offset, Corners and ClickTowards turn tile
 * positions around the piece into screen clicks. Move waits for a recolour and then clicks.
 * Player.Drawn holds only the last Repaint, so assertions see a single frame's drawing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through the engine stand-in as a user would: clicks, frames, and what
/// the screen drew and the stand-ins printed.
/// </summary>
public class GameTests : IDisposable
{
    const string StoreUrl = "https://play.google.com/store/apps/details?id=lannera.crosswalk";
    /// <summary>
    /// Collects all console output, including the Animator, ad, URL and leaderboard lines that the
    /// tests search.
    /// </summary>
    readonly StringWriter printed = new StringWriter();
    readonly string saves = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Console.SetOut(printed);
        // Set before Launch, so that any save read while the level loads comes from this test's
        // own empty folder.
        Application.persistentDataPath = saves;
        Launch();
    }

    public void Dispose()
    {
        Directory.Delete(saves, true);
    }

    static void Launch()
    {
        // Persistent is static and outlives both tests and reloads. A Start press in an earlier
        // test would otherwise skip the welcome screen here.
        Persistent.WelcomeScreen = true;
        Example.Launch();
    }

    static void Click(float x, float y)
    {
        Player.Click(x, y);
        // Player.Click only queues the release. This frame is the one that delivers the MouseUp
        // and handles it.
        Player.Frame();
    }

    /// <summary>
    /// Mid-width on the 1080-wide screen, 1237 px up from the bottom, where the welcome test
    /// expects the Start button.
    /// </summary>
    static void PressStart() => Click(540, 1237);

    static string Material(GameObject tile) => tile.GetComponent<MeshRenderer>().material.name;

    static string Colours => string.Join(",", Example.Tiles.Select(Material));

    /// <summary>
    /// Corner tiles sit 0.4 from the piece and the centre tile sits at 0, so 0.2 separates them
    /// with room for float error.
    /// </summary>
    static GameObject[] Corners => Example.Tiles.Where(tile => Offset(tile).magnitude > 0.2f).ToArray();

    /// <summary>
    /// Assert.Single fails on zero or on several azul corners, so it also checks that exactly one
    /// corner is lit.
    /// </summary>
    static GameObject Lit() => Assert.Single(Corners, tile => Material(tile) == "azul");

    static (float x, float z, float magnitude) Offset(GameObject tile)
    {
        float x = tile.transform.position.x - Example.Piece.transform.position.x;
        float z = tile.transform.position.z - Example.Piece.transform.position.z;
        return (x, z, MathF.Sqrt(x * x + z * z));
    }

    /// <summary>Runs frames until the tiles' colours change, and returns how many it took.</summary>
    static int WaitRecolour()
    {
        string before = Colours;
        int frames = 0;
        // Capped at 120 frames (2 s) so a board that never recolours cannot hang the test. The
        // period test then rejects the 120.
        while (Colours == before && frames < 120)
        {
            Player.Frame();
            frames++;
        }
        return frames;
    }

    /// <summary>Clicks the zone of a corner: -x lower left, +z upper left, -z lower right, +x upper right.</summary>
    static void ClickTowards(GameObject tile)
    {
        var (x, z, _) = Offset(tile);
        // For example, a tile at (-0.4, 0) gives 270 and 300, the lower left. (0, 0.4) gives 270
        // and 1500, and (0.4, 0) gives 810 and 1500. Screen y counts up from the bottom.
        Click(x < -0.2f || z > 0.2f ? 270 : 810, x > 0.2f || z > 0.2f ? 1500 : 300);
    }

    /// <summary>Right after a recolour, so that none falls before the landing, moves onto the lit
    /// corner or onto a vermelho one, and waits for the move to end.</summary>
    static GameObject Move(bool lit)
    {
        WaitRecolour();
        GameObject tile = Corners.First(corner => (Material(corner) == "azul") == lit);
        ClickTowards(tile);
        Example.Wait(1.3f);
        return tile;
    }

    static void ScoreOneAndEnd()
    {
        PressStart();
        Move(lit: true);
        // The 1.3 s in Move plus these 2.5 s make 3.8 s after the scoring click. That is past the
        // 3.3 + 0.3 s the game-over test needs for the counter to run out and the panel to show.
        Example.Wait(2.5f);
    }

    [Fact]
    public void WelcomeWaitsForStartThenTheRunBeginsAtZeroAndTwo()
    {
        string colours = Colours;
        Example.Wait(3);
        Assert.Equal(new[] { "CrossWalk", "button btStart" }, Player.Drawn);
        // Unchanged colours show that the board does not recolour before Start.
        Assert.Equal(colours, Colours);
        PressStart();
        Example.Wait(0.5f);
        // The score and then the counter, which starts at 2.
        Assert.Equal(new[] { "0", "2" }, Player.Drawn);
    }

    [Theory]
    [InlineData(270, 300, -0.4f, 0f)]
    [InlineData(270, 1500, 0f, 0.4f)]
    [InlineData(810, 300, 0f, -0.4f)]
    [InlineData(810, 1500, 0.4f, 0f)]
    public void AMoveSlidesThePieceOntoThatCornerAndTheRingFollows(float x, float y, float dx, float dz)
    {
        PressStart();
        Vector3 camera = Example.Camera.transform.position;
        Click(x, y);
        Example.Wait(1.3f);
        Vector3 piece = Example.Piece.transform.position;
        Assert.Equal(dx, piece.x, 4);
        Assert.Equal(dz, piece.z, 4);
        Assert.All(Example.Tiles, tile => Assert.Equal(-3.013f, tile.transform.position.y));
        foreach (var (cx, cz) in new[] { (0f, 0f), (-0.4f, 0f), (0f, 0.4f), (0f, -0.4f), (0.4f, 0f) })
            Assert.Single(Example.Tiles, tile => Math.Abs(Offset(tile).x - cx) < 1e-4 && Math.Abs(Offset(tile).z - cz) < 1e-4);
        // Vector3 equality allows 1e-5, so the camera must have moved by exactly the piece's step.
        Assert.Equal(new Vector3(camera.x + dx, camera.y, camera.z + dz), Example.Camera.transform.position);
    }

    [Fact]
    public void AClickDuringAMoveIsIgnored()
    {
        PressStart();
        WaitRecolour();
        GameObject target = Lit();
        ClickTowards(target);
        Example.Wait(0.5f);
        // This second click comes 0.5 s into the slide. The piece still ends on the first target.
        ClickTowards(Corners.First(corner => corner != target));
        Example.Wait(1.3f);
        Assert.Equal(0f, Offset(target).magnitude, 4);
    }

    [Fact]
    public void TheAzulTileScoresAndAVermelhoTileEndsTheRun()
    {
        PressStart();
        Move(lit: true);
        Assert.Equal("1", Player.Drawn[0]);
        Move(lit: false);
        Example.Wait(0.3f);
        Assert.Contains("Game Over", Player.Drawn);
    }

    [Theory]
    [InlineData(0, 0.8f)]
    [InlineData(21, 0.6f)]
    [InlineData(81, 0.5f)]
    public void EachPeriodExactlyOneOtherCornerTurnsAzul(int points, float period)
    {
        PressStart();
        for (int i = 0; i < points; i++)
            Move(lit: true);
        WaitRecolour();
        GameObject before = Lit();
        // Frames over 60 give seconds, for example 48 frames for 0.8 s. The 0.05 allows three
        // frames of slack.
        Assert.InRange(WaitRecolour() / 60f, period, period + 0.05f);
        Assert.NotSame(before, Lit());
    }

    [Fact]
    public void TheCounterDropsEachSecondIsResetByAMoveAndEndsTheRunAtZero()
    {
        PressStart();
        Example.Wait(1.1f);
        WaitRecolour();
        // Drawn[1] is the counter, and 1.1 s after Start it has dropped from 2 to 1.
        Assert.Equal("1", Player.Drawn[1]);
        ClickTowards(Lit());
        Player.Frame();
        // The move resets the counter within the same frame as the click.
        Assert.Equal("2", Player.Drawn[1]);
        Example.Wait(1.05f);
        Assert.Equal("1", Player.Drawn[1]);
        Example.Wait(1f);
        Assert.Equal("0", Player.Drawn[1]);
        Example.Wait(1.5f);
        Assert.Contains("Game Over", Player.Drawn);
    }

    [Fact]
    public void GameOverDropsThePieceAndAfterAPauseShowsTheAdAndThePanel()
    {
        PressStart();
        Example.Wait(3.3f);
        Assert.Contains("stop = True", printed.ToString());
        Assert.DoesNotContain("an ad is shown", printed.ToString());
        // The piece starts at y -2.6, so being below -3 means its Rigidbody is falling.
        Assert.True(Example.Piece.transform.position.y < -3);
        Example.Wait(0.3f);
        Assert.Contains("an ad is shown", printed.ToString());
        Assert.Equal(new[] { "button btRetry", "button btShare", "button btRate", "button btSubmit", "texture blocoGameOver",
            "Game Over", "Best Score", "0", "Score", "0" }, Player.Drawn);
    }

    [Fact]
    public void ANewBestIsSavedAndReadAtTheNextLaunchButATieIsNotWritten()
    {
        ScoreOneAndEnd();
        // Skips the four buttons, the panel texture and the "Game Over" label.
        Assert.Equal(new[] { "Best Score", "1", "Score", "1" }, Player.Drawn.Skip(6));
        Launch();
        foreach (string file in Directory.GetFiles(saves))
            File.Delete(file);
        ScoreOneAndEnd();
        Assert.Equal(new[] { "Best Score", "1", "Score", "1" }, Player.Drawn.Skip(6));
        // The best of 1 was read at the relaunch before the file was deleted. Scoring 1 again
        // shows it but writes nothing.
        Assert.Empty(Directory.GetFiles(saves));
    }

    [Fact]
    public void RetryStartsARunWithNoWelcomeAndTheBestKept()
    {
        ScoreOneAndEnd();
        Click(540, 895);
        // LoadLevel takes effect at the end of the click's frame, so the new run first draws in
        // this extra frame.
        Player.Frame();
        Assert.Equal(new[] { "0", "2" }, Player.Drawn);
        Example.Wait(3.6f);
        Assert.Equal(new[] { "Best Score", "1", "Score", "0" }, Player.Drawn.Skip(6));
    }

    [Fact]
    public void ShareOpensALinkWithTheBestScoreAndTheStoreUrl()
    {
        ScoreOneAndEnd();
        Click(540, 710);
        Assert.Contains("Open URL: https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString("My best score: 1 " + StoreUrl), printed.ToString());
    }

    [Fact]
    public void RateOpensTheStoreUrl()
    {
        ScoreOneAndEnd();
        Click(540, 524);
        // The trailing newline makes the URL the whole printed line rather than part of the tweet
        // link.
        Assert.Contains("Open URL: " + StoreUrl + Environment.NewLine, printed.ToString());
    }

    [Fact]
    public void SubmitReportsTheBestScoreThenShowsTheLeaderboard()
    {
        ScoreOneAndEnd();
        Click(540, 295);
        // EndsWith also checks the order: the score is reported before the leaderboard is shown.
        Assert.EndsWith("Leaderboard YOUR_LEADERBOARD_ID: report score 1" + Environment.NewLine + "Leaderboard shown" + Environment.NewLine, printed.ToString());
    }
}
