/*
 * Lobby shop with an items tab and a diamonds tab. OnEnable hooks OnClickItem to
 * ScrollSnapBase.Shop and a purchase-success handler to the ControllerLobby instance, which is
 * reached through using static; OnDisable removes both. Opening a tab swaps the button sprites,
 * toggles the content objects, and makes only the inactive tab's button clickable. It then appends
 * rows from IAPManager's lists. dimondItemList and shopItemList record what is already shown, so
 * each later open adds only entries with a new PlanId or ItemID. Rows are never removed here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static ControllerLobby;


public class ShopHandler : MonoBehaviour
{
    #region Variables
    [SerializeField]
    private Sprite YellowImage;
    [SerializeField]
    private Sprite RedImage;
    [SerializeField]
    private Sprite Chips;
    [SerializeField]
    private Sprite Platinum;
    [SerializeField]
    private Sprite SilverCard;
    [SerializeField]
    private Sprite GoldCard;
    [SerializeField]
    private Sprite DiamondImg;
    [SerializeField]
    private Sprite Emoji;
    [SerializeField]
    private Sprite TimerBank;
    [SerializeField]
    private Sprite Rabbit;
    [SerializeField]
    private Button ItemBtn;
    [SerializeField]
    private Button DiamondBtn;
    [SerializeField]
    private GameObject ItemObject;
    [SerializeField]
    private GameObject ItemItem;
    [SerializeField]
    private GameObject DiamondObject;
    [SerializeField]
    private GameObject Itemdiamond;




    /// <summary>
    /// Plans are matched by PlanId only, so a plan already shown keeps its first row even if its
    /// other fields change in IAPManager.
    /// </summary>
    public List<ModelGeneric.PlanList> dimondItemList = new List<ModelGeneric.PlanList>();
    public List<ModelGeneric.ShopItemList> shopItemList = new List<ModelGeneric.ShopItemList>();

    #endregion

    #region LyaersCycles
    private void Start()
    {
    }

    private void OnEnable()
    {
        ScrollSnapBase.Shop += OnClickItem;
        instance.ItemPurchaseSuccessEvent += SuccessItemPurchase;
    }

    private void OnDisable()
    {
        ScrollSnapBase.Shop -= OnClickItem;
        instance.ItemPurchaseSuccessEvent -= SuccessItemPurchase;
    }

    #endregion

    /// <summary>
    /// The plan id is ignored: every successful purchase calls LoadMainData(true, false).
    /// </summary>
    private void SuccessItemPurchase(string  planID)
    {
        instance.LoadMainData(true, false);
    }





    #region Click Event
    public void OnClickDiamond()
    {

        ItemBtn.GetComponent<Image>().sprite = RedImage;
        DiamondBtn.GetComponent<Image>().sprite = YellowImage;
        DiamondObject.SetActive(true);
        ItemObject.SetActive(false);
        UpdateDiamod();
        // Disabling the active tab's button stops it from being reopened while it is already
        // showing.
        DiamondBtn.interactable = false;
        ItemBtn.interactable = true;
    }

    /// <summary>
    /// ViewChooseGame.IsClickOnDimond acts as a one-shot flag. When it is set, this call opens the
    /// diamond tab instead and clears the flag, so the next call opens items.
    /// </summary>
    public void OnClickItem()
    {
        if (ViewChooseGame.IsClickOnDimond)
        {
            ViewChooseGame.IsClickOnDimond = false;
            OnClickDiamond();
        }
        else
        {

            ItemBtn.GetComponent<Image>().sprite = YellowImage;
            DiamondBtn.GetComponent<Image>().sprite = RedImage;
            DiamondObject.SetActive(false);
            ItemObject.SetActive(true);
            DiamondBtn.interactable = true;
            ItemBtn.interactable = false;
            UpdateItems();
        }
    }

    #endregion

    #region UpdateData  

    /// <summary>
    /// Copies IAPManager's plans and keeps only those whose PlanId is not yet in dimondItemList.
    /// For example, if A and B are shown and the server lists A, B and C, only C gets a new row.
    /// </summary>
    private void UpdateDiamod()
    {

        List<ModelGeneric.PlanList> itemsFromServer = IAPManager.Instance._PlanList.ToList();
        
        List<ModelGeneric.PlanList> filteredNewItems = itemsFromServer.Where(x => !dimondItemList.Any(y => y.PlanId == x.PlanId)).ToList();

        foreach (ModelGeneric.PlanList item in filteredNewItems)
        {
            dimondItemList.Add(item);
            
            GameObject itemdaimond = Instantiate(Itemdiamond);
            itemdaimond.SetActive(true);
            // Passing false keeps the prefab's local layout under the template's parent.
            itemdaimond.transform.SetParent((Itemdiamond.transform.parent), false);
            itemdaimond.GetComponent<Diamond>().UpdateDiamondItem(item);
        }
    }

    /// <summary>
    /// Works the same way as UpdateDiamod, matching items by ItemID and cloning ItemItem.
    /// </summary>
    private void UpdateItems()
    {
        List<ModelGeneric.ShopItemList> itemsFromServer = IAPManager.Instance._ShopItemList.ToList();
        
        List<ModelGeneric.ShopItemList> filteredNewItems = itemsFromServer.Where(x => !shopItemList.Any(y => y.ItemID == x.ItemID)).ToList();

        foreach (ModelGeneric.ShopItemList item in filteredNewItems)
        {
            shopItemList.Add(item);

            GameObject itemRow = Instantiate(ItemItem);
            itemRow.SetActive(true);
            itemRow.transform.SetParent((ItemItem.transform.parent), false);
            // VIP card items look up their sprite by CardName (e.g. "GoldCard"); every other item
            // uses ItemType. Contains is case-sensitive.
            itemRow.GetComponent<Item>().UpdateItem(item, GetItemImage(item.ItemType.Contains("VIP Card") ? item.CardName : item.ItemType));
        }
    }


    /// <summary>
    /// Matching is exact and case-sensitive. Any name not listed returns null, so the row receives
    /// a null sprite.
    /// </summary>
    private Sprite GetItemImage(string itemType)
    {
        Sprite sprite = null;
        switch (itemType)
        {
            case "Chips":
                sprite = Chips;
                break;
            case "SilverCard":
                sprite = SilverCard;
                break;
            case "GoldCard":
                sprite = GoldCard;
                break;
            case "PlatinumCard":
                sprite = Platinum;
                break;
            case "Emoji":
                sprite = Emoji;
                break;
            case "TimeBank":
                sprite = TimerBank;
                break;
                case "Rabbit":
                    sprite = Rabbit;
                break;
        }

        return sprite;
    }
    #endregion
}
