/*
 * Drives the lobby's traffic with the game server. Most request methods build a small dictionary
 * or model object, log it, and send it with PhotonManager.Instance.WebRPC under a named RPC.
 * Replies arrive in OnWebRpcResponse, which picks a branch by searching the reply text for those
 * RPC names, then updates the cached profile, toggles panels or raises one of the events and
 * stored callbacks declared here. OnEnable attaches this component to PhotonManager and subscribes
 * to the shop and in-app purchase events before firing the startup requests, and OnDisable undoes
 * both. State that a reply needs is left behind by its request: planid, CardName, tblInfo,
 * IsCheckMannually, TableInfo, the union callback fields, and the static club and union selections
 * that several requests copy into their payloads. The Photon connection callbacks reload the
 * profile, reopen the selected club's data, and load the game scene once a room is joined.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Pathfinding.Serialization.JsonFx;
using UnityEngine.Networking;

/// <summary>
/// Scene component that is also the Photon callback target and the server reply target while
/// enabled. Other scripts reach it through the static instance to send requests and to subscribe to
/// the reply events.
/// </summary>
public class ControllerLobby : MonoBehaviour, IPhotonCallbacks, IServerResponceCallBacks {

    /// <summary>
    /// Reward dialog. It is hidden whenever a loginreward reply arrives and shown again only for an
    /// automatic check that finds an uncollected, eligible reward.
    /// </summary>
    public GameObject DialogConsecutiveLoginReward;

    /// <summary>
    /// The active state of this club view decides how pushed club notifications are handled. While
    /// it is inactive, disband and join-accept notices reload the club list. While it is active,
    /// they are forwarded to the club notification events.
    /// </summary>
    public Transform ClubItem;

    /// <summary>
    /// IsRefreshing is written by LoadMainData and by the change-password reply. IsCheckMannually
    /// is written by getLoginReward and read by the loginreward reply to decide whether the reward
    /// dialog may open by itself.
    /// </summary>
    private bool IsRefreshing, IsCheckMannually;
    private bool getingRewad;
    /// <summary>
    /// Set unconditionally in Awake and only when empty in OnEnable. A newly awakened lobby
    /// component therefore replaces an older reference.
    /// </summary>
    public static ControllerLobby instance;

    [SerializeField]
    private Text TextPlayerStatus;
    [SerializeField]
    private Text TextDiamond, TextChips;
    [SerializeField]
    private Image CardImage;
    /// <summary>
    /// Indexed directly by the profile's CardType in UpdateDiamondAndChips. The array needs an
    /// entry for every CardType the server can send, including 0 for the inactivated state.
    /// </summary>
    [SerializeField]
    private Sprite[] CardPic;


    //Royal_flush
    [Header("LOBBYLIST")]
    public GameObject ContentRoyalFlush;
    public GameObject ContentMuflis;
    /// <summary>
    /// Row prefab used for both RoyalFlush and Muflis tables. The lobby list handler writes into
    /// fixed child positions, so the prefab's hierarchy must keep that layout: name at child 0/1,
    /// players at 1/0, boot at 2/0, and buy-in text under child 3.
    /// </summary>
    public GameObject PrefabItemRoyalFlush;


    /// <summary>
    /// Opened instead of joining when the player's chips are below a table's BootAmount
    /// (gettableinfo reply) or InitialBet (lobby row click).
    /// </summary>
    [Header("Low Balance PopUp")]
    public Transform LowBalancePopUp;

    /// <summary>
    /// Static selections shared with the club screens. SelectedUnionId is copied into the
    /// union-aware requests such as trades, exports, table lists and admin details, and it is
    /// cleared after a successful union disband or quit.
    /// </summary>
    public static string SelectedClubId;
    public static string SelectedUnionId;
    public static string SelectedUnionName;
    public static int SelectedClubMemberType;

    [SerializeField]
    private Transform BindUserPanel;
    [SerializeField]
    private Transform BindEmailPanel;

    private string Clubid;
    private string Membertype;

    /// <summary>
    /// Dictionary keys for the diamond plan request built in GetDiamondsPlan.
    /// </summary>
    public const string CURRENT_VERSION = "CurrentVersion";
    public const string PLAN_FORE = "PlanFor";

    /// <summary>
    /// Replaced wholesale by each notice reply. Only entries with IsActive set are turned into
    /// notice dialogs.
    /// </summary>
    public ModelGeneric.NoticeModel[] _NoticeList;
    /// <summary>
    /// Replaced by each cdata reply and not read elsewhere in this class.
    /// </summary>
    public ModelGeneric.CareerData[] _CareerData;
    /// <summary>
    /// Activated by a lobbytablelist reply. While it is active, profile and purchase replies ask
    /// its DialogLobbySelectionScript to refresh the chip and diamond labels.
    /// </summary>
    public GameObject DialogLobbySelection;

    /// <summary>
    /// Payload for the getprofile RPC. It pairs the numeric user id with Unity's device identifier.
    /// </summary>
    public class UserProfileId
    {
        public long UserId { get; set; }
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// Raised with "success" after a table is created. The createctable reply is processed only
    /// while this event has a subscriber.
    /// </summary>
    public event DelegateDialogNewGame eventDialogNewGame;
    public delegate void DelegateDialogNewGame(string msg);

    /// <summary>
    /// Runs before OnEnable, so instance is already set when the startup requests go out.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameDialogController.instance.SetDefaultCamera();


    }

    /// <summary>
    /// Startup sequence. The loading dialog goes up first. The component is attached to
    /// PhotonManager before any request, so the replies can reach OnWebRpcResponse. The
    /// subscriptions here are matched one for one in OnDisable. Each reply is dispatched by its own
    /// text, so the handlers do not rely on the order in which these requests are sent.
    /// </summary>
    void OnEnable()
    {
        // Keeps a reference set in Awake when one already exists; only an empty reference is
        // filled here.
        if (instance == null)
        {
            instance = this;
        }
        // Hidden again by reply handlers such as getplanlist, shop, notice, cdata and currentclub,
        // or by ConnectedToMaster.
        GameDialogController.instance.ShowLoadingDialog("Loading Data");

        // Registers this component under both callback interfaces it implements, so connection
        // events and WebRPC replies both come back here. OnDisable calls Detach to reverse it.
        PhotonManager.Instance.Attach(this, this);

        // Shop rows raise this event. The private PurchaseItem overload checks diamonds before
        // sending anything.
        FinancialTipsItem.PurchaseChips_ItemEvent += PurchaseItem;
        // A completed store purchase is forwarded to the server as an inapppurchase RPC. The reply
        // then updates the diamonds and chips.
        IAPManager.InAppCompleteSuccessfullyEvent += sendPurchaseData;

        DeviceManager.Instance.RefreshIpAddress();
        DeviceManager.Instance.DisableGPSservices();

        // The profile is requested first. Its reply can trigger further requests: the referral
        // bonus status, and the login reward when today's reward is not collected.
        GetUserProfile();
        LoadLobbyData();

        GetContactInfo();
        GetNotice();
        GetPreviousGameInfo();
    }

    /// <summary>
    /// Sends the user id, as a string, under previousgameinfo.
    /// </summary>
    void GetPreviousGameInfo()
    {

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", Preference.GetUserId().ToString());
        Debug.Log(String.Format("Request RPC:::GET_PREVIOUS_GAME_INFO:[{0}]::data", "previousgameinfo").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("previousgameinfo", req);
    }

    /// <summary>
    /// Local check before spending diamonds. Example: an item needing 50 diamonds with 30 in the
    /// profile only shows the toast, while 30 needed with 50 held goes on to the server request.
    /// </summary>
    private void PurchaseItem(ModelGeneric.ShopItemList item)
    {
        if (item.requireddiamond > Preference.GetUserProfile().Diamond)
            MessageToast.instance.ShowMessage("Sorry ! You don't have enough diamond");
        else
        {
            // Calls the string overload, which remembers the item id for the purchaseItem reply.
            PurchaseItem(item.ItemID);
        }
    }

    public event AUtomaticClubLoadDelegate AUtomaticClubLoadEvent;
    public delegate void AUtomaticClubLoadDelegate(string clubid);

    void Start()
    {

    }

    /// <summary>
    /// Requests the server's copy of the profile. The getprofile reply merges it into the locally
    /// cached profile and refreshes the header labels. Many replies call this again to pick up
    /// changed balances.
    /// </summary>
    public void GetUserProfile()
    {
        UserProfileId req = new UserProfileId();
        req.UserId = Preference.GetUserProfile().UserId;
        // The device identifier travels with the user id in the same payload.
        req.DeviceId = SystemInfo.deviceUniqueIdentifier;

        Debug.Log(String.Format("Request RPC:::GET_PROFILE:[{0}]::data", "getprofile").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getprofile", req);
    }

    /// <summary>
    /// Always re-requests the profile. With IsRefreshLobbyData set, it also reloads the club list,
    /// the career data and the lobby mail (GetEmail with no club id). isRefreshing is only stored
    /// in the IsRefreshing field.
    /// </summary>
    public void LoadMainData(bool isRefreshing, bool IsRefreshLobbyData = false)
    {
        IsRefreshing = isRefreshing;
        GetUserProfile();
        if (IsRefreshLobbyData)
        {
            CurrentClubs();
            GetCareerData();
            GetEmail(null);
        }
    }

    /// <summary>
    /// Writes the cached diamonds and chips into the header, picks the card sprite by CardType, and
    /// shows the VIP status. Example: CardType 2 with DayRemain 12 shows sprite 2 and "12 days
    /// left", while CardType 0 shows sprite 0 and "Inactivated".
    /// </summary>
    public void UpdateDiamondAndChips()
    {
        TextDiamond.text = Preference.GetUserProfile().Diamond.ToString();
        TextChips.text = Preference.GetUserProfile().Chips.ToString();

        // Throws if CardType is outside CardPic's range.
        CardImage.sprite = CardPic[Preference.GetUserProfile().CardType];

        if (Preference.GetUserProfile().CardType != 0)
        {
            TextPlayerStatus.text = Preference.GetUserProfile().DayRemain.ToString() + " days left";
        }
        else
        {
            TextPlayerStatus.text = "Inactivated";
        }
        
    }


    /// <summary>
    /// Reverses OnEnable. The null check keeps teardown from throwing when PhotonManager.Instance
    /// is no longer available. Unsubscribing stops the static purchase events from calling into a
    /// disabled lobby.
    /// </summary>
    void OnDisable()
    {
        if (PhotonManager.Instance != null)
            PhotonManager.Instance.Detach();

        FinancialTipsItem.PurchaseChips_ItemEvent -= PurchaseItem;
        IAPManager.InAppCompleteSuccessfullyEvent -= sendPurchaseData;
    }

    /// <summary>
    /// Startup lobby loads: club list, diamond plans, shop items, career data and lobby mail. Each
    /// reply is handled by its own branch in OnWebRpcResponse.
    /// </summary>
    private void LoadLobbyData()
    {
        CurrentClubs();

        GetDiamondsPlan();

        Debug.Log(String.Format("Request RPC:::GET_SHOP_PLAN_LIST:[{0}]::data", "shop").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(null));
        // The shop request carries no payload. Its reply refills the chip and item shelves kept in
        // Preference.
        PhotonManager.Instance.WebRPC("shop", null);

        GetCareerData();

        GetEmail(null);
    }

    /// <summary>
    /// No payload. The reply stores the first contact record in Preference as serialized JSON.
    /// </summary>
    private void GetContactInfo()
    {
        Debug.Log(String.Format("Request RPC:::GET_CONTACT_DETAIL:[{0}]::data", "getcontactdetail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(null));
        PhotonManager.Instance.WebRPC("getcontactdetail", null);
    }

    /// <summary>
    /// The reply spawns one notice dialog per active notice under ViewDialog's notice parent.
    /// </summary>
    private void GetNotice()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", Preference.GetUserId().ToString());

        Debug.Log(String.Format("Request RPC:::GET_NOTICE_PLAN_LIST:[{0}]::data", "notice").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("notice", req);
    }

    /// <summary>
    /// Same shape as GetNotice but sent under gamenotice.
    /// </summary>
    private void GetGameNotice()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", Preference.GetUserId().ToString());

        Debug.Log(String.Format("Request RPC:::GET_GAME_NOTICE:[{0}]::data", "gamenotice").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("gamenotice", req);
    }

    /// <summary>
    /// The reply raises PlayerProfileEditCostEvent with the cost taken from the first entry.
    /// </summary>
    public void GetNameChangeCost()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::PROFILE_CHANGE_COST:[{0}]::data", "profilechangecost").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("profilechangecost", req);
    }

    /// <summary>
    /// The reply shows the server message and then re-requests the profile.
    /// </summary>
    public void ChangePassword(string password)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", Preference.GetUserProfile().UserId.ToString());
        req.Add("Password", password);
        // Only the RPC name is logged here; the dictionary holding the password is not serialized
        // into the log.
        Debug.Log(String.Format("Request RPC:::CHANGE_PASSWORD:[{0}]::data", "changepassword").Colored(Colors.darkblue));
        PhotonManager.Instance.WebRPC("changepassword", req);
    }

    /// <summary>
    /// mannually is remembered for the reply. A manual check suppresses the automatic opening of
    /// the reward dialog, but the reward list is still passed to DelegateLoginRewardsReceivedEvent.
    /// </summary>
    public void getLoginReward(bool mannually)
    {
        IsCheckMannually = mannually;
        GameDialogController.instance.ShowLoadingDialog(null);

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::GET_LOGIN_REWARDS:[{0}]::data", "loginreward").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("loginreward", req);
    }

    /// <summary>
    /// The reply hides the loading dialog. If someone listens on DelegateRewardCollectedEvent, it
    /// reports "success" and reloads the profile.
    /// </summary>
    public void collectRewards()
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::COLLECT_REWARDS:[{0}]::data", "collectdailybonus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("collectdailybonus", req);
    }
    /// <summary>
    /// Item id of the last purchase request. The purchaseItem reply hands it to
    /// ItemPurchaseSuccessEvent, so overlapping purchases report the latest id.
    /// </summary>
    string planid;
    /// <summary>
    /// Sends the purchase and shows the loading dialog. The purchaseItem reply hides the dialog and
    /// shows a success toast.
    /// </summary>
    public void PurchaseItem(string planID)
    {
        planid = planID;
        GameDialogController.instance.ShowLoadingDialog(null);

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("ItemID", planID.ToString());
        Debug.Log(String.Format("Request RPC:::PURCHASE_ITEM:[{0}]::data", "purchaseItem").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("purchaseItem", req);
    }

    /// <summary>
    /// Cost and level are sent as strings. On a successful clubupgraded reply, the new level is
    /// raised through ClubLevelEnhancedEvent and the diamond balance is replaced by the value the
    /// server returns.
    /// </summary>
    public void EnhanceClubLevel(string clubid, string _cost, string _level)
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", Preference.GetUserId().ToString());
        req.Add("clubid", (clubid));
        req.Add("level", (_level));
        req.Add("Cost", (_cost));

        Debug.Log(String.Format("Request RPC:::ENHANCE_RATING:[{0}]::data", "clubupgraded").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubupgraded", req);
    }

    /// <summary>
    /// The reply passes the whole rating list to LevelRatingEvent.
    /// </summary>
    public void ClubRating(string clubid)
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubid));

        Debug.Log(String.Format("Request RPC:::CLUB_RATING:[{0}]::data", "clubrating").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubrating", req);
    }

    /// <summary>
    /// The reply opens the bonus dialog when the server returns at least one entry.
    /// </summary>
    public void GetReferralBonusStatus()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("UserId", Preference.GetUserId().ToString());

        Debug.Log(String.Format("Request RPC:::GET_REFERRAL_BONUS_STATUS:[{0}]::data", "referralbonusstatus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("referralbonusstatus", req);
    }

    /// <summary>
    /// Sent under confirmreferralbonusstatus. The referralbonusstatus branch excludes replies
    /// containing that longer name, so this reply does not reopen the bonus dialog.
    /// </summary>
    public void UpdateReferralBonusStatus()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("UserId", Preference.GetUserId().ToString());

        Debug.Log(String.Format("Request RPC:::UPDATE_REFERRAL_BONUS_STATUS:[{0}]::data", "confirmreferralbonusstatus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("confirmreferralbonusstatus", req);
    }

    /// <summary>
    /// Bypasses WebRPC. GameDialogController uploads the picture and calls one of the two callbacks
    /// with the raw reply text.
    /// </summary>
    public void SendUpdatePicRequest(ModelGeneric.UpdateInfoModel info)
    {
        GameDialogController.instance.UpdateProfilePic(
            (string JsonResponce) =>
            {
                ModelGeneric.ModelModifyProfilePicResponse result = JsonReader.Deserialize<ModelGeneric.ModelModifyProfilePicResponse>(JsonResponce);
                if (result != null)
                {
                    // The same request type serves both pictures: IsUpdateProfilePic picks the
                    // profile event, otherwise the club picture event gets the returned URL.
                    if (info.IsUpdateProfilePic)
                    {
                        if(OnGetUpdatedProfilePic != null)
                        {
                            OnGetUpdatedProfilePic(result.picUrl);
                        }
                    }
                    else
                    {
                        if(OnGetUpdatedClubPic != null)
                        {
                            OnGetUpdatedClubPic(result.picUrl);
                        }
                    }
                }
                else
                {
                    // Reached when the success callback's text does not deserialize into a
                    // response object.
                    MessageToast.instance.ShowMessage("On Success Server not responding! please try later.");
                }
            },
             (string JsonResponce) =>
             {
                 MessageToast.instance.ShowMessage(" Server not responding! please try later.");
             },
             info);
    }

    /// <summary>
    /// Raised from SendUpdatePicRequest with the URL of the uploaded profile picture.
    /// </summary>
    public event GetUpdatedProfilePicCallBack OnGetUpdatedProfilePic;
    public delegate void GetUpdatedProfilePicCallBack(string profilePicUrl);


    /// <summary>
    /// Raised from SendUpdatePicRequest when a club picture was uploaded instead.
    /// </summary>
    public event GetUpdatedClubPicCallBack OnGetUpdatedClubPic;
    public delegate void GetUpdatedClubPicCallBack(string updateProfilePicUrl);

    /// <summary>
    /// The reply passes the first cost entry to ClubEditCostEvent.
    /// </summary>
    public void ClubEditCost(string clubid)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("clubid", (clubid));

        Debug.Log(String.Format("Request RPC:::CLUB_EDIT_COST:[{0}]::data", "clubeditcost").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubeditcost", req);
    }

    /// <summary>
    /// The image goes as raw bytes in imgUrl and is serialized with the rest of the model. The
    /// loading dialog is hidden by the editclubdetails reply.
    /// </summary>
    public void SaveClubDetails(string clubid, string name, string status, byte[] imgurl)
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        ModelGeneric.SendClubDetailsEdit req = new ModelGeneric.SendClubDetailsEdit();
        req.clubid = clubid;
        req.userid = Preference.GetUserProfile().UserId.ToString();
        req.name = name;
        req.status = status;
        req.imgUrl = imgurl;

        Debug.Log(String.Format("Request RPC:::EDIT_CLUB_DETAILS:[{0}]::data", "editclubdetails").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("editclubdetails", req);
    }

    /// <summary>
    /// Card name kept for the congratulation toast shown by a successful getvipprivilege reply.
    /// </summary>
    string CardName;
    /// <summary>
    /// planId is sent as a string. A result of "1" reloads the profile, closes the privilege dialog
    /// and names the card in the toast.
    /// </summary>
    public void GetVIPPlan(int planId, string cardName)
    {
        CardName = cardName;
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("planID", (planId).ToString());
        Debug.Log(String.Format("Request RPC:::GET_VIP_PRIVILEGE:[{0}]::data", "getvipprivilege").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getvipprivilege", req);
    }

    /// <summary>
    /// Sent under appmailhis with the user id.
    /// </summary>
    public void ApplicationEmails()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::AppEmails:[{0}]::data", "appmailhis").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("appmailhis", req);

    }

    /// <summary>
    /// All values are passed through as strings, together with the current SelectedUnionId. The
    /// exportdataclub reply shows the server's message whether or not the export succeeded.
    /// </summary>
    public void ExportClubData(string clubID, string emailID, string fromDate, string toDate, string tradeaRecordAmt, string diamondStatementAmt, string estimateRecordAmt)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("UnionId",SelectedUnionId);
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("EmailID", emailID);
        req.Add("FromDate", fromDate);
        req.Add("ToDate", toDate);
        req.Add("TradeaRecordAmt", tradeaRecordAmt);
        req.Add("DiamondStatementAmt", diamondStatementAmt);
        req.Add("EstimateRecordAmt", estimateRecordAmt);
        Debug.Log(String.Format("Request RPC:::CLUB_DATA_EXPORT:[{0}]::data", "exportdataclub").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("exportdataclub", req);
    }

    /// <summary>
    /// Uses an int dictionary, so Days is serialized as a number. The reply's list is passed to
    /// VipPrivilegeEvent.
    /// </summary>
    public void GetVipPrivilege(int Days)
    {
        Dictionary<string, int> req = new Dictionary<string, int>();

        req.Add("Days", Days);
        Debug.Log(String.Format("Request RPC:::VIP_PRIVILEGE:[{0}]::data", "vipprevilege").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("vipprevilege", req);
    }

    /// <summary>
    /// The key is spelled notificatinID. The ucnotificationstatus reply is only logged.
    /// </summary>
    public void UpdateNotificationStatus(string clubID, string notificationID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("notificatinID", (notificationID));
        Debug.Log(String.Format("Request RPC:::UPDATE_NOTIFICATION_STATUS_IN_CLUB:[{0}]::data", "ucnotificationstatus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("ucnotificationstatus", req);
    }

    /// <summary>
    /// The reply is handled in the cnotification branch and raises ClubNotificationEvent.
    /// </summary>
    public void GetNotification(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());

        Debug.Log(String.Format("Request RPC:::GET_NOTIFICATION_IN_CLUB:[{0}]::data", "cnotification").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cnotification", req);
    }

    /// <summary>
    /// The reply shows a confirmation toast.
    /// </summary>
    public void SendNotification(string clubID, string title, string containt)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("Title", (title));
        req.Add("Containt", (containt));

        Debug.Log(String.Format("Request RPC:::ADMIN_NOTIFICATION:[{0}]::data", "cadminnotification").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cadminnotification", req);
    }

	/// <summary>
	/// The loading dialog opens after the request is sent. The createctable reply closes it and, on
	/// "Success", reloads that club's tables.
	/// </summary>
	public void CreateTable(CreateTableModel createTable)
	{
		Debug.Log (String.Format("Request RPC:::CREATE_TABLE:[{0}]::data", "createctable").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize (createTable));
		PhotonManager.Instance.WebRPC ("createctable", createTable);
		GameDialogController.instance.ShowLoadingDialog(null);
	}

    /// <summary>
    /// The reply is deserialized into ModelClubDataHistoryResponse and passed to
    /// eventDataHistoryReceived.
    /// </summary>
    public void GetClubDataHistory(DialogClubDataScript.ModelClubDataHistoryRequest data)
    {
        Debug.Log(String.Format("Request RPC:::CLUB_DATA_HISTORY:[{0}]::data", "clubdata").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("clubdata", data);
    }

    /// <summary>
    /// The loading dialog shown here is not hidden by any branch of OnWebRpcResponse.
    /// </summary>
    public void UpdateProfilePic(ProfileModification.ModelModifyProfilePic data)
    {
        GameDialogController.instance.ShowLoadingDialog(null);
        Debug.Log(String.Format("Request RPC:::UPDATE_PROFILE_PIC:[{0}]::data", "updateprofilepic").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));

        PhotonManager.Instance.WebRPC("updateprofilepic", data);
    }

    /// <summary>
    /// The cagentquit reply passes the server message to ClubQuitevent.
    /// </summary>
    public void QuitTheClub(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::QUIT_CLUB:[{0}]::data", "cagentquit").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cagentquit", req);
    }

    /// <summary>
    /// The clubdisband reply raises ClubDeletdevent and reloads the club list, but only while that
    /// event has a subscriber.
    /// </summary>
    public void DisbandTheClub(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::DISBAND_THE_CLUB:[{0}]::data", "clubdisband").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubdisband", req);
    }

    /// <summary>
    /// The current union selection is included. The reply raises ClubAdminDetailsEvent with the
    /// first entry.
    /// </summary>
    public void GetAdminClubDetails(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("UnionId", SelectedUnionId);
        Debug.Log(String.Format("Request RPC:::GET_ADMIN_CLUB_DETAILS:[{0}]::data", "adminclubdetails").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("adminclubdetails", req);
    }

    /// <summary>
    /// Sent under cmemjoindate. The reply passes the first JoinDate string to eventClubJoinDate.
    /// </summary>
    public void GetClubData(Club.ClubData clubData)
    {
        Debug.Log(String.Format("Request RPC:::CLUB_DATA:[{0}]::data", "cmemjoindate").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(clubData));
        PhotonManager.Instance.WebRPC("cmemjoindate", clubData);
    }

    /// <summary>
    /// Includes the current union selection. The reply list goes to TradeRecordevent.
    /// </summary>
    public void GetTradeRecord(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("UnionId", SelectedUnionId);
        Debug.Log(String.Format("Request RPC:::GET_TRADE_RECORD:[{0}]::data", "clubtraderecord").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubtraderecord", req);
    }

    /// <summary>
    /// The reply list goes to OnGetMemberTradeRecorde.
    /// </summary>
    public void GetMemberTrade(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::GET_MEMBER_TRADE_RECORD:[{0}]::data", "getmembertrans").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getmembertrans", req);
    }

    /// <summary>
    /// The agent id is sent under the UserId key. The reply's first entry goes to OnGetAgentData.
    /// </summary>
    public void GetAgentRakeData(string ClubId, string AgentId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubId", (ClubId));
        req.Add("UserId", (AgentId));
        Debug.Log(String.Format("Request RPC:::GET_CLUB_AGENT_DATA:[{0}]::data", "getclubagentdata").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getclubagentdata", req);
    }

    /// <summary>
    /// The agent id goes under UserId. The reply list goes to OnGetAgentMembers.
    /// </summary>
    public void GetAgentMember(string ClubId, string AgentId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubId", (ClubId));
        req.Add("UserId", (AgentId));
        Debug.Log(String.Format("Request RPC:::GET_CLUB_AGENT_MEMBERS:[{0}]::data", "clubagentmembers").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubagentmembers", req);
    }
    /// <summary>
    /// First step of account binding. The reply reports true for result 1 and false for result 0
    /// through DelegateBindUserValidateEvent; any other result raises nothing.
    /// </summary>
    public void bindUserValidate(string userName)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("LoginId", (userName));
        Debug.Log(String.Format("Request RPC:::BIND_USER_VALIDATE:[{0}]::data", "binduservalidate").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("binduservalidate", req);
    }
    /// <summary>
    /// Second step of account binding. Only the RPC name is logged, not the credentials.
    /// </summary>
    public void bindUserAccount(string userName, string password)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserId", (Preference.GetUserProfile().UserId.ToString()));
        req.Add("LoginId", (userName));
        req.Add("Password", (password));
        Debug.Log(String.Format("Request RPC:::BIND_USER_ACCOUNT:[{0}]::data", "binduser").Colored(Colors.darkblue));
        PhotonManager.Instance.WebRPC("binduser", req);
    }
    /// <summary>
    /// First step of mail binding. The getVerificationCode reply passes success, message and
    /// ResendTime to BindEmailValidateEvent.
    /// </summary>
    public void UserEmailValidate(string userEmail)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("userId", (Preference.GetUserProfile().UserId.ToString()));
        req.Add("email", (userEmail));
        Debug.Log(String.Format("Request RPC:::EMAIL_VALIDATE:[{0}]::data", "getVerificationCode").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getVerificationCode", req);
    }
    /// <summary>
    /// Second step of mail binding. It sends the code the user typed, and the confirmMailBind reply
    /// reports the bound address.
    /// </summary>
    public void BindUserEmail(string oTP)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("userId", (Preference.GetUserProfile().UserId.ToString()));
        req.Add("otp", (oTP));
        Debug.Log(String.Format("Request RPC:::BIND_EMAIL:[{0}]::data", "confirmMailBind").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("confirmMailBind", req);
    }
    /// <summary>
    /// Only the RPC name is logged, not the password. A successful reply re-requests the profile
    /// before raising UnBindEmailEvent.
    /// </summary>
    public void UnBindUserEmail(string password)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("userId", (Preference.GetUserProfile().UserId.ToString()));
        req.Add("Password", (password));
        Debug.Log(String.Format("Request RPC:::UNBIND_EMAIL:[{0}]::data", "unbindmail").Colored(Colors.darkblue));
        PhotonManager.Instance.WebRPC("unbindmail", req);
    }

    /// <summary>
    /// IsGift defaults to true. On a "success" reply the diamond balance is replaced by the value
    /// the server returns.
    /// </summary>
    public void SendVIP(string clubID, string itemID, string receivrID, bool IsGift = true)
    {
        ModelGeneric.SendVIP req = new ModelGeneric.SendVIP();
        req.ClubID = clubID;
        req.UserID = Preference.GetUserProfile().UserId.ToString();
        req.ReciverID = receivrID;
        req.ItemID = itemID;
        req.IsGift = IsGift;
        req.UnionId = SelectedUnionId;
        Debug.Log(String.Format("Request RPC:::SEND_VIP:[{0}]::data", "clubvipsend").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubvipsend", req);
    }

	/// <summary>
	/// UID carries every recipient in one request. transType and IsClaimBack are passed through as
	/// given, and the union selection is attached.
	/// </summary>
	public void TradeRequest(string clubID, List<string> UID, string amount, string commission, string transType, bool IsClaimBack)
	{
		ModelGeneric.Trade req = new ModelGeneric.Trade();
		req.FromUserID = Preference.GetUserProfile ().UserId.ToString();
		req.ClubID = clubID;
		req.amount = amount;
		req.commission = commission;
		req.UserID = UID;
        req.transType = transType;
        req.IsClaimBack = IsClaimBack;
        req.UnionId = SelectedUnionId;
        Debug.Log (String.Format("Request RPC:::TRADE_REQUEST:[{0}]::data", "clubtraderequest").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize (req));
		PhotonManager.Instance.WebRPC ("clubtraderequest", req);
	}

    /// <summary>
    /// Shares the updateemailstatus RPC with UpdateEmail but sends club-scoped keys (clubid,
    /// userID, emailid).
    /// </summary>
    public void UpdateEmailsStatusInClub(string clubID, string emailid)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        req.Add("emailid", (emailid));
        Debug.Log(String.Format("Request RPC:::UPDATE_EMAIL_STATUS:[{0}]::data", "updateemailstatus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("updateemailstatus", req);
    }

	/// <summary>
	/// A null clubID is still added as the clubid key. The reply's first ClubId of "0" marks lobby
	/// mail rather than club mail.
	/// </summary>
	public void GetEmail(string clubID= null)
	{
		Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("userID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log (String.Format("Request RPC:::GET_EMAIL:[{0}]::data", "getemail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize (req));
		PhotonManager.Instance.WebRPC ("getemail", req);
	}

    /// <summary>
    /// Same RPC as UpdateEmailsStatusInClub but with the MailId and UserId keys.
    /// </summary>
    public void UpdateEmail(string MailId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("MailId", (MailId));
        req.Add("UserId",Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::UPDATE_EMAIL_STATUS:[{0}]::data", "updateemailstatus").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("updateemailstatus", req);
    }

    /// <summary>
    /// No branch of OnWebRpcResponse handles the deleteemail reply.
    /// </summary>
    public void DeleteEmail(string MailId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("MailId", (MailId));
        req.Add("UserId", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::DELETE_EMAIL:[{0}]::data", "deleteemail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("deleteemail", req);
    }



    /// <summary>
    /// Raised from ChangePermInClub when the local user's own role is changed.
    /// </summary>
    public event ChangePermInClubdlg ChangePermInClubEvent;
    public delegate void ChangePermInClubdlg(string clubID, string memberType);
    /// <summary>
    /// Sends the new role and then reloads the member list when the cbmemgrantauth reply arrives.
    /// </summary>
    public void ChangePermInClub(string clubID, string memberid, string memberType)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubID));
        req.Add("UserID", (memberid));
        req.Add("MemberType", memberType);

        Debug.Log(String.Format("Request RPC:::CHANGE_PLAYER_PERMISSION_IN_CLUB:[{0}]::data", "cbmemgrantauth").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cbmemgrantauth", req);

        // Fires right after sending, without waiting for the reply. Listeners see the new role
        // only when the changed member is the logged-in user.
        if (ChangePermInClubEvent != null && memberid == Preference.GetUserId().ToString())
        {
            ChangePermInClubEvent(clubID,memberType);
        }
    }

    /// <summary>
    /// FromUserId records who performed the removal. The reply only shows a toast.
    /// </summary>
    public void DeleteMemberFromClub(string clubID, string memberid)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("UserID", (memberid));
        req.Add("FromUserId", Preference.GetUserId().ToString());
        Debug.Log(String.Format("Request RPC:::DELETE_MEMBER_FROM_CLUB:[{0}]::data", "clubmemdel").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubmemdel", req);
    }

    /// <summary>
    /// header is sent under remark and remark under remarkDef.
    /// </summary>
    public void EditMemberRemarkInClub(string clubID, string memberid, string header, string remark)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubid", (clubID));
        req.Add("UserID", (memberid));
        req.Add("remark", (header));
        req.Add("remarkDef", (remark));

        Debug.Log(String.Format("Request RPC:::EDIT_MEMBER_REMARK_IN_CLUB:[{0}]::data", "cbmemediting").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cbmemediting", req);
    }

    /// <summary>
    /// The reply's ActiveStatus "0" is reported as an accepted member; any other value is reported
    /// as rejected.
    /// </summary>
    public void NewMemberRequestAcceptOrReject(string clubID, string memberid, string acceptorreject)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubID));
        req.Add("memberID", (memberid));
        req.Add("ActiveStatus", (acceptorreject));

        Debug.Log(String.Format("Request RPC:::NEW_MEMBER_REQUEST_ACCEPT_REJECT:[{0}]::data", "clubmemberactive").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubmemberactive", req);
    }

    /// <summary>
    /// The clubmembernewList reply goes to ClubNewMemberevent.
    /// </summary>
    public void GetNewMembersInClub(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubID));

        Debug.Log(String.Format("Request RPC:::GET_NEW_MEMBER_IN_CLUB:[{0}]::data", "clubmembernewList").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubmembernewList", req);
    }

    /// <summary>
    /// IsMember is sent as bool.ToString(), that is "True" or "False". The reply also records the
    /// local user's pending chips.
    /// </summary>
    public void GetMembersInClub(string clubID, bool IsMember = false)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubID));
        req.Add("UserID",Preference.GetUserProfile().UserId.ToString());
        req.Add("IsMember",IsMember.ToString());
        Debug.Log(String.Format("Request RPC:::GET_MEMBER_IN_CLUB:[{0}]::data", "clubmembers").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubmembers", req);
    }
    /// <summary>
    /// Table the player is joining. It is set by the gettableinfo reply or by a lobby row click,
    /// and read by the room join callbacks to retry or log.
    /// </summary>
    public ModelGeneric.TableInfoModel TableInfo;
    /// <summary>
    /// Table from the last GetClubMemberDetails call. The getclubmemberdetail reply hands it to
    /// ViewChooseGame.GetTable after updating the chips.
    /// </summary>
    private ModelGeneric.TableInfo tblInfo;
    /// <summary>
    /// Logs the incoming table model but sends a reduced request containing only the user, club and
    /// table ids.
    /// </summary>
    public void GetClubMemberDetails(ModelGeneric.TableInfo tableinfo)
    {

        tblInfo = tableinfo;

        ModelGeneric.ClubListByTable req = new ModelGeneric.ClubListByTable();

        req.UserId = Preference.GetUserProfile().UserId.ToString();
        req.ClubId = tableinfo.ClubId;
        req.TableId = tableinfo.TableId;


        Debug.Log(String.Format("Request RPC:::GET_CLUB_MEMBER_DETAILS:[{0}]::data", "getclubmemberdetail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(tableinfo));
        PhotonManager.Instance.WebRPC("getclubmemberdetail", req);
    }

    /// <summary>
    /// Carries the current union selection. The clubtables reply raises ClubTableEvent and then
    /// requests mail and club info.
    /// </summary>
    public void GetTablesInClub(string clubID)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("clubID", (clubID));
        req.Add("UnionId", SelectedUnionId);
        Debug.Log(String.Format("Request RPC:::GET_TABLES_IN_CLUB:[{0}]::data", "clubtables").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubtables", req);
    }

    /// <summary>
    /// The user id is sent as a number in a long dictionary. The reply's first NewClub goes to
    /// NewClubEvent.
    /// </summary>
    public void CreateClub()
    {
        Dictionary<string, long> req = new Dictionary<string, long>();

        req.Add("UserID", (Preference.GetUserProfile().UserId));
        Debug.Log(String.Format("Request RPC:::CREATE_CLUB:[{0}]::data", "createclub").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("createclub", req);
    }

    /// <summary>
    /// Date bounds are passed through unchanged as strings, next to the union and user ids.
    /// </summary>
    public void GetTableDataDetails(string clubid, string tableid, string DateFrom, string DateTo)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubId", clubid);
        req.Add("UnionId", SelectedUnionId);
        req.Add("TableId", tableid);
        req.Add("UserId", Preference.GetUserId().ToString());
        req.Add("DateFrom", DateFrom);
        req.Add("DateTo", DateTo);

        Debug.Log(String.Format("Request RPC:::CLUB_TABLE_DETAILS:[{0}]::data", "getclubGamedetail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getclubGamedetail", req);
    }

    /// <summary>
    /// The reply is matched in the joinclub branch, which comes after joinclubdetail so the longer
    /// name wins.
    /// </summary>
    public void JoinClub(string clubID, string message)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubID));
        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        req.Add("Msg", (message));
        Debug.Log(String.Format("Request RPC:::JOIN_CLUB:[{0}]::data", "joinclub").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("joinclub", req);
    }

    /// <summary>
    /// Sent under joinclubdetail. The reply's first entry goes to SpecificClubInfoEvent.
    /// </summary>
    public void GetSepecificClubDetails(string clubId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubId));
        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::GET_SPECIFIC_CLUB:[{0}]::data", "joinclubdetail").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("joinclubdetail", req);
    }
    public event GetClubInfoCallBack OnGetClubInfo;

    public delegate void GetClubInfoCallBack(ModelGeneric.BriefClubList clubData);
    /// <summary>
    /// The getclubinfo reply passes its first entry to OnGetClubInfo.
    /// </summary>
    public void GetClubInfo(string clubId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("ClubID", (clubId));
        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::GET_CLUB_INFO:[{0}]::data", "getclubinfo").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getclubinfo", req);
    }

    /// <summary>
    /// The currentclub reply hides the loading dialog and passes the full list to BriefClubEvent.
    /// </summary>
    public void CurrentClubs()
    {
        Dictionary<string, long> req = new Dictionary<string, long>();

        req.Add("UserID", Preference.GetUserProfile().UserId);
        Debug.Log(String.Format("Request RPC:::CURRENT_CLUB:[{0}]::data", "currentclub").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("currentclub", req);
    }

    /// <summary>
    /// Forwards the store's purchase data unchanged. The inapppurchase reply applies the new
    /// balances.
    /// </summary>
    public void sendPurchaseData(IAPManager.ModelPurchaseData data)
    {
        Debug.Log(String.Format("Request RPC:::IN_APP_PURCHASE:[{0}]::data", "inapppurchase").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));

        PhotonManager.Instance.WebRPC("inapppurchase", data);
    }

    /// <summary>
    /// Both values go in a long dictionary, so countryid is widened to long.
    /// </summary>
    public void UpdateCountry(int countryid)
    {

        Dictionary<string, long> req = new Dictionary<string, long>();
        req.Add("CountryId", (long)countryid);
        req.Add("UserID", Preference.GetUserProfile().UserId);
        Debug.Log(String.Format("Request RPC:::UPDATE_COUNTRY:[{0}]::data", "updatecountry").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("updatecountry", req);
    }

    /// <summary>
    /// A "success" reply reloads the profile without the extra lobby data.
    /// </summary>
    public void UpdateNickName(string updatedName)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        req.Add("newName", updatedName);
        Debug.Log(String.Format("Request RPC:::UPDATE_NAME:[{0}]::data", "changenickname").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("changenickname", req);
    }

    /// <summary>
    /// The reply array goes to the CountryList event.
    /// </summary>
    public void GetCountryData(int countryid)
    {
        Dictionary<string, int> req = new Dictionary<string, int>();

        req.Add("countryid", (countryid));
        Debug.Log(String.Format("Request RPC:::GET_COUNTRY_DATA:[{0}]::data", "countrylist").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("countrylist", req);
    }

    /// <summary>
    /// The cdata reply replaces _CareerData.
    /// </summary>
    private void GetCareerData()
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(String.Format("Request RPC:::GET_CAREER_DATA:[{0}]::data", "cdata").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("cdata", req);
    }
    public delegate void GetCareerReportData(List<ModelGeneric.CareerReportData> dataList);
    public event GetCareerReportData OnGetCareerReportData;

    /// <summary>
    /// The reply list goes to OnGetCareerReportData.
    /// </summary>
    public void GetReportData(ModelGeneric.CareerReportParam data)
    {
        Debug.Log(String.Format("Request RPC:::GET_CAREER_REPORT_DATA:[{0}]::data", "getcareerreport").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("getcareerreport", data);
    }

    /// <summary>
    /// The agent id goes under UserId. The reply list goes to OnGetAgentDownlineData.
    /// </summary>
    public void GetClubAgentDownline(string ClubId, string AgentId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("ClubId", ClubId);
        req.Add("UserId", AgentId);
        Debug.Log(String.Format("Request RPC:::GET_CLUB_DOWNLINE_MEMBER:[{0}]::data", "clubagentdownlineget").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubagentdownlineget", req);
    }

    /// <summary>
    /// Unlike the other agent requests, the agent id goes under AgentId. It is also re-sent after a
    /// send-out or claim-back reply.
    /// </summary>
    public void GetAgentGrantData(string ClubId, string AgentId)
    {
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("ClubId", ClubId);
        req.Add("AgentId", AgentId);
        Debug.Log(String.Format("Request RPC:::GET_AGENT_GRANT_RECORDE:[{0}]::data", "getclubagentgrantrecord").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getclubagentgrantrecord", req);
    }

    /// <summary>
    /// Sent as the given model. No branch handles the clubagentdownlineset reply.
    /// </summary>
    public void SetClubAgentDownline(ModelGeneric.ClubAgentDownlineModel data)
    {
        Debug.Log(String.Format("Request RPC:::SET_CLUB_DOWNLINE_MEMBER:[{0}]::data", "clubagentdownlineset").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("clubagentdownlineset", data);
    }

    /// <summary>
    /// The platform is fixed to "Android" and the version comes from Application.version. The reply
    /// keeps at most the first three plans in Preference.InAppPlanList.
    /// </summary>
    private void GetDiamondsPlan()
    {
        string appV = Application.version;
        string platform = string.Empty;
        platform = "Android";

        Dictionary<string, string> req = new Dictionary<string, string>();

        req.Add(CURRENT_VERSION, (appV));
        req.Add(PLAN_FORE, (platform));
        Debug.Log(String.Format("Request RPC:::GET_DIAMOND_PLAN_LIST:[{0}]::data", "getplanlist").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("getplanlist", req);
    }

    /// <summary>
    /// The ExchangeRequest reply checks result on the first entry before raising AddChipsRqstEvent;
    /// otherwise it shows the server message.
    /// </summary>
    public void GetChipsAddRequest(string clubId)
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        ModelGeneric.ChipsAddRequest req = new ModelGeneric.ChipsAddRequest();
        req.UserId = Preference.GetUserProfile().UserId.ToString();
        req.ClubId = clubId;

        Debug.Log(String.Format("Request RPC:::ADD_CHIPS_CLUB:[{0}]::data", "ExchangeRequest").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("ExchangeRequest", req);
    }

    /// <summary>
    /// The diamond amount is sent as a string. The ChipsAdd reply treats Result 1 as success.
    /// </summary>
    public void AddChipsInClub(string diamond, string clubId)
    {
        GameDialogController.instance.ShowLoadingDialog(null);

        ModelGeneric.AddChipsInClub req = new ModelGeneric.AddChipsInClub();
        req.UserId = Preference.GetUserProfile().UserId.ToString();
        req.ClubId = clubId;
        req.Diamond = diamond;

        Debug.Log(String.Format("Request RPC:::ADD_CHIPS_IN_CLUB:[{0}]::data", "ChipsAdd").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("ChipsAdd", req);
    }

    /// <summary>
    /// The reply's first entry, when present and listened for, goes to OnGetAgentClubBalance.
    /// </summary>
    public void GetGrantClubBalance(ModelGeneric.AgentGrandCredit data)
    {
        Debug.Log(String.Format("Request RPC:::GET_GRANT_CLUB_BALANCE:[{0}]::data", "clubagentgrandcreditscore").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("clubagentgrandcreditscore", data);
    }

    /// <summary>
    /// A reply with at least one message reloads that agent's grant records and shows the message.
    /// </summary>
    public void AgentTransSendOut(ModelGeneric.SendOutClaimBack data)
    {
        Debug.Log(String.Format("Request RPC:::AGENT_SENDOUT_CLAIMBACK:[{0}]::data", "clubagentsendoutclaimbackcredit").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("clubagentsendoutclaimbackcredit", data);
    }

    private void SetUserProfile()
    {
        ModelGeneric.UserProfileModel data = Preference.GetUserProfile();
    }

    /// <summary>
    /// Loads the game scene asynchronously once a room is joined.
    /// </summary>
    void LoadGamePlay()
    {
        SceneManager.LoadSceneAsync(Constant.SCENE_GAME);
    }

    /// <summary>
    /// After reaching the master server, the loading dialog closes and the profile is re-requested.
    /// A stored club id above zero also reloads that club's tables, notifications, members and join
    /// requests. Example: "25" sends all four requests, while "0" or an empty value sends none.
    /// </summary>
    public void ConnectedToMaster()
    {
        Debug.Log(this.GetType().Name + ":::ConnectedToMaster()".Colored(Colors.green));
        GameDialogController.instance.HideLoadingDialog();

        LoadMainData(false, false);

        if (!String.IsNullOrEmpty(Preference.CurrentSelectedClub))
        {
            // CurrentSelectedClub must parse as an int; a non-numeric value throws here.
            if (int.Parse(Preference.CurrentSelectedClub) > 0)

            {
                instance.GetTablesInClub(Preference.CurrentSelectedClub);
                instance.GetNotification(Preference.CurrentSelectedClub);
                instance.GetMembersInClub(Preference.CurrentSelectedClub);

                instance.GetNewMembersInClub(Preference.CurrentSelectedClub);
            }
        }
    }

    /// <summary>
    /// Re-requests the profile without the extra lobby data.
    /// </summary>
    public void ConnectedToPhoton()
    {
        Debug.Log(this.GetType().Name + ":::ConnectedToPhoton()".Colored(Colors.green));

        LoadMainData(false, false);
    }

    public void DisconnectedFromPhoton()
    {
        Debug.Log(this.GetType().Name + ":::DisconnectedFromPhoton()".Colored(Colors.red));
    }

    public void ConnectionFailed(string Reason)
    {
        Debug.Log(this.GetType().Name + ":::ConnectionFailed()".Colored(Colors.red) + "\n" + Reason);
    }

    public void PlayerConnected(PhotonPlayer Player)
    {
        Debug.Log(this.GetType().Name + ":::PlayerConnected()".Colored(Colors.green) + "\n" + Player.name);
    }

    public void PlayerDisconnected(PhotonPlayer Player)
    {
        Debug.Log(this.GetType().Name + ":::PlayerDisconnected()".Colored(Colors.red) + "\n" + Player.name);
    }

    /// <summary>
    /// Logs the table and room name, then loads the game scene. TableInfo must already be set by
    /// the table reply or the row click.
    /// </summary>
    public void RoomJoined()
    {
        Debug.Log(this.GetType().Name + (":::RoomJoined():::" + DateTime.Now.ToLongTimeString()).Colored(Colors.green) + "\n" + TableInfo.TableId + "  RoomName:::" + PhotonNetwork.room.name);
        LoadGamePlay();
    }

    public void RoomCreated()
    {
        Debug.Log(this.GetType().Name + (":::RoomCreated():::" + DateTime.Now.ToLongTimeString()).Colored(Colors.green) + "\n" + TableInfo.TableId);
    }

    /// <summary>
    /// Retries with JoinGame's second argument false, the same value used for club tables.
    /// </summary>
    public void RandomRoomJoinFailed()
    {
        Debug.Log(this.GetType().Name + (":::RandomRoomJoinFailed():::" + DateTime.Now.ToLongTimeString()).Colored(Colors.green) + "\n" + TableInfo.TableId);
        PhotonManager.Instance.JoinGame(TableInfo, false);
    }

    /// <summary>
    /// Same retry as RandomRoomJoinFailed, using the last TableInfo.
    /// </summary>
    public void RoomJoinFailed()
    {
        Debug.Log(this.GetType().Name + ":::RoomJoinFailed()".Colored(Colors.red) + "\nLobby Name :::" + TableInfo.LobbyName);
        PhotonManager.Instance.JoinGame(TableInfo, false);
    }

    public void RoomLeft()
    {
    }

    /// <summary>
    /// Photon events reaching the lobby are only logged.
    /// </summary>
    public void OnPhotonEventResponce(byte eventcode, object content, int senderid)
    {
        Debug.Log("Controller Lobby Photon Event Code :" + eventcode + " Data :" + content + " Sender :" + senderid);

    }

    public delegate void CountryListDelegate(ModelGeneric.CountryList[] CL);
    public event CountryListDelegate CountryList;

    public event NewClubDelegate NewClubEvent;

    public delegate void NewClubDelegate(ModelGeneric.NewClub NC);

    public event BriefClubdelegate BriefClubEvent;

    public delegate void BriefClubdelegate(List<ModelGeneric.BriefClubList> CL);

    public event ClubTabledelegate ClubTableEvent;

    public delegate void ClubTabledelegate(ModelGeneric.TableInfoModel[] CTL);

    public event ClubMemberdelegate ClubMemberevent;

    public delegate void ClubMemberdelegate(List<ModelGeneric.ClubMemberList> CML);

    public event ClubNewMemberdelegate ClubNewMemberevent;

    public delegate void ClubNewMemberdelegate(List<ModelGeneric.ClubNewMemberList> CML);

    public delegate void ClubEmaildelegate(List<ModelGeneric.EmailModel> emailDataList);
    /// <summary>
    /// Static, so subscribers stay attached across lobby component instances until they remove
    /// themselves.
    /// </summary>
    public static event ClubEmaildelegate OnGetClubEmail;

    public delegate void ClubEmailGetNotification(int EmailCount);
    /// <summary>
    /// Static. It carries the unread count of club mail, or 0 when nothing is unread or the mail
    /// list is empty.
    /// </summary>
    public static event ClubEmailGetNotification OnGetClubMailNotification;

    public delegate void UserEmaildelegate(List<ModelGeneric.EmailModel> emailDataList);
    /// <summary>
    /// Static. It receives the list when the getemail reply is lobby mail, that is when the first
    /// ClubId is "0".
    /// </summary>
    public static event UserEmaildelegate OnGetUserEmail;

    public event TradeRecorddelegate TradeRecordevent;

    public delegate void TradeRecorddelegate(List<ModelGeneric.TradeRecordList> TRL);

    public event SpecificClubInfoDelegate SpecificClubInfoEvent;

    public delegate void SpecificClubInfoDelegate(ModelGeneric.SpecificClub SC);

    public event ClubAdminDetailsDelegate ClubAdminDetailsEvent;

    public delegate void ClubAdminDetailsDelegate(ModelGeneric.ClubAdminDetailsList CAD);

    public event ClubDeleted ClubDeletdevent;

    public delegate void ClubDeleted(string msg);

    public event ClubQuit ClubQuitevent;

    public delegate void ClubQuit(string msg);

    public event DelegateClubJoinDate eventClubJoinDate;

    public delegate void DelegateClubJoinDate(string joinDate);

    public event DelegateClubDataHistoryReceived eventDataHistoryReceived;

    public delegate void DelegateClubDataHistoryReceived(ModelGeneric.ModelClubDataHistoryResponse model);

    public event DelegateClubDataGameDetails EventClubDataGameDetails;

    public delegate void DelegateClubDataGameDetails(List<ModelGeneric.ClubDataGameDetails> model);


    public event DelegateProfilePicUpdated eventProfilePicUpdated;

    public delegate void DelegateProfilePicUpdated(string profilePic);

    public event TradeResponseDelegate TradeResponseEvent;

    public delegate void TradeResponseDelegate(ModelGeneric.TradeResponse TR);

    public event ClubNotificationDelegate ClubNotificationEvent;

    public delegate void ClubNotificationDelegate(List<ModelGeneric.ClubNotification> CN);

    public event VipPrivilegeDelegate VipPrivilegeEvent;

    public delegate void VipPrivilegeDelegate(List<ModelGeneric.VIPPrivilege> VP);

    public event DelegateLobbyList EventLobbyList;

    public event DelegateEditClubDetails EditClubDetailsEvent;

    public delegate void DelegateEditClubDetails();

    public event DelegateLevelRating LevelRatingEvent;

    public delegate void DelegateLevelRating(List<ModelGeneric.ClubRating> clubRating);

    public delegate void DelegateLobbyList(List<ModelGeneric.TableInfoModel> lobbyList);

    public event DelegateClubLevelEnhanced ClubLevelEnhancedEvent;

    public delegate void DelegateClubLevelEnhanced(int level);

    public event DelegateLoginRewardsReceived DelegateLoginRewardsReceivedEvent;

    public delegate void DelegateLoginRewardsReceived(List<ModelGeneric.LoginReward> loginReward);


    public event DelegateRewardCollected DelegateRewardCollectedEvent;

    public delegate void DelegateRewardCollected(string msg);

    public event DelegateBindUserValidate DelegateBindUserValidateEvent;

    public delegate void DelegateBindUserValidate(bool value);

    public event DelegateBindUserAccount DelegateBindUserAccountEvent;

    public delegate void DelegateBindUserAccount(string msg);

    public event DelegateBindEmailValidate BindEmailValidateEvent;
    public delegate void DelegateBindEmailValidate(bool value, string Message, int ResendTime);

    public event DelegateBindEmail BindEmailEvent;
    public delegate void DelegateBindEmail(bool value, string emailid, string Message);

    public event DelegateUnBindEmail UnBindEmailEvent;
    public delegate void DelegateUnBindEmail(bool value, string Message);

    public event DelegateItemPurchaseSuccess ItemPurchaseSuccessEvent;

    public delegate void DelegateItemPurchaseSuccess(string planID);

    public event DelegateNewMember NewMemberNotificationEvent;

    public delegate void DelegateNewMember(string clubid);

    public event MemberDeleteNotifictionDeleg MemberDeleteinClubNotifictionEvent;

    public delegate void MemberDeleteNotifictionDeleg(string clubid, string memberid);

    public event ClubTableNotifictionDeleg ClubTableNotifictionEvent;

    public delegate void ClubTableNotifictionDeleg(string clubid);

    public event DisbandClubNotifictionDeleg DisbandClubNotifictionEvent;

    public delegate void DisbandClubNotifictionDeleg(string clubid);

    public event PlayerProfileEditCost PlayerProfileEditCostEvent;

    public delegate void PlayerProfileEditCost(int cost);

    public event ClubEditCostDelegate ClubEditCostEvent;

    public delegate void ClubEditCostDelegate(ModelGeneric.ClubEditCost cost);

    public event AddChipsRqstDel AddChipsRqstEvent;

    public delegate void AddChipsRqstDel(ModelGeneric.ChipsAddConfig chipaddconfig);

    public event AddChipsInClubDel AddChipsInClubEvent;

    public delegate void AddChipsInClubDel(ModelGeneric.ChipsAddInClub chipsAddInClub);

    public event GetAgentClubBalance OnGetAgentClubBalance;

    public delegate void GetAgentClubBalance(ModelGeneric.AgentGrandCreditRespo data);

    public event GetMemberTradeRecorde OnGetMemberTradeRecorde;

    public delegate void GetMemberTradeRecorde(List<ModelGeneric.TradeRecordList> data);

    public event GetAgentData OnGetAgentData;

    public delegate void GetAgentData(ModelGeneric.AgentDataModel data);

    public event GetAgentMembers OnGetAgentMembers;

    public delegate void GetAgentMembers(List<ModelGeneric.ClubMemberList> data);

    public event GetAgentDownlineMembers OnGetAgentDownlineData;
    public delegate void GetAgentDownlineMembers(List<ModelGeneric.ClubAgentMember> data);

    public event GetAgentGrantRecorde OnGetAgentGrantRecorde;

    public delegate void GetAgentGrantRecorde(List<ModelGeneric.TradeRecordList> data);

    /// <summary>
    /// Keeps the callback in a field until the iselligibleforunion reply arrives. A second call
    /// before that replaces the first callback. The callback runs only when the reply's Status is
    /// true; otherwise the server message is shown.
    /// </summary>
    public void IsElligibleForUnion(Dictionary<string, string> data, Action<bool> OnResponseIsElligibleForUnion)
    {
        this.OnResponseIsElligibleForUnion = OnResponseIsElligibleForUnion;
        Debug.Log(String.Format("{0}:::RPC.IS_ELLIGIBLE_FOR_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "iselligibleforunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("iselligibleforunion", data);
    }

    private Action<bool> OnResponseIsElligibleForUnion;

    /// <summary>
    /// The callback receives the reply's Status, and the server message is shown afterwards.
    /// </summary>
    public void RemoveMemberFromUnion(Dictionary<string, string> data, Action<bool> OnResponseRemoveMemberFromUnion)
    {
        this.OnResponseRemoveMemberFromUnion = OnResponseRemoveMemberFromUnion;
        Debug.Log(String.Format("{0}:::RPC.REMOVE_MEMBER_FROM_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "removememberfromunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("removememberfromunion", data);
    }

    private Action<bool> OnResponseRemoveMemberFromUnion;

    /// <summary>
    /// The callback runs with true and the parsed UnionModel when the reply deserializes.
    /// eventUnionCreated listeners are told as well.
    /// </summary>
    public void CreateUnion(Dictionary<string, string> data, Action<bool, ModelGeneric.UnionModel> OnResponseCreateUnion)
    {
        this.OnResponseCreateUnion = OnResponseCreateUnion;
        Debug.Log(String.Format("{0}:::RPC.CREATE_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "createunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("createunion", data);
    }
    private Action<bool, ModelGeneric.UnionModel> OnResponseCreateUnion;

    /// <summary>
    /// The callback and eventUnionCreated run only when the reply's Status is true, but the message
    /// toast is shown either way.
    /// </summary>
    public void JoinUnion(Dictionary<string, string> data, Action<bool, string> OnResponseJoinUnion)
    {
        this.OnResponseJoinUnion = OnResponseJoinUnion;
        Debug.Log(String.Format("{0}:::RPC.JOIN_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "joinunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("joinunion", data);
    }
    private Action<bool, string> OnResponseJoinUnion;

    /// <summary>
    /// No callback. A successful reply refreshes the selected club, clears the union selection and
    /// reloads the tables.
    /// </summary>
    public void DisbandUnion(Dictionary<string, string> data)
    {

        Debug.Log(String.Format("{0}:::RPC.DISBAND_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "disbandunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("disbandunion", data);
    }
    /// <summary>
    /// Same reply handling as DisbandUnion: on success the club is refreshed and SelectedUnionId is
    /// cleared.
    /// </summary>
    public void QuitUnion(Dictionary<string, string> data)
    {

        Debug.Log(String.Format("{0}:::RPC.QUIT_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "quitunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("quitunion", data);
    }
    /// <summary>
    /// The callback receives the parsed list, if it is still set when the reply arrives.
    /// </summary>
    public void GetUnionDataList(Dictionary<string, string> data, Action<List<ModelGeneric.UnionDataModel>> OnResponseGetUnionDataList)
    {

        this.OnResponseGetUnionDataList = OnResponseGetUnionDataList;
        Debug.Log(String.Format("{0}:::RPC.GET_UNION_DATA_LIST:::[{1}]::::Data:::\n", this.GetType().Name, "getuniondatalist").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("getuniondatalist", data);
    }
    private Action<List<ModelGeneric.UnionDataModel>> OnResponseGetUnionDataList;

    /// <summary>
    /// The callback gets true and the model when the reply parses; otherwise a generic error toast
    /// is shown.
    /// </summary>
    public void GetUnionJoinDetail(Dictionary<string, string> data, Action<bool, ModelGeneric.JoinUnionDetailModel> OnResponseUnionJoinDetail)
    {
        this.OnResponseUnionJoinDetail = OnResponseUnionJoinDetail;
        Debug.Log(String.Format("{0}:::RPC.GET_UNION_JOIN_DETAIL:::[{1}]::::Data:::\n", this.GetType().Name, "getunionjoindetail").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("getunionjoindetail", data);
    }
    private Action<bool, ModelGeneric.JoinUnionDetailModel> OnResponseUnionJoinDetail;

    /// <summary>
    /// The callback receives the reply's Status, followed by a toast with the server message.
    /// </summary>
    public void AcceptRejectUnionMembers(Dictionary<string, string> data, Action<bool> OnResponseAcceptRejectUnionMembers)
    {
        this.OnResponseAcceptRejectUnionMembers = OnResponseAcceptRejectUnionMembers;
        Debug.Log(String.Format("{0}:::RPC.ACCEPT_REJECT_UNION_MEMBERS:::[{1}]::::Data:::\n", this.GetType().Name, "acceptrejectunionmembers").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("acceptrejectunionmembers", data);
    }
    private Action<bool> OnResponseAcceptRejectUnionMembers;

    /// <summary>
    /// Sent under tablepremissionforunion. The callback gets the reply's Status.
    /// </summary>
    public void AuthorizeToCreateTableInUnion(Dictionary<string, string> data, Action<bool> OnResponseAuthorizedToCreateTableInUnion)
    {
        this.OnResponseAuthorizedToCreateTableInUnion = OnResponseAuthorizedToCreateTableInUnion;
        Debug.Log(String.Format("{0}:::RPC.AUTHORIZED_TO_CREATE_TABLE_IN_UNION:::[{1}]::::Data:::\n", this.GetType().Name, "tablepremissionforunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("tablepremissionforunion", data);
    }
    private Action<bool> OnResponseAuthorizedToCreateTableInUnion;

    /// <summary>
    /// The list reply is checked after getunionmemberlist, whose name is not contained in this one.
    /// </summary>
    public void GetUnionMemberRequestList(Dictionary<string, string> data, Action<List<ModelGeneric.UnionMemberModel>> OnResponseGetUnionMemberRequestList)
    {
        this.OnResponseGetUnionMemberRequestList = OnResponseGetUnionMemberRequestList;
        Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_REQUEST_LIST:::[{1}]::::Data:::\n", this.GetType().Name, "getunionmemberrequestlist").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("getunionmemberrequestlist", data);
    }
    /// <summary>
    /// A true event rather than a stored callback, so several screens can listen for the count.
    /// </summary>
    public event Action<ModelGeneric.UnionNewRequestNotificationModel> OnResponseGetUnionMemberRequestCount;
    public void GetUnionMemberRequestCount(Dictionary<string, string> data)
    {
        Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_REQUEST_COUNT:::[{1}]::::Data:::\n", this.GetType().Name, "requestcountnewmemberinunion").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("requestcountnewmemberinunion", data);
    }
    private Action<List<ModelGeneric.UnionMemberModel>> OnResponseGetUnionMemberRequestList;

    /// <summary>
    /// The reply list goes to the stored callback when one is set.
    /// </summary>
    public void GetUnionMemberList(Dictionary<string, string> data, Action<List<ModelGeneric.UnionMemberModel>> OnResponseGetUnionMemberList)
    {
        this.OnResponseGetUnionMemberList = OnResponseGetUnionMemberList;
        Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_LIST:::[{1}]::::Data:::\n", this.GetType().Name, "getunionmemberlist").Colored(Colors.blue) + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC("getunionmemberlist", data);
    }


    private Action<List<ModelGeneric.UnionMemberModel>> OnResponseGetUnionMemberList;

    /// <summary>
    /// Single entry point for WebRPC replies. The first parameter is the reply text, and the first
    /// branch whose marker text appears in it handles the reply. Branch order matters where one
    /// name contains another: joinclubdetail is tested before joinclub and binduservalidate before
    /// binduser. The cdata, cnotification and referralbonusstatus tests explicitly exclude the
    /// longer names that contain them.
    /// </summary>
    public void OnWebRpcResponse(ExitGames.Client.Photon.OperationResponse response)
    {

        if (response != null)
        {

            // The reply text is taken from parameter 0 both for matching and for deserializing.
            var data = (string)response.Parameters[0];



            if (data.Contains("gettableinfo"))
            {
                // The play-now flag is cleared first, so only a PlayNow table can set it again
                // below.
                ViewLobby.Instance.LoadingPanel.SetActive(false);
                Constant.IsPlayNowGame = false;
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.TABLE_INFO:::[{0}]:::data\n", "gettableinfo")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // A reply that does not deserialize leaves TableInfo null and only shows "Game not
                // found!".
                TableInfo = JsonReader.Deserialize<ModelGeneric.TableInfoModel>(data);
                if (TableInfo != null)
                {
                    // The raw reply is stored as the table info before any balance check.
                    Preference.SetTableInfo(data);
                    // Public tables: "PlayNow" also sets the play-now flag. A boot amount above
                    // the chips opens the low-balance popup instead of joining. Example: boot 500
                    // with 300 chips opens the popup, while boot 200 joins.
                    if(TableInfo.LobbyName=="PlayNow" || TableInfo.LobbyName=="Lobby")
                    {
                        if(TableInfo.LobbyName=="PlayNow")
                        {
                            Constant.IsPlayNowGame = true;
                        }
                        if (TableInfo.BootAmount > Preference.GetUserProfile().Chips)
                        {
                            LowBalancePopUp.gameObject.SetActive(true);
                            GameDialogController.instance.HideLoadingDialog();
                        }
                        else if (PhotonNetwork.connectedAndReady)
                        {
                            // Joins straight away when Photon is ready. Otherwise it connects, and
                            // the connection callbacks run next.
                            PhotonManager.Instance.JoinGame(TableInfo, true);
                        }
                        else
                            PhotonManager.Instance.ConnectToServer();
                    }
                    else
                    {
                        // Club tables: the union and club selections are written into the stored
                        // profile before joining.
                        Preference.UpdateUnionIdOnUserProfile(SelectedUnionId,SelectedClubId);
                        if (PhotonNetwork.connectedAndReady)
                        {
                            PhotonManager.Instance.JoinGame(TableInfo,false);
                        }
                        else
                            PhotonManager.Instance.ConnectToServer();
                    }

                }
                else
                    MessageToast.instance.ShowMessage("Game not found!");
            }
            else if (data.Contains("getclubmemberdetail"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CLUB_MEMBER_DETAILS:::[{0}]:::data\n", "getclubmemberdetail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // The first entry's chips replace the chips in the player's "profile" custom
                // property. The change is pushed back to Photon and to Preference, and then the
                // table stored in tblInfo is opened.
                ModelGeneric.GetClubPlayerTableInfo[] info = JsonReader.Deserialize<ModelGeneric.GetClubPlayerTableInfo[]>(data);
              
                string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);

                _profile.Chips = info[0].Chips;

                string _profilenew = JsonUtility.ToJson(_profile);

                ExitGames.Client.Photon.Hashtable playerProfile = new ExitGames.Client.Photon.Hashtable();
                playerProfile.Add("profile", _profilenew);
                PhotonNetwork.player.SetCustomProperties(playerProfile);

				Preference.SetUserProfile(_profile);

                ViewChooseGame.Instance.GetTable(tblInfo);
            }
            else if (data.Contains("getprofile"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_PROFILE:::[{0}]:::data\n", "getprofile")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : "received"));
                // Only the first entry is used. The fields are copied one by one onto the profile
                // parsed from the player's "profile" property, so fields not listed here keep
                // their Photon-side values.
                List<ModelGeneric.GetProfile> info = JsonReader.Deserialize<List<ModelGeneric.GetProfile>>(data);
                ModelGeneric.GetProfile output = info[0];
                string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);

                _profile.Diamond = output.Diamond;
                _profile.Chips = output.Chips;
                _profile.DayRemain = output.DayRemain;
                _profile.CardType = output.CardType;
                _profile.Emoji = output.Emoji;
                _profile.Rabbit = output.Rabbit;
                _profile.TimeBank = output.TimeBank;
                _profile.TimeBankCost = output.TimeBankCost;
                _profile.Pic = output.ProfilePic;
                _profile.VipType = output.VipType;
                _profile.NickName = output.NickName;
                _profile.CountryId = output.CountryId;
                _profile.CountryName = output.CountryName;
                _profile.CountryFlag = output.CountryFlag;
                _profile.IsCollect = output.IsCollect;
                _profile.IsProfileUpdate = output.IsProfileUpdate;

                _profile.isUserBinded = output.isUserBinded;
                _profile.isEmailBinded = output.isEmailBinded;
                _profile.HeartRate = output.HeartRate;
                _profile.Password = output.Password;

                _profile.ReferralCode = output.ReferralCode;
                _profile.ReferDiamondBonus = output.ReferDiamondBonus;
                _profile.ReferChipsBonus = output.ReferChipsBonus;
                _profile.TotalReferBonus =output.TotalReferBonus;

                // The merged profile is saved before the header refresh, because
                // UpdateDiamondAndChips reads from Preference.
                Preference.SetUserProfile(_profile);

                UpdateDiamondAndChips();
                SetUserProfile();

                // Each profile reply can trigger follow-up requests: the referral bonus status
                // until it is collected, and the login reward while today's reward is uncollected.
                if (!output.IsCollectedReferralBonus)
                {
                    GetReferralBonusStatus();
                }

                if (!_profile.IsCollect)
                {
                    getLoginReward(false);
                }

               // One-shot reminder, cleared before use. An unbound account shows the user panel. A
               // bound account without mail shows the email panel. A fully bound account shows
               // neither.
               if(Preference.ShowSettingReminderAtLobby)
                {
                    Preference.ShowSettingReminderAtLobby = false;
                    if (Preference.GetUserProfile().isUserBinded)
                    {
                        BindUserPanel.gameObject.SetActive(false);
                        if (Preference.GetUserProfile().isEmailBinded)
                        {

                            BindEmailPanel.gameObject.SetActive(false);
                        }
                        else
                        {
                            BindEmailPanel.gameObject.SetActive(true);
                        }

                    }
                    else
                    {
                        BindUserPanel.gameObject.SetActive(true);
                        BindEmailPanel.gameObject.SetActive(false);
                    }

                    if (DialogLobbySelection.activeSelf)
                    {
                        DialogLobbySelection.GetComponent<DialogLobbySelectionScript>().UpdateChips_Diamond();
                    }
                }
            }

            else if (data.Contains("getplanlist"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_DIAMOND_PLAN_LIST:::[{0}]:::data\n", "getplanlist")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                // Replaces the store's plan list and reinitializes purchasing with it. The lobby
                // copy keeps at most three plans. Example: five plans keep indices 0 to 2, because
                // the loop stops at i == 3.
                IAPManager.Instance._PlanList = JsonReader.Deserialize<List<ModelGeneric.PlanList>>(data);

                IAPManager.Instance.InitializePurchasing(IAPManager.Instance._PlanList);

                if (Preference.InAppPlanList.Count > 0)
                {
                    Preference.InAppPlanList.Clear();
                }

                for (int i = 0; i < IAPManager.Instance._PlanList.Count; i++)
                {
                    if (i == 3)
                    {
                        break;
                    }
                    Preference.InAppPlanList.Add(IAPManager.Instance._PlanList[i]);
                }
            }

            else if (data.Contains("ExchangeRequest"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.ADD_CHIPS_CLUB:::[{0}]:::data\n", "ExchangeRequest")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                ModelGeneric.ChipsAddConfig[] reponceresult = JsonReader.Deserialize<ModelGeneric.ChipsAddConfig[]>(data);
                // Only the first entry is checked. On failure its msg is shown as the toast text.
                if (reponceresult[0].result)
                {
                    if (AddChipsRqstEvent != null)
                    {
                        AddChipsRqstEvent(reponceresult[0]);
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage(string.Empty + reponceresult[0].msg);
                }
            }

            else if (data.Contains("ChipsAdd"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.ADD_CHIPS_IN_CLUB:::[{0}]:::data\n", "ChipsAdd")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                // Nothing is shown when AddChipsInClubEvent has no subscriber. Otherwise Result 1
                // counts as success and any other value shows the failure toast.
                ModelGeneric.ChipsAddInClub[] result = JsonReader.Deserialize<ModelGeneric.ChipsAddInClub[]>(data);
                if (AddChipsInClubEvent != null)
                {
                    if (result[0].Result == 1)
                    {
                        AddChipsInClubEvent(result[0]);
                        MessageToast.instance.ShowMessage("Chips Added successfully");
                    }
                    else
                    {
                        MessageToast.instance.ShowMessage("Unable to add chips ! Try later");
                    }
                }
            }

            else if (data.Contains("shop"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_SHOP_PLAN_LIST:::[{0}]:::data\n", "shop")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                // Items are sorted by ItemType before being split into the two shelves.
                IAPManager.Instance._ShopItemList = JsonReader.Deserialize<List<ModelGeneric.ShopItemList>>(data).OrderBy(x => x.ItemType).ToList();


                if (Preference.Chips.Count > 0)
                {
                    Preference.Chips.Clear();
                }

                if (Preference.Item.Count > 0)
                {
                    Preference.Item.Clear();
                }

                for (int i = 0; i < IAPManager.Instance._ShopItemList.Count; i++)
                {
                    // The item shelf takes VIP Card, Emoji and TimeBank entries, compared without
                    // regard to case.
                    if (IAPManager.Instance._ShopItemList[i].ItemType.Equals("VIP Card", StringComparison.CurrentCultureIgnoreCase) ||
                        IAPManager.Instance._ShopItemList[i].ItemType.Equals("Emoji", StringComparison.CurrentCultureIgnoreCase) ||
                        IAPManager.Instance._ShopItemList[i].ItemType.Equals("TimeBank", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Preference.Item.Add(IAPManager.Instance._ShopItemList[i]);
                    }

                    // The chip shelf takes the first three entries whose type is exactly "Chips",
                    // in sorted order. Example: five chip items keep the first three.
                    if (Preference.Chips.Count < 3)
                    {
                        if (IAPManager.Instance._ShopItemList[i].ItemType == "Chips")
                        {
                            Preference.Chips.Add(IAPManager.Instance._ShopItemList[i]);
                        }
                    }
                }
            }
            else if (data.Contains("notice"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_NOTICE_LIST:::[{0}]:::data\n", "notice")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                _NoticeList = JsonReader.Deserialize<ModelGeneric.NoticeModel[]>(data);
                // Notice dialogs are added under the parent on each reply; this branch does not
                // remove earlier ones.
                foreach (ModelGeneric.NoticeModel notice in _NoticeList.Where(x => x.IsActive).ToList())
                {
                    GameObject noticeItem = Instantiate(ViewDialog.Instance.DialogGameNotice, ViewDialog.Instance.DialogGameNoticeParent, false);
                    noticeItem.SetActive(true);
                    noticeItem.GetComponent<GameNoticeHandler>().SetData(notice);
                }
            }
            else if (data.Contains("cdata") && !data.Contains("exportdataclub"))
            {
                // The exportdataclub exclusion keeps an export reply that also contains "cdata"
                // out of this branch.
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CAREER_DATA:::[{0}]:::data\n", "cdata")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                _CareerData = JsonReader.Deserialize<ModelGeneric.CareerData[]>(data);
            }
            else if (data.Contains("getcareerreport"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CAREER_REPORT_DATA:::[{0}]:::data\n", "getcareerreport")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.CareerReportData> reportList = JsonReader.Deserialize<List<ModelGeneric.CareerReportData>>(data);
                if (OnGetCareerReportData != null)
                {
                    OnGetCareerReportData(reportList);
                }
            }
            else if (data.Contains("countrylist"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_COUNTRY_DATA:::[{0}]:::data\n", "countrylist")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                ModelGeneric.CountryList[] countries = JsonReader.Deserialize<ModelGeneric.CountryList[]>(data);
                if (CountryList != null)
                {
                    CountryList(countries);
                }
            }
            else if (data.Contains("updatecountry"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.UPDATE_COUNTRY:::[{0}]:::data\n", "updatecountry")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // Only a "success" result copies the flag and name onto a profile parsed from the
                // player's "profile" property.
                ModelGeneric.ChangeCountryResponse[] countryResult = JsonReader.Deserialize<ModelGeneric.ChangeCountryResponse[]>(data);
                if (countryResult[0].Result == "success")
                {
                    string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                    ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);
                    _profile.CountryFlag = countryResult[0].CountryFlag;
                    _profile.CountryName = countryResult[0].CountryName;
                }
            }
            else if (data.Contains("changenickname"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.UPDATE_NAME:::[{0}]:::data\n", "changenickname")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // On "success" the profile is reloaded, so the header and cache pick up the new
                // name from the server.
                List<ModelGeneric.ChangeName> nameResult = JsonReader.Deserialize<List<ModelGeneric.ChangeName>>(data);
                if (nameResult[0].result == "success")
                {
                    Debug.Log("Nick name updated successfully");
                    LoadMainData(true, false);
                }
            }
            else if (data.Contains("createclub"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CREATE_CLUB:::[{0}]:::data\n", "createclub")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.NewClub> info = JsonReader.Deserialize<List<ModelGeneric.NewClub>>(data);
                Debug.Log(" ");
                // Nothing is shown while NewClubEvent has no subscriber. An empty reply then shows
                // the generic error toast.
                if (NewClubEvent != null)
                {
                    if (info.Count > 0)
                        NewClubEvent(info[0]);
                    else
                        MessageToast.instance.ShowMessage("Facing problem . try later !");
                }

            }

            else if (data.Contains("currentclub"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CURRENT_CLUB:::[{0}]:::data\n", "currentclub")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.BriefClubList> info = JsonReader.Deserialize<List<ModelGeneric.BriefClubList>>(data);
                if (BriefClubEvent != null)
                {
                    BriefClubEvent(info);
                }
            }

            else if (data.Contains("clubtables"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_TABLES_IN_CLUB:::[{0}]:::data\n", "clubtables")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // ClubTableEvent gates the whole follow-up. With tables present, mail for the
                // first table's club is requested. Club info for SelectedClubId is requested in
                // either case.
                ModelGeneric.TableInfoModel[] info = JsonReader.Deserialize<ModelGeneric.TableInfoModel[]>(data);
                if (ClubTableEvent != null)
                {
                    ClubTableEvent(info);
                    if (info.Length > 0)
                    {
                        GetEmail(info[0].ClubId);
                    }
					GetClubInfo (SelectedClubId);
                }
            }

            else if (data.Contains("clubmembers"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_MEMBER_IN_CLUB:::[{0}]:::data\n", "clubmembers")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubMemberList> info = JsonReader.Deserialize<List<ModelGeneric.ClubMemberList>>(data);
                if (ClubMemberevent != null)
                {
                    ClubMemberevent(info);
                }

                // Stores the local user's pending chips from their own row. The loop stops at the
                // first match, and nothing is stored when the user is absent.
                for (int i = 0; i < info.Count; i++)
                {
                    if (Preference.GetUserProfile().UserId == info[i].UserID)
                    {
                        Preference.SetClubChips = info[i].pendingchips.ToString();
                        break;
                    }
                }
            }

            else if (data.Contains("clubmembernewList"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_NEW_MEMBER_IN_CLUB:::[{0}]:::data\n", "clubmembernewList")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubNewMemberList> info = JsonReader.Deserialize<List<ModelGeneric.ClubNewMemberList>>(data);

                if (ClubNewMemberevent != null)
                {
                    ClubNewMemberevent(info);
                }

            }

            else if (data.Contains("clubmemberactive"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.NEW_MEMBER_REQUEST_ACCEPT_REJECT:::[{0}]:::data\n", "clubmemberactive")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubRequest> info = JsonReader.Deserialize<List<ModelGeneric.ClubRequest>>(data);
                // The join request list is reloaded only while the club screen exists.
                if (Club.instance != null)
                {
           
                    GetNewMembersInClub(SelectedClubId);
                }

                if (info.Count > 0)
                {
                    // ActiveStatus "0" is reported as accepted; any other value is reported as
                    // rejected.
                    if (info[0].ActiveStatus == "0")
                    {
                        MessageToast.instance.ShowMessage("Member added to your club successfully");
                    }
                    else
                    {
                        MessageToast.instance.ShowMessage("Member rejected successfully");
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }

            else if (data.Contains("clubmemdel"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.DELETE_MEMBER_FROM_CLUB:::[{0}]:::data\n", "clubmemdel")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                MessageToast.instance.ShowMessage("Member deleted successfully");
            }

            else if (data.Contains("cbmemgrantauth"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CHANGE_PLAYER_PERMISSION_IN_CLUB:::[{0}]:::data\n", "cbmemgrantauth")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // Reloads members for SelectedClubId, so it reflects the club currently open
                // rather than the club named in the request.
                GetMembersInClub(SelectedClubId, false);
            }

            else if (data.Contains("getemail"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_EMAIL:::[{0}]:::data\n", "getemail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.EmailModel> info = JsonReader.Deserialize<List<ModelGeneric.EmailModel>>(data);

                if (info.Count > 0)
                {
                    // The first entry's ClubId decides the mail kind. Any value other than "0" is
                    // club mail: the full list goes to OnGetClubEmail and the unread count to
                    // OnGetClubMailNotification. Example: four mails with one unread report 1.
                    if (info[0].ClubId != "0")
                    {
                        if (OnGetClubEmail != null)
                        {
                           
                            OnGetClubEmail(info);
                            
                        }

                        if (info.Where(x => !x.IsRead).Count() > 0)
                        {
                            if (OnGetClubMailNotification != null)
                            {
                                OnGetClubMailNotification(info.Where(x => !x.IsRead).Count());
                            }
                        }
                        else
                        {
                            if (OnGetClubMailNotification != null)
                            {
                                OnGetClubMailNotification(0);
                            }
                        }
                    }
                    else
                    {
                        // Lobby mail toggles the email badge on ViewChooseGame by unread state,
                        // then hands the list to OnGetUserEmail.
                        if (info.Where(x => !x.IsRead).Count() > 0)
                        {
                            // code for lobby user mail notification
                            Utility.EnableNotificationAnimation(ViewChooseGame.Instance.goNotificationEmail, "email_notification", true);
                        }
                        else
                        {
                            Utility.UpdateNotificationStatus(ViewChooseGame.Instance.goNotificationEmail, "email_notification");
                        }

                        if (OnGetUserEmail != null)
                        {
                            OnGetUserEmail(info);
                        }
                    }
                }
                else
                {
                    // An empty list clears the badge and reports a count of 0 to club listeners.
                    Utility.UpdateNotificationStatus(ViewChooseGame.Instance.goNotificationEmail, "email_notification");
                    if (OnGetClubMailNotification != null)
                    {
                        OnGetClubMailNotification(info.Count);
                    }
                }
            }

            else if (data.Contains("clubvipsend"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.SEND_VIP:::[{0}]:::data\n", "clubvipsend")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.SendVIPResult> info = JsonReader.Deserialize<List<ModelGeneric.SendVIPResult>>(data);
                if (info.Count > 0)
                {
                    // Only a "success" message updates the diamonds, from the server value, and
                    // shows the toast. Other messages with a non-empty list show nothing.
                    if (info[0].msg == "success")
                    {

                        string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                        ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);
                        _profile.Diamond = info[0].Diamond;
                        Preference.SetUserProfile(_profile);
                        UpdateDiamondAndChips();

                        MessageToast.instance.ShowMessage("Item Sent Successfully");
                    }

                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }

            else if (data.Contains("clubtraderequest"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.TRADE_REQUEST:::[{0}]:::data\n", "clubtraderequest")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.TradeResponse> info = JsonReader.Deserialize<List<ModelGeneric.TradeResponse>>(data);

                // Listeners get the first response, or null for an empty reply, so a waiting
                // screen can still react.
                if (info.Count > 0)
                {
                    if (TradeResponseEvent != null)
                    {
                        TradeResponseEvent(info[0]);
                    }
                }
                else
                {
                    if (TradeResponseEvent != null)
                    {
                        TradeResponseEvent(null);
                    }
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
                }
            }

            else if (data.Contains("clubtraderecord"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_TRADE_RECORD:::[{0}]:::data\n", "clubtraderecord")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.TradeRecordList> info = JsonReader.Deserialize<List<ModelGeneric.TradeRecordList>>(data);
                if (TradeRecordevent != null)
                {
                    TradeRecordevent(info);
                }

            }

            else if (data.Contains("joinclubdetail"))
            {
                // Tested before the joinclub branch, because this RPC name contains "joinclub".
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_SPECIFIC_CLUB:::[{0}]:::data\n", "joinclubdetail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.SpecificClub> info = JsonReader.Deserialize<List<ModelGeneric.SpecificClub>>(data);
                if (SpecificClubInfoEvent != null && info.Count > 0)
                {
                    SpecificClubInfoEvent(info[0]);
                }
            }

            else if (data.Contains("getclubinfo"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CLUB_INFO:::[{0}]:::data\n", "getclubinfo")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // Indexes the first entry directly, so an empty reply throws when a listener
                // exists.
                ModelGeneric.BriefClubList[] info = JsonReader.Deserialize<ModelGeneric.BriefClubList[]>(data);
                if (OnGetClubInfo != null)
                {
                    OnGetClubInfo(info[0]);
                }
            }

            else if (data.Contains("joinclub"))
            {

                // Acknowledges a join request only; the membership itself arrives later through
                // notifications.
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.JOIN_CLUB:::[{0}]:::data\n", "joinclub")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                MessageToast.instance.ShowMessage("Your request send successfully");
            }

            else if (data.Contains("createctable"))
            {
				// The loading dialog closes before the subscriber check, so it also closes when
				// nobody listens.
				GameDialogController.instance.HideLoadingDialog ();
                List<ModelGeneric.ModelCreateClubResponse> info = JsonReader.Deserialize<List<ModelGeneric.ModelCreateClubResponse>>(data);

                if (eventDialogNewGame != null)
                {
                    if (info.Count > 0)
                    {
                        // Only the exact text "Success" refreshes that club's tables and raises
                        // "success"; other messages are shown as a toast.
                        if (info[0].msg == "Success")
                        {

                            GetTablesInClub(info[0].ClubID);

							eventDialogNewGame ("success");
                        }
                        else
                        {
                            MessageToast.instance.ShowMessage(info[0].msg);
                        }
                    }
                    else
                        MessageToast.instance.ShowMessage("Facing problem . try later !");

                }
            }

            else if (data.Contains("adminclubdetails"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_ADMIN_CLUB_DETAILS:::[{0}]:::data\n", "adminclubdetails")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubAdminDetailsList> info = JsonReader.Deserialize<List<ModelGeneric.ClubAdminDetailsList>>(data);
                if (info.Count > 0)
                {
                    if (ClubAdminDetailsEvent != null)
                    {
                        ClubAdminDetailsEvent(info[0]);
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }

            else if (data.Contains("clubdisband"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.DISBAND_THE_CLUB:::[{0}]:::data\n", "clubdisband")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.DisbandResponse> info = JsonReader.Deserialize<List<ModelGeneric.DisbandResponse>>(data);
                if (info.Count > 0)
                {
                    // The toast and the club list reload happen only when ClubDeletdevent has a
                    // subscriber.
                    if (ClubDeletdevent != null)
                    {
						ClubDeletdevent(info[0].msg);
                        MessageToast.instance.ShowMessage("Your club deleted successfully .");
                        CurrentClubs();
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }

            else if (data.Contains("cagentquit"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.QUIT_CLUB:::[{0}]:::data\n", "cagentquit")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.QuitClubresponse> info = JsonReader.Deserialize<List<ModelGeneric.QuitClubresponse>>(data);
                if (info.Count > 0)
                {
                    if (ClubQuitevent != null)
                    {
                        ClubQuitevent(info[0].msg);
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }
            else if (data.Contains("cmemjoindate"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_DATA:::[{0}]:::data\n", "cmemjoindate")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.ModelClubDataResponse> info = JsonReader.Deserialize<List<ModelGeneric.ModelClubDataResponse>>(data);
                if (info.Count > 0)
                {
                    if (eventClubJoinDate != null)
                    {
                        eventClubJoinDate(info[0].JoinDate);
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }
            else if (data.Contains("clubdata"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_DATA_HISTORY:::[{0}]:::data\n", "clubdata")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // The reply is a single object rather than a list, unlike most replies here.
                ModelGeneric.ModelClubDataHistoryResponse info = JsonReader.Deserialize<ModelGeneric.ModelClubDataHistoryResponse>(data);
                if (eventDataHistoryReceived != null)
                {
                    eventDataHistoryReceived(info);
                }

            }
            else if (data.Contains("getclubGamedetail"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_TABLE_DETAILS:::[{0}]:::data\n", "getclubGamedetail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubDataGameDetails> gameDetails = JsonReader.Deserialize<List<ModelGeneric.ClubDataGameDetails>>(data);
                if (EventClubDataGameDetails != null)
                {
                    EventClubDataGameDetails(gameDetails);
                }
                Debug.Log("got response of CLUB_TABLE_DETAILS:  " + data);
            }
            else if (data.Contains("inapppurchase"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.IN_APP_PURCHASE:::[{0}]:::data\n", "inapppurchase")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ModelPurchaseDataResponse> info = JsonReader.Deserialize<List<ModelGeneric.ModelPurchaseDataResponse>>(data);

                // Only "Success" applies the new diamonds and chips, both to the Photon "profile"
                // property and to Preference, and then refreshes the visible labels.
                if (info[0].Msg == "Success")
                {
                    string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                    ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);

                    _profile.Diamond = info[0].diamond;
                    _profile.Chips = info[0].Chips;

                    string _profilenew = JsonUtility.ToJson(_profile);

                    ExitGames.Client.Photon.Hashtable playerProfile = new ExitGames.Client.Photon.Hashtable();
                    playerProfile.Add("profile", _profilenew);
                    PhotonNetwork.player.SetCustomProperties(playerProfile);

                    Preference.SetUserProfile(_profile);
                    UpdateDiamondAndChips();
                    if (DialogLobbySelection.activeSelf)
                    {
                        DialogLobbySelection.GetComponent<DialogLobbySelectionScript>().UpdateChips_Diamond();
                    }
                }
            }

            else if (data.Contains("cnotification") && !(data.Contains("ucnotificationstatus")))
            {
                // Excludes replies containing "ucnotificationstatus", which contains
                // "cnotification".
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_NOTIFICATION_IN_CLUB:::[{0}]:::data\n", "cnotification")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubNotification> info = JsonReader.Deserialize<List<ModelGeneric.ClubNotification>>(data);
                if (ClubNotificationEvent != null)
                {
                    ClubNotificationEvent(info);
                }
            }

            else if (data.Contains("cadminnotification"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.ADMIN_NOTIFICATION:::[{0}]:::data\n", "cadminnotification")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                MessageToast.instance.ShowMessage("Your notification sended successfully");
            }

            else if (data.Contains("ucnotificationstatus"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.UPDATE_NOTIFICATION_STATUS_IN_CLUB:::[{0}]:::data\n", "ucnotificationstatus")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
            }

            else if (data.Contains("exportdataclub") && !(data.Contains("cdata")))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_DATA_EXPORT:::[{0}]:::data\n", "exportdataclub")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.ClubDataExportResponse> info = JsonReader.Deserialize<List<ModelGeneric.ClubDataExportResponse>>(data);
                // Both outcomes show the server's message.
                if (info[0].result)
                {
                    MessageToast.instance.ShowMessage(info[0].msg);
                }
                else
                {
                    MessageToast.instance.ShowMessage(info[0].msg);
                }
            }

            else if (data.Contains("vipprevilege"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.VIP_PRIVILEGE:::[{0}]:::data\n", "vipprevilege")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.VIPPrivilege> _Privilege = JsonReader.Deserialize<List<ModelGeneric.VIPPrivilege>>(data);
                if (VipPrivilegeEvent != null)
                {
                    VipPrivilegeEvent(_Privilege);
                }
            }
            else if (data.Contains("getvipprivilege"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_VIP_PRIVILEGE:::[{0}]:::data\n", "getvipprivilege")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.GetVIPPrivilege> info = JsonReader.Deserialize<List<ModelGeneric.GetVIPPrivilege>>(data);

                if (info.Count > 0)
                {
                    // Only the result "1" activates: the profile is reloaded, the privilege dialog
                    // is closed if present, and CardName from the request appears in the toast.
                    if (info[0].result == "1")
                    {
                        instance.LoadMainData(true);
                        if(ViewDialog.Instance!=null)
                        {
                            ViewDialog.Instance.CloseDialogPrivilege();
                        }
                        MessageToast.instance.ShowMessage("Congratulation ! Your " + CardName + " activated successfully");
                    }
                }
                else
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
            }
            else if (data.Contains("lobbytablelist"))
            {
                // Rebuilds both table lists from scratch. Old rows are destroyed first, then one
                // row is made per RoyalFlush or Muflis table; other game types are skipped.
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_LOBBY_LIST:::[{0}]:::data\n", "lobbytablelist")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.TableInfoModel> lobbyList = JsonReader.Deserialize<List<ModelGeneric.TableInfoModel>>(data);
                Debug.Log(lobbyList);
              
                DialogLobbySelection.SetActive(true);

                // Destroy takes effect at the end of the frame, but the old rows are already
                // queued before the new rows are parented.
                foreach (Transform child in ContentRoyalFlush.transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                foreach (Transform child in ContentMuflis.transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                foreach (var item in lobbyList)
                {
                    if (item.GameType == "RoyalFlush")
                    {
                        GameObject tableItem = Instantiate(PrefabItemRoyalFlush);
                        // Fills the row through fixed child positions: table name, "current/max"
                        // players, boot amount and minimum buy-in. Example: 3 of 5 seats shows
                        // "3/5".
                        tableItem.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = item.TableName;
                        tableItem.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.CurrentPlayers + "/" + item.MaxPlayer;
                        tableItem.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = item.BootAmount.ToString();
                        tableItem.transform.GetChild(3).GetComponentInChildren<Text>().text = item.MinBuyIn.ToString();
                        tableItem.transform.SetParent(ContentRoyalFlush.transform, false);
                       
                        // The handler captures this loop's item. foreach gives each iteration its
                        // own variable, so every row opens its own table.
                        tableItem.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Debug.Log(JsonUtility.ToJson(item));
                            // A JSON round-trip makes a copy, so the LobbyName change below does
                            // not alter the listed item.
                            ModelGeneric.TableInfoModel _tableinfo = JsonUtility.FromJson<ModelGeneric.TableInfoModel>(JsonUtility.ToJson(item));
                            GameDialogController.instance.ShowLoadingDialog("Loading Game");
                            // Chips are checked against InitialBet here, while the gettableinfo
                            // path compares BootAmount.
                            if (_tableinfo.InitialBet > Preference.GetUserProfile().Chips)
                            {
                                LowBalancePopUp.gameObject.SetActive(true);
                                GameDialogController.instance.HideLoadingDialog();
                                return;
                            }

                            if (_tableinfo != null)
                            {
                                // The table info is stored before the lobby name is suffixed. The
                                // joined copy then uses, for example, "Lobby_RoyalFlush".
                                Preference.SetTableInfo(JsonWriter.Serialize(_tableinfo));
                                _tableinfo.LobbyName = _tableinfo.LobbyName + "_" + _tableinfo.GameType;

                                PhotonManager.Instance.JoinGame(_tableinfo, true);

                                // TableInfo is set after JoinGame, so a room callback that fires
                                // synchronously inside JoinGame would still see the previous
                                // table.
                                TableInfo = _tableinfo;
                            }
                        });
                    }
                    else if (item.GameType == "Muflis")
                    {
                        // Muflis rows reuse the RoyalFlush prefab and the same child layout,
                        // parented under the Muflis content.
                        GameObject tableItem = Instantiate(PrefabItemRoyalFlush);
                        tableItem.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = item.TableName;
                        tableItem.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.CurrentPlayers + "/" + item.MaxPlayer;

                        tableItem.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = item.BootAmount.ToString();
                        tableItem.transform.GetChild(3).GetComponentInChildren<Text>().text = item.MinBuyIn.ToString();
                        tableItem.transform.SetParent(ContentMuflis.transform, false);
                       
                        tableItem.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Debug.Log(JsonUtility.ToJson(item));
                            ModelGeneric.TableInfoModel _tableinfo = JsonUtility.FromJson<ModelGeneric.TableInfoModel>(JsonUtility.ToJson(item));
                            GameDialogController.instance.ShowLoadingDialog("Loading Game");

                            if (_tableinfo.InitialBet > Preference.GetUserProfile().Chips)
                            {
                                LowBalancePopUp.gameObject.SetActive(true);
                                GameDialogController.instance.HideLoadingDialog();
                                return;
                            }

                            if (_tableinfo != null)
                            {
                                Preference.SetTableInfo(JsonWriter.Serialize(_tableinfo));
                                // Suffixes the lobby name with the game type, for example
                                // "Lobby_Muflis".
                                _tableinfo.LobbyName = _tableinfo.LobbyName + "_" + _tableinfo.GameType;
                                PhotonManager.Instance.JoinGame(_tableinfo, true);
                                TableInfo = _tableinfo;
                            }
                        });

                    }
                }
            }
            else if (data.Contains("editclubdetails"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.EDIT_CLUB_DETAILS:::[{0}]:::data\n", "editclubdetails")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.ClubDetailsEdit> result = JsonReader.Deserialize<List<ModelGeneric.ClubDetailsEdit>>(data);
                // Nothing is shown without a subscriber. result 1 raises the event; other values
                // show a failure toast.
                if (EditClubDetailsEvent != null)
                {
                    if (result.Count > 0)
                    {
                        if (result[0].result == 1)
                        {
                            EditClubDetailsEvent();
                        }
                        else
                        {
                            MessageToast.instance.ShowMessage("Sorry ! Unable to update status");
                        }
                    }
                    else MessageToast.instance.ShowMessage("Facing problem . try later !");
                }
            }
            else if (data.Contains("clubeditcost"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_EDIT_COST:::[{0}]:::data\n", "clubeditcost")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.ClubEditCost> result = JsonReader.Deserialize<List<ModelGeneric.ClubEditCost>>(data);
                if (ClubEditCostEvent != null)
                {
                    // Passes the first cost entry; an empty reply throws when a listener exists.
                    ClubEditCostEvent(result[0]);
                }
            }

            else if (data.Contains("clubrating"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CLUB_RATING:::[{0}]:::data\n", "clubrating")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.ClubRating> result = JsonReader.Deserialize<List<ModelGeneric.ClubRating>>(data);
                if (LevelRatingEvent != null)
                {
                    LevelRatingEvent(result);
                }
            }

            else if (data.Contains("clubupgraded"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.ENHANCE_RATING:::[{0}]:::data\n", "clubupgraded")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.ClubPurchese> result = JsonReader.Deserialize<List<ModelGeneric.ClubPurchese>>(data);

                if (ClubLevelEnhancedEvent != null)
                {
                    if (result.Count > 0)
                    {
                        // On success the new level goes to listeners and the diamond balance
                        // becomes the server's UserDiamond. On failure only the server message is
                        // shown.
                        if (result[0].Status)
                        {
                            ClubLevelEnhancedEvent(result[0].Level);
                            MessageToast.instance.ShowMessage(result[0].msg);

                            string profile = (string)PhotonNetwork.player.CustomProperties["profile"];
                            ModelGeneric.UserProfileModel _profile = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(profile);

                            _profile.Diamond = result[0].UserDiamond;
                            Preference.SetUserProfile(_profile);
                            UpdateDiamondAndChips();
                        }
                        else
                            MessageToast.instance.ShowMessage(result[0].msg);
                    }
                    else MessageToast.instance.ShowMessage("Facing problem . try later !");

                }
            }

            else if (data.Contains("loginreward"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_LOGIN_REWARDS:::[{0}]:::data\n", "loginreward")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                // The reward dialog is closed first, so it reopens only when the check below finds
                // a claimable reward.
                getingRewad = false;
                GameDialogController.instance.HideLoadingDialog();
                DialogConsecutiveLoginReward.SetActive(false);
                List<ModelGeneric.LoginReward> loginRewards = JsonReader.Deserialize<List<ModelGeneric.LoginReward>>(data);

                if (!IsCheckMannually)
                {
                    for (int i = 0; i < loginRewards.Count; i++)
                    {
                        // Automatic checks open the dialog for the first reward with IsCollected
                        // "0" and IsEligible "1". Example: entries ("1","1") and ("0","1") open it
                        // at the second.
                        if (loginRewards[i].IsCollected == "0" && loginRewards[i].IsEligible == "1")
                        {
                            DialogConsecutiveLoginReward.SetActive(true);
                            break;
                        }
                    }
                }

                // Listeners get the list whether or not the dialog opened.
                if (DelegateLoginRewardsReceivedEvent != null)
                {
                    DelegateLoginRewardsReceivedEvent(loginRewards);
                }
            }

            else if (data.Contains("collectdailybonus"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.COLLECT_REWARDS:::[{0}]:::data\n", "collectdailybonus")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                // The profile reload runs only when a listener exists.
                if (DelegateRewardCollectedEvent != null)
                {
                    DelegateRewardCollectedEvent("success");
                    LoadMainData(true);
                }
            }

            else if (data.Contains("binduservalidate"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.BIND_USER_VALIDATE:::[{0}]:::data\n", "binduservalidate")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.BindUserVerify> info = JsonReader.Deserialize<List<ModelGeneric.BindUserVerify>>(data);
                if (DelegateBindUserValidateEvent != null)
                {
                    // A result of 1 or 0 maps to true or false; other values raise nothing.
                    if (info[0].result == 1)
                    {
                        DelegateBindUserValidateEvent(true);
                    }
                    else if (info[0].result == 0)
                    {
                        DelegateBindUserValidateEvent(false);
                    }
                }
            }
            else if (data.Contains("getVerificationCode"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.EMAIL_VALIDATE:::[{0}]:::data\n", "getVerificationCode")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric.BindEmailVerify> info = JsonReader.Deserialize<List<ModelGeneric.BindEmailVerify>>(data);
                if (BindEmailValidateEvent != null)
                {
                    // The ResendTime from the server goes to listeners with the message.
                    if (info[0].Result == 1)
                    {
                        BindEmailValidateEvent(true, info[0].Msg,info[0].ResendTime);
                    }
                    else
                    {
                        BindEmailValidateEvent(false, info[0].Msg, info[0].ResendTime);
                    }
                }
            }
            else if (data.Contains("confirmMailBind"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.BIND_EMAIL:::[{0}]:::data\n", "confirmMailBind")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
               
                List<ModelGeneric.BindEmailResponse> info = JsonReader.Deserialize<List<ModelGeneric.BindEmailResponse>>(data);
                // Raises BindEmailEvent without checking for subscribers.
                if (info[0].Result)
                {
                    BindEmailEvent(true, info[0].bindedEmail, info[0].Msg);
                }
                else
                {
                    BindEmailEvent(false, info[0].bindedEmail, info[0].Msg);
                }
            }
            else if (data.Contains("binduser"))
            {
                // Reached only for replies that did not contain "binduservalidate", which is
                // tested earlier.
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.BIND_USER_ACCOUNT:::[{0}]:::data\n", "binduser")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                GameDialogController.instance.HideLoadingDialog();
                List<ModelGeneric._BindUser> info = JsonReader.Deserialize<List<ModelGeneric._BindUser>>(data);
                if (info[0].Result == 1)
                {
                    if (DelegateBindUserAccountEvent != null)
                    {
                        DelegateBindUserAccountEvent("success");
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Unable to bind user . try later !");
                }
            }
            else if (data.Contains("purchaseItem"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.PURCHASE_ITEM:::[{0}]:::data\n", "purchaseItem")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                if (ItemPurchaseSuccessEvent != null)
                {
                    // Reports the id remembered by the last PurchaseItem call, not an id read from
                    // the reply.
                    ItemPurchaseSuccessEvent(planid);
                }
                MessageToast.instance.ShowMessage("Your item is updated successfully !");
                GameDialogController.instance.HideLoadingDialog();
            }
            else if (data.Contains("profilechangecost"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.PROFILE_CHANGE_COST:::[{0}]:::data\n", "profilechangecost")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ProfileChangeCost> info = JsonReader.Deserialize<List<ModelGeneric.ProfileChangeCost>>(data);

                if (PlayerProfileEditCostEvent != null)
                {
                    PlayerProfileEditCostEvent(info[0].profilechangecost);
                }
            }

            else if (data.Contains("changepassword"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.CHANGE_PASSWORD:::[{0}]:::data\n", "changepassword")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                ModelGeneric.ResponceModel Responce = JsonReader.Deserialize<ModelGeneric.ResponceModel>(data);
                if (Responce != null)
                {

                    MessageToast.instance.ShowMessage(Responce.Message);
                    // Marks a refresh and re-requests the profile, so the stored password field
                    // follows the server.
                    IsRefreshing = true;
                    GetUserProfile();
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server Responce as Null Data!");
                }
            }

            else if (data.Contains("NotificationResponse"))
            {

                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.NOTIFICATION:::[{0}]:::data\n", "NotificationResponse")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                // Every pushed notification first raises NewMemberNotificationEvent with an empty
                // club id, before the code is read.
                if (NewMemberNotificationEvent != null)
                {
                    NewMemberNotificationEvent(string.Empty);
                }

                ModelGeneric.GameNotificationRespo result = new ModelGeneric.GameNotificationRespo();
                result = JsonReader.Deserialize<ModelGeneric.GameNotificationRespo>(data);

                // Code 1 raises the same event again, this time with the club id.
                if (result.NotificationResponse == 1)
                {
                    Debug.Log("JoinRequestAccept notification".Colored(Colors.green));
                    if (NewMemberNotificationEvent != null)
                    {
                        NewMemberNotificationEvent(result.ClubId);
                    }
                }
                else if (result.NotificationResponse == 2)
                {
                    Debug.Log("GameNotifications.ClubInfoUpdate".Colored(Colors.green));
                }
                else if (result.NotificationResponse == 3)
                {
                    Debug.Log("GameNotifications.ClubDisband".Colored(Colors.green));

                    // Code 3 with the club view hidden reloads the club list; with it visible,
                    // DisbandClubNotifictionEvent receives the club id.
                    if (!ClubItem.gameObject.activeSelf)
                    {
                        CurrentClubs();
                    }
                    else
                    {
                        if (DisbandClubNotifictionEvent != null)
                        {
                            DisbandClubNotifictionEvent(result.ClubId);
                        }
                    }
                }
                else if (result.NotificationResponse == 9)
                {
                    Debug.Log("GameNotifications.DeleteMemberRequest".Colored(Colors.green));

                    // Code 9 with the club view hidden toasts only if the removed member is the
                    // local user; with it visible, the club screen's event gets the club and
                    // member ids.
                    if (!ClubItem.gameObject.activeSelf)
                    {
                        MemberDeletednotification(result.ClubId, result.UserId);
                    }
                    else
                    {
                        if (MemberDeleteinClubNotifictionEvent != null)
                        {
                            MemberDeleteinClubNotifictionEvent(result.ClubId, result.UserId);
                        }
                    }
                }
                else if (result.NotificationResponse == 5)
                {
                    Debug.Log("GameNotifications.UpdateClubList".Colored(Colors.green));
                }
                else if (result.NotificationResponse == 7)
                {
                    Debug.Log("GameNotifications.JoinRequestAccept".Colored(Colors.green));
                    // Code 7 reloads the club list and toasts only while the club view is hidden.
                    // Code 8 toasts under the same condition.
                    if (!ClubItem.gameObject.activeSelf)
                    {
                        CurrentClubs();
                        MessageToast.instance.ShowMessage("Your request accepted in club " + result.ClubId);
                    }
                }
                else if (result.NotificationResponse == 8)
                {
                    Debug.Log("GameNotifications.JoinRequestDecline".Colored(Colors.green));
                    if (!ClubItem.gameObject.activeSelf)
                    {
                        MessageToast.instance.ShowMessage("Your request rejected in club " + result.ClubId);
                    }
                }
                else if (result.NotificationResponse == 13)
                {
                    Debug.Log("GameNotifications.UpdateClubTable".Colored(Colors.green));
                    // Code 13 reloads the tables only while the club view is open, a table
                    // listener exists, and the notice is for SelectedClubId.
                    if (ClubItem.gameObject.activeSelf)
                    {
                        if (ClubTableNotifictionEvent != null)
                        {
                            if (SelectedClubId == result.ClubId)
                            {
                                instance.GetTablesInClub(result.ClubId);
                            }
                        }
                    }
                }
            }
            else if (data.Contains("unbindmail"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.UNBIND_EMAIL:::[{0}]:::data\n", "unbindmail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.BindEmailResponse> info = JsonReader.Deserialize<List<ModelGeneric.BindEmailResponse>>(data);
                if (UnBindEmailEvent != null)
                {
                    // A successful unbind re-requests the profile before listeners hear the
                    // result.
                    if(info[0].Result)
                    {
                        GetUserProfile();
                    }
                    UnBindEmailEvent(info[0].Result, info[0].Msg);
                }
            }
            else if (data.Contains("clubagentgrandcreditscore"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_GRANT_CLUB_BALANCE:::[{0}]:::data\n", "clubagentgrandcreditscore")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.AgentGrandCreditRespo> info = JsonReader.Deserialize<List<ModelGeneric.AgentGrandCreditRespo>>(data);
                // Requires both a listener and a non-empty reply before passing the first entry.
                if (OnGetAgentClubBalance != null && info.Count > 0)
                {
                    OnGetAgentClubBalance(info[0]);
                }
            }
            else if (data.Contains("getmembertrans"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_MEMBER_TRADE_RECORD:::[{0}]:::data\n", "getmembertrans")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.TradeRecordList> info = JsonReader.Deserialize<List<ModelGeneric.TradeRecordList>>(data);
                if (OnGetMemberTradeRecorde != null)
                {
                    OnGetMemberTradeRecorde(info);
                }
            }
            else if (data.Contains("getclubagentdata"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::GET_CLUB_AGENT_DATA:::[{0}]:::data\n", "getclubagentdata")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.AgentDataModel> info = JsonReader.Deserialize<List<ModelGeneric.AgentDataModel>>(data);
                if (OnGetAgentData != null)
                {
                    // Passes the first entry; an empty reply throws when a listener exists.
                    OnGetAgentData(info[0]);
                }
            }
            else if (data.Contains("clubagentmembers"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CLUB_AGENT_MEMBERS:::[{0}]:::data\n", "clubagentmembers")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubMemberList> info = JsonReader.Deserialize<List<ModelGeneric.ClubMemberList>>(data);
                if (OnGetAgentMembers != null)
                {
                    OnGetAgentMembers(info);
                }
            }
            else if (data.Contains("clubagentdownlineget"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CLUB_DOWNLINE_MEMBER:::[{0}]:::data\n", "clubagentdownlineget")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ClubAgentMember> info = JsonReader.Deserialize<List<ModelGeneric.ClubAgentMember>>(data);
                if (OnGetAgentDownlineData != null)
                {
                    OnGetAgentDownlineData(info);
                }
            }
            else if (data.Contains("getclubagentgrantrecord"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_AGENT_GRANT_RECORDE:::[{0}]:::data\n", "getclubagentgrantrecord")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.TradeRecordList> info = JsonReader.Deserialize<List<ModelGeneric.TradeRecordList>>(data);
                if (OnGetAgentGrantRecorde != null)
                {
                    OnGetAgentGrantRecorde(info);
                }
            }
            else if (data.Contains("clubagentsendoutclaimbackcredit"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.AGENT_SENDOUT_CLAIMBACK:::[{0}]:::data\n", "clubagentsendoutclaimbackcredit")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.Messages> info = JsonReader.Deserialize<List<ModelGeneric.Messages>>(data);
                if (info.Count > 0)
                {
                    // Reloads the grant records for the agent named in the reply, so the list
                    // reflects the transfer just made.
                    GetAgentGrantData(info[0].ClubId, info[0].AgentId);
                    MessageToast.instance.ShowMessage(info[0].Message);
                }
            }
            else if (data.Contains("Logout"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.LOG_OUT_USER:::[{0}]:::data\n", "Logout")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                ModelGeneric.LogoutUserModel logoutInfo = JsonReader.Deserialize<ModelGeneric.LogoutUserModel>(data);
                // The dialog shows the server message. Its callback clears the remember-login
                // preference and loads the login scene only when Logout is true.
                GameDialogController.instance.ShowNotificationDialog((string result) =>
                {
                    if (logoutInfo.Logout)
                    {
                        PlayerPrefs.SetInt("RememberLogin", 0);
                        SceneManager.LoadSceneAsync(Constant.SCENE_LOGIN);
                    }
                }, logoutInfo.Message);
            }
            else if (data.Contains("referralbonusstatus") && !data.Contains("confirmreferralbonusstatus"))
            {
                // Excludes "confirmreferralbonusstatus" replies. The first entry fills and opens
                // the bonus dialog.
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_REFERRAL_BONUS_STATUS:::[{0}]:::data\n", "referralbonusstatus")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ReferralBonusModel> info = JsonReader.Deserialize<List<ModelGeneric.ReferralBonusModel>>(data);
                if (info.Count > 0)
                {
                    ViewDialog.Instance.DialogBonusCollect.SetActive(true);
                    ViewDialog.Instance.DialogBonusCollect.GetComponent<BonusHandler>().SetData(info[0]);
                }
            }
            else if (data.Contains("getcontactdetail"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CONTACT_DETAIL:::[{0}]:::data\n", "getcontactdetail")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ContactDetailModel> info = JsonReader.Deserialize<List<ModelGeneric.ContactDetailModel>>(data);
                if (info.Count > 0)
                {
                    // The first contact record is stored as JSON through
                    // Preference.SetContactDetail.
                    Preference.SetContactDetail(JsonWriter.Serialize(info[0]));
                }
            }
            else if (data.Contains("clubexporttradehistory"))
            {
                Debug.Log((GetType().Name + String.Format(" Responce WebRpc::WebRpc.GET_CLUB_EXPORT_RECORDE:::[{0}]:::data\n", "clubexporttradehistory")).Colored(Colors.green) + (String.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));
                List<ModelGeneric.ExportRecordModel> info = JsonReader.Deserialize<List<ModelGeneric.ExportRecordModel>>(data);
                // Uses the callback stored by GetExportRecords.
                if (OnGetExportRecords != null)
                {
                    OnGetExportRecords(info);
                }
            }
            else if (data.Contains("iselligibleforunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.IS_ELLIGIBLE_FOR_UNION:::[{1}]::::Data:::\n", GetType().Name, "iselligibleforunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                // The stored callback runs only on a true Status; otherwise just the server
                // message appears.
                if (info.Status)
                {
                    OnResponseIsElligibleForUnion(info.Status);
                }
                else
                {
                    MessageToast.instance.ShowMessage(info.Msg);
                }
            }
            else if (data.Contains("joinunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.JOIN_UNION:::[{1}]::::Data:::\n", GetType().Name, "joinunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                MessageToast.instance.ShowMessage(info.Msg);
                // The toast comes first. On success the stored callback and eventUnionCreated
                // follow.
                if (info.Status)
                {
                    OnResponseJoinUnion(info.Status, info.Msg);
                    if (eventUnionCreated != null)
                    {
                        eventUnionCreated(info.Status);
                    }
                }
            }
            else if (data.Contains("createunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.CREATE_UNION:::[{1}]::::Data:::\n", GetType().Name, "createunion").Colored(Colors.green) + data);
                ModelGeneric.UnionModel info = JsonReader.Deserialize<ModelGeneric.UnionModel>(data);
                // A non-null model counts as success and is passed to the stored callback and then
                // to eventUnionCreated.
                if (info != null)
                {
                    OnResponseCreateUnion(true, info);
                    if (eventUnionCreated != null)
                    {
                        eventUnionCreated(true);
                    }
                    MessageToast.instance.ShowMessage(info.Msg);
                }
            }
            else if (data.Contains("getunionmemberlist"))
            {
                Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_LIST:::[{1}]::::Data:::\n", GetType().Name, "getunionmemberlist").Colored(Colors.green) + data);
                List<ModelGeneric.UnionMemberModel> info = JsonReader.Deserialize<List<ModelGeneric.UnionMemberModel>>(data);
                if (OnResponseGetUnionMemberList != null)
                {
                    OnResponseGetUnionMemberList(info);
                }
            }
            else if (data.Contains("getuniondatalist"))
            {
                Debug.Log(String.Format("{0}:::RPC.GET_UNION_DATA_LIST:::[{1}]::::Data:::\n", GetType().Name, "getuniondatalist").Colored(Colors.green) + data);
                List<ModelGeneric.UnionDataModel> info = JsonReader.Deserialize<List<ModelGeneric.UnionDataModel>>(data);
                if (OnResponseGetUnionDataList != null)
                {
                    OnResponseGetUnionDataList(info);
                }
            }
            else if (data.Contains("getunionmemberrequestlist"))
            {
                Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_REQUEST_LIST:::[{1}]::::Data:::\n", GetType().Name, "getunionmemberrequestlist").Colored(Colors.green) + data);
                List<ModelGeneric.UnionMemberModel> info = JsonReader.Deserialize<List<ModelGeneric.UnionMemberModel>>(data);
                if (OnResponseGetUnionMemberRequestList != null)
                {
                    OnResponseGetUnionMemberRequestList(info);
                }
            }
            else if (data.Contains("requestcountnewmemberinunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.GET_UNION_MEMBER_REQUEST_COUNT:::[{1}]::::Data:::\n", GetType().Name, "requestcountnewmemberinunion").Colored(Colors.green) + data);
                ModelGeneric.UnionNewRequestNotificationModel info = JsonReader.Deserialize<ModelGeneric.UnionNewRequestNotificationModel>(data);
                if (OnResponseGetUnionMemberRequestCount != null)
                {
                    OnResponseGetUnionMemberRequestCount(info);
                }
            }
            else if (data.Contains("getunionjoindetail"))
            {
                Debug.Log(String.Format("{0}:::RPC.GET_UNION_JOIN_DETAIL:::[{1}]::::Data:::\n", GetType().Name, "getunionjoindetail").Colored(Colors.green) + data);
                ModelGeneric.JoinUnionDetailModel info = JsonReader.Deserialize<ModelGeneric.JoinUnionDetailModel>(data);
                // A null model shows a generic error instead of calling the stored callback.
                if (info != null)
                {
                    OnResponseUnionJoinDetail(true, info);
                }
                else
                {
                    MessageToast.instance.ShowMessage("Something went wrong!");
                }
            }
            else if (data.Contains("disbandunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.DISBAND_UNION:::[{1}]::::Data:::\n", GetType().Name, "disbandunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                MessageToast.instance.ShowMessage(info.Msg);
                if (info.Status)
                {
                    // Club info is requested before the union selection is cleared. The table
                    // request is built after the clear, so it carries a null UnionId.
                    GetClubInfo(SelectedClubId);
                    SelectedUnionId = null;
                    GetTablesInClub(SelectedClubId);
                }
            }
            else if (data.Contains("quitunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.QUIT_UNION:::[{1}]::::Data:::\n", GetType().Name, "quitunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                MessageToast.instance.ShowMessage(info.Msg);
                if (info.Status)
                {
                    // Same ordering as disband: the tables are requested after SelectedUnionId is
                    // cleared.
                    GetClubInfo(SelectedClubId);
                    SelectedUnionId = null;
                    GetTablesInClub(SelectedClubId);
                }
            }
            else if (data.Contains("acceptrejectunionmembers"))
            {
                Debug.Log(String.Format("{0}:::RPC.ACCEPT_REJECT_UNION_MEMBERS:::[{1}]::::Data:::\n", GetType().Name, "acceptrejectunionmembers").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                // The stored callback gets Status first, then the server message is toasted.
                OnResponseAcceptRejectUnionMembers(info.Status);
                MessageToast.instance.ShowMessage(info.Msg);
            }
            else if (data.Contains("removememberfromunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.REMOVE_MEMBER_FROM_UNION:::[{1}]::::Data:::\n", GetType().Name, "removememberfromunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                OnResponseRemoveMemberFromUnion(info.Status);
                MessageToast.instance.ShowMessage(info.Msg);
            }
            else if (data.Contains("tablepremissionforunion"))
            {
                Debug.Log(String.Format("{0}:::RPC.AUTHORIZED_TO_CREATE_TABLE_IN_UNION:::[{1}]::::Data:::\n", GetType().Name, "tablepremissionforunion").Colored(Colors.green) + data);
                ModelGeneric.UnionRequestResponseModel info = JsonReader.Deserialize<ModelGeneric.UnionRequestResponseModel>(data);
                OnResponseAuthorizedToCreateTableInUnion(info.Status);
                MessageToast.instance.ShowMessage(info.Msg);
            }
        }

    }

    /// <summary>
    /// Raised with the status after a successful join and with true after a union is created.
    /// </summary>
    public event DelegateUnionCreated eventUnionCreated;
    public delegate void DelegateUnionCreated(bool status);
    /// <summary>
    /// Keeps the callback in OnGetExportRecords until the clubexporttradehistory reply arrives; a
    /// later call replaces it.
    /// </summary>
    public void GetExportRecords(Action<List<ModelGeneric.ExportRecordModel>> GetExportRecords, string ClubId)
    {
        OnGetExportRecords = GetExportRecords;
        Dictionary<string, string> req = new Dictionary<string, string>();
        req.Add("UserId", Preference.GetUserId().ToString());
        req.Add("ClubId", ClubId);
        Debug.Log(String.Format("Request RPC:::GET_CLUB_EXPORT_RECORDE:[{0}]::data", "clubexporttradehistory").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
        PhotonManager.Instance.WebRPC("clubexporttradehistory", req);
    }
    private Action<List<ModelGeneric.ExportRecordModel>> OnGetExportRecords;

    /// <summary>
    /// Compares the removed member id with the local user id as strings and toasts only for the
    /// local user.
    /// </summary>
    void MemberDeletednotification(string clubId, string memberid)
    {
        if (Preference.GetUserProfile().UserId.ToString() == memberid)
        {
            Debug.Log("you are removed");
            MessageToast.instance.ShowMessage("Admin/Manager remove you from club " + clubId);
        }
    }

    /// <summary>
    /// Player activity changes are only logged.
    /// </summary>
    public void PlayerActivityChanged(PhotonPlayer Player)
    {
        Debug.Log("PlayerActivityChanged");
    }
}
