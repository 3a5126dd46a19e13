/*
 * Checks the rules directly on a loaded level: who wins from a given count of cells, how a world
 * point rounds to its cell, and which cells count as neighbours. Load sets the player count,
 * restarts the program and loads level 1, optionally with the test's own disabled cells, then
 * collects the grid and its cells.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, on a loaded level's own grid and cells.
/// </summary>
public class RuleTests
{
    private HexGrid grid;
    /// <summary>
    /// Kept in Engine.objects order, so an index here matches the indices in disabledCells.
    /// </summary>
    private HexCell[] cells;

    private void Load(int players, int[] disabled = null)
    {
        PlayerPrefs.SetInt("NumberOfPlayers", players);
        Program.Start();
        if (disabled != null)
        {
            // Swaps the level's disabled cells for the test's set right after the scene is built.
            Engine.build = index => { Scenes.Build(index); Engine.Find<HexGrid>().disabledCells = disabled; };
        }
        Engine.Load(1);
        grid = Engine.Find<HexGrid>();
        cells = Engine.objects.Select(o => o.GetComponent<HexCell>()).Where(c => c != null).ToArray();
    }

    [Theory]
    [InlineData(2, new[] { 20, 18 }, "Player 1 wins!")]
    [InlineData(2, new[] { 19, 19 }, "It's a tie!")]
    [InlineData(2, new[] { 0, 5 }, "Player 2 wins!")]
    [InlineData(2, new[] { 5, 5 }, "")]
    [InlineData(3, new[] { 0, 0, 4 }, "Player 3 wins!")]
    [InlineData(3, new[] { 0, 4, 4 }, "")]
    [InlineData(3, new[] { 12, 14, 12 }, "Player 2 wins!")]
    [InlineData(3, new[] { 14, 14, 10 }, "It's a tie!")]
    [InlineData(4, new[] { 3, 0, 0, 0 }, "Player 1 wins!")]
    [InlineData(4, new[] { 9, 9, 11, 9 }, "Player 3 wins!")]
    [InlineData(4, new[] { 10, 8, 10, 10 }, "It's a tie!")]
    public void TheLastPlayerLeftOrTheMostCellsOnAFullBoardWins(int players, int[] held, string winner)
    {
        Load(players);
        // Disabled cells are left out, and the rest are cleared to the default colour, then filled
        // in order: the first held[0] get player 1's colour, and so on.
        HexCell[] enabled = cells.Where((cell, i) => !grid.disabledCells.Contains(i)).ToArray();
        int next = 0;
        foreach (HexCell cell in enabled)
        {
            cell.color = grid.defaultColor;
        }
        for (int player = 0; player < players; player++)
        {
            for (int n = 0; n < held[player]; n++)
            {
                enabled[next++].color = GameController.playerColors[player];
            }
        }
        grid.CountScore();
        // With 38 enabled cells, {20, 18} fills the board and player 1 wins, while {5, 5} leaves
        // it open with both players in play, so no winner and empty text.
        Assert.Equal(winner != "", grid.IsGameOver());
        Assert.Equal(winner, grid.winText.text);
    }

    [Fact]
    public void FromPositionRoundsAPointNearACornerToItsCell()
    {
        for (int z = 0; z < 7; z++)
        {
            for (int x = 0; x < 6; x++)
            {
                // Odd rows shift half a cell: for z = 3, 1.5 minus 1 adds 0.5 to x.
                Vector3 center = new Vector3((x + z * 0.5f - z / 2) * HexMetrics.innerRadius * 2f, 0f, z * HexMetrics.outerRadius * 1.5f);
                for (int corner = 0; corner < 6; corner++)
                {
                    // A point 90% of the way to any corner must still round to its own cell.
                    Assert.Equal(HexCoordinates.FromOffsetCoordinates(x, z), HexCoordinates.FromPosition(center + HexMetrics.corners[corner] * 0.9f));
                }
            }
        }
    }

    /// <summary>
    /// With 40 disabled too, the last cell's list holds two nulls in a row.
    /// </summary>
    [Theory]
    [InlineData(new[] { 14, 15, 26, 27 })]
    [InlineData(new[] { 14, 15, 26, 27, 40 })]
    public void NeighboursAreTheEnabledCellsOneStepAwayAlsoAtTheEdges(int[] disabled)
    {
        Load(2, disabled);
        for (int i = 0; i < cells.Length; i++)
        {
            if (grid.disabledCells.Contains(i))
            {
                continue;
            }
            HexCoordinates at = cells[i].coordinates;
            // Summed differences in X, Z and X+Z equal 2 exactly for cells one hex step apart.
            int[] expected = Enumerable.Range(0, cells.Length).Where(j => !grid.disabledCells.Contains(j)
                && Math.Abs(at.X - cells[j].coordinates.X) + Math.Abs(at.Z - cells[j].coordinates.Z) + Math.Abs(at.X + at.Z - cells[j].coordinates.X - cells[j].coordinates.Z) == 2).ToArray();
            Assert.Equal(expected, cells[i].neighbors.Select(n => Array.IndexOf(cells, n)).OrderBy(j => j));
        }
    }
}
