/*
 * Fills one results row from a player's stats. When the row is active, it also loads the picture
 * from its URL.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One player's row in the disbanded table's results.</summary>
public class ViewGameStatsPlayer : MonoBehaviour
{
    public Image Pic;
    public Text TextName;
    public Text TextUserId;
    public Text TextBuyIn;
    public Text TextWinning;

    public void SetData(ModelGeneric.GameStatsModel player)
    {
        TextName.text = player.NickName;
        // NewUserId is shown when it is set; otherwise UserId is shown.
        TextUserId.text = "ID: " + (string.IsNullOrEmpty(player.NewUserId) ? player.UserId : player.NewUserId);
        TextBuyIn.text = player.BuyIn.ToString();
        // A winning of 120 shows "+120" in green, -50 shows "-50" in red, and 0 shows "0" in
        // white.
        if (player.Winning > 0)
        {
            TextWinning.text = ("+" + player.Winning).Colored(Colors.green);
        }
        else if (player.Winning < 0)
        {
            TextWinning.text = player.Winning.ToString().Colored(Colors.red);
        }
        else
        {
            TextWinning.text = player.Winning.ToString().Colored(Colors.white);
        }
        // StartCoroutine needs an active object, so an inactive row skips the picture.
        if (!string.IsNullOrEmpty(player.Pic) && gameObject.activeInHierarchy)
        {
            StartCoroutine(Utility.GetImageFromURL(player.Pic, Pic));
        }
    }
}
