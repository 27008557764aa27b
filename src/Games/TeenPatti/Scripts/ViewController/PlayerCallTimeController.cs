/*
 * Drives a circular turn timer. OnStartActionTime arms it with warning and timeout callbacks, and
 * FixedUpdate advances the elapsed time each physics step, filling ImgTimeLayer and turning Star
 * clockwise through one full turn over the action time. The warning fires once near 75 percent,
 * and the timeout fires once at the end and stops the timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCallTimeController : MonoBehaviour
{
    #region Variable Referneces
    [SerializeField] private GameObject Star;
    [SerializeField] private Image ImgTimeLayer;
    private float AnimationTimeFrame;
    private float TotalActionTime;
    [HideInInspector] public bool IsActiveTimer;
    private bool IsStartWarnTime;
    private Action OnWarning;
    private Action OnTimeOut;
    #endregion

    #region Methods - Unity_OnCallBack
    private void OnEnable()
    {
        // Every enable restarts a 30 second timer with 10 seconds already elapsed and callbacks
        // that only log.
        OnStartActionTime(() =>
        {
            Debug.Log("Warning...");
        }, () =>
        {
            Debug.Log("TimeOut...");
        }, 30, 10);

    }
    #endregion

    #region Methods - Minor
    public void OnStartActionTime(Action _OnWarning, Action _OnTimeOut, float _ActionTime, float _ElapsedTime)
    {
        OnWarning = _OnWarning;
        OnTimeOut = _OnTimeOut;
        TotalActionTime = _ActionTime;
        // Both branches work out to _ElapsedTime; for 30 and 10 the timer starts at 10, so the
        // first step fills about a third.
        AnimationTimeFrame = _ActionTime - (_ElapsedTime == 0 ? _ActionTime : _ActionTime - _ElapsedTime);
        TotalActionTime = _ActionTime;
        ImgTimeLayer.fillAmount = 0;
        Star.SetActive(true);
        IsActiveTimer = true;
        IsStartWarnTime = false;
    }
    void FixedUpdate()
    {
        if (IsActiveTimer)
        {
            AnimationTimeFrame = AnimationTimeFrame + Time.fixedDeltaTime;
            ImgTimeLayer.fillAmount = AnimationTimeFrame / TotalActionTime;
            float TimeValue = (AnimationTimeFrame / TotalActionTime) * 360f;
            Star.transform.localEulerAngles = new Vector3(0f, 0f, -TimeValue);
            // For 30 seconds the threshold rounds 22.5 to 22 (half to even), so the warning fires
            // once the rounded elapsed time reaches 22.
            if (System.Math.Round(AnimationTimeFrame, 0) >= System.Math.Round(TotalActionTime * 75f / 100f) && !IsStartWarnTime)
            {
                OnWarning();
                IsStartWarnTime = true;
            }
            if (AnimationTimeFrame >= TotalActionTime)
            {
                OnTimeOut();
                IsActiveTimer = false;
            }

        }
    }
    #endregion
}
