// The scenes whose files are not in the project, built in code as the engine would load them:
// objects named as the fields that point at them, tags set and the scripts' public fields wired.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Build order: 0 the menu, 1 to 6 the levels, then the screens loaded by name.
    /// </summary>
    public static readonly string[] names = { "Menu", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "LevelSelect", "Options", "About" };

    public static void Build(int index)
    {
        switch (names[index])
        {
            case "Menu":
                Add<MenuHandlerScript>(null, "MenuHandler");
                Buttons(null, "StartGameButton", "OptionsButton", "AboutButton", "SoundsButton", "MusicButton");
                Buttons(Tagged("PlayerCount", "GameOver"), "twoPlayers", "threePlayers", "fourPlayers");
                BackgroundMusic music = Add<BackgroundMusic>(null, "BackgroundMusic");
                music.gameObject.AddComponent<AudioSource>().clip = music.backMusic = Resources.Load<AudioClip>("BackMusic");
                break;
            case "LevelSelect":
                Add<SelectLevel>(null, "SelectLevel");
                Buttons(null, "b1", "b2", "b3", "b4", "b5", "b6");
                break;
            case "Options":
                Add<OptionsHandler>(null, "OptionsHandler");
                Buttons(null, "SoundsButton", "MusicButton", "OKButton");
                Add<Text>(null, "soundsText");
                Add<Text>(null, "musicText");
                break;
            case "About":
                Add<AboutHandler>(null, "AboutHandler");
                Buttons(null, "back", "forward");
                Add<Image>(null, "screenOne");
                Add<Image>(null, "screenTwo");
                Add<Image>(null, "screenThree");
                break;
            default:
                Level(index);
                break;
        }
        foreach (GameObject obj in Engine.objects.ToArray())
        {
            foreach (Component component in obj.components)
            {
                if (component is MonoBehaviour)
                {
                    Wire(component);
                }
            }
        }
    }

    /// <summary>
    /// The levels' own layouts were in the missing scene files, so all six share this one.
    /// </summary>
    private static void Level(int number)
    {
        Camera camera = Add<Camera>(null, "Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0f, 100f, 0f);
        Add<EventSystem>(null, "EventSystem");
        HexGrid grid = Add<HexGrid>(null, "HexGrid");
        Add<HexMesh>(grid.gameObject, "HexMesh");
        grid.cellPrefab = Add<HexCell>(null, "cellPrefab");
        // A prefab is an asset, kept out of the scene.
        Engine.objects.Remove(grid.cellPrefab.gameObject);
        grid.LevelNumber = number;
        grid.disabledCells = new int[] { 14, 15, 26, 27 };
        grid.startingCellsP1 = new int[] { 0 };
        grid.startingCellsP2 = new int[] { 41 };
        grid.startingCellsP3 = new int[] { 5 };
        grid.startingCellsP4 = new int[] { 36 };
        Add<GameController>(null, "GameController");
        Add<Image>(null, "turnIndicator");
        Add<Text>(null, "labelSkoreP1").text = "P1: 1";
        Add<Text>(null, "labelSkoreP2").text = "P2: 1";
        Add<Text>(new GameObject("Player3Hider"), "labelSkoreP3").text = "P3: 1";
        Add<Text>(new GameObject("Player4Hider"), "labelSkoreP4").text = "P4: 1";
        Add<Text>(Tagged("GameOverPanel", "GameOver"), "winText");
    }

    /// <summary>
    /// Each public field of a behaviour points at the scene's object of the same name; every
    /// select clip is Select11.
    /// </summary>
    private static void Wire(Component behaviour)
    {
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            GameObject target = Engine.objects.Find(obj => string.Equals(obj.name, field.Name, StringComparison.OrdinalIgnoreCase));
            if (field.Name == "select")
            {
                field.SetValue(behaviour, Resources.Load<AudioClip>("Select11"));
            }
            else if (target != null && field.FieldType == typeof(GameObject))
            {
                field.SetValue(behaviour, target);
            }
            else if (target != null && typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(behaviour, target.GetComponent(field.FieldType));
            }
        }
    }

    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform, false);
        }
        return obj.AddComponent<T>();
    }

    private static void Buttons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Add<Button>(parent, name);
        }
    }

    private static GameObject Tagged(string name, string tag)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        return obj;
    }
}
