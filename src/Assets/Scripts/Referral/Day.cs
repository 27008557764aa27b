/*
 * Drives one calendar day cell; SetData stores the day and month and picks the text colour and
 * clickability (white for a normal day, yellow for today, gray and not clickable for an inactive
 * day, hidden when objects are disabled), and the SetIsSelected setter recolours the text when
 * selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Day : MonoBehaviour
{
    public Text TxtDay;
    private bool _IsSelected = false;
    public GameObject SelectedItem;

    [HideInInspector]
    public int _day;
    [HideInInspector]
    public int _Month;
    [HideInInspector]
    public bool IsToday = false;

    public bool IsSelected { get { return _IsSelected; } }
    /// <summary>
    /// Selecting turns the text green without showing SelectedItem; deselecting hides SelectedItem
    /// and restores yellow for today or white otherwise.
    /// </summary>
    public bool SetIsSelected
    {
        set
        {
            _IsSelected = value;
            if (_IsSelected)
            {
                SetColorOnSelectedDay(Color.green);
            }
            else if (IsToday)
            {
                SetAsSelected(false, Color.yellow);
            }
            else
            {
                SetAsSelected(false, Color.white);
            }
        }
    }

    public void SetData(int DayValue, int MonthValue, bool IsToday, bool IsEnableObjects = true, bool IsActiveDay = true)
    {
        _day = DayValue;
        _Month = MonthValue;
        
        if (IsEnableObjects)
        {
            TxtDay.enabled = true;
            if (IsActiveDay)
            {
                this.gameObject.GetComponent<Button>().interactable = true;
                if (IsToday)
                {
                    // The parameter shadows the field, so this. is needed to write the field that
                    // the deselect path reads to restore yellow.
                    this.IsToday = IsToday;
                    TxtDay.text = _day.ToString();
                    TxtDay.color = Color.yellow;
                }
                else
                {
                    TxtDay.text = _day.ToString();
                    TxtDay.color = Color.white;
                }
            }
            else
            {
                this.gameObject.GetComponent<Button>().interactable = false;
                TxtDay.text = _day.ToString();
                TxtDay.color = Color.gray;
            }
        }
        else
        {
            // Hidden cells show neither the number nor the selection marker, though _day and
            // _Month are still stored above.
            TxtDay.enabled = false;
            SelectedItem.SetActive(false);
        }
          
    }

    public void SetAsSelected(bool IsSeleted, Color color)
    {
        SelectedItem.SetActive(IsSeleted);
        TxtDay.color = color;
    }

    public void SetColorOnSelectedDay(Color color)
    {
        TxtDay.color = color;
    }
}
