/*
 * Shows a free-seat offer, with the table name when there is one, and counts the server's wait
 * time down per second. Accept or Decline goes to the action given to Show. Hide stops the
 * countdown and clears both actions, so at most one runs and a lapsed offer runs neither. A new
 * Show restarts the countdown from the new time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a waiting player the seat that has come free: take it or decline it before the time the
/// server gives runs out.
/// </summary>
public class TakeSitNotificationHandler : MonoBehaviour
{
    public Text TxtMessage;
    public Text TxtTimer;
    public Button BtnAccept;
    public Button BtnDecline;

    Action onAccept, onDecline;
    bool isShown;
    Coroutine coWaitTimer;

    void Awake()
    {
        BtnAccept.onClick.AddListener(() =>
        {
            Action action = onAccept;
            Hide();
            if (action != null)
            {
                action();
            }
        });
        BtnDecline.onClick.AddListener(() =>
        {
            Action action = onDecline;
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

    public void Show(ModelGeneric.TakeSeatInfoModel takeSeatData, Action onAccept, Action onDecline)
    {
        this.onAccept = onAccept;
        this.onDecline = onDecline;
        isShown = true;
        // A null or empty TableConfig gives the message without a table name.
        if (string.IsNullOrEmpty(takeSeatData.TableConfig))
        {
            TxtMessage.text = "A seat is free now. Do you want to take it?";
        }
        else
        {
            TxtMessage.text = "A seat is free now at table " + takeSeatData.TableConfig + ". Do you want to take it?";
        }
        gameObject.SetActive(true);
        // The countdown of an earlier offer is stopped, so an old timer cannot hide the new offer
        // early.
        if (coWaitTimer != null)
        {
            StopCoroutine(coWaitTimer);
        }
        coWaitTimer = StartCoroutine(StartWaitTime(takeSeatData.WaitTime));
    }

    public void Hide()
    {
        isShown = false;
        onAccept = null;
        onDecline = null;
        if (coWaitTimer != null)
        {
            StopCoroutine(coWaitTimer);
            coWaitTimer = null;
        }
        gameObject.SetActive(false);
    }

    /// <summary>The offer lapses when the time is up: the server then offers the seat to the next player.</summary>
    IEnumerator StartWaitTime(int time)
    {
        // With zero or negative time the timer text is hidden and the offer stays until a button
        // is pressed.
        TxtTimer.gameObject.SetActive(time > 0);
        if (time <= 0)
        {
            yield break;
        }
        while (time > 0)
        {
            // With a time of 3 it shows 3s, 2s and 1s, then hides the offer after the third
            // second.
            TxtTimer.text = time + "s";
            yield return new WaitForSeconds(1f);
            time--;
        }
        Hide();
    }
}
