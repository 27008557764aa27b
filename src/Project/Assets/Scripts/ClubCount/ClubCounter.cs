/*
 * A Unity panel for a club's chip counter with three tabs: trade (send chips out to selected
 * members or claim them back), send VIP shop items, and trade records. OnEnable wires the search
 * fields and subscribes to lobby events, plus table events in the game scene. Member lists arrive
 * through HandleClubMember, which rebuilds the rows from a template. Row toggles report through
 * ClubMember.selectMemberevent into SelectedClubMemberList, which the send-out, claim-back and VIP
 * flows read. A confirmed trade goes to ControllerLobby.TradeRequest, and its response updates
 * ClubChips and fetches the member list again. InitDialog sets the club id and chips before the
 * first member request.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClubCounter : MonoBehaviour
{
    /// <summary>
    /// Template row for the member list; HandleClubMember clones it under its parent, and
    /// DisSelectAllMember walks every child of that parent.
    /// </summary>
    [SerializeField] Transform _ClubMember;
    [SerializeField] Sprite SelectedSprite, NonSelectedSprite;
    [SerializeField] Button TradeButton, SendVIPButton, TradeRecordButton;
    [SerializeField] Text TradeCommision_Text, CommitionNotification_Text;
    public string clubid;
    /// <summary>
    /// Members picked through row toggles. Switching tabs clears it, and send out, claim back and
    /// VIP sending all read it.
    /// </summary>
    List<ModelGeneric.ClubMemberList> SelectedClubMemberList = new List<ModelGeneric.ClubMemberList>();

    public delegate void CloseCounterDelegate();
    /// <summary>
    /// Raised by OnClickCloseCounter just before the panel hides itself.
    /// </summary>
    public static event CloseCounterDelegate CloseCounterEvent;

    private void OnEnable()
    {
        txtSearchMember.text = string.Empty;
        txtSearchVIP.text = string.Empty;
        txtSearchTrade.text = string.Empty;
        // Each search field filters only its own row list. OnDisable removes these listeners, so
        // enabling the panel again does not stack them.
        txtSearchMember.onValueChange.AddListener((a) => { SearchMember(txtSearchMember.text, objMemberList); });
        txtSearchVIP.onValueChange.AddListener((a) => { SearchMember(txtSearchVIP.text, objVipMemberList); });
        txtSearchTrade.onValueChange.AddListener((a) => { SearchMember(txtSearchTrade.text, objTradeList); });
        // Each subscription here is paired with an unsubscription in OnDisable, so member lists,
        // records and trade responses reach this panel only while it is enabled.
        ControllerLobby.instance.ClubMemberevent += HandleClubMember;
        ClubMember.selectMemberevent += Select_DeselectMember;
        ControllerLobby.instance.TradeRecordevent += TradeRecord;
        ControllerLobby.instance.TradeResponseEvent += Traderesponse;
        TradeCommision_Text.text = "Total : ";
        // In the game scene the table controller also delivers members, records and trade
        // responses, and it is asked for the member list right away.
        if (SceneManager.GetActiveScene().name == Constant.SCENE_GAME)
        {
            ControllerTable.Instance.TradeResponseInGamePlayEvent += Traderesponse;
            ControllerTable.Instance.ClubMembereventInGamePlay += HandleClubMember;
            ControllerTable.Instance.TradeRecordevent += TradeRecord;
            ControllerTable.Instance.GetMembersInClub(false);
        }

        // Listeners are cleared before one is added, so repeated enabling leaves a single end-edit
        // handler on the amount field.
        EnterMoneyToSend.GetComponent<InputField>().onEndEdit.RemoveAllListeners();
        EnterMoneyToSend.GetComponent<InputField>().onEndEdit.AddListener((a) =>
        {
            OnEditEndMoneyToSend();
        });

    }


    /// <summary>
    /// Initilize trade counter UI
    /// </summary>
    /// <param name="ClubId">Club id.</param>
    /// <param name="ClubChips">Club chips.</param>
    public void InitDialog(string ClubId, double ClubChips)
    {
        // The id and chips are stored before OnClickTrade runs, because that call requests the
        // member list for clubid.
        this.ClubChips = ClubChips;
        this.clubid = ClubId;
        OnClickTrade();

        Debug.Log($"ClubID::::{this.clubid}::::Chips::::{this.ClubChips}".Colored(Colors.red));
    }
    public delegate void clubamountupdate(double amount);
    /// <summary>
    /// Raised with the new balance whenever ClubChips is refreshed from a successful trade response
    /// or a member list.
    /// </summary>
    public static event clubamountupdate clubamountupdateEvent;

    /// <summary>
    /// Updates the stored balance and the trade tab label only; the send-out panel's balance text
    /// is refreshed elsewhere.
    /// </summary>
    public void UpdateClubChips(double clubChips)
    {
        Debug.Log(("Update Club Chips:::::" + clubChips).Colored(Colors.red));
        ClubChips = clubChips;
        ClubChips_Text.text = ClubChips.ToString();
    }
    #region  Trade component


    [Header("Trade Component")]
    public double ClubChips;
    [SerializeField] GameObject TradeComponent;
    [SerializeField] GameObject SendVIPComponent;
    [SerializeField] GameObject TradeRecordComponent;
    [SerializeField] Text ClubChips_Text;
    [SerializeField] Text PendingChipsText;
    [SerializeField] Transform ChipSendOutComponent;
    [SerializeField] Transform RFChipBalance;
    [SerializeField] Transform SelectedPlayerNumber;
    [SerializeField] Transform ChipSendOutComponent_Header;


    /// <summary>
    /// Trade response.
    /// </summary>
    /// <param name="tr">Response</param>
    void Traderesponse(ModelGeneric.TradeResponse tr = null)
    {
        // Acts only on a response whose msg is "Success". clubchips is read with double.Parse, so
        // non-numeric text throws. transType "0" matches the send-out request built in
        // onClickSendOutConfirmButton, and any other value is treated as a claim back.
        if (tr != null)
            if (tr.msg == "Success")
            {
                ClubChips = double.Parse(tr.clubchips);
                if (clubamountupdateEvent != null)
                {
                    clubamountupdateEvent(ClubChips);
                }
                RFChipBalance.GetComponent<Text>().text = ClubChips.ToString();
                if (tr.transType == "0")
                    MessageToast.instance.ShowMessage("Chips send out successfully");
                else
                    MessageToast.instance.ShowMessage("Chips claim back successfully");
                // Fetches the member list again so rows and pending chips reflect the finished
                // trade. This happens only when the lobby controller exists.
                if (ControllerLobby.instance != null)
                    ControllerLobby.instance.GetMembersInClub(clubid, false);
            }


    }

    /// <summary>
    /// Adds the member on select. On deselect it removes the first entry with the same UserID; if
    /// none matches, FirstOrDefault yields null and the list is left unchanged.
    /// </summary>
    void Select_DeselectMember(ModelGeneric.ClubMemberList clubMemberList, bool select)
    {
        Debug.Log("clubMemberList : " + clubMemberList.NewUserId + " select : " + select + " , membertype : " + clubMemberList.membertype);
        if (select)
        {
            SelectedClubMemberList.Add(clubMemberList);
        }
        else
        {
            SelectedClubMemberList.Remove((SelectedClubMemberList.Where(x => x.UserID == clubMemberList.UserID)).FirstOrDefault());
        }

        // In the VIP tab, selecting a member turns off the toggle of every other row under
        // SendVIP_Member's parent, so only one recipient stays ticked.
        if (SendVIPComponent.activeSelf)
        {
            for (int i = 0; i < SendVIP_Member.transform.parent.childCount; i++)
            {
                if (SendVIP_Member.transform.parent.GetChild(i).GetComponent<ClubMember>()._clubMemberList.UserID != clubMemberList.UserID)
                {
                    if (select)
                        SendVIP_Member.transform.parent.GetChild(i).GetComponent<ClubMember>().SelectMember.isOn = false;
                }
            }
        }
    }
    /// <summary>
    /// Mirrors OnEnable, detaching the search listeners and event handlers so a hidden panel stops
    /// receiving updates.
    /// </summary>
    void OnDisable()
    {
        txtSearchMember.onValueChange.RemoveAllListeners();
        txtSearchVIP.onValueChange.RemoveAllListeners();
        txtSearchTrade.onValueChange.RemoveAllListeners();
        ControllerLobby.instance.ClubMemberevent -= HandleClubMember;
        if (SceneManager.GetActiveScene().name == Constant.SCENE_GAME)
        {
            ControllerTable.Instance.ClubMembereventInGamePlay -= HandleClubMember;
            ControllerTable.Instance.TradeResponseInGamePlayEvent -= Traderesponse;
            ControllerTable.Instance.TradeRecordevent -= TradeRecord;
        }
        ClubMember.selectMemberevent -= Select_DeselectMember;
        ControllerLobby.instance.TradeRecordevent -= TradeRecord;
        ControllerLobby.instance.TradeResponseEvent -= Traderesponse;

    }

    /// <summary>
    /// Opens the trade tab. It resets the searches, requests a fresh member list, drops any
    /// selection, unticks all rows and highlights the trade button.
    /// </summary>
    public void OnClickTrade()
    {
        txtSearchVIP.text = string.Empty;
        txtSearchTrade.text = string.Empty;
        txtSearchMember.text = string.Empty;
        ControllerLobby.instance.GetMembersInClub(clubid, false);
        Debug.Log("OnClickTrade");
        SelectedClubMemberList.Clear();
        DisSelectAllMember();
        TradeButton.GetComponent<Image>().sprite = SelectedSprite;
        SendVIPButton.GetComponent<Image>().sprite = NonSelectedSprite;
        TradeRecordButton.GetComponent<Image>().sprite = NonSelectedSprite;
        TradeComponent.SetActive(true);
        SendVIPComponent.SetActive(false);
        TradeRecordComponent.SetActive(false);
    }

    public void OnClickPlusButton()
    {
        ExchangeDimondToChips();
    }
    [Header("Input Field")]
    [SerializeField] InputField txtSearchMember, txtSearchVIP,txtSearchTrade;

    /// <summary>
    /// Send out and claim back share one panel. The header text set here ("Send Out" or "Claim
    /// Back") is compared later in OnEditEndMoneyToSend and onClickSendOutConfirmButton to pick the
    /// mode, so those strings must stay identical.
    /// </summary>
    public void SetTradeDialogUI(bool IsClaimBack)
    {
        if (!IsClaimBack)
        {
            goSendOutPanel.SetActive(true);
            goClaimBackPanel.SetActive(false);
            ChipSendOutComponent_Header.GetComponent<Text>().text = "Send Out";
            TradeCommision_Text.gameObject.SetActive(true);
            CommitionNotification_Text.gameObject.SetActive(true);
            TradeCommision_Text.text = "Total : 0";
            CommitionNotification_Text.text = "5% commission on this trade";
            RFChipBalance.GetComponent<Text>().text = ClubChips.ToString();
        }
        else
        {
            ChipSendOutComponent_Header.GetComponent<Text>().text = "Claim Back";
            goSendOutPanel.SetActive(false);
            goClaimBackPanel.SetActive(true);
            TradeCommision_Text.gameObject.SetActive(false);
            CommitionNotification_Text.gameObject.SetActive(false);
            // MaxClaimBack is the smallest pendingchips among the selected members, because the
            // list is sorted ascending and the first value is taken. For example, pending 50, 20
            // and 80 give 20, so one per-player amount can be claimed from every selected member.
            // An empty selection gives 0.
            MaxClaimBack = SelectedClubMemberList.OrderBy(x => x.pendingchips).Select(x => x.pendingchips).FirstOrDefault();
            TxtMinClaimBackStatus.text = $"Max claim-back per player: {MaxClaimBack}".Colored(Colors.white);
        }
    }
    [SerializeField] Transform ChipSendOutSelectedMember, EnterMoneyToSend;
    [Header("Input Field")]
    [SerializeField] GameObject goSendOutPanel, goClaimBackPanel;
    [SerializeField] Text TxtMinClaimBackStatus;
    double MaxClaimBack;
    /// <summary>
    /// Needs at least one selected member. The commission texts stay visible only for captain or
    /// owner roles, overriding what SetTradeDialogUI just set.
    /// </summary>
    public void onClickSendOutButton()
    {
        txtSearchVIP.text = string.Empty;
        Debug.Log("onClickSendOutButton");
        if (SelectedClubMemberList.Count > 0)
        {
            ChipSendOutComponent.gameObject.SetActive(true);
            SetTradeDialogUI(false);
            EnterMoneyToSend.GetComponent<InputField>().text = string.Empty;
            RFChipBalance.GetComponent<Text>().text = ClubChips.ToString();
            // Shows the selected count, e.g. "x3" for three members.
            SelectedPlayerNumber.GetComponent<Text>().text = $"x{SelectedClubMemberList.Count}";
            // Builds preview rows of the selected members from ChipSendOutSelectedMember.
            SelectedMember(ChipSendOutSelectedMember, SelectedClubMemberList);
            if (ControllerLobby.SelectedClubMemberType == ((int)MemberType.CAPTAIN) || ControllerLobby.SelectedClubMemberType == ((int)MemberType.OWNER))
            {
                TradeCommision_Text.gameObject.SetActive(true);
                CommitionNotification_Text.gameObject.SetActive(true);
            }
            else
            {
                TradeCommision_Text.gameObject.SetActive(false);
                CommitionNotification_Text.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("Please select member");
            MessageToast.instance.ShowMessage("Please select member");
        }
    }

    public void onClickClaimBackButton()
    {
        if (SelectedClubMemberList.Count > 0)
        {
            ChipSendOutComponent.gameObject.SetActive(true);
            SetTradeDialogUI(true);
            EnterMoneyToSend.GetComponent<InputField>().text = string.Empty;
            SelectedPlayerNumber.GetComponent<Text>().text = $"x{SelectedClubMemberList.Count}";
            SelectedMember(ChipSendOutSelectedMember, SelectedClubMemberList);
        }
        else
        {
            MessageToast.instance.ShowMessage("Please select member");
            Debug.Log("Please select member");
        }
    }
    /// <summary>
    /// Destroys the rows tracked in objVipMemberList. The send-out preview and the VIP tab both
    /// build into that list through SelectedMember, so each rebuild replaces the previous one.
    /// </summary>
    public void ClearVIPMember()
    {
        foreach (var item in objVipMemberList)
        {
            Destroy(item._gameObject);
        }
        objVipMemberList.Clear();
    }
    /// <summary>
    /// Clones Obj once per member under Obj's parent and records name and id, so txtSearchVIP can
    /// filter the clones. It serves the trade preview with the selection and the VIP tab with the
    /// full member list CML.
    /// </summary>
    void SelectedMember(Transform Obj, List<ModelGeneric.ClubMemberList> ClubMemberList)
    {
        ClearVIPMember();
        for (int i = 0; i < ClubMemberList.Count; i++)
        {
            var Go = Instantiate(Obj.gameObject, Obj.transform.parent, false);
            Go.SetActive(true);
            Go.GetComponent<ClubMember>().SetMemberProperties(ClubMemberList[i], string.Empty);
            objVipMemberList.Add(new Member() { _gameObject = Go, _Name = ClubMemberList[i].PlayerName, _UserId = ClubMemberList[i].NewUserId });
        }
    }
    public void OnEnterMoneyToSend()
    {
        // Puts the limit text back to white after ValidateClaimBack may have turned it yellow.
        TxtMinClaimBackStatus.text = $"Max claim-back per player: {MaxClaimBack}".Colored(Colors.white);
    }
    /// <summary>
    /// In send-out mode, a parsable amount above ClubChips is clamped to ClubChips; for example,
    /// balance 100 and input 150 become 100. Unparsable text is left for ValidateSendOut, which
    /// reads it as 0. Claim-back mode goes straight to ValidateClaimBack.
    /// </summary>
    public void OnEditEndMoneyToSend()
    {
        if (ChipSendOutComponent_Header.GetComponent<Text>().text == "Send Out")
        {
            if (!string.IsNullOrEmpty(EnterMoneyToSend.GetComponent<InputField>().text))
                if (!double.TryParse(EnterMoneyToSend.GetComponent<InputField>().text, out double amount) || amount <= ClubChips)
                {
                }
                else
                {
                    EnterMoneyToSend.GetComponent<InputField>().text = ClubChips.ToString();
                }
            ValidateSendOut();
        }
        else
        {
            ValidateClaimBack();
        }
    }
    double TradeChips;
    double TotalTradeChips;
    double TotalCommission;
    /// <summary>
    /// Each call recomputes the per-player amount, the total and the 5% commission, and refreshes
    /// the total label. With IsConfirm false it only refreshes and returns false. For example, 3
    /// members at 100 each give 300 plus 15 commission, shown as "Total : 315".
    /// </summary>
    public bool ValidateSendOut(bool IsConfirm = false)
    {
        if (string.IsNullOrEmpty(EnterMoneyToSend.GetComponent<InputField>().text))
        {
            EnterMoneyToSend.GetComponent<InputField>().text = string.Empty;
            TradeChips = 0;
        }
        else
        {
            // A failed parse leaves TradeChips at 0.
            System.Double.TryParse(EnterMoneyToSend.GetComponent<InputField>().text, out TradeChips);
        }
        TotalTradeChips = SelectedClubMemberList.Count * TradeChips;
        // Writing the parsed value back turns empty or unparsable input into "0". The later
        // TradeChips <= 0 test, not the empty-text test, then rejects it.
        EnterMoneyToSend.GetComponent<InputField>().text = TradeChips.ToString();
        TotalCommission = TotalTradeChips * 5 / 100;
        TradeCommision_Text.text = "Total : " + (TotalTradeChips + TotalCommission);
        TradeCommision_Text.gameObject.SetActive(true);
        if (!IsConfirm)
        {
            return false;
        }
        if (string.IsNullOrEmpty(EnterMoneyToSend.GetComponent<InputField>().text) || TradeChips <= 0)
        {
            MessageToast.instance.ShowMessage("please enter the amount");
            return false;
        }
        if (SelectedClubMemberList.Count < 1)
        {
            MessageToast.instance.ShowMessage("please select a member");
            return false;
        }
        // The balance check includes the commission, so 315 is needed in the example above, not
        // 300.
        if (TotalTradeChips + TotalCommission > ClubChips)
        {
            MessageToast.instance.ShowMessage("Insufficient club balance");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Checks the per-player claim amount against MaxClaimBack. An amount over the limit turns the
    /// status text yellow and shows a toast only on confirm. For example, with a limit of 20, input
    /// 25 fails and input 20 passes the limit check.
    /// </summary>
    public bool ValidateClaimBack(bool IsConfirm = false)
    {
        if (string.IsNullOrEmpty(EnterMoneyToSend.GetComponent<InputField>().text))
        {
            EnterMoneyToSend.GetComponent<InputField>().text = string.Empty;
            TradeChips = 0;
        }
        else
        {
            System.Double.TryParse(EnterMoneyToSend.GetComponent<InputField>().text, out TradeChips);
        }
        if (TradeChips > 0)
        {
            // The field is rewritten only for a positive amount, so empty input stays empty here.
            EnterMoneyToSend.GetComponent<InputField>().text = TradeChips.ToString();
        }
        if (TradeChips > MaxClaimBack)
        {
            TxtMinClaimBackStatus.text = $"Max claim-back per player: {MaxClaimBack}".Colored(Colors.yellow);
            if (!IsConfirm)
            {
                return false;
            }
            MessageToast.instance.ShowMessage("Insufficient member balance");
            return false;
        }
        if (string.IsNullOrEmpty(EnterMoneyToSend.GetComponent<InputField>().text) || TradeChips <= 0)
        {
            MessageToast.instance.ShowMessage("please enter the amount");
            return false;
        }
        if (SelectedClubMemberList.Count < 1)
        {
            MessageToast.instance.ShowMessage("please select a member");
            return false;
        }

        return true;
    }
    /// <summary>
    /// The mode comes from the header text. The club id comes from the first selected member, and
    /// every selected UserID is sent. Send out passes the per-player amount, the commission and
    /// type "0". Claim back passes commission "0", type "1" and true. The outcome arrives later
    /// through Traderesponse.
    /// </summary>
    public void onClickSendOutConfirmButton()
    {
        if (ChipSendOutComponent_Header.GetComponent<Text>().text == "Send Out")
        {
            if (ValidateSendOut(true))
            {
                List<string> SelectedMemberId = SelectedClubMemberList.Select(x => x.UserID.ToString()).ToList();
                ControllerLobby.instance.TradeRequest(SelectedClubMemberList[0].ClubID, SelectedMemberId, TradeChips.ToString(), TotalCommission.ToString(), "0", false);
                ChipSendOutComponent.gameObject.SetActive(false);
                DisSelectAllMember();
            }

        }
        else
        {
            if (ValidateClaimBack(true))
            {
                List<string> SelectedMemberId = SelectedClubMemberList.Select(x => x.UserID.ToString()).ToList();
                ControllerLobby.instance.TradeRequest(SelectedClubMemberList[0].ClubID, SelectedMemberId, TradeChips.ToString(), "0", "1", true);
                ChipSendOutComponent.gameObject.SetActive(false);
                DisSelectAllMember();
            }
        }
    }
    /// <summary>
    /// Closing the panel also drops the whole selection.
    /// </summary>
    public void onClickSendOutButtonClose()
    {
        ChipSendOutComponent.gameObject.SetActive(false);
        DisSelectAllMember();
        SelectedClubMemberList.Clear();
    }
    #endregion
    #region Send VIP Component



    [Header("Send VIP Component")]
    [SerializeField] GameObject SendVIP_Member;
    [SerializeField] GameObject VIP_Item_Container, VIP_Items;
    /// <summary>
    /// Opens the VIP tab and rebuilds its rows from CML, the most recent member list received, so
    /// it is empty until HandleClubMember has run.
    /// </summary>
    public void OnClickSendVIP()
    {
        txtSearchVIP.text = string.Empty;
        txtSearchTrade.text = string.Empty;
        txtSearchMember.text = string.Empty;
        Debug.Log("OnClickSendVIPOnClickSendVIP");
        SelectedClubMemberList.Clear();
        DisSelectVipMember();
        TradeButton.GetComponent<Image>().sprite = NonSelectedSprite;
        SendVIPButton.GetComponent<Image>().sprite = SelectedSprite;
        TradeRecordButton.GetComponent<Image>().sprite = NonSelectedSprite;
        TradeComponent.SetActive(false);
        SendVIPComponent.SetActive(true);
        TradeRecordComponent.SetActive(false);
        SelectedMember(SendVIP_Member.transform, CML);

    }

    /// <summary>
    /// Opens the club chip top-up view. The config it passes sets only heartChipsRatio, taken from
    /// the stored user profile.
    /// </summary>
    public void ExchangeDimondToChips()
    {


        AddChipsInClub.SetActive(true);
        ModelGeneric.ChipsAddConfig chipconfig = new ModelGeneric.ChipsAddConfig();
        chipconfig.heartChipsRatio = Preference.GetUserProfile().HeartRate;
        AddChipsInClub.transform.GetComponent<ClubExchange>().SetClubConfig(clubid, chipconfig);

    }

    /// <summary>
    /// Unticks every row under SendVIP_Member's parent, used when the VIP tab opens.
    /// </summary>
    void DisSelectVipMember()
    {
        Transform ObjTransform = SendVIP_Member.transform.parent;
        for (int i = 0; i < ObjTransform.childCount; i++)
        {
            ObjTransform.GetChild(i).GetComponent<ClubMember>().SelectMember.isOn = false;
        }
    }
    #region Trade Record Compunent



    [Header("Send TradeRecord Component")]
    [SerializeField] GameObject TradeRecord_Member;
    [SerializeField] GameObject AddChipsInClub;
    [SerializeField] Button BtnPlusChips;
    /// <summary>
    /// Requests records for ControllerLobby.SelectedClubId rather than the clubid field. The
    /// plus-chips button is hidden for co-owner and member roles and shown for every other role.
    /// </summary>
    public void OnClickTradeRecord()
    {
        txtSearchVIP.text = string.Empty;
        txtSearchTrade.text = string.Empty;
        txtSearchMember.text = string.Empty;
        SelectedClubMemberList.Clear();
        ControllerLobby.instance.GetTradeRecord(ControllerLobby.SelectedClubId);
        TradeButton.GetComponent<Image>().sprite = NonSelectedSprite;
        SendVIPButton.GetComponent<Image>().sprite = NonSelectedSprite;
        TradeRecordButton.GetComponent<Image>().sprite = SelectedSprite;
        TradeComponent.SetActive(false);
        SendVIPComponent.SetActive(false);
        TradeRecordComponent.SetActive(true);
        if (ControllerLobby.SelectedClubMemberType == ((int)MemberType.CO_OWNER) || ControllerLobby.SelectedClubMemberType == ((int)MemberType.MEMBER))
        {
            BtnPlusChips.gameObject.SetActive(false);
        }
        else
        {
            BtnPlusChips.gameObject.SetActive(true);
        }
    }
    void ClearMemberList()
    {
        foreach (var item in objMemberList)
        {
            Destroy(item._gameObject);
        }
        objMemberList.Clear();
    }
    #endregion
    #endregion
    #region Common Function
    /// <summary>
    /// Replaces all member rows and stores the list in CML for the VIP tab. The balance is read
    /// from the entry whose UserID equals the local user id, so the list is expected to contain
    /// that user; the value is parsed with double.Parse.
    /// </summary>
    void HandleClubMember(List<ModelGeneric.ClubMemberList> cML)
    {
        ClearMemberList();
        CML = cML;
        ClubChips = double.Parse(CML.Where(x => x.UserID == Preference.GetUserId()).FirstOrDefault().Chips);
        for (int i = 0; i < cML.Count; i++)
        {
            var Go = Instantiate(_ClubMember.gameObject, _ClubMember.transform.parent, false);
            Go.SetActive(true);
            Go.GetComponent<ClubMember>().SetMemberProperties(cML[i], string.Empty);
            objMemberList.Add(new Member() { _gameObject = Go.gameObject, _Name = cML[i].PlayerName, _UserId = cML[i].NewUserId });
        }
        ClubChips_Text.text = ClubChips.ToString();
        if (clubamountupdateEvent != null)
        {
            clubamountupdateEvent(ClubChips);
        }

    }

    /// <summary>
    /// Unticks every row under the member template's parent. It runs on tab open, after a confirmed
    /// trade and on panel close.
    /// </summary>
    public void DisSelectAllMember()
    {
        Transform ObjTransform = _ClubMember.transform.parent;
        for (int i = 0; i < ObjTransform.childCount; i++)
        {
            ObjTransform.GetChild(i).GetComponent<ClubMember>().SelectMember.isOn = false;
        }
    }
    /// <summary>
    /// Opens the VIP item picker only when a recipient is selected.
    /// </summary>
    public void OnClickSendVIP_Button()
    {
        if (SelectedClubMemberList.Count > 0)
        {
            VIP_Item_Container.gameObject.SetActive(true);
            HandleVIPItems();
        }
        else
        {
            Debug.Log("Please select member");
            MessageToast.instance.ShowMessage("Please select member");
        }
    }
    public void OnClickCloseSendVIP_Button()
    {
        VIP_Item_Container.gameObject.SetActive(false);
    }
    void ClearVIPItems()
    {
        foreach (var item in VipObjectList)
        {
            Destroy(item);
        }
        VipObjectList.Clear();
    }
    /// <summary>
    /// Lists shop items whose ItemType contains "VIP Card", "TimeBank" or "Emoji" and whose days
    /// equals 30, sorted by type. Each item row gets the club id from the first entry of CML and
    /// the first selected member as recipient, which the single-selection rule in the VIP tab makes
    /// the only one.
    /// </summary>
    void HandleVIPItems()
    {
        ClearVIPItems();
        List<ModelGeneric.ShopItemList> SIL = new List<ModelGeneric.ShopItemList>();
        List<ModelGeneric.ShopItemList> tempSIL = IAPManager.Instance._ShopItemList.Where(x => (x.ItemType.Contains("VIP Card") || x.ItemType.Contains("TimeBank") || x.ItemType.Contains("Emoji")) && x.days == 30).OrderBy(y => y.ItemType).ToList();
        foreach (var item in tempSIL)
        {
            var Go = Instantiate(VIP_Items.gameObject, VIP_Items.transform.parent, false);
            Go.SetActive(true);
            Go.GetComponent<SendVIPItem>().SetSendVIPItemProperty(CML[0].ClubID, item, SelectedClubMemberList[0].UserID.ToString());
            VipObjectList.Add(Go);
        }

    }
    #endregion

    /// <summary>
    /// Onlicks the close counter.
    /// </summary>
    public void OnClickCloseCounter()
    {
        if (CloseCounterEvent != null)
        {
            CloseCounterEvent();
        }
        TradeComponent.SetActive(true);
        SendVIPComponent.SetActive(false);
        TradeRecordComponent.SetActive(false);
        transform.gameObject.SetActive(false);
    }
    #region Trade Record Functions

    void ClearTradeRecorde()
    {
        foreach (var item in objTradeList)
        {
            Destroy(item._gameObject);
        }
        objTradeList.Clear();
    }
    /// <summary>
    /// Rebuilds the record rows. The searchable id is the trimmed text after the first "to" in
    /// Narration; for example, "abc to 42" gives "42". Without "to", IndexOf returns -1 and the
    /// text from index 1 onward is used.
    /// </summary>
    void TradeRecord(List<ModelGeneric.TradeRecordList> _TradeRecordList)
    {
        ClearTradeRecorde();
        for (int i = 0; i < _TradeRecordList.Count; i++)
        {
            var Go = Instantiate(TradeRecord_Member.gameObject, TradeRecord_Member.transform.parent, false);
            Go.SetActive(true);
            Go.GetComponent<TradedMember>().SetTradedMemberProperties(_TradeRecordList[i]);
            string UserId = _TradeRecordList[i].Narration.Substring(_TradeRecordList[i].Narration.IndexOf("to") + 2, (_TradeRecordList[i].Narration.Length - (_TradeRecordList[i].Narration.IndexOf("to") + 2)));
            objTradeList.Add(new Member() { _gameObject = Go, _Name = _TradeRecordList[i].UserName, _UserId = UserId.Trim() });
        }
    }

    #endregion
    #region  Search for member in trade screen


    /// <summary>
    /// Each Member list pairs a row object with its name and id for searching: VIP and preview
    /// rows, trade-tab members, and trade records.
    /// </summary>
    List<Member> objVipMemberList = new List<Member>();
    List<Member> objMemberList = new List<Member>();
    List<Member> objTradeList = new List<Member>();
    List<ModelGeneric.ClubMemberList> CML = new List<ModelGeneric.ClubMemberList>();
    List<GameObject> VipObjectList = new List<GameObject>();

    /// <summary>
    /// Search member.
    /// </summary>
    /// <param name="SearchText">Search text.</param>
    /// <param name="DataList">Member</param>
    public void SearchMember(string SearchText, List<Member> DataList)
    {

        if (string.IsNullOrEmpty(SearchText))
        {
            foreach (var item in DataList)
            {
                item._gameObject.SetActive(true);
            }
        }
        else if (DataList.Where(x => x._Name.ToLower().StartsWith(SearchText.ToLower()) || x._UserId.ToLower().StartsWith(SearchText.ToLower())).Count<Member>() > 0)
        {
            foreach (var item in DataList)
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
            foreach (var item in DataList)
            {
                item._gameObject.SetActive(false);
            }
            MessageToast.instance.ShowMessage("No data found!");
        }
    }
    #endregion
}
