/*
 * Drives a two-tab club exchange panel: one tab converts hearts into club chips, the other lists
 * heart plans. SetClubConfig must run first to store the club id and the heart-to-chip ratio that
 * OnEndEditDiamond uses to preview the chip amount. OnClickConfirm checks the typed amount against
 * three rules before it asks ControllerLobby to add chips and closes the panel: it must be
 * nonzero, a multiple of 100 and no more than the profile's Diamond balance. The tab handlers swap
 * the yellow and red sprites to mark the active tab, and the hearts tab rebuilds its item list
 * from Preference.InAppPlanList.
 */
using System.Collections.Generic;

using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;

public class ClubExchange : MonoBehaviour
{
  

   
    [SerializeField]
    Sprite YellowSprite;

    [SerializeField]
    Sprite RedSprite;

    [SerializeField]
    Button Chips;

    [SerializeField]
    Button Hearts;


    [Header("Chips Component")]
    [SerializeField]
    GameObject ChipsObjects;
    [SerializeField]
    InputField InputHearts;
    [SerializeField]
    Text ConversionMsg;
    [SerializeField]
    Text AvailableHearts;
    [SerializeField]
    Text ConvertedChips;
    /// <summary>
    /// Chips per heart, set by SetClubData; it stays 0 until then, so the preview shows 0.
    /// </summary>
    private int HeartsChipsConvertRatio;

    [Header("Diamond Component")]
    [SerializeField]
    GameObject HeartsObjects;

    private string Clubid;

    [SerializeField]
    Transform Item;




    /// <summary>
    /// Each time the panel opens it clears the entry and preview, marks the chips tab as selected
    /// and shows the Diamond balance as available hearts.
    /// </summary>
    private void OnEnable()
    {
        InputHearts.text = string.Empty;
        ConvertedChips.text = string.Empty;
        Chips.transform.GetComponent<Image>().sprite = YellowSprite;
        Hearts.transform.GetComponent<Image>().sprite = RedSprite;
        AvailableHearts.text = Preference.GetUserProfile().Diamond.ToString();


    }

    private void OnDisable()
    {
        
    }

    public void SetClubConfig(string clubid , ChipsAddConfig chipsAddConfig)
    {
        Clubid = clubid;
        SetClubData(chipsAddConfig);
    }



    public void SetClubData(ChipsAddConfig chipsAddConfig)
    {
        HeartsChipsConvertRatio = chipsAddConfig.heartChipsRatio;
        ConversionMsg.text = "1 Heart = " + chipsAddConfig.heartChipsRatio + " Chips";
    }

    public void OnEndEditDiamond()
    {
        // An empty or non-numeric entry leaves hearts at 0, so the preview shows 0; for example, 3
        // hearts at a ratio of 50 shows 150.
        int.TryParse(InputHearts.text, out int hearts);
        ConvertedChips.text = (hearts * HeartsChipsConvertRatio).ToString();
    }

    public void OnClickConfirm()
    {
        Debug.Log("OnClickConfirmOnClickConfirm");
        if (string.IsNullOrEmpty(InputHearts.text) || long.Parse(InputHearts.text) == 0)
        {
            MessageToast.instance.ShowMessage("Invelid value!");
            return;
        }
        // The second term uses integer division and drops any remainder, so a leftover shows as a
        // positive fraction: 250 gives 2.5 - 2 = 0.5 and is rejected, while 300 gives 3 - 3 = 0
        // and passes.
        decimal result = decimal.Parse(InputHearts.text) / 100 - long.Parse(InputHearts.text) / 100;
        if (result > 0)
        {
            MessageToast.instance.ShowMessage("Please enter an integral multiple of 100!");
            return;
        }
        // The balance check parses the entry, but the request sends the raw text.
        if (Preference.GetUserProfile().Diamond >= int.Parse(InputHearts.text))
        {
            ControllerLobby.instance.AddChipsInClub(InputHearts.text, Clubid);
            OnClickClose();

        }
        else
        {
            MessageToast.instance.ShowMessage("insufficient hearts !");
        }
    }



    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }



    public void OnClickChips()
    {
        Debug.Log("OnClickChipsOnClickChips");
        Chips.transform.GetComponent<Image>().sprite = YellowSprite;
        Hearts.transform.GetComponent<Image>().sprite = RedSprite;
        ChipsObjects.SetActive(true);
        HeartsObjects.SetActive(false);



    }
    public void OnClickHearts()
    {
        Debug.Log("OnClickDiamondsOnClickDiamonds");
        Chips.transform.GetComponent<Image>().sprite = RedSprite;
        Hearts.transform.GetComponent<Image>().sprite = YellowSprite;
        HeartsObjects.SetActive(true);
        ChipsObjects.SetActive(false);
       
            HandleHearts(Item, Preference.InAppPlanList);
    }


    /// <summary>
    /// Reuses the template for the first plan and clones it for each further plan, after destroying
    /// every sibling past index 0, so the template must be the parent's first child or it would be
    /// destroyed too. Three plans give the template plus two clones; an empty list hides the
    /// template and adds no clones.
    /// </summary>
    void HandleHearts(Transform _object, List<PlanList> financialTip)
    {
        Transform parent = _object.parent;
        if (financialTip.Count > 0)
        {
            _object.gameObject.SetActive(true);
            _object.GetComponent<FinancialTipsItem>().UpdateDiamondItem(financialTip[0]);
        }
        else
        {
            _object.gameObject.SetActive(false);
        }
        for (int i = 1; i < parent.childCount; i++)
            Destroy(parent.GetChild(i).gameObject);

        for (int i = 1; i < financialTip.Count; i++)
        {
            GameObject ft = Instantiate(_object.gameObject);
            ft.transform.SetParent(parent, false);
            ft.GetComponent<FinancialTipsItem>().UpdateDiamondItem(financialTip[i]);
        }
    }
    

}
