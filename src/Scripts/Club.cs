/*
 * Drives the club detail panel: UpdateClubInfo or UpdateNewClubInfo picks a club record, keeps it
 * in _BCL and in the Preference and ControllerLobby statics, and draws the header. While the panel
 * is enabled, it listens to ControllerLobby events. Their handlers rebuild the table grid and the
 * level-offer list from template clones, refresh the header, toggle the notification badges or
 * close the panel. The notification and club-info handlers ignore ids other than _BCL.ClubId. Most
 * members read _BCL, so a club has to be picked before events or clicks arrive. The four dialog
 * buttons hand the picked club's data to their dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The club detail screen: the club's header, its table grid, and its Members, Counter, Data and Union dialogs.</summary>
public class Club : MonoBehaviour
{
    /// <summary>
    /// Set again in both Awake and OnEnable, so it points at the Club component that last woke or
    /// was enabled.
    /// </summary>
    public static Club instance;

    /// <summary>
    /// The selected club record. Nearly every handler and button reads it, so UpdateClubInfo or
    /// UpdateNewClubInfo has to run first.
    /// </summary>
    public ModelGeneric.BriefClubList _BCL;

    [Header("Club Info")]
    public Text ClubName;
    public Text ClubID;
    public Image ClubImage;
    public Image MemberTypeIcon;
    public Text UnionName;

    [Header("Club Tables")]
    public GameObject ClubTableItem;
    public Transform ClubTableParent;

    [Header("Club Dialogs")]
    public GameObject DialogMembers;
    public GameObject DialogCounter;
    public GameObject DialogClubData;
    public GameObject DialogUnion;

    [Header("Buttons")]
    public Button BtnMembers;
    public Button BtnCounter;
    public Button BtnClubData;
    public Button BtnUnion;
    public Button BtnClose;

    [Header("Notifications")]
    public GameObject NewMemberNotification;
    public GameObject EmailNotification;

    [Header("Club Level")]
    public GameObject ClubLevelOfferItem;
    public Transform ClubLevelOfferParent;

    /// <summary>
    /// Request body for the club Data dialog, filled in OnClickClubData with the club id and the
    /// signed-in user's id as a string.
    /// </summary>
    [Serializable]
    public class ClubData
    {
        public string clubid;
        public string userID;
    }

    /// <summary>
    /// Hold only live clones; ClearItems destroys and empties a list before each rebuild, so a new
    /// response replaces rows instead of adding to them.
    /// </summary>
    List<GameObject> ClubTables = new List<GameObject>();
    List<GameObject> ClubLevelOffers = new List<GameObject>();
    /// <summary>
    /// True only when an admin has pending join requests; it is reset on each club switch and
    /// passed to the Members dialog.
    /// </summary>
    bool IsNewMemberRequest;

    /// <summary>
    /// Hides both templates and both badges and closes the dialogs before the first OnEnable runs.
    /// </summary>
    void Awake()
    {
        instance = this;
        ClubTableItem.SetActive(false);
        ClubLevelOfferItem.SetActive(false);
        NewMemberNotification.SetActive(false);
        EmailNotification.SetActive(false);
        CloseDialog();
    }

    /// <summary>
    /// The subscriptions here match those removed in OnDisable one for one, so a hidden panel gets
    /// no events. ControllerLobby.instance must already exist when the panel is enabled.
    /// OnGetClubMailNotification is a static event, unlike the others.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        ControllerLobby.instance.ClubTableEvent += HandleClubTables;
        ControllerLobby.instance.OnGetClubInfo += HandleClubInfo;
        ControllerLobby.instance.ClubNewMemberevent += HandleNewMembers;
        ControllerLobby.instance.NewMemberNotificationEvent += HandleNewMemberNotification;
        ControllerLobby.instance.ClubTableNotifictionEvent += HandleClubTableNotification;
        ControllerLobby.OnGetClubMailNotification += HandleClubMailNotification;
        ControllerLobby.instance.eventUnionCreated += HandleUnionCreated;
        ControllerLobby.instance.AddChipsInClubEvent += HandleChipsAddedInClub;
        ControllerLobby.instance.LevelRatingEvent += HandleLevelRating;
        ControllerLobby.instance.ClubLevelEnhancedEvent += HandleClubLevelEnhanced;
        ControllerLobby.instance.EditClubDetailsEvent += HandleClubDetailsEdited;
        ControllerLobby.instance.ClubDeletdevent += HandleClubLeft;
        ControllerLobby.instance.ClubQuitevent += HandleClubLeft;

        BtnMembers.onClick.AddListener(OnClickMembers);
        BtnCounter.onClick.AddListener(OnClickCounter);
        BtnClubData.onClick.AddListener(OnClickClubData);
        BtnUnion.onClick.AddListener(OnClickUnion);
        BtnClose.onClick.AddListener(OnClickClose);
    }

    void OnDisable()
    {
        ControllerLobby.instance.ClubTableEvent -= HandleClubTables;
        ControllerLobby.instance.OnGetClubInfo -= HandleClubInfo;
        ControllerLobby.instance.ClubNewMemberevent -= HandleNewMembers;
        ControllerLobby.instance.NewMemberNotificationEvent -= HandleNewMemberNotification;
        ControllerLobby.instance.ClubTableNotifictionEvent -= HandleClubTableNotification;
        ControllerLobby.OnGetClubMailNotification -= HandleClubMailNotification;
        ControllerLobby.instance.eventUnionCreated -= HandleUnionCreated;
        ControllerLobby.instance.AddChipsInClubEvent -= HandleChipsAddedInClub;
        ControllerLobby.instance.LevelRatingEvent -= HandleLevelRating;
        ControllerLobby.instance.ClubLevelEnhancedEvent -= HandleClubLevelEnhanced;
        ControllerLobby.instance.EditClubDetailsEvent -= HandleClubDetailsEdited;
        ControllerLobby.instance.ClubDeletdevent -= HandleClubLeft;
        ControllerLobby.instance.ClubQuitevent -= HandleClubLeft;

        BtnMembers.onClick.RemoveListener(OnClickMembers);
        BtnCounter.onClick.RemoveListener(OnClickCounter);
        BtnClubData.onClick.RemoveListener(OnClickClubData);
        BtnUnion.onClick.RemoveListener(OnClickUnion);
        BtnClose.onClick.RemoveListener(OnClickClose);
    }

    /// <summary>
    /// Switching clubs: stores the record, closes the dialogs, and removes the previous club's rows
    /// and badges before drawing the header. New rows appear only when ClubTableEvent fires. A
    /// given sprite is shown as it is; with null, the image is fetched from imgUrl.
    /// </summary>
    public void UpdateClubInfo(ModelGeneric.BriefClubList bcl, Sprite clubSprite = null)
    {
        Debug.Log(("Open Club ::: ").Colored(Colors.red) + bcl.ClubId);
        SelectClub(bcl);
        CloseDialog();
        ClearClubTables();
        IsNewMemberRequest = false;
        NewMemberNotification.SetActive(false);
        EmailNotification.SetActive(false);
        ShowClubInfo(clubSprite);
    }

    /// <summary>
    /// Builds a record for a club this user has just created: owner role, zero current tables and
    /// no union id, so the header hides the union name. It then asks for the table list and the
    /// club list.
    /// </summary>
    public void UpdateNewClubInfo(ModelGeneric.NewClub newClub)
    {
        ModelGeneric.BriefClubList bcl = new ModelGeneric.BriefClubList();
        bcl.ClubId = newClub.clubid;
        bcl.UserID = newClub.ClubOwner;
        bcl.ClubName = newClub.clubName;
        bcl.Clubstatus = newClub.ClubStatus;
        bcl.imgUrl = newClub.Clubimg;
        bcl.chips = newClub.chips;
        bcl.Clublevel = newClub.Clublevel;
        bcl.RakeOption = newClub.RakeOption;
        bcl.MemberType = (int)MemberType.OWNER;
        bcl.CurrentTables = "0";
        UpdateClubInfo(bcl);
        ControllerLobby.instance.GetTablesInClub(bcl.ClubId);
        ControllerLobby.instance.CurrentClubs();
    }

    public void CloseDialog()
    {
        DialogMembers.SetActive(false);
        DialogCounter.SetActive(false);
        DialogClubData.SetActive(false);
        DialogUnion.SetActive(false);
    }

    void SelectClub(ModelGeneric.BriefClubList bcl)
    {
        _BCL = bcl;
        Preference.CurrentSelectedClub = bcl.ClubId;
        Preference.SetMemberType(bcl.MemberType);
        Preference.LastJoinedBriefClubList = bcl;
        ControllerLobby.SelectedClubId = bcl.ClubId;
        ControllerLobby.SelectedUnionId = bcl.UnionId;
        ControllerLobby.SelectedUnionName = bcl.UnionName;
        ControllerLobby.SelectedClubMemberType = bcl.MemberType;
    }

    void ShowClubInfo(Sprite clubSprite)
    {
        ClubName.text = _BCL.ClubName;
        ClubID.text = "Club ID : " + _BCL.ClubId;
        if (clubSprite != null)
        {
            ClubImage.sprite = clubSprite;
        }
        else if (!string.IsNullOrEmpty(_BCL.imgUrl))
        {
            StartCoroutine(Utility.GetImageFromURL(_BCL.imgUrl, ClubImage));
        }

        // Any member type other than MEMBER gets a role icon; plain members get none.
        if (_BCL.MemberType != (int)MemberType.MEMBER)
        {
            MemberTypeIcon.gameObject.SetActive(true);
            MemberTypeIcon.sprite = Utility.GetClubMemberType(_BCL.MemberType);
        }
        else
        {
            MemberTypeIcon.gameObject.SetActive(false);
        }

        // A club counts as being in a union when UnionId is non-empty; the union name is then
        // shown, and otherwise it is blanked and hidden.
        bool isInUnion = !string.IsNullOrEmpty(_BCL.UnionId);
        UnionName.gameObject.SetActive(isInUnion);
        UnionName.text = isInUnion ? _BCL.UnionName : string.Empty;
    }

    bool IsAdmin()
    {
        return _BCL.MemberType == (int)MemberType.OWNER || _BCL.MemberType == (int)MemberType.MANAGER;
    }

    /// <summary>
    /// Admins may create tables in a club outside any union. Inside a union, they may do so only if
    /// the club founded the union or the union lets everyone create. For example, a manager whose
    /// club is in a union with both flags false gets no create slot.
    /// </summary>
    bool CanCreateTable()
    {
        return IsAdmin() && (string.IsNullOrEmpty(_BCL.UnionId) || _BCL.IsUnionFounder || _BCL.IsEveryoneCreateTable);
    }

    void ClearClubTables()
    {
        ClearItems(ClubTables);
    }

    void ClearItems(List<GameObject> items)
    {
        foreach (GameObject item in items)
        {
            Destroy(item);
        }
        items.Clear();
    }

    /// <summary>
    /// isNewAddTable true with a null table makes the create-table slot; every row gets the club id
    /// to act on.
    /// </summary>
    void AddClubTable(bool isNewAddTable, ModelGeneric.TableInfoModel table)
    {
        GameObject go = Instantiate(ClubTableItem, ClubTableParent, false);
        go.SetActive(true);
        go.GetComponent<ClubTable>().SetTableProperties(_BCL.ClubId, isNewAddTable, table);
        ClubTables.Add(go);
    }

    /// <summary>
    /// Rebuilds the grid from scratch: the create slot, when allowed, comes first, then one row per
    /// table in array order. An empty array leaves only the create slot, or nothing.
    /// </summary>
    void HandleClubTables(ModelGeneric.TableInfoModel[] tables)
    {
        ClearClubTables();
        if (CanCreateTable())
        {
            AddClubTable(true, null);
        }
        foreach (ModelGeneric.TableInfoModel table in tables)
        {
            AddClubTable(false, table);
        }
    }

    /// <summary>
    /// Skips info for any other club, such as a late reply after a switch. It passes the sprite
    /// already shown, so the image is not fetched again while one is set.
    /// </summary>
    void HandleClubInfo(ModelGeneric.BriefClubList clubData)
    {
        if (clubData == null || clubData.ClubId != _BCL.ClubId)
        {
            return;
        }
        SelectClub(clubData);
        ShowClubInfo(ClubImage.sprite);
    }

    /// <summary>
    /// Non-admins never see the badge, even when the list has entries; a null or empty list clears
    /// it.
    /// </summary>
    void HandleNewMembers(List<ModelGeneric.ClubNewMemberList> newMembers)
    {
        IsNewMemberRequest = IsAdmin() && newMembers != null && newMembers.Count > 0;
        NewMemberNotification.SetActive(IsNewMemberRequest);
    }

    /// <summary>
    /// Only a signal: the member list is fetched again and comes back through ClubNewMemberevent to
    /// HandleNewMembers.
    /// </summary>
    void HandleNewMemberNotification(string clubid)
    {
        if (!string.IsNullOrEmpty(clubid) && clubid == _BCL.ClubId)
        {
            ControllerLobby.instance.GetNewMembersInClub(clubid);
        }
    }

    /// <summary>
    /// A table change in this club triggers a refetch, which comes back through HandleClubTables.
    /// </summary>
    void HandleClubTableNotification(string clubid)
    {
        if (clubid == _BCL.ClubId)
        {
            ControllerLobby.instance.GetTablesInClub(clubid);
        }
    }

    /// <summary>
    /// The status is not read; the club info is fetched again, so the new union id and name reach
    /// the header through HandleClubInfo.
    /// </summary>
    void HandleUnionCreated(bool status)
    {
        ControllerLobby.instance.GetClubInfo(_BCL.ClubId);
    }

    void HandleClubMailNotification(int emailCount)
    {
        EmailNotification.SetActive(emailCount > 0);
    }

    /// <summary>
    /// Keeps _BCL.chips in step, so the Counter dialog opens with the new balance next time, and
    /// also updates the dialog now in case it is open.
    /// </summary>
    void HandleChipsAddedInClub(ModelGeneric.ChipsAddInClub chipsAddInClub)
    {
        _BCL.chips = chipsAddInClub.chips;
        DialogCounter.GetComponent<ClubCounter>().UpdateClubChips(chipsAddInClub.chips);
    }

    /// <summary>
    /// Rebuilt like the table grid: the old offers are destroyed, then one clone is made per
    /// rating, each given the club id.
    /// </summary>
    void HandleLevelRating(List<ModelGeneric.ClubRating> clubRatings)
    {
        ClearItems(ClubLevelOffers);
        foreach (ModelGeneric.ClubRating clubRating in clubRatings)
        {
            GameObject go = Instantiate(ClubLevelOfferItem, ClubLevelOfferParent, false);
            go.SetActive(true);
            go.GetComponent<ClubLevelOffer>().UpdateInfo(_BCL.ClubId, clubRating);
            ClubLevelOffers.Add(go);
        }
    }

    /// <summary>
    /// Only the stored level changes; nothing on screen is redrawn here.
    /// </summary>
    void HandleClubLevelEnhanced(int level)
    {
        _BCL.Clublevel = level;
    }

    void HandleClubDetailsEdited()
    {
        ControllerLobby.instance.GetClubInfo(_BCL.ClubId);
    }

    /// <summary>
    /// Handles both deletion and quitting: shows the message it is given and closes the panel.
    /// </summary>
    void HandleClubLeft(string msg)
    {
        MessageToast.instance.ShowMessage(msg);
        OnClickClose();
    }

    /// <summary>
    /// The dialog is activated before InitDialog, so its own OnEnable runs first.
    /// </summary>
    void OnClickMembers()
    {
        DialogMembers.SetActive(true);
        DialogMembers.GetComponent<ClubMemberHandler>().InitDialog(IsNewMemberRequest);
    }

    void OnClickCounter()
    {
        DialogCounter.SetActive(true);
        DialogCounter.GetComponent<ClubCounter>().InitDialog(_BCL.ClubId, _BCL.chips);
    }

    /// <summary>
    /// Gives the dialog the club id, then requests the club's data; this class does not handle the
    /// reply.
    /// </summary>
    void OnClickClubData()
    {
        DialogClubData.SetActive(true);
        DialogClubData.GetComponent<DialogClubDataScript>().setClubId(_BCL.ClubId);
        ClubData clubData = new ClubData();
        clubData.clubid = _BCL.ClubId;
        clubData.userID = Preference.GetUserId().ToString();
        ControllerLobby.instance.GetClubData(clubData);
    }

    /// <summary>
    /// Unlike the other buttons, this does not activate DialogUnion. InitDialog gets whether the
    /// club is in a union, the founder flag, the role, and the union name and id.
    /// </summary>
    void OnClickUnion()
    {
        DialogUnion.GetComponent<UnionPopupController>().InitDialog(!string.IsNullOrEmpty(_BCL.UnionId), _BCL.IsUnionFounder,
            (MemberType)_BCL.MemberType, _BCL.UnionName, _BCL.UnionId);
    }

    /// <summary>
    /// Deactivating triggers OnDisable, which removes every event and button subscription.
    /// </summary>
    void OnClickClose()
    {
        CloseDialog();
        gameObject.SetActive(false);
    }
}
