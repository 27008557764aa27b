using UnityEngine;
using UnityEngine.UI;

/// <summary>One row of a trade record: who, what was done, when, and the chips or the VIP item sent.</summary>
public class TradedMember : MonoBehaviour
{
    [SerializeField] Text UserName;
    [SerializeField] Text Narration;
    [SerializeField] Text TradeDate;
    [SerializeField] Text Amount;
    [SerializeField] Image VIPItem;

    public void SetTradedMemberProperties(ModelGeneric.TradeRecordList tradeRecord)
    {
        UserName.text = tradeRecord.UserName;
        Narration.text = tradeRecord.Narration;
        TradeDate.text = tradeRecord.dtDate;
        Amount.gameObject.SetActive(!tradeRecord.IsVip);
        VIPItem.gameObject.SetActive(tradeRecord.IsVip);
        if (tradeRecord.IsVip)
        {
            StartCoroutine(Utility.GetImageFromURL(tradeRecord.VIPItemUrl, VIPItem));
        }
        else
        {
            Amount.text = tradeRecord.Amount.ToString();
        }
    }
}
