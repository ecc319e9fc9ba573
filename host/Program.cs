// Plays Unity's part: builds each scene's objects, runs frames, and passes typed commands on.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// One simulated frame lasts 1/32 second. "wait" turns seconds into a count of these frames,
    /// and each command other than "wait" and "show" runs exactly one frame after it acts.
    /// </summary>
    const float Frame = 1f / 32;

    /// <summary>
    /// Runs commands from standard input until input ends or Engine.quit is set. Application.Quit
    /// sets that flag, so any commands after a script quits are never read.
    /// </summary>
    public static void Main(string[] args)
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// The invariant culture makes double.Parse in "wait" and Convert.ChangeType in "set" read
    /// "0.5" and "2.9" with a dot on any machine. Engine.build must be assigned before the first
    /// Load, because Load calls it to build the scene.
    /// </summary>
    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.build = Build;
        Engine.Load("Splash");
    }

    /// <summary>
    /// Splits on spaces and drops empty entries, so extra spaces do no harm. A missing argument
    /// gives an index error, and that error is caught and printed like any other. The inner
    /// exception's message is printed when there is one, because script methods are called through
    /// reflection, which wraps their exceptions.
    /// </summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (w.Length == 0) return;
            switch (w[0])
            {
                case "wait":
                    // "wait 0.1" gives 0.1 / 0.03125 = 3.2, which rounds to 3 frames, and "wait
                    // 0.0625" gives exactly 2. Math.Round rounds halves to even, so 1/64 second
                    // (0.5 frames) runs no frame at all.
                    for (int i = (int)Math.Round(double.Parse(w[1]) / Frame); i > 0; i--)
                    {
                        Engine.Frame(Frame);
                    }
                    // Returns before the trailing frame, because the loop has already run every
                    // frame that was asked for. "show" returns early for the same reason: it only
                    // reads.
                    return;
                case "show":
                    Show(w);
                    return;
                case "send":
                    Send(Obj(w[1]), w[2], w.Length > 3 ? Obj(w[3]) : null);
                    break;
                case "set":
                    Set(Obj(w[1]), w[2], w[3]);
                    break;
                case "destroy":
                    GameObject.Destroy(Obj(w[1]));
                    break;
                case "load":
                    Engine.Load(w[1]);
                    break;
                default:
                    throw new Exception("Unknown command " + w[0]);
            }
            // This one frame lets new objects run Awake and Start, runs Update, fires due timers
            // and performs any level load a script requested, all before the next command.
            Engine.Frame(Frame);
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Matches the exact name among all objects, inactive ones included, and takes the first in
    /// creation order. It throws when no object has that name.
    /// </summary>
    static GameObject Obj(string name) => Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new Exception("No object " + name);

    /// <summary>
    /// With no second object the method receives null. A second object whose collider is disabled
    /// makes the message do nothing, the way a disabled trigger never fires. Otherwise the first
    /// script on the target that declares the method decides the argument: a Component-typed first
    /// parameter, such as OnTriggerEnter(Collider), gets the other object's matching component, and
    /// anything else gets the GameObject itself.
    /// </summary>
    static void Send(GameObject obj, string message, GameObject other)
    {
        object value = other;
        if (other != null)
        {
            var collider = other.GetComponent<Collider>();
            if (collider != null && !collider.enabled) return;
            var method = obj.GetComponents<MonoBehaviour>()
                .Select(m => m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m != null);
            var type = method?.GetParameters().FirstOrDefault()?.ParameterType;
            if (type != null && type.IsSubclassOf(typeof(Component))) value = other.GetComponent(type);
        }
        obj.SendMessage(message, value);
    }

    /// <summary>
    /// Checks components in order, trying a public field before a public property, and the first
    /// component that has the member wins. For example, "set Player enabled false" passes over
    /// Transform and lands on CharacterController.enabled, with "false" converted to bool. It
    /// throws only when no component has the member.
    /// </summary>
    static void Set(GameObject obj, string member, string value)
    {
        foreach (var c in obj.GetComponents<Component>())
        {
            var field = c.GetType().GetField(member);
            var property = c.GetType().GetProperty(member);
            if (field != null) field.SetValue(c, Convert.ChangeType(value, field.FieldType));
            else if (property != null) property.SetValue(c, Convert.ChangeType(value, property.PropertyType));
            else continue;
            return;
        }
        throw new Exception("No member " + member + " on " + obj.name);
    }

    /// <summary>
    /// With no name, prints every active object, adding its Text contents in quotes. With a name,
    /// prints each component's type followed by the public members it declares, walking base types
    /// down to, but not including, Component. This leaves out name, gameObject and transform.
    /// </summary>
    static void Show(string[] w)
    {
        if (w.Length == 1)
        {
            foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
            {
                var text = o.GetComponent<Text>();
                Console.WriteLine(text != null ? o.name + " \"" + text.text + "\"" : o.name);
            }
            return;
        }
        const BindingFlags members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        foreach (var c in Obj(w[1]).GetComponents<Component>())
        {
            var line = c.GetType().Name;
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(members)) line += " " + f.Name + "=" + Value(f.GetValue(c));
                foreach (var p in t.GetProperties(members)) line += " " + p.Name + "=" + Value(p.GetValue(c));
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Objects and components print as their object's name, so output does not depend on their
    /// ToString.
    /// </summary>
    static string Value(object v) => v is GameObject g ? g.name : v is Component c ? c.gameObject.name : v == null ? "null" : v.ToString();

    /// <summary>
    /// The GameObject constructor registers the object in Engine.objects, so everything made here
    /// becomes part of the current scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>
    /// Returns the same object so it can be deactivated inline inside an assignment.
    /// </summary>
    static GameObject Hide(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The tag is set so that scripts can find this object with FindGameObjectWithTag.
    /// </summary>
    static void Admob()
    {
        var admob = Make("Admob");
        admob.tag = "Admob";
        admob.AddComponent<AdmobAds>();
    }

    /// <summary>
    /// Builds the same objects for every level name. Any difference between levels has to come from
    /// the scripts.
    /// </summary>
    static void Level()
    {
        var play = Make("GamePlay").AddComponent<GamePlay>();
        play.game_time = 60;
        play.Player = Make("Player");
        play.Player.AddComponent<CharacterController>();
        var gun = Make("Player_M24_Gun", Make("FPSmain", play.Player));
        gun.AddComponent<Gun>();
        play.FolowCamera = Make("FolowCamera");
        play.FolowCamera.AddComponent<FollowTargetCamera>().enabled = false;
        play.AS_ActionCamera = Make("AS_ActionCamera");
        play.Env = Make("Env");
        play.Helicopter = Make("Helicopter");
        play.Helicopter.AddComponent<Heli>();
        play.Helicopter.AddComponent<Rigidbody>();
        play.Helicopter.AddComponent<BoxCollider>();
        var body = Make("Heli_Body", play.Helicopter);
        body.AddComponent<AudioSource>();
        body.AddComponent<BoxCollider>();
        body.AddComponent<Heli_destroy>().Particals = Hide(Make("Particals", body));
        foreach (var name in new[] { "Human", "Parking_Point", "Tree" })
        {
            Make(name).AddComponent<BoxCollider>();
        }
        // Find works here because Human was just created and is active. It would return null on an
        // inactive object.
        GameObject.Find("Human").AddComponent<Human>();
        foreach (var name in new[] { "HelicopterSound", "Change_Control", "Car_Use" })
        {
            Make(name);
        }
        Make("Player_Point").transform.position = new Vector3 { x = 10, z = 20 };
        Make("MiniMap").AddComponent<MapCanvasController>();
        foreach (var name in new[] { "Panel_Obj", "Obj_Panel", "Txt_Time", "Enemy_Bar" })
        {
            Make(name).AddComponent<Text>();
        }
        play.Enemy_Bar = GameObject.Find("Enemy_Bar");
        play.Enemys = Make("Enemys");
        // Total_Enemy is read at build time, before any Awake or Start has run, so it holds the
        // field's initial value.
        for (int i = 1; i <= play.Total_Enemy; i++)
        {
            Make("Enemy" + i, play.Enemys);
        }
        // Deactivating the parent is enough, because each Enemy child's activeInHierarchy follows
        // the parent.
        Hide(play.Enemys);
        play.Pause_panal = Hide(Make("Pause_panal"));
        play.Level_Faild = Hide(Make("Level_Faild"));
        play.Level_Complection = Hide(Make("Level_Complection"));
        foreach (var name in new[] { "Btn_Up", "Btn_Down", "Btn_a", "Btn_s", "Btn_w", "Btn_d" })
        {
            Make(name).AddComponent<Click_Sensitivity>();
        }
        Make("Btn_Zoom");
        Make("Btn_Fire");
        var slider = Make("Btn_Slider");
        slider.AddComponent<Slider>();
        slider.AddComponent<Zoom>().Target = gun;
        Admob();
    }

    /// <summary>
    /// Engine.Load calls this after destroying the previous scene. "Loaded" is printed right after
    /// building, before any script's Awake or Start, which wait for the next frame.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Splash")
        {
            Make("Splash").AddComponent<Splash>();
        }
        else if (scene == "MainMenu")
        {
            var menu = Make("My_MainMenu").AddComponent<My_MainMenu>();
            menu.more_Fun = "https://example.com/more-games";
            menu.rate_Us = "https://example.com/rate";
            Admob();
        }
        else if (scene == "Level_Selection")
        {
            Make("Level_Selection").AddComponent<Level_Selection>();
            // The ten buttons carry their number as a string tag. Only the first starts with an
            // enabled collider, and the rest get a Lock child; this is the starting state the
            // Level_Selection script works from.
            for (int i = 1; i <= 10; i++)
            {
                var button = Make("Btn_Level" + i);
                button.tag = "" + i;
                button.AddComponent<BoxCollider>().enabled = i == 1;
                if (i > 1) Make("Lock" + i, button);
            }
            var loading = Make("Loading");
            loading.AddComponent<SpriteRenderer>().enabled = false;
            loading.AddComponent<BoxCollider>().enabled = false;
        }
        else if (scene == "Car_Selection")
        {
            var selection = Make("Car_Selection").AddComponent<Car_Selection>();
            selection.Cars = Make("Cars");
            for (int i = 0; i < 3; i++)
            {
                Make("Car" + i, selection.Cars);
            }
            selection.controll_Selection = Hide(Make("Control_Selection"));
            Make("Mask");
            Make("Btn_Car");
        }
        else if (scene.StartsWith("Level"))
        {
            Level();
        }
        else
        {
            throw new Exception("No scene " + scene);
        }
        Console.WriteLine("Loaded " + scene);
    }
}
