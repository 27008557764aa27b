/*
 * Fills one hand-history row with the name, a signed score in green or red, and card images loaded
 * from Resources.
 */
using ModelGeneric;
using UnityEngine;
using UnityEngine.UI;

public class ViewHandDetail : MonoBehaviour
{


    public Text txtRoomName;
    public Text txtPlayerName;
    public Text txtPlayerWinAmount;
    public Image[] PlayerCard;

    public void SetData(HandData Data)
    {
        txtPlayerName.text = Data.Name;
        if(!Data.Score.Contains("-"))
        {
            txtPlayerWinAmount.text = ("+" + Data.Score).Colored(Colors.green);
        }
        else
        {
            txtPlayerWinAmount.text = Data.Score.ToString().Colored(Colors.red);
        }

        // Cards arrive comma separated, and each name is appended to Constant.PATHCARDS;
        // PlayerCard needs at least as many slots as names.
        string[] _cards = Data.Cards.Split(',');
        for (int count = 0; count < _cards.Length; count++)
        {
            PlayerCard[count].sprite = Resources.Load<Sprite>(Constant.PATHCARDS + _cards[count]);
        }
    }
}
