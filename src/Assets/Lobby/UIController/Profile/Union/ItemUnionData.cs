/*
 * Fills one union row with a name, an ID label, an icon and nine earnings texts. The earnings are
 * grouped as history, last week and this week, and each group has club, jackpot and insurance
 * values.
 */
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;
using static Utility;

public class ItemUnionData : MonoBehaviour
{

    public Text TxtUnionName, TxtUnoinId;
    public Image ImgIcon;
    public Text TxtHistoryClubEarnings, TxtHistoryJackPotPAndL, TxtHistoryInsuranceEarnings;
    public Text TxtLastWeekClubEarnings, TxtLastWeekJackPotPAndL, TxtLastWeekInsuranceEarnings;
    public Text TxtThisWeekClubEarnings, TxtThisWeekJackPotPAndL, TxtThisWeekInsuranceEarnings;

    public void SetData(UnionDataModel unionData)
    {
        TxtUnionName.text = unionData.JoinerName;
        TxtUnoinId.text = "ID:" + unionData.JoinerId;
        // The icon loads through a coroutine owned by this component, so it stops if the
        // component's object is destroyed or deactivated, while the texts are set in this same
        // call.
        StartCoroutine(GetImageFromURL(unionData.PicUrl, ImgIcon));
        // Earnings arrive as preformatted strings and are copied unchanged.
        TxtHistoryClubEarnings.text = unionData.HistoryClubEarnings;
        TxtHistoryJackPotPAndL.text = unionData.HistoryJackPotPAndL;
        TxtHistoryInsuranceEarnings.text = unionData.HistoryInsuranceEarnings;

        TxtLastWeekClubEarnings.text = unionData.LastWeekClubEarnings;
        TxtLastWeekJackPotPAndL.text = unionData.LastWeekJackPotPAndL;
        TxtLastWeekInsuranceEarnings.text = unionData.LastWeekInsuranceEarnings;

        TxtThisWeekClubEarnings.text = unionData.ThisWeekClubEarnings;
        TxtThisWeekJackPotPAndL.text = unionData.ThisWeekJackPotPAndL;
        TxtThisWeekInsuranceEarnings.text = unionData.ThisWeekInsuranceEarnings;
    }
}
