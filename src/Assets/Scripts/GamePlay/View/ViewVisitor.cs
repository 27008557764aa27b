/*
 * Fills a visitor slot's name and loads its avatar from a URL in a coroutine on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewVisitor : MonoBehaviour
{
    public Image Pic;
    public Text TextName;
    public void SetVisitorPlayer(ModelTeenPattiTable.Visitor player)
    {
        // An empty URL leaves whatever image is already shown.
        if (!string.IsNullOrEmpty(player.Pic))
        {
            StartCoroutine(Utility.GetImageFromURL(player.Pic, Pic));
        }
        TextName.text = player.Name;
    }
}
