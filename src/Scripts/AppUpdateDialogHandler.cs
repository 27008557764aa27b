/*
 * Shows an update prompt. InitDialog stores both callbacks, sets the message, hides Later when the
 * update is forced, and shows the dialog. Either button hides the dialog before running its
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Tells that a newer version of the app is out: update now, or later when not forced.</summary>
public class AppUpdateDialogHandler : MonoBehaviour
{
    public Text TxtMessage;
    public Button BtnUpdate, BtnLater;

    Action onLater, onUpdate;

    void Awake()
    {
        BtnLater.onClick.AddListener(delegate ()
        {
            gameObject.SetActive(false);
            // The callbacks are called without a null check, so InitDialog must be given non-null
            // actions.
            onLater();
        });
        BtnUpdate.onClick.AddListener(delegate ()
        {
            gameObject.SetActive(false);
            onUpdate();
        });
        // If the object starts active, Awake runs before any InitDialog and hides it. If
        // InitDialog activates it first, Awake runs inside SetActive(true) after the callbacks are
        // set, so the dialog stays visible.
        if (onUpdate == null)
            gameObject.SetActive(false);
    }

    public void InitDialog(string message, bool isForceFully, Action onLater, Action onUpdate)
    {
        this.onLater = onLater;
        this.onUpdate = onUpdate;
        TxtMessage.text = message;
        BtnLater.gameObject.SetActive(!isForceFully);
        gameObject.SetActive(true);
    }
}
