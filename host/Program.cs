// The start: does what Unity's player does with scenes. It creates the database when missing,
// builds each scene from code, runs its frames and reads typed commands from standard input.
using System;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Begin runs total.sql against this path only when the file is absent, so an existing database
    /// keeps its data and is not rebuilt from the script.
    /// </summary>
    public const string Database = "C:/ProgramData/Evrenia/DB/total.db";

    public static void Main()
    {
        Begin();
        string line;
        // Reads one command per line until a script quits or standard input ends, where ReadLine
        // gives null.
        while (!World.quit && (line = Console.ReadLine()) != null)
        {
            // A failing command, such as frames with a missing count, prints its thrower's type
            // and message, and the loop then reads the next line.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine(e.TargetSite?.DeclaringType?.Name + ": " + e.Message); }
        }
    }

    public static void Begin()
    {
        if (!File.Exists(Database))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Database));
            using var connection = new SqliteConnection("URI=file:" + Database);
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "total.sql"));
            command.ExecuteNonQuery();
        }
        Load("U0");
    }

    static void Load(string scene)
    {
        // Clearing first drops the old scene's objects and resets pendingScene, so the new scene
        // is not loaded again on the next frame.
        World.Clear();
        Scenes[scene]();
        Console.WriteLine("scene " + scene);
    }

    public static void Frames(int count)
    {
        // Remaining frames run in the new scene: frames 10 with a scene change requested in frame
        // 3 runs 7 more frames after the load.
        for (int i = 0; i < count && !World.quit; i++)
        {
            World.Step();
            if (World.quit) Console.WriteLine("quit");
            else if (World.pendingScene != null) Load(World.pendingScene);
        }
    }

    public static GameObject Find(string name) =>
        World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Lazy, so key names are parsed only by hold, release and press; press enumerates keys
        // twice and so parses them twice.
        var keys = words.Skip(1).Select(Enum.Parse<KeyCode>);
        switch (words.FirstOrDefault())
        {
            case "frames": Frames(int.Parse(words[1])); break;
            case "hold": Input.held.UnionWith(keys); break;
            case "release": Input.held.ExceptWith(keys); break;
            // The first frame sees the keys down and the second sees them come up, so GetKeyDown
            // and GetKeyUp each fire once.
            case "press":
                Input.held.UnionWith(keys);
                Frames(1);
                Input.held.ExceptWith(keys);
                Frames(1);
                break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
            case "click": Find(words[1]).GetComponent<Button>().onClick.Invoke(); break;
            case "pick":
                var dropdown = Find(words[1]).GetComponent<Dropdown>();
                dropdown.value = int.Parse(words[2]);
                dropdown.onValueChanged.Invoke();
                break;
            case "type":
                var field = Find(words[1]).GetComponent<InputField>();
                // Rejoins the remaining words, so runs of spaces in the typed text collapse to
                // one.
                field.text = string.Join(" ", words.Skip(2));
                field.onEndEdit.Invoke();
                break;
            case "send":
                // Copied first; every script on the object gets the call, with each extra word
                // parsed as an int argument.
                foreach (var script in Find(words[1]).components.OfType<MonoBehaviour>().ToArray())
                    World.Send(script, words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                break;
            case "battery":
                SystemInfo.batteryLevel = float.Parse(words[1]);
                if (words.Length > 2) SystemInfo.batteryStatus = Enum.Parse<BatteryStatus>(words[2]);
                break;
            case "show":
                foreach (var o in World.objects.Where(o => o.activeInHierarchy))
                    Console.WriteLine(o.name + (o.GetComponent<Text>() is Text text ? ": " + text.text : ""));
                break;
            // An empty or blank line splits into no words.
            case null: break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }
}
