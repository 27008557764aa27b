/*
 * Shows a three-tab panel of chip packs, diamond plans and VIP items, with one content object and
 * one FinancialTipsItem row per entry from the Preference lists. InitDialog picks the starting tab
 * from an ItemType. Each tab handler shows its own content object and hides the other two,
 * rebuilds the rows, and paints the selected button yellow and the others red. The chips and VIP
 * tabs share Chips_Item, which clones a hidden template and tracks the clones in itemList. The
 * diamond tab uses Hearts, which shows the first plan on the template itself and clones it for the
 * rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinancialTips : MonoBehaviour
{
    #region Variable

    
    [SerializeField]
    private Transform SetFinancialTipChipItem;
    [SerializeField]
    private Transform SetFinancialTipDiamondItem;
    [SerializeField]
    private Transform SetFinancialTipVIPItem;
    [SerializeField]
    private Sprite yellow;
    [SerializeField]
    private Sprite Red;
    [SerializeField]
    private Button ChipsBtn;
    [SerializeField]
    private Button HeartsBtn;
    [SerializeField]
    private Button ItemsBtn;
    [SerializeField]
    private GameObject Chips_Object;
    [SerializeField]
    private GameObject Diamond_Object;
    [SerializeField]
    private GameObject Item_Object;


    #endregion



    /// <summary>
    /// Clones made by Chips_Item, kept so that the next call can destroy them. The chips and VIP
    /// tabs share this list, so switching from one to the other also clears the first tab's rows.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();




    /// <summary>
    /// Any type other than SHOP, HEART or VIP_CARD leaves the panel exactly as it was.
    /// </summary>
    public void InitDialog(ItemType type)
    {
        switch (type)
        {
            case ItemType.SHOP:
                OnClickChips();
                break;
            case ItemType.HEART:
                OnClickDiamond();
                break;
            case ItemType.VIP_CARD:
                OnClickItem();
                break;
            default:
                break;
        }
    }








    public void OnClickChips()
    {
        Debug.Log("OnClickChips");
        Chips_Object.SetActive(true);
        Diamond_Object.SetActive(false);
        Item_Object.SetActive(false);

       
        Chips_Item(SetFinancialTipChipItem, Preference.Chips);
         ChipsBtn.GetComponent<Image>().sprite = yellow;
        HeartsBtn.GetComponent<Image>().sprite = Red;
         ItemsBtn.GetComponent<Image>().sprite = Red;


    }

    public void OnClickDiamond()
    {
        Debug.Log("OnClickDiamond");
        Chips_Object.SetActive(false);
        Diamond_Object.SetActive(true);
        Item_Object.SetActive(false);

        
        Hearts(SetFinancialTipDiamondItem, Preference.InAppPlanList);
        ChipsBtn.GetComponent<Image>().sprite = Red;
        HeartsBtn.GetComponent<Image>().sprite = yellow;
        ItemsBtn.GetComponent<Image>().sprite = Red;



    }

    public void OnClickItem()
    {
        Debug.Log("OnClickItem");
        Chips_Object.SetActive(false);
        Diamond_Object.SetActive(false);
        Item_Object.SetActive(true);

       
        Chips_Item(SetFinancialTipVIPItem, Preference.Item);
        ChipsBtn.GetComponent<Image>().sprite = Red;
        HeartsBtn.GetComponent<Image>().sprite = Red;
        ItemsBtn.GetComponent<Image>().sprite = yellow;

    }

    /// <summary>
    /// Destroys the previous clones and hides the template, then creates one active clone per entry
    /// under the template's parent. Passing false keeps each clone's local layout. An empty list
    /// leaves only the hidden template.
    /// </summary>
    private void Chips_Item(Transform template, List<ModelGeneric.ShopItemList> financialTip)
    {
        foreach (GameObject item in itemList)
        {
            Destroy(item);
        }
        itemList.Clear();
        template.gameObject.SetActive(false);
        foreach (var item in financialTip)
        {
            GameObject row = Instantiate(template.gameObject, (template.parent), false);
            itemList.Add(row);
            row.SetActive(true);
            row.GetComponent<FinancialTipsItem>().Chips_Item(item);
        }
    }

    /// <summary>
    /// Unlike Chips_Item, the template itself shows the first plan. With three plans, the template
    /// holds plan 0 and two clones hold plans 1 and 2. With no plans, the template is hidden.
    /// </summary>
    private void Hearts(Transform template, List<ModelGeneric.PlanList> financialTip)
    {
        Transform parentItem = template.parent;
        if (financialTip.Count > 0)
        {
            template.gameObject.SetActive(true);
            template.GetComponent<FinancialTipsItem>().UpdateDiamondItem(financialTip[0]);
        }
        else {
            template.gameObject.SetActive(false);
        }
        
        // Starting at index 1 treats child 0 as the template. Every later child, including rows
        // from the previous fill, is removed. Destroy is deferred to the end of the frame, so
        // childCount does not shrink while this loop runs.
        for (int i = 1; i < parentItem.childCount; i++)
        {
            Destroy(parentItem.GetChild(i).gameObject);
        }

        // Starts at 1 because entry 0 is already shown on the template.
        for (int i = 1; i < financialTip.Count; i++)
        {
            GameObject row = Instantiate(template.gameObject);
            row.transform.SetParent(parentItem, false);
            row.GetComponent<FinancialTipsItem>().UpdateDiamondItem(financialTip[i]);
        }
    }

    #region Click on close button
    /// <summary>
    /// Only hides the panel. The existing rows stay until a tab handler rebuilds them.
    /// </summary>
    public void OnClickClose()
    {
        Debug.Log("OnClickClose");
        gameObject.SetActive(false);
    }
    #endregion




}
