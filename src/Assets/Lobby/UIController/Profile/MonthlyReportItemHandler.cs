/*
 * Fills one row of the career report's monthly view from a CareerReportData: the month label, game
 * and hand counts, and the winning.
 */
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;

/// <summary>One month of the career report: games, hands and the month's winning.</summary>
public class MonthlyReportItemHandler : MonoBehaviour
{
    [SerializeField]
    private Text txtMonth;
    [SerializeField]
    private Text txtGames;
    [SerializeField]
    private Text txtHands;
    [SerializeField]
    private Text txtWining;

    public void SetData(CareerReportData data)
    {
        txtMonth.text = data.GameDate;
        txtGames.text = data.TotalGames.ToString();
        txtHands.text = data.TotalHands.ToString();
        // Only a positive winning gets "+" and yellow; zero or a loss shows as it is in red, so
        // 150 gives "+150" and -40 gives "-40".
        txtWining.text = (data.Winning > 0) ? ("+" + data.Winning).Colored(Colors.yellow) : data.Winning.ToString().Colored(Colors.red);
    }
}
