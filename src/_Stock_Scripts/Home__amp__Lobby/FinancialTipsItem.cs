/*
 * One row of a shop panel. Chips_Item fills it from a shop item (chips or a card), and
 * UpdateDiamondItem fills it from a diamond plan. Both start a coroutine that loads the icon from
 * a URL into Itempic. Buying a plan passes its store key and plan id to IAPManager. Buying an item
 * first checks the profile's diamond balance, then opens the confirm dialog, whose confirm
 * callback raises the static PurchaseChips_ItemEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FinancialTipsItem : MonoBehaviour
{
    #region Variable
    /// <summary>
    /// Chips_Item compares ItemType to this value exactly. Every other type is laid out as a card
    /// with a name and a validity period.
    /// </summary>
    private const string ChipsItemName = "Chips";
    private const string DiamondItemName = "Diamond";
    private const string VIPItemName = "VIPCard";


    [SerializeField]
    private Image Itempic;
    [SerializeField]
    private Text ItemNumber;
    [SerializeField]
    private Text ItemValue;
    [SerializeField]
    private Text Validity;
    [SerializeField]
    private Text ItemName;


    private Coroutine itemIconCoroutine;


    /// <summary>
    /// Set by Chips_Item and read by OnPurchaseChips_Item, so the row must be filled before its buy
    /// button is used.
    /// </summary>
    private ModelGeneric.ShopItemList ItemProperty;



    private Coroutine planIconCoroutine;

    /// <summary>
    /// Set by UpdateDiamondItem and read by OnPurchaseHearts.
    /// </summary>
    private ModelGeneric.PlanList _PlanList;

    public delegate void PurchaseChips_ItemDel(ModelGeneric.ShopItemList shopItemList);

    /// <summary>
    /// Static, so a single subscription receives purchase requests from every row.
    /// </summary>
    public static event PurchaseChips_ItemDel PurchaseChips_ItemEvent;

    /// <summary>The confirm dialog of the scene the shop is open in: the table's, else the lobby's.</summary>
    GameObject DialogConfirm { get { return ViewTable.Instance != null ? ViewTable.Instance.DialogConfirm : ViewDialog.Instance.DialogConfirm; } }

    #endregion

    #region Initialization


    /// <summary>
    /// Chips show their quantity. Cards show their name and a validity line, e.g. days 30 gives
    /// "(Valid for 30 Days)". Both show the diamond price in ItemValue.
    /// </summary>
    public void Chips_Item(ModelGeneric.ShopItemList item)
    {
        ItemProperty = item;
        if (item.ItemType == ChipsItemName)
        {
            ItemNumber.text = item.numbers.ToString();
        }
        else
        {
            ItemName.text = item.CardName;
            Validity.text = "(Valid for " + item.days.ToString() + " Days)";
        }
        ItemValue.text = item.requireddiamond.ToString();
        itemIconCoroutine = StartCoroutine(Utility.GetImageFromURL(item.ItemIcon, Itempic));
    }

    public void UpdateDiamondItem(ModelGeneric.PlanList item)
    {
        _PlanList = item;


        ItemNumber.text = _PlanList.Diamond.ToString();

        // For example, a PlanPrice of 4.99 is shown as "$ 4.99".
        ItemValue.text = "$ " + _PlanList.PlanPrice.ToString();
        planIconCoroutine = StartCoroutine(Utility.GetImageFromURL(_PlanList.IconImageURL, Itempic));
    }
    #endregion

    #region DiamondPurChae

    public void OnPurchaseHearts()
    {

        Debug.Log("OnPurchaseHearts");

        Debug.Log("StoreKey : " + _PlanList.StoreKey + "  , PlanId : " + _PlanList.PlanId);
         IAPManager.Instance.BuyProductID(_PlanList.StoreKey, _PlanList.PlanId);


    }

    public void OnPurchaseChips_Item()
    {
        Debug.Log("OnPurchaseChips_Hearts");
        // A balance equal to the price is enough, e.g. 100 diamonds for a 100-diamond item. This
        // only opens the dialog; nothing is deducted here.
        if (Preference.GetUserProfile().Diamond >= ItemProperty.requireddiamond)
        {
            // This check ignores case and matches "VIP Card" with a space, unlike the exact
            // "Chips" check in Chips_Item. For cards, the dialog shows CardName; for other types,
            // it shows the quantity.
            if (ItemProperty.ItemType.Equals("VIP Card", StringComparison.OrdinalIgnoreCase))
            {
                DialogConfirm.GetComponent<ConfirmDialogHandler>().SetData(ItemProperty.ItemType, ItemProperty.CardName,
                    ItemProperty.requireddiamond.ToString(), Itempic.sprite, true, () =>
                    {
                        // The callback reads ItemProperty when confirm is pressed, so if the row
                        // is refilled before then, the new item is sent.
                        PurchaseChips_ItemEvent?.Invoke(ItemProperty);
                    });
            }
            else
            {
                DialogConfirm.GetComponent<ConfirmDialogHandler>().SetData(ItemProperty.ItemType, ItemProperty.numbers.ToString(),
                    ItemProperty.requireddiamond.ToString(), Itempic.sprite, true, () =>
                    {
                        PurchaseChips_ItemEvent?.Invoke(ItemProperty);
                    });
            }
        }
        else
        {
            MessageToast.instance.ShowMessage("You don't have sufficient diamond ");
            Debug.Log("OnClickSend  but you dont have diamond");
        }
    }


    #endregion

}
