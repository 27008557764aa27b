/*
 * Shows one played-table record as a row: SetPlayedTable copies its fields into the Text labels
 * and sets the game-type icon, and calling it again overwrites the row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One table played in the club during the chosen dates, in the club Data dialog.</summary>
public class PlayedTable : MonoBehaviour
{
    [SerializeField] Text TableName;
    [SerializeField] Text TableType;
    [SerializeField] Text PlayDate;
    [SerializeField] Text PlayTime;
    [SerializeField] Text Chaal;
    [SerializeField] Text RakePercent;
    [SerializeField] Text Rake;
    [SerializeField] Image GameType;

    public void SetPlayedTable(ModelGeneric.TableList table)
    {
        // An empty or null name shows "Unnamed Table"; the other labels take their strings as
        // given, and a null there leaves that label empty.
        TableName.text = string.IsNullOrEmpty(table.TableName) ? "Unnamed Table" : table.TableName;
        TableType.text = table.TableType;
        PlayDate.text = table.PlayDate;
        PlayTime.text = table.PlayTime;
        Chaal.text = "Chaal : " + table.Chaal;
        // For example, RakePercent 5 shows "Rake : 5%", while the Rake label below shows the Rack
        // string unchanged.
        RakePercent.text = "Rake : " + table.RakePercent + "%";
        Rake.text = table.Rack;
        GameType.sprite = Utility.GetGameTypeIcon(table.GameType);
    }
}
