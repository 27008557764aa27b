/*
 * Fills one plan row's labels from a VIPPrivilege and wires Buy to ControllerLobby.GetVIPPlan with
 * that plan's id and card type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One VIP card plan of the privilege dialog: its figures and privileges; Buy activates it.</summary>
public class PrivilegePlanItem : MonoBehaviour
{
    [SerializeField] Text CardType, Days, Price, Emojis, FreeDelay, ClubCreationLimit, PlayersLimit, ReportDetail, RivalData, ClubLogo;
    [SerializeField] Button BtnBuy;

    public void SetData(ModelGeneric.VIPPrivilege plan)
    {
        CardType.text = plan.CardType;
        // For example, Days = 30 shows "30 Days".
        Days.text = plan.Days + " Days";
        Price.text = plan.PriceOfVIPCards.ToString();
        Emojis.text = plan.Emojis.ToString();
        FreeDelay.text = plan.FreeDelay.ToString();
        ClubCreationLimit.text = plan.ClubCreationLimit.ToString();
        PlayersLimit.text = plan.PlayersLimit.ToString();
        ReportDetail.text = plan.ReportDetail;
        RivalData.text = plan.RivalDataVisible;
        // The boolean is shown as "Yes" or "No".
        ClubLogo.text = plan.ClubLogo ? "Yes" : "No";
        // Each call adds one more listener. DialogPrivilegeScript calls this once per freshly
        // cloned row, so each row ends up with a single Buy action.
        BtnBuy.onClick.AddListener(() => ControllerLobby.instance.GetVIPPlan(plan.PlanID, plan.CardType));
    }
}
