// The start: builds level lvl1 as its scene would and plays it from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Print's interpolated numbers follow the current culture, so this keeps their decimal point a
// dot; F parses with the invariant culture by itself.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Game.Start();
Game.Print();
// Runs until standard input ends; a line that Do rejects prints the usage and advances no frame.
for (string line; (line = Console.ReadLine()) != null;)
{
    if (Game.Do(line)) Game.Print();
    else Console.WriteLine("commands: mouse X Y | down | up | key R | hit A B SPEED | wait SECONDS");
}

public static class Game
{
    // Registers lvl1 and loads it afresh: the first frame builds it, the second starts its scripts.
    public static void Start()
    {
        Screen.width = 1280;
        Screen.height = 720;
        // LoadScene only queues names that are already registered, so this must come first; any
        // later load of lvl1 calls Build again and makes every object anew.
        SceneManager.scenes["lvl1"] = Build;
        SceneManager.LoadScene("lvl1");
        Engine.Frame();
        Engine.Frame();
    }

    static void Build()
    {
        // The camera sits at the origin with size 5 on a 720-pixel-high screen, so one world unit
        // is 720 / 10 = 72 pixels and screen (640, 360) is world (0, 0); for example, (280, 288)
        // maps to ((280 - 640) / 72, (288 - 360) / 72) = (-5, -1), the bird's spot.
        New("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().orthographicSize = 5;
        New("Cursor", 0, 0).AddComponent<MouseCursor>();
        New("Restart", 0, 0).AddComponent<RESTARTBUTTON>().levelname = "lvl1";
        var win = Look("WinBanner", 0, 2);
        win.GetComponent<SpriteRenderer>().enabled = false;
        win.AddComponent<CheckWin>().CompleteSource = win.AddComponent<AudioSource>();

        var sling = New("Sling", -5, -1).AddComponent<Rigidbody2D>();
        // Only the bird gets a collider, so a mouse press can pick nothing else.
        var bird = New("Bird", -5, -1, "Bird");
        bird.AddComponent<CircleCollider2D>();
        var body = bird.AddComponent<Rigidbody2D>();
        var spring = bird.AddComponent<SpringJoint2D>();
        var thrower = bird.AddComponent<Throw>();
        (thrower.R, thrower.Sling, thrower.S) = (body, sling, spring);
        var trail = New("Trail", -5, -1);
        // The trail starts at the bird's own spot, so as a child it keeps a zero offset and moves
        // with the bird.
        trail.transform.parent = bird.transform;
        bird.AddComponent<Trail>().trailRendererObject = trail;

        var effect = Look("DeathEffect", 0, 0);
        // Once out of Engine.objects it gets no Start or Update and is not dropped on a reload,
        // yet Instantiate still copies its components.
        Engine.objects.Remove(effect); // a prefab, not an object of the scene
        Sprite open = new Sprite { name = "pig" }, shut = new Sprite { name = "pig-blink" };
        for (int i = 1; i <= 2; i++)
        {
            // Pig1 stands at (5, -3) and Pig2 at (8, -3).
            var pig = Look("Pig" + i, 2 + 3 * i, -3);
            pig.GetComponent<SpriteRenderer>().sprite = open;
            var death = pig.AddComponent<Death>();
            (death.Win, death.DeathEffect) = (win, effect);
            var blink = pig.AddComponent<Blink>();
            (blink.Pig1, blink.Pig2) = (shut, open);
        }

        var golden = Look("Egg1", 6, 2).AddComponent<GoldenEgg>();
        (golden.effect, golden.effectEgg, golden.effectRay) = Effects("Egg1");
        var animated = Look("Egg2", 8, 2).AddComponent<GoldenEggAnimation>();
        (animated.effect, animated.effectEgg, animated.effectRay) = Effects("Egg2");
    }

    static GameObject New(string name, float x, float y, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        return g;
    }

    // An object with a blank sprite at that alpha.
    static GameObject Look(string name, float x, float y, float alpha = 1)
    {
        var g = New(name, x, y);
        g.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        return g;
    }

    static (GameObject, GameObject, GameObject) Effects(string egg) =>
        (Look(egg + ".effect", 0, 0, 0), Look(egg + ".effectEgg", 0, 0, 0), Look(egg + ".effectRay", 0, 0, 0));

    // One command line, then its frames; false for a line that is no command.
    public static bool Do(string line)
    {
        // An empty or blank line gives no words, so w[0] throws and the catch below turns it into
        // false.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (w[0])
            {
                case "mouse": Input.mousePosition = new Vector3(F(w[1]), F(w[2])); break;
                case "down": case "up": Engine.Press(w[0] == "down"); break;
                // Keys are cleared at the end of each frame, so only the first frame sees R; if
                // that frame reloads the level, the second runs Start on the new scripts.
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1])); frames = 2; break;
                case "hit": Engine.Hit(Find(w[1]), Find(w[2]), F(w[3])); break;
                // Seconds become frames at 60 per second, rounded and at least one: wait 0.2 runs
                // 12 frames, and wait 0.001 still runs one.
                case "wait": frames = Math.Max(1, (int)Math.Round(F(w[1]) * 60)); break;
                default: return false;
            }
        }
        catch
        {
            return false;
        }
        while (frames-- > 0) Engine.Frame();
        return true;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException(name);

    public static void Print()
    {
        Console.WriteLine($"t={Time.time:0.00} AlivePigs={Death.AlivePigs} Cursor.visible={Cursor.visible}");
        foreach (var g in Engine.objects)
        {
            var p = g.transform.position;
            var s = $"  {g.name} ({p.x:0.##}, {p.y:0.##}) rot={g.transform.rotation.eulerAngles.z:0.#}";
            if (g.GetComponent<SpriteRenderer>() is { } r)
                s += $" {r.sprite?.name} a={r.color.a:0.###} {(r.enabled ? "shown" : "hidden")}";
            if (g.GetComponent<Death>() is { } d) s += $" HP={d.HP}";
            if (g.GetComponent<Rigidbody2D>() is { isKinematic: true }) s += " kinematic";
            foreach (var b in g.components.OfType<Behaviour>().Where(b => !b.enabled && b is not SpriteRenderer))
                s += $" {b.GetType().Name}:off";
            if (g.GetComponent<AudioSource>() is { isPlaying: true }) s += " playing";
            Console.WriteLine(s);
        }
    }
}
