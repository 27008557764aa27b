// The start: plays Unity's part of starting the game. It registers what each scene holds, starts
// the Splash scene, runs frames and reads the user's commands (see Commands.cs) from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs") prefs = args[i + 1];
        Application.logMessageReceived += Print;
        var commands = new Commands(Console.Out);
        // Server replies given before any other command are set before the start, so that the
        // start's own requests (the app update check) are answered; `show` lines among them run at
        // the start's first frame, while the splash shows.
        var early = new List<string>();
        string line;
        while ((line = Console.ReadLine()) != null && (Skipped(line) || line.TrimStart().StartsWith("reply ") || Shows(line)))
            early.Add(line);
        Scenes.Start(prefs, () => early.FindAll(l => !Shows(l)).ForEach(l => Run(commands, l)),
            () => early.FindAll(Shows).ForEach(l => Run(commands, l)));
        for (; line != null; line = Console.ReadLine()) Run(commands, line);
        Engine.Quit();
        return 0;
    }

    static void Run(Commands commands, string line)
    {
        if (Skipped(line)) return;
        Console.WriteLine("> " + line);
        commands.Run(line);
    }

    static bool Shows(string line) { return line.Trim() == "show" || line.TrimStart().StartsWith("show "); }

    /// <summary>A blank line or a comment.</summary>
    static bool Skipped(string line) { return line.Trim().Length == 0 || line.TrimStart().StartsWith("#"); }

    static void Print(string message, string stackTrace, LogType type)
    {
        string text = Commands.Plain(message);
        if (type == LogType.Log) Console.WriteLine(text);
        else Console.WriteLine("[" + type + "] " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
    }
}
