/*
 * Builds one calendar month as a grid of day cells and keeps the cells in dayItemList, which
 * CalendarHandler searches when marking a range. SetMonthData adds blank cells until a counter
 * reaches the month's start weekday, then one cell per date. Dates after today are shown inactive
 * and get no click listener. It turns the child GridHeightController's resizing back on, then
 * turns it off again two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Month : MonoBehaviour {

    public GameObject DayItem;
    public Transform DayItemParent;
    public Text TxtMonthYear;
    [HideInInspector]
    public int _Month;
    [HideInInspector]
    public int _Year;
    public List<Day> dayItemList = new List<Day>();

    public void ClearList()
    {
        dayItemList.Clear();
    }
    public void SetMonthData(MonthProperties monthData , int year)
    {
        gameObject.GetComponentInChildren<GridHeightController>().IsCalculated = false;
        ClearList();
        TxtMonthYear.text = monthData.month.ToString("00") + "/" + year;
        _Month = monthData.month;
        _Year = year;
        // i counts leading blank cells and j counts dates. For a month starting on Wednesday
        // (index 4), i moves 1→2→3→4 over three blank cells, then stays at 4 while j fills 1
        // through the last day.
        int i = 1;
        for(int j = 1; j <= monthData.days; )
        {
            GameObject _DayItem = Instantiate(DayItem, DayItemParent, false);
            _DayItem.SetActive(true);
            if (i == monthData.monthWeekDayIndex)
            {
                var DayOfMonth = new System.DateTime(year , monthData.month , j);
                bool IsToday = DayOfMonth.Equals(System.DateTime.Now.Date) ? true : false;
                bool IsActiveDay = true;
                if (DayOfMonth > System.DateTime.Now.Date)
                {
                    IsActiveDay = false;
                }
                _DayItem.GetComponent<Day>().SetData(j, _Month, IsToday , true, IsActiveDay);
                if(IsActiveDay)
                    _DayItem.GetComponent<Button>().onClick.AddListener(() => CalendarHandler.Instance.OnClickDay(_DayItem.GetComponent<Day>(), DayOfMonth)) ;
                j++;
            }
            else
            {
                // Blank cells get day 0 and month 0 and are marked inactive.
                _DayItem.GetComponent<Day>().SetData(0, 0, false,false,false);
                i++;
            }
            dayItemList.Add(_DayItem.GetComponent<Day>());
        }
        StartCoroutine(OnCalculatedSize());

    }

    IEnumerator OnCalculatedSize()
    {
        yield return new WaitForSeconds(2.0f);
        this.gameObject.GetComponentInChildren<GridHeightController>().IsCalculated = true;
    }
}
