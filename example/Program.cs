// The example host: does what Unity's player does for these scripts on an emulated Android phone. It starts
// the game at its menu, reads commands from standard input, runs the frame loop and prints the screen as text.
//   tap X Z                  a touch on the tile at world x, z (down in one frame, up in the next)
//   swipe X1 Z1 X2 Z2 ...    down at the first point, moving over each, up at the last
//   press NAME [MESSAGE]     NGUI's click on the active object of that name: OnClick, or that message
//   key KEY                  a key (KeyCode name: Escape is Android's Back) down for one frame
//   wait SECONDS             game time passes
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        var size = (args.Length > 0 ? args[0] : "1280x720").Split('x');
        Scenes.Setup(int.Parse(size[0]), int.Parse(size[1]));
        Start();
        Console.Write(Screen());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Run(line);
            Console.Write(Screen());
        }
    }

    // What the game's first scene does: load the menu; then its first frame.
    public static void Start()
    {
        Application.LoadLevel(Application.levelCount - 2);
        Host.Frame();
        Host.Frame();
    }

    public static void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "tap":
            case "swipe":
                Swipe(Enumerable.Range(0, (words.Length - 1) / 2).Select(i => At(number(2 * i + 1), number(2 * i + 2))).ToArray());
                break;
            case "press":
                var target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no active object named " + words[1]);
                else target.SendMessage(words.Length > 2 ? words[2] : "OnClick");
                Host.Frame();
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(words[1]);
                Host.Key(key, true);
                Host.Frame();
                Host.Key(key, false);
                Host.Frame();
                break;
            case "wait":
                Wait(number(1));
                break;
            default:
                Console.WriteLine("commands: tap X Z, swipe X1 Z1 X2 Z2 ..., press NAME [MESSAGE], key KEY, wait SECONDS");
                break;
        }
    }

    // A touch at screen points: down at the first, moving over each, up at the last.
    public static void Swipe(params Vector2[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            Host.Touch(i == 0 ? TouchPhase.Began : TouchPhase.Moved, points[i]);
            Host.Frame();
        }
        Host.Touch(TouchPhase.Ended, points[points.Length - 1]);
        Host.Frame();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += Host.Step) Host.Frame();
    }

    // The screen point of a world point on the board.
    public static Vector2 At(float x, float z)
    {
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
        return new Vector2(p.x, p.y);
    }

    // The loaded scene, the board (a character a tile), the NGUI labels and sprites, and what OnGUI drew.
    public static string Screen()
    {
        var s = new StringBuilder("scene " + Application.loadedLevel + "\n");
        var tiles = GameObject.FindGameObjectsWithTag("Cube");
        if (tiles.Length > 0)
        {
            int left = tiles.Min(t => Column(t)), top = tiles.Min(t => Row(t));
            var rows = Enumerable.Range(0, tiles.Max(t => Row(t)) - top + 1).Select(_ => new StringBuilder(new string(' ', tiles.Max(t => Column(t)) - left + 1))).ToArray();
            foreach (var tile in tiles) rows[Row(tile) - top][Column(tile) - left] = Glyph(tile);
            foreach (var row in rows) s.Append("  ").Append(row).Append('\n');
        }
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>()) s.Append(label.gameObject.name).Append(": ").Append(label.text).Append('\n');
        foreach (var sprite in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(x => x.alpha > 0)) s.Append(sprite.gameObject.name).Append(": [").Append(sprite.spriteName).Append(sprite.width > 0 ? " " + sprite.width + "x" + sprite.height : "").Append("]\n");
        foreach (var drawn in Host.Drawn)
            s.Append("gui: ").Append(drawn.Text != null ? "\"" + drawn.Text + "\"" : drawn.Texture).Append(drawn.Color.a < 1 ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:F2})", drawn.Color.a) : "").Append('\n');
        return s.ToString();
    }

    static int Column(GameObject tile) => (int)Math.Round(tile.transform.position.x);
    static int Row(GameObject tile) => (int)Math.Round(-tile.transform.position.z);

    // S sun, E moon, T teleporter, D diagonal, X twister, . tile; lower case or o when flipped, @ the current
    // tile, # a blocker.
    static char Glyph(GameObject tile)
    {
        var sprite = tile.GetComponent<SpriteRenderer>().sprite.name;
        var color = tile.renderer.material.color;
        char c = sprite == "sun" ? 'S' : sprite == "moon" ? 'E' : sprite == "teleport" ? 'T' : sprite == "diagonal" ? 'D' : sprite == "twisty" || sprite == "buttonDown" ? 'X' : '.';
        if (color.r < 0.5f) return '#';
        if (color.g < 0.7f) return '@';
        if (color.b < 0.5f) return c == '.' ? 'o' : char.ToLower(c);
        return c;
    }
}
