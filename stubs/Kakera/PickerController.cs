// Stand-in for the Kakera image picker (Unimgpicker), in the form the project changed its sample
// PickerController to: OnPressShowPicker(onSuccess, onError). There is no photo album here: the
// image the user picks is a setting (PickerController.PickedImage, or the PICKER_IMAGE environment
// variable: a file path or file:// address). It is loaded through WWW and handed to onSuccess;
// without one the picker reports that the user cancelled.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Kakera
{
    public class PickerController : MonoBehaviour
    {
        /// <summary>The image the user picks from the album (a path or file:// address); null cancels.</summary>
        public static string PickedImage = Environment.GetEnvironmentVariable("PICKER_IMAGE");

        public void OnPressShowPicker(Action<WWW> onSuccess, Action<string> onError)
        {
            if (string.IsNullOrEmpty(PickedImage)) { onError?.Invoke("Image picking was cancelled"); return; }
            string url = PickedImage.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? PickedImage : new Uri(Path.GetFullPath(PickedImage)).AbsoluteUri;
            StartCoroutine(Load(new WWW(url), onSuccess, onError));
        }

        IEnumerator Load(WWW www, Action<WWW> onSuccess, Action<string> onError)
        {
            yield return www;
            if (www.error != null) onError?.Invoke(www.error);
            else onSuccess?.Invoke(www);
        }
    }
}
