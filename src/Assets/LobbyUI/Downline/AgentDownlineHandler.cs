/*
 * Drives an agent's downline dialog with three panels: picking club members as downline, granting
 * credit with a trade history, and listing the current downline under a chosen filter. OnEnable
 * wires the buttons, toggles, search fields and two ControllerLobby events, and OnDisable removes
 * them. InitDialog stores the club and agent ids and opens the select panel, which asks
 * ControllerLobby for downline data. The reply arrives through SetMemberData, which rebuilds the
 * select rows and keeps the list in MemberData. The current-downline panel is built from that same
 * MemberData, and OnConfirmButton writes edited membership flags back into it before sending the
 * checked members.
 */
using ModelGeneric;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AgentDownlineHandler : MonoBehaviour
{
    #region PROPERTIES

    /// <summary>
    /// The three panels are shown one at a time, switched by SetButtonSprite and reset to the
    /// select panel when the dialog closes.
    /// </summary>
    [Header("Buttons")]
    [SerializeField] private Transform panelSelectMembers;
    [SerializeField] private Transform panelGrantCredit;
    [SerializeField] private Transform panelCurrentMembers;

    [Header("Buttons")]
    [SerializeField] private Button BtnCloseDialog;
    [SerializeField] private Button BtnSelectDownline;
    [SerializeField] private Button BtnGrantCredit;
    [SerializeField] private Button BtnCurrentDownline;
    [SerializeField] private Button BtnConfirm;
    [SerializeField] private Button BtnSendOut;
    [SerializeField] private Button BtnClaimBack;

    [Header("Sprites")]
    [SerializeField] private Sprite ImgOnClickButton;
    [SerializeField] private Sprite ImgNormalButton;

    [Header("Instantiate Item")]
    [SerializeField] private GameObject goMemberItem;
    [SerializeField] private Transform goMemberItemParent;
    [SerializeField] private GameObject goTradeItem;
    [SerializeField] private Transform goTradeItemParent;
    [SerializeField] private GameObject goCurrentMemberItem;
    [SerializeField] private Transform goCurrentMemberItemParent;

    [Header("Input Field")]
    [SerializeField] private InputField txtSearchMember;
    [SerializeField] private InputField txtSearchCurrentMember;

    [Header("Input Field")]
    [SerializeField] private GameObject goDialogTransaction;


    [Header("Filter Option")]
    [SerializeField] private Button BtnFilter;
    [SerializeField] private GameObject goDialogFilter;
    [SerializeField] private Text txtFilter;
    [SerializeField] private Image ImgFilterIcon;
    [SerializeField] private Sprite ImgFilterOn;
    [SerializeField] private Sprite ImgFilterOff;
    [SerializeField] private Toggle BtnRake;
    [SerializeField] private Toggle BtnWinning;
    [SerializeField] private Toggle BtnHand;

    /// <summary>
    /// Set by InitDialog and passed to every ControllerLobby request and transaction dialog, so
    /// they stay unset until InitDialog runs.
    /// </summary>
    string _ClubId;
    string _AgentId;
    string _AgentName;

    /// <summary>
    /// Last downline list received from ControllerLobby, shared by the select panel, the current
    /// panel and the confirm step; it stays null until the first reply, or after a null reply.
    /// </summary>
    List<ClubAgentMember> MemberData;
    /// <summary>
    /// Row wrappers for the select panel, searched by name and destroyed on each rebuild.
    /// </summary>
    List<Member> MemberItemList = new List<Member>();
    List<Member> CurrentMemberItemList = new List<Member>();
    List<GameObject> TradeItemList = new List<GameObject>();

    /// <summary>
    /// Last chosen filter; it is passed to each current-member row when those rows are built.
    /// </summary>
    Filter filterOn;

    enum ActionType
    {
        SelectedDownline,
        GrantCredit,
        CurrentDownline
    }

    #endregion


    #region DIALOG PANEL

    private void OnEnable()
    {
        txtSearchMember.text = string.Empty;
        txtSearchCurrentMember.text = string.Empty;
        
        // Closing puts the select panel back as the visible one, so the next open starts there,
        // then hides the dialog, which runs OnDisable.
        BtnCloseDialog.onClick.AddListener(() =>
        {
            panelSelectMembers.gameObject.SetActive(true);
            panelGrantCredit.gameObject.SetActive(false);
            panelCurrentMembers.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });

        BtnSelectDownline.onClick.AddListener(() => { SetButtonSprite(ActionType.SelectedDownline); });
        BtnGrantCredit.onClick.AddListener(() => { SetButtonSprite(ActionType.GrantCredit); });
        // Opening the current tab also forces the Rake filter, and that rebuilds the rows from
        // MemberData.
        BtnCurrentDownline.onClick.AddListener(() => { SetButtonSprite(ActionType.CurrentDownline); SetFilterPanel(Filter.Rake); });

        // The handlers ignore the toggle's new value, so they run when a toggle turns on and also
        // when it turns off.
        BtnRake.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Rake); });
        BtnWinning.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Winning); });
        BtnHand.onValueChanged.AddListener((a) => { SetFilterPanel(Filter.Hand); });

        BtnFilter.onClick.AddListener(() => { OpenFilterDialog(); });

        BtnSendOut.onClick.AddListener(() => { OnSendOutButton(); });
        BtnConfirm.onClick.AddListener(() => { OnConfirmButton(); });
        BtnClaimBack.onClick.AddListener(() => { OnClaimBackButton(); });

        // Subscribed here and removed in OnDisable, so server replies only reach this dialog while
        // it is active.
        ControllerLobby.instance.OnGetAgentDownlineData += SetMemberData;
        ControllerLobby.instance.OnGetAgentGrantRecorde += SetTradeRecordes;

        // Each edit of a search field filters its own panel's rows again.
        txtSearchMember.onValueChange.AddListener((a) => { SearchMember(txtSearchMember.text, MemberItemList); });
        txtSearchCurrentMember.onValueChange.AddListener((a) => { SearchMember(txtSearchCurrentMember.text, CurrentMemberItemList); });
    }

    private void OnDisable()
    {
        // RemoveAllListeners drops every listener on these events, not only the ones added in
        // OnEnable.
        txtSearchMember.onValueChange.RemoveAllListeners();
        txtSearchCurrentMember.onValueChange.RemoveAllListeners();

        ControllerLobby.instance.OnGetAgentDownlineData -= SetMemberData;
        ControllerLobby.instance.OnGetAgentGrantRecorde -= SetTradeRecordes;

        BtnConfirm.onClick.RemoveAllListeners();

        BtnSelectDownline.onClick.RemoveAllListeners();
        BtnGrantCredit.onClick.RemoveAllListeners();
        BtnCurrentDownline.onClick.RemoveAllListeners();

        BtnCloseDialog.onClick.RemoveAllListeners();
        BtnRake.onValueChanged.RemoveAllListeners();
        BtnWinning.onValueChanged.RemoveAllListeners();
        BtnHand.onValueChanged.RemoveAllListeners();

        BtnSendOut.onClick.RemoveAllListeners();
        BtnClaimBack.onClick.RemoveAllListeners();

        BtnFilter.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Opens or closes the filter dropdown. The icon shows ImgFilterOff while the dropdown is open
    /// and ImgFilterOn while it is closed.
    /// </summary>
    private void OpenFilterDialog()
    {
        if (goDialogFilter.activeSelf)
        {
            goDialogFilter.SetActive(false);
            ImgFilterIcon.sprite = ImgFilterOn;
        }
        else
        {
            goDialogFilter.SetActive(true);
            ImgFilterIcon.sprite = ImgFilterOff;
        }
    }

    /// <summary>
    /// Must run before any tab or transaction action, because every request uses these ids; it ends
    /// by opening the select tab, which fetches the downline.
    /// </summary>
    public void InitDialog(string ClubId, string AgentId, string AgentName)
    {
        _ClubId = ClubId;
        _AgentId = AgentId;
        _AgentName = AgentName;

        SetButtonSprite(ActionType.SelectedDownline);
    }

    /// <summary>
    /// Resets all three tab sprites, then highlights the chosen tab and shows only its panel. The
    /// select and grant tabs request fresh data from ControllerLobby. The current tab requests
    /// nothing and relies on MemberData from the last downline reply.
    /// </summary>
    private void SetButtonSprite(ActionType actionType)
    {
        BtnSelectDownline.GetComponent<Image>().sprite = ImgNormalButton;
        BtnGrantCredit.GetComponent<Image>().sprite = ImgNormalButton;
        BtnCurrentDownline.GetComponent<Image>().sprite = ImgNormalButton;

        switch (actionType)
        {
            case ActionType.SelectedDownline:
                // Both search fields are emptied so new rows are not hidden by a stale search.
                txtSearchMember.text = string.Empty;
                txtSearchCurrentMember.text = string.Empty;
                ControllerLobby.instance.GetClubAgentDownline(_ClubId, _AgentId);
                BtnSelectDownline.GetComponent<Image>().sprite = ImgOnClickButton;
                panelSelectMembers.gameObject.SetActive(true);
                panelGrantCredit.gameObject.SetActive(false);
                panelCurrentMembers.gameObject.SetActive(false);
                break;
            case ActionType.GrantCredit:
                ControllerLobby.instance.GetAgentGrantData(_ClubId, _AgentId);
                BtnGrantCredit.GetComponent<Image>().sprite = ImgOnClickButton;
                panelSelectMembers.gameObject.SetActive(false);
                panelGrantCredit.gameObject.SetActive(true);
                panelCurrentMembers.gameObject.SetActive(false);
                break;
            case ActionType.CurrentDownline:

                txtSearchMember.text = string.Empty;
                txtSearchCurrentMember.text = string.Empty;

                BtnCurrentDownline.GetComponent<Image>().sprite = ImgOnClickButton;
                panelSelectMembers.gameObject.SetActive(false);
                panelGrantCredit.gameObject.SetActive(false);
                panelCurrentMembers.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Destroys each row's object and then empties the list, so a rebuild starts from zero rows and
    /// leaves no stale ones behind.
    /// </summary>
    public void ClearItems(ref List<Member> MemberList)
    {
        foreach (Member item in MemberList)
        {
            Destroy(item._gameObject);
        }
        MemberList.Clear();
    }

    #endregion

    #region SELECT MEMBER PANEL

    /// <summary>
    /// MemberData is replaced before the old rows are cleared. A null reply leaves the select panel
    /// empty and sets MemberData to null, which also empties the current panel on its next rebuild.
    /// </summary>
    public void SetMemberData(List<ClubAgentMember> data)
    {
        MemberData = data;
        ClearItems(ref MemberItemList);

        if (data != null )
        {
            foreach (ClubAgentMember item in MemberData)
            {
                GameObject memberItem = Instantiate(goMemberItem, goMemberItemParent, false);
                memberItem.SetActive(true);
                memberItem.GetComponent<AgentMemberItemHandler>().SetData(item);
                MemberItemList.Add(new Member
                {
                    _gameObject = memberItem,
                    _Name = item.PlayerName
                });
            }
        }
    }

    /// <summary>
    /// Sets the label, colours the chosen toggle's label yellow and the other two white, closes the
    /// dropdown, then rebuilds the current rows. It expects each toggle's second child to carry a
    /// Text.
    /// </summary>
    private void SetFilterPanel(Filter _filterOn)
    {
        txtFilter.text = System.Enum.GetName(typeof(Filter), _filterOn);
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

        ImgFilterIcon.sprite = ImgFilterOn;
        goDialogFilter.SetActive(false);

        SetCurrentMemberData(filterOn);
    }

    #endregion

    #region CURRENT MEMBER PANEL

    /// <summary>
    /// Only entries with IsMember true get a row. For example, three entries flagged true, false,
    /// true produce two rows.
    /// </summary>
    public void SetCurrentMemberData(Filter filterOn)
    {
        ClearItems(ref CurrentMemberItemList);
        txtFilter.text = System.Enum.GetName(typeof(Filter), filterOn);

        // The rows are already cleared at this point, so the panel stays empty until downline data
        // has arrived.
        if (MemberData == null)
            return;

        var MemberList = MemberData.Where(x => x.IsMember).ToList();

        foreach (ClubAgentMember item in MemberList)
        {
            GameObject memberItem = Instantiate(goCurrentMemberItem, goCurrentMemberItemParent, false);
            memberItem.SetActive(true);
            memberItem.GetComponent<AgentCurrentMemberHandler>().SetData(item, filterOn);
            CurrentMemberItemList.Add(new Member { _gameObject = memberItem, _Name = item.PlayerName });
        }
    }

    #endregion

    #region SETUP DIALOG

    //SendData
    public void OnConfirmButton()
    {
        // Gathers the memberData of each select row whose IsMember is true; these become the
        // downline sent to the server.
        var ClubDownline = MemberItemList.Where(x => x._gameObject.GetComponent<AgentMemberItemHandler>().memberData.IsMember).Select(y => y._gameObject.GetComponent<AgentMemberItemHandler>().memberData).ToList();

        // Copies each row's IsMember onto the MemberData entries with the same UserId, so the
        // current-downline panel shows the new selection without another request.
        foreach (ModelGeneric.ClubMember downline in MemberItemList.Select(y => y._gameObject.GetComponent<AgentMemberItemHandler>().memberData))
        {
            foreach (var item in MemberData.Where(x => x.UserId == downline.UserId))
            {
                item.IsMember = downline.IsMember;
            }
        }

        ClubAgentDownlineModel downlineModel = new ClubAgentDownlineModel();
        downlineModel.ClubId = _ClubId;
        downlineModel.AgentId = _AgentId;
        downlineModel.ClubMember = ClubDownline;

        // The request carries only the checked members, not the unchecked ones.
        ControllerLobby.instance.SetClubAgentDownline(downlineModel);
    }

    #endregion

    #region GRANT CREDIT PANEL

    //OpenDialog
    public void OnSendOutButton()
    {
        // Both transfer buttons open the same dialog with the club's chip count from
        // Club.instance._BCL.chips. The title is "Club :" and the flag is false for sending out.
        goDialogTransaction.SetActive(true);
        goDialogTransaction.GetComponent<AgentTransactionHandler>().InitDialog("Club :", _ClubId, _AgentId, long.Parse(Club.instance._BCL.chips.ToString()), false);
    }

    //OpenDialog
    public void OnClaimBackButton()
    {
        goDialogTransaction.SetActive(true);
        // Claiming back titles the dialog with the agent's name and passes true as the flag.
        goDialogTransaction.GetComponent<AgentTransactionHandler>().InitDialog($"{_AgentName} :", _ClubId, _AgentId, long.Parse(Club.instance._BCL.chips.ToString()), true);
    }

    //Clear List
    public void ClearGrantRecorde(List<GameObject> ObjectList)
    {
        // Destroys each trade row and then empties the list before the next rebuild.
        foreach (GameObject item in ObjectList)
        {
            Destroy(item);
        }
        ObjectList.Clear();
    }

    //Get DATA
    public void SetTradeRecordes(List<TradeRecordList> data)
    {
        // Clearing comes before the null check, so a null reply shows an empty trade history.
        ClearGrantRecorde(TradeItemList);//CLEAR ---------------

        if (data != null)
        {
            foreach (TradeRecordList item in data)
            {
                GameObject go = Instantiate(goTradeItem, goTradeItemParent, false);//GENERATE -------
                go.SetActive(true);
                go.GetComponent<TradedMember>().SetTradedMemberProperties(item);//ASSIGN DATA ------
                TradeItemList.Add(go);//ADD ITEM ---------
            }
        }
    }

    #endregion

    #region SEARCH FILTER

    /// <summary>
    /// Case-insensitive prefix match on the player name. For example, "jo" matches "John" and "JOE"
    /// but not "Ajo". An empty search shows every row.
    /// </summary>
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
            // If no row matches, every row is hidden and a "No data found!" toast is shown.
            if (DataList.Where(x => x._Name.ToLower().StartsWith(SearchText.ToLower())).Count() > 0)
            {
                foreach (Member item in DataList)
                {
                    if (item._Name.ToLower().StartsWith(SearchText.ToLower()))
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
/// Builds one member row per ClubMemberList entry. OnGetMemberData stores the list and builds with
/// the default Rake filter, and SetMemberData can rebuild with another filter. It iterates
/// MemberData, so the data must have arrived first.
/// </summary>
public class AgentMemberDataHandler : MonoBehaviour
{
    [Header("Instantiate Item")]
    [SerializeField] private GameObject goMemberItem;
    [SerializeField] private Transform goMemberItemParent;

    List<ClubMemberList> MemberData;
    List<Member> MemberItemList = new List<Member>();

    /// <summary>
    /// Destroys each row object and empties the list, so every rebuild replaces the rows instead of
    /// adding to them.
    /// </summary>
    public void ClearItems(List<Member> MemberList)
    {
        foreach (Member item in MemberList)
        {
            Destroy(item._gameObject);
        }
        MemberList.Clear();
    }

    public void OnGetMemberData(List<ClubMemberList> data)
    {
        MemberData = data;
        SetMemberData();
    }

    public void SetMemberData(Filter filterOn = Filter.Rake)
    {
        ClearItems(MemberItemList);

        foreach (ClubMemberList item in MemberData)
        {
            GameObject go = Instantiate(goMemberItem, goMemberItemParent, false);
            go.GetComponent<MemberItemHandler>().SetData(item, filterOn);
            MemberItemList.Add(new Member() { _gameObject = go, _Name = item.PlayerName });
        }
    }
}
