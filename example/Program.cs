// The engine's part: sets up scenes 0 (menu), 1 and 2 (levels) in code with the values an
// Inspector would hold, runs frames of the stand-in's loop, and turns typed commands into input
// and physics events.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Loads scene 0, then runs each command, a line of input, and prints what the last frame drew.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        // Both lists are static, so they are cleared first; each Run in the same process, as every
        // test makes, would otherwise add to the scenes and objects of the run before it.
        Application.levels.Clear();
        // The index is the scene number passed to LoadLevel: 0 builds the menu, and 1 and 2 both
        // build the same level layout.
        Application.levels.AddRange(new Action[] { Menu, Level, Level });
        Engine.objects.Clear();
        // LoadLevel only marks scene 0 as pending, and it is built at the end of a frame. The
        // seeded first command's two frames (0.04 / 0.02) therefore let the first frame build the
        // menu and the second run its Start, Update and OnGUI, so the menu's drawing is printed
        // before any input line is read.
        Application.LoadLevel(0);
        string line = "wait 0.04";
        do
        {
            // Only the first space splits, so type, click and key get the whole rest of the line,
            // spaces included, while args splits that rest again for the numeric commands.
            string[] parts = line.Trim().Split(' ', 2);
            string[] args = parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            // Commands that end in break run this many frames. Frame clears a typed text, click or
            // key at its end, so only the first of these frames sees it.
            int frames = 2;
            switch (parts[0])
            {
                case "type":
                    GUI.typed = parts[1];
                    break;
                case "click":
                    GUI.clicked = parts[1];
                    break;
                case "key":
                    Input.keysDown.Add(parts[1]);
                    break;
                case "axis":
                    Input.axes["Horizontal"] = Number(args[0]);
                    // The axis is held for that many seconds' worth of frames and released after
                    // them: axis 1 0.1 holds Horizontal at 1 for 5 frames.
                    frames = Seconds(args[1]);
                    break;
                case "wait":
                    frames = Seconds(args[0]);
                    break;
                case "move":
                    GameObject moved = Named(args[0], output);
                    if (moved == null)
                    {
                        // In a do-while, continue goes straight to the condition, so the next line
                        // is read with no frames run and nothing drawn printed; look and unknown
                        // commands take the same route.
                        continue;
                    }
                    moved.transform.position = new Vector3(Number(args[1]), Number(args[2]));
                    break;
                case "collide":
                    GameObject first = Named(args[0], output);
                    GameObject second = Named(args[1], output);
                    if (first == null || second == null)
                    {
                        continue;
                    }
                    // As in Unity, a collision is reported only if at least one side has a
                    // Rigidbody: a bearing or a dropped power-up has one, but a brick or the
                    // paddle alone does not.
                    if (first.GetComponent<Rigidbody>() == null && second.GetComponent<Rigidbody>() == null)
                    {
                        output.WriteLine("no collision: neither has a Rigidbody");
                        continue;
                    }
                    // Both sides get one contact at the first object's position, so in collide
                    // Bearing Brick1 the point is where the bearing is.
                    Vector3 point = first.transform.position;
                    // Each side is told of the other: first gets a Collision whose gameObject is
                    // second, then the reverse, so first's handlers run before second's.
                    first.SendMessage("OnCollisionEnter", Touch(first, second, point));
                    second.SendMessage("OnCollisionEnter", Touch(second, first, point));
                    break;
                case "look":
                    Engine.objects.ForEach(shown => output.WriteLine(Describe(shown)));
                    continue;
                default:
                    output.WriteLine("unknown command: " + parts[0]);
                    continue;
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            // The axis lasts only for this command's frames; keys, clicks and typed text were
            // already cleared inside Frame.
            Input.axes.Clear();
            // GUI.drawn is emptied before each frame's OnGUI, so this prints only what the last
            // frame drew, its parts separated by two spaces.
            output.WriteLine(string.Join("  ", GUI.drawn));
        }
        while ((line = input.ReadLine()) != null);
    }

    private static float Number(string text)
    {
        // Invariant culture, so 0.1 parses the same whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static int Seconds(string text)
    {
        // Seconds become whole frames at the fixed 0.02 s step, rounded to absorb float error: 5.1
        // gives 255 frames and 0.1 gives 5.
        return (int)Math.Round(Number(text) / Time.deltaTime);
    }

    private static GameObject Named(string name, TextWriter output)
    {
        // Find gives the first scene object with that name; prefabs were taken out of the scene,
        // so they are never found.
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            output.WriteLine("no object named " + name);
        }
        return found;
    }

    /// <summary>
    /// What self feels of the touch: the other object, and one contact at the point.
    /// </summary>
    private static Collision Touch(GameObject self, GameObject other, Vector3 point)
    {
        // A side without a Collider gets null as its collider here.
        ContactPoint contact = new ContactPoint { point = point, thisCollider = self.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>() };
        return new Collision { gameObject = other, contacts = new[] { contact } };
    }

    private static string Describe(GameObject shown)
    {
        string text = shown.name + " [" + shown.tag + "] at " + shown.transform.position;
        if (shown.renderer != null)
        {
            // A renderer may have no material, as the paddle's has none, and then nothing follows
            // the word.
            text += " material " + shown.renderer.material?.name;
        }
        Rigidbody body = shown.GetComponent<Rigidbody>();
        if (body != null)
        {
            text += " velocity " + body.velocity + " spin " + body.angularVelocity;
        }
        return text;
    }

    private static void Menu()
    {
        // Every scene needs a camera, because Frame asks Camera.main whether each object with a
        // renderer is in view.
        Make("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>();
        MainMenuController menu = Make("Menu", "Untagged", 0, 0).AddComponent<MainMenuController>();
        menu.tempPlayerName = "";
        menu.theme = new GUISkin("Theme");
    }

    /// <summary>
    /// Scenes 1 and 2. The walls are fitted before the paddle's margins are taken from them.
    /// </summary>
    private static void Level()
    {
        Make("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>();
        // The walls start inside the view, and WallController is given LeftWall; the wall test
        // expects them at -6.667, 6.667 and 5 after the start. These are the camera's edges: 5
        // units from centre to top, and 5 × 800 / 600 to each side.
        GameObject left = Make("LeftWall", "LeftWall", -6, 0);
        Make("RightWall", "RightWall", 6, 0);
        Make("TopWall", "TopWall", 0, 4.5f);
        Make("Walls", "Untagged", 0, 0).AddComponent<WallController>().LeftWall = left;
        // Bearing and Health are templates kept out of the scene, so Find("Bearing") later returns
        // a scene copy, not this one.
        GameObject bearing = Prefab("Bearing", "Bearing");
        // Instantiate copies public fields, so a copy of this prefab also starts kinematic.
        bearing.GetComponent<Rigidbody>().isKinematic = true;
        // The order matters: Steel is material 0 and Bronze material 1. The material test expects
        // Steel at first and Bronze once the bearing is above the brown row.
        bearing.AddComponent<BearingController>().materials = Materials("Steel", "Bronze");
        GameObject health = Prefab("Health", "Untagged");
        health.AddComponent<HealthScript>();
        GameObject paddle = Make("Paddle", "Paddle", 0, -4);
        // The paddle is 2 units wide by its bounds; its renderer has no material.
        paddle.AddComponent<Renderer>().bounds.size = new Vector3(2, 0.5f, 1);
        paddle.AddComponent<Collider>();
        PaddleController controller = paddle.AddComponent<PaddleController>();
        controller.paddleSpeed = 10;
        // The paddle holds the prefab's Rigidbody, not a body in the scene.
        controller.paddleBearing = bearing.GetComponent<Rigidbody>();
        controller.scoreboardSkin = new GUISkin("Scoreboard");
        // The hit points add up to 6 (1 + 2 + 1 + 2), one collision each. Brick1 and Brick4 drop
        // Health.
        Brick(1, -3, 3, 1, "Blue", health);
        Brick(2, 0, 3, 2, "Blue", null);
        Brick(3, -1.5f, 2, 1, "Brown", null);
        Brick(4, 1.5f, 2, 2, "Brown", health);
        // An empty marker tagged BrownBricks at the brown bricks' height, with no renderer or
        // collider.
        Make("BrownRow", "BrownBricks", 0, 2);
    }

    private static void Brick(int number, float x, float y, int hitPoints, string colour, GameObject powerUp)
    {
        GameObject brick = Make("Brick" + number, "Brick", x, y);
        brick.AddComponent<Renderer>();
        brick.AddComponent<Collider>();
        BrickController controller = brick.AddComponent<BrickController>();
        controller.hitPoints = hitPoints;
        // Index 0 is the brick's own colour and index 1 its cracked look.
        controller.materials = Materials(colour, "Cracked");
        // A brick with no power-up gets an empty array rather than null.
        controller.powerUpPrefabs = powerUp == null ? new GameObject[0] : new[] { powerUp };
    }

    private static GameObject Make(string name, string tag, float x, float y)
    {
        // The GameObject constructor adds the object to Engine.objects, so it is in the scene at
        // once; z is 0.
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    /// <summary>
    /// Outside the scene, with a Rigidbody, a collider and a renderer.
    /// </summary>
    private static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Make(name, tag, 0, 0);
        // It is taken back out of Engine.objects, so Frame runs none of its scripts or visibility
        // checks and Find never returns it.
        Engine.objects.Remove(prefab);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Collider>();
        prefab.AddComponent<Renderer>();
        return prefab;
    }

    private static Material[] Materials(params string[] names)
    {
        return names.Select(name => new Material(name)).ToArray();
    }
}
