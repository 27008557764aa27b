/*
 * Forwards a clicked date cell's visible day text to the shared calendar controller.
 */
using UnityEngine;
using UnityEngine.UI;
public class CalendarDateItem : MonoBehaviour {
    public void OnDateItemClick() {
        CalendarController._calendarInstance.OnDateItemClick(
            gameObject.GetComponentInChildren<Text>().text); 
    }
}
