/*
 * Owns the board. In Awake it creates a width by height grid of cells and drops the disabled ones.
 * In Start it paints the active players' starting cells, links each cell to its neighbors and
 * builds the mesh. A cell's state is only its color: the default color when empty, a player color
 * when owned, or the step color while marked as a target. Selection, moves, captures, scoring and
 * the end test therefore all compare colors. GameController passes in world hit points, each
 * turned into a cell index through HexCoordinates, and a color change shows only after
 * hexMesh.Triangulate runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HexGrid : MonoBehaviour
{
    public int width = 6;
    public int height = 7;
    public Color defaultColor = Color.magenta;
    /// <summary>
    /// Marks cells a selected piece may move to; IsMoveValid accepts only cells with exactly this
    /// color.
    /// </summary>
    public Color possibleStepColor = new Color(0.2f,0.2f,1,0.6f);
    /// <summary>
    /// Indices into cells, laid out row by row as z * width + x. Each listed cell becomes a null
    /// hole and lowers the playable cell count that IsGameOver uses.
    /// </summary>
    public int[] disabledCells;
    /// <summary>
    /// Starting cell indices for each player; the array lengths also seed the scores in Awake.
    /// </summary>
    public int[] startingCellsP1;
    public int[] startingCellsP2;
    public int[] startingCellsP3;
    public int[] startingCellsP4;
    public Text winText;
    public Text labelSkoreP1;
    public Text labelSkoreP2;
    public Text labelSkoreP3;
    public Text labelSkoreP4;
    public GameObject Player3Hider;
    public GameObject Player4Hider;

    public HexCell cellPrefab;
    public Text cellLabelPrefab;

    public int LevelNumber;

    private GameObject[] gameOver;
    /// <summary>
    /// Null entries are disabled cells, and loops over all cells skip them.
    /// </summary>
    private HexCell[] cells;

    private HexMesh hexMesh;


    /// <summary>
    /// Overwritten in Awake with the starting counts and in CountScore with the counted cells;
    /// IsGameOver reads them.
    /// </summary>
    private int scoreP1 = 1;
    private int scoreP2 = 1;
    private int scoreP3 = 1;
    private int scoreP4 = 1;

    private void Awake()
    {

        hexMesh = GetComponentInChildren<HexMesh>();

        cells = new HexCell[height * width];

        // Cells are created row by row, so index i = z * width + x; with width 6, cell (2, 3) is
        // index 20.
        for (int z = 0, i = 0; z < height; z++)
        {
            for (int x = 0; x < width; x++)
            {
                CreateCell(x, z, i++);
            }
        }
        
        if (disabledCells != null)
        {
            for (int i = 0; i < disabledCells.Length; i++)
            {
                // The cell is removed from the array, so it is never drawn, linked or counted.
                cells[disabledCells[i]] = null;
            }
        }

        scoreP1 = startingCellsP1.Length;
        scoreP2 = startingCellsP2.Length;
        scoreP3 = startingCellsP3.Length;
        scoreP4 = startingCellsP4.Length;
        // FindGameObjectsWithTag returns only active objects, so the game over objects are
        // collected while still active and then hidden until IsGameOver shows them.
        gameOver = GameObject.FindGameObjectsWithTag("GameOver");
        foreach (GameObject obj in gameOver)
        {
            obj.SetActive(false);
        }

    }

    internal void colorPossibleMoves(Vector3 position)
    {

        // Hit points arrive in world space and are moved into the grid's local space before the
        // hex lookup.
        position = transform.InverseTransformPoint(position);
        HexCoordinates coordinates = HexCoordinates.FromPosition(position);
        // Converts axial coordinates to an array index, where X + Z / 2 recovers the offset
        // column. For example, X = 1, Z = 5 with width 6 gives 1 + 30 + 2 = 33.
        int index = coordinates.X + coordinates.Z * width + coordinates.Z / 2;

        // Only empty cells are marked, first the direct neighbors and then cells two steps away;
        // owned cells are left alone.
        foreach (HexCell currentNeighbor in cells[index].neighbors)
        {
            if (currentNeighbor.color == defaultColor)
            {
                currentNeighbor.color = possibleStepColor;
            }
        }

        foreach (HexCell currentNeighbor in cells[index].neighbors)
            foreach (HexCell neighborsNeighbor in currentNeighbor.neighbors)
            {
                if (neighborsNeighbor != null && neighborsNeighbor.color == defaultColor)
                {
                    neighborsNeighbor.color = possibleStepColor;
                }
            }



    }

    internal HexCell getCellByPosition(Vector3 position)
    {
        position = transform.InverseTransformPoint(position);
        HexCoordinates coordinates = HexCoordinates.FromPosition(position);
        // Returns null when the index falls outside the array or lands on a disabled cell.
        return getCellByIndex(coordinates.X + coordinates.Z * width + coordinates.Z / 2);
    }

    void Start()
    {

        foreach (int startingCellNumber in startingCellsP1)
        {
            cells[startingCellNumber].color = GameController.playerColors[0];
        }

        foreach (int startingCellNumber in startingCellsP2)
        {
            cells[startingCellNumber].color = GameController.playerColors[1];
        }
        // The third and fourth players' starting cells are painted only when that many play, so
        // unused starts stay empty.
        if (GameController.numberOfPlayers == 3)
        {
            foreach (int startingCellNumber in startingCellsP3)
            {
                cells[startingCellNumber].color = GameController.playerColors[2];
            }
        }
        if (GameController.numberOfPlayers == 4)
        {
            foreach (int startingCellNumber in startingCellsP3)
            {
                cells[startingCellNumber].color = GameController.playerColors[2];
            }

            foreach (int startingCellNumber in startingCellsP4)
            {
                cells[startingCellNumber].color = GameController.playerColors[3];
            }
        }
        
        // Relies on GameController.Awake having set numberOfPlayers, since Unity runs Awake before
        // Start for objects loaded together. Neighbors are linked after the first mesh build.
        hexMesh.Triangulate(cells);
        for (int i = 0; i < cells.Length; i++)
        {
            InitializeNeighbors(i);
        }
        // Objects tied to players 3 and 4 are deactivated when those players are not in the game.
        if (GameController.numberOfPlayers == 2)
        {
            Player3Hider.SetActive(false);
            Player4Hider.SetActive(false);
        }
        else if (GameController.numberOfPlayers == 3)
        {
            Player4Hider.SetActive(false);
        }
    }

    internal void restoreOriginalColors()
    {
        foreach (HexCell cell in cells)
        {
            if (cell != null)
            {
                // Any color that is not a player color, such as the selection highlight or the
                // step color, goes back to empty.
                if (cell.color != GameController.playerColors[0] && cell.color != GameController.playerColors[1] && cell.color != GameController.playerColors[2] && cell.color != GameController.playerColors[3])
                {
                    cell.color = defaultColor;
                }
            }
        }
    }

    public void ColorCell(Vector3 position, Color color)
    {
        

        // Redraws the whole mesh right after the single color change.
        HexCell cell = getCellByPosition(position);
         cell.color = color;
        hexMesh.Triangulate(cells);
    }

    internal void Triangulate()
    {
                hexMesh.Triangulate(cells);
    }

    

    public bool IsMoveValid(Vector3 position)
    {
       // A click counts as a move only on a cell that colorPossibleMoves marked during the current
       // selection.
       return getCellByPosition(position).color == possibleStepColor;
    }

    /// <summary>
    /// Any player count other than 2 or 3 takes the last branch, which means 4 because
    /// GameController clamps the count.
    /// </summary>
    internal bool IsGameOver()
    {
        if (GameController.numberOfPlayers == 2)
        {


            // With two players, the game ends when either player has no cells or all playable
            // cells are owned; a 6 by 7 board with 2 disabled cells ends at 40 owned cells.
            if (scoreP1 == 0 || scoreP2 == 0 || scoreP1 + scoreP2 >= (width * height) - disabledCells.Length)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                if (scoreP1 > scoreP2)
                {
                    winText.text = "Player 1 wins!";
                }
                else if (scoreP2 > scoreP1)
                {
                    winText.text = "Player 2 wins!";
                }
                else
                {
                    winText.text = "It's a tie!";
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        else if (GameController.numberOfPlayers == 3)
        {
            // With three players, if any two hold no cells the third wins; otherwise a full board
            // is scored.
            if (scoreP1 + scoreP2 == 0)
            {

                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 3 wins!";
                return true;
            }
            else if (scoreP1 + scoreP3 ==0)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 2 wins!";
                return true;
            }
            else if (scoreP3 + scoreP2 == 0)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 1 wins!";
                return true;
            }
            else if (scoreP1 + scoreP2 + scoreP3 >= (width * height) - disabledCells.Length)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                int[] tempArray = { scoreP1, scoreP2, scoreP3 };
                System.Array.Sort(tempArray);
                // After sorting, the highest score is last, so equal top two scores mean a tie;
                // scores 10, 10, 5 sort to 5, 10, 10.
                if (tempArray[1] == tempArray[2])
                {
                    winText.text = "It's a tie!";
                }
                else if (scoreP1 > scoreP2 && scoreP1 > scoreP3)
                {
                    winText.text = "Player 1 wins!";
                }
                else if (scoreP2 > scoreP1 && scoreP2 > scoreP3)
                {
                    winText.text = "Player 2 wins!";
                }
                else {
                    winText.text = "Player 3 wins!";
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            

            // With four players, the only player left with cells wins. On a full board, a tie is
            // declared if the sorted top two are equal; otherwise the player whose score equals
            // the maximum wins.
            if (scoreP1 + scoreP2 + scoreP3 == 0)
            {

                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 4 wins!";
                return true;
            }
            else if (scoreP1 + scoreP2 + scoreP4 == 0)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 3 wins!";
                return true;
            }
            else if (scoreP1 + scoreP3 + scoreP4 == 0)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 2 wins!";
                return true;
            }
            else if (scoreP2 + scoreP3 + scoreP4 == 0)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                winText.text = "Player 1 wins!";
                return true;
            }
            else if (scoreP1 + scoreP2 + scoreP3 + scoreP4 >= (width * height) - disabledCells.Length)
            {
                foreach (GameObject obj in gameOver)
                {

                    obj.SetActive(true);
                }
                int[] tempArray = { scoreP1, scoreP2, scoreP3, scoreP4 };
                System.Array.Sort(tempArray);
                if (tempArray[2] == tempArray[3])
                {
                    winText.text = "It's a tie!";
                }
                else if (tempArray[3] == scoreP1)
                {
                    winText.text = "Player 1 wins!";
                }
                else if (tempArray[3] == scoreP2)
                {
                    winText.text = "Player 2 wins!";
                }
                else if (tempArray[3] == scoreP3)
                {
                    winText.text = "Player 3 wins!";
                }
                else {
                    winText.text = "Player 4 wins!";
                }

                return true;
            }
            else
            {
                return false;
            }
        }

    }

    public bool IsSelectionValid(Vector3 position)
    {
        // A selection is valid only on a cell owned by the player whose turn it is.
        return getCellByPosition(position).color == GameController.playerColors[GameController.playerTurn];
    }

    public void CaptureNeighbors(Vector3 position, Color color)
    {
        HexCell tempCell = getCellByPosition(position);
        foreach (HexCell currentCell in tempCell.neighbors)
        {
            // Only opponent cells flip; the mover's own cells, step targets and empty cells stay
            // as they are.
            if (currentCell != null && currentCell.color != color && currentCell.color != possibleStepColor && currentCell.color != defaultColor)
            {
                currentCell.color = color;
            }
        }
        hexMesh.Triangulate(cells);
    }

    public void CountScore()
    {
        int p1 = 0;
        int p2 = 0;
        int p3 = 0;
        int p4 = 0;
        // Counts are rebuilt from cell colors on each call, so scores follow every capture without
        // incremental updates.
        foreach (HexCell cell in cells)
        {
            if (cell != null)
            {
                if (cell.color == GameController.playerColors[0])
                {
                    p1++;
                }
                else if (cell.color == GameController.playerColors[1])
                {
                    p2++;
                }

                else if (cell.color == GameController.playerColors[2])
                {
                    p3++;
                }
                else if (cell.color == GameController.playerColors[3])
                {
                    p4++;
                }
                else if (cell.color == possibleStepColor)
                {
                    // Any step-marked cells still present are credited to the player whose turn it
                    // is.
                    switch (GameController.playerTurn)
                    {
                        case 0:
                            p1++;
                            break;
                        case 1:
                            p2++;
                            break;
                        case 2:
                            p3++;
                            break;
                        case 3:
                            p4++;
                            break;
                    }

                }
            }
        }

        // Labels for all four players are written even when fewer play.
        labelSkoreP1.text = "P1: " + p1;
        labelSkoreP2.text = "P2: " + p2;
        labelSkoreP3.text = "P3: " + p3;
        labelSkoreP4.text = "P4: " + p4;
        scoreP1 = p1;
        scoreP2 = p2;
        scoreP3 = p3;
        scoreP4 = p4;

    }

    void CreateCell(int x, int z, int i)
    {
        Vector3 position;
        // Odd rows are shifted by half a cell width, and each row and column adds a 0.15 gap. For
        // example, x = 0, z = 1 gives position.x about 8.66 and position.z 15.15.
        position.x = (x + z * 0.5f - (z / 2)) * (HexMetrics.innerRadius * 2f) + 0.15f * x;
        position.y = 0f;
        position.z = z * (HexMetrics.outerRadius * 1.5f) + 0.15f * z;

        HexCell cell = cells[i] = Instantiate<HexCell>(cellPrefab);
        cell.transform.SetParent(transform, false);
        cell.transform.localPosition = position;
        // Coordinates are stored as axial so neighbor lookups can use the axial index formula.
        cell.coordinates = HexCoordinates.FromOffsetCoordinates(x, z);
        cell.color = defaultColor;

    }

    /// <summary>
    /// Returns true if any cell of the current player has an empty cell within one or two steps. It
    /// relies on neighbor lists already cleared of nulls by removeNullNeighbors.
    /// </summary>
    internal bool HasPossibleMoves()
    {



        foreach (HexCell cell in cells)
        {
            if (cell != null)
            {
                if (cell.color == GameController.playerColors[GameController.playerTurn])

                {
                    foreach (HexCell neighbor in cell.neighbors)
                    {
                        if (neighbor.color == defaultColor)
                        {
                            Debug.Log("Možný tah nalezen jako přímý soused");
                            return true;
                        }
                    }
                    foreach (HexCell neighbor in cell.neighbors)
                        foreach (HexCell neighborsNeighbor in neighbor.neighbors)
                        {
                            if (neighborsNeighbor.color == defaultColor)
                            {
                                Debug.Log("Možný tah nalezen jako nepřímý soused");
                                return true;
                            }
                        }


                }
            }
        }






            return false;
    }

    private void InitializeNeighbors(int index)
    {
        if (index >= 0 && index < cells.Length)
        {
            // Edge cells are found by their position within a pair of rows (period 2 * width).
            // With width 6, remainder 5 is the last cell of an even row, which links to five
            // neighbors: the left cell and the cells at x and x - 1 in the rows below and above.
            if ((index + 1) % (width * 2) == width)
            {
                if (cells[index] != null)
                {
                    cells[index].neighbors.Add(getCellByIndex(index - width));
                    cells[index].neighbors.Add(getCellByIndex(index - 1));

                    cells[index].neighbors.Add(getCellByIndex(index + width));

                    cells[index].neighbors.Add(getCellByIndex(index - width - 1));
                    cells[index].neighbors.Add(getCellByIndex(index + width - 1));
                    
                }
            }
            else if ((index + 1) % (width * 2) == 0)
            {
                // Last cell of an odd row: only the cell below, the left cell and the cell above.
                if (cells[index] != null)
                {
                    cells[index].neighbors.Add(getCellByIndex(index - width));
                    cells[index].neighbors.Add(getCellByIndex(index - 1));

                    cells[index].neighbors.Add(getCellByIndex(index + width));
                    
                }
            }
            else if (index % (width * 2) == 0)
            {
                // First cell of an even row: the cell below, the right cell and the cell above.
                if (cells[index] != null)
                {
                    cells[index].neighbors.Add(getCellByIndex(index - width));

                    cells[index].neighbors.Add(getCellByIndex(index + 1));

                    cells[index].neighbors.Add(getCellByIndex(index + width));


                }
            }
            else if (index % (width * 2) == width)
            {
                // First cell of an odd row: the two cells below, the right cell and the two cells
                // above.
                if (cells[index] != null)
                {
                    cells[index].neighbors.Add(getCellByIndex(index - width));
                    cells[index].neighbors.Add(getCellByIndex(index - width + 1));

                    cells[index].neighbors.Add(getCellByIndex(index + 1));

                    cells[index].neighbors.Add(getCellByIndex(index + width));
                    cells[index].neighbors.Add(getCellByIndex(index + width + 1));

                }
            }
            else
            {
                if (cells[index] != null)
                {
                    // Interior cells take all six axial neighbors; indices off the board come back
                    // as null from getCellByIndex.
                    HexCoordinates currentCoordinates = cells[index].coordinates;
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X - 1) + ((currentCoordinates.Z + 1) * width) + ((currentCoordinates.Z + 1) / 2)));
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X) + ((currentCoordinates.Z + 1) * width) + ((currentCoordinates.Z + 1) / 2)));
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X - 1) + ((currentCoordinates.Z) * width) +( (currentCoordinates.Z) / 2)));
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X + 1) + ((currentCoordinates.Z) * width) + ((currentCoordinates.Z) / 2)));
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X) + ((currentCoordinates.Z - 1) * width) + ((currentCoordinates.Z - 1) / 2)));
                    cells[index].neighbors.Add(getCellByIndex((currentCoordinates.X + 1) + ((currentCoordinates.Z - 1) * width) + ((currentCoordinates.Z - 1) / 2)));

                }
            }
        }
        // Strips nulls left by off-board or disabled cells; it runs after each cell and rescans
        // the whole grid every time.
        removeNullNeighbors();
    }


    private void removeNullNeighbors()
    {
        foreach (HexCell cell in cells)
        {
            if (cell != null)
            {
                for (int i = 0; i < cell.neighbors.Count; i++)
                {
                    if (cell.neighbors[i] == null)
                    {
                        // Decrementing i keeps the loop from skipping the element that shifts into
                        // the removed slot.
                        cell.neighbors.RemoveAt(i--);
                    }
                }
            }
        }
    }
    private HexCell getCellByIndex(int index)
    {
        // Out-of-range indices return null instead of throwing.
        if (index >= 0 && index < cells.Length)
        {
            return cells[index];
        }
        return null;


    }

}
