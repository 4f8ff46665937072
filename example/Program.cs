// The host's part of the game, as Unity and the scene files would do it: builds the scenes Menu,
// Tutorial, Level1 and Level2 from the project's classes, reads typed commands, runs frames and
// prints the screen as text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;

public static class Program
{
    const string Help = "Menu: tutorial, level1, level2, exit. Play: left, up, right or down [frames], space, wait N.";

    static readonly Dictionary<string, char> Marks = new Dictionary<string, char> { ["Player"] = 'P', ["Enemy"] = 'X', ["Ammo"] = '+', ["Bullet"] = '*' };

    public static bool Quit;

    static Program()
    {
        Application.quitting += () => Quit = true;
    }

    public static void Main()
    {
        System.Console.WriteLine(Start());
        for (string line; !Quit && (line = System.Console.ReadLine()) != null;)
            System.Console.WriteLine(Command(line));
    }

    /// <summary>
    /// Opens the game on the menu and returns its screen.
    /// </summary>
    public static string Start()
    {
        Quit = false;
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Tutorial"] = () => Room(true);
        Engine.Scenes["Level1"] = Engine.Scenes["Level2"] = () => Room(false);
        Engine.Load("Menu");
        return Screen();
    }

    /// <summary>
    /// Carries out one typed command and returns the screen after it.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        string word = words.FirstOrDefault() ?? "";
        int frames = words.Length > 1 && int.TryParse(words[1], out int count) ? count : 1;
        if (Engine.Scene == "Menu")
        {
            switch (word)
            {
                case "tutorial":
                    Object.FindObjectsOfType<TutorialStart>()[0].TutClick();
                    break;
                case "level1":
                    Object.FindObjectsOfType<Lvl1Start>()[0].Lvl1Click();
                    break;
                case "level2":
                    Object.FindObjectsOfType<Lvl2Start>()[0].Lvl2Click();
                    break;
                case "exit":
                    Object.FindObjectsOfType<ExitClick>()[0].ExitGame();
                    return "";
                default:
                    return Help;
            }
            Engine.Frame();
            return Screen();
        }
        if (word == "space")
        {
            Input.Pressed.Add(KeyCode.Space);
            frames = 1;
        }
        else if (System.Enum.TryParse(word + "Arrow", true, out KeyCode arrow))
            Input.Held.Add(arrow);
        else if (word != "wait")
            return Help;
        for (int frame = 0; frame < frames && Engine.NextScene == null; frame++)
            Engine.Frame();
        Input.Held.Clear();
        string screen = Screen();
        // The game asked for another scene, which opens on the next frame: show that one too.
        if (Engine.NextScene != null)
        {
            Engine.Frame();
            screen += "\n" + Screen();
        }
        return screen;
    }

    /// <summary>
    /// The scene's name, then the menu's outcome and commands, or the HUD and the room a
    /// character a cell: # wall, . floor, P player, X enemy, + ammo, * bullet.
    /// </summary>
    static string Screen()
    {
        if (Engine.Scene == "Menu")
            return "Menu\n" + GameManager.Outcome + "\n" + Help;
        var screen = new StringBuilder(Engine.Scene + "\n");
        screen.AppendJoin("  ", Object.FindObjectsOfType<TextMeshProUGUI>().Select(hud => hud.text));
        var map = Object.FindObjectsOfType<Tilemap>()[0];
        var marks = new Dictionary<(int, int), char>();
        // The player is drawn last, over whatever shares its cell.
        foreach (var thing in Object.FindObjectsOfType<Collider2D>().OrderBy(thing => thing.tag == "Player"))
        {
            var cell = thing.transform.position;
            if (Marks.TryGetValue(thing.tag, out char mark))
                marks[((int)System.MathF.Floor(cell.x - map.transform.position.x), (int)System.MathF.Floor(cell.y - map.transform.position.y))] = mark;
        }
        var bounds = map.cellBounds;
        for (int y = bounds.yMax - 1; y >= bounds.yMin; y--)
        {
            screen.Append('\n');
            for (int x = bounds.xMin; x < bounds.xMax; x++)
                screen.Append(map.HasTile(new Vector3Int(x, y, 0)) ? '#' : marks.GetValueOrDefault((x, y), '.'));
        }
        return screen.ToString();
    }

    static void Menu()
    {
        Make().AddComponent<TutorialStart>();
        Make().AddComponent<Lvl1Start>();
        Make().AddComponent<Lvl2Start>();
        Make().AddComponent<ExitClick>();
    }

    /// <summary>
    /// A plain room of walls, the player and the HUD; then the tutorial's enemy and manager, or
    /// the level's manager. The levels' real maps are scene art that is not here.
    /// </summary>
    static void Room(bool tutorial)
    {
        // The collider on the tilemap's object stands for its wall tiles.
        var walls = Make(size: 1);
        walls.transform.position = new Vector3(-0.5f, -0.5f, 0);
        var map = walls.AddComponent<Tilemap>();
        for (int x = -9; x <= 9; x++)
        {
            for (int y = -5; y <= 5; y++)
            {
                if (System.Math.Abs(x) == 9 || System.Math.Abs(y) == 5)
                    map.SetTile(new Vector3Int(x, y, 0));
            }
        }
        var player = Make("Player", 0.5f, body: true).AddComponent<Player>();
        player.rbPlayer = player.GetComponent<Rigidbody2D>();
        var bullet = Make("Bullet", 0.2f, trigger: true, body: true, prefab: true).AddComponent<Bullet>();
        bullet.rbBullet = bullet.GetComponent<Rigidbody2D>();
        player.Bullet = bullet.gameObject;
        foreach (string tag in new[] { "H", "A", "E" })
        {
            var hud = Make(tag);
            hud.AddComponent<ShowScore>().Output = hud.AddComponent<TextMeshProUGUI>();
        }
        if (tutorial)
        {
            var enemy = Make("Enemy", 0.5f, body: true).AddComponent<EnemyTut>();
            enemy.rbEnemy = enemy.GetComponent<Rigidbody2D>();
            enemy.transform.position = new Vector3(-3.75f, 2, 0);
            var manager = Make().AddComponent<GameManagerTut>();
            manager.LevelMap = map;
            manager.Ammo = Make("Ammo", 0.5f, true, prefab: true).AddComponent<AmmoTut>().transform;
        }
        else
        {
            var manager = Make().AddComponent<GameManager>();
            manager.LevelMap = map;
            manager.Ammo = Make("Ammo", 0.5f, true, prefab: true).AddComponent<Ammo>().transform;
            var enemy = Make("Enemy", 0.5f, body: true, prefab: true).AddComponent<Enemy>();
            enemy.rbEnemy = enemy.GetComponent<Rigidbody2D>();
            manager.Enemy = enemy.transform;
        }
    }

    /// <summary>
    /// An object of the running scene, or a prefab that only Instantiate copies into it; with a
    /// size, it has a box collider of that size.
    /// </summary>
    static GameObject Make(string tag = "Untagged", float size = 0, bool trigger = false, bool body = false, bool prefab = false)
    {
        var made = new GameObject { tag = tag };
        if (size > 0)
        {
            var box = made.AddComponent<Collider2D>();
            box.size = new Vector2(size, size);
            box.isTrigger = trigger;
        }
        if (body)
            made.AddComponent<Rigidbody2D>();
        if (!prefab)
            Engine.Add(made);
        return made;
    }
}
