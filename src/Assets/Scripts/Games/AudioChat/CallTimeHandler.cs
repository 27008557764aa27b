/*
 * Runs a call countdown two ways at once: a coroutine rewrites the HH:MM:SS text once per second,
 * while FixedUpdate drains the attached Image's fill and fires the timeout callback.
 * OnStartCallTime must run first, because it sets the shared timing fields and restarts the
 * coroutine.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CallTimeHandler : MonoBehaviour
{
    float AnimationTimeFrame;
    float TotalActionTime;

    [HideInInspector]
    public bool IsActiveTimer;

    bool IsStartWarnTime;

    [SerializeField]
    private TMP_Text TxtTimer;

    Action OnTimeOut;

    Coroutine coroutineCallTime;

    public void OnStartCallTime(Action _OnTimeOut, float _ActionTime, float _RemainingTime)
    {
        OnTimeOut = _OnTimeOut;
        TotalActionTime = _ActionTime;
        // This is the elapsed time so far. With 30 action and 10 remaining it starts at 20, so the
        // fill drops to about 0.33 on the first physics step.
        AnimationTimeFrame = _ActionTime - _RemainingTime;
        gameObject.GetComponent<Image>().fillAmount = 1;
        IsActiveTimer = true;
        IsStartWarnTime = false;

        if (coroutineCallTime != null)
        {
            StopCoroutine(coroutineCallTime);
        }

        coroutineCallTime = StartCoroutine(SetCallTime(_RemainingTime));
    }

    IEnumerator SetCallTime(double totalSeconds)
    {

        TimeSpan timespan = new TimeSpan();

        while (totalSeconds > 0)
        {

            timespan = TimeSpan.FromSeconds(totalSeconds);

            string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}",
               timespan.Hours,
               timespan.Minutes,
               timespan.Seconds);

            TxtTimer.text = timeText;

            yield return new WaitForSeconds(1f);

            // The countdown steps by whole seconds, so 2.5 shows 00:00:02, 00:00:01 and 00:00:00,
            // then reaches -0.5 and the loop ends.
            totalSeconds--;
        }
        if (totalSeconds <= 0)
        {
            TxtTimer.text = "00:00:00";
        }
    }
    void FixedUpdate()
    {
        if (IsActiveTimer)
        {
            AnimationTimeFrame += Time.fixedDeltaTime;

            gameObject.GetComponent<Image>().fillAmount = 1 - (AnimationTimeFrame / TotalActionTime);

            if (AnimationTimeFrame >= TotalActionTime)
            {
                OnTimeOut.Invoke();
                // Cleared after the callback so the timeout fires only once per start.
                IsActiveTimer = false;
            }
        }
    }


}
