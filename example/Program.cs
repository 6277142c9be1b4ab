// The host's part: loads the menu scene and drives frames from typed commands, one a line.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Boot("MainMenu");
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine($"bad arguments: {line}");
            }
        }
        if (Engine.QuitCalled) Console.WriteLine("the application quit");
    }

    static void Run(string[] words)
    {
        KeyCode key;
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitCalled; i--) Engine.Frame();
                break;
            case "press" when Key(words[1], out key):
                Engine.Press(key);
                Engine.Frame();
                Engine.Release(key);
                break;
            case "hold" when Key(words[1], out key):
                Engine.Press(key);
                break;
            case "release" when Key(words[1], out key):
                Engine.Release(key);
                break;
            case "press" or "hold" or "release":
                Console.WriteLine($"unknown key: {words[1]}");
                break;
            case "mouse":
                Engine.Mouse(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "call":
                Call(words[1], words.Skip(2).Select(float.Parse).ToArray());
                break;
            case "show":
                Console.WriteLine($"{Engine.SceneName}, frame {Time.frameCount}, time scale {Time.timeScale}");
                foreach (var root in Engine.Roots) Show(root.transform, "");
                break;
            default:
                Console.WriteLine($"unknown command: {words[0]}");
                break;
        }
    }

    static bool Key(string name, out KeyCode key) => Enum.TryParse(name, out key) && Enum.IsDefined(key);

    // Calls a public method on the scene's component of that type, as a UI button would; with X Y
    // it passes that world point as the method's one Vector2.
    static void Call(string target, float[] point)
    {
        var parts = target.Split('.');
        var arguments = point.Length == 2 ? new object[] { new Vector2(point[0], point[1]) } : new object[0];
        foreach (var root in Engine.Roots)
        {
            var component = Find(root.transform, parts[0]);
            var method = component?.GetType().GetMethod(parts[1], arguments.Select(a => a.GetType()).ToArray());
            if (method == null) continue;
            method.Invoke(component, arguments);
            return;
        }
        Console.WriteLine($"no {target} in the scene");
    }

    static Component Find(Transform at, string type)
    {
        var found = at.gameObject.GetComponent(type);
        for (int i = 0; found == null && i < at.childCount; i++) found = Find(at.GetChild(i), type);
        return found;
    }

    // Each active object, indented under its parent, with what the screen and the speakers show of it.
    static void Show(Transform at, string indent)
    {
        var shown = at.gameObject;
        if (!shown.activeSelf) return;
        var line = $"{indent}{shown.name} {at.position}";
        var sprite = shown.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled)
            line += $" sprite={sprite.sprite?.name}{(sprite.flipX ? " flipped" : "")}{(sprite.color.Equals(Color.white) ? "" : $" colour=({sprite.color.r}, {sprite.color.g}, {sprite.color.b})")}";
        var image = shown.GetComponent<Image>();
        if (image != null) line += $" alpha={image.color.a:0.##}";
        var text = shown.GetComponent<TextMeshProUGUI>();
        if (text != null && text.text != "") line += $" text=\"{text.text.Replace("\n", "\\n")}\"{(text.color.a < 1 ? $" alpha={text.color.a:0.##}" : "")}";
        var lineRenderer = shown.GetComponent<LineRenderer>();
        if (lineRenderer != null && lineRenderer.enabled) line += $" line={lineRenderer.GetPosition(0)}-{lineRenderer.GetPosition(1)}";
        var audio = shown.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) line += $" playing={audio.clip.name} pitch={audio.pitch:0.##}";
        Console.WriteLine(line);
        for (int i = 0; i < at.childCount; i++) Show(at.GetChild(i), indent + "  ");
    }
}
