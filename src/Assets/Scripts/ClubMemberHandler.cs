/*
 * Drives a club's member screen: it asks ControllerLobby for the member or pending-member list,
 * rebuilds one UI row per entry from a template when the lobby events deliver data, and lets the
 * user sort and search those rows. Users whose club member type is OWNER or MANAGER get the admin
 * container and filter panel, and everyone else gets the agent versions; each method repeats that
 * role check to pick its widgets. CML holds the current member data in display order, and
 * dataMemberList holds the matching rows, so re-sorting, deleting or changing a member's type all
 * rebuild the whole list from CML. Event handlers are attached in OnEnable and detached in
 * OnDisable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ClubMemberHandler : MonoBehaviour
{
    [SerializeField] private InputField MemberSearch;
    [SerializeField] private InputField NewMemberSearch;
    /// <summary>
    /// Templates for rows: each data row is a clone placed under the template's own parent and then
    /// activated explicitly, so the templates themselves can stay inactive.
    /// </summary>
    [SerializeField] private Transform MemberItem, NewMemberItem;
    [SerializeField] private Transform MemberItemContainer;
    [SerializeField] private Transform AgentMemberItem;
    [SerializeField] private Transform NewMemberItemContainer;
    [SerializeField] private Transform MemberButton, NewMemberButton;
    [SerializeField] private Transform NotificationIcon;
    [SerializeField] private GameObject AgentMemberContainer, AdminMemberContainer;
    [SerializeField] private Sprite RedSprite, BlackSprite;
    [SerializeField] private Text TotalMember;
    [SerializeField] private Text AgentTotalMember;
    [SerializeField] private Text txtNoDataFound;

    #region "Admin Filter Component"
    // Admin Panel Filter Properties
    [Header("Admin Filter Component")]
    [SerializeField] private Button FilterButton;
    [SerializeField] private Text FilterOutPut;
    [SerializeField] private Transform FilterObjects;
    [SerializeField] private Sprite OpenFilter, CloseFilter;
    [SerializeField] private Toggle Rake, Winner, Hands;
    #endregion

    #region "Agent Filter Component"
    // Agent Panel Filter Properties
    [Header("Agent Filter Component")]
    [SerializeField] private Button AgentFilterButton;
    [SerializeField] private Text AgentFilterOutPut;
    [SerializeField] private Transform AgentFilterObjects;
    [SerializeField] private Sprite AgentOpenFilter, AgentCloseFilter;
    [SerializeField] private Toggle AgentRake, AgentWinner, AgentHands;
    #endregion

    public string clubid;
    [SerializeField]
    private InputField txtSearchMemberAdmin,txtSearchMemberAgent;

    /// <summary>
    /// One entry per instantiated current-member row, holding its GameObject plus the name and
    /// NewUserId that SearchMember matches against; ClearInstantiatedMember empties it before every
    /// rebuild.
    /// </summary>
    private List<Member> dataMemberList = new List<Member>();
    // Filter Member By
    private enum filtertype
    {
        Rake,Winnings,hands
    }

    

    /// <summary>
    /// Selected sort key. FilterValue reads it for each row, so it also decides which figure a row
    /// displays; OnEnable and InitDialog reset it to Rake.
    /// </summary>
    private filtertype _filtertype;
    /// <summary>
    /// Member data in the exact order rows are shown. FilterValue indexes it by row position, so it
    /// must be replaced before rows are built from it.
    /// </summary>
    private List<ModelGeneric.ClubMemberList> CML = new List<ModelGeneric.ClubMemberList>();
    private List<ModelGeneric.ClubNewMemberList> CNML = new List<ModelGeneric.ClubNewMemberList>();
    /// <summary>
    /// Rows for pending members, kept apart from dataMemberList so each tab can be cleared without
    /// touching the other.
    /// </summary>
    private List<Member> objNewMemberList = new List<Member>();

    void OnEnable()
    {
        // Subscribed on every enable; OnDisable removes the same handlers, otherwise a re-enabled
        // dialog would handle each event twice.
        ControllerLobby.instance.ClubMemberevent += HandleCLubMember;
        ControllerLobby.instance.ClubNewMemberevent += HandleCLubNewMember;
        ClubMemberDetails.ClubMemberDeletedevent += RefreshListAfterMemberDeleted;
        ClubMemberDetails.ClubMemberChangeAuthEvent += ChangePlayerType;

        // Owner or manager selects the admin layout; both branches also force the Rake toggle on
        // and reset the sort key to Rake.
        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            AdminMemberContainer.SetActive(true);
            AgentMemberContainer.SetActive(false);
            Rake.GetComponent<Toggle>().isOn = true;
            _filtertype = filtertype.Rake;
        }
        else
        {
            AdminMemberContainer.SetActive(false);
            AgentMemberContainer.SetActive(true);
            AgentRake.GetComponent<Toggle>().isOn = true;
            _filtertype = filtertype.Rake;
        }

        // The delegates read dataMemberList when they run, so they search whatever rows the latest
        // rebuild produced. Only current-member rows are searched, never the pending-member rows.
        txtSearchMemberAdmin.onValueChange.AddListener(delegate { SearchMember(txtSearchMemberAdmin.text, dataMemberList); });
        txtSearchMemberAgent.onValueChange.AddListener(delegate { SearchMember(txtSearchMemberAgent.text, dataMemberList); });
    }

    /// <summary>
    /// Chooses which tab opens. When true, it shows the notification icon and opens the new-member
    /// tab; when false, it opens the member tab and collapses the admin filter panel. After that it
    /// sets up the role-specific container.
    /// </summary>
    public void InitDialog(bool IsNewMemberEnable)
    {
        if (IsNewMemberEnable)
        {
            AgentFilterButton.GetComponent<Image>().sprite = OpenFilter;
            AgentFilterObjects.gameObject.SetActive(false);
            NotificationIcon.gameObject.SetActive(true);
            OnClickNewMember();
        }
        else
        {
            NotificationIcon.gameObject.SetActive(false);
            OnClickMember();
            FilterButton.GetComponent<Image>().sprite = OpenFilter;
            FilterObjects.gameObject.SetActive(false);
        }

        // Role here comes from ControllerLobby.SelectedClubMemberType, while the other methods
        // check Club.instance._BCL.MemberType.
        if (ControllerLobby.SelectedClubMemberType == (int)MemberType.OWNER || ControllerLobby.SelectedClubMemberType == (int)MemberType.MANAGER)
        {
            AdminMemberContainer.SetActive(true);
            AgentMemberContainer.SetActive(false);
            Rake.GetComponent<Toggle>().isOn = true;
            _filtertype = filtertype.Rake;
        }
        else
        {
            AdminMemberContainer.SetActive(false);
            AgentMemberContainer.SetActive(true);
            AgentRake.GetComponent<Toggle>().isOn = true;
            _filtertype = filtertype.Rake;
            AgentFilterButton.GetComponent<Image>().sprite = AgentOpenFilter;
            AgentFilterObjects.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the type in place on the first CML entry whose UserID matches. It then redraws from
    /// CML through the overload that does not re-sort, so the current filter order is kept.
    /// </summary>
    private void ChangePlayerType(int mberID, int playerType)
    {
        Debug.Log("ChangePlayerType  mberID : " + mberID + " , playerType : " + playerType);
        ModelGeneric.ClubMemberList cm = CML.Where(x => x.UserID == mberID).FirstOrDefault();
        cm.membertype = playerType;
        HandleCLubMember(CML, true);
    }

    private void RefreshListAfterMemberDeleted(int mberID)
    {
        // Removes only the first entry with that UserID. If none matches, FirstOrDefault gives
        // null, List.Remove finds nothing to remove, and the unchanged list is simply redrawn.
        CML.Remove(CML.Where(x => x.UserID == mberID).FirstOrDefault());
        HandleCLubMember(CML, true);
    }

    void OnDisable()
    {
        ControllerLobby.instance.ClubMemberevent -= HandleCLubMember;
        ControllerLobby.instance.ClubNewMemberevent -= HandleCLubNewMember;
        ClubMemberDetails.ClubMemberDeletedevent -= RefreshListAfterMemberDeleted;
        ClubMemberDetails.ClubMemberChangeAuthEvent -= ChangePlayerType;

        // RemoveAllListeners drops every listener added from code on these fields, not only the
        // two added in OnEnable.
        txtSearchMemberAdmin.onValueChange.RemoveAllListeners();
        txtSearchMemberAgent.onValueChange.RemoveAllListeners();
    }

    /// <summary>
    /// Destroys each current-member row and forgets it. It is called before every rebuild so that
    /// old rows don't accumulate under the template's parent.
    /// </summary>
    public void ClearInstantiatedMember()
    {
        foreach (Member _m in dataMemberList)
        {
            Destroy(_m._gameObject);
        }
        dataMemberList.Clear();
    }

    /// <summary>
    /// Sorts the incoming list by membertype ascending into a new list before building rows, so
    /// unlike the two-argument overload it discards the caller's order.
    /// </summary>
    private void HandleCLubMember(List<ModelGeneric.ClubMemberList> cML)
    {
        CML = cML.OrderBy(x => x.membertype).ToList();
        ClearInstantiatedMember();

        // Only one of the two containers is active for a role, so only that role's template is
        // cloned and only its total label is updated.
        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            TotalMember.text = "Total Member : " + CML.Count;
            // for Admin
            for (int i = 0; i < CML.Count(); i++)
            {
                // Cloned beside the template with worldPositionStays false, so the row follows the
                // parent's layout instead of keeping a world placement.
                GameObject _go = Instantiate(MemberItem.gameObject, MemberItem.transform.parent, false);
                _go.SetActive(true);
                // FilterValue(i) reads CML[i], which matches this row only because CML was
                // assigned before the loop.
                _go.GetComponent<ClubMember>().SetMemberProperties(CML[i], FilterValue(i));
                // _UserId stores NewUserId, so search matches that value, not the UserID used by
                // the delete and type-change handlers.
                dataMemberList.Add(new Member
                { _gameObject = _go, _Name = CML[i].PlayerName, _UserId = CML[i].NewUserId });
            }
        }
        else
        {
            AgentTotalMember.text = "Total Member : " + CML.Count;
            // for Agent
            for (int i = 0; i < CML.Count(); i++)
            {
                GameObject _go = Instantiate(AgentMemberItem.gameObject, AgentMemberItem.transform.parent, false);
                _go.SetActive(true);
                _go.GetComponent<ClubMember>().SetMemberProperties(CML[i], FilterValue(i));
                dataMemberList.Add(new Member
                { _gameObject = _go, _Name = CML[i].PlayerName, _UserId = CML[i].NewUserId });
            }
        }
    }
    /// <summary>
    /// Uses the given list as is, keeping the order from FilterMember or from the existing CML; the
    /// remaining steps match the one-argument overload.
    /// </summary>
    private void HandleCLubMember(List<ModelGeneric.ClubMemberList> cML, bool applyFilter = true)
    {
        CML = cML;
        ClearInstantiatedMember();

        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            TotalMember.text = "Total Member : " + CML.Count;
            // for Admin
            for (int i = 0; i < CML.Count(); i++)
            {
                GameObject _go = Instantiate(MemberItem.gameObject, MemberItem.transform.parent, false);
                _go.SetActive(true);
                _go.GetComponent<ClubMember>().SetMemberProperties(CML[i], FilterValue(i));
                dataMemberList.Add(new Member
                { _gameObject = _go, _Name = CML[i].PlayerName, _UserId = CML[i].NewUserId });
            }
        }
        else
        {
            AgentTotalMember.text = "Total Member : " + CML.Count;
            // for Agent
            for (int i = 0; i < CML.Count(); i++)
            {
                GameObject _go = Instantiate(AgentMemberItem.gameObject, AgentMemberItem.transform.parent, false);
                _go.SetActive(true);
                _go.GetComponent<ClubMember>().SetMemberProperties(CML[i], FilterValue(i));
                dataMemberList.Add(new Member
                { _gameObject = _go, _Name = CML[i].PlayerName, _UserId = CML[i].NewUserId });
            }
        }
    }

    /// <summary>
    /// Formats the figure that matches the current sort key for row index, so a row sorted by Hands
    /// also displays its hand count. Rake and Hands are always white; winnings are colour-coded by
    /// sign.
    /// </summary>
    private string FilterValue(int index)
    {
        string _value = string.Empty;
        switch (_filtertype)
        {
            case filtertype.Rake:
                _value = CML[index].Rack.ToString().Colored(Colors.white);
                break;
            case filtertype.hands:
                _value = CML[index].Hands.ToString().Colored(Colors.white);
                break;
            case filtertype.Winnings:
                // Example: Winning 5 gives "+5" in green, 0 gives "0" in green, and -3 gives "-3"
                // in yellow.
                if (CML[index].Winning > 0)
                {
                    _value = ("+" + CML[index].Winning).Colored(Colors.green);
                }
                else if (CML[index].Winning == 0)
                {
                    _value = (CML[index].Winning).ToString().Colored(Colors.green);
                }
                else
                {
                    _value = CML[index].Winning.ToString().Colored(Colors.yellow);
                }
                break;
        }

        return _value;
    }

    /// <summary>
    /// Builds a copy of CML sorted descending on the chosen field, so Rake values 2, 9, 4 become 9,
    /// 4, 2. It then redraws with that copy, which becomes the new CML. Row values come from the
    /// _filtertype field, which OnSelectFilter sets before calling.
    /// </summary>
    private void FilterMember(filtertype _filtertype)
    {
        List<ModelGeneric.ClubMemberList> _CML = new List<ModelGeneric.ClubMemberList>();

        if (CML == null)
        {
            //return if list is null
            Debug.Log("CML is Null");
            return;
        }

        // A value outside the three cases would leave _CML empty and clear every row.
        switch (_filtertype)
        {
            case filtertype.Rake:
                _CML = CML.OrderByDescending(x => x.Rack).ToList();
                break;
            case filtertype.hands:
                _CML = CML.OrderByDescending(x => x.Hands).ToList();
                break;
            case filtertype.Winnings:
                _CML = CML.OrderByDescending(x => x.Winning).ToList();
                break;
        }

        Debug.Log("Apply Filter::::".Colored(Colors.red));
        HandleCLubMember(_CML, true);
    }

    /// <summary>
    /// Toggles the filter panel for the caller's role. The button shows the close sprite while the
    /// panel is open and the open sprite while it is closed.
    /// </summary>
    public void OnClickFilterButton()
    {
        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            if (FilterObjects.gameObject.activeSelf)
            {
                FilterButton.GetComponent<Image>().sprite = OpenFilter;
                FilterObjects.gameObject.SetActive(false);
            }
            else
            {
                FilterButton.GetComponent<Image>().sprite = CloseFilter;
                FilterObjects.gameObject.SetActive(true);
            }
        }
        else
        {
            if (AgentFilterObjects.gameObject.activeSelf)
            {
                AgentFilterButton.GetComponent<Image>().sprite = AgentOpenFilter;
                AgentFilterObjects.gameObject.SetActive(false);
            }
            else
            {
                AgentFilterButton.GetComponent<Image>().sprite = AgentCloseFilter;
                AgentFilterObjects.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// filter is 1 for Rake, 2 for Winnings and 3 for Hands; other values do nothing. Each case
    /// acts only when its own toggle is on, so switching a toggle off has no effect. If the other
    /// toggles call back here as they are switched off below, those calls stop at the isOn check.
    /// </summary>
    public void OnSelectFilter(int filter)
    {
        Debug.Log("OnSelectFilter : " + filter);
        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            switch (filter)
            {
                case 1:
                    if (Rake.GetComponent<Toggle>().isOn)
                    {
                        FilterOutPut.text = "Rake";
                        _filtertype = filtertype.Rake;
                        // Sorting runs before the other toggles are cleared, using the key just
                        // stored in the field.
                        FilterMember(_filtertype);
                        Winner.GetComponent<Toggle>().isOn = false;
                        Hands.GetComponent<Toggle>().isOn = false;
                        // The panel is known to be open here, so calling OnClickFilterButton
                        // closes it and swaps the button back to the open sprite.
                        if (FilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;

                case 2:
                    if (Winner.GetComponent<Toggle>().isOn)
                    {
                        FilterOutPut.text = "Winning";
                        _filtertype = filtertype.Winnings;
                        FilterMember(_filtertype);
                        Rake.GetComponent<Toggle>().isOn = false;
                        Hands.GetComponent<Toggle>().isOn = false;
                        if (FilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;

                case 3:
                    if (Hands.GetComponent<Toggle>().isOn)
                    {
                        FilterOutPut.text = "Hands";
                        _filtertype = filtertype.hands;
                        FilterMember(_filtertype);
                        Rake.GetComponent<Toggle>().isOn = false;
                        Winner.GetComponent<Toggle>().isOn = false;
                        if (FilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;
            }

        }
        else
        {
            // Same mapping and order of steps as the admin branch, applied to the agent toggles,
            // label and panel.
            switch (filter)
            {
                case 1:
                    if (AgentRake.GetComponent<Toggle>().isOn)
                    {
                        AgentFilterOutPut.text = "Rake";
                        _filtertype = filtertype.Rake;
                        FilterMember(_filtertype);
                        AgentWinner.GetComponent<Toggle>().isOn = false;
                        AgentHands.GetComponent<Toggle>().isOn = false;
                        if (AgentFilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;

                case 2:
                    if (AgentWinner.GetComponent<Toggle>().isOn)
                    {
                        AgentFilterOutPut.text = "Winning";
                        _filtertype = filtertype.Winnings;
                        FilterMember(_filtertype);
                        AgentRake.GetComponent<Toggle>().isOn = false;
                        AgentHands.GetComponent<Toggle>().isOn = false;
                        if (AgentFilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;

                case 3:
                    if (AgentHands.GetComponent<Toggle>().isOn)
                    {
                        AgentFilterOutPut.text = "Hands";
                        _filtertype = filtertype.hands;
                        FilterMember(_filtertype);
                        AgentRake.GetComponent<Toggle>().isOn = false;
                        AgentWinner.GetComponent<Toggle>().isOn = false;
                        if (AgentFilterObjects.gameObject.activeSelf)
                        {
                            OnClickFilterButton();
                        }
                    }
                    break;
            }
        }



    }
    /// <summary>
    /// Requests the member list for the selected club; rows are built only when HandleCLubMember
    /// runs on ClubMemberevent. Tab containers and button sprites change only for owner or manager
    /// roles.
    /// </summary>
    public void OnClickMember()
    {
        ControllerLobby.instance.GetMembersInClub(ControllerLobby.SelectedClubId, false);
        if (Club.instance._BCL.MemberType == (int)MemberType.OWNER || Club.instance._BCL.MemberType == (int)MemberType.MANAGER)
        {
            MemberItemContainer.gameObject.SetActive(true);
            NewMemberItemContainer.gameObject.SetActive(false);
            Debug.Log("OnClickMember");
            MemberButton.GetComponent<Image>().sprite = RedSprite;
            NewMemberButton.GetComponent<Image>().sprite = BlackSprite;
        }
    }
    /// <summary>
    /// Requests pending members and switches to the new-member tab with no role check, highlighting
    /// its button and dimming the member button.
    /// </summary>
    public void OnClickNewMember()
    {
        Debug.Log("OnClickNewMember");
        ControllerLobby.instance.GetNewMembersInClub(ControllerLobby.SelectedClubId);
        MemberItemContainer.gameObject.SetActive(false);
        NewMemberItemContainer.gameObject.SetActive(true);
        MemberButton.GetComponent<Image>().sprite = BlackSprite;
        NewMemberButton.GetComponent<Image>().sprite = RedSprite;
    }
    /// <summary>
    /// Replaces CNML and rebuilds one pending-member row per entry, with the notification icon
    /// visible while the list is non-empty.
    /// </summary>
    private void HandleCLubNewMember(List<ModelGeneric.ClubNewMemberList> cnML)
    {
        Debug.Log("cnML :" + cnML.Count);
        CNML = cnML;
        ClearInstantiatedNewMember();

        if (CNML.Count() > 0)
        {
            txtNoDataFound.gameObject.SetActive(false);
            NotificationIcon.gameObject.SetActive(true);
            foreach (ModelGeneric.ClubNewMemberList _CNML in cnML)
            {
                // Instantiate followed by SetParent with worldPositionStays false places the clone
                // the same way the member rows are placed.
                GameObject _go = Instantiate(NewMemberItem.gameObject);
                _go.transform.SetParent(NewMemberItem.transform.parent, false);
                _go.SetActive(true);
                _go.GetComponent<ClubMember>().SetNewMemberProperties(_CNML);
                objNewMemberList.Add(new Member { _gameObject = _go, _Name = _CNML.PlayerName,
                    _UserId = _CNML.NewUserId });
            }
        }
        else
        {
            // With nothing pending, the no-data text shows, the notification icon hides, and the
            // template is deactivated.
            txtNoDataFound.gameObject.SetActive(true);
            NotificationIcon.gameObject.SetActive(false);
            NewMemberItem.gameObject.SetActive(false);
        }

    }

    public void ClearInstantiatedNewMember()
    {
        foreach (Member _m in objNewMemberList)
        {
            Destroy(_m._gameObject);
        }
        objNewMemberList.Clear();
    }

    /// <summary>
    /// Shows only rows whose name or user id starts with the text, ignoring case: "jo" shows "John"
    /// and "JOANNA" but not "Mojo". Empty or null text shows every row. Rows built later start
    /// visible until the text changes again.
    /// </summary>
    public void SearchMember(string SearchText, List<Member> DataList)
    {
        if (string.IsNullOrEmpty(SearchText))
        {
            foreach (Member _data in DataList)
            {
                _data._gameObject.SetActive(true);
            }
        }
        else
        {
            // This first pass only checks whether anything matches, so that a search with no
            // matches can hide every row and show a toast instead of filtering.
            if (DataList.Where(x => (x._Name.ToLower().StartsWith(SearchText.ToLower()) || x._UserId.ToLower().StartsWith(SearchText.ToLower()))).Count() > 0)
            {
                foreach (Member _data in DataList)
                {
                    if ((_data._Name.ToLower().StartsWith(SearchText.ToLower()) || _data._UserId.ToLower().StartsWith(SearchText.ToLower())))
                    {
                        _data._gameObject.SetActive(true);
                    }
                    else
                    {
                        _data._gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                foreach (Member _data in DataList)
                {
                    _data._gameObject.SetActive(false);
                }
                MessageToast.instance.ShowMessage("No data found!");
            }
        }
    }
}
