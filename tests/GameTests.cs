/*
 * Runs the console host as its own process, pipes typed commands into it and reads everything it
 * prints. The helpers cut the last drawn screen out of that output: six board rows, top row first,
 * then the status line. From it they pick a two-character cell or the status text, and the facts
 * check marks, troop grades, money, income, menu state and placing grade after a command sequence.
 * The last fact instead calls initGame directly inside the test process.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// Each test plays the game through the host, as a user does: the host runs as its own
// process, since the game's state is static, with the commands piped in.
public class GameTests
{
    static string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process host = Process.Start(start);
        // The trailing newline completes the last command, and closing the input makes the host's
        // ReadLine return null, which ends its loop so the process can exit.
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        // Reading all output before waiting keeps the host from blocking on a full output pipe.
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.Equal(0, host.ExitCode);
        return output;
    }

    // The last screen drawn: the rows, top (y 5) first, then the status line.
    static string[] Screen(string output) => output.Split('\n', StringSplitOptions.RemoveEmptyEntries)[^7..];

    /// <summary>
    /// Each tile prints as two characters, so for x 2, y 0 this takes row 5, characters 4 and 5.
    /// </summary>
    static string Cell(string output, int x, int y) => Screen(output)[5 - y].Substring(2 * x, 2);

    static string Status(string output) => Screen(output)[6];

    [Fact]
    public void StartShowsTheBoard()
    {
        // The player starts on (1,1) and the AI on (6,4); the '+' ring around P marks the tiles
        // open to the player.
        Assert.Equal(new[]
        {
            ". . . . . . . . ",
            ". . . . . . A . ",
            ". . . . . . . . ",
            "+ + + . . . . . ",
            "+ P + . . . . . ",
            "+ + + . . . . . ",
            "money 100 income 10 menu closed placing 0",
        }, Screen(Play()));
    }

    [Fact]
    public void ClicksOpenAndCloseThePlayerMenu()
    {
        Assert.EndsWith("menu open placing 0", Status(Play("click 1 1")));
        string ai = Play("click 1 1", "click 6 4");
        Assert.Contains("placeholder AI", ai);
        Assert.EndsWith("menu closed placing 0", Status(ai));
        Assert.EndsWith("menu closed placing 0", Status(Play("click 1 1", "click 4 4")));
        // While placing, after a button press, a click on a tile leaves the menu as it is.
        Assert.EndsWith("menu open placing 2", Status(Play("click 1 1", "button 2", "click 4 4", "click 6 4")));
        Assert.DoesNotContain("placeholder AI", Play("click 1 1", "button 2", "click 6 4"));
    }

    [Fact]
    public void ButtonSelectsAGradeOnlyWithTheMenuOpen()
    {
        Assert.EndsWith("menu open placing 5", Status(Play("click 1 1", "button 5")));
        string closed = Play("button 5");
        Assert.Contains("the menu is closed", closed);
        // A button press with the menu closed leaves the screen exactly as at start.
        Assert.Equal(Screen(Play()), Screen(closed));
    }

    [Fact]
    public void PreviewFollowsTheMouse()
    {
        Assert.Equal("+4", Cell(Play("click 1 1", "button 4", "move 2 0"), 2, 0));
        // The mouse y of 1.6 rounds to row 2 in TileAt, so the preview leaves (2,0).
        Assert.Equal("+ ", Cell(Play("click 1 1", "button 4", "move 2 0", "move 2 1.6"), 2, 0));
        Assert.Equal(". ", Cell(Play("click 1 1", "button 4", "move 4 0"), 4, 0));
    }

    /// <summary>
    /// Each row gives the status after one purchase; grade 4, for example, leaves 100 - 40 = 60
    /// money and income 10 - 9 = 1.
    /// </summary>
    [Theory]
    [InlineData(1, "money 90 income 9")]
    [InlineData(2, "money 85 income 8")]
    [InlineData(3, "money 75 income 6")]
    [InlineData(4, "money 60 income 1")]
    [InlineData(5, "money 40 income -14")]
    [InlineData(6, "money 15 income -29")]
    public void BuyingATroopTakesTheTile(int grade, string money)
    {
        string output = Play("click 1 1", $"button {grade}", "click 2 2", "move 7 0");
        Assert.Equal($"P{grade}", Cell(output, 2, 2));
        Assert.Equal($"{money} menu open placing 0", Status(output));
    }

    [Fact]
    public void RefusedPurchasesChangeNothingAndPlacingStays()
    {
        // Money short (15 left after grade 6, grade 3 costs 25), a tile not available, a tile taken.
        string output = Play("click 1 1", "button 6", "click 2 2", "click 2 2", "button 3", "click 3 3", "click 5 5", "click 2 2");
        // Grade 6 leaves 15 money, so the grade 3 purchase is refused, yet placing still shows 3.
        Assert.Equal("money 15 income -29 menu open placing 3", Status(output));
        Assert.Equal('+', Cell(output, 3, 3)[0]);
        Assert.Equal(". ", Cell(output, 5, 5));
        // Money may fall to exactly 0.
        Assert.StartsWith("money 0 income -31", Status(Play("click 1 1", "button 6", "click 2 2", "click 2 2", "button 2", "click 3 3")));
    }

    [Fact]
    public void TerritoryGrowsAroundABoughtTile()
    {
        string output = Play("click 1 1", "button 1", "click 2 2");
        // Buying (2,2) opens its neighbour (3,3) but not (4,4), two steps away.
        Assert.Equal("+ ", Cell(output, 3, 3));
        Assert.Equal(". ", Cell(output, 4, 4));
        Assert.Equal("P1", Cell(Play("click 1 1", "button 1", "click 2 2", "click 2 2", "button 1", "click 3 3"), 3, 3));
    }

    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        // Click 20 20 falls off the board, so TileAt gives null and no tile receives a message.
        string output = Play("dance", "click 20 20", "move x 1");
        Assert.Contains("unknown command: dance", output);
        Assert.Contains("unknown command: move x 1", output);
        Assert.Equal(Screen(Play()), Screen(output));
    }

    [Fact]
    public void TileColourFollowsItsOwner()
    {
        GameObject tile = new GameObject("tile") { tag = "playerTile" };
        // assignProperPlayerColor reads only the last entry of colorAssign, so retagging this one
        // tile changes its answer.
        initGame.colorAssign.Add(tile);
        Assert.Equal("#0000FF", initGame.assignProperPlayerColor());
        tile.tag = "AITile";
        Assert.Equal("#FF0000", initGame.assignProperPlayerColor());
    }
}
