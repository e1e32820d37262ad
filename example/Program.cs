// The example host: it plays Unity's part for the game's scripts on the engine stand-in in stubs/.
// It loads the level scene, runs frames and reads commands from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
    public static GameObject gui;
    public static GameObject zones;
    // Set once the run leaves the level scene.
    public static bool ended;

    const string Usage = "usage: pref KEY VALUE | prefs | wood N | wait S | click X Y | trigger TAG | crash | zone X Y Z YAW [SX SY SZ] | gizmos";

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        LoadLevelScene();
        Frame();
        string line;
        while (!ended && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Command(words);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    static void Command(string[] words)
    {
        Func<int, float> number = i => float.Parse(words[i]);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "pref":
                if (int.TryParse(words[2], out int value))
                    PlayerPrefs.SetInt(words[1], value);
                else
                    PlayerPrefs.SetString(words[1], words[2]);
                break;
            case "prefs":
                Console.WriteLine($"level {PlayerPrefs.GetInt("level")}, UnlockedLevel {PlayerPrefs.GetInt("UnlockedLevel")}, TOTALCOINS {PlayerPrefs.GetInt("TOTALCOINS")}, Steering \"{PlayerPrefs.GetString("Steering")}\"");
                break;
            case "wood":
                Controller2.woodfall = int.Parse(words[1]);
                break;
            case "wait":
                Wait(number(1));
                break;
            case "click":
                Frame((number(1), number(2)));
                break;
            case "trigger":
                Trigger(words[1]);
                break;
            case "crash":
                GameGUI.instance.Crashed();
                break;
            case "zone":
                AddZone(new Vector3(number(1), number(2), number(3)), number(4), words.Length > 5 ? new Vector3(number(5), number(6), number(7)) : (Vector3?)null);
                break;
            case "gizmos":
                Gizmos.cubes.Clear();
                Send(zones, "OnDrawGizmos");
                foreach (var cube in Gizmos.cubes)
                {
                    Vector3 corner = new Vector3(cube.center.x + cube.size.x / 2, cube.center.y + cube.size.y / 2, cube.center.z + cube.size.z / 2);
                    Console.WriteLine($"cube {cube.color} size {cube.size}: centre at {cube.matrix.MultiplyPoint(cube.center)}, corner at {cube.matrix.MultiplyPoint(corner)}");
                }
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    // The level scene, as at start: GameGUI (Awake, then Start) and the brake zones container.
    public static void LoadLevelScene()
    {
        MonoBehaviour.DropInvokes();
        Time.timeSinceLevelLoad = 0;
        Application.loadedLevel = 1;
        Application.loadedLevelName = "Gameplay";
        gui = new GameObject("GameGUI");
        gui.AddComponent<GameGUI>();
        zones = new GameObject("RCCAIBrakeZonesContainer");
        zones.AddComponent<RCCAIBrakeZonesContainer>();
        Send(gui, "Awake");
        Send(gui, "Start");
    }

    // One frame: the due Invokes, OnGUI for the input event (with the click) and for Repaint, a line
    // of what Repaint drew, then the requested scene load, which it returns (null where none).
    public static object Frame((float x, float y)? click = null)
    {
        Guarded(MonoBehaviour.RunDueInvokes);
        GUI.click = click;
        Send(gui, "OnGUI");
        GUI.click = null;
        GUI.drawn.Clear();
        Send(gui, "OnGUI");
        Console.WriteLine($"t {Time.time:0.##} timeScale {Time.timeScale}: {string.Join(", ", GUI.drawn)}");
        object level = Application.levelToLoad;
        Application.levelToLoad = null;
        if (level is 1 || level is "Gameplay")
        {
            LoadLevelScene();
            Console.WriteLine($"loaded scene {level}, the level scene");
        }
        else if (level != null)
        {
            Console.WriteLine($"scene {level}, the levels menu, is not part of this project: the run ends");
            ended = true;
        }
        return level;
    }

    // Advances game time by seconds × timeScale, then runs one frame.
    public static object Wait(float seconds)
    {
        Time.time += seconds * Time.timeScale;
        Time.timeSinceLevelLoad += seconds * Time.timeScale;
        return Frame();
    }

    public static void Trigger(string tag)
    {
        GameObject other = new GameObject("Trigger") { tag = tag };
        Send(gui, "OnTriggerEnter", other.AddComponent<Collider>());
    }

    public static Transform AddZone(Vector3 position, float yaw, Vector3? size)
    {
        GameObject zone = new GameObject("RCCAIBrakeZone");
        zone.AddComponent<RCCAIBrakeZone>();
        zone.transform.position = position;
        zone.transform.rotation = Quaternion.Euler(0, yaw, 0);
        if (size != null)
            zone.AddComponent<BoxCollider>().size = size.Value;
        zones.GetComponent<RCCAIBrakeZonesContainer>().brakeZones.Add(zone.transform);
        return zone.transform;
    }

    public static void Send(GameObject target, string message, object value = null)
    {
        Guarded(() => target.SendMessage(message, value));
    }

    // An exception from a script is printed, as Unity's console shows it, and the run goes on.
    static void Guarded(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
}
