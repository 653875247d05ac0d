// The example host: dotnet run --project example [-- SCENE] [--android CHANNEL], then one command a line
// (README.md lists them) until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int android = Array.IndexOf(args, "--android");
        string channel = android >= 0 && android + 1 < args.Length ? args[android + 1] : null;
        Commands.Start(args.Length > 0 && android != 0 ? args[0] : Scenes.BuildList[0], channel);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
    }
}
