using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>What the game keeps on the phone between starts (in PlayerPrefs) and while it runs.</summary>
public static class Preference
{
    const string USER_PROFILE = "UserProfile";
    const string DEVICE_TOKEN = "DeviceToken";
    const string MEMBER_TYPE = "MemberType";
    const string TABLE_INFO = "TableInfo";
    const string CONTACT_DETAIL = "ContactDetail";
    const string CURRENT_SELECTED_CLUB = "CurrentSelectedClub";
    const string CLUB_INDEX_LIST = "ClubIndexList";
    const string LAST_JOINED_CLUB = "LastJoinedBriefClubList";
    const string CLUB_CHIPS = "ClubChips";

    public static List<ModelGeneric.ShopItemList> Chips = new List<ModelGeneric.ShopItemList>();
    public static List<ModelGeneric.ShopItemList> Item = new List<ModelGeneric.ShopItemList>();
    public static List<ModelGeneric.PlanList> InAppPlanList = new List<ModelGeneric.PlanList>();

    /// <summary>The reminder to bind the account is shown once each start, at the lobby.</summary>
    public static bool ShowSettingReminderAtLobby = true;

    public static ModelGeneric.UserProfileModel GetUserProfile()
    {
        return JsonReader.Deserialize<ModelGeneric.UserProfileModel>(PlayerPrefs.GetString(USER_PROFILE));
    }

    public static void SetUserProfile(ModelGeneric.UserProfileModel profile)
    {
        PlayerPrefs.SetString(USER_PROFILE, JsonWriter.Serialize(profile));
        PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "profile", JsonUtility.ToJson(profile) } });
    }

    public static long GetUserId()
    {
        ModelGeneric.UserProfileModel profile = GetUserProfile();
        return profile == null ? 0 : profile.UserId;
    }

    public static string GetVipType()
    {
        return GetUserProfile().VipType;
    }

    public static void UpdateUnionIdOnUserProfile(string unionId, string clubId)
    {
        ModelGeneric.UserProfileModel profile = GetUserProfile();
        profile.UnionId = unionId;
        profile.ClubId = clubId;
        SetUserProfile(profile);
    }

    /// <summary>The push-notification token of this phone, when the notification service gave one.</summary>
    public static string GetDeviceToken()
    {
        return PlayerPrefs.GetString(DEVICE_TOKEN);
    }

    /// <summary>The player's role in the selected club.</summary>
    public static int GetMemberType()
    {
        return PlayerPrefs.GetInt(MEMBER_TYPE);
    }

    public static void SetMemberType(int memberType)
    {
        PlayerPrefs.SetInt(MEMBER_TYPE, memberType);
    }

    /// <summary>The table being joined, as the server described it.</summary>
    public static ModelGeneric.TableInfoModel GetTableInfo()
    {
        return JsonReader.Deserialize<ModelGeneric.TableInfoModel>(PlayerPrefs.GetString(TABLE_INFO));
    }

    public static void SetTableInfo(string tableInfoJson)
    {
        PlayerPrefs.SetString(TABLE_INFO, tableInfoJson);
    }

    public static void SetContactDetail(string contactDetailJson)
    {
        PlayerPrefs.SetString(CONTACT_DETAIL, contactDetailJson);
    }

    /// <summary>The club last opened; opening a club also puts it last in the club index list.</summary>
    public static string CurrentSelectedClub
    {
        get { return PlayerPrefs.GetString(CURRENT_SELECTED_CLUB); }
        set
        {
            PlayerPrefs.SetString(CURRENT_SELECTED_CLUB, value);
            List<string> clubs = GetClubIndexList() ?? new List<string>();
            clubs.Remove(value);
            clubs.Add(value);
            PlayerPrefs.SetString(CLUB_INDEX_LIST, JsonWriter.Serialize(clubs));
        }
    }

    /// <summary>The clubs in the order they were last opened, the latest last.</summary>
    public static List<string> GetClubIndexList()
    {
        return JsonReader.Deserialize<List<string>>(PlayerPrefs.GetString(CLUB_INDEX_LIST));
    }

    public static ModelGeneric.BriefClubList LastJoinedBriefClubList
    {
        get { return JsonReader.Deserialize<ModelGeneric.BriefClubList>(PlayerPrefs.GetString(LAST_JOINED_CLUB)); }
        set { PlayerPrefs.SetString(LAST_JOINED_CLUB, JsonWriter.Serialize(value)); }
    }

    /// <summary>The player's chips in the selected club.</summary>
    public static string SetClubChips
    {
        set { PlayerPrefs.SetString(CLUB_CHIPS, value); }
    }
}
