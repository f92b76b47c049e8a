// Plays the Unity player's part: registers the scenes and prefabs, loads scene 0, runs frames
// and passes typed commands on as input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Set after the first Boot, so Scenes.Register runs once per process and later Boot calls
    /// reuse the prefabs, resources and scenes it registered.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Reads commands until input ends or a line trims to "quit"; a command with empty output
    /// prints nothing.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var output = Command(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>Starts the game afresh: scene 0, then a few frames.</summary>
    public static void Boot()
    {
        // The invariant culture makes float.Parse and the "0.###" format in N use a point, so
        // "wait 1.5" means one and a half seconds on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (!registered) Scenes.Register();
        registered = true;
        Engine.Reset();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Run(0.06f);
    }

    public static void Run(float seconds)
    {
        // Rounds the duration to whole frames: 0.1 s at a 0.02 s frame time gives 5 frames, while
        // zero, negative or sub-half-frame durations run none.
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
    }

    /// <summary>An active object by name, else a button whose "Text" child shows that name.</summary>
    public static GameObject Find(string name)
    {
        var active = Engine.Active;
        // A name match anywhere wins over a button-label match; among duplicates the first in
        // Engine.Active order is returned, and null when neither matches.
        return active.FirstOrDefault(o => o.name == name)
            ?? active.FirstOrDefault(o => o.GetComponent<Button>() != null && o.transform.Find("Text")?.GetComponent<Text>()?.text == name);
    }

    /// <summary>Runs one typed command, then 0.1 s of frames; returns what it prints.</summary>
    public static string Command(string line)
    {
        // At most three parts, so the last keeps its spaces ("type Name hello world" types "hello
        // world"); a doubled space yields an empty part and so an empty name.
        var parts = line.Trim().Split(' ', 3);
        var verb = parts[0];
        var name = parts.Length > 1 ? parts[1] : "";
        string output = "";
        if (verb == "show") output = Show();
        else if (verb == "wait") Run(float.Parse(name));
        else if (verb == "touch" || verb == "leave") output = Touch(name, verb == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D");
        else if (verb == "click" || verb == "press" || verb == "release" || verb == "type")
        {
            var go = Find(name);
            // Returns before the 0.1 s of frames, so a failed lookup does not advance time.
            if (go == null) return "no active object " + name;
            if (verb == "type") Type(go, parts.Length > 2 ? parts[2] : "");
            // Type runs before any pointer event; click sends pointer-down then pointer-up to
            // every handler on the object, press only down, release only up, each with a new
            // PointerEventData.
            if (verb == "click" || verb == "press")
                foreach (var h in go.GetComponents<IPointerDownHandler>()) Engine.Run(() => h.OnPointerDown(new PointerEventData()));
            if (verb == "click" || verb == "release")
                foreach (var h in go.GetComponents<IPointerUpHandler>()) Engine.Run(() => h.OnPointerUp(new PointerEventData()));
            var button = go.GetComponent<Button>();
            // Only click invokes onClick, and only while the Button is interactable.
            if (verb == "click" && button != null && button.interactable) button.onClick.Invoke();
        }
        else if (verb.Length > 0) return "unknown command " + verb;
        Run(0.1f);
        return output;
    }

    static void Type(GameObject go, string text)
    {
        // The first kind found wins, checked as InputField, Text, Dropdown, Slider; Dropdown needs
        // an integer, and an object with none of these is left as it was.
        if (go.GetComponent<InputField>() is InputField field) field.text = text;
        else if (go.GetComponent<Text>() is Text label) label.text = text;
        else if (go.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(text);
        else if (go.GetComponent<Slider>() is Slider slider)
        {
            slider.value = float.Parse(text);
            // Only the slider path invokes its change event here, which is how a typed value on
            // Zoom reaches the scale_camera listener wired in Scenes.Editor.
            slider.onValueChanged.Invoke();
        }
    }

    /// <summary>The ball (the object with Car_collide) enters or leaves a trigger, when both
    /// colliders are enabled.</summary>
    static string Touch(string name, string message)
    {
        var active = Engine.Active;
        var ball = active.FirstOrDefault(o => o.GetComponent<Car_collide>() != null);
        // Matched by name or tag; Instantiate appends "(Clone)" to a copied prop's name, so its
        // tag, such as "fgt" for plate, is what still matches.
        var other = active.FirstOrDefault(o => o != ball && (o.name == name || o.tag == name));
        if (ball == null || other == null) return "no ball or no " + name;
        var collider = other.GetComponent<Collider2D>();
        // A missing collider counts as disabled; ball prefabs are built with their
        // CircleCollider2D disabled, so while it stays so the answer is "no contact".
        if (ball.GetComponent<Collider2D>()?.enabled != true || collider?.enabled != true) return "no contact";
        foreach (var b in ball.GetComponents<MonoBehaviour>()) Engine.Send(b, message, collider);
        return "";
    }

    static string Show()
    {
        var text = new StringBuilder();
        foreach (var root in Engine.Active.Where(o => o.transform.parent == null)) Show(root.transform, "", text);
        return text.ToString().TrimEnd();
    }

    static void Show(Transform t, string indent, StringBuilder text)
    {
        var go = t.gameObject;
        text.Append(indent).Append(go.name);
        if (go.GetComponent<Text>() is Text label) text.Append($" \"{label.text}\"");
        if (go.GetComponent<InputField>() is InputField field) text.Append($" [{field.text}]");
        if (go.GetComponent<Button>()?.interactable == false) text.Append(" (not interactable)");
        if (go.GetComponent<Image>() is Image image) text.Append(" sprite=" + (image.overrideSprite?.name ?? "none"));
        if (go.GetComponent<Slider>() is Slider slider) text.Append(" value=" + N(slider.value));
        if (go.GetComponent<Dropdown>() is Dropdown dropdown) text.Append(" value=" + dropdown.value);
        var camera = go.GetComponent<Camera>();
        var body = go.GetComponent<Rigidbody2D>();
        if (camera != null || body != null)
            text.Append($" position=({N(t.position.x)}, {N(t.position.y)}) scale=({N(t.localScale.x)}, {N(t.localScale.y)}) angle={N(t.eulerAngles.z)}");
        if (camera != null) text.Append(" size=" + N(camera.orthographicSize));
        if (body != null) text.Append($" mass={N(body.mass)} velocity=({N(body.velocity.x)}, {N(body.velocity.y)})");
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            // A child whose own active flag is off is skipped together with its whole subtree.
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ", text);
        }
    }

    /// <summary>
    /// Up to three decimals with trailing zeros dropped: 1.5 prints "1.5", 2 prints "2", 0.12345
    /// prints "0.123".
    /// </summary>
    static string N(float value) => value.ToString("0.###");
}
