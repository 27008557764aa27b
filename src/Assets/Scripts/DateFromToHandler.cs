/*
 * Drives a from/to date dialog. InitDialog stores the OK and cancel callbacks and the filter, then
 * seeds both dates through SetDate. ShowCalender opens the calendar and routes the picked date
 * back into SetDate. SetDate works out the range from the stored filter and writes both dates into
 * the text fields. The OK and Close buttons call the stored callbacks with no null check and then
 * hide the dialog, so InitDialog has to run before either button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DateFromToHandler : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public DateTime dateFrom;
    public DateTime dateTo;

    public InputField txtDateFrom;
    public InputField txtDateTo;

    public CalendarController Calender;

    public Button BtnOk;
    public Button BtnClose;

    #endregion
    #region PRIVATE_VARIABLES

    private DataFilter datafilter;
    private Action<DateTime, DateTime> OnClickOkButton;
    private Action OnClickCancelButton;

    #endregion

    #region UNITY_CALLBACKS

    /// <summary>
    /// Listeners are added on each enable and removed on disable, so showing and hiding the dialog
    /// repeatedly never stacks duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        BtnClose.onClick.AddListener(() =>
        {
            OnClickCancelButton();
            gameObject.SetActive(false);
        });

        BtnOk.onClick.AddListener(() =>
        {
            OnClickOkButton(dateFrom, dateTo);
            gameObject.SetActive(false);
        });
    }

    private void OnDisable()
    {
        BtnClose.onClick.RemoveAllListeners();
        BtnOk.onClick.RemoveAllListeners();
    }

    public void ShowCalender(bool IsFromDate)
    {
        // The lambda captures IsFromDate, so the picked date becomes the start or the end of the
        // range, and cancelling the calendar does nothing.
        Calender.ShowCalender((date) =>
        {
            SetDate(date, IsFromDate);
        }, () => { });
    }
    
    public void InitDialog(Action<DateTime, DateTime> OnClickOkButton, Action OnClickCancelButton, DataFilter filter, DateTime selectedDate)
    {
        this.OnClickOkButton = OnClickOkButton;
        this.OnClickCancelButton = OnClickCancelButton;

        datafilter = filter;
        switch (filter)
        {
            case DataFilter.DayWise:
                txtDateTo.interactable = true;
                SetDate(selectedDate, true);
                break;
            // This case seeds the end date, so the week runs back from selectedDate; a filter
            // outside these three cases changes neither interactability nor the dates.
            case DataFilter.LastWeekWise:
                txtDateTo.interactable = true;
                SetDate(selectedDate, false);
                break;
            case DataFilter.MonthWise:
                txtDateTo.interactable = false;
                SetDate(selectedDate, true);
                break;
        }
    }

    public void SetDate(DateTime date,bool IsFromDate = true)
    {
        Debug.Log("SetDate:::::::::::"+date);
        switch (datafilter)
        {
            case DataFilter.DayWise:
                if (IsFromDate)
                {
                    dateFrom = date; dateTo = date;
                }
                else
                {
                    dateTo = date;
                }
                break;
            case DataFilter.LastWeekWise:
                if (IsFromDate)
                {
                    // The end date is clamped to today: if today is the 10th and the 5th is
                    // picked, the 12th lies past today, so dateTo becomes the 10th.
                    dateFrom = date; dateTo = date.AddDays(7) > DateTime.Now.Date ? DateTime.Now.Date : date.AddDays(7);
                }
                else
                {
                    // Picking the end date moves the start seven days earlier, with no clamp.
                    dateTo = date; dateFrom = date.AddDays(-7);
                }
                break;
            case DataFilter.MonthWise:
                // IsFromDate is ignored here: any day of a 30-day month gives the 1st through the
                // 30th, and DaysInMonth returns 29 for a leap-year February.
                dateFrom = new DateTime(date.Year, date.Month, 1);
                dateTo = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                break;
        }

        txtDateFrom.text = Utility.GetDateToString(dateFrom);
        txtDateTo.text = Utility.GetDateToString(dateTo);
    }
    #endregion
    #region PRIVATE_FUNCTIONS

    #endregion
    #region DELEGATE_CALLBACKS

    #endregion
    #region EVENT_HANDLERS

    #endregion

    #region COROUTINES
    // Start is called before the first frame update
    void Start()
    {
        
    }
    #endregion

}
