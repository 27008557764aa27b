/*
 * Shows the full-table offer with the server's waiting count and hides Join when the player
 * already waits. Each button's click goes to the action given to Show. Hide clears both actions,
 * so one click runs at most one of them, once. isShown keeps Awake, which can first run when Show
 * activates the object, from hiding the dialog again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offered when the table is full: join its waiting list, or leave it. The server tells whether the
/// player already waits and how many players wait.
/// </summary>
public class JoinWaitingListHandler : MonoBehaviour
{
    public Text TxtMessage;
    public Text TxtWaitingCount;
    public Button BtnJoin;
    public Button BtnCancel;

    Action onJoin, onCancel;
    bool isShown;

    void Awake()
    {
        BtnJoin.onClick.AddListener(() =>
        {
            // The action is copied before Hide clears it and runs after the dialog is closed, so
            // it may safely call Show again.
            Action action = onJoin;
            Hide();
            if (action != null)
            {
                action();
            }
        });
        BtnCancel.onClick.AddListener(() =>
        {
            Action action = onCancel;
            Hide();
            if (action != null)
            {
                action();
            }
        });
        if (!isShown)
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(ModelGeneric.JoinWaitingModel waitingData, Action onJoin, Action onCancel)
    {
        this.onJoin = onJoin;
        this.onCancel = onCancel;
        isShown = true;
        if (waitingData.IsWaiting)
        {
            TxtMessage.text = "You are in the waiting list. You will be offered the next free seat.";
        }
        else
        {
            TxtMessage.text = "The table is full. Join the waiting list to get the next free seat?";
        }
        TxtWaitingCount.text = "Waiting : " + waitingData.Count;
        // A player already waiting only gets Cancel. For example, IsWaiting true with Count 3
        // shows the waiting message and "Waiting : 3" without a Join button.
        BtnJoin.gameObject.SetActive(!waitingData.IsWaiting);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        isShown = false;
        onJoin = null;
        onCancel = null;
        gameObject.SetActive(false);
    }
}
