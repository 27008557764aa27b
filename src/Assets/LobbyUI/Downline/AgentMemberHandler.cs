/*
 * Shows the members under one agent in a searchable list ordered by a chosen filter. InitDialog
 * stores the ids and asks ControllerLobby for the members. The reply comes back through
 * OnGetAgentMembers, which is subscribed in OnEnable and resets the filter to Rake. Each filter
 * change recolours the toggles, closes the dropdown and rebuilds the rows through SetData, which
 * then reapplies the current search text, so a typed search survives a rebuild.
 */
using ModelGeneric;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static ControllerLobby;
using System.Collections.Generic;

public class AgentMemberHandler : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField] private Button BtnClose;

    [Header("InputField")]
    [SerializeField] private InputField TxtSearchMember;

    [Header("MemberItem")]
    [SerializeField] private GameObject goMemberItem;
    [SerializeField] private Transform goMemberItemParent;

    [Header("Filter Component")]
    [SerializeField] private Text TxtTotalMember;
    [SerializeField] private Button BtnFilter;
    [SerializeField] private Text txtFilterText;
    [SerializeField] private GameObject panelFilter;
    [SerializeField] private Sprite ImgOpenFilter;
    [SerializeField] private Sprite ImgCloseFilter;
    [SerializeField] private Image ImgFilterDialog;
    [SerializeField] private Toggle BtnRake;
    [SerializeField] private Toggle BtnWinning;
    [SerializeField] private Toggle BtnHand;

    string _ClubId;
    string _AgentId;

    /// <summary>
    /// Last member list received; it stays null until the first reply.
    /// </summary>
    List<ClubMemberList> AgentMembers;
    List<Member> AgentMembersList = new List<Member>();

    Filter filterOn;

    #region DIALOG PANEL

    private void OnEnable()
    {
        TxtSearchMember.text = string.Empty;

        // Closing only hides the dialog, and OnDisable then removes the listeners.
        BtnClose.onClick.AddListener(() => { gameObject.SetActive(false); });
        BtnFilter.onClick.AddListener(() => { OpenFilterDialog(); });
        ControllerLobby.instance.OnGetAgentMembers += OnGetAgentMembers;
        TxtSearchMember.onValueChange.AddListener((a) => { SearchMember(TxtSearchMember.text, AgentMembersList); });
        BtnRake.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Rake); });
        BtnWinning.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Winning); });
        BtnHand.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Hand); });
    }

    private void OnDisable()
    {
        BtnClose.onClick.RemoveAllListeners();
        BtnFilter.onClick.RemoveAllListeners();
        ControllerLobby.instance.OnGetAgentMembers -= OnGetAgentMembers;
        TxtSearchMember.onValueChange.RemoveAllListeners();

        BtnRake.onValueChanged.RemoveAllListeners();
        BtnWinning.onValueChanged.RemoveAllListeners();
        BtnHand.onValueChanged.RemoveAllListeners();
    }

    /// <summary>
    /// The dialog should be active when this runs, because the reply is only handled through the
    /// OnEnable subscription.
    /// </summary>
    public void InitDialog(string ClubId, string AgentId)
    {
        _ClubId = ClubId;
        _AgentId = AgentId;

        ControllerLobby.instance.GetAgentMember(_ClubId, _AgentId);
    }

    /// <summary>
    /// Each new reply resets the filter to Rake, whatever was chosen before.
    /// </summary>
    public void OnGetAgentMembers(List<ClubMemberList> data)
    {
        AgentMembers = data;
        SetFilterPanel(Filter.Rake);
    }

    /// <summary>
    /// Toggles the filter dropdown; the icon shows ImgOpenFilter while it is open and
    /// ImgCloseFilter while it is closed.
    /// </summary>
    private void OpenFilterDialog()
    {
        if (panelFilter.activeSelf)
        {
            panelFilter.SetActive(false);
            ImgFilterDialog.sprite = ImgCloseFilter;
        }
        else
        {
            panelFilter.SetActive(true);
            ImgFilterDialog.sprite = ImgOpenFilter;
        }
    }

    private void SetFilterPanel(Filter _filterOn)
    {
        txtFilterText.text = System.Enum.GetName(typeof(Filter), _filterOn);
        filterOn = _filterOn;

        switch (filterOn)
        {
            case Filter.Rake:
                BtnWinning.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnHand.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnRake.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                break;
            case Filter.Winning:
                BtnRake.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnHand.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnWinning.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                break;
            case Filter.Hand:
                BtnRake.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnWinning.transform.GetChild(1).GetComponent<Text>().color = Color.white;
                BtnHand.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                break;
        }

        // The dropdown closes after each pick.
        ImgFilterDialog.sprite = ImgCloseFilter;
        panelFilter.SetActive(false);

        SetData(filterOn);
    }

    #endregion

    private void ClearData()
    {
        foreach (Member item in AgentMembersList)
        {
            Destroy(item._gameObject);
        }

        AgentMembersList.Clear();
    }

    /// <summary>
    /// Rows are cleared first, so with null data the list stays empty and the count label is left
    /// unchanged.
    /// </summary>
    public void SetData(Filter filterOn)
    {
        ClearData();
        if (AgentMembers == null) return;

        // The count covers all members, not only those left visible by a search.
        TxtTotalMember.text = "Member : " + AgentMembers.Count;

        foreach (ClubMemberList item in AgentMembers)
        {
            GameObject go = Instantiate(goMemberItem);
            go.transform.SetParent(goMemberItemParent, false);
            go.SetActive(true);
            // _UserId comes from NewUserId, so the search can match ids as well as names.
            AgentMembersList.Add(new Member() { _gameObject = go, _Name = item.PlayerName, _UserId = item.NewUserId });
            go.GetComponent<MemberItemHandler>().SetData(item, filterOn);
        }
        // Reapplies the typed search to the new rows.
        SearchMember(TxtSearchMember.text, AgentMembersList);
    }

    #region SEARCH FILTER

    public void SearchMember(string SearchText, List<Member> DataList)
    {
        if (string.IsNullOrEmpty(SearchText))
        {
            foreach (Member item in DataList)//SHOW ALL
            {
                item._gameObject.SetActive(true);
            }
        }
        else
        {
            // A row matches if its name or its user id starts with the text, ignoring case. For
            // example, "12" matches a user id "1234" even when the name does not match.
            if (DataList.Where(x => x._Name.ToLower().StartsWith(SearchText.ToLower()) || x._UserId.ToLower().StartsWith(SearchText.ToLower())).Count() > 0)
            {
                foreach (Member item in DataList)
                {
                    if (item._Name.ToLower().StartsWith(SearchText.ToLower()) || item._UserId.ToLower().StartsWith(SearchText.ToLower()))
                    {
                        item._gameObject.SetActive(true);
                    }
                    else
                    {
                        item._gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // When nothing matches, every row is hidden and a "No data found!" toast is shown.
                foreach (Member item in DataList)
                {
                    item._gameObject.SetActive(false);
                }
                 
                MessageToast.instance.ShowMessage("No data found!");
            }
        }
    }

    #endregion
}

/// <summary>
/// Pairs a row object with the strings that the searches compare. The downline dialog's rows leave
/// _UserId unset and are searched by name only.
/// </summary>
public class Member
{
    public GameObject _gameObject;
    public string _Name;
    public string _UserId;
    public ClubMemberList data;
}
