/*
 * Fills one daily report row from a CareerReportData record: the date, the time, the table name,
 * the play length in whole hours, the config and a colored winning amount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;

public class DailyReportItemHandler : MonoBehaviour
{


    #region PUBLIC_VARIABLES

    #endregion

    #region SERIALIZED_PRIVATE_VARIABLES

    [SerializeField]
    private Text txtDate;
    [SerializeField]
    private Text txtTime;
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Text txtTimeLine;
    [SerializeField]
    private Text txtConfig;
    [SerializeField]
    private Text txtWining;

    #endregion

    #region PRIVATE_VARIABLES

    #endregion

    #region UNITY_CALLBACKS

    #endregion
    #region PUBLIC_FUNCTIONS

    public void SetData(CareerReportData data)
    {
        txtDate.text = data.GameDate;
        txtTime.text = data.GameTime;
        txtName.text = (data.TableName==null) ? "Unnamed Table" : data.TableName ;
        // Only the part of TimeLine before the first '.' is read as seconds, so "9000.5" gives
        // 9000 s, which is 2.5 hours; the invariant culture keeps '.' as the decimal mark that the
        // next line splits on.
        string hours = TimeSpan.FromSeconds(double.Parse(data.TimeLine.Split('.')[0])).TotalHours.ToString(System.Globalization.CultureInfo.InvariantCulture);
        txtTimeLine.text = hours.Split('.')[0] + "h";
        txtConfig.text = data.TableConfig;
        // A positive winning gets a "+" prefix and yellow; zero or a negative amount is shown in
        // red.
        txtWining.text = (data.Winning > 0) ? ("+" + data.Winning).Colored(Colors.yellow) : data.Winning.ToString().Colored(Colors.red);
    }

    #endregion
    #region PRIVATE_FUNCTIONS

    #endregion
    #region DELEGATE_CALLBACKS

    #endregion
    #region EVENT_HANDLERS

    #endregion

}
