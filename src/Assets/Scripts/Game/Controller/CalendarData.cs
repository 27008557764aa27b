/*
 * Builds a 42-cell month grid (six rows of seven) from one template cell and fills it with the
 * days of the month held in _dateTime. In the real current month, days after today are disabled. A
 * clicked cell's day text is combined with the header's year and month into selectedDate, which
 * the confirm button passes to the callback given to ShowCalender. Start sets the static
 * _calendarInstance that date cells use to report clicks, so it must run before any cell is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class CalendarController : MonoBehaviour {
    public Button ButtonConfirm;
    public Button ButtonCancel;

    public GameObject self;

    public string finalDate;


    public DateTime selectedDate;
    public GameObject _calendarPanel;
    public Text _yearNumText; //2020
    public Text _monthNumText; //5

    public string dd;
    public string mm;
    public string yy;

    public GameObject _item;

    public List<GameObject> _dateItems = new List<GameObject>();

    private const int _totalDateNum = 42;

    private DateTime _dateTime;
    public static CalendarController _calendarInstance;

    private Action<DateTime> onConfirm;

    private Action onCancel;

    private Text _target;


    public void ShowCalender(Action<DateTime> _onConfirm, Action _onCancel) {
        onConfirm = _onConfirm;

        onCancel = _onCancel;

        self.SetActive(true);
    }

    private void Start() {
        ButtonConfirm.onClick.AddListener(() => {
            onConfirm(selectedDate);
            self.SetActive(false);
        });

        ButtonCancel.onClick.AddListener(() => {
            onCancel();
            self.SetActive(false);
        });

        _calendarInstance = this;

        // Clones are laid out from the template: column i % 7 at 31 units apart, row i / 7 at 25
        // units down. For example, i = 9 lands at x + 62, y - 25.
        var originalPos = _item.transform.localPosition;

        _dateItems.Clear();

        _dateItems.Add(_item);

        for (var i = 1; i < _totalDateNum; i++) {
            var item = Instantiate(_item);
            item.name = "Item" + (i + 1);
            item.transform.SetParent(_item.transform.parent);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = new Vector3(i % 7 * 31 + originalPos.x, originalPos.y - (i / 7 * 25),
                originalPos.z);
            _dateItems.Add(item);
        }

        _dateTime = DateTime.Now; //2020/5/15 8:34:21
        CreateCalendar();
        _calendarPanel.SetActive(true);
    }

    private void CreateCalendar() {
        // Steps back to day 1 of the month. For example, day 15 goes back 14 days.
        var _firstDayInThisMonth = _dateTime.AddDays(-(_dateTime.Day - 1));
        // GetDays maps Sunday to 0, so weeks start on Sunday. A month starting on Wednesday leaves
        // cells 0 to 2 empty and puts day 1 in cell 3.
        var ThisMonthFirstDayI = GetDays(_firstDayInThisMonth.DayOfWeek);
        var daysShown = 0;

        for (var i = 0; i < _totalDateNum; i++) {
            var _itemText = _dateItems[i].GetComponentInChildren<Text>();

            // Every cell is cleared and hidden first, so days from the previously shown month do
            // not remain.
            _dateItems[i].GetComponentInChildren<Text>().text = string.Empty;

            _dateItems[i].SetActive(false);

            if (i >= ThisMonthFirstDayI) {
                var thatDay = _firstDayInThisMonth.AddDays(daysShown);

                // Placement stops once thatDay rolls into the next month, so the cells after the
                // last day stay hidden.
                if (thatDay.Month == _firstDayInThisMonth.Month) {
                    _dateItems[i].SetActive(true);
                    _itemText.text = (daysShown + 1).ToString();
                    daysShown++;
                    // Only the real current month disables days after today. In every other month
                    // all days stay clickable, and continue skips the re-enable below.
                    if (DateTime.Now.Date.Month == thatDay.Month && DateTime.Now.Date.Year == thatDay.Year)
                        if (daysShown > DateTime.Now.Date.Day) {
                            _dateItems[i].GetComponent<Button>().interactable = false;
                            continue;
                        }

                    _dateItems[i].GetComponent<Button>().interactable = true;
                }
            }
        }

        _yearNumText.text = _dateTime.Year.ToString();
        _monthNumText.text = _dateTime.Month.ToString();
    }

    private int GetDays(DayOfWeek day) {
        switch (day) {
            case DayOfWeek.Monday:
                return 1;
            case DayOfWeek.Tuesday:
                return 2;
            case DayOfWeek.Wednesday:
                return 3;
            case DayOfWeek.Thursday:
                return 4;
            case DayOfWeek.Friday:
                return 5;
            case DayOfWeek.Saturday:
                return 6;
            case DayOfWeek.Sunday:
                return 0;
            default: return 0;
        }
    }


    /// <summary>
    /// The Add calls keep the day in range. For example, 31 becomes 30 in a shorter month, and only
    /// the year and month matter here.
    /// </summary>
    public void YearPrev() {
        _dateTime = _dateTime.AddYears(-1);
        CreateCalendar();
    }

    public void YearNext() {
        _dateTime = _dateTime.AddYears(1);
        CreateCalendar();
    }

    public void MonthPrev() {
        _dateTime = _dateTime.AddMonths(-1);
        CreateCalendar();
    }

    public void MonthNext() {
        _dateTime = _dateTime.AddMonths(1);
        CreateCalendar();
    }


    public void ShowCalendar(Text target) {
        _calendarPanel.SetActive(true);
        _target = target;
        _calendarPanel.transform.position = new Vector3(965, 475, 0);
    }

    /// <summary>
    /// Empty text means a hidden cell, so the click is ignored.
    /// </summary>
    public void OnDateItemClick(string day) {
        if (String.IsNullOrEmpty(day)) {
            Debug.Log("Invalid click");
            return;
        }

        mm = _monthNumText.text;
        yy = _yearNumText.text;

        // The day and month are padded to two digits. For example, day "7" in month "3" gives
        // "<year>-03-07" before parsing.
        if (day.Length == 1)
            dd = "0" + day;
        else
            dd = day;

        if (mm.Length == 1)
            mm = "0" + _monthNumText.text;
        else
            mm = _monthNumText.text;

        finalDate = yy + "-" + mm + "-" + dd;

        selectedDate = DateTime.Parse(finalDate); // "yyyy-mm-dd"
    }
}
