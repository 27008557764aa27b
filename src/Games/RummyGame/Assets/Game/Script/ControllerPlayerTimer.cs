/*
 * Shows a player's turn countdown as a filling image and a rotating star, resuming from the turn
 * time values held on ControllerPlayer. Enabling resets the state. FixedUpdate then advances the
 * used time on each physics step, and when that reaches the turn length it stops and invokes the
 * callback registered through OnTimeStart. That callback must be set before the time runs out.
 */
using ExitGames.Client.Photon;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ControllerPlayerTimer : MonoBehaviour
{
    bool TimerStartEnable = false, IsVibrate = false, IsTimerEnable = false;
    [HideInInspector]
    public Image imgTimeViewer;
    /// <summary>
    /// ElapsedTime is the full turn length in seconds and AnimationTimeStart is the seconds already
    /// used; their ratio drives both the fill and the star angle.
    /// </summary>
    float ElapsedTime, AnimationTime, AnimationTimeStart = 0f, WarningTimeStart;
    public Transform Star;
    Action OnTurnTimeOut = null;
    private void OnEnable()
    {
        AnimationTime = 30;
        if (ControllerPlayer.ElapsedTime == 0)
            ElapsedTime = AnimationTime;
        else
            ElapsedTime = ControllerPlayer.ElapsedTime;

        Star.gameObject.SetActive(true);

        imgTimeViewer = gameObject.GetComponent<Image>();
        imgTimeViewer.color = new Color(255, 255, 255, 255);
        imgTimeViewer.fillAmount = 0;
        // The used time starts at length minus remaining; for example 30 - 12 = 18, so the fill
        // resumes at 0.6. A zero remaining value gives 0.
        AnimationTimeStart = ElapsedTime - (ControllerPlayer.RemainingTimer == 0?ElapsedTime: ControllerPlayer.RemainingTimer);
        TimerStartEnable = true;
        IsTimerEnable = true;
    }

    public void OnTimeStart(Action _OnTurnTimeOut)
    {
        OnTurnTimeOut = _OnTurnTimeOut;
    }

    private void FixedUpdate()
    {

        if (IsTimerEnable)
        {

            if (TimerStartEnable)
            {

                AnimationTimeStart += Time.fixedDeltaTime;
                imgTimeViewer.fillAmount = AnimationTimeStart / ElapsedTime;
                var angle = (AnimationTimeStart / ElapsedTime) * 360f;

                // The negated angle turns the star clockwise in step with the fill.
                Star.transform.localEulerAngles = new Vector3(0, 0, -angle);

                // For 30 seconds the threshold is Math.Round(22.5) = 22, because ties round to
                // even. IsVibrate limits this to once per enable.
                if (Math.Round(AnimationTimeStart) >= Math.Round(ElapsedTime * 75f / 100f) && !IsVibrate)
                {
                    WarningTimeStart = ElapsedTime;
                    IsVibrate = true;
                }
            }
            if (AnimationTimeStart >= ElapsedTime)
            {
                TimerStartEnable = false;
                IsTimerEnable = false;

                if (!TimerStartEnable)
                {
                    // Both flags are cleared first, so the callback fires once per enable.
                    OnTurnTimeOut?.Invoke();
                }
            }
        }


    }

    private void OnDisable()
    {
        Star.gameObject.SetActive(false);
    }
}
