/*
 * The tests run the built game as a child process and feed it a whole script of commands on
 * standard input. They then read everything it printed. Court keeps only the status lines, which
 * the game prints once after each command given on the court. Each test checks the score,
 * positions, pause flag, volume and follower fields of chosen lines, or matches the raw output.
 */
using System;
using System.Diagnostics;
using Xunit;

// Each test types lines into the start.
public class GameTests
{
    static string Play(string input)
    {
        var game = Process.Start(new ProcessStartInfo("dotnet", "Game.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write(input);
        // Closing input makes the game's ReadLine return null, which ends its loop, so ReadToEnd
        // can finish.
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd();
    }

    /// <summary>
    /// court[i] is the state after the i-th command on the court, counting start as 0. Title
    /// commands and rejected lines print no status line, so they are not counted.
    /// </summary>
    static string[] Court(string input) => Array.FindAll(Play(input).Split('\n'), line => line.StartsWith("score"));

    [Fact]
    public void TitleStartsAndQuits()
    {
        Assert.Contains("scene 15", Play("start"));
        // quit exits the process before "start" is read, so "quit" is the last output.
        Assert.EndsWith("quit\n", Play("quit\nstart"));
    }

    [Fact]
    public void StickMovesPlayer()
    {
        // Index 4 is the state after the second wait, once the stick is back at rest.
        Assert.Contains("players (-5, -3)", Court("start\nmove left 1 0\nwait 1\nmove left 0 0\nwait 1")[4]);
    }

    [Fact]
    public void ZoneScoresAfterOneFalseServeOrTwoBounces()
    {
        var court = Court("start\nhit PointRight\nhit PointRight\nhit Player\nhit Player\nhit PointLeft");
        Assert.Contains("0-0 ball (-6, 2) g0", court[1]);
        Assert.Contains("0-1 ball (6, 2) g0", court[2]);
        Assert.Contains("1-1", court[5]);
    }

    [Fact]
    public void PauseFreezesTimeAndMenuRestoresIt()
    {
        // The court ends at pause (index 8). Then menu prints nothing, and start, move and wait
        // give indexes 9 to 11.
        var court = Court("start\nhit PointLeft\nmove left 1 0\npause\nwait 5\npause\nwait 2.9\nwait 0.2\npause\nmenu\nstart\nmove left 1 0\nwait 1");
        // Index 4 follows "wait 5" while paused, and both players are still at their start
        // positions.
        Assert.Contains("(-6, -3) (6, -3) paused True", court[4]);
        Assert.Contains("g0 players (-3.1", court[6]);
        Assert.Contains("g2", court[7]);
        Assert.Contains("(-5, -3)", court[11]);
    }

    [Fact]
    public void SongsPlayTwoSecondsApartAndStartOver()
    {
        Assert.Matches(@"15\n.*\n.*\nplaying song1\n.*\n.*\nplaying song2\n.*\n.*\nplaying song1\n",
            Play("start\nwait 1.9\nwait 0.2\nwait 2.8\nwait 0.2\nwait 10.8\nwait 0.2"));
    }

    [Fact]
    public void VolumeIsSavedAndLoaded()
    {
        var court = Court("start\nvolume 0.4\npause\nmenu\nstart");
        Assert.Contains("volume 1 slider 1", court[0]);
        Assert.Contains("volume 0.4 slider 0.4", court[3]);
    }

    [Fact]
    public void FollowerTurnsAndMovesToItsTarget()
    {
        var court = Court("start\nfollow left\nwait 1\nhome right\nreset\nwait 10");
        Assert.Contains("follower (-1.3, 2.48) -130", court[2]);
        Assert.Contains("follower (6, -3)", court[5]);
    }
}
