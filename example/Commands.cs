// The example's commands: each runs the frames it needs, and what those frames print follows it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one host command line into engine input or a printed report. Commands that act on the game
/// end with one frame of Step seconds, so their effects print before the next line is read.
/// </summary>
public static class Commands
{
    const float Step = 1 / 60f;

    // Starts the engine clean on the scene, Android with the channel where one is given, and runs its first frame.
    public static void Start(string scene, string channel = null)
    {
        Engine.Reset();
        Engine.AndroidChannel = channel;
        // Both must be set before the load runs, because Engine.Load looks up the scene name in
        // BuildList by build index and then passes that name to SceneBuilder.
        Engine.BuildList = Scenes.BuildList;
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame(Step);
    }

    /// <summary>
    /// Failures print instead of throwing. An ArgumentException prints its own message; any other
    /// failure, such as a missing word or a number that won't parse, prints "cannot read" with the
    /// line.
    /// </summary>
    public static void Execute(string line)
    {
        // A word is either a quoted run, kept whole with its spaces, or a run of non-space
        // characters, so 'send Ball Hit "a b"' gives send, Ball, Hit and "a b". A blank line gives
        // no words, and the null case then returns without running a frame.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                // A tap spans two frames: this one sees the press and sends OnMouseDown to the
                // object under the point, and the frame after the switch sends OnMouseUp to that
                // same object. Points are in world units, because PointerDown maps them to pixels
                // and Engine.Frame maps them back.
                case "tap":
                    Engine.PointerDown(Point(words, 1));
                    Engine.Frame(Step);
                    Engine.PointerUp();
                    break;
                case "press":
                    Engine.PointerDown(Point(words, 1));
                    break;
                case "move":
                    Engine.PointerMove(Point(words, 1));
                    break;
                case "release":
                    Engine.PointerUp();
                    break;
                case "click":
                    Button button = Find(words[1]).GetComponent<Button>();
                    if (!button)
                    {
                        throw new ArgumentException(words[1] + " is not a button");
                    }
                    button.Press();
                    break;
                case "key":
                    // The name is matched without case, so "escape" works, and an unknown name
                    // throws an ArgumentException. The key counts as down only in the next frame,
                    // since Engine.Frame clears the keys at its end.
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "touch":
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    // A point is read only when both x and y are given; otherwise the midpoint of
                    // the two objects is used, so objects at (0, 3) and (0, -3) meet at (0, 0).
                    if (!Engine.Touch(a, b, words.Length > 4 ? Point(words, 3) : Vector3.Lerp(a.transform.position, b.transform.position, 0.5f)))
                    {
                        Engine.Out.WriteLine("no contact: a collider is off or missing, or an object inactive");
                    }
                    break;
                case "send":
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "wait":
                    // Runs round(seconds × 60) frames, so "wait 0.5" runs 30, and then returns so
                    // that no extra frame follows.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "show":
                    Engine.Out.WriteLine(Describe(Find(words[1])));
                    return;
                case "pref":
                    // The key is the rest of the raw line after "pref", trimmed, so it may hold
                    // spaces without quotes: "pref Level 3" reads the key "Level 3". A key that is
                    // not stored prints 0.
                    string key = line.Substring(line.IndexOf("pref") + 4).Trim();
                    Engine.Out.WriteLine(key + " = " + PlayerPrefs.GetInt(key));
                    return;
                default:
                    Engine.Out.WriteLine("unknown command: " + words[0]);
                    return;
            }
            Engine.Frame(Step);
        }
        catch (ArgumentException e)
        {
            Engine.Out.WriteLine(e.Message);
        }
        catch (Exception)
        {
            Engine.Out.WriteLine("cannot read: " + line);
        }
    }

    static Vector2 Point(string[] words, int at)
    {
        return new Vector2(float.Parse(words[at], CultureInfo.InvariantCulture), float.Parse(words[at + 1], CultureInfo.InvariantCulture));
    }

    // A name, or a path from it through child names or child numbers counted from 1: "BallGrid/3/CurImage".
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Engine.Objects leaves out destroyed objects and prefabs. Ordering by !activeInHierarchy
        // puts active objects first, and because the sort is stable the earliest of them is taken.
        GameObject go = Engine.Objects.Where(o => o.name == names[0]).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        // When a step finds nothing, go becomes null and the Where skips the rest of the path. The
        // throw below then names the whole path.
        foreach (string name in names.Skip(1).Where(n => go != null))
        {
            Transform child = go.transform.Find(name);
            // A child name wins over a number. A number must lie in 1..childCount, so "BallGrid/3"
            // takes GetChild(2) and "BallGrid/0" finds nothing.
            if (child == null && int.TryParse(name, out int n) && n >= 1 && n <= go.transform.childCount)
            {
                child = go.transform.GetChild(n - 1);
            }
            go = child?.gameObject;
        }
        return go ?? throw new ArgumentException("no object named " + path);
    }

    static string Describe(GameObject go)
    {
        Transform t = go.transform;
        var parts = new List<string> { go.name, go.activeInHierarchy ? "active" : "inactive", "pos " + t.position, "angles " + t.localEulerAngles, "scale " + t.localScale };
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite)
        {
            parts.Add("color " + sprite.color + " sprite " + sprite.sprite);
        }
        Image image = go.GetComponent<Image>();
        if (image)
        {
            parts.Add("image " + (image.overrideSprite ?? image.sprite));
        }
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh)
        {
            parts.Add("text \"" + mesh.text + "\" color " + mesh.color + " size " + mesh.fontSize);
        }
        Text text = go.GetComponent<Text>();
        if (text)
        {
            parts.Add("text \"" + text.text + "\" color " + text.color);
        }
        Renderer renderer = go.GetComponent<MeshRenderer>() ?? (Renderer)go.GetComponent<LineRenderer>();
        if (renderer)
        {
            parts.Add("renderer " + (renderer.enabled ? "on" : "off") + " order " + renderer.sortingOrder);
        }
        // Points are listed only when the renderer chosen above is the LineRenderer, so an object
        // with both a MeshRenderer and a LineRenderer shows no points.
        LineRenderer line = renderer as LineRenderer;
        if (line)
        {
            parts.Add("line " + line.material + " " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i))));
        }
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body)
        {
            parts.Add("body " + body.bodyType + " gravity " + body.gravityScale.ToString(CultureInfo.InvariantCulture) + " velocity " + body.velocity);
        }
        Collider2D collider = go.GetComponent<Collider2D>();
        if (collider)
        {
            parts.Add("collider " + (collider.enabled ? "on" : "off") + (collider.isTrigger ? " trigger" : ""));
        }
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        if (particles)
        {
            parts.Add("particles " + particles.startColor + (particles.isPlaying ? " playing" : " stopped"));
        }
        Button button = go.GetComponent<Button>();
        if (button)
        {
            parts.Add(button.interactable ? "interactable" : "not interactable");
        }
        TrignometricScale pulse = go.GetComponent<TrignometricScale>();
        if (pulse)
        {
            parts.Add(pulse.enabled ? "pulsing" : "not pulsing");
        }
        return string.Join(" ", parts);
    }
}
