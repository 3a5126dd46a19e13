/*
 * Drives turns on the hex board. A click is raycast onto the grid's mesh collider, and a first
 * click selects one of the current player's cells and highlights the cells it can reach. A second
 * click either deselects that cell or moves onto a highlighted cell. A move to an adjacent cell
 * keeps the source cell, a move two cells away empties it, and both capture the target's occupied
 * neighbors. Turn, player count and colors are static, so HexGrid reads them directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    /// <summary>
    /// A cell's owner is known only by its color matching one of these entries, so index i stands
    /// for player i + 1 throughout.
    /// </summary>
    public static Color[] playerColors = { Color.blue, Color.red, Color.green, Color.yellow };
    public static int playerTurn = 0;
    public HexGrid hexGrid;
    public AudioClip selectSound;
    public AudioClip deselectSound;
    public AudioClip turnSuccessfulSound;
    public static int numberOfPlayers;
    public GameObject turnIndicator;
    private GameObject[] gameOver;
    /// <summary>
    /// Differs from every player color, so restoreOriginalColors turns the highlight back into the
    /// default color.
    /// </summary>
    private Color selectedHexColor = new Color(1f,0.8f,0f);

    private HexCell selectedCell;



    private void Awake()
    {
        // Static fields keep their value across scene loads, so the turn is reset for each new
        // game.
        playerTurn = 0;
        setTurnIndicatorColor();
        setNumberOfPlayers();
        selectSound = Resources.Load<AudioClip>("Select11");
        deselectSound = Resources.Load<AudioClip>("Message03");
        turnSuccessfulSound = Resources.Load<AudioClip>("Denied3");
    }

    private void setTurnIndicatorColor()
    {
        switch (GameController.playerTurn)
        {
            case 0:
                this.turnIndicator.GetComponent<Image>().color = playerColors[0];
                break;
            case 1:
                this.turnIndicator.GetComponent<Image>().color = playerColors[1];
                break;
            case 2:
                this.turnIndicator.GetComponent<Image>().color = playerColors[2];
                break;
            case 3:
                this.turnIndicator.GetComponent<Image>().color = playerColors[3];
                break;
            default:
                this.turnIndicator.GetComponent<Image>().color = playerColors[0];
                break;
        }
    }
    
    private void setNumberOfPlayers()
    {
        // Clamped to the range 2 to 4; an unset preference reads as 0 and becomes 2.
        numberOfPlayers = PlayerPrefs.GetInt("NumberOfPlayers");
        if (numberOfPlayers > 4)
        {
            numberOfPlayers = 4;
        }
        else if (numberOfPlayers < 2)
        {
            numberOfPlayers = 2;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // A release over a UI element is ignored, so pressing a button does not also act on the
        // board.
        if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            handleInput();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
        
    }


    private void handleInput()
    {
        // When IsGameOver returns true, it has also shown the game over objects and set the winner
        // text.
        if (hexGrid.IsGameOver())
        {
            Application.LoadLevel(0);
        }
        Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(inputRay, out hit))
        {

            if (selectedCell == null)
            {
                if (hexGrid.IsSelectionValid(hit.point))
                {
                    selectedCell = hexGrid.getCellByPosition(hit.point);
                    hexGrid.ColorCell(hit.point, selectedHexColor);
                    hexGrid.colorPossibleMoves(hit.point);
                    hexGrid.Triangulate();
                    if (PlayerPrefs.GetInt("SoundEnabled") == 1)
                    {
                        AudioSource.PlayClipAtPoint(selectSound, transform.position, 1f);
                    }
                        
                    
                }
                else
                {
                    Debug.Log("Nesedí barva");
                }

            }
            else
            {
				HexCell tempCellByPosition = hexGrid.getCellByPosition (hit.point);
				// Clicking the selected cell again deselects it, gives it back the player's color
				// and clears the target highlights.
				if (tempCellByPosition == selectedCell) {
                    selectedCell.color = playerColors[playerTurn];
                    selectedCell = null;
					hexGrid.restoreOriginalColors();
					hexGrid.Triangulate ();
					if (PlayerPrefs.GetInt("SoundEnabled") == 1)
                    {
                        AudioSource.PlayClipAtPoint (deselectSound, transform.position, 1f);
                    }
						
						
				} 
				else if(hexGrid.IsMoveValid (hit.point)){
					// If the target touches the selected cell, the move keeps the source cell.
					foreach (HexCell currentCell in tempCellByPosition.neighbors) {
						if (currentCell != null && currentCell == selectedCell) {

							executeTurn (hit, true);
							return;
						}
					}
					// Otherwise the target is a neighbor of a neighbor, so the source cell is
					// emptied.
					foreach (HexCell neighboursNeighbour in tempCellByPosition.neighbors) {
						foreach (HexCell currentCell in neighboursNeighbour.neighbors) {
							if (currentCell != null && currentCell == selectedCell) {
                                selectedCell.color = hexGrid.defaultColor;
								executeTurn (hit,false);
								return;
							}
						}
					}
				}
            }
        }
    }

    private void executeTurn(RaycastHit hit, bool preserveSourceHex)
    {
        if (PlayerPrefs.GetInt("SoundEnabled") == 1)
        {
            if (turnSuccessfulSound != null)
            {
                AudioSource.PlayClipAtPoint(turnSuccessfulSound, transform.position, 1f);
            }
            
        }

        // Capture runs before the target is recolored. CaptureNeighbors skips step-marked and
        // empty cells.
        hexGrid.CaptureNeighbors(hit.point, playerColors[playerTurn]);
        hexGrid.ColorCell(hit.point, playerColors[playerTurn]);
        if (preserveSourceHex)
        {
            selectedCell.color = playerColors[playerTurn];
        }
        else
        {
            selectedCell.color = hexGrid.defaultColor;
        }

        selectedCell = null;
        hexGrid.restoreOriginalColors();
        hexGrid.Triangulate();
        hexGrid.CountScore();
        // After advancing, any player with no own cell that has an empty cell within two steps is
        // skipped.
        if (!hexGrid.IsGameOver())
        {
            advanceTurn();
            while (!hexGrid.HasPossibleMoves())
            {

                advanceTurn();

            }

        }
        
    }

    private void advanceTurn()
    {
        playerTurn++;
        
        // Wraps after the last active player; with 3 players the turn goes 0, 1, 2, 0.
        if (playerTurn == numberOfPlayers)
        {
            playerTurn = 0;
        }
        setTurnIndicatorColor();
    }
}
