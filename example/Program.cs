// The host's part that Unity plays: builds the scenes in code, runs frames on typed input and prints
// what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Reads commands from standard input and drives the engine with them. It registers the three scene
// builders, opens the menu, runs one frame and prints the first screen. Each input line then
// either presses a named board button, quits, or sets the held keys and mouse for a run of frames.
// After each accepted line the loop runs those frames and prints Scenes.Screen(). Scenes builds
// every object in code and keeps the game's prefabs so the screen line can count their live
// copies.
Scenes.Register(args.Contains("--touch"));
Engine.Load("Menu");
Engine.Frame();
Console.WriteLine(Scenes.Screen());
// Application.quitting is checked before each read, so a quit raised by the previous line's frames
// ends the loop without waiting for more input.
for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
{
    // A line is a frame count, then key names, then optionally mouse x y; for example 10 w a mouse
    // 400 300 runs ten frames with W and A held and the mouse held at (400, 300).
    var words = line.ToLower().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Key words run up to the first mouse word; what follows, mouse itself included, is the mouse
    // part, so it must be exactly three words.
    var keys = words.Skip(1).TakeWhile(w => w != "mouse").ToList();
    var mouse = words.Skip(1 + keys.Count).ToList();
    float x = 0, y = 0;
    int frames = 0;
    // The held keys are rebuilt from each line, so nothing typed earlier stays held.
    Input.held.Clear();
    // char.IsLetter rejects words such as 1 that Enum.TryParse would take as a numeric KeyCode,
    // and HashSet.Add returning false makes a key named twice fail the line.
    bool read = words.Length > 0 && int.TryParse(words[0], out frames)
        && keys.All(w => char.IsLetter(w[0]) && Enum.TryParse(w, true, out KeyCode key) && Input.held.Add(key))
        && (mouse.Count == 0 || mouse.Count == 3 && float.TryParse(mouse[1], out x) && float.TryParse(mouse[2], out y));
    // Without a mouse part the mouse is released and its position put at the origin.
    Input.mouseHeld = mouse.Count == 3;
    Input.mousePosition = new Vector3(x, y, 0);
    // A button of the scene's _05_ButtonScript, pressed as the UI button calls it.
    var button = words.Length == 1 ? Engine.objects.FirstOrDefault(g => g.name.ToLower() == words[0])?.GetComponent<_05_ButtonScript>() : null;
    // Only a one-word line is matched against object names, in lower case, so start, again and
    // exit reach the Start, Again and Exit objects; a lone number with no such object falls
    // through to a frame run.
    if (button != null)
    {
        // Any name other than start or again is taken as Exit, the only other object Board gives
        // this component.
        Action press = words[0] == "start" ? button._StarButton : words[0] == "again" ? button._AgainButton : button._ExitButton;
        press();
        // One frame follows the press so a scene change it asks for has loaded before printing;
        // after Exit the quitting check skips it.
        frames = 1;
    }
    else if (words is ["exit"])
    {
        // On a board, exit is taken as the button press above, so this is reached in the game
        // scene; it leaves without printing.
        break;
    }
    else if (!read)
    {
        Console.WriteLine("cannot read: " + line);
        continue;
    }
    for (int i = 0; i < frames && !Application.quitting; i++)
    {
        Engine.Frame();
    }
    Console.WriteLine(Scenes.Screen());
}

// The scenes, each value set as the editor's inspector would set it.
public static class Scenes
{
    /// <summary>
    /// The game scene's prefabs, in the order Screen lists their clone counts; set by Game and read
    /// only while a Player object exists.
    /// </summary>
    static GameObject[] prefabs;

    /// <summary>
    /// Each scene name maps to a builder for Engine.Load; touch is captured so every reload of AF01
    /// keeps the same controls.
    /// </summary>
    public static void Register(bool touch)
    {
        Engine.scenes["Menu"] = () => Board("Start");
        Engine.scenes["AF01"] = () => Game(touch);
        Engine.scenes["AFEnd"] = () => Board("Again");
    }

