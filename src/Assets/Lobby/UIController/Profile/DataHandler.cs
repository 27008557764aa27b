/*
 * Fills a profile panel's percentage texts, counters and a fill image from one CareerData record,
 * and shows zeros when the record is null. UpdateData is the only public entry: it sends win and
 * fold rates to the top summary and all six stats to the game section, so win and fold rates
 * appear in both places.
 */
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;

public class DataHandler : MonoBehaviour
{
    [Header("PFR")]
    [SerializeField] Image ProfileFiller;
    [SerializeField] Text txtWinRateTop;
    [SerializeField] Text txtFoldRateTop;

    [Header("Game")]
    [SerializeField] Text txtTotalGames;
    [SerializeField] Text txtTotalHands;
    [SerializeField] Text txtFoldRate;
    [SerializeField] Text txtShowRate;
    [SerializeField] Text txtBiggestWin;
    [SerializeField] Text txtWinRate;


    public void UpdateData(CareerData careerData)
    {
        // A null record resets every field to 0 or 0% instead of keeping values shown earlier.
        if (careerData != null)
        {
            UpdateWinData(careerData.WinRate, careerData.FoldRate);
            UpdateGameInfo(careerData.TotalGames, careerData.TotalHands, careerData.FoldRate, careerData.ShowRate, careerData.BiggestWin, careerData.WinRate);
        }
        else
        {
            UpdateWinData(0, 0);
            UpdateGameInfo(0, 0, 0, 0, 0, 0);
        }
    }

    private void UpdateWinData(int WinRate, int FoldRate)
    {
        txtWinRateTop.text = WinRate.ToString()+"%";
        txtFoldRateTop.text = FoldRate.ToString()+"%";
        // The win rate becomes a 0 to 1 fill fraction, so 75 gives a fill of 0.75.
        ProfileFiller.fillAmount = float.Parse(WinRate.ToString()) / 100;
    }
    private void UpdateGameInfo(long totalGames, long totalHands, int FoldRate, int ShowRate, long BiggestWin, int WinRate)
    {
        txtTotalGames.text = totalGames.ToString();
        txtTotalHands.text = totalHands.ToString();
        // The int is joined to the percent sign by string concatenation, so 12 shows as 12%.
        txtFoldRate.text = FoldRate + "%";
        txtShowRate.text = ShowRate + "%";
        txtBiggestWin.text = BiggestWin.ToString();
        txtWinRate.text = WinRate + "%";
    }
}
