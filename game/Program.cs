// The engine's part for the scripts in src/, on the stand-in from stubs/UnityEngine: it loads the
// scenes, runs a frame for each typed command and prints the screen.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        Console.Write(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            if (!Engine.quit)
            {
                Console.Write(Screen());
            }
        }
    }

    /// <summary>
    /// Loads build index 0, the menu.
    /// </summary>
    public static void Start()
    {
        Engine.scenes = Scenes.names;
        Engine.build = Scenes.Build;
        Engine.quit = false;
        Engine.Load(0);
    }

    /// <summary>
    /// Feeds one command to the next frame, then runs that frame.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int col, row;
        if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
        }
        else if (words.Length == 3 && words[0] == "tap" && int.TryParse(words[1], out col) && int.TryParse(words[2], out row))
        {
            Tap(col, row);
        }
        else if (words.Length == 1 && words[0] == "escape")
        {
            Input.keyDown = KeyCode.Escape;
        }
        else
        {
            Console.WriteLine("commands: click NAME, tap COL ROW, escape");
        }
        Engine.Frame();
    }

    /// <summary>
    /// Presses the named button only where a player could: shown and interactable.
    /// </summary>
    private static void Click(string name)
    {
        GameObject obj = Engine.objects.Find(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null);
        Button button = obj == null ? null : obj.GetComponent<Button>();
        if (button == null || !button.interactable)
        {
            Console.WriteLine("no button to press: " + name);
            return;
        }
        button.onClick.Invoke();
    }

    /// <summary>
    /// A mouse click at the centre of the cell at that offset column and row.
    /// </summary>
    private static void Tap(int col, int row)
    {
        HexCoordinates wanted = HexCoordinates.FromOffsetCoordinates(col, row);
        GameObject obj = Engine.objects.Find(o => o.GetComponent<HexCell>() != null && o.GetComponent<HexCell>().coordinates.Equals(wanted));
        if (obj == null)
        {
            Console.WriteLine("no cell at " + col + " " + row);
            return;
        }
        Input.mousePosition = new Vector3(obj.transform.position.x, obj.transform.position.z, 0f);
        Input.mouseUp = true;
    }

    /// <summary>
    /// The scene's name, its shown buttons, texts and images, and in a level the board as the mesh
    /// draws it.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + Engine.scenes[Engine.loaded] + "]\n");
        foreach (GameObject obj in Engine.objects)
        {
            if (!obj.activeInHierarchy)
            {
                continue;
            }
            Button button = obj.GetComponent<Button>();
            Text text = obj.GetComponent<Text>();
            Image image = obj.GetComponent<Image>();
            if (button != null)
            {
                screen.Append("button " + obj.name + (button.interactable ? "" : " (can't press)") + (button.image.color == Color.white ? "" : " " + Name(button.image.color)) + "\n");
            }
            if (text != null)
            {
                screen.Append(obj.name + ": " + text.text + "\n");
            }
            if (image != null)
            {
                screen.Append(obj.name + ": " + Name(image.color) + "\n");
            }
        }
        HexGrid grid = Engine.Find<HexGrid>();
        if (grid != null)
        {
            screen.Append(Board(grid));
        }
        return screen.ToString();
    }

    /// <summary>
    /// Rows from top to bottom, odd rows shifted half a cell: 1 to 4 a player's colour, . empty,
    /// + a highlighted move, * the selection, blank where no cell is drawn.
    /// </summary>
    private static string Board(HexGrid grid)
    {
        Mesh mesh = grid.GetComponentInChildren<MeshFilter>().mesh;
        char[,] marks = new char[grid.height, grid.width];
        for (int z = 0; z < grid.height; z++)
        {
            for (int x = 0; x < grid.width; x++)
            {
                marks[z, x] = ' ';
            }
        }
        // A cell is six triangles fanned from its centre: 18 vertices, the first at the centre.
        for (int v = 0; v < mesh.vertices.Length; v += 18)
        {
            HexCoordinates at = HexCoordinates.FromPosition(mesh.vertices[v]);
            int player = Array.IndexOf(GameController.playerColors, mesh.colors[v]);
            char mark = mesh.colors[v] == grid.defaultColor ? '.' : mesh.colors[v] == grid.possibleStepColor ? '+' : '*';
            marks[at.Z, at.X + at.Z / 2] = player >= 0 ? (char)('1' + player) : mark;
        }
        StringBuilder board = new StringBuilder();
        for (int z = grid.height - 1; z >= 0; z--)
        {
            board.Append(z + (z % 2 == 1 ? "   " : "  "));
            for (int x = 0; x < grid.width; x++)
            {
                board.Append(marks[z, x]).Append(' ');
            }
            board.Length--;
            board.Append('\n');
        }
        return board.ToString();
    }

    private static string Name(Color color)
    {
        string[] names = { "white", "red", "green", "blue", "yellow", "magenta" };
        int index = Array.IndexOf(new Color[] { Color.white, Color.red, Color.green, Color.blue, Color.yellow, Color.magenta }, color);
        return index >= 0 ? names[index] : color.r + " " + color.g + " " + color.b;
    }
}
