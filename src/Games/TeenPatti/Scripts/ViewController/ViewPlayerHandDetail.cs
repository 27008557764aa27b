/*
 * Fills one player's row in a hand summary, highlighting the local player and hiding cards that
 * were not shown.
 */
using ModelGeneric;
using UnityEngine;
using UnityEngine.UI;

public class ViewPlayerHandDetail : MonoBehaviour
{
    public Text txtPlayerName;
    public Text txtPlayerWinAmount;
    public Image[] PlayerCard;

    private HandData PlayerData;

    public void SetData(HandData Data, bool IsMePlayer = false)
    {
        PlayerData = Data;
        // For the local player, the name and score are all yellow, still with "+" on non-negative
        // scores; other players get green or red depending on whether the score contains a minus.
        if (IsMePlayer)
        {
            txtPlayerName.text = Data.Name.Colored(Colors.yellow);
            if (!Data.Score.Contains("-"))
            {
                txtPlayerWinAmount.text = ("+" + Data.Score).Colored(Colors.yellow);
            }
            else
            {
                txtPlayerWinAmount.text = Data.Score.ToString().Colored(Colors.yellow);
            }
        }
        else
        {
            txtPlayerName.text = Data.Name;
            if (!Data.Score.Contains("-"))
            {
                txtPlayerWinAmount.text = ("+" + Data.Score).Colored(Colors.green);
            }
            else
            {
                txtPlayerWinAmount.text = Data.Score.ToString().Colored(Colors.red);
            }
        }

        string[] _cards = Data.Cards.Split(',');
        for (int count = 0; count < _cards.Length; count++)
        {
            // An IsVisible of "1" shows each card face from Resources; any other value puts the
            // folded card sprite in every slot for this hand.
            if (Data.IsVisible.ToLower() == "1")
            {
                PlayerCard[count].sprite = Resources.Load<Sprite>(Constant.PATHCARDS + _cards[count]);
            }
            else
            {
                PlayerCard[count].sprite = Utility.GetFoldedCard();
            }
        }
    }
}
