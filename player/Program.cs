// The start: plays Unity's part of starting the game. It registers what each scene holds, starts
// the Splash scene, runs frames and reads the user's commands (see Commands.cs) from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs") prefs = args[i + 1];
        Application.logMessageReceived += Print;
        Scenes.Start(prefs);
        var commands = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            commands.Run(line);
        }
        Engine.Quit();
        return 0;
    }

    static void Print(string message, string stackTrace, LogType type)
    {
        string text = Commands.Plain(message);
        if (type == LogType.Log) Console.WriteLine(text);
        else Console.WriteLine("[" + type + "] " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
    }
}
