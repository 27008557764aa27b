// Stand-in for the NativeShare plugin, as the project's component wraps it: Share(callback, subject,
// body) opens the phone's share sheet. There is no share sheet here: what was shared is kept in
// NativeShare.Shared, and whether the user completes the share is a setting (NativeShare.UserShares,
// or the NATIVE_SHARE environment variable "shared"); otherwise the share is reported as not done.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    /// <summary>Whether the user completes the share sheet.</summary>
    public static bool UserShares = string.Equals(Environment.GetEnvironmentVariable("NATIVE_SHARE"), "shared", StringComparison.OrdinalIgnoreCase);
    /// <summary>Each share asked for, as "subject\nbody".</summary>
    public static readonly List<string> Shared = new List<string>();

    public void Share(Action<bool> callback, string subject, string body)
    {
        Shared.Add(subject + "\n" + body);
        Debug.Log("NativeShare: " + subject + (UserShares ? " (shared)" : " (not shared)"));
        callback?.Invoke(UserShares);
    }
}
