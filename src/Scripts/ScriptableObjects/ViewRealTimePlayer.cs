/*
 * Formats one row of a table's live player list, coloring the name, buy-in and winnings through
 * the Colored string extension. The local player, matched by comparing UserId with
 * Preference.GetUserId(), is shown all in yellow. Other players get green for zero or gains and
 * red for losses, and inactive players then have these colors overwritten with grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewRealTimePlayer : MonoBehaviour
{
    public Text TextName;
    public Text TextBuyin;
    public Text TextWinning;
    public void SetRealTimePlayer(ModelTeenPattiTable.RealTimePlayer player)
    {
        // UserId is a string, so the stored id is converted with ToString before the comparison.
        if (player.UserId == Preference.GetUserId().ToString())
        {
            TextName.text = player.Name.Colored(ColoredLogs.Colors.yellow);
            TextBuyin.text = player.BuyIn.ToString().Colored(ColoredLogs.Colors.yellow);
            if (player.Winning <= 0)
            {
                TextWinning.text = player.Winning.ToString().Colored(ColoredLogs.Colors.yellow);
            }
            if (player.Winning > 0)
            {
                // Positive winnings get an explicit plus sign, so 150 shows as +150; zero and
                // negative values print as they are.
                TextWinning.text = ("+" + player.Winning).Colored(ColoredLogs.Colors.yellow);
            }

        }
        else
        {
            TextName.text = player.Name.Colored(ColoredLogs.Colors.white);
            TextBuyin.text = player.BuyIn.ToString().Colored(ColoredLogs.Colors.white);
            if (player.Winning == 0)
            {
                TextWinning.text = player.Winning.ToString().Colored(ColoredLogs.Colors.green);
            }
            if (player.Winning < 0)
            {
                TextWinning.text = player.Winning.ToString().Colored(ColoredLogs.Colors.red);
            }
            if (player.Winning > 0)
            {
                TextWinning.text = ("+" + player.Winning).Colored(ColoredLogs.Colors.green);
            }
            // This check runs after the colored assignments, so an inactive player's text replaces
            // them with grey while keeping the same sign formatting.
            if (player.IsActive==false)
            {
                TextName.text = player.Name.Colored(ColoredLogs.Colors.grey);
                TextBuyin.text = player.BuyIn.ToString().Colored(ColoredLogs.Colors.grey);
                if (player.Winning == 0)
                {
                    TextWinning.text = player.Winning.ToString().Colored(ColoredLogs.Colors.grey);
                }
                if (player.Winning < 0)
                {
                    TextWinning.text = player.Winning.ToString().Colored(ColoredLogs.Colors.grey);
                }
                if (player.Winning > 0)
                {
                    TextWinning.text = ("+" + player.Winning).Colored(ColoredLogs.Colors.grey);
                }
            }
        }
    }
}
