/*
 * Wraps a date panel. ShowCalender stores the confirm and cancel callbacks and shows the panel.
 * Confirm sends whatever text finalDateText currently shows, and either button hides the panel.
 * The callbacks must be set before a button is pressed, and Start must have added the listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.CompilerServices;

public class CalendarScript : MonoBehaviour {
    public Button ButtonConfirm;
    public Button ButtonCancel;

    public GameObject self;
    public string finalDate;
    public Text finalDateText;

    private Action<string> onConfirm;

    private Action onCancel;


    public void ShowCalender(Action<string> _onConfirm, Action _onCancel) {
        onConfirm = _onConfirm;

        onCancel = _onCancel;

        self.SetActive(true);
    }


    private void Start() {
        finalDate = finalDateText.text;
        ButtonConfirm.onClick.AddListener(() => {
            finalDate = finalDateText.text;
            onConfirm(finalDate);
            self.SetActive(false);
        });

        ButtonCancel.onClick.AddListener(() => {
            onCancel();
            self.SetActive(false);
        });
    }
}
