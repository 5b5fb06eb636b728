// The host's part, which the Unity engine would do: it builds the office scene, passes on the
// player's typed commands and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Wires the stub scene together by reflection and turns typed words into clicks, field entries and
/// panel calls on the scripts. It then reports the screen as keyed lines, diffing each print
/// against the previous one.
/// </summary>
public class OfficeScene {
    private const string LETTER_TEXT = "Welcome to the colony, officer! Open the curtains, serve the applicants at the window and stamp a sector of the colony map for each. Keep the colony happy.";
    private const string HELP_TEXT = "Stamp a sector from A0 to F9 for each applicant. The infected belong in the hospital, criminals at the police. Farms and factories need people who can bear what they make. A full district or an empty field brings trouble. Keep happiness at 50% or more.";

    /// <summary>
    /// Keyed by the argument that click, hover and leave take, such as "pc"; filled by the loop in
    /// Build.
    /// </summary>
    private readonly Dictionary<string, RoomClickableObject> roomObjects = new Dictionary<string, RoomClickableObject>();
    /// <summary>
    /// The lines of the last print, used as the baseline for the next diff; every print replaces
    /// the whole set, a full look included.
    /// </summary>
    private readonly Dictionary<string, string> shownLines = new Dictionary<string, string>();
    private WelcomeLetterController letter;
    private PapersController papers;
    private InputField sectorInput;
    private PCController pc;
    private ColonyMapController map;
    /// <summary>
    /// Kept because ReadScreen reports the clock by the rotation of this child, not by the clock's
    /// own transform.
    /// </summary>
    private Transform clockHand;

    /// <summary>
    /// Prints the full screen once, then runs each input line and prints what it changed, until
    /// ReadLine returns null at the end of input.
    /// </summary>
    public static void Main() {
        var scene = Build();
        Console.Write(scene.Execute("look"));
        string command;
        while ((command = Console.ReadLine()) != null) {
            Console.Write(scene.Execute(command));
        }
    }

