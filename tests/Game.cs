// Runs a scene of the example through its own commands, on a clean engine and a fresh PlayerPrefs file.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    readonly StringWriter output = new StringWriter();

    public Game(string scene, string prefs = "", string android = null)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.WriteAllText(PlayerPrefs.path, prefs.Replace(';', '\n'));
        Engine.Out = output;
        Commands.Start(scene, android);
    }

    public string Output { get { return output.ToString(); } }

    // Runs the commands and returns what they printed.
    public string Do(params string[] commands)
    {
        int from = Output.Length;
        foreach (string command in commands)
        {
            Commands.Execute(command);
        }
        return Output.Substring(from);
    }

    public static GameObject Get(string path)
    {
        return Commands.Find(path);
    }

    public static T Get<T>(string path) where T : Component
    {
        return Commands.Find(path).GetComponent<T>();
    }

    public static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int Count(string text, string line)
    {
        return text.Split('\n').Count(l => l.Trim() == line);
    }
}
