// Starts the game the way the player does and drives it with the player's commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One Play per test. Scenes, GameServer and Preference are reached through static members, so
/// their state is shared by the whole process. That is why the assembly attribute above runs tests
/// one at a time.
/// </summary>
public class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Commands commands;
    public readonly List<string> Errors = new List<string>();

    /// <summary>A fresh start; with a file, PlayerPrefs are kept in it as the player's --prefs does.</summary>
    public Play(string prefs = null)
    {
        // Subscribed before Scenes.Start so errors raised while the game starts are caught too.
        // Warnings and plain logs are not recorded.
        Application.logMessageReceived += (message, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error) Errors.Add(message + "\n" + stack);
        };
        Scenes.Start(prefs);
        commands = new Commands(output);
    }

    /// <summary>Runs player commands, one a line; returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        // Empties the writer first, so the result holds only what these lines printed.
        output.GetStringBuilder().Clear();
        foreach (var line in lines) commands.Run(line);
        return output.ToString();
    }

    public const string LoggedIn = "[{\"UserId\":7,\"UserName\":\"player7\",\"NickName\":\"Seven\",\"RegistrationType\":\"Login\",\"IsLoggedIn\":true,\"IsValidUserName\":true,\"IsValidPassword\":true,\"Chips\":500,\"Diamond\":20}]";

    /// <summary>Logs in as player7; the server answers the lobby's start-up requests (the given replies replace the usual ones).</summary>
    public Play InLobby(params string[] replies)
    {
        // The replies are queued before the login clicks, so they are ready when the lobby's
        // start-up requests go out.
        Do("reply createuserprofile " + LoggedIn,
            "reply getprofile [{\"Diamond\":35,\"Chips\":1200,\"NickName\":\"Seven\",\"IsCollect\":true,\"IsCollectedReferralBonus\":true,\"VipType\":\"NONE\"}]",
            "reply currentclub []", "reply getplanlist [{\"PlanId\":\"P1\",\"StoreKey\":\"diamonds10\",\"Diamond\":\"10\"}]",
            "reply shop [{\"ItemType\":\"Chips\",\"ItemName\":\"Chips 1000\"}]", "reply cdata []", "reply getemail []",
            "reply getcontactdetail []", "reply notice []");
        // Queued after the usual replies, so a given reply of the same kind replaces the usual
        // one.
        Do(replies);
        // The wait gives the lobby scene a moment to load after the login.
        Do("click BtnRegisterLogin", "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin", "wait 1");
        return this;
    }

    public string Scene { get { return SceneManager.GetActiveScene().name; } }
    public GameObject Find(string path) { return Commands.Find(path); }
    public string Text(string path) { return Commands.Plain(Find(path).GetComponent<Text>().text); }
    public bool Shown(string path) { return Find(path).activeInHierarchy; }
    /// <summary>The message toast's text.</summary>
    public string Toast { get { return Text("MessageToastComponet/Message"); } }

    /// <summary>The WebRPCs (or other requests) of a kind the client sent since the last call.</summary>
    public List<GameServer.Request> Sent(string kind)
    {
        // Requests of every kind are taken, and those of other kinds are dropped. Tests call
        // Sent("WebRPC") just to empty the list before a step.
        return GameServer.TakeSent().Where(r => r.Kind == kind).ToList();
    }
}
