/*
 * A date-range picker that shows the last few months as scrollable month grids and lets the user
 * pick a start day and an end day at most SelectionRangeDay days later. ShowCalendar stores the
 * confirm and cancel callbacks, builds one Month item per month from GetCalendarData, resets both
 * dates to today, and scrolls to the bottom, where the newest month lies. Month day cells call
 * OnClickDay through the static Instance. That call alternates between starting a range and ending
 * it, and the end step marks every day in between across at most two month items. Confirm passes
 * FromDate and ToDate to the caller.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Calendar
{
    public List<MonthProperties> monthList;
    public int year;
}

/// <summary>
/// monthWeekDayIndex is the month's first weekday as given by GetDayOfWeek: 1 for Sunday through 7
/// for Saturday.
/// </summary>
[Serializable]
public class MonthProperties
{
    public int month;
    public int days;
    public int monthWeekDayIndex;
}


public class CalendarHandler : MonoBehaviour
{
    public Transform MonthItemParent;
    public GameObject MonthItem;
    public ScrollRect scrollRect;
    /// <summary>
    /// Set in Start; Month's day buttons reach the picker through it, so the handler must have
    /// started before any day is clicked.
    /// </summary>
    public static CalendarHandler Instance;

    public Button BtnCloseOnBackground, BtnCancel, BtnConfim;
    Action<DateTime, DateTime> OnConfirm;
    Action OnCancel;
    public int SelectionRangeDay = 6;
    /// <summary>
    /// GetCalendarData counts from NoOfMonths down to 0, so 5 yields six months including the
    /// current one.
    /// </summary>
    public int NoOfMonths = 5;

    List<Month> monthItemList = new List<Month>();
    List<Calendar> CalendarDataList = new List<Calendar>();
    /// <summary>
    /// False means the next click starts a range; true means a start has been picked and the next
    /// click ends it.
    /// </summary>
    bool IsSelectedFromDate = false;
    DateTime FromDate, ToDate, ToDateRange;

    private void OnEnable()
    {
        BtnCancel.onClick.AddListener(() => { OnCancel(); });
        BtnCloseOnBackground.onClick.AddListener(() => { OnCancel(); });
        BtnConfim.onClick.AddListener(() => { OnConfirm(FromDate, ToDate); });
    }

    private void OnDisable()
    {
        BtnCancel.onClick.RemoveAllListeners();
        BtnConfim.onClick.RemoveAllListeners();
        BtnCloseOnBackground.onClick.RemoveAllListeners();
    }

    private void Start()
    {
        Instance = this;
    }

    public void ShowCalendar(Action<DateTime, DateTime> _OnConfirm, Action _OnCancel)
    {
        OnConfirm = _OnConfirm;
        OnCancel = _OnCancel;

        SetCalendarData(GetCalendarData(NoOfMonths));
        FromDate = DateTime.Now.Date;
        ToDate = DateTime.Now.Date;

        scrollRect.DONormalizedPos(new Vector2(0, 0), 0.5f);
    }

    public void ClearList()
    {
        foreach (Month month in monthItemList)
        {
            Destroy(month.gameObject);
        }
        monthItemList.Clear();
    }

    public void SetCalendarData(List<Calendar> _CalendarDataList)
    {
        CalendarDataList = _CalendarDataList;
        ClearList();
        foreach (var data in CalendarDataList)
        {
            foreach (var monthData in data.monthList)
            {

                GameObject _Month = Instantiate(MonthItem, MonthItemParent, false);
                _Month.SetActive(true);
                _Month.GetComponent<Month>().SetMonthData(monthData, data.year);
                monthItemList.Add(_Month.GetComponent<Month>());
            }
        }
    }

    /// <summary>
    /// Two-step selection. A start click clears old marks and sets both dates to that day, with
    /// ToDateRange 6 days later. An end click on a day earlier than the start is treated as a new
    /// start. A start on the 3rd accepts ends from the 3rd to the 9th, which is seven days. An
    /// out-of-range end only shows a toast and leaves IsSelectedFromDate true, so the next click is
    /// again taken as an end.
    /// </summary>
    bool IsValidSelection(Day day, DateTime date, bool IsFromDate)
    {
        if (!IsFromDate && date < FromDate)
        {
            IsFromDate = true;
        }

        if (IsFromDate)
        {
            IsSelectedFromDate = IsFromDate;
            DiselectDateRange();
            FromDate = date;
            ToDate = date;
            ToDateRange = FromDate.AddDays(SelectionRangeDay);
            day.SetIsSelected = true;
            day.SetAsSelected(true, Color.green);
            return true;
        }

        if (date >= FromDate && date <= ToDateRange)
        {
            IsSelectedFromDate = IsFromDate;
            ToDate = date;
            day.SetAsSelected(true, Color.green);
            SelectDateRange(FromDate, ToDate);
            return true;
        }
        else
        {
            MessageToast.instance.ShowMessage("The range should be within 7 days");
        }

        return false;

    }

    /// <summary>
    /// Picks month items whose first day falls between the first of _from's month and _to. With a
    /// range of at most seven days that is one month or two neighbouring months. The _Month filter
    /// in the two-month branch keeps out cells that are not dates of that month.
    /// </summary>
    public void SelectDateRange(DateTime _from, DateTime _to)
    {

        List<Month> SelectedMonths = (from x in monthItemList
                                      where new DateTime(x._Year, x._Month, 1) >= _from.AddDays(1 - _from.Day) && new DateTime(x._Year, x._Month, 1) <= _to
                                      orderby x._Year, x._Month
                                      select x).ToList();

        if (SelectedMonths.Count == 1)
        {
            List<Day> SelectedDays = (from x in SelectedMonths[0].dayItemList
                                      where x._day >= _from.Day && x._day <= _to.Day
                                      select x).ToList();
            foreach (var _Day in SelectedDays)
            {
                _Day.SetIsSelected = true;
            }
        }
        else
        {
            List<Day> SelectedDays = (from x in SelectedMonths[0].dayItemList
                                      where x._Month == SelectedMonths[0]._Month && x._day >= _from.Day
                                      select x).ToList();
            foreach (var _Day in SelectedDays)
            {
                _Day.SetIsSelected = true;
            }

            SelectedDays = (from x in SelectedMonths[1].dayItemList
                            where x._Month == SelectedMonths[1]._Month && x._day <= _to.Day
                            select x).ToList();
            foreach (var _Day in SelectedDays)
            {
                _Day.SetIsSelected = true;
            }
        }
    }

    public void DiselectDateRange()
    {
        foreach (Month month in monthItemList)
        {
            List<Day> SelectedDays = (from x in month.dayItemList
                                      where x.IsSelected
                                      select x).ToList();
            foreach (var _Day in SelectedDays)
            {
                _Day.SetIsSelected = false;
            }
        }
    }

    public void OnClickDay(Day day, DateTime date)
    {
        IsValidSelection(day, date, !IsSelectedFromDate);
    }

    /// <summary>
    /// Builds only the current year, from January to the current month. ShowCalendar uses
    /// GetCalendarData instead.
    /// </summary>
    public List<Calendar> CreateCalenderData()
    {
        CalendarDataList.Clear();
        CalendarDataList.Add(new Calendar() { year = DateTime.Now.Year });

        foreach (var c in CalendarDataList)
        {
            c.monthList = GetMonthList(c.year);
        }
        return CalendarDataList;
    }

    /// <summary>
    /// For the current year the list stops at the current month; any other year gets all 12 months.
    /// </summary>
    public List<MonthProperties> GetMonthList(int year)
    {
        List<MonthProperties> monthList = new List<MonthProperties>();
        if (year == DateTime.Now.Year)
        {
            for (int j = 1; j <= DateTime.Now.Month; j++)
            {
                DateTime firstDay = new DateTime(year, j, 1);
                int weekDay = GetDayOfWeek(firstDay.DayOfWeek);
                monthList.Add(new MonthProperties() { month = j, days = DateTime.DaysInMonth(year, j), monthWeekDayIndex = weekDay });
            }
        }
        else
        {
            for (int j = 1; j <= 12; j++)
            {
                DateTime firstDay = new DateTime(year, j, 1);
                int weekDay = GetDayOfWeek(firstDay.DayOfWeek);
                monthList.Add(new MonthProperties() { month = j, days = DateTime.DaysInMonth(year, j), monthWeekDayIndex = weekDay });
            }
        }
        return monthList;
    }

    /// <summary>
    /// Walks from NoOfMonths months ago up to now, oldest first, and wraps each month in its own
    /// Calendar with its own year. A span that crosses New Year therefore carries the right year
    /// for each month.
    /// </summary>
    public List<Calendar> GetCalendarData(int NoOfMonths)
    {
        List<Calendar> calendarList = new List<Calendar>();

        List<YearMonth> yearsMonth = new List<YearMonth>();
        for (int j = NoOfMonths; j >= 0; j--)
        {
            var date = DateTime.Now.AddMonths(-j);
            yearsMonth.Add(new YearMonth() { Year = date.Year, Month = date.Month });
        }


        foreach (var ym in yearsMonth)
        {
            calendarList.Add(new Calendar() { year = ym.Year, monthList = GetMonthInfo(ym.Year, ym.Month) });
        }
        return calendarList;
    }

    public List<MonthProperties> GetMonthInfo(int year, int month)
    {
        List<MonthProperties> monthList = new List<MonthProperties>();
        {
            DateTime firstDay = new DateTime(year, month, 1);
            int weekDay = GetDayOfWeek(firstDay.DayOfWeek);
            monthList.Add(new MonthProperties() { month = month, days = DateTime.DaysInMonth(year, month), monthWeekDayIndex = weekDay });
        }
        return monthList;
    }

    /// <summary>
    /// Sunday is 1, matching the blank-cell counter in Month.SetMonthData, which starts at 1.
    /// </summary>
    int GetDayOfWeek(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Sunday:
                return 1;
            case DayOfWeek.Monday:
                return 2;
            case DayOfWeek.Tuesday:
                return 3;
            case DayOfWeek.Wednesday:
                return 4;
            case DayOfWeek.Thursday:
                return 5;
            case DayOfWeek.Friday:
                return 6;
            case DayOfWeek.Saturday:
                return 7;
            default:
                return 0;
        }
    }
}

public class YearMonth
{
    public int Year, Month;
}

public static class ScrollRectExtensions
{
    public static void ScrollToTop(this ScrollRect scrollRect)
    {
        // A normalised position of 1 on y is the top of the content and 0 is the bottom.
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    public static void ScrollToBottom(this ScrollRect scrollRect)
    {
        scrollRect.normalizedPosition = new Vector2(0, 0);
    }
}
