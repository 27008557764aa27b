/*
 * Shows played hands one at a time, using next and previous buttons and a slider. GetHandDetail
 * asks ControllerTable for the list and receives it in SetHandDetail. Hand numbers run from 1 to
 * TotalHand, and CurrentHand is shared by every navigation path. Listeners are added in OnEnable
 * and all removed in OnDisable, so re-enabling does not stack them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public class ControllerHandList : MonoBehaviour
{
    public GameObject HandItem;
    public Transform HandItemParent;

    public GameObject HandDetailHeader;

    public GameObject NoRecordFoundPanel;
    public Text TxtHandId;
    public Text TxtDateTime;
    public Text TxtBlinds;
    public Text TxtNoOfHand;

    public Button BtnNext;
    public Button BtnPrevious;
    public Toggle BtnOpenSlider;
    public GameObject SliderPanel;

    private int TotalHand;
    private int CurrentHand;
    public Slider slider;
    private List<ModelGeneric.HandDetailModel> handDataList;
    private List<GameObject> HandItemList = new List<GameObject>();
    private void OnEnable()
    {
        BtnNext.onClick.AddListener(() =>
        {
            GetNextHand();
        });

        BtnPrevious.onClick.AddListener(() =>
        {
            GetPreviousHand();
        });

        // Opening the slider panel hides the toggle's first child image, and closing shows it
        // again. Either way the slider is synced to CurrentHand.
        BtnOpenSlider.onValueChanged.AddListener((a) =>
        {
            if (BtnOpenSlider.isOn)
            {
                BtnOpenSlider.transform.GetChild(0).GetComponent<Image>().enabled = false;
                SliderPanel.SetActive(true);       
                slider.value = CurrentHand;
            }
            else
            {
                BtnOpenSlider.transform.GetChild(0).GetComponent<Image>().enabled = true;       
                SliderPanel.SetActive(false);
                slider.value = CurrentHand;

            }
        });

        // The slider is reset to 0..0 before its listener is attached, so this reset does not
        // trigger a hand lookup.
        SetSliderValue(0, 0);
        slider.onValueChanged.AddListener((a) =>
        {
            if (slider.maxValue > 0)
            {
                // The slider value is snapped to a whole hand number using banker's rounding, so
                // 2.5 becomes 2. Value 0 occurs only in the empty 0..0 range and is ignored.
                int selectedHand = (int)System.Math.Round(slider.value, System.MidpointRounding.ToEven);
                slider.value = selectedHand;
                if (selectedHand != 0)
                {
                    SetHandDetailInfo(selectedHand);
                }
            }          
        });
    }

    private void OnDisable()
    {
        BtnNext.onClick.RemoveAllListeners();
        BtnPrevious.onClick.RemoveAllListeners();
        BtnOpenSlider.onValueChanged.RemoveAllListeners();
        slider.onValueChanged.RemoveAllListeners();
    }

    public void GetHandDetail()
    {
        ControllerTable.Instance.GetHandDetail(SetHandDetail);
    }

    private void SetHandDetail(List<ModelGeneric.HandDetailModel> handDataList)
    {
        this.handDataList = handDataList;

        if (handDataList.Count > 0)
        {
            TotalHand = handDataList.Count;
            HandDetailHeader.SetActive(false);
            NoRecordFoundPanel.SetActive(false);

            // The slider range becomes 1..TotalHand, and the display starts at the last hand in
            // the list.
            SetSliderValue(1, TotalHand); ;
            SetHandDetailInfo(TotalHand);
        }
        else
        {
            // With no hands, the counters are zeroed, any shown rows are destroyed, and the header
            // and no-record panels are shown.
            TotalHand = CurrentHand = 0;
            SetSliderValue(0, 0);
            foreach (var hand in HandItemList) Destroy(hand);
            HandItemList.Clear();
            HandDetailHeader.SetActive(true);
            NoRecordFoundPanel.SetActive(true);

        }
    }

    /// <summary>
    /// HandNumber is 1-based. For example, hand 3 of 5 reads handDataList[2] and shows "3/5". Rows
    /// from the previous hand are destroyed first.
    /// </summary>
    private void SetHandDetailInfo(int HandNumber)
    {
        CurrentHand = HandNumber;
        foreach (var hand in HandItemList)
        {
            Destroy(hand);
        }
        HandItemList.Clear();
        TxtBlinds.text = handDataList[HandNumber-1].Blinds;
        TxtDateTime.text = handDataList[HandNumber - 1].DateTime;
        TxtHandId.text = handDataList[HandNumber - 1].HandId;
        TxtNoOfHand.text = CurrentHand +"/"+ TotalHand;
        // User ids are compared as strings. The local player's row is added first and marked with
        // true.
        ModelGeneric.HandData playerHand = handDataList[HandNumber-1].HandDataList.Where(x => x.UserId == Preference.GetUserId().ToString()).FirstOrDefault();

        if (playerHand != null)
        {
            GameObject go = Instantiate(HandItem, HandItemParent, false);
            go.SetActive(true);
            go.GetComponent<ViewPlayerHandDetail>().SetData(playerHand, true);
            HandItemList.Add(go);
        }
        // The other players follow in descending Score order. Score is parsed as a long, so it
        // must be a numeric string.
        List<ModelGeneric.HandData> otherPlayerHandList = handDataList[HandNumber-1].HandDataList.Where(x => x.UserId != Preference.GetUserId().ToString()).OrderByDescending(y=> long.Parse(y.Score)).ToList();

        if (otherPlayerHandList != null)
        {
            foreach (ModelGeneric.HandData otherPlayer in otherPlayerHandList)
            {
                GameObject go = Instantiate(HandItem, HandItemParent, false);
                go.SetActive(true);
                go.GetComponent<ViewPlayerHandDetail>().SetData(otherPlayer, false);
                HandItemList.Add(go);
            }
        }
    }

    private void SetSliderValue(int Min, int Max)
    {
        slider.minValue = Min;
        slider.maxValue = Max;
        slider.value = Max;
    }

    private void GetNextHand()
    {
        // Moving forward stops at TotalHand.
        if(TotalHand > CurrentHand)
        {
            SetHandDetailInfo(++CurrentHand);
        }
    }

    private void GetPreviousHand()
    {
        // Moving back stops at hand 1.
        if(CurrentHand > 1)
        {
            SetHandDetailInfo(--CurrentHand);
        }
    }
}
