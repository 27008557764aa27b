// Stand-in for the NativeShare plugin, as the project's component wraps it: Share(callback, subject,
// body) opens the phone's share sheet. There is no share sheet here: whether the user completes the
// share is a setting (NativeShare.UserShares, or the NATIVE_SHARE environment variable "shared");
// otherwise the share is reported as not done.
using System;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    /// <summary>Whether the user completes the share sheet.</summary>
    public static bool UserShares = string.Equals(Environment.GetEnvironmentVariable("NATIVE_SHARE"), "shared", StringComparison.OrdinalIgnoreCase);

    public void Share(Action<bool> callback, string subject, string body)
    {
        Debug.Log("NativeShare: " + subject + (UserShares ? " (shared)" : " (not shared)"));
        callback?.Invoke(UserShares);
    }
}
