/*
 * Shows an agent's rake, winnings and member count in a dialog. InitDialog stores the club and
 * agent ids and asks ControllerLobby for the data. The reply comes back through the OnGetAgentData
 * event, which is subscribed only while this object is enabled, and SetData writes each value into
 * its text field. The members button opens a second dialog with the same stored ids.
 */
using UnityEngine;
using UnityEngine.UI;
using Requests;
using SimpleJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class AgentDataHandler : MonoBehaviour
{
    [Header("Dialog Properties")]
    [SerializeField]
    Text txtTotalRake;
    [SerializeField]
    Text txtLastWeekRake;
    [SerializeField]
    Text txtThisWeekRake;
    [SerializeField]
    Text txtTotalWinning;
    [SerializeField]
    Text txtLastWeekWinning;
    [SerializeField]
    Text txtThisWeekWinning;
    [SerializeField]
    Text txtMemberCount;

    [SerializeField]
    Button BtnClose;
    [SerializeField]
    Button BtnMembers;
    [SerializeField]
    GameObject DialogAgentMembers;

    /// <summary>
    /// Set by InitDialog and reused by the members button; they stay null if that button is pressed
    /// before InitDialog runs.
    /// </summary>
    string _AgentId;
    string _ClubId;

    private void OnEnable()
    {
        BtnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        BtnMembers.onClick.AddListener(() =>
        {
            DialogAgentMembers.SetActive(true);
            DialogAgentMembers.GetComponent<AgentMemberHandler>().InitDialog(_ClubId, _AgentId);
        });

        ControllerLobby.instance.OnGetAgentData += OnGetAgentData;
    }
    private void OnDisable()
    {
        // Clears the listeners added in OnEnable, so repeated enable and disable cycles do not
        // stack duplicate handlers.
        BtnClose.onClick.RemoveAllListeners();
        BtnMembers.onClick.RemoveAllListeners();
        ControllerLobby.instance.OnGetAgentData -= OnGetAgentData;
    }


    public void InitDialog(string ClubId, string AgentId)
    {
        _AgentId = AgentId;
        _ClubId = ClubId;
        ControllerLobby.instance.GetAgentRakeData(_ClubId, _AgentId);
    }

    void OnGetAgentData(ModelGeneric.AgentDataModel data)
    {
        SetData(data);
    }

    void SetData(ModelGeneric.AgentDataModel data)
    {
        txtTotalRake.text = data.TotalRake.ToString();
        txtLastWeekRake.text = data.LastWeekRake.ToString();
        txtThisWeekRake.text = data.ThisWeekRake.ToString();
        txtTotalWinning.text = data.TotalWin.ToString();
        txtLastWeekWinning.text = data.LastWeekWin.ToString();
        txtThisWeekWinning.text = data.ThisWeekWin.ToString();
        txtMemberCount.text = data.TotalMember.ToString();
    }
}
