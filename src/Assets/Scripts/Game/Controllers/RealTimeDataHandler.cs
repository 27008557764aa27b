/*
 * Counts the club table's remaining time down once per second on TxtTimer, starting from the
 * server's TimeLine seconds. Each SetTimer call stops the running count and starts a new one. A
 * missing or unparsable value counts as zero.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The club table's remaining time on the real-time results panel, counting down from what the
/// server gives (seconds, in TimeLine).
/// </summary>
public class RealTimeDataHandler : MonoBehaviour
{
    public static RealTimeDataHandler instance;

    public Text TxtTimer;

    Coroutine coTableTimer;

    void Awake()
    {
        instance = this;
    }

    public void SetTimer(ModelGeneric.ModelRealTime realTimeData)
    {
        double totalSeconds;
        // Parsing uses the invariant culture, so "3600.5" reads the same on any device locale; it
        // is floored to 3600 before counting.
        if (realTimeData == null || !double.TryParse(realTimeData.TimeLine, NumberStyles.Float, CultureInfo.InvariantCulture, out totalSeconds))
        {
            totalSeconds = 0;
        }
        if (coTableTimer != null)
        {
            StopCoroutine(coTableTimer);
            coTableTimer = null;
        }
        // A coroutine cannot start on an inactive object, so in that case the time is written once
        // and does not count down.
        if (gameObject.activeInHierarchy)
        {
            coTableTimer = StartCoroutine(SetTableTime(Math.Floor(totalSeconds)));
        }
        else
        {
            TxtTimer.text = FormatTime(totalSeconds);
        }
    }

    IEnumerator SetTableTime(double totalSeconds)
    {
        while (totalSeconds > 0)
        {
            TxtTimer.text = FormatTime(totalSeconds);
            yield return new WaitForSeconds(1f);
            totalSeconds--;
        }
        TxtTimer.text = "00:00:00";
    }

    private string FormatTime(double totalSeconds)
    {
        TimeSpan timespan = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(totalSeconds)));
        // TotalHours keeps hours past a day, so 90061 seconds shows as 25:01:01; a negative time
        // is clamped to 00:00:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)timespan.TotalHours, timespan.Minutes, timespan.Seconds);
    }
}
