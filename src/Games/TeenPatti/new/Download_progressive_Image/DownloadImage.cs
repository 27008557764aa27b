using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class DownloadImage
{
    public static IEnumerator GetImageFromURL(string URL, Image image)
    {
        string filePath = GameDialogController.FILE_PATH;
        bool IsGetFromCache = true;
        string ImagePath = filePath + GetFileName(URL);
        WWW www = new WWW(URL);
        // URLs that end in the same segment share one cache file, so whichever was downloaded
        // first is reused for all of them.
        if (File.Exists(ImagePath))
        {
            string CacheImagePath = "file:///" + ImagePath;
            Debug.Log("TRYING FROM CACHE File " + CacheImagePath);
            www = new WWW(CacheImagePath);
        }
        else
        {
            IsGetFromCache = false;
            www = new WWW(URL);
        }

        yield return www;

        if (www.error == null)
        {
            if (!IsGetFromCache)
            {
                Debug.Log("SAVING DOWNLOAD  " + www.url + " to " + ImagePath);
                // Only network results are written to disk. A failed request writes nothing and
                // leaves the Image unchanged.
                File.WriteAllBytes(ImagePath, www.bytes);
                Debug.Log("SAVING DONE  " + www.url + " to " + filePath);
            }
            else
            {
                Debug.Log("SUCCESS CACHE LOAD OF " + www.url);
            }

            Texture2D _Texture = www.texture;
            if (_Texture != null)
            {
                // Uses the whole texture, and the pivot (0, 0) puts the sprite's origin at its
                // bottom-left corner.
                Sprite _Sprite = Sprite.Create(_Texture, new Rect(0, 0, _Texture.width, _Texture.height), new Vector2(0, 0));
                if (_Sprite != null)
                {
                    image.sprite = _Sprite;
                }
            }
        }
        else
        {
            Debug.Log("WWW ERROR " + www.error);
        }
    }

    private static string GetFileName(string hrefLink)
    {
        // For example, "a/b/pic.png" gives "pic.png", and a string without '/' is returned as is.
        string[] SplitedArray = hrefLink.Split('/');
        string TempName = string.Empty;
        if (SplitedArray.Length > 0)
        {
            TempName = SplitedArray[SplitedArray.Length - 1];
        }
        else
        {
            TempName = hrefLink;
        }

        return TempName;
    }

    private static void DeleteCatch()
    {
        // Deletes every file directly inside the cache folder; subfolders are left untouched.
        string[] Files = Directory.GetFiles(GameDialogController.FILE_PATH);
        foreach (var file in Files)
        {
            File.Delete(file);
        }
    }

}
