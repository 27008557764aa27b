/*
 * Shows one diamond purchase plan as a shop row and passes a buy click to the in-app purchase
 * manager. UpdateDiamondItem must run before the button is clicked, because BuyProduct reads the
 * store key and plan id from the stored plan.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Diamond : MonoBehaviour
{
    [SerializeField]
    private Text NumberOfDiamond;
    [SerializeField]
    private Text PriceOfDiamond;

    public Button ButtonBuy;
    public Text textStoreKey;
    public Text textPlanId;
    public Image Itempic;
    public ModelGeneric.PlanList ItemProperty;
    private Coroutine cr;



    private void OnDisable()
    {
        StopCoroutine(cr);
    }


    public void UpdateDiamondItem(ModelGeneric.PlanList item)
    {
        ItemProperty = item;

        NumberOfDiamond.text = ItemProperty.Diamond.ToString();
        PriceOfDiamond.text = ItemProperty.PlanPrice.ToString();
        textStoreKey.text = ItemProperty.StoreKey;
        textPlanId.text = ItemProperty.PlanId;
        // The coroutine handle is kept so that OnDisable can stop the icon download when the row
        // is disabled.
        cr =StartCoroutine(Utility.GetImageFromURL(ItemProperty.IconImageURL, Itempic));
    }


    private void OnEnable()
    {
        // Clearing first stops repeated enables from stacking listeners, so one click sends one
        // purchase request.
        ButtonBuy.onClick.RemoveAllListeners();
        ButtonBuy.onClick.AddListener(delegate { BuyProduct(); });

    }

    private void BuyProduct()
    {
        Debug.Log("On Click BuyProduct");
        Debug.Log("StoreKey : " + ItemProperty.StoreKey + "  , PlanId : " + ItemProperty.PlanId);
        IAPManager.Instance.BuyProductID(ItemProperty.StoreKey, ItemProperty.PlanId);
    }
}
