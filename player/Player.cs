// The start: it does Unity's part of starting the game. It registers every scene's builder with the
// engine stand-in, loads the first scene, runs frames, takes typed commands one a line, and after
// each prints what the screen shows, in words.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Where Command's error lines and print's report of the screen go; Main passes the console.
    /// </summary>
    readonly TextWriter output;

    public Player(TextWriter output)
    {
        this.output = output;
        // Registering the scene builders here lets Start and the load command check names with
        // HasScene before any scene exists.
        Scenes.Register();
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        var player = new Player(Console.Out);
        // The first argument, if given, names the scene to start in; otherwise the main menu is
        // loaded.
        player.Start(args.Length > 0 ? args[0] : Constants.MAIN_MENU_SCENE);
        string line;
        while (!EngineStandIn.QuitRequested && (line = Console.ReadLine()) != null) player.Command(line);
    }

    public void Start(string scene)
    {
        // An unknown name is reported and the main menu is loaded in its place.
        if (!EngineStandIn.HasScene(scene))
        {
            output.WriteLine("no scene named " + scene);
            scene = Constants.MAIN_MENU_SCENE;
        }
        // Cleared so that a quit from an earlier run does not end run's frame loop before it
        // starts.
        EngineStandIn.QuitRequested = false;
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene as pending; it is built at the end of the first frame
        // that run plays, so at least one frame must pass before anything shows.
        run(2);
    }

    /// <summary>click NAME, tap NAME, key KEY, load SCENE or wait SECONDS; then about two seconds of frames.</summary>
    public void Command(string line)
    {
        // Split into at most two parts so names may hold spaces: "click Answer 1" gives command
        // "click" and name "Answer 1".
        var words = line.Trim().Split(' ', 2);
        var name = words.Length > 1 ? words[1].Trim() : "";
        float seconds = 2;
        // Emptied so that the report after this command lists only sounds started during its
        // frames.
        EngineStandIn.SoundsStarted.Clear();
        switch (words[0])
        {
            case "click":
                // Inactive objects are skipped, so a hidden button with that name counts as
                // missing; the first match in scene order wins.
                var button = EngineStandIn.Objects().Where(o => o.name == name && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null) { output.WriteLine("no button named " + name); return; }
                var data = new PointerEventData(EventSystem.current);
                // Pointer-down handlers run before onClick, as in a real press, and each is
                // guarded so that a throwing handler still lets the click go on.
                foreach (var handler in button.GetComponents<IPointerDownHandler>()) guard(() => handler.OnPointerDown(data));
                guard(button.onClick.Invoke);
                break;
            case "tap":
                var target = GameObject.Find(name);
                if (target == null || Camera.main == null) { output.WriteLine("nothing named " + name + " to tap"); return; }
                // The tap is only recorded as mouse input; scripts see it during the next frame's
                // Update, after which RunFrame clears it.
                EngineStandIn.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            case "key":
                // Matched without regard to case, so "escape" selects KeyCode.Escape.
                var key = Enum.GetNames(typeof(KeyCode)).FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (key == null) { output.WriteLine("no key named " + name); return; }
                EngineStandIn.PressKey(Enum.Parse<KeyCode>(key));
                break;
            case "load":
                if (!EngineStandIn.HasScene(name)) { output.WriteLine("no scene named " + name); return; }
                SceneManager.LoadScene(name);
                break;
            case "wait":
                // Parsed with the invariant culture, so "wait 0.5" runs about fifteen frames; wait
                // does nothing else.
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("wait takes seconds"); return; }
                break;
            // A blank line runs no frames and prints nothing.
            case "":
                return;
            default:
                output.WriteLine("commands: click NAME, tap NAME, key KEY, load SCENE, wait SECONDS");
                return;
        }
        run(seconds);
    }

    // A button's handlers throw into the engine, which logs the error and goes on, as Unity does.
    static void guard(Action action)
    {
        try { action(); } catch (Exception e) { Debug.LogException(e); }
    }

    void run(float seconds)
    {
        // Frames are Time.deltaTime apart, a thirtieth of a second, so two seconds is about sixty
        // frames; a quit stops the loop early.
        for (int i = 0; i < seconds / Time.deltaTime && !EngineStandIn.QuitRequested; i++) EngineStandIn.RunFrame();
        print();
    }

    void print()
    {
        output.WriteLine("== " + EngineStandIn.SceneName + " ==");
        var camera = Camera.main;
        if (camera != null)
            output.WriteLine("camera at " + camera.transform.position + ", size " + camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture));
        var covering = new List<RaycastResult>();
        // Objects hit by a UI raycast at a point near the bottom-left corner are marked as
        // covering the screen; with no event system the list stays empty.
        EventSystem.current?.RaycastAll(new PointerEventData(EventSystem.current) { position = new Vector2(1, 1) }, covering);
        foreach (var o in EngineStandIn.Objects().Where(o => o.activeInHierarchy))
        {
            var shown = new StringBuilder();
            if (covering.Any(r => r.gameObject == o)) shown.Append(" [covers the screen]");
            if (o.GetComponent<Button>() != null) shown.Append(" [button]");
            var text = o.GetComponent<Text>();
            if (text != null && text.text != "") shown.Append(" \"" + text.text + "\"");
            var image = o.GetComponent<Image>();
            if (image != null && image.sprite != null)
                shown.Append(" picture " + image.sprite.name + (image.fillAmount < 1 ? ", filled " + number(image.fillAmount) : "")
                             + (image.color.a < 1 ? ", faded to " + number(image.color.a) : ""));
            var sprite = o.GetComponent<SpriteRenderer>();
            // Fully transparent sprites are left out; a position is shown only for sprites without
            // a 2D collider.
            if (sprite != null && sprite.color.a > 0)
            {
                var c = sprite.color;
                if (c.r != 1 || c.g != 1 || c.b != 1 || c.a != 1) shown.Append(" coloured " + c);
                if (o.GetComponent<Collider2D>() == null) shown.Append(" at " + o.transform.position);
            }
            if (o.GetComponent<ParticleSystem>()?.isPlaying == true) shown.Append(" particles playing");
            // An object is listed only if at least one of the checks above found something to
            // show.
            if (shown.Length > 0) output.WriteLine(o.name + ":" + shown);
        }
        if (EngineStandIn.SoundsStarted.Count > 0) output.WriteLine("sounds started: " + string.Join(", ", EngineStandIn.SoundsStarted));
        foreach (var music in EngineStandIn.Objects().SelectMany(o => o.GetComponents<AudioSource>()).Where(s => s.loop && s.isPlaying))
            output.WriteLine("music playing: " + music.clip.name + ", looped, from " + number(music.time) + " s, volume " + number(music.volume));
        if (EngineStandIn.QuitRequested) output.WriteLine("the game has quit");
    }

    /// <summary>
    /// Up to two decimals, with trailing zeros dropped: 0.5 gives "0.5", 1/3 gives "0.33", 1 gives
    /// "1".
    /// </summary>
    static string number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