    /// <summary>
    /// Builds the scene in a cleared engine, every serialized field filled, and runs its first
    /// frame.
    /// </summary>
    public static OfficeScene Build() {
        // Clearing first means a second Build starts with none of the previous scene's objects or
        // coroutines.
        Engine.ClearScene();
        var scene = new OfficeScene();
        // A single inactive overlay object is shared by the papers, pc, map, letter and game over
        // panels.
        var overlay = Make("Overlay", null, false);

        var director = Add<Director>("Director");
        Add<ColonyMaintainer>("ColonyMaintainer");
        // names.csv is read from beside the program; if the file is missing, File.ReadAllText
        // throws here and the scene is never finished.
        var names = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "names.csv")));
        Serialize(Add<DwellerGenerator>("DwellerGenerator"), "namesRawData", names);
        // ToAsset takes the applicant out of the scene, so no frames are run on it; it serves only
        // as the original that QueueMaintainer receives.
        Serialize(Add<QueueMaintainer>("QueueMaintainer"), "clientPrefab", Engine.ToAsset(Add<ClientController>("Applicant")));

        var clock = Add<ClockController>("Clock");
        scene.clockHand = Make("Hand", clock.transform).transform;
        Serialize(clock, "clockHand", scene.clockHand);
        var curtains = Add<CurtainController>("Curtains");
        curtains.transform.position = new Vector3(0f, 1.99f);
        var player = Add<PlayerController>("Player");
        player.transform.position = new Vector3(-2.5f, 0f);
        // Each tuple gives the command word, the object's name and its click type; the word is the
        // key in roomObjects.
        var rooms = new[] {
            ("window", "Window", RoomClickableObject.RoomClickableType.ClientWindow),
            ("pc", "PC", RoomClickableObject.RoomClickableType.PC),
            ("map", "Wall map", RoomClickableObject.RoomClickableType.ColonyMapInRoom),
            ("curtain", "Curtain button", RoomClickableObject.RoomClickableType.CurtainButton),
        };
        foreach (var (command, name, type) in rooms) {
            var room = Add<RoomClickableObject>(name);
            room.targetType = type;
            // Each clickable gets its own child SpriteRenderer as glowObject, which ReadScreen
            // prints as "glow alpha".
            Serialize(room, "glowObject", Add<SpriteRenderer>("Glow", room.transform).gameObject);
            scene.roomObjects[command] = room;
        }

        // Panels start inactive, so they give no screen lines and receive no Awake, Start or
        // Update until something activates them.
        scene.papers = Add<PapersController>("Papers", null, false);
        scene.sectorInput = Add<InputField>("Sector", scene.papers.transform);
        // Serialize takes pairs of field name and value; the stamp label starts hidden.
        Serialize(scene.papers, "darkOverlay", overlay, "sectorInput", scene.sectorInput,
            "stamp", Label("Stamp", scene.papers.transform, "APPROVED", false).gameObject,
            "lastNameValue", Label("Last name", scene.papers.transform), "firstNameValue", Label("First name", scene.papers.transform),
            "ageValue", Label("Age", scene.papers.transform), "sexValue", Label("Sex", scene.papers.transform),
            "occupationValue", Label("Occupation", scene.papers.transform));

        scene.pc = Add<PCController>("Computer", null, false);
        var pcRoot = scene.pc.transform;
        // Only Help starts active; News and Analyze are created hidden.
        var help = Make("Help", pcRoot);
        Label("Text", help.transform, HELP_TEXT);
        var news = Make("News", pcRoot, false);
        var analyze = Make("Analyze", pcRoot, false);
        Serialize(scene.pc, "darkOverlay", overlay, "papers", scene.papers, "HelpPanel", help, "NewsPanel", news, "AnalyzePanel", analyze,
            "colonyName", Label("Colony", pcRoot), "populationValue", Label("Population", pcRoot),
            "foodProductionValue", Label("Food made", pcRoot), "foodUsageValue", Label("Food used", pcRoot),
            "goodsProductionValue", Label("Goods made", pcRoot), "goodsUsageValue", Label("Goods used", pcRoot),
            "happinessValue", Label("Happiness", pcRoot), "happinessFoodValue", Label("Happiness from food", pcRoot),
            "happinessGoodsValue", Label("Happiness from goods", pcRoot), "happinessPeopleValue", Label("Happiness from people", pcRoot),
            "happinessEventsValue", Label("Happiness from events", pcRoot), "newsFeed", Label("Feed", news.transform),
            "analyzeInput", Add<InputField>("Name", analyze.transform),
            "foundTitle", Label("Found", analyze.transform, "Applicant's analysis"),
            "notFoundTitle", Label("Not found", analyze.transform, "No applicant's papers are open"),
            "debugAnalyze", Label("Analysis", analyze.transform));

        scene.map = Add<ColonyMapController>("Colony map", null, false);
        // The tile carries a RectTransform, so PathOf adds its anchored position to the key of
        // every copy, and tiles at different places get distinct lines.
        var tile = new GameObject("Tile");
        tile.AddComponent<RectTransform>();
        var tileController = tile.AddComponent<ColonyMapDistrictController>();
        Serialize(tileController, "fill", Add<Image>("Fill", Make("Bar", tile.transform).transform));
        // The names must match the target's field names exactly, because Serialize looks each one
        // up by that string.
        Serialize(scene.map, "darkOverlay", overlay, "createdDisctrictsFolder", Make("Tiles", scene.map.transform),
            "districtPrefab", Engine.ToAsset(tileController));

        scene.letter = Add<WelcomeLetterController>("Letter", null, false);
        Label("Text", scene.letter.transform, LETTER_TEXT);
        Serialize(scene.letter, "darkOverlay", overlay);
        var gameOver = Add<GameOverController>("Game over", null, false);
        Label("Title", gameOver.transform, "Game over");
        Serialize(gameOver, "darkOverlay", overlay, "daysValue", Label("Days", gameOver.transform),
            "populationValue", Label("Population", gameOver.transform));
        var night = Add<Image>("Night", null, false);
        night.color = new Color(0f, 0f, 0f, 0f);

        // The director is filled last, once every object it refers to exists.
        Serialize(director, "clock", clock, "curtains", curtains, "playerCallout", Callout("Callout", player.transform),
            "clientCallout", Callout("Client callout", null), "papersController", scene.papers,
            "colonyMapController", scene.map, "pcController", scene.pc, "welcomeLetterController", scene.letter,
            "nightOverlay", night, "nightOverlayText", Label("Text", night.transform), "gameOver", gameOver,
            "playerCharacter", player);

        // This single frame runs Awake and Start on the behaviours of active objects before the
        // first command.
        Engine.RunFrame();
        return scene;
    }

    /// <summary>
    /// Does one typed command and returns the screen's lines that changed; every command but wait
    /// and look is followed by one second of game time.
    /// </summary>
    public string Execute(string command) {
        // Splits off the first word only: "type B4" gives "type" and "B4", and "wait 2.5" gives
        // "wait" and "2.5". Empty input gives "", which falls to Unknown.
        var words = command.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        RoomClickableObject room;
        switch (words[0]) {
            case "look":
                return Screen(true);
            case "wait":
                // InvariantCulture makes "0.5" parse with a dot under any locale. A missing or
                // malformed number is reported as unknown, and no time passes.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
                    return Unknown(command);
                }
                // Frames are Math.Round(seconds / 0.02): "wait 1" runs 50 frames, while "wait
                // 0.01" rounds 0.5 to even, which is 0 frames.
                Engine.Run(seconds);
                // Returns early, so wait gets none of the extra second added after other commands.
                return Screen(false);
            case "letter":
                // Closing the letter takes both steps: hiding it and telling the director.
                if (!letter.gameObject.activeSelf) {
                    return NotShown("letter");
                }
                letter.Hide();
                Director.Instance.WelcomeLetterClosed();
                break;
            // If the target word is unknown, the when guard fails and the command falls to
            // default, so it is reported as unknown.
            case "click" when roomObjects.TryGetValue(argument, out room):
                room.OnPointerClick(new PointerEventData());
                break;
            case "hover" when roomObjects.TryGetValue(argument, out room):
                room.OnPointerEnter(new PointerEventData());
                break;
            case "leave" when roomObjects.TryGetValue(argument, out room):
                room.OnPointerExit(new PointerEventData());
                break;
            case "type":
            case "stamp":
                // Typing and stamping share the check that the papers are open.
                if (!papers.gameObject.activeSelf) {
                    return NotShown("papers");
                }
                if (words[0] == "stamp") {
                    papers.PlaceStamp();
                } else {
                    // CheckValue is called explicitly after the text is set, so the papers react
                    // to the entry.
                    sectorInput.text = argument;
                    papers.CheckValue();
                }
                break;
            // Only tabs 0, 1 and 2 pass the guard, so int.Parse below cannot fail; "tab 3" is
            // reported as unknown.
            case "tab" when argument == "0" || argument == "1" || argument == "2":
                if (!pc.gameObject.activeSelf) {
                    return NotShown("pc");
                }
                pc.SwitchTab(int.Parse(argument));
                break;
            case "close" when argument == "papers" || argument == "pc" || argument == "map":
                // The panel is chosen only for the active check; the matching Hide is chosen by
                // the same argument just below.
                var panel = argument == "papers" ? papers : argument == "pc" ? (MonoBehaviour)pc : map;
                if (!panel.gameObject.activeSelf) {
                    return NotShown(argument);
                }
                (argument == "papers" ? papers.Hide : argument == "pc" ? (Action)pc.Hide : map.Hide)();
                break;
            default:
                return Unknown(command);
        }
        // Every command that acts is followed by 50 frames of game time, which lets coroutines and
        // walks advance before the screen is read.
        Engine.Run(1f);
        return Screen(false);
    }

    private static string Unknown(string command) {
        return "Unknown command: " + command + "\n";
    }

    private static string NotShown(string panel) {
        return "Not open: " + panel + "\n";
    }

    /// <summary>
    /// Prints all the screen's lines, or those that changed since the last print.
    /// </summary>
    private string Screen(bool all) {
        // Prints new or changed lines as "key: value". Keys that vanished print as "(hidden)", for
        // example the papers' labels after "close papers".
        var lines = ReadScreen();
        var output = new StringBuilder();
        foreach (var line in lines) {
            if (all || !shownLines.TryGetValue(line.Key, out var before) || before != line.Value) {
                output.Append(line.Key).Append(": ").Append(line.Value).Append('\n');
            }
        }
        // On a full print, vanished keys are not listed, but the baseline below is still reset.
        foreach (var key in shownLines.Keys.Where(key => !lines.ContainsKey(key))) {
            if (!all) {
                output.Append(key).Append(": (hidden)\n");
            }
        }
        shownLines.Clear();
        foreach (var line in lines) {
            shownLines[line.Key] = line.Value;
        }
        return output.ToString();
    }

    /// <summary>
    /// A line for each active object that shows something, keyed by its path in the scene.
    /// </summary>
    private Dictionary<string, string> ReadScreen() {
        var lines = new Dictionary<string, string>();
        // Only components on active objects are returned, so hidden panels contribute no lines.
        foreach (var component in UnityEngine.Object.FindObjectsOfType<Component>()) {
            var key = PathOf(component.transform);
            // Components without a case, such as transforms, keep null and are skipped; so is a
            // Text whose text is null.
            string value = null;
            switch (component) {
                case Text text:
                    value = text.text;
                    break;
                case InputField field:
                    value = "[" + field.text + "]";
                    break;
                case Image image:
                    value = "fill " + Number(image.fillAmount) + ", alpha " + Number(image.color.a);
                    break;
                case SpriteRenderer glow:
                    value = "glow alpha " + Number(glow.color.a);
                    break;
                case ClientController client:
                    // The applicant's bio is added to its key, so the line changes when a
                    // different applicant takes the object.
                    key += " " + client.bio;
                    value = "x " + Number(client.transform.position.x);
                    break;
                case ManController man:
                    value = "x " + Number(man.transform.position.x);
                    break;
                case CurtainController curtain:
                    value = "y " + Number(curtain.transform.position.y);
                    break;
                case ClockController:
                    // Read from the stored hand, because the clock component's own transform does
                    // not rotate.
                    value = "hand at " + Number(clockHand.localRotation.eulerAngles.z) + " degrees";
                    break;
            }
            if (value == null) {
                continue;
            }
            // Equal keys get one prime mark each: a second "Computer/Text" becomes
            // "Computer/Text'". Which object gets which key depends on scene order.
            while (lines.ContainsKey(key)) {
                key += "'";
            }
            // Trailing newlines are dropped before the inner ones become " | ", so multi-line text
            // stays on one line without a trailing separator.
            lines[key] = value.TrimEnd('\n').Replace("\n", " | ");
        }
        return lines;
    }

    /// <summary>
    /// Recurses up to the root, giving keys such as "Computer/Colony". RectTransform objects add
    /// their anchored position, as in "Tile(Clone) at (1.5, -2)".
    /// </summary>
    private static string PathOf(Transform transform) {
        var name = transform.gameObject.name;
        if (transform is RectTransform rect) {
            name += " at (" + Number(rect.anchoredPosition.x) + ", " + Number(rect.anchoredPosition.y) + ")";
        }
        return transform.parent == null ? name : PathOf(transform.parent) + "/" + name;
    }

    private static string Number(float value) {
        // Shows at most two decimals and no trailing zeros: 2 gives "2", 1.5 gives "1.5", 2.456
        // gives "2.46".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static GameObject Make(string name, Transform parent = null, bool active = true) {
        var gameObject = new GameObject(name);
        if (parent != null) {
            // Passing false keeps the new object's zero local position, so it sits at its parent's
            // position.
            gameObject.transform.SetParent(parent, false);
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Each component gets an object of its own, so every label has its own name in the screen
    /// keys.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A label left with null text stays off the screen until a script sets its text.
    /// </summary>
    private static Text Label(string name, Transform parent, string text = null, bool active = true) {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    private static CalloutController Callout(string name, Transform parent) {
        var callout = Add<CalloutController>(name, parent);
        // The bubble starts hidden, so a callout shows nothing until it is given a text.
        Serialize(callout, "bubble", Label("Bubble", callout.transform, null, false));
        return callout;
    }

    /// <summary>
    /// Fills serialized fields by name, as the engine does when it loads the scene.
    /// </summary>
    private static void Serialize(object target, params object[] namesAndValues) {
        // Values sit at odd indexes after their names. An unknown name makes GetField return null,
        // and SetValue on it throws.
        for (var i = 0; i < namesAndValues.Length; i += 2) {
            var field = target.GetType().GetField((string)namesAndValues[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            field.SetValue(target, namesAndValues[i + 1]);
        }
    }
}
