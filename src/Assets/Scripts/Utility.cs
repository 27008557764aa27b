using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers shared by the views.</summary>
public static class Utility
{
    /// <summary>Loads the picture at the address into the image; a row without an address loads nothing.</summary>
    public static IEnumerator GetImageFromURL(string url, Image image)
    {
        if (string.IsNullOrEmpty(url))
            yield break;
        yield return DownloadImage.GetImageFromURL(url, image);
    }

    public static Sprite GetSpriteFromTexture(Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>A date as the server takes it: day-month-year.</summary>
    public static string GetDateToString(DateTime date)
    {
        return date.ToString("dd-MM-yyyy");
    }

    /// <summary>The badge of a club role: 1 owner, 2 manager, 3 agent, 4 member.</summary>
    public static Sprite GetMemberType(int memberType)
    {
        return Resources.Load<Sprite>("member_type_" + memberType);
    }

    public static Sprite GetClubMemberType(int memberType)
    {
        return GetMemberType(memberType);
    }

    public static Sprite GetProfileFrame(string vipType)
    {
        return Resources.Load<Sprite>("frame_" + vipType);
    }

    public static Sprite GetGameTypeIcon(string gameType)
    {
        return Resources.Load<Sprite>("game_type_" + gameType);
    }

    public static Sprite GetMinusButtonSprite(bool interactable)
    {
        return Resources.Load<Sprite>(interactable ? "minus_btn" : "minus_btn_disabled");
    }

    public static Sprite GetPlusButtonSprite(bool interactable)
    {
        return Resources.Load<Sprite>(interactable ? "plus_btn" : "plus_btn_disabled");
    }

    public static Sprite GetFoldedCard()
    {
        return Resources.Load<Sprite>(Constant.PATHCARDS + "back");
    }

    /// <summary>Shows a notification badge until it is seen; a new notification shows it again.</summary>
    public static void EnableNotificationAnimation(GameObject notification, string prefKey, bool isNew)
    {
        if (isNew)
            PlayerPrefs.SetInt(prefKey, 0);
        notification.SetActive(PlayerPrefs.GetInt(prefKey) == 0);
    }

    /// <summary>The notification was seen: its badge goes.</summary>
    public static void UpdateNotificationStatus(GameObject notification, string prefKey)
    {
        PlayerPrefs.SetInt(prefKey, 1);
        notification.SetActive(false);
    }
}