    /// <summary>
    /// Creates a named object at (x, 0, z) and returns the new component, which callers use to set
    /// fields or reach gameObject.
    /// </summary>
    static T Make<T>(string name, float x = 0, float z = 0) where T : Component, new()
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        return g.AddComponent<T>();
    }

    // Not in the scene: only its copies are.
    static GameObject Prefab(string name, string tag, float size)
    {
        var g = new GameObject(name) { tag = tag };
        // Taking it out of Engine.objects keeps the prefab off the screen line and out of name
        // lookups, which is why the tests reach prefabs through the spawner.
        Engine.objects.Remove(g);
        // A size of zero, as for Sound, leaves the prefab with no collider.
        if (size > 0)
            g.AddComponent<Collider>().size = new Vector3(size, 1, size);
        return g;
    }

    static GameObject Pickup(string name)
    {
        var g = Prefab(name, name, 1);
        g.AddComponent<_10_Bun>();
        g.AddComponent<_11_Bun>();
        return g;
    }

    static GameObject Shot(string name, string tag, float speed, float destroyTime)
    {
        var bullet = Prefab(name, tag, 0.5f).AddComponent<_02_Bullet>();
        bullet.BulletSpeed = speed;
        bullet.DestroyTime = destroyTime;
        return bullet.gameObject;
    }

    static void Board(string button)
    {
        // The three Text objects receive the best three scores; the button objects' names are what
        // the input loop matches.
        var menu = Make<_13_Menu>("Board");
        menu.STNumber = Make<Text>("STNumber").gameObject;
        menu.NDNumber = Make<Text>("NDNumber").gameObject;
        menu.RDNumber = Make<Text>("RDNumber").gameObject;
        Make<_05_ButtonScript>(button);
        Make<_05_ButtonScript>("Exit");
    }

    static void Game(bool touch)
    {
        var sound = Prefab("Sound", "Untagged", 0);
        sound.AddComponent<_12_sound>();
        var monster = Prefab("Monster", "Monster", 2);
        var monsterFire = monster.AddComponent<_04_MonsterFire>();
        monster.AddComponent<Image>();
        monsterFire.MonsterBullet = Shot("MonsterBullet", "MonsterBullet", -10, 4);
        monsterFire.Sounds = sound;
        monsterFire.Bun = Pickup("Bun");
        monsterFire.Love = Pickup("Love");
        monsterFire.MonsterSpeed = 3;
        monsterFire.MonsterLifeMax = 100;
        monsterFire.GetScore = 10;
        // LifeBar is the monster itself, whose Image fillAmount the tests read after hits.
        monsterFire.LifeBar = monster;

        var plane = Make<_08_PlaneCollider>("Player", 0, -12.6f).gameObject;
        plane.AddComponent<Collider>().size = new Vector3(2, 1, 2);
        var fire = plane.AddComponent<_03_PlayerFire>();
        fire.PlayerBullet = Shot("PlayerBullet", "Bullet", 20, 1);
        fire.Sounds = sound;
        fire.Interval = 0.2f;
        fire.PowerBar = Make<Image>("PowerBar").gameObject;
        // With touch, _12_PlayerMove follows the held mouse and shooting repeats while it is held;
        // otherwise _01_PlayerMove takes keys, clamped to x within ±18 and z within ±13.
        if (touch)
        {
            plane.AddComponent<_12_PlayerMove>().PlayerSpeed = 10;
            fire.MouseControlMode = MouseControlMenu.ContinuousShooting;
        }
        else
        {
            var move = plane.AddComponent<_01_PlayerMove>();
            move.PlayerSpeed = 10;
            move.BorderX = 18;
            move.BorderZ = 13;
        }
        prefabs = new[] { fire.PlayerBullet, sound, monster, monsterFire.MonsterBullet, monsterFire.Bun, monsterFire.Love };
        Make<_07_GameCtrl>("GameCtrl").ScoreText = Make<Text>("Score").gameObject;
        var lives = Make<_06_Planelife>("Lives");
        lives.gameObject.AddComponent<Image>();
        // Four sprites named Life0 to Life3; with two lives the screen shows Life2.
        lives.Planelife = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Life" + i }).ToArray();
        Make<_09_FireMonster>("Spawner", 0, 14).Monster = monster;
        // Zones just beyond the field's 40 x 30 units, out of the plane's reach.
        foreach (var (x, z) in new[] { (0f, 17.5f), (0f, -17.5f), (22.5f, 0f), (-22.5f, 0f) })
        {
            // Top and bottom zones span x from -23 to 23 and the side zones z from -15 to 15, so
            // together they close off every edge of the field.
            Make<_99_DestoryObj>("Zone", x, z).gameObject.AddComponent<Collider>().size = x == 0 ? new Vector3(46, 2, 2) : new Vector3(2, 2, 30);
        }
        // Below the rest, so that it overlaps no zone.
        var map = Make<Collider>("TouchMap");
        map.transform.position = new Vector3(0, -5, 0);
        map.size = new Vector3(40, 1, 30);
    }

    /// <summary>
    /// Builds one line: the scene name, every Text's text, each Image as its sprite name or else
    /// its fillAmount to two places, and, in the game, the plane's x and z and the live copies of
    /// each prefab. An empty image part leaves a trailing separator, as on the boards.
    /// </summary>
    public static string Screen()
    {
        var objects = Engine.objects;
        // Null when no Player exists, which leaves the game part off on the boards.
        var plane = objects.FirstOrDefault(g => g.name == "Player")?.transform.position;
        return Engine.scene
            + " | " + string.Join(" | ", objects.Select(g => g.GetComponent<Text>()?.text).Where(t => t != null))
            + " | " + string.Join(" ", objects.Select(g => g.GetComponent<Image>()).Where(i => i != null).Select(i => i.sprite?.name ?? i.fillAmount.ToString("0.00")))
            + (plane is Vector3 p ? $" | plane ({p.x:0.00}, {p.z:0.00})" + string.Concat(prefabs.Select(g => " | " + g.name + " " + objects.Count(c => c.name == g.name + "(Clone)"))) : "");
    }
}
