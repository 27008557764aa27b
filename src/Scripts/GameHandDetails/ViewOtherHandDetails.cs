/*
 * Shows another player's hand from a GameHandDetail: when it is visible, each comma-separated card
 * code loads a sprite from Constant.PATHCARDS into the matching ImgCards slot, and the name and
 * score are always written.
 */
using UnityEngine;
using UnityEngine.UI;
public class ViewOtherHandDetails : MonoBehaviour
{
    public Image[] ImgCards;
    public Text TextPlayerName;
    public Text TextPlayerPoints;
    public void SetGameHandDetail(ModelTeenPattiTable.GameHandDetail gameHand)
    {
        if (gameHand.IsVisible == true)
        {
            string[] str = gameHand.Cards.Split(char.Parse(","));

            for (int i = 0; i < str.Length; i++)
            {
                string path = Constant.PATHCARDS + str[i].ToString();
                ImgCards[i].sprite = Resources.Load<Sprite>(path);
            }
        }
        TextPlayerName.text = gameHand.Name;
        TextPlayerPoints.text = gameHand.Score.ToString();
    }
}
