using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>What the game keeps on the phone between starts, in PlayerPrefs.</summary>
public static class Preference
{
    const string USER_PROFILE = "UserProfile";
    const string DEVICE_TOKEN = "DeviceToken";

    public static ModelGeneric.UserProfileModel GetUserProfile()
    {
        return JsonReader.Deserialize<ModelGeneric.UserProfileModel>(PlayerPrefs.GetString(USER_PROFILE));
    }

    public static void SetUserProfile(ModelGeneric.UserProfileModel profile)
    {
        PlayerPrefs.SetString(USER_PROFILE, JsonWriter.Serialize(profile));
    }

    /// <summary>The push-notification token of this phone, when the notification service gave one.</summary>
    public static string GetDeviceToken()
    {
        return PlayerPrefs.GetString(DEVICE_TOKEN);
    }
}
