/*
 * Drives the program end to end through text commands and checks what it prints: "click" presses a
 * button by name, "escape" backs out, and "tap" touches a board cell by column and row. The
 * constructor gives each test cleared PlayerPrefs and a freshly started program. Run sends its
 * commands in order and returns the printed text, sound cues included, followed by the screen
 * dump. Each test then chains Run calls, so every assertion depends on the state that the steps
 * before it left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// PlayerPrefs, GameController's statics and the loaded scene are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job typed as a player would, through the program's own scenes, and checked on the screen.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Console output is redirected here by the constructor, so every sound cue and notice the
    /// program prints ends up in this writer.
    /// </summary>
    private StringWriter output = new StringWriter();

    public JobTests()
    {
        // Prefs are cleared before the program starts, so the menu reads default flags: sound and
        // music off, which the tests see as red buttons.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// What the commands printed on the way, then the screen after them.
    /// </summary>
    private string Run(params string[] commands)
    {
        // Drops text left over from Start and from earlier Run calls, so the result holds only
        // this batch.
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        // Printed text comes before the screen, which is why StartsWith checks such as "sound:
        // Select11\n[Menu]" work.
        return output + Program.Screen();
    }

    private string Level(string players, string level)
    {
        // Menu, then player-count button, then a level button named b1 to b6.
        return Run("click StartGameButton", "click " + players, "click " + level);
    }

    [Fact]
    public void MenuStartShowsThePlayerCountAndEscapeHidesItThenQuits()
    {
        Assert.Contains("button twoPlayers", Run("click StartGameButton"));
        Assert.DoesNotContain("twoPlayers", Run("escape"));
        // The first escape only closes the player-count panel; only the second, on the bare menu,
        // sets Engine.quit.
        Assert.False(Engine.quit);
        Run("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayerCountIsStoredAndOpensLevelSelect()
    {
        Assert.StartsWith("[LevelSelect]", Run("click StartGameButton", "click fourPlayers"));
        Assert.Equal(4, PlayerPrefs.GetInt("NumberOfPlayers"));
    }

    [Fact]
    public void SoundsAndMusicToggleTheirColourAndFlag()
    {
        // Red marks a flag that is off; both start off after DeleteAll.
        Assert.Contains("button SoundsButton red\nbutton MusicButton red\n", Program.Screen());
        Assert.Contains("sound: Select11", Run("click SoundsButton"));
        // The click cue is printed here because the previous click turned sound on; after this
        // click, turning sound off prints no cue.
        Assert.StartsWith("sound: Select11\n[Menu]", Run("click MusicButton"));
        Assert.Contains("button SoundsButton\nbutton MusicButton\n", Program.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
        Assert.StartsWith("[Menu]", Run("click SoundsButton"));
        Assert.Contains("button SoundsButton red\n", Program.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
    }

    [Fact]
    public void OptionsToggleTheLabelsAndFlagsAndReturnToTheMenu()
    {
        // The options labels show the same two flags as the menu buttons.
        Assert.Contains("soundsText: Off\nmusicText: Off", Run("click OptionsButton"));
        Assert.Contains("soundsText: On\nmusicText: On", Run("click SoundsButton", "click MusicButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
        // After both flags are switched on in options, the menu buttons are listed without red.
        Assert.Contains("[Menu]\nbutton StartGameButton\nbutton OptionsButton\nbutton AboutButton\nbutton SoundsButton\nbutton MusicButton\n", Run("click OKButton"));
        Assert.Contains("[Menu]", Run("click OptionsButton", "escape"));
    }

    [Fact]
    public void AboutPagesThroughThreeScreens()
    {
        Assert.Contains("screenOne", Run("click AboutButton"));
        Assert.Contains("screenTwo", Run("click forward"));
        // On the last screen forward can't be pressed, and clicking it again only prints a notice.
        Assert.Contains("button forward (can't press)\nscreenThree", Run("click forward"));
        Assert.Contains("no button to press: forward", Run("click forward"));
        // Two backs from screen three reach screen one; a third back leaves for the menu.
        Assert.Contains("screenOne", Run("click back", "click back"));
        Assert.Contains("[Menu]", Run("click back"));
        Assert.Contains("[Menu]", Run("click AboutButton", "escape"));
    }

    [Theory]
    [InlineData("twoPlayers", "1 2 4 5 6")]
    [InlineData("threePlayers", "3 4 6")]
    [InlineData("fourPlayers", "2 5")]
    public void LevelSelectOpensOnlyTheLevelsForTheCount(string players, string open)
    {
        string screen = Run("click StartGameButton", "click " + players);
        for (int level = 1; level <= 6; level++)
        {
            // Open buttons are listed plain, closed ones marked "(can't press)"; e.g. with "3 4
            // 6", b5 is closed. Contains on the digit works because levels run only from 1 to 6.
            Assert.Contains("button b" + level + (open.Contains(level.ToString()) ? "\n" : " (can't press)\n"), screen);
        }
        Assert.StartsWith("[Menu]", Run("escape"));
        // open[0] is the first open level, e.g. '3' clicks b3 and expects [Level3].
        Assert.Contains("[Level" + open[0] + "]", Level(players, "b" + open[0]));
    }

    [Fact]
    public void MenuPlaysItsMusicOnlyWithMusicOn()
    {
        // With music off, returning to the menu plays no BackMusic; once music is on, it does.
        Assert.DoesNotContain("sound: BackMusic", Run("click OptionsButton", "click OKButton"));
        Assert.Contains("sound: BackMusic", Run("click MusicButton", "click OptionsButton", "click OKButton"));
    }

    [Theory]
    [InlineData("twoPlayers", "b1", "0  1 . . . . .", "6  . . . . . 2", "labelSkoreP2: P2: 1", "labelSkoreP3")]
    [InlineData("threePlayers", "b3", "0  1 . . . . 3", "6  . . . . . 2", "labelSkoreP3: P3: 1", "labelSkoreP4")]
    [InlineData("fourPlayers", "b5", "0  1 . . . . 3", "6  4 . . . . 2", "labelSkoreP4: P4: 1", "winText")]
    public void ALevelStartsWithThePlayersInPlay(string players, string level, string bottom, string top, string shown, string hidden)
    {
        string screen = Level(players, level);
        Assert.Contains("turnIndicator: blue\nlabelSkoreP1: P1: 1\n", screen);
        // Rows print from 6 down to 0, odd rows indented one extra space, and gaps in rows 2 and 4
        // mark disabled cells; digits are the players' cells.
        Assert.Contains(top + "\n5   . . . . . .\n4  . .     . .\n3   . . . . . .\n2  . .     . .\n1   . . . . . .\n" + bottom + "\n", screen);
        Assert.Contains(shown, screen);
        Assert.DoesNotContain(hidden, screen);
        Assert.StartsWith("[Menu]", Run("escape"));
    }

    [Fact]
    public void ATurnSelectsHighlightsCancelsClonesAndJumps()
    {
        Level("twoPlayers", "b1");
        // Tapping player 2's cell on player 1's turn is refused with the game's message.
        Assert.Contains("Nesedí barva", Run("tap 5 6"));
        // Selecting 0 0 marks it * and every cell within two steps +; tapping it again clears the
        // marks.
        Assert.Contains("2  + +     . .\n1   + + . . . .\n0  * + + . . .", Run("tap 0 0"));
        Assert.DoesNotContain("+", Run("tap 0 0"));
        // A one-step move clones: the origin stays, the score goes to 2 and the turn passes to
        // red.
        string cloned = Run("tap 0 0", "tap 1 0");
        Assert.Contains("turnIndicator: red\nlabelSkoreP1: P1: 2\n", cloned);
        Assert.Contains("0  1 1 . . . .", cloned);
        // A two-step move jumps, so player 2's score stays 1.
        string jumped = Run("tap 5 6", "tap 3 6");
        Assert.Contains("turnIndicator: blue\nlabelSkoreP1: P1: 2\nlabelSkoreP2: P2: 1\n", jumped);
        Assert.Contains("6  . . . 2 . .", jumped);
    }

    [Fact]
    public void AMoveTakesTheNeighboursAndAPlayerWithNoMoveIsSkipped()
    {
        Level("threePlayers", "b3");
        Run("tap 0 0", "tap 1 0", "tap 5 6", "tap 4 6", "tap 5 0", "tap 3 0");
        // Cloning to 2 0 takes player 3's only cell at 3 0: player 1 holds 0 to 3, scoring 4, and
        // player 3 drops to 0.
        string taken = Run("tap 1 0", "tap 2 0");
        Assert.Contains("labelSkoreP1: P1: 4\nlabelSkoreP2: P2: 2\nlabelSkoreP3: P3: 0\n", taken);
        Assert.Contains("0  1 1 1 1 . .", taken);
        // Player 3 has no cells, so after player 2 moves the turn skips green and returns to blue.
        Assert.Contains("turnIndicator: blue", Run("tap 5 6", "tap 3 6"));
    }

    [Fact]
    public void GameOverShowsTheWinnerAndTheNextTapReturnsToTheMenu()
    {
        Level("twoPlayers", "b2");
        Run("tap 0 0", "tap 1 0", "tap 5 6", "tap 4 4", "tap 1 0", "tap 1 1", "tap 4 4", "tap 4 2");
        string over = Run("tap 1 1", "tap 3 1");
        Assert.Contains("labelSkoreP2: P2: 0\nwinText: Player 1 wins!\n", over);
        Assert.StartsWith("[Menu]", Run("tap 0 0"));
    }

    [Fact]
    public void ANewGameStartsWithPlayerOneToMove()
    {
        Level("threePlayers", "b3");
        // After two moves it is player 3's turn (green).
        Assert.Contains("turnIndicator: green", Run("tap 0 0", "tap 1 0", "tap 5 6", "tap 4 6"));
        Run("escape");
        // A new game after escape must start again with player 1, not green.
        Level("twoPlayers", "b1");
        string screen = Run("tap 0 0");
        Assert.Contains("turnIndicator: blue", screen);
        Assert.Contains("0  * + + . . .", screen);
    }
}
