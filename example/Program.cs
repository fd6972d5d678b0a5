// The host's part, in Unity's place: it builds the game's three scenes as the editor would have
// set them up, plays the engine stand-in's loop, and turns typed clicks and touches into the calls
// that Unity's buttons and physics would make.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Player runs a builder only when its scene loads, after clearing every object, so each load
    /// builds a fresh copy; loading a name with no builder here throws.
    /// </summary>
    public static void RegisterScenes()
    {
        // Player Settings' bundle identifier, of which the no-ads product id is an extension.
        Application.identifier = Purchaser.kProductIDNonConsumable_NoAds.Replace(".noads", "");
        // Made outside any builder, these prefabs are dropped from Player.objects by the first
        // load: they get no frames and Find cannot reach them, but the builders keep them for
        // cloning.
        var ballPrefab = new GameObject("Ball");
        ballPrefab.AddComponent<Rigidbody2D>();
        var linePrefab = new GameObject("Line");
        linePrefab.AddComponent<SpriteRenderer>();
        var line = linePrefab.AddComponent<Line>();
        // 1 << 8 is 256, selecting only layer 8, which the spinners get below; the stub's Linecast
        // skips colliders whose layer bit is missing, such as those on layer 0.
        line.msck = new LayerMask { value = 1 << 8 };
        line.nondrawcolor = new Color(1, 0, 0);

        // Each bar starts at 0 on one axis, x for LoadingObj and LoadingObj2 and y for the other
        // two, the axes the loading test sees reach 1.
        Player.Scenes["Loading"] = () =>
        {
            var screen = new GameObject("Loading").AddComponent<loading>();
            screen.LoadingObj = Bar("LoadingObj", new Vector3(0, 1, 1));
            screen.LoadingObj1 = Bar("LoadingObj1", new Vector3(1, 0, 1));
            screen.LoadingObj2 = Bar("LoadingObj2", new Vector3(0, 1, 1));
            screen.LoadingObj3 = Bar("LoadingObj3", new Vector3(1, 0, 1));
        };
        Player.Scenes["Menu"] = () =>
        {
            new GameObject("AudioListener").AddComponent<AudioListener>();
            var menu = new GameObject("Menu").AddComponent<MainMenu>();
            menu.ButtonAnimatio = new GameObject("Buttons").AddComponent<Animator>();
            menu.Levelnos = new GameObject("Levelnos");
            menu.currentLevelText = Child("LevelNumber", menu.Levelnos).AddComponent<Text>();
            menu.nexts = new GameObject("Next");
            menu.previouss = new GameObject("Previous");
            menu.Gdprobject = new GameObject("ConsentPanel");
            menu.SoundImg = new GameObject("SoundImage").AddComponent<Image>();
            menu.on = new Sprite { name = "on" };
            menu.off = new Sprite { name = "off" };
            new GameObject("Purchaser").AddComponent<Purchaser>();
            new GameObject("Spawner").AddComponent<SpawnBall>().Balls = ballPrefab;
        };
        Player.Scenes["Game"] = () =>
        {
            new GameObject("AudioListener").AddComponent<AudioListener>();
            var ui = new GameObject("GameUi").AddComponent<InGameUi>();
            ui.soundeffect = new GameObject("SoundEffect").AddComponent<AudioSource>();
            ui.LevelParent = new GameObject("Levels");
            // Five levels, Level0 to Level4, with numbered child names so Find can tell the levels
            // apart.
            for (int level = 0; level < 5; level++)
            {
                var root = Child("Level" + level, ui.LevelParent);
                // Deactivated first, so the level and its children get no frames and no Find hits
                // until it is activated.
                root.SetActive(false);
                var ball = Child("Ball" + level, root);
                ball.AddComponent<Rigidbody2D>();
                ball.AddComponent<BallScript>();
                Child("Target" + level, root).AddComponent<Collider2D>();
                Child("End" + level, root).AddComponent<Collider2D>();
                Child("Wall" + level, root).AddComponent<Collider2D>();
                var spinner = Child("Spinner" + level, root);
                spinner.layer = 8;
                // With scale 1 the spinner's box spans x from -0.5 to 0.5 and y from 1.5 to 2.5,
                // so a line along y = 2 crosses it.
                spinner.transform.position = new Vector3(0, 2);
                spinner.AddComponent<Collider2D>();
                // 90 for Level0 up to 210 for Level4.
                spinner.AddComponent<RotateScript>().speed = 90 + 30 * level;
            }
            new GameObject("LineDemo").AddComponent<LineDemo>();
            new GameObject("LineFactory").AddComponent<LineFactory>().linePrefab = linePrefab;
        };
    }

    static GameObject Bar(string name, Vector3 scale)
    {
        var bar = new GameObject(name);
        bar.transform.localScale = scale;
        return bar;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Each understood command is carried out, then one frame runs and the state is printed; an
    /// unreadable line runs no frame.
    /// </summary>
    public static void Main()
    {
        RegisterScenes();
        // Only marks the scene pending; the first command's frame builds it.
        SceneManager.LoadScene("Loading");
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Invariant culture keeps the decimal point; wait 1 plays round(1 / 0.02) = 50 frames,
            // plus the frame after the command.
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Player.Play(seconds);
            }
            else if (words.Length == 3 && new[] { "click", "touch", "hit" }.Contains(words[0]))
            {
                var target = GameObject.Find(words[1]);
                // For click the third word is a method name, so the target doubles as the other
                // object.
                var other = words[0] == "click" ? target : GameObject.Find(words[2]);
                // Find sees only active objects, so a name in an inactive level counts as missing.
                if (target == null || other == null)
                {
                    Console.WriteLine("no active object named " + (target == null ? words[1] : words[2]));
                    continue;
                }
                if (words[0] == "click")
                {
                    // A method without parameters is called with none; one with a parameter gets
                    // null.
                    target.SendMessage(words[2], null);
                }
                else if (words[0] == "touch")
                {
                    target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                }
                else
                {
                    target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other.GetComponent<Collider2D>() });
                }
            }
            else
            {
                Console.WriteLine("cannot read: " + command + " (wait SECONDS, click OBJECT METHOD, touch OBJECT OTHER, hit OBJECT OTHER)");
                continue;
            }
            Player.Frame();
            // For example [Menu] LevelNumber: 3.
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]" + string.Concat(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => " " + t.name + ": " + t.text)));
        }
    }
}
