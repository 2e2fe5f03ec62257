// The start: the engine's part for the game, on the engine stand-in. It gives the build list and
// what each scene holds, fills the scripts' empty inspector fields with scene objects, runs frames
// and routes typed taps, trigger zones and collisions to the scripts. One command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed for any line no case takes: an unknown command, a tap that finds no button method,
    /// or a wait or speed with no number.
    /// </summary>
    const string usage = "usage: click NAME | wait S | speed K | enter TAG | exit TAG | hit TAG | show | quit";
    /// <summary>
    /// Names of objects that Made creates active. Any other made GameObject starts hidden: a made
    /// settingpanel starts off, while a made menupanel starts on.
    /// </summary>
    static readonly string[] shown = { "menupanel", "p1", "selectbtn", "traficspawner", "rcccam", "rcccanvas", "playercanvas", "pausebtn" };
    /// <summary>
    /// Trigger zones the player is in; each one gets OnTriggerStay every frame. Entering a zone
    /// twice lists it twice, so it gets two stay messages a frame until it has been left twice.
    /// </summary>
    static readonly List<GameObject> inside = new List<GameObject>();
    /// <summary>
    /// The car of a gameplay scene; it is null in other scenes, so enter, exit and hit fall to the
    /// usage line there.
    /// </summary>
    static GameObject player;
    /// <summary>
    /// Cleared through Application.quitting, so Run reports false once a script calls
    /// Application.Quit.
    /// </summary>
    static bool running;

    static Program() => Application.quitting += () => running = false;

    public static void Main()
    {
        Start();
        string line;
        // Ends at the end of input, or once Run returns false after quit or a script's
        // Application.Quit.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>Loads the first scene of the build list and runs its first frame.</summary>
    public static void Start()
    {
        // Setting running again lets Start be called more than once, each time reloading the first
        // scene from scratch. fill must be set before Load, which calls it.
        running = true;
        Engine.scenes = new[] { "mainmenu", "carselection", "gameplayfreedrive", "gameplayparking", "failcomplete", "Loading" };
        Engine.fill = Fill;
        Engine.Load(0);
        Frames(1);
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        // The line splits into at most two parts, so the argument keeps inner spaces: "click level
        // 3" gives the argument "level 3". A blank line gives no words, so FirstOrDefault is null
        // and the usage line prints.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var arg = words.Length > 1 ? words[1].Trim() : null;
        // Invariant culture reads "2.6" as 2.6 on any locale; a missing argument leaves number
        // false.
        var number = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
        switch (words.FirstOrDefault())
        {
            // Refusal is checked first. A name that is neither refused nor found by Tap fails both
            // click guards and falls to the usage line.
            case "click" when arg != null && Refused(arg):
                Console.WriteLine(arg + " can't be tapped: it is hidden or locked");
                break;
            case "click" when arg != null && Tap(arg):
                Frames(1);
                break;
            case "wait" when number:
                // Seconds become frames at 60 a second, rounded: wait 2.6 runs 156 frames, while
                // wait 0.005 runs none.
                Frames((int)Math.Round(value * 60));
                break;
            case "speed" when number:
                RCC_CarControllerV3.myspeed = value;
                break;
            case "enter" when player != null && arg != null:
            case "exit" when player != null && arg != null:
                // The zone is found or made and always carries a Collider. Touch gives the player
                // the zone's Collider and the zone the player's.
                var zone = Thing(arg, typeof(Collider));
                if (words[0] == "enter")
                    inside.Add(zone);
                else
                    inside.Remove(zone);
                Touch(zone, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                Frames(1);
                break;
            case "hit" when player != null && arg != null:
                // The other object is given a Rigidbody if it lacks one; each side then gets
                // OnCollisionEnter with the other object in it.
                var other = Thing(arg, typeof(Rigidbody));
                player.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
                other.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
                Frames(1);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine(usage);
                break;
        }
        return running;
    }

    /// <summary>The active scene's object of that name.</summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Engine.Load calls this with each new scene's name after clearing the old objects. It drops
    /// the old zone and player state, builds the scene's script objects, then wires their empty
    /// fields.
    /// </summary>
    static void Fill(string scene)
    {
        inside.Clear();
        player = null;
        if (scene == "mainmenu")
            Scripts(typeof(mainmenu), typeof(modeselection), typeof(levelselection), typeof(characterselection));
        if (scene == "carselection")
            Scripts(typeof(Car), typeof(carselectionrotation), typeof(FreeCoins));
        if (scene == "failcomplete")
            Scripts(typeof(failcomplete));
        // Parking runs gameplay on the player and free drive runs gameplay1. The healthbar
        // object's Image is added before its script.
        if (scene.StartsWith("gameplay"))
        {
            player = new GameObject("player");
            player.AddComponent(scene == "gameplayparking" ? typeof(gameplay) : typeof(gameplay1));
            player.AddComponent<RCC_CarControllerV3>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<Collider>();
            new GameObject("healthbar").AddComponent<Image>().gameObject.AddComponent<healthbar>();
        }
        if (scene == "gameplayparking")
        {
            Scripts(typeof(rotation), typeof(TSTrafficLightGroupManager));
            new GameObject("parking").AddComponent<stay>().gameObject.AddComponent<Collider>();
        }
        if (scene == "gameplayfreedrive")
        {
            var generator = (SceneGenerator)Scripts(typeof(SceneGenerator), typeof(TSTrafficLightGroupManager));
            generator.car = player;
            generator.environment1 = new GameObject("environment1");
            generator.environment1.AddComponent<moveforward>().gameObject.AddComponent<Collider>();
            // Taken out of the scene, so it serves only as a template: Find no longer sees it and
            // its scripts never run.
            Engine.objects.Remove(generator.environment1);
        }
        // Lookup goes by field name, so two scripts with a same-named field share one object, the
        // second finding what the first made. A found object with no Text leaves a Text field
        // null.
        foreach (var script in Engine.Scripts())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.GetValue(script) == null && field.FieldType == typeof(GameObject))
                    field.SetValue(script, Find(field.Name) ?? Made(field.Name, false));
                else if (field.GetValue(script) == null && field.FieldType == typeof(Text))
                    field.SetValue(script, (Find(field.Name) ?? Made(field.Name, true)).GetComponent<Text>());
    }

    /// <summary>One object per script, named after it; returns the first script.</summary>
    static Component Scripts(params Type[] types) =>
        types.Select(type => new GameObject(type.Name).AddComponent(type)).ToList()[0];

    static GameObject Made(string name, bool text)
    {
        var made = new GameObject(name);
        if (text)
            made.AddComponent<Text>();
        // Text objects always start active; others only when their name is listed in shown.
        made.SetActive(text || shown.Contains(name));
        return made;
    }

    /// <summary>The scene's object of that name, or a new one tagged with it; given the component if it lacks it.</summary>
    static GameObject Thing(string name, Type component)
    {
        // A made object is tagged with its own name, so "enter red" gives a zone named and tagged
        // red. A found object keeps its own tag.
        var thing = Find(name) ?? new GameObject(name) { tag = name };
        if (!thing.components.Any(component.IsInstanceOfType))
            thing.AddComponent(component);
        return thing;
    }

    static void Touch(GameObject zone, string message)
    {
        player.SendMessage(message, zone.GetComponent<Collider>());
        zone.SendMessage(message, player.GetComponent<Collider>());
    }

    /// <summary>A button whose NAME + "btn" object is hidden, or a level button whose lock is shown.</summary>
    static bool Refused(string name) =>
        Find(name + "btn")?.activeInHierarchy == false ||
        name.StartsWith("level") && Find("lock" + name.Substring(5))?.activeInHierarchy == true;

    /// <summary>
    /// Takes the first script, in scene order, that declares a public parameterless instance method
    /// of exactly that name. DeclaredOnly leaves out inherited methods, so click GetType or
    /// ToString is no button.
    /// </summary>
    static bool Tap(string name)
    {
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        foreach (var script in Engine.Scripts())
            if (script.GetType().GetMethod(name, flags, Type.EmptyTypes) is MethodInfo button)
            {
                button.Invoke(script, null);
                return true;
            }
        return false;
    }

    /// <summary>Runs frames, 60 a second, and one more after a scene load so the new scene has started.</summary>
    static void Frames(int count)
    {
        var loaded = false;
        // The loop goes on while the last frame loaded a scene. A count of 1 whose frame loads a
        // scene runs two frames, the second starting the new scene's scripts; a count of 0 runs
        // none.
        for (var i = 0; i < count || loaded; i++)
        {
            // Zones destroyed, or gone with a scene load, are dropped first, so no stay message
            // reaches them.
            inside.RemoveAll(o => !Engine.objects.Contains(o));
            foreach (var zone in inside.ToList())
                Touch(zone, "OnTriggerStay");
            loaded = Engine.Frame(1 / 60f);
        }
    }

    static void Show()
    {
        // Active objects are listed with position and rotation only when non-zero, and with an
        // Image fill of 0.987 printed as 0.99. The prefs come out in key order, since saved is a
        // SortedDictionary.
        Console.WriteLine("scene " + Engine.scenes[Engine.scene]);
        foreach (var shownObject in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var line = shownObject.name;
            if (!shownObject.transform.position.Equals(default(Vector3)))
                line += " at " + shownObject.transform.position;
            if (!shownObject.transform.localEulerAngles.Equals(default(Vector3)))
                line += " turned " + shownObject.transform.localEulerAngles;
            if (shownObject.GetComponent<Text>() is Text text)
                line += " \"" + text.text + "\"";
            if (shownObject.GetComponent<Image>() is Image image)
                line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            Console.WriteLine(line);
        }
        Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
    }
}
