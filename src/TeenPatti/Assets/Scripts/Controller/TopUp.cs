/*
 * Drives a chip top-up dialog for a table seat. Init caps the top-up so the player's chips stay
 * within the table's maximum buy-in and within their balance. GenerateTopupList turns that range
 * into steps of 10, and the slider picks an index in that list. Confirm sends the chosen amount to
 * the table controller. In auto mode a countdown coroutine stands the player up when it reaches
 * zero. OnEnable attaches the button listeners and OnDisable removes them.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TopUp : MonoBehaviour
{
    public Text TxtAvalBalance;
    public Text TxtTopupValue;

    public Button BtnConfirm;
    public Button BtnClose;
    public Slider SliderTopUp;

    public Text TxtDialogTitle;
    public Text TxtAutoTopupTime;

    public GameObject PanelHeader_01;
    public GameObject PanelHeader_02;

    public GameObject PanelFooter_01;
    public GameObject PanelFooter_02;

    public Button BtnCancelTopup;
    public Button BtnAutoConfirm;


    [HideInInspector] public double PlayerChips;
    [HideInInspector] public double ChipsBalance;
    [HideInInspector] public double MaxBuyIn;
    [HideInInspector] public double MinBuyIn;
    /// <summary>
    /// Selectable top-up amounts; the slider value is an index into this list.
    /// </summary>
    public List<int> TopupValueList = new List<int>();

    Coroutine coTopupTimer;
    private bool IsMinBalanceToBuyIn;
    /// <summary>
    /// Amount currently shown and sent on confirm.
    /// </summary>
    long TopupAmount;



    private void OnEnable()
    {
        BtnConfirm.onClick.AddListener(() =>
        {
            // Zero is never sent, but the dialog still closes.
            if (TopupAmount > 0)
            {
                ControllerTable.Instance.ConfirmTopup(TopupAmount, Preference.GetUserId().ToString());
            }
            transform.gameObject.SetActive(false);
        });

        BtnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

        BtnCancelTopup.onClick.AddListener(() =>
        {
            ControllerTable.Instance.StandUPRequest();
            gameObject.SetActive(false);
        });

        BtnAutoConfirm.onClick.AddListener(() =>
        {
            if (TopupAmount > 0)
            {
                ControllerTable.Instance.ConfirmTopup(TopupAmount, Preference.GetUserId().ToString());
            }
            // Stops the countdown so it cannot go on to stand the player up.
            if (coTopupTimer != null)
            {
                StopCoroutine(coTopupTimer);
            }
            transform.gameObject.SetActive(false);

        });
    }

    private void OnDisable()
    {
        BtnConfirm.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
        BtnAutoConfirm.onClick.RemoveAllListeners();
        BtnCancelTopup.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Shows the seconds left ("5s", then "4s" and so on). With a Time of 0 the loop is skipped,
    /// and the player is stood up at once.
    /// </summary>
    public IEnumerator StartAutoTopupTime(int Time)
    {
        while (Time > 0)
        {
            TxtAutoTopupTime.text = Time + "s";
            yield return new WaitForSeconds(1f);
            Time--;
        }

        if (Time <= 0)
        {
            ControllerTable.Instance.StandUPRequest();
            gameObject.SetActive(false);
        }
    }

    public void Init(int minBuyIn, int maxBuyIn, int playerBalance, int playerChips, bool IsAutoTopup = false, int AutoTopupTime = 0, string DialogTitle = "Top Up")
    {

        Debug.Log($"Topup Data ::MinBuyIn::{minBuyIn}  MaxBuyIn:::{maxBuyIn}  PlayerBalance::{playerChips}  PlayerAvlChips:::{playerBalance}::::IsAutoTopup:::{IsAutoTopup}:::AutoTopupTime::{AutoTopupTime}");
        MinBuyIn = minBuyIn;
        MaxBuyIn = maxBuyIn;
        ChipsBalance = playerBalance;
        PlayerChips = playerChips;
        TxtDialogTitle.text = DialogTitle;
        // Stops any earlier countdown so two timers never run together when Init is called again.
        if (coTopupTimer != null)
        {
            StopCoroutine(coTopupTimer);
        }
        if (IsAutoTopup)
        {

            BtnClose.gameObject.SetActive(false);
            PanelHeader_01.SetActive(false);
            PanelFooter_01.SetActive(false);
            PanelHeader_02.SetActive(true);
            PanelFooter_02.SetActive(true);
            coTopupTimer = StartCoroutine(StartAutoTopupTime(AutoTopupTime));
        }
        else
        {
            BtnClose.gameObject.SetActive(true);
            PanelHeader_01.SetActive(true);
            PanelFooter_01.SetActive(true);
            PanelHeader_02.SetActive(false);
            PanelFooter_02.SetActive(false);
        }

        // Example: a table maximum of 1000, 300 chips and a balance of 500 give 700 left, and the
        // balance caps it to 500. Holding 1200 chips gives 0.
        if (playerChips > maxBuyIn)
        {
            MaxBuyIn = 0;
        }
        else
        {
            var buyInLeft = maxBuyIn - playerChips;
            if (playerBalance > buyInLeft)
            {
                MaxBuyIn = buyInLeft;
            }
            else
            {
                MaxBuyIn = playerBalance;
            }
        }

        TxtAvalBalance.text = ChipsBalance.ToString();

        Debug.Log("Slider:::::Min:::" + MinBuyIn + "::::Max:::" + MaxBuyIn);
        SliderTopUp.minValue = 0;
        // The list always holds at least one entry, so the slider maximum is never below 0.
        SliderTopUp.maxValue = (GenerateTopupList( minBuyIn,(int)MaxBuyIn,  playerChips) -1);
        Debug.Log("SliderTopUp:::::Min:::" + SliderTopUp.minValue + "::::Max:::" + SliderTopUp.maxValue);
        if (TopupValueList.Count > 0)
        {
            SliderTopUp.value = 0;
            TopupAmount = TopupValueList[0];
            TxtTopupValue.text = TopupAmount.ToString();


        }
        else
        {
            SliderTopUp.value = 0;
            TopupAmount = 0;
            TxtTopupValue.text = TopupAmount.ToString();
        }

        // The TopupAmount check below runs last and decides the final button state. This block's
        // lasting effect is the zero maxValue.
        if (SliderTopUp.maxValue > 0)
        {
            BtnConfirm.interactable = true;
        }
        else
        {
            SliderTopUp.maxValue = 0;
            BtnConfirm.interactable = false;
        }

        if (TopupAmount > 0)
        {
            BtnConfirm.interactable = true;
        }
        else
        {
            BtnConfirm.interactable = false;
        }
    }

    public void SliderTopUpButtonUp()
    {
        // Rounds the dragged slider to the nearest index and snaps it there before reading the
        // amount.
        int Pos = (Convert.ToInt16(Math.Round(SliderTopUp.value)));
        SliderTopUp.value = Pos;
        TopupAmount = TopupValueList[Pos];
        TxtTopupValue.text = TopupAmount.ToString();

        if (TopupAmount > 0)
        {
            BtnConfirm.interactable = true;
        }
        else
        {
            BtnConfirm.interactable = false;
        }
    }

    /// <summary>
    /// Starts at the smallest amount that reaches the table minimum and steps by 10 up to MaxValue.
    /// Example: minimum 100, 40 chips, balance 500 and MaxValue 125 start at 60. This gives 60, 70
    /// … 120, then 125, because an overshooting step is clamped.
    /// </summary>
    public int GenerateTopupList(int MinValue, int MaxValue, int PlayerChips)
    {
        TopupValueList.Clear();

        int Value = 0;

        // A player already above the minimum may add from 0. If the minimum exceeds the balance,
        // the start is the whole balance.
        if (PlayerChips > MinValue)
        {
            Value = 0;
        }
        else if (MinValue > ChipsBalance)
        {
            Value = int.Parse(ChipsBalance.ToString());
        }
        else
        {
            Value = MinValue - PlayerChips;
        }
        TopupValueList.Add(Value);

        while (Value < MaxValue)
        {
            Value = Value + 10;

            if (Value > MaxValue)
                TopupValueList.Add(MaxValue);
            else
                TopupValueList.Add(Value);
        }
        // The caller uses this count minus one as the slider maximum.
        return TopupValueList.Count;
    }
}
