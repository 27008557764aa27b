/*
 * Shows one shop item with its name, validity, diamond cost and icon, and handles its purchase
 * click. UpdateItem stores the item and fills the labels. OnClickItemPurchase then branches on
 * that stored item. VIP card items set the shared static CardType and open the privilege dialog.
 * Other items are checked against the user's diamond balance and open a confirm dialog, whose
 * callback asks the lobby controller to buy by item id.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;


public class Item : MonoBehaviour
{
    #region Veriable
    [SerializeField]
    private Text NameOfItem;
    [SerializeField]
    private Text ValidityInDays;
    [SerializeField]
    private Text NumberOfDiamond;
    [SerializeField]
    private GameObject Offer;
    [SerializeField]
    private GameObject ItemImage;
    [SerializeField]
    private Button BtnBuy;


    public ModelGeneric.ShopItemList ItemProperty;

    /// <summary>
    /// Because this is static, one value is shared by every Item. It is reset to 0 whenever any
    /// Item is enabled, and the last VIP card clicked sets it.
    /// </summary>
    public static int CardType;

    private Coroutine cr;


    #endregion

    #region LayerCycle

    private void OnDisable()
    {
        if (cr != null)
        {
            StopCoroutine(cr);
        }
    }

    private void OnEnable()
    {
        CardType = 0;
        BtnBuy.onClick.RemoveAllListeners();
        BtnBuy.onClick.AddListener(delegate { OnClickItemPurchase(); });
    }
    #endregion

    #region UpdateData

    public void UpdateItem(ModelGeneric.ShopItemList item, Sprite itemSprite)
    {
        ItemProperty = item;
        ItemImage.GetComponent<Image>().sprite = itemSprite;
        NameOfItem.text = item.CardName;
        ValidityInDays.gameObject.SetActive(true);
        // Time-limited items show days, so 30 gives "30 Days". With 0 or fewer days, the unit
        // count is shown instead.
        if (item.days > 0)
        {
            ValidityInDays.text = item.days.ToString() + " Days";
        }
        else
        {
            ValidityInDays.text = item.numbers.ToString();
        }
        NumberOfDiamond.text = item.requireddiamond.ToString();

        // The passed sprite is shown first, and the coroutine is given the same Image for the icon
        // at ItemIcon.
        cr = StartCoroutine(Utility.GetImageFromURL(ItemProperty.ItemIcon, ItemImage.GetComponent<Image>()));

    }

    #endregion

    #region Button Click Method


    public void OnClickItemPurchase()
    {
        if (ItemProperty.ItemType.Contains("VIP Card"))
        {
            // Card names must match exactly, so an unrecognised VIP card name leaves CardType at
            // its previous value.
            if (ItemProperty.CardName == "SilverCard")
            {
                CardType = 0;
            }
            if (ItemProperty.CardName == "GoldCard")
            {
                CardType = 1;
            }
            if (ItemProperty.CardName == "PlatinumCard")
            {
                CardType = 2;
            }
            ViewDialog.Instance.OpenDialogPrivilege(ItemProperty.days);
            Debug.Log("OnClickItemPurchase:::"+ CardType);
        }
        else

        {
            // The purchase is blocked only when the cost is greater than the balance, so a balance
            // of 50 against a cost of 50 goes ahead.
            if (ItemProperty.requireddiamond > Preference.GetUserProfile().Diamond)
            {
                MessageToast.instance.ShowMessage("Sorry ! You don't have enough diamond");
            }
            else
            {
                ViewDialog.Instance.DialogConfirm.GetComponent<ConfirmDialogHandler>().SetData(ItemProperty.ItemType, ItemProperty.numbers.ToString(),
                ItemProperty.requireddiamond.ToString(), ItemImage.GetComponent<Image>().sprite, true, () =>
                {
                    // This lambda is handed to the confirm dialog, and when invoked it buys using
                    // this item's id.
                    ControllerLobby.instance.PurchaseItem(ItemProperty.ItemID);
                });
            }

        }
        
        



    }

    #endregion
}
