using System.Collections;
using UnityEngine.UI;

/// <summary>Small helpers shared by the views.</summary>
public static class Utility
{
    public static IEnumerator GetImageFromURL(string url, Image image)
    {
        return DownloadImage.GetImageFromURL(url, image);
    }
}
