/*
 * Runs the client side of a card table scene: it reads the table settings, picks and arranges the
 * seat controllers for a 2, 4, 6 or 9 seat table, and drives the ViewTable widgets through each
 * hand. Requests leave through PhotonManager as raised events, web RPCs or PUN RPCs. Replies come
 * back through OnPhotonEventResponce, which switches on the event code, and OnWebRpcResponse,
 * which dispatches on a method name cut from the tail of the reply text; both then update
 * ControllerPlayer seats and view state. Calls share state held in fields: tableInfo, ChaalAmount,
 * PlayerInitialAmount, the pending side-show data, and stored callbacks that pair a request with
 * its later reply. Start must run before any reply arrives, because it sets Instance, tableInfo,
 * viewTable and the seat count that every seat lookup depends on. OnEnable and OnDisable attach
 * and detach the Photon callbacks and the purchase events as a pair.
 */
using DG.Tweening;
using ExitGames.Client.Photon;
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Implements both callback interfaces so that PhotonManager.Attach(this, this) can route room
/// events and web RPC replies to this object. Gameplay methods reach seats only through the lookup
/// helpers, which rebuild the seat list from GamePlayerCount on every call.
/// </summary>
public class ControllerTable : MonoBehaviour,IPhotonCallbacks, IServerResponceCallBacks
{
    #region PARAMS
    /// <summary>
    /// Placeholder seat object created with new. SetPlayerData replaces it with the value returned
    /// by setInstance on the local user's seat and copies that seat's profile picture onto it. The
    /// stand-up handler logs its PlayerName.
    /// </summary>
    private ControllerPlayer VisitorPlayer = new ControllerPlayer();
    /// <summary>
    /// Static handle to the live table controller, assigned in Start rather than Awake, so other
    /// scripts that read it before this object's Start runs get null.
    /// </summary>
    public static ControllerTable Instance = null;
    /// <summary>
    /// Cached PhotonManager singleton, used for Attach in Awake and OnEnable and for Detach in
    /// OnDisable. Request methods call PhotonManager.Instance directly instead of this field.
    /// </summary>
    private PhotonManager PhotonInstance;

    /// <summary>
    /// ViewTable singleton that holds every widget this controller touches. It is bound in
    /// SetTableStructure, so any method that uses viewTable before the first SetTableStructure call
    /// would dereference null.
    /// </summary>
    [Header("Game Table Controller")]
    private ViewTable viewTable;

    /// <summary>
    /// Every seat controller in the scene. SetTableStructure numbers them by array index into
    /// LocalPosition, and SetGamePlayerList keeps only the seats whose LocalPosition appears in the
    /// enum for the current table size.
    /// </summary>
    [Header("Player Controllers")]
    public ControllerPlayer[] ControllerPlayer;


    /// <summary>
    /// Handle of the running ShowToast coroutine. When a new non-Toast flash message arrives, the
    /// handle is used to stop the old coroutine first, so its delayed hide cannot clear the new
    /// text early.
    /// </summary>
    public Coroutine FlashMessage;


    /// <summary>
    /// World positions of the seats that are active for this table size. They are recorded in
    /// SetTableStructure right after the seats are enabled.
    /// </summary>
    private List<Vector3> playerInitialPositon;

    /// <summary>
    /// The six profile dialog objects that follow are alternatives. GetProfileData opens one of
    /// them based on whether the clicked seat is the local user and on the local user's VIP type,
    /// and SendEmojiRequest closes the whole group that applied.
    /// </summary>
    public GameObject PlayerProfileMePlayer;
    public GameObject PlayerProfileMePlayer_Silver;
    public GameObject PlayerProfileMePlayer_Gold;
    public GameObject PlayerProfileOtherPlayer;
    public GameObject PlayerProfileOtherPlayer_Gold;
    public GameObject PlayerProfileOtherPlayer_Platinum;

    /// <summary>
    /// Dialog that shows end-of-table statistics when TABLE_DISBANDED_NOTIFICATION arrives with a
    /// non-empty list. Its close callback leaves the table.
    /// </summary>
    public GAmeStatsDialogController GameStateDialog;

    /// <summary>
    /// Waiting-list dialog opened by SHOW_WAITING_LIST_STATUS and hidden by HideWaitingOption.
    /// </summary>
    public JoinWaitingListHandler JoinWaitingListDialog;


    /// <summary>
    /// Seat count of the current table, copied from tableInfo.MaxPlayer in Start. SetGamePlayerList
    /// handles only 2, 4, 6 and 9, so any other value makes every seat lookup return null.
    /// </summary>
    public static int GamePlayerCount;

    /// <summary>
    /// Stake for the local user's next action. It is reset to InitialBet in SetTableStructure,
    /// replaced by the server's Amt at the start of each local turn, doubled or halved by
    /// IncreaseBet and DecreaseBet, and sent by SendPlayerChaal and SendPackEvent.
    /// </summary>
    private long ChaalAmount;
    /// <summary>
    /// Filled by HandleTimer_Exit_StandUp with the integer parts of CallTime split on ':'. For
    /// example, "0:30:0" becomes [0, 30, 0].
    /// </summary>
    private int[] AvailableCallTime;
    /// <summary>
    /// Local user's score at the moment they sat down, set from the server record in SetPlayerData
    /// or SetNewPlayerInfo. SetClubTimer compares the live score against it to decide whether exit
    /// stays locked.
    /// </summary>
    private long PlayerInitialAmount;

    /// <summary>
    /// Emoji animation prefabs indexed by emoji number minus one in RpcShowEmoji, so emoji number 1
    /// maps to element 0.
    /// </summary>
    [SerializeField]
    private GameObject[] emojiAnimationPrefabs;

    /// <summary>
    /// Current table settings. Start and the TABLE_INFO event set them through SetTableStructure,
    /// and the authorization events and web RPC replies patch AuthorizationToBuyIn,
    /// VerificationCode and isTableStarted in place.
    /// </summary>
    public ModelGeneric.TableInfoModel tableInfo;
    private ModelGeneric.UserProfileModel UserProfile;
    /// <summary>
    /// Single request object reused by StandUPRequest and LeaveTable. Each call overwrites UserId
    /// and Pos before raising its event.
    /// </summary>
    private ModelTeenPattiTable.PlayerStandUpInfoModel modelPlayerStandUpInfo;
    /// <summary>
    /// Set when the Photon connection drops and cleared on the next ConnectedToPhoton, so
    /// ReconnectAndRejoin runs once per disconnect.
    /// </summary>
    private bool CheckInternet;
    /// <summary>
    /// Last item id passed to the string overload of PurchaseItem.
    /// </summary>
    private string planid;

    /// <summary>
    /// Seat whose profile dialog was last opened by GetProfileData. SendEmojiRequest uses its
    /// UserId as the receiver, so a profile must be opened before an emoji is sent.
    /// </summary>
    [HideInInspector]
    public ControllerPlayer SelectedPlayerProfile;
    /// <summary>
    /// Last emoji number sent by SendEmojiRequest.
    /// </summary>
    private int emojiID;
    /// <summary>
    /// Speed value passed to every coin, winner and return-chip animation started here.
    /// </summary>
    private float AnimSpeed = 0.8f;

    /// <summary>
    /// Dictionary keys used by GetDiamondsPlan for the app version and the target platform.
    /// </summary>
    public const string CURRENT_VERSION = "CurrentVersion";
    public const string PLAN_FORE = "PlanFor";
    
    #endregion

    #region UNITY EVENT
    /// <summary>
    /// Binds to the PhotonManager singleton, registers this object for both event and web RPC
    /// callbacks, and resets the dialog camera.
    /// </summary>
    public void Awake()
    {
        if (PhotonManager.Instance != null)
        {
            PhotonInstance = PhotonManager.Instance;
        }
        else
        {
            Debug.Log("PhotonManager.Instance was null".Colored(Colors.red));
        }
        PhotonInstance.Attach(this, this);
        GameDialogController.instance.SetDefaultCamera();
    }

    /// <summary>
    /// Runs again each time the object is re-enabled after OnDisable detached it, so the Photon
    /// callbacks are re-attached here. The purchase events subscribed here are removed in
    /// OnDisable, which keeps exactly one handler per enable. StartGame hides the loading dialog
    /// one second later.
    /// </summary>
    private void OnEnable()
    {
        if (PhotonManager.Instance != null)
        {
            PhotonInstance = PhotonManager.Instance;
            PhotonInstance.Attach(this, this);
        }

        FinancialTipsItem.PurchaseChips_ItemEvent += PurchaseItem;
        IAPManager.InAppCompleteSuccessfullyEvent += sendPurchaseData;
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Rebuilds the chat history from the room custom property "ChatMessage", a JSON list of
    /// ChatMessageModel that SetChatDataOnPhotonRoom keeps appending to. Start calls it, so a
    /// client that arrives late still sees earlier messages. If the property is absent, nothing is
    /// drawn.
    /// </summary>
    public void SetChatData()
    {
        var chatdata = PhotonNetwork.room.CustomProperties["ChatMessage"];
        Debug.Log(("Exists Chat:::::" + chatdata).Colored(Colors.red));
        if(chatdata != null)
        {
            var data = JsonReader.Deserialize<List<ChatMessageModel>>(chatdata.ToString());
            foreach(var item in data)
            {
                // Messages carrying the local user id use the own-message prefab; all others,
                // visitors included, use the other-message prefab.
                if (item.UserId == Preference.GetUserId())
                {
                    var myMessage = Instantiate(viewTable.MyMessagePrefab, viewTable.ChatContentHolder.transform, false);
                    myMessage.GetComponent<ChatItemHandler>().SetData(item);
                }
                else
                {
                    var otherMessage = Instantiate(viewTable.OtherMessagePrefab, viewTable.ChatContentHolder.transform, false);
                    otherMessage.GetComponent<ChatItemHandler>().SetData(item);
                }
            } 
        }
    }

    /// <summary>
    /// Waits one second of scaled game time before hiding the loading dialog that was shown on the
    /// way into the table.
    /// </summary>
    public IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1f);
        GameDialogController.instance.HideLoadingDialog();
    }

    /// <summary>
    /// Raises GAME_INIT carrying only the local user id, then requests the shop list and the
    /// diamond plan list. Those web RPC replies fill the IAPManager lists and the Preference lists.
    /// </summary>
    public void GameInit()
    {
        Dictionary<string, string> UserIDPacket = new Dictionary<string, string>();
        UserIDPacket.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
        Debug.Log(string.Format("Raise Event:::GAME_INIT:[{0}]::data", PhotonEventCodes.GAME_INIT).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(UserIDPacket));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.GAME_INIT, PhotonEventCodes.GAME_INIT, UserIDPacket);

        //get data
        GetShopItem();
        GetDiamondsPlan();
    }

    /// <summary>
    /// Handler for FinancialTipsItem.PurchaseChips_ItemEvent. It checks the item's diamond price
    /// against the diamonds in the stored profile before sending anything. Equality is allowed:
    /// with 50 required and 50 owned the purchase is sent; with 51 required a toast is shown
    /// instead.
    /// </summary>
    private void PurchaseItem(ModelGeneric.ShopItemList item)
    {
        if (item.requireddiamond > Preference.GetUserProfile().Diamond)
        {
            MessageToast.instance.ShowMessage("Sorry ! You don't have enough diamond");
        }
        else
        {
            PurchaseItem(item.ItemID);
        }
    }

    //Buying items
    public void PurchaseItem(string planID)
    {
        // The plan id is kept in planid, and the request carries the profile's user id and the
        // item id. The PURCHASE_ITEM reply branch closes the FinancialTips panel and shows a
        // success toast without reading the reply body.
        planid = planID;
        ModelTeenPattiTable.PurchasesItemModel data = new ModelTeenPattiTable.PurchasesItemModel();
        data.userID = Preference.GetUserProfile().UserId.ToString();
        data.ItemID = planID.ToString();
        Debug.Log(string.Format("Request RPC:::PURCHASE_ITEM:[{0}]::data", WebRpc.PURCHASE_ITEM).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.PURCHASE_ITEM, data);
    }

    /// <summary>
    /// Mirror of OnEnable: it detaches the Photon callbacks and unsubscribes both purchase events,
    /// so a disabled table no longer reacts to store results.
    /// </summary>
    private void OnDisable()
    {
        PhotonInstance.Detach();
        FinancialTipsItem.PurchaseChips_ItemEvent -= PurchaseItem;
        IAPManager.InAppCompleteSuccessfullyEvent -= sendPurchaseData;
    }


    /// <summary>
    /// Forwards a completed store purchase to the server. The IN_APP_PURCHASE reply writes the
    /// returned diamonds and chips into the player's "profile" custom property and into Preference,
    /// but only when the first record's Msg is exactly "Success".
    /// </summary>
    public void sendPurchaseData(IAPManager.ModelPurchaseData data)
    {
        Debug.Log(string.Format("Request RPC:::IN_APP_PURCHASE:[{0}]::data", WebRpc.IN_APP_PURCHASE).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.IN_APP_PURCHASE, data);
    }

    /// <summary>
    /// Initialization order matters here. GamePlayerCount must be set before SetTableStructure,
    /// because that method selects the seats by it. SetTableStructure also binds viewTable, which
    /// SetupMenuButton and SetChatData need. UserProfile must be loaded before GameInit, because
    /// later replies compare seats with UserProfile.UserId.
    /// </summary>
    void Start()
    {
        Instance = this;
        tableInfo = Preference.GetTableInfo();
        GamePlayerCount = tableInfo.MaxPlayer;
        SetTableStructure(tableInfo);
        modelPlayerStandUpInfo = new ModelTeenPattiTable.PlayerStandUpInfoModel();
        UserProfile = Preference.GetUserProfile();
        SetupMenuButton(tableInfo);
        GameInit();
        SetChatData();
    }

    /// <summary>
    /// A table counts as a club table when ClubId is non-empty and not "0". Club tables show
    /// top-up, settings and exit, and start with stand-up and exit not interactable until a seating
    /// or call-time event enables them again. Admins and co-admins also get the host privilege and
    /// counter buttons. Other tables hide top-up, host and counter and leave stand-up and exit
    /// usable.
    /// </summary>
    private void SetupMenuButton(ModelGeneric.TableInfoModel tableInfo)
    {
        if (!string.IsNullOrEmpty(tableInfo.ClubId) && tableInfo.ClubId != "0")
        {
            viewTable.BtnStandUP.gameObject.SetActive(true);
            viewTable.ButtonTopUp.gameObject.SetActive(true);
            viewTable.ButtonTableSettings.gameObject.SetActive(true);
            viewTable.ButtonExit.gameObject.SetActive(true);
            IsActiveStandUpButton(false);

            if (Preference.GetMemberType() == (int)Constant.MemberType.ADMIN || Preference.GetMemberType() == (int)Constant.MemberType.CO_ADMIN)
            {
                viewTable.ButtonHostPrivilege.gameObject.SetActive(true);
                viewTable.ButtonCounter.gameObject.SetActive(true);
            }
        }
        else
        {
            viewTable.BtnStandUP.gameObject.SetActive(true);
            viewTable.ButtonTopUp.gameObject.SetActive(false);
            viewTable.ButtonHostPrivilege.gameObject.SetActive(false);
            viewTable.ButtonCounter.gameObject.SetActive(false);
            viewTable.ButtonTableSettings.gameObject.SetActive(true);
            viewTable.ButtonExit.gameObject.SetActive(true);
            IsActiveStandUpButton(true);
        }
    }

    /// <summary>
    /// Stand-up and exit always change interactability together. Callers that need exit alone, such
    /// as the end of a call-time countdown, call this first and then set ButtonExit afterwards.
    /// </summary>
    void IsActiveStandUpButton(bool value)
    {
        Debug.Log("IsActiveStandUpButton:::".Colored(Colors.red) + value);
        viewTable.BtnStandUP.interactable = value;
        viewTable.ButtonExit.interactable = value;
    }

    /// <summary>
    /// Shows the button for sharing the verification code only when buy-in authorization is on and
    /// the local member is an admin or co-admin. It runs again whenever a GET_AUTHORIZED_TO_BUY_IN
    /// event changes the flag.
    /// </summary>
    public void SetAuthorizedToBuyInSign()
    {
        if (tableInfo.AuthorizationToBuyIn)
        {
            if (Preference.GetMemberType() == (int)Constant.MemberType.ADMIN || Preference.GetMemberType() == (int)Constant.MemberType.CO_ADMIN)
            {
                viewTable.BtnShareOTP.gameObject.SetActive(true);
            }
            else
            {
                viewTable.BtnShareOTP.gameObject.SetActive(false);
            }
        }
        else
        {
            viewTable.BtnShareOTP.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the table layout from a settings object. Start calls it, and so does every
    /// TABLE_INFO event, so it must be safe to repeat: it hides every seat, renumbers them,
    /// re-selects the active ones, resets ChaalAmount and rewrites every info label.
    /// </summary>
    public void SetTableStructure(ModelGeneric.TableInfoModel _tableInfo)
    {
        this.tableInfo = _tableInfo;
        // The view singleton is bound here, before any other widget access in this class.
        viewTable = ViewTable.Instance;
        viewTable.MessageForStartTable.SetActive(false);
        viewTable.BtnTableStart.gameObject.SetActive(false);
        if (tableInfo.GPSRestrict)
        {
            // GPS services are switched on only for GPS-restricted tables, before a sit request
            // needs a location fix in OnGPSRestiction.
            DeviceManager.Instance.EnableGPSservices();
        }
        SetAuthorizedToBuyInSign();

        // This lobby test is case-sensitive, while SetClubTimer and GetProfileData lower-case the
        // name first.
        if (_tableInfo.LobbyName.Contains("club"))
        {
            // Until a club table has started, admins and co-admins refresh their profile and see
            // the start button, which leads to UpdateIsTableStart. Other members see the waiting
            // message instead. The ASSIGN_DEALER event hides both.
            if (!tableInfo.isTableStarted)
            {
                Debug.Log("Preference.GetClubMemberType : " + Preference.GetMemberType());

                if (Preference.GetMemberType() == (int)Constant.MemberType.ADMIN || Preference.GetMemberType() == (int)Constant.MemberType.CO_ADMIN)
                {
                    //update user profile
                    GetUserProfile();

                    viewTable.BtnTableStart.gameObject.SetActive(true);
                }
                else
                {
                    viewTable.MessageForStartTable.SetActive(true);
                }
            }
        }
        else
        {
            // Outside clubs the call-time button, watch icon and countdown text are all hidden.
            CallTimeIconHandler(false, false);
        }

        // Every seat is first hidden and given LocalPosition equal to its array index.
        // SetGamePlayerList filters on these numbers, so the inspector order of ControllerPlayer
        // defines which seats exist for each table size.
        int j = 0;
        foreach (var item in ControllerPlayer)
        {
            item.SetActive = false;
            item.LocalPosition = j++;
        }
        // Only the seats selected for this table size are re-enabled and offered as take-seat
        // spots. The others stay hidden.
        var result = SetGamePlayerList(GamePlayerCount);
        // Orders the seats by server Position, starting from position 0, and passes them to
        // AnimationGame.ChangePosition with 0.01 where PositionAccrodingToMePlayer uses 0.4.
        SetDefaultPosition(0);
        playerInitialPositon = new List<Vector3>();
        foreach (ControllerPlayer player in result)
        {
            playerInitialPositon.Add(player.transform.position);
            player.SetActive = true;
            player.EnableTakeSeat();
        }
        // The stake starts at the table's InitialBet until the first PLAYER_TURN for the local
        // user replaces it.
        ChaalAmount = tableInfo.InitialBet;

        //Parameters
        viewTable.TxtTableName.text = tableInfo.TableName;
        viewTable.TxtInitialBet.text = "Boot: " + tableInfo.BootAmount;
        // Any MaxPot of zero or below shows as "No Limit". For example, MaxPot -1 gives "Max Pot:
        // No Limit" and MaxPot 5000 gives "Max Pot: 5000".
        viewTable.TxtMaxPot.text = "Max Pot: " + (tableInfo.MaxPot > 0 ? tableInfo.MaxPot.ToString() : "No Limit");
        // Same rule for the chaal cap. In AssignPlayerTurn only the value -1 lifts the cap on
        // doubling.
        viewTable.TxtMaxChal.text = "Max Chaal: " + (tableInfo.MaxChaal > 0 ? tableInfo.MaxChaal.ToString() : "No Limit");

        //Set Game Type Icon
        Sprite gameTypeIcon = Utility.GetGameTypeIcon(tableInfo.GameType);
        if (gameTypeIcon != null)
        {
            viewTable.ImgGameType.gameObject.SetActive(true);
            viewTable.ImgGameType.sprite = gameTypeIcon;
        }
        else
        {
            viewTable.ImgGameType.gameObject.SetActive(false);
        }

        // Only the exact names "PlayNow" and "Lobby" get a game-type label; any other lobby name
        // shows the club id.
        if (tableInfo.LobbyName == "PlayNow")
        {
            viewTable.TxtGameVariation.text = "Game Type: Play Now";

        }
        else if (tableInfo.LobbyName == "Lobby")
        {
            viewTable.TxtGameVariation.text = "Game Type: Lobby";
        }
        else
        {
            viewTable.TxtGameVariation.text = "Club ID: " + tableInfo.ClubId;
        }

        //Set call time
        if (double.Parse(tableInfo.CallTime) > 0 || tableInfo.CallTime != "0")
        {
            var totalSeconds = double.Parse(tableInfo.CallTime);
            TimeSpan timespan = new TimeSpan();
            timespan = TimeSpan.FromSeconds(totalSeconds);
            viewTable.TxtCallTime.text = "Call Time: " + timespan.TotalMinutes + "Min";
            viewTable.TxtCallTime.gameObject.SetActive(true);
            // Only non-admin members get the call-time notice dialog, since for them the call-time
            // rule limits leaving the table.
            if (Preference.GetMemberType() != (int)Constant.MemberType.ADMIN && Preference.GetMemberType() != (int)Constant.MemberType.CO_ADMIN)
            {
                var body = $"This table has call time function activated, players in profile can only leave the table after {timespan.TotalMinutes}-minutes, unless the player loses his winnings during that period. Otherwise the player may only sit out during that period and unable to leave the table.";
                viewTable.CallTimeConfirmDialog.InitDialog(body);
            }
        }
        else
        {
            viewTable.TxtCallTime.gameObject.SetActive(false);
        }

        //set Ip gps resticition text
        if (tableInfo.GPSRestrict || tableInfo.IPRestrict)
        {
            viewTable.TxtIpGpsRestriction.gameObject.SetActive(true);
            if (tableInfo.GPSRestrict && tableInfo.IPRestrict)
            {
                viewTable.TxtIpGpsRestriction.text = "GPS & IP Restriction";
            }
            else if (tableInfo.GPSRestrict)
            {
                viewTable.TxtIpGpsRestriction.text = "GPS Restriction";
            }
            else if (tableInfo.IPRestrict)
            {
                viewTable.TxtIpGpsRestriction.text = "IP Restriction";
            }
        }
        else
        {
            viewTable.TxtIpGpsRestriction.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Converts an "h:m:s" string to seconds. For example, "01:02:03" gives 3600 + 120 + 3 = 3723.
    /// A string with fewer than three parts throws IndexOutOfRangeException, and a non-integer part
    /// throws FormatException.
    /// </summary>
    private int CnvertToSec(string _time)
    {
        int[] timer = new int[3];
        Debug.Log("_time : " + _time);
        int secs = 0;
        var _timesplit = _time.Split(char.Parse(":"));
        timer = _timesplit.Select(int.Parse).ToArray();
        secs = timer[0] * 3600 + timer[1] * 60 + timer[2];
        Debug.Log("secsec : " + secs);
        return secs;
    }



    /// <summary>
    /// exit and stand up time setup
    /// </summary>
    /// <param name="_tableInfo"></param>
    private void HandleTimer_Exit_StandUp(ModelGeneric.TableInfoModel _tableInfo)
    {
        Debug.Log("HandleTimer_Exit_StandUp::::::");
        // Club tables store the ':'-separated parts of CallTime as integers in AvailableCallTime.
        // Both branches then make exit interactable and hide all call-time widgets.
        if (_tableInfo.LobbyName.Contains("club"))
        {
            var _timesplit = _tableInfo.CallTime.Split(char.Parse(":"));
            for (int i = 0; i < _timesplit.Length; i++)
            {
                UnityEngine.Debug.Log("timer : "+i+" : "+ _timesplit[i]);
            }
            AvailableCallTime = _timesplit.Select(int.Parse).ToArray();
            viewTable.ButtonExit.interactable = true;
            CallTimeIconHandler(false, false);
        }
        else
        {
            Debug.Log("viewTable.WatchIcon. enabled=false");
            viewTable.ButtonExit.interactable = true;
            CallTimeIconHandler(false, false);
        }
    }

    /// <summary>
    /// Returns the seat of the local user, matched on UserProfile.UserId and IsPlayer, or null
    /// while the user is only watching. StandUPRequest, ShowMyCards, TakeDelay, RequestCardSeen and
    /// SendPlayerChaal use the result without a null check, so they must only be reachable while
    /// the user is seated.
    /// </summary>
    public ControllerPlayer GetMePlayerController()
    {
        return GetGamePlayerList().Where(x => x.UserId == UserProfile.UserId && x.IsPlayer)
                                .Select(x => x).FirstOrDefault();
    }
    /// <summary>
    /// Looks up a seat by LocalPosition, the array index assigned in SetTableStructure.
    /// </summary>
    public ControllerPlayer GetPlayerController_LocalPostion(int localPosition)
    {
        return GetGamePlayerList().Where(x => x.LocalPosition == localPosition)
                                .Select(x => x).FirstOrDefault();
    }
    /// <summary>
    /// Looks up a seat by user id without requiring IsPlayer, so the chat and top-up paths may
    /// match any seat that still holds that id.
    /// </summary>
    public ControllerPlayer GetPlayerController_UserId(long UserId)
    {
        return GetGamePlayerList().Where(x => x.UserId == UserId)
                                .Select(x => x).FirstOrDefault();
    }
    /// <summary>
    /// Looks up a seat by the server-side seat number. Most server events address seats this way,
    /// and they depend on InitialPositionSettingUP or ActivateAndEnable having set Position.
    /// </summary>
    public ControllerPlayer GetPlayerController_GlobalPostion(int GlobalPostion)
    {
        return GetGamePlayerList().Where(x => x.Position == GlobalPostion)
                                .Select(x => x).FirstOrDefault();
    }
    /// <summary>
    /// Rebuilds the seat list on every call, which also reallocates PositionOnFixVector. The
    /// lookups above therefore always reflect the current GamePlayerCount and never share a list
    /// instance.
    /// </summary>
    public List<ControllerPlayer> GetGamePlayerList()
    {
        return SetGamePlayerList(GamePlayerCount);
    }
    /// <summary>
    /// Seats that are occupied and whose State, lower-cased, equals the active constant. Dealer
    /// assignment, card dealing and the card reveal on Show use only these seats.
    /// </summary>
    public List<ControllerPlayer> GetActivePlayerList()
    {
        return GetGamePlayerList().Where(x => x.IsPlayer && x.State.ToLower() == Constant.PLAYERSTATE_ACTIVE)
                        .Select(x => x).ToList();
    }
    /// <summary>
    /// Occupied seats with a non-negative Position. The stand-up and leave handlers turn call time
    /// off when this count drops to exactly one.
    /// </summary>
    public List<ControllerPlayer> GetGameJoinedPlayers()
    {
        return GetGamePlayerList().Where(x => x.IsPlayer && x.Position >= 0)
                        .Select(x => x).ToList();
    }
    /// <summary>
    /// Anchor points for each seat slot, its chaal pot and its dealer icon, read from the ViewTable
    /// static position objects for the current table size. Every SetGamePlayerList call rebuilds
    /// the list.
    /// </summary>
    [HideInInspector]
    public List<PlayerPosition> PositionOnFixVector;
    /// <summary>
    /// Picks the seats whose LocalPosition appears among the underlying values of the enum for this
    /// table size. It also records the anchor points of the matching static slot objects and skips
    /// null entries. Any size other than 2, 4, 6 or 9 returns null with an empty anchor list.
    /// </summary>
    public List<ControllerPlayer> SetGamePlayerList(int GameMaxPlayer)
    {
        List<ControllerPlayer> result = null;
        PositionOnFixVector = new List<PlayerPosition>();
        switch (GameMaxPlayer)
        {
            case 2:
                // The result keeps the order of the ControllerPlayer array, not the enum order.
                // Enum.GetValues is cast to int so that the values compare directly with
                // LocalPosition.
                result = this.ControllerPlayer.Where(x => Enum.GetValues(typeof(Constant.TableFor2Player)).Cast<int>().Contains(x.LocalPosition)).ToList();
                foreach (var obj in viewTable.StaticPositionFor2Table)
                {
                    if (obj != null)
                    {
                        PositionOnFixVector.Add(new PlayerPosition
                        {
                            vectorPlayerPosition = obj.transform.position,
                            vectoreChaalPotPosition = obj.GetComponent<ViewPlayerPosition>().GetChaalPotPosition(),
                            vectoreDealerIconPosition = obj.GetComponent<ViewPlayerPosition>().GetDealerPosition()
                        });
                    }
                }
                break;
            case 4:
                result = this.ControllerPlayer.Where(x => Enum.GetValues(typeof(Constant.TableFor4Player)).Cast<int>().Contains(x.LocalPosition)).ToList();
                foreach (var obj in viewTable.StaticPositionFor4Table)
                {
                    if (obj != null)
                    {
                        PositionOnFixVector.Add(new PlayerPosition
                        {
                            vectorPlayerPosition = obj.transform.position,
                            vectoreChaalPotPosition = obj.GetComponent<ViewPlayerPosition>().GetChaalPotPosition(),
                            vectoreDealerIconPosition = obj.GetComponent<ViewPlayerPosition>().GetDealerPosition()
                        });
                    }
                }
                break;
            case 6:
                result = this.ControllerPlayer.Where(x => Enum.GetValues(typeof(Constant.TableFor6Player)).Cast<int>().Contains(x.LocalPosition)).ToList();
                foreach (var obj in viewTable.StaticPositionFor6Table)
                {
                    if (obj != null)
                    {
                        PositionOnFixVector.Add(new PlayerPosition
                        {
                            vectorPlayerPosition = obj.transform.position,
                            vectoreChaalPotPosition = obj.GetComponent<ViewPlayerPosition>().GetChaalPotPosition(),
                            vectoreDealerIconPosition = obj.GetComponent<ViewPlayerPosition>().GetDealerPosition()
                        });
                    }
                }
                break;
            case 9:
                result = this.ControllerPlayer.Where(x => Enum.GetValues(typeof(Constant.TableFor9Player)).Cast<int>().Contains(x.LocalPosition)).ToList();
                foreach (var obj in viewTable.StaticPositionFor9Table)
                {
                    if (obj != null)
                    {
                        PositionOnFixVector.Add(new PlayerPosition
                        {
                            vectorPlayerPosition = obj.transform.position,
                            vectoreChaalPotPosition = obj.GetComponent<ViewPlayerPosition>().GetChaalPotPosition(),
                            vectoreDealerIconPosition = obj.GetComponent<ViewPlayerPosition>().GetDealerPosition()
                        });
                    }
                }
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// On club tables, checked case-insensitively, a seated user whose score has risen above the
    /// amount they sat down with cannot exit, and the call-time button appears unless a countdown
    /// is already showing. For example, sitting with 1000 and now holding 1200 locks exit, while
    /// holding 1000 or less leaves it usable. In every other case exit is made interactable.
    /// </summary>
    public void SetClubTimer()
    {
        Debug.Log("SetClubTimerSetClubTimer");
        var player = GetMePlayerController();
        if (tableInfo.LobbyName.ToLower().Contains("club"))
        {
            if (player != null)
            {
                if (player.Score > PlayerInitialAmount)
                {
                    Debug.Log("BtnStandUP ButtonExit false");
                    viewTable.ButtonExit.interactable = false;
                    if (!viewTable.WatchIcon.gameObject.activeSelf)
                    {
                        CallTimeIconHandler(true, false);
                    }
                }
                else
                {
                    Debug.Log("PlayerInitialAmount < player.Score disable exit and stand up button handle");
                    viewTable.ButtonExit.interactable = true;
                }
            }
            else
            {
                viewTable.ButtonExit.interactable = true;
            }
        }
        else
        {
            viewTable.ButtonExit.interactable = true;
        }
    }
    /// <summary>
    /// Initial position for player left position setup global position setup
    /// </summary>
    /// <param name="positions"></param>
    void InitialPositionSettingUP(List<ModelTeenPattiTable.PlayerPositionModel> positions)
    {
        // Walks the server positions, which the caller sorts by Pos, together with the seat list.
        // A seat receives a Position only when its LocalPosition equals the current Pos, and the
        // seat index advances only on a match. For example, seats [0,1,2] with positions [0,1,2]
        // are all assigned, while positions [1,2] assign nothing because seat 0 never matches. The
        // loop stops once the last seat has been assigned.
        var result = GetGamePlayerList();
        int i = 0;
        foreach (ModelTeenPattiTable.PlayerPositionModel playerPos in positions)
        {
            if (result[i].LocalPosition == playerPos.Pos)
            {
                result[i].SetPosition = playerPos.Pos;
                if (i < result.Count - 1) i++;
                else break;
            }
        }
    }

    /// <summary>
    /// Starting a club table takes three steps. The web RPC stores the flag, and its reply hides
    /// the start button and sets isTableStarted. Raising REQUEST_TABLE_START (with a null payload)
    /// comes next. Finally the PUN RPC StartTable, sent to all clients including this one, hides
    /// the waiting message. PhotonView.Get needs a PhotonView on this object.
    /// </summary>
    public void UpdateIsTableStart(bool IsTableStart)
    {
        Dictionary<string, string> UpdateIsTableStart = new Dictionary<string, string>();
        UpdateIsTableStart.Add(PhotonFields.ClubID, tableInfo.ClubId);
        UpdateIsTableStart.Add(PhotonFields.TABLEID, tableInfo.TableId);
        UpdateIsTableStart.Add(PhotonFields.IsTableStart, IsTableStart.ToString());
        Debug.Log(string.Format("Request RPC:::UPDATE_IS_TABLE_START:[{0}]::data", WebRpc.UPDATE_IS_TABLE_START).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(UpdateIsTableStart));
        PhotonManager.Instance.WebRPC(WebRpc.UPDATE_IS_TABLE_START, UpdateIsTableStart);

        Debug.Log(string.Format("Request RPC:::REQUEST_TABLE_START:[{0}]::data", PhotonEventCodes.REQUEST_TABLE_START).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(null));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_TABLE_START, PhotonEventCodes.REQUEST_TABLE_START, null);
        var view = PhotonView.Get(this);
        view.RPC("StartTable", PhotonTargets.All);
    }

    /// <summary>
    /// PUN RPC target: clears the start-waiting message on every client once an admin has started
    /// the table.
    /// </summary>
    [PunRPC]
    public void StartTable()
    {
        Debug.Log("Pun RPC StartTable");
        viewTable.MessageForStartTable.SetActive(false);
    }

    /// <summary>
    /// Confrim topup
    /// </summary>
    /// <param name="TopupAmount"></param>
    /// <param name="UserId"></param>
    public void ConfirmTopup(long TopupAmount,string UserId)
    {
        // The target user may be another member, for example when an admin tops someone up. The
        // TOP_UP_RESPONCE handler applies the returned chips to whichever seat holds that user id.
        ModelGeneric.MakeTopUp makeTopUp = new ModelGeneric.MakeTopUp();
        makeTopUp.UserId = UserId;
        makeTopUp.ClubId = tableInfo.ClubId;
        makeTopUp.TableId = tableInfo.TableId;
        makeTopUp.TopupAmount = TopupAmount;
        Debug.Log(string.Format("Raise Event:::PlayerTopupSet:[{0}]::data", PhotonEventCodes.TOP_UP_RESPONCE).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(makeTopUp));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.TOP_UP_RESPONCE, PhotonEventCodes.TOP_UP_RESPONCE, makeTopUp);
    }

    /// <summary>
    /// Initial setting up at start after join the room each player
    /// </summary>
    /// <param name="PlayerData"></param>
    public void SetPlayerData(List<ModelGeneric.PlayerInfoData> PlayerData)
    {
        // Applies a full seat snapshot after PLACE_PLAYER_ON_POSITION has reset every seat. It
        // activates each listed seat, clears all chaal visuals, and then sets up the empty seats.
        // If the local user holds no seat, empty seats offer take-seat and stand-up/exit are
        // disabled; otherwise empty seats show as empty and stand-up/exit are enabled. Finally the
        // layout rotates around the local user's Pos.
        foreach (ModelGeneric.PlayerInfoData playerInfoData in PlayerData)
        {
            // Seats are found by server Position. A record whose Pos matches no seat is logged and
            // skipped.
            var player = GetPlayerController_GlobalPostion(playerInfoData.Pos);
            Debug.Log(string.Format("playerInfoData.Pos::::{0}:::ControllerPlayer::::{1}", playerInfoData.Pos, player).Colored(Colors.red));
            if (player != null)
            {
                player.ActivateAndEnable(playerInfoData);
                player.HideTimer();

                // The next-round popup is hidden for each seated record and re-shown only when the
                // local user's own state is inactive.
                viewTable.PopupForNextRound.SetActive(false);
                
                if (playerInfoData.UserId == UserProfile.UserId)
                {
                    if (playerInfoData.PState.ToLower() == Constant.PLAYERSTATE_INACTIVE)
                    {
                        viewTable.PopupForNextRound.SetActive(true);
                        viewTable.PopupForNextRound.GetComponentInChildren<Text>().text = "Waiting For Next Round...";
                    }

                    viewTable.HideToastMessage();
                    // The score at sit-down becomes the baseline that SetClubTimer compares
                    // against.
                    PlayerInitialAmount = playerInfoData.Score;
                    VisitorPlayer = player.setInstance(VisitorPlayer);
                    VisitorPlayer.PlayerProfilePic = player.PlayerProfilePic;
                }
            }
        }

        foreach (ControllerPlayer item in GetGamePlayerList())
        {
            DisableChaalComponents(item);
        }

        // This counts seats by user id only, without the IsPlayer check that GetMePlayerController
        // uses.
        if (GetGamePlayerList().Where(x => x.UserId == UserProfile.UserId).Count() < 1)
        {
            foreach (var item in GetGamePlayerList())
            {
                if (!item.IsPlayer)
                {
                    item.EnableTakeSeat();
                }
            }
            IsActiveStandUpButton(false);
        }
        else
        {
            foreach (var item in GetGamePlayerList())
            {
                if (!item.IsPlayer)
                {
                    item.EnableEmptySeat();
                }
            }
            IsActiveStandUpButton(true);
        }
        // When the local user is not in the snapshot, FirstOrDefault on an int gives 0, which
        // produces the default layout starting at position 0.
        PositionAccrodingToMePlayer(PlayerData.Where(x => x.UserId == UserProfile.UserId).Select(x => x.Pos).FirstOrDefault());
    }

    /// <summary>
    /// New player join the room referance
    /// </summary>
    /// <param name="playerInfo"></param>
    public void SetNewPlayerInfo(ModelGeneric.PlayerInfoData playerInfo)
    {
        // Any newly seated player ends a pending sit attempt by clearing SitInProcess. The seat is
        // found by Pos, which must match a seat because each following call uses the result
        // without a null check.
        SitInProcess = false;
        GetPlayerController_GlobalPostion(playerInfo.Pos).ActivateAndEnable(playerInfo);
        DisableChaalComponents(GetPlayerController_GlobalPostion(playerInfo.Pos));
        GetPlayerController_GlobalPostion(playerInfo.Pos).HideTimer();
        GetPlayerController_GlobalPostion(playerInfo.Pos).TxtWinAmount.GetComponent<Animator>().enabled = false;
        GetPlayerController_GlobalPostion(playerInfo.Pos).TxtWinAmount.gameObject.SetActive(false);

        // When the new player is the local user, the waiting-list and take-seat dialogs close,
        // stand-up/exit are enabled, the layout rotates to put this seat first, and the score
        // baseline is set. Every remaining empty seat is then reset so it no longer offers
        // take-seat.
        if (playerInfo.UserId == UserProfile.UserId)
        {
            HideWaitingOption();
            IsActiveStandUpButton(true);
            PositionAccrodingToMePlayer(playerInfo.Pos);
            PlayerInitialAmount = playerInfo.Score;
            if (playerInfo.PState.ToLower() == Constant.PLAYERSTATE_INACTIVE)
            {
                viewTable.PopupForNextRound.SetActive(true);
            }
            else
            {
                viewTable.PopupForNextRound.SetActive(false);
            }

            foreach (var item in GetGamePlayerList().Where(x => !x.IsPlayer))
            {
                item.ResetMe();
            }
        }
    }

    /// <summary>
    /// set position and animate player rearangement
    /// </summary>
    /// <param name="MePlayerPosition"></param>
    public void PositionAccrodingToMePlayer(int MePlayerPosition)
    {
        // Rotates the seat order so the local user's Position comes first and the rest follow in
        // ascending order, wrapping around. For example, positions 0 to 5 with the user at 3 give
        // [3,4,5,0,1,2]. The list then goes to AnimationGame.ChangePosition with 0.4.
        var playersFromMe = GetGamePlayerList().Where(r => r.Position >= MePlayerPosition).OrderBy(r => r.Position).ToList();
        var playersBeforeMe = GetGamePlayerList().Where(r => r.Position < MePlayerPosition).OrderBy(r => r.Position).ToList();
        playersFromMe.AddRange(playersBeforeMe);
        StartCoroutine(AnimationGame.Instance.ChangePosition(playersFromMe, 0.4f));
    }

    /// <summary>
    /// initial position of the gameplay
    /// </summary>
    /// <param name="MePlayerPosition"></param>
    public void SetDefaultPosition(int MePlayerPosition)
    {
        // Same rotation as PositionAccrodingToMePlayer, passed to ChangePosition with 0.01 for the
        // initial layout.
        var playersFromMe = GetGamePlayerList().Where(r => r.Position >= MePlayerPosition).OrderBy(r => r.Position).ToList();
        var playersBeforeMe = GetGamePlayerList().Where(r => r.Position < MePlayerPosition).OrderBy(r => r.Position).ToList();
        playersFromMe.AddRange(playersBeforeMe);
        StartCoroutine(AnimationGame.Instance.ChangePosition(playersFromMe, 0.01f));
    }

    /// <summary>
    /// Clears the bet status objects, the dealer flag, the show-card button and the hidden card
    /// images of one seat. An unoccupied seat also returns to its empty-seat look.
    /// </summary>
    private void DisableChaalComponents(ControllerPlayer player)
    {
        DisableBetStatus(player);
        player.SetIsDealer = false;
        
        player.BtnShowCard.gameObject.SetActive(false);
        foreach(Image card in player.HiddenCards)
        {
            card.enabled = false;
        }

        if (!player.IsPlayer)
        {
            player.EnableEmptySeat();
        }
    }

    /// <summary>
    /// Requires the user to be seated, since Pos comes from GetMePlayerController. The seat is
    /// actually vacated only when RESPO_STAND_UP_PLAYER arrives.
    /// </summary>
    public void StandUPRequest()
    {
        modelPlayerStandUpInfo.UserId = Preference.GetUserId();
        modelPlayerStandUpInfo.Pos = GetMePlayerController().Position;
        Debug.Log(string.Format("Raise Event:::REQUEST_STAND_UP_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_STAND_UP_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(modelPlayerStandUpInfo));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_STAND_UP_PLAYER, PhotonEventCodes.REQUEST_STAND_UP_PLAYER, modelPlayerStandUpInfo);
        viewTable.OpenMenuPanel(false);
    }

    /// <summary>
    /// Player click for sit on empty button
    /// </summary>
    /// <param name="pos"></param>
    bool SitInProcess = false;
    /// <summary>
    /// Builds a sit request holding the current device location and IP, then applies the table's
    /// gates. With buy-in authorization on, MEMBER and AGENT users must pass the IS_AUTHORIZED_USER
    /// check or enter the table verification code, while other member types skip the check. Every
    /// path that is allowed to sit goes through OnGPSRestiction on GPS-restricted tables and raises
    /// REQUEST_SIT_PLAYER directly otherwise.
    /// </summary>
    public void SitUpPlayer(int pos)
    {
        DeviceManager.Instance.RefreshIpAddress();
        if (viewTable.MenuPanel.activeSelf)
            viewTable.MenuPanel.SetActive(false);

        ModelTeenPattiTable.playerSitRequestModel playerSitRequest = new ModelTeenPattiTable.playerSitRequestModel();

        // SitInProcess stays true until SetNewPlayerInfo reports a newly seated player.
        SitInProcess = true;
        playerSitRequest.UserId = UserProfile.UserId;
        playerSitRequest.Pos = pos;
        playerSitRequest.Latitude = DeviceManager.Instance.GetLatitude();
        playerSitRequest.Longitude = DeviceManager.Instance.GetLongitude();
        playerSitRequest.Altitude = DeviceManager.Instance.GetAltitude();
        playerSitRequest.IpAddress = DeviceManager.Instance.GetIpAddress;

        if (tableInfo.AuthorizationToBuyIn)
        {
            if (Preference.GetMemberType() == (int)Constant.MemberType.MEMBER ||
                Preference.GetMemberType() == (int)Constant.MemberType.AGENT)
            {
                // The lambda is stored in IsAuthorizedUser and runs only when the
                // IS_AUTHORIZED_USER web RPC reply arrives, and only if that reply holds at least
                // one record.
                GetIsOthorizedUser((bool Status) =>
                {
                    if (Status)
                    {
                        //Handling GPS Restriction
                        if (tableInfo.GPSRestrict)
                        {
                            OnGPSRestiction(playerSitRequest);
                        }
                        else
                        {
                            Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerSitRequest));
                            PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, playerSitRequest);
                        }
                    }
                    else
                    {
                        GameDialogController.instance.ShowVerificationDialog(
                        (string VerificationCode) =>
                        {
                            Debug.Log("Checking table verification code");
                            // The code must match the table's VerificationCode exactly, case
                            // included.
                            if (tableInfo.VerificationCode.Equals(VerificationCode))
                            {
                                //Handling GPS Restriction
                                if (tableInfo.GPSRestrict)
                                {
                                    OnGPSRestiction(playerSitRequest);
                                }
                                else
                                {
                                    Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerSitRequest));
                                    PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, playerSitRequest);
                                }

                                // After a correct code the user is recorded as authorized for this
                                // table through SET_AUTHORIZED_USER.
                                SetIsOthorizedUser();
                            }
                            else
                            {
                                MessageToast.instance.ShowMessage("Invelid verification code! Please contact to club Admin");
                            }
                        });
                    }
                });
            }
            else
            {
                //Handling GPS Restriction
                if (tableInfo.GPSRestrict)
                {
                    OnGPSRestiction(playerSitRequest);
                }
                else
                {
                    Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerSitRequest));
                    PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, playerSitRequest);
                }
            }
        }
        else
        {
            //Handling GPS Restriction
            if (tableInfo.GPSRestrict)
            {
                OnGPSRestiction(playerSitRequest);
            }
            else
            {
                Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerSitRequest));
                PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, playerSitRequest);
            }
        }


    }

    /// <summary>
    /// Re-entry guard for OnGPSRestiction. While a location request is running, further sit taps
    /// return at once; both location callbacks set it back to true.
    /// </summary>
    bool IsCanTakeSit = true;
    /// <summary>
    /// The request first receives the last known device values, then on GPS-restricted tables is
    /// sent only after a fresh fix overwrites latitude, longitude and altitude. If the fix fails,
    /// an error dialog appears and no sit request is sent. The else branch raises the request at
    /// once with the device values.
    /// </summary>
    public void OnGPSRestiction(ModelTeenPattiTable.playerSitRequestModel data)
    {
        if (!IsCanTakeSit)
            return;
        IsCanTakeSit = false;

        data.Latitude = DeviceManager.Instance.GetLatitude();
        data.Longitude = DeviceManager.Instance.GetLongitude();
        data.Altitude = DeviceManager.Instance.GetAltitude();
        data.IpAddress = DeviceManager.Instance.GetIpAddress;
        if (tableInfo.GPSRestrict)
        {
            // The value 20 is the first argument to DeviceManager.GetLocation, followed by the
            // success and failure callbacks.
            StartCoroutine(DeviceManager.Instance.GetLocation(20,
                (GPS location) =>
                {
                    IsCanTakeSit = true;
                    data.Latitude = location.latitude;
                    data.Longitude = location.longitude;
                    data.Altitude = location.altitude;
                    data.IpAddress = DeviceManager.Instance.GetIpAddress;
                    Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
                    PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, data);
                },
                (string Message) =>
                {
                    IsCanTakeSit = true;
                    GameDialogController.instance.ShowErrorDialog(Message);
                }));
        }
        else
        {
            IsCanTakeSit = true;
            Debug.Log(string.Format("Raise Event:::REQUEST_SIT_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_SIT_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
            PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_SIT_PLAYER, PhotonEventCodes.REQUEST_SIT_PLAYER, data);
        }
    }

    /// <summary>
    /// Sends Pos -1 when the user holds no seat. Leaving completes only when RESPONSE_LEAVE_PLAYER
    /// names this user: the handler then calls LeaveRoom, and RoomLeft loads the lobby scene.
    /// </summary>
    public void LeaveTable()
    {
        Debug.Log("LeaveTable");
        GameDialogController.instance.ShowLoadingDialog("Exit To Lobby");
        modelPlayerStandUpInfo.UserId = UserProfile.UserId;
        if (GetMePlayerController() == null)
            modelPlayerStandUpInfo.Pos = -1;
        else
            modelPlayerStandUpInfo.Pos = GetMePlayerController().Position;
        Debug.Log(string.Format("Raise Event:::REQUEST_LEAVE_PLAYER:[{0}]::data", PhotonEventCodes.REQUEST_LEAVE_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(modelPlayerStandUpInfo));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_LEAVE_PLAYER, PhotonEventCodes.REQUEST_LEAVE_PLAYER, modelPlayerStandUpInfo);
    }

    /// <summary>
    /// Only PlayNow and Lobby tables send a leave request when the app quits; club tables do not.
    /// </summary>
    private void OnApplicationQuit()
    {
        Debug.Log("Application OnApplicationQuit ");
        if (tableInfo.LobbyName == "PlayNow" || tableInfo.LobbyName == "Lobby")
        {
            LeaveTable();
        }
    }

    /// <summary>
    /// Table-wide chat bubble used for senders without a seat. It shows the text for two seconds;
    /// if a second message arrives in that time, the first coroutine hides the bubble when its own
    /// two seconds end.
    /// </summary>
    IEnumerator ShowTableChatDialog(string UserName, string msg)
    {
        viewTable.DialogChatInner.SetActive(true);
        viewTable.TextDialogChat.text = UserName + ": " + msg;
        yield return new WaitForSeconds(2f);
        viewTable.DialogChatInner.SetActive(false);
    }

    /// <summary>
    /// Handles FINISH_GAME. Each occupied seat named in the list takes its new state and has its
    /// card, pot, status, pack, card-seen and timer visuals reset for the next hand. Every Pos must
    /// map to a seat, because the result is used without a null check.
    /// </summary>
    public void SetPlayerPropertiesOnGameStart(List<ModelTeenPattiTable.FinishModel> data)
    {
        foreach (ModelTeenPattiTable.FinishModel playerState in data)
        {
            var player = GetPlayerController_GlobalPostion(playerState.Pos);
            if (player.IsPlayer)
            {
                player.SetState = playerState.PState;
                player.ContainerShowMyCard.SetActive(false);
                player.ContainerShowOtherCard.SetActive(false);
                player.ContainerHideCard.SetActive(true);
                player.goPlayerChaalPot.SetActive(false);
                player.ImageActionStatus.gameObject.SetActive(false);
                player.PackObject.SetActive(false);
                player.SetIsCardSeen = false;
                player.BtnCardSeen.gameObject.SetActive(false);
                DisableChaalComponents(player);
                viewTable.ResetTurnComponents();
                player.HideTimer();
            }
        }
    }

    /// <summary>
    /// The dealer is searched only among active seats, so a Pos that belongs to an inactive or
    /// empty seat is ignored.
    /// </summary>
    public void SetDealerToPlayer(ModelTeenPattiTable.AssignDealer dealer)
    {
        var player = GetActivePlayerList().Where(x => x.Position == dealer.Pos)
                                        .Select(x => x).FirstOrDefault();
        if (player != null)
        {
            player.SetIsDealer = true;
        }
    }

    /// <summary>
    /// The boot is deducted from the score locally before the coin animation runs. For example,
    /// score 1000 with BootAmt 10 becomes 990. The main pot panel (index 0) is shown first so the
    /// coins have a target.
    /// </summary>
    void BootDetection(List<ModelTeenPattiTable.InitialBootDeduction> data)
    {
        SoundManager.instance.PlayBetSound();
        viewTable.goPotPanelList[0].SetActive(true);
        foreach (ModelTeenPattiTable.InitialBootDeduction item in data)
        {
            var player = GetPlayerController_GlobalPostion(item.Pos);
            player.SetScore = player.Score - item.BootAmt;
            StartCoroutine(AnimationGame.Instance.PlayCoinAnimation(player, item.BootAmt, item.PotAmt, AnimSpeed));
        }
    }

    /// <summary>
    /// Stores the card string on every active seat that has a matching record and collects the card
    /// container positions as animation targets. The first record's IsCardAnimation decides for the
    /// whole deal, so an empty list throws at cardList[0]. Without animation, three hidden card
    /// images are shown per seat, and the local user's seat also gets the show-card button.
    /// </summary>
    public void AssignCardsToPlayer(List<ModelTeenPattiTable.PlayersChaalCards> cardList)
    {
        List<Vector3> target = new List<Vector3>();
        List<ControllerPlayer> animationPlayer = new List<ControllerPlayer>();
        SoundManager.instance.PlayDealingCardSound();
        foreach (ControllerPlayer player in GetActivePlayerList())
        {
            Debug.Log("CARD Plyaer::::::::" + player.name.Colored(Colors.red));
            var item = cardList.Where(x => x.Pos == player.Position)
                                        .Select(x => x).FirstOrDefault();
            if (item != null)
            {
                player.SetCards = item.Cards;
                target.Add(player.ContainerHideCard.transform.position);
                animationPlayer.Add(player);
            }
        }
        if (cardList[0].IsCardAnimation)
        {
            StartCoroutine(AnimationGame.Instance.DistributeCardsAnim(animationPlayer, target, viewTable.CardPrefabSource, viewTable.CardPrefabSourceParent));
        }
        else
        {
            foreach(ControllerPlayer player in animationPlayer)
            {
                int i;
                for(i = 0;i < 3;i++)
                {
                    player.HiddenCards[i].enabled = true;
                }
                if (player.UserId == Preference.GetUserId())
                {
                    player.BtnShowCard.gameObject.SetActive(true);
                    // When the hand is dealt without animation and the local user's cards are
                    // already marked seen, the cards are revealed with ShowMyCards(true), which
                    // skips the sound and the card-seen RPC.
                    if (player.State.ToLower() == Constant.PLAYERSTATE_ACTIVE && player.IsCardSeen && player.IsPlayer)
                    {
                        ShowMyCards(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reveal the cards of the listed players at the end of the hand
    /// </summary>
    /// <param name="dataList"></param>
    public void ShowFinalCard(List<ModelTeenPattiTable.PlayerPosModel> dataList)
    {
        // Hides the turn and delay panels, then for each listed seat loads the card sprites and
        // swaps the hidden container for the face-up container that matches the viewer. Unknown
        // positions are skipped.
        SoundManager.instance.PlayCardSeen();
        viewTable.TurnComponents.SetActive(false);
        viewTable.goTakeDelayPanel.SetActive(false);
        foreach (ModelTeenPattiTable.PlayerPosModel item in dataList)
        {
            var player = GetPlayerController_GlobalPostion(item.Pos);
            if (player != null)
            {
                EnableCard(player);
                player.ContainerHideCard.SetActive(false);
                player.goPlayerChaalPot.SetActive(false);
                player.ImageActionStatus.gameObject.SetActive(false);
                player.HideTimer();
                if (player.UserId == Preference.GetUserId())
                {
                    player.ContainerShowMyCard.SetActive(true);
                }
                else
                {
                    player.ContainerShowOtherCard.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Bot has seen its cards
    /// </summary>
    /// <param name="pos"></param>
    public void BotCardSeen(int pos)
    {
        // Calls StatusEnabled with IsOtherPlayer false and IsDelay false. That path shows the
        // seat's chaal pot with "0" and the status image, while the "card seen" branch changes
        // nothing further.
        const string status = "Card Seen";
        StatusEnabled(pos, status, status, "0", true);
    }

    /// <summary>
    /// card is seen
    /// </summary>
    public void ShowMyCards(bool IsAlreadySeenCard = false)
    {
        // Requires the user to be seated. A fresh reveal (argument false) plays the sound and
        // sends PlayerCardSee to the other clients with this seat's Position, so they show the
        // card-seen marker. The true path only redraws the cards locally.
        var player = GetMePlayerController();
        EnableCard(player);
        player.ContainerHideCard.SetActive(false);
        player.ContainerShowMyCard.SetActive(true);
        if (!IsAlreadySeenCard)
        {
            SoundManager.instance.PlayCardSeen();
            PhotonView view = PhotonView.Get(this);
            Debug.Log(string.Format("Request RPC:::PlayerCardSee:[{0}]::data", PhotonEvent.PlayerCardSee).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(player.Position));
            view.RPC(PhotonEvent.PlayerCardSee, PhotonTargets.Others, player.Position);
        }
    }

    /// <summary>
    /// Stores the clicked seat, then requests its profile with the lobby type "Club" for club
    /// tables and "Lobby" for all others; the reply fills ProfileController. The dialog depends on
    /// the viewer's VIP type. For their own seat, Silver gets the silver dialog, Gold and Platinum
    /// get the gold dialog, and anything else gets the plain one. For another seat, Gold and
    /// Platinum get their own dialogs and anything else, Silver included, gets the plain one.
    /// </summary>
    public void GetProfileData(ControllerPlayer selectedplayer)
    {
        SelectedPlayerProfile = selectedplayer;
        Dictionary<string, string> ProfileRequestPacket = new Dictionary<string, string>();
        ProfileRequestPacket.Add(PhotonFields.SenderId, Preference.GetUserProfile().UserId.ToString());//Me
        ProfileRequestPacket.Add(PhotonFields.ReceiverId, SelectedPlayerProfile.UserId.ToString());//Other
        ProfileRequestPacket.Add(PhotonFields.GameType, tableInfo.GameType);

        //check lobby type
        string _LobbyType = null;
        if (tableInfo.LobbyName.ToLower().Contains("club"))
        {
            _LobbyType = "Club";

        }
        else
        {
            _LobbyType = "Lobby";
        }
        ProfileRequestPacket.Add(PhotonFields.LobbyType, _LobbyType);
        Debug.Log(string.Format("Request RPC:::REQUEST_PROFLIE_DATA:[{0}]::data", WebRpc.REQUEST_PROFLIE_DATA).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(ProfileRequestPacket));
        PhotonManager.Instance.WebRPC(WebRpc.REQUEST_PROFLIE_DATA, ProfileRequestPacket);

        if (SelectedPlayerProfile.UserId == Preference.GetUserId())
        {
            if (Preference.GetVipType() == EnumGeneric.VIP_TYPE.SilverCard.ToString())
            {
                PlayerProfileMePlayer_Silver.SetActive(true);
                PlayerProfileMePlayer_Silver.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
            else if (Preference.GetVipType() == EnumGeneric.VIP_TYPE.GoldCard.ToString() ||
                Preference.GetVipType() == EnumGeneric.VIP_TYPE.PlatinumCard.ToString())
            {
                PlayerProfileMePlayer_Gold.SetActive(true);
                PlayerProfileMePlayer_Gold.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
            else
            {
                PlayerProfileMePlayer.SetActive(true);
                PlayerProfileMePlayer.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
        }
        else
        {
            if (Preference.GetVipType() == EnumGeneric.VIP_TYPE.GoldCard.ToString())
            {
                PlayerProfileOtherPlayer_Gold.SetActive(true);
                PlayerProfileOtherPlayer_Gold.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
            else if (Preference.GetVipType() == EnumGeneric.VIP_TYPE.PlatinumCard.ToString())
            {
                PlayerProfileOtherPlayer_Platinum.SetActive(true);
                PlayerProfileOtherPlayer_Platinum.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
            else
            {
                PlayerProfileOtherPlayer.SetActive(true);
                PlayerProfileOtherPlayer.GetComponent<ProfileController>().InitDialog(SelectedPlayerProfile);
            }
        }
        
    }
    /// <summary>
    /// Sends the emoji from the local user to SelectedPlayerProfile through RaiseEmojiEvent and
    /// closes whichever profile dialog group was open. The animation plays only when the server
    /// echoes SEND_EMOJI_REQUEST with Result true.
    /// </summary>
    public void SendEmojiRequest(int emojiID)
    {
        this.emojiID = emojiID;
        Dictionary<string, string> EmojiRequestPacket = new Dictionary<string, string>();
        EmojiRequestPacket.Add(PhotonFields.SenderId, Preference.GetUserProfile().UserId.ToString());//Me
        EmojiRequestPacket.Add(PhotonFields.ReceiverId, SelectedPlayerProfile.UserId.ToString());//Other
        EmojiRequestPacket.Add(PhotonFields.EmojiNumber, emojiID.ToString());
        Debug.Log(string.Format("Raise Event:::SEND_EMOJI_REQUEST:[{0}]::data", PhotonEventCodes.SEND_EMOJI_REQUEST).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(EmojiRequestPacket));
        PhotonManager.Instance.RaiseEmojiEvent(PhotonEvent.SEND_EMOJI_REQUEST, PhotonEventCodes.SEND_EMOJI_REQUEST, EmojiRequestPacket);
        if (SelectedPlayerProfile.UserId == Preference.GetUserId())
        {
            PlayerProfileMePlayer.SetActive(false);
            PlayerProfileMePlayer_Silver.SetActive(false);
            PlayerProfileMePlayer_Gold.SetActive(false);
        }
        else
        {
            PlayerProfileOtherPlayer_Gold.SetActive(false);
            PlayerProfileOtherPlayer_Platinum.SetActive(false);
            PlayerProfileOtherPlayer.SetActive(false);
        }
    }

    /// <summary>
    /// Emoji animation
    /// </summary>
    public void RpcShowEmoji(string SenderId, string ReceiverId, int emojiID)
    {
        // Both ids arrive as strings and are parsed with Convert.ToInt64. Nothing is drawn unless
        // the receiver has a seat. The emoji starts at the sender's picture when the sender is
        // seated, moves to the receiver over 0.7 seconds with its Animator paused, starts
        // animating after 0.7 seconds, and is destroyed after 3 seconds.
        var OpponentPlayer = GetPlayerController_UserId(Convert.ToInt64(ReceiverId));
        var EmoSenderPlayer = GetPlayerController_UserId(Convert.ToInt64(SenderId));
        if (OpponentPlayer != null)
        {
            // An emoji number of 0, or one above the prefab count, indexes outside the array and
            // throws.
            GameObject emoji = Instantiate(emojiAnimationPrefabs[emojiID - 1], TableUIHandler.Instance.transform, false);
            emoji.GetComponent<Animator>().enabled = false;
            if (EmoSenderPlayer != null)
                emoji.transform.position = EmoSenderPlayer.PlayerProfilePic.transform.position;
            emoji.SetActive(true);
            OpponentPlayer.InstantiatedEmoji = emoji;
            emoji.transform.DOMove(OpponentPlayer.PlayerProfilePic.gameObject.transform.position, 0.7f);
            // A Button with an empty listener is added to the spawned emoji.
            emoji.AddComponent<Button>().onClick.AddListener(() => { });
            StartCoroutine(StartEmojiAnimation(emoji));
            Destroy(emoji, 3f);
        }
    }

    /// <summary>
    /// Re-enables the Animator only after the move started in RpcShowEmoji has had its 0.7 seconds.
    /// </summary>
    private IEnumerator StartEmojiAnimation(GameObject emojiInstance)
    {
        yield return new WaitForSeconds(0.7f);
        emojiInstance.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Send chat data Request
    /// </summary>
    /// <param name="msg"></param>
    public void SendChatMessage(string msg)
    {
        // Null or empty text is ignored. A sender with a seat, matched by user id, posts with that
        // seat's nickname and picture, and gets a bubble over the seat only if IsPlayer is set. A
        // sender without a seat posts as a visitor from the stored profile and gets the table-wide
        // bubble. Both paths append to the room history, draw locally, clear the input and send
        // ChatMyTurn to the other clients.
        if (!string.IsNullOrEmpty(msg))
        {
            var me = GetPlayerController_UserId(Preference.GetUserId());

            if (me != null)
            {
                var model = new ChatMessageModel()
                {
                    IsVisitor = false,
                    UserName = me.PlayerNickName,
                    Message = msg,
                    ProfileUrl = me.ImgAddress,
                    Time = DateTime.Now.ToShortTimeString(),
                    UserId = me.UserId
                };

                // The room property is updated so that clients arriving later can rebuild the
                // history in SetChatData. The RPC below only reaches clients already in the room.
                SetChatDataOnPhotonRoom(model);
                var myMessage = Instantiate(viewTable.MyMessagePrefab, viewTable.ChatContentHolder.transform, false);
                myMessage.GetComponent<ChatItemHandler>().SetData(model);
                viewTable.TextChatMessage.text = string.Empty;

                if (me.IsPlayer)
                {
                    StartCoroutine(me.ShowPlayerChatDialog(msg));
                }

                PhotonView view = PhotonView.Get(this);
                Debug.Log(string.Format("Request RPC:::SendChatMessage:[{0}]::data", PhotonEvent.PlayerMessage).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(model));
                view.RPC(PhotonEvent.ChatMyTurn, PhotonTargets.Others, JsonWriter.Serialize(model));
            }
            else
            {
                var model = new ChatMessageModel()
                {
                    IsVisitor = true,
                    UserName = Preference.GetUserProfile().NickName,
                    Message = msg,
                    ProfileUrl = Preference.GetUserProfile().Pic,
                    Time = DateTime.Now.ToShortTimeString(),
                    UserId = Preference.GetUserId()
                };

                SetChatDataOnPhotonRoom(model);
                var myMessage = Instantiate(viewTable.MyMessagePrefab, viewTable.ChatContentHolder.transform, false);
                myMessage.GetComponent<ChatItemHandler>().SetData(model);
                viewTable.TextChatMessage.text = string.Empty;

                StartCoroutine(ShowTableChatDialog(model.UserName, msg));

                PhotonView view = PhotonView.Get(this);
                Debug.Log(string.Format("Request RPC:::SendChatMessage:[{0}]::data", PhotonEvent.VisitorMessage).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(model));
                view.RPC(PhotonEvent.ChatMyTurn, PhotonTargets.Others, JsonWriter.Serialize(model));
            }


            viewTable.CloseChatPanel();
        }
    }

    /// <summary>
    /// Read-modify-write of the whole chat history: it reads the JSON list from the room property,
    /// appends one message, and writes the entire list back as a single property. The first message
    /// starts a new list.
    /// </summary>
    public void SetChatDataOnPhotonRoom(ChatMessageModel data)
    {
        var chatData = new List<ChatMessageModel>();
        var chatDataPhoton = PhotonNetwork.room.CustomProperties["ChatMessage"];
        Debug.Log("Exists Chat:::::".Colored(Colors.red) + chatDataPhoton);
        if (chatDataPhoton != null)
        {
            chatData = JsonReader.Deserialize<List<ChatMessageModel>>(chatDataPhoton.ToString());
        }
        chatData.Add(data);
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("ChatMessage", JsonWriter.Serialize(chatData));
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }

    /// <summary>
    /// PUN RPC target on receiving clients. The sender's own copy was already drawn locally. A
    /// seated sender with IsPlayer also gets a bubble over their seat, while an unseated sender
    /// gets the table-wide bubble.
    /// </summary>
    [PunRPC]
    public void ChatMyTurn(string chatData)
    {
        var message = JsonReader.Deserialize<ChatMessageModel>(chatData);
        var player = GetPlayerController_UserId(message.UserId);
        if (player != null)
        {
            if (player.IsPlayer)
            {
                StartCoroutine(player.ShowPlayerChatDialog(message.Message));
            }
            var otherMessage = Instantiate(viewTable.OtherMessagePrefab, viewTable.ChatContentHolder.transform, false);
            otherMessage.GetComponent<ChatItemHandler>().SetData(message);

        }
        else
        {
            var otherMessage = Instantiate(viewTable.OtherMessagePrefab, viewTable.ChatContentHolder.transform, false);
            otherMessage.GetComponent<ChatItemHandler>().SetData(message);
            StartCoroutine(ShowTableChatDialog(message.UserName, message.Message));
        }
        viewTable.CloseChatPanel();
    }


    /// <summary>
    /// Cards is a comma-separated list of codes. Each code is appended to Constant.PATHCARDS and
    /// loaded as a sprite from Resources into the local or remote face-up slots by index. A null
    /// string is skipped, and more codes than slots would index past the array.
    /// </summary>
    private void EnableCard(ControllerPlayer player)
    {
        if(player.Cards != null)
        {
            string[] cards = player.Cards.Split(char.Parse(","));
            for (int i = 0; i < cards.Length; i++)
            {
                string path = Constant.PATHCARDS + cards[i].ToString();
                if (player.UserId == Preference.GetUserId())
                {
                    player.SeenCardsMine[i].sprite = Resources.Load<Sprite>(path);
                }
                else
                {
                    player.SeenCardsOther[i].sprite = Resources.Load<Sprite>(path);
                }
            }
        }
    }

    /// <summary>
    /// Reloads the face-up card sprites of every active seat from their stored card strings.
    /// </summary>
    public void ChangeCards()
    {
        foreach (ControllerPlayer player in GetActivePlayerList())
        {
            EnableCard(player);
        }
    }

    /// <summary>
    /// Clears any pending side-show prompt, then gives the turn to the seat at FromPos and hides
    /// the timer of the seat at ToPos. ToPos must map to a seat, since its timer is hidden without
    /// a null check. Only the local user's client opens the turn controls and sets stake, labels
    /// and button states; every client starts FromPos's timer when Timer is set.
    /// </summary>
    public void AssignPlayerTurn(ModelTeenPattiTable.TurnData playerTurn)
    {
        IsTimerStart = false;
        viewTable.ImgSideShowWaiting.fillAmount = 0f;
        viewTable.TurnSideShow.SetActive(false);

        var player = GetPlayerController_GlobalPostion(playerTurn.FromPos);
        if (player != null)
        {
            HidePrevChaalStatus(player);
            var nextPlayer = GetPlayerController_GlobalPostion(playerTurn.ToPos);
            nextPlayer.HideTimer();
            if (player.UserId == UserProfile.UserId)
            {
                viewTable.ClosePanels();
                SoundManager.instance.PlayTurnActionSound();
                viewTable.TurnComponents.SetActive(true);
                SetDelayPanel();
                // The server's Amt replaces any local doubling left over from the previous turn.
                ChaalAmount = playerTurn.Amt;
                viewTable.TxtChaalAmount.text = ChaalAmount.ToString();

                if (playerTurn.CanBlind)
                {
                    viewTable.BtnBlind.GetComponentInChildren<Text>().text = Constant.BLIND;
                }
                else
                {
                    viewTable.BtnBlind.GetComponentInChildren<Text>().text = Constant.CHAAL;
                }

                // Show takes priority over side show. The Show label includes the table
                // multiplier; for example, ShowValue 2 gives "Show 2x". For a side show, ToPos is
                // saved on the seat so SendPlayerChaal can address the opponent.
                if (playerTurn.CanShow)
                {
                    viewTable.BtnShow.GetComponentInChildren<Text>().text = "Show " + tableInfo.ShowValue + "x";
                    viewTable.BtnShow.gameObject.SetActive(true);
                }
                else if (playerTurn.CanSideShow)
                {
                    viewTable.BtnShow.GetComponentInChildren<Text>().text = "Side Show";
                    viewTable.BtnShow.gameObject.SetActive(true);
                    player.SetSideShowPosition = playerTurn.ToPos; //SideShow position saved
                }
                else
                {
                    viewTable.BtnShow.gameObject.SetActive(false);
                }

                //Button Handle
                if (player.Score >= ChaalAmount)
                {
                    viewTable.BtnShow.interactable = true;
                    viewTable.BtnBlind.interactable = true;
                }
                else
                {
                    viewTable.BtnShow.interactable = false;
                    viewTable.BtnBlind.interactable = false;
                    viewTable.BtnPack.interactable = true;
                }

                // Doubling is allowed only if twice the stake fits the score and the chaal cap; -1
                // means no cap. A blind turn is capped at half of MaxChaal. For example, stake
                // 100, score 500 and MaxChaal 400 allow doubling to 200 on a blind turn (200 <=
                // 200), while stake 200 does not (400 > 200) on a blind turn but does (400 <= 400)
                // on a chaal turn.
                if (playerTurn.CanBlind)
                {
                    if (ChaalAmount * 2 <= player.Score)
                    {
                        if (ChaalAmount * 2 <= tableInfo.MaxChaal / 2 || tableInfo.MaxChaal == -1)
                            viewTable.BtnPlus.interactable = true;
                        else
                            viewTable.BtnPlus.interactable = false;
                    }
                    else
                    {
                        viewTable.BtnPlus.interactable = false;
                    }

                }
                else
                {
                    if (ChaalAmount * 2 <= player.Score)
                    {
                        if (ChaalAmount * 2 <= tableInfo.MaxChaal || tableInfo.MaxChaal == -1)
                            viewTable.BtnPlus.interactable = true;
                        else
                            viewTable.BtnPlus.interactable = false;
                        
                    }
                    else
                    {
                        viewTable.BtnPlus.interactable = false;
                    }

                }
                // Halving starts disabled because the stake begins at the server's base amount;
                // IncreaseBet enables it.
                viewTable.BtnMinus.interactable = false;
            }
            else
            {
                viewTable.TurnComponents.SetActive(false);
                viewTable.goTakeDelayPanel.SetActive(false);
            }

            // Button sprites are refreshed after all interactable flags are final, because the
            // sprite choice reads those flags.
            SetButtonSprite();

            // Runs on every client, so all viewers see the acting seat's countdown from the
            // server's RemainingTime.
            if (playerTurn.Timer)
            {
                player.ShowTimer(tableInfo.ActionTime, playerTurn.RemainingTime);
            }
        }
    }
    /// <summary>
    /// Delays taken in the current turn. The counter increases when a delay is requested, whatever
    /// the reply, and SendPlayerChaal resets it. Once it reaches Constant.MAX_TAKE_DELAY,
    /// SetDelayPanel hides the delay panel.
    /// </summary>
    int takeDelayCount = 0;
    /// <summary>
    /// Cost of one delay, copied from the profile's TimeBankCost each time the panel is set up.
    /// </summary>
    public int DelayCost = 0;
    /// <summary>
    /// Shows the delay panel only while the counter is below the maximum, stops the clock
    /// animation, and fills the cost and action-time labels. It runs at the start of a local turn
    /// and again after each granted delay.
    /// </summary>
    public void SetDelayPanel()
    {
        if (takeDelayCount >= Constant.MAX_TAKE_DELAY)
        {
            viewTable.goTakeDelayPanel.SetActive(false);
        }
        else
        {
            viewTable.goTakeDelayPanel.SetActive(true);
        }
        viewTable.goClock.GetComponent<Animator>().enabled = false;
        DelayCost = Preference.GetUserProfile().TimeBankCost;
        viewTable.TxtDelayValue.text = DelayCost.ToString();
        viewTable.TxtDelayActionTime.text = tableInfo.ActionTime + "s";
    }

    /// <summary>
    /// Must be called while seated. The server grants or refuses the delay in TAKE_DELAY_RESPONSE,
    /// where a granted delay restarts the turn timer.
    /// </summary>
    public void TakeDelay()
    {
        takeDelayCount++;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.DelayCost, DelayCost.ToString());
        data.Add(PhotonFields.Pos, GetMePlayerController().Position.ToString());
        data.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
        Debug.Log(string.Format("Raise Event:::TAKE_DELAY:[{0}]::data", PhotonEventCodes.TAKE_DELAY).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.TAKE_DELAY, PhotonEventCodes.TAKE_DELAY, data);
    }

    /// <summary>
    /// Picks the plus and minus sprites from each button's current interactable state.
    /// </summary>
    public void SetButtonSprite()
    {
        viewTable.BtnMinus.GetComponent<Image>().sprite = Utility.GetMinusButtonSprite(viewTable.BtnMinus.interactable);
        viewTable.BtnPlus.GetComponent<Image>().sprite = Utility.GetPlusButtonSprite(viewTable.BtnPlus.interactable);
    }

    /// <summary>
    /// Request to see own cards
    /// </summary>
    public void RequestCardSeen()
    {
        // ANr is the local Photon actor number. The RESPONSE_CARD_SEEN reply reveals the cards and
        // may carry the next turn.
        ModelTeenPattiTable.PlayerAction cardSeen = new ModelTeenPattiTable.PlayerAction();
        var player = GetMePlayerController();
        cardSeen.ANr = PhotonNetwork.player.ID;
        cardSeen.UserId = player.UserId;
        cardSeen.Pos = player.Position;
        Debug.Log(string.Format("Raise Event:::REQUEST_CARD_SEEN:[{0}]::data", PhotonEventCodes.REQUEST_CARD_SEEN).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(cardSeen));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_CARD_SEEN, PhotonEventCodes.REQUEST_CARD_SEEN, cardSeen);
    }

    /// <summary>
    /// commond part for sending data for both request
    /// </summary>
    /// <param name="txtChaalType"></param>
    public void SendPlayerChaal(string txtChaalType)
    {
        // Sends the local user's action and updates the screen before the server answers. It shows
        // the status, animates coins, deducts the amount from the score and closes the turn
        // controls. For "Show" the amount is the stake times ShowValue, limited to the score: a
        // stake of 100 with ShowValue 2 sends 200 when the score is 300 and 150 when it is 150.
        // Pack sends Amt 0 and hides the cards.
        var playerChalRequest = new ModelTeenPattiTable.ResponsePlayerChal();
        var player = GetMePlayerController();

        playerChalRequest.FromPos = player.Position;//my pos
        // The opponent for a side show comes from the position stored on the seat in
        // AssignPlayerTurn.
        playerChalRequest.ToPos = player.GetSideShowPosition;//to pos for opponent
        playerChalRequest.ANr = player.ActorNr;
        playerChalRequest.UserId = player.UserId;
        playerChalRequest.Amt = ChaalAmount;

        // This Show test is exact and case-sensitive, while the pack test below lower-cases the
        // text.
        if(txtChaalType=="Show")
        {
            if(player.Score >= ChaalAmount * tableInfo.ShowValue)
            {
                playerChalRequest.Amt = ChaalAmount * tableInfo.ShowValue;
            }
            else
            {
                playerChalRequest.Amt = player.Score;
            }
        }

        playerChalRequest.ChalType = txtChaalType;
        //Set Ip/Gps location
        playerChalRequest.Altitude = DeviceManager.Instance.GetAltitude();
        playerChalRequest.Longitude = DeviceManager.Instance.GetLongitude();
        playerChalRequest.Latitude = DeviceManager.Instance.GetLatitude();
        playerChalRequest.IpAddress = DeviceManager.Instance.GetIpAddress;

        string status = string.Empty;
        if (txtChaalType.ToLower() == Constant.PLAYERSTATE_PACK)
        {
            status = txtChaalType;
        }
        else
        {
            status = txtChaalType + " (" + playerChalRequest.Amt + ")";
        }
        // For pack the status text is the action name alone; for other actions it is the name
        // followed by the amount in brackets, for example "Chaal (200)".
        StatusEnabled(player.Position, status, txtChaalType, playerChalRequest.Amt.ToString(), IsDelay: false);


        if (txtChaalType.ToLower() != Constant.PLAYERSTATE_PACK)
        {
            // The new pot total is the amount plus the number currently displayed on pot panel 0.
            // That text must be a plain integer; ReturnAmount resets it to "0".
            long PotTotalAmount = playerChalRequest.Amt + long.Parse(viewTable.goPotPanelList[0].GetComponent<PotPanelHandler>().txtPotValue.text);
            StartCoroutine(AnimationGame.Instance.PlayCoinAnimation(player, playerChalRequest.Amt, PotTotalAmount, AnimSpeed));
            if (!viewTable.goPotPanelList[0].activeSelf)
            {
                viewTable.goPotPanelList[0].SetActive(true);
            }
            // The local score drops by the amount here; later HandlePlayerChal events overwrite
            // scores with the server's value.
            player.SetScore = player.Score - playerChalRequest.Amt;
            SoundManager.instance.PlayBetSound();
        }
        else
        {
            // Amt is zeroed after the status call, so the request for a pack carries no stake.
            playerChalRequest.Amt = 0;

            player.PackObject.SetActive(true);
            SoundManager.instance.PlayFoldSoundSound();
            player.ContainerHideCard.SetActive(false);
            player.ContainerShowMyCard.SetActive(false);
            player.ContainerShowOtherCard.SetActive(false);
        }
        viewTable.TurnComponents.SetActive(false);
        viewTable.goTakeDelayPanel.SetActive(false);
        player.HideTimer();
        Debug.Log(string.Format("Raise Event:::REQUEST_PLAYER_CHAAL:[{0}]::data", PhotonEventCodes.REQUEST_PLAYER_CHAAL).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerChalRequest));
        // A completed action resets the delay count, so the next turn again allows up to the
        // maximum number of delays.
        takeDelayCount = 0;
        PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_PLAYER_CHAAL, PhotonEventCodes.REQUEST_PLAYER_CHAAL, playerChalRequest);
    }
    /// <summary>
    /// Acts only for the seat with LocalPosition 0, the same test HandlePlayerChal uses before
    /// closing the turn controls. It sends a Pack with the current stake and hides the cards, but
    /// leaves the turn controls, timer and score unchanged.
    /// </summary>
    public void SendPackEvent(ControllerPlayer player)
    {
        if (player.LocalPosition == 0)
        {
            var playerChalRequest = new ModelTeenPattiTable.ResponsePlayerChal();

            playerChalRequest.FromPos = player.Position;//my pos
            playerChalRequest.ToPos = player.GetSideShowPosition;//to pos for opponent
            playerChalRequest.ANr = player.ActorNr;
            playerChalRequest.UserId = player.UserId;
            playerChalRequest.Amt = ChaalAmount;

            playerChalRequest.ChalType = "Pack";
            player.PackObject.SetActive(true);
            SoundManager.instance.PlayFoldSoundSound();
            player.ContainerHideCard.SetActive(false);
            player.ContainerShowMyCard.SetActive(false);
            player.ContainerShowOtherCard.SetActive(false);
            Debug.Log(string.Format("Raise Event:::REQUEST_PLAYER_CHAAL:[{0}]::data", PhotonEventCodes.REQUEST_PLAYER_CHAAL).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(playerChalRequest));
            PhotonManager.Instance.RaiseEvent(PhotonEvent.REQUEST_PLAYER_CHAAL, PhotonEventCodes.REQUEST_PLAYER_CHAAL, playerChalRequest);
        }
    }


    /// <summary>
    /// Latest side-show request received. OnSideShowAccept and OnSideShowReject set Action on this
    /// same object and send it back.
    /// </summary>
    ModelTeenPattiTable.SideShowAction _actionData;
    /// <summary>
    /// True while a side-show prompt is pending. Turns, side-show answers, chaal results and
    /// granted delays clear it.
    /// </summary>
    public static bool IsTimerStart = false;
    /// <summary>
    /// Handle of the local user's call-time countdown, so a newer CALL_TIME_RESPONSE or
    /// DisableCallTime can stop it.
    /// </summary>
    Coroutine CalltimeCouritine = null;
    /// <summary>
    /// Set when the local user's leave is confirmed, just before LeaveRoom.
    /// </summary>
    bool FlagExit;

    /// <summary>
    /// side show request for both player
    /// </summary>
    /// <param name="actionData"></param>
    public void SideShowRequest(ModelTeenPattiTable.SideShowAction actionData)
    {
        // Applies the requester's score, status and coins, and hides both seats' timers. The
        // target user's client opens the accept/reject prompt; when its timer runs out it calls
        // OnSideShowReject. Every other client shows a read-only progress prompt. Time is divided
        // by 1000 for the timers, for example 15000 becomes 15.
        _actionData = actionData;

        var fromPlayer = GetPlayerController_GlobalPostion(actionData.FromPos);
        fromPlayer.SetScore = _actionData.Score;
        StatusEnabled(actionData.FromPos, actionData.ChalType, actionData.ChalType, _actionData.Amt.ToString());
        StartCoroutine(AnimationGame.Instance.PlayCoinAnimation(fromPlayer, _actionData.Amt, _actionData.PotAmt, AnimSpeed));

        //player for action
        var toPlayer = GetPlayerController_GlobalPostion(actionData.ToPos);
        toPlayer.HideTimer();

        //Hide Timer for My player
        GetPlayerController_GlobalPostion(actionData.FromPos).HideTimer();


        //Show side show request to Me
        float time = actionData.Time / 1000;
        IsTimerStart = true;
        SoundManager.instance.PlayBetSound();
        if (toPlayer.UserId == Preference.GetUserId())
        {
            viewTable.TurnSideShow.SetActive(true);
            viewTable.RequestText.text = fromPlayer.PlayerNickName + " ask for side show with " + toPlayer.PlayerNickName;
            viewTable.ImgSideShowWaiting.fillAmount = 0;
            StartCoroutine(AnimationGame.Instance.SideShowTimer(viewTable.ImgSideShowWaiting, time, OnSideShowReject));
            viewTable.OnSideShowAction(OnSideShowAccept, OnSideShowReject);
        }
        else
        {
            viewTable.TurnSideShowForOther.SetActive(true);
            viewTable.RequestTextForOther.text = fromPlayer.PlayerNickName + " ask for side show with " + toPlayer.PlayerNickName;
            viewTable.ImgSideShowWaitingForOther.fillAmount = 0;
            StartCoroutine(AnimationGame.Instance.SideShowTimerForOther(viewTable.ImgSideShowWaitingForOther, time));
        }
    }

    /// <summary>
    /// sideshow for accept
    /// </summary>
    public void OnSideShowAccept()
    {
        // Closes the prompt and sends the stored request back with Action true. The server then
        // broadcasts the outcome as a side-show accept chaal.
        _actionData.Action = true;
        IsTimerStart = false;
        viewTable.ImgSideShowWaiting.fillAmount = 0;
        viewTable.TurnSideShow.SetActive(false);
        Debug.Log(string.Format("Raise Event:::OnSideShowAccept:[{0}]::data", PhotonEventCodes.RESPONCE_SIDESHOW).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(_actionData));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.RESPONCE_SIDESHOW, PhotonEventCodes.RESPONCE_SIDESHOW, _actionData);
    }


    /// <summary>
    /// SideShow reject
    /// </summary>
    public void OnSideShowReject()
    {
        // Also used as the timeout callback of the side-show timer. It sends the stored request
        // back with Action false.
        IsTimerStart = false;
        _actionData.Action = false;
        viewTable.ImgSideShowWaiting.fillAmount = 0;
        viewTable.TurnSideShow.SetActive(false);
        Debug.Log(string.Format("Raise Event:::OnSideShowReject:[{0}]::data", PhotonEventCodes.RESPONCE_SIDESHOW).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(_actionData));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.RESPONCE_SIDESHOW, PhotonEventCodes.RESPONCE_SIDESHOW, _actionData);
    }

    /// <summary>
    /// Asks the server for this user's top-up details. The TOP_UP reply opens the top-up popup,
    /// with the table's buy-in limits cast to int, only when result is true.
    /// </summary>
    public void GetTopUpDetails()
    {
        Debug.Log("Preference.GetUserProfile().Chips  : " + Preference.GetUserProfile().Chips);
        ModelTeenPattiTable.TopUpParamsReqest topUpRequest = new ModelTeenPattiTable.TopUpParamsReqest();
        topUpRequest.UserId = Preference.GetUserProfile().UserId.ToString();
        topUpRequest.ClubId = tableInfo.ClubId;
        topUpRequest.TableId = tableInfo.TableId;
        Debug.Log(string.Format("Raise Event:::GetTopUpDetails:[{0}]::data", PhotonEventCodes.TOP_UP).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(topUpRequest));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.TOP_UP, PhotonEventCodes.TOP_UP, topUpRequest);
    }

    /// <summary>
    /// set change on bet value and enable disable button double and half
    /// </summary>
    public void IncreaseBet()
    {
        // Doubles the stake once: plus is then disabled and minus enabled, so only one step up is
        // possible per turn. For example, 100 becomes 200, and DecreaseBet returns it to 100.
        ChaalAmount = ChaalAmount * 2;
        viewTable.TxtChaalAmount.text = ChaalAmount.ToString();

        viewTable.BtnPlus.interactable = false;
        viewTable.BtnMinus.interactable = true;
        SetButtonSprite();
    }

    /// <summary>
    /// set change on bet value and enable disable button double and half
    /// </summary>
    public void DecreaseBet()
    {
        // Integer halving that undoes IncreaseBet; since the value was just doubled, it is even
        // and comes back exactly.
        ChaalAmount = ChaalAmount / 2;
        viewTable.TxtChaalAmount.text = ChaalAmount.ToString();

        viewTable.BtnPlus.interactable = true;
        viewTable.BtnMinus.interactable = false;
        SetButtonSprite();
    }

    /// <summary>
    /// Handle player turn when anywere perform any operation(chaal)
    /// </summary>
    /// <param name="playerChal"></param>
    public void HandlePlayerChal(ModelTeenPattiTable.ResponsePlayerChal playerChal)
    {
        // Applies a chaal result broadcast for any seat, switching on the lower-cased ChalType.
        // Pack marks the seat packed and, for the seat at LocalPosition 0, closes the turn
        // controls. Show reveals every active hand and applies the server's score. A side-show
        // accept reveals the two hands only to the two users involved; a decline closes the other
        // clients' prompt. Anything else is treated as chaal or blind.
        IsTimerStart = false;
        var player = GetPlayerController_GlobalPostion(playerChal.FromPos);
        if (player != null)
        {
            player.HideTimer();
        }
        //Handle Player Chal Request
        string status = string.Empty;
        switch (playerChal.ChalType.ToLower())
        {
            case Constant.PLAYERSTATE_PACK:
                status = playerChal.ChalType;
                StatusEnabled(playerChal.FromPos, status, playerChal.ChalType, "0");
                if (!viewTable.goPotPanelList[0].activeSelf)
                {
                    viewTable.goPotPanelList[0].SetActive(true);
                }
                // Only the pack branch checks for a null seat. The show and default branches use
                // player directly, so FromPos must map to a seat there.
                if (player != null)
                {
                    player.SetState = Constant.PLAYERSTATE_PACK;
                    player.PackObject.SetActive(true);
                    player.ContainerHideCard.SetActive(false);
                    player.ContainerShowMyCard.SetActive(false);
                    player.ContainerShowOtherCard.SetActive(false);
                    player.TurnTimeOutPack();
                    if (player.LocalPosition == 0)
                    {
                        viewTable.TurnComponents.SetActive(false);
                        viewTable.goTakeDelayPanel.SetActive(false);
                    }
                }
                break;

            case Constant.PLAYERSTATE_SHOW:
                status = playerChal.ChalType + " (" + playerChal.Amt + ")";
                StatusEnabled(playerChal.FromPos, status, playerChal.ChalType, playerChal.Amt.ToString());
                if (!viewTable.goPotPanelList[0].activeSelf)
                {
                    viewTable.goPotPanelList[0].SetActive(true);
                }
                SoundManager.instance.PlayBetSound();

                //Card Visible
                foreach (ControllerPlayer item in GetActivePlayerList())
                {
                    EnableCard(item);
                    item.ContainerHideCard.SetActive(false);
                    if (item.UserId == Preference.GetUserId())
                    {
                        item.ContainerShowMyCard.SetActive(true);
                    }
                    else
                    {
                        item.ContainerShowOtherCard.SetActive(true);
                    }
                }
                // The server's score replaces whatever local deduction SendPlayerChaal already
                // made.
                player.SetScore = playerChal.Score;
                StartCoroutine(AnimationGame.Instance.PlayCoinAnimation(player, playerChal.Amt, playerChal.PotAmt, AnimSpeed));
                break;

            case Constant.PLAYERSTATE_SIDESHOWACCEPT:
                status = string.Empty;
                if (!viewTable.goPotPanelList[0].activeSelf)
                {
                    viewTable.goPotPanelList[0].SetActive(true);
                }
                viewTable.TurnSideShowForOther.SetActive(false);
                SoundManager.instance.PlayBetSound();

                // HandleSideShow runs only on the two clients involved, each passing its own seat
                // first so that its own cards go to the face-up container for the local user.
                if (player.UserId == Preference.GetUserId())
                {
                    StartCoroutine(HandleSideShow(player, GetPlayerController_GlobalPostion(playerChal.ToPos)));
                }
                // Animation for sideshow
                var Opponentplayer = GetPlayerController_GlobalPostion(playerChal.ToPos);
                if (Opponentplayer.UserId == Preference.GetUserId())
                {
                    StartCoroutine(HandleSideShow(Opponentplayer, GetPlayerController_GlobalPostion(playerChal.FromPos)));
                }
                break;

            case Constant.PLAYERSTATE_SIDESHOWDECLINED:
                status = string.Empty;
                if (!viewTable.goPotPanelList[0].activeSelf)
                {
                    viewTable.goPotPanelList[0].SetActive(true);
                }
                viewTable.TurnSideShowForOther.SetActive(false);
                IsTimerStart = false;
                break;

            default: //chal and blind
                status = playerChal.ChalType + " (" + playerChal.Amt + ")";
                StatusEnabled(playerChal.FromPos, status, playerChal.ChalType, playerChal.Amt.ToString());
                if (!viewTable.goPotPanelList[0].activeSelf)
                {
                    viewTable.goPotPanelList[0].SetActive(true);
                }
                player.SetScore = playerChal.Score;
                StartCoroutine(AnimationGame.Instance.PlayCoinAnimation(player, playerChal.Amt, playerChal.PotAmt, AnimSpeed));
                break;
        }
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, so the childCount loops remove every row
    /// before the lists are rebuilt. A null player list draws no rows, and a null visitor list
    /// shows "Visitors ( 0 )".
    /// </summary>
    public void HandleRealTimePlayer(ModelTeenPattiTable.RealTimeModel realTimeModel)
    {
        for (int i = 0; i < viewTable.RealTimePlayerHolder.transform.childCount; i++)
        {
            Destroy(viewTable.RealTimePlayerHolder.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < viewTable.VisitorPlayerHolder.transform.childCount; i++)
        {
            Destroy(viewTable.VisitorPlayerHolder.transform.GetChild(i).gameObject);
        }
        List<ModelTeenPattiTable.RealTimePlayer> playerList = realTimeModel.Players;
        List<ModelTeenPattiTable.Visitor> visitorList = realTimeModel.Visitors;
        if (playerList != null)
        {
            foreach (ModelTeenPattiTable.RealTimePlayer item in playerList)
            {
                var playerRow = Instantiate(viewTable.PrefabRealTimePlayer, viewTable.RealTimePlayerHolder.transform, false);
                playerRow.GetComponent<ViewRealTimePlayer>().SetRealTimePlayer(item);
            }
        }
        if (visitorList == null)
        {
            viewTable.VisitorCount.text = "Visitors ( " + 0 + " )";
        }
        else
        {
            viewTable.VisitorCount.text = "Visitors ( " + visitorList.Count + " )";
            if (visitorList != null)
            {
                foreach (ModelTeenPattiTable.Visitor item in visitorList)
                {
                    GameObject visitorRow = Instantiate(viewTable.PrefabVisitor, viewTable.VisitorPlayerHolder.transform, false);
                    visitorRow.GetComponent<ViewVisitor>().SetVisitorPlayer(item);
                }
            }
        }

        
    }
    public void HandleHandHistory(List<ModelGeneric.HandDetailModel> handDetailList)
    {

    }


    /// <summary>
    /// Hand sideshow animation
    /// </summary>
    /// <param name="player1"></param>
    /// <param name="player2"></param>
    public IEnumerator HandleSideShow(ControllerPlayer player1, ControllerPlayer player2)
    {
        // The first argument is always the local user's seat at both call sites. Both hands are
        // revealed for four seconds, after which the opponent's face-up container is hidden and
        // the card backs return, while the local user's cards stay face up.
        if (player1.UserId == Preference.GetUserId())
        {
            player1.ContainerShowMyCard.SetActive(true);
            player2.ContainerShowOtherCard.SetActive(true);
        }
        else
        {
            player1.ContainerShowOtherCard.SetActive(true);
            player2.ContainerShowMyCard.SetActive(true);
        }
        EnableCard(player1);
        player1.ContainerHideCard.SetActive(false);
        EnableCard(player2);
        player2.ContainerHideCard.SetActive(false);
        yield return new WaitForSeconds(4f);
        player2.ContainerShowOtherCard.SetActive(false);
        player2.ContainerHideCard.SetActive(true);
    }

    /// <summary>
    /// common hide all player action status door on each turn reset
    /// </summary>
    public void HidePrevChaalStatus(ControllerPlayer player)
    {
        // Clears one seat's status image and chaal pot and resets its amount text to "0" before
        // the next action is shown.
        player.ImageActionStatus.gameObject.SetActive(false);
        player.goPlayerChaalPot.SetActive(false);
        player.TxtChaalValue.text = "0";
    }

    /// <summary>
    /// common call for all chaal represent on player one by one on each action
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="status"></param>
    /// <param name="ActionType"></param>
    /// <param name="ChaalAmount"></param>
    /// <param name="IsOtherPlayer"></param>
    public void StatusEnabled(int pos, string status, string ActionType, string ChaalAmount, bool IsOtherPlayer = false, bool IsDelay = false)
    {
        // Shows an action marker on the seat at pos, which must exist. Unless IsDelay is set, the
        // chaal pot shows the amount. The sprite is chosen from the lower-cased action type. Pack
        // and any unrecognized type hide the pot again. For "card seen" with IsOtherPlayer, the
        // status image is replaced by the card-seen button.
        var player = GetPlayerController_GlobalPostion(pos);
        if (!IsDelay)
        {
            player.goPlayerChaalPot.SetActive(true);
            player.TxtChaalValue.text = ChaalAmount;
        }
        player.ImageActionStatus.gameObject.SetActive(true);
        if (ActionType.ToLower() == Constant.PLAYERSTATE_BLIND)
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_blind");
        }
        else if (ActionType.ToLower() == "chaal")
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_chaal");
        }
        else if (ActionType.ToLower() == Constant.PLAYERSTATE_SHOW)
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_Show");
        }
        else if (ActionType.ToLower() == "side show")
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_sideshow");
        }
        else if (ActionType.ToLower() == Constant.DELAY)
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_delay");
        }
        else if (ActionType.ToLower() == Constant.PLAYERSTATE_PACK)
        {
            player.ImageActionStatus.sprite = Resources.Load<Sprite>("action_pack");
            player.goPlayerChaalPot.SetActive(false);
            player.TxtChaalValue.text = "0";

        }
        else if (ActionType.ToLower() == "card seen")
        {
            if (IsOtherPlayer)
            {
                player.ImageActionStatus.gameObject.SetActive(false);
                player.BtnCardSeen.gameObject.SetActive(true);
                player.goPlayerChaalPot.SetActive(false);
                player.TxtChaalValue.text = "0";
            }
        }
        else
        {
            player.goPlayerChaalPot.SetActive(false);
            player.TxtChaalValue.text = "0";

        }
    }
    /// <summary>
    /// Hides the first four bet status objects and their container, so ObjectBetStatus must hold at
    /// least four entries.
    /// </summary>
    public void DisableBetStatus(ControllerPlayer player)
    {
        for (int i = 0; i < 4; i++)
        {
            player.ObjectBetStatus[i].SetActive(false);
        }
        player.ContainerBetStatus.SetActive(false);
    }

    /// <summary>
    /// Declare Winner for game after hand complete
    /// </summary>
    /// <param name="winnerData"></param>
    public void DeclareWinner(List<ModelTeenPattiTable.Winner> winnerData)
    {
        // Closes the turn panels and clears every seated player's pot, status and timer. Then, for
        // each winner, it plays the win animation, animates chips from each pot listed in
        // PotNumber, and shows the win as "+amount"; for example, WinAmt 500 shows "+500".
        viewTable.TurnComponents.SetActive(false);
        viewTable.goTakeDelayPanel.SetActive(false);
        foreach (ControllerPlayer player in GetGamePlayerList())
        {
            if (player.IsPlayer)
            {
                player.goPlayerChaalPot.SetActive(false);
                player.ImageActionStatus.gameObject.SetActive(false);
                player.HideTimer();
            }
        }
        foreach (ModelTeenPattiTable.Winner item in winnerData)
        {
            var player = GetPlayerController_GlobalPostion(item.Pos);
            SoundManager.instance.PlayInComePotSound();
            player.HideTimer();
            StartCoroutine(player.WinningPlayAnimation());

            // PotNumber is a comma-separated list of pot panel indices. For example, "0,2"
            // animates panels 0 and 2. Each part must parse as an int.
            foreach (string potNumber in item.PotNumber.Split(char.Parse(",")).ToList())
            {
                if (potNumber != null)
                {
                    //Get particular pod show this on UI
                    StartCoroutine(AnimationGame.Instance.PlayWinnerAnimation(player, viewTable.goPotPanelList[int.Parse(potNumber)], item.Score, AnimSpeed));
                }
            }
            player.SetWinAmount = "+" + item.WinAmt.ToString();

            // One HideTotalPot coroutine starts per winner; each waits a second and then clears
            // the total pot label.
            StartCoroutine(HideTotalPot());
        }
    }


    /// <summary>
    /// Hides the total pot label one second after the win animations begin and resets its text to
    /// "0".
    /// </summary>
    IEnumerator HideTotalPot()
    {
        yield return new WaitForSeconds(1f);
        viewTable.TxtTotalPotValue.gameObject.SetActive(false);
        viewTable.TxtTotalPotValue.text = "0";
    }

    /// <summary>
    /// Show Side pot animation number that amount dispached to the pot list
    /// </summary>
    /// <param name="potListData"></param>
    public IEnumerator ShowSidePot(ModelGeneric.GamePot potListData)
    {
        // Waits 0.7 seconds, then reveals each side pot in the panel and transform with the same
        // PotNo index (the caller sorts the list by PotNo). After another 0.3 seconds the total
        // appears as "Pot :" followed by the value.
        yield return new WaitForSeconds(0.7f);
        foreach (ModelGeneric.SidePot item in potListData.SidePotList)
        {
            Debug.Log(string.Format("Showing Pot Value is ::pot number:{0}::pot value:{1}", item.PotNo, item.PotVal).Colored(Colors.red));
            StartCoroutine(AnimationGame.Instance.EnableSidePot(viewTable.goPotPanelList[item.PotNo], viewTable.TransformPotPanel[item.PotNo], item.PotVal.ToString()));
        }
        yield return new WaitForSeconds(0.3f);
        viewTable.TxtTotalPotValue.gameObject.SetActive(true);
        viewTable.TxtTotalPotValue.text = "Pot :" + potListData.TotalPotVal;
    }

    /// <summary>
    /// Return chips on full pot or some amount from visible pot like button action. Animation for return chips
    /// </summary>
    /// <param name="returnDataList"></param>
    public void ReturnAmount(List<ModelTeenPattiTable.ReturnDataModel> returnDataList)
    {
        // Each listed seat gets its returned chips and updated score through the return animation.
        // Afterwards the main pot panel is hidden and reset to "0", the value that SendPlayerChaal
        // later adds to.
        foreach (ModelTeenPattiTable.ReturnDataModel item in returnDataList)
        {
            var player = GetPlayerController_GlobalPostion(item.Pos);
            player.HideTimer();
            StartCoroutine(AnimationGame.Instance.ReturnChipsAnimation(player, item.ReturnScore, item.UpdatedScore, AnimSpeed));
        }
        ViewTable.Instance.goPotPanelList[0].SetActive(false);
        ViewTable.Instance.goPotPanelList[0].GetComponent<PotPanelHandler>().SetPotValue("0");
    }

    /// <summary>
    /// Builds a share message with the table name, limits and verification code and hands it to
    /// NativeShare. A false status shows a toast.
    /// </summary>
    public void ShareOTPAuthorizedToBuyInTable()
    {
        string subject = "Share Authorized to buy in table info ";
        string body = "Authorized to buy in table info " + "\n" + $"Table Name : {tableInfo.TableName}, \nBoot : {tableInfo.BootAmount}, \nMax Blind : {tableInfo.MaxBlind}, \nMax Chaal : {tableInfo.MaxChaal}, \nMax Pot : {tableInfo.MaxPot}, \nVerification Code Is : {tableInfo.VerificationCode} \n {"https://play.google.com/store/apps/details?id=com.example.cardtable&hl=en"}";

        viewTable.BtnShareOTP.GetComponent<NativeShare>().Share((bool status) =>
        {
            if (!status)
            {
                MessageToast.instance.ShowMessage("Sharing operation is working in the background");
            }
        }, subject, body);
    }

    /// <summary>
    /// The GET_REALTIME reply passes its first record to RealTimeDataHandler.SetTimer and ignores
    /// an empty list.
    /// </summary>
    public void GetRealTime()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.ClubId, tableInfo.ClubId);
        data.Add(PhotonFields.TableId, tableInfo.TableId);
        Debug.Log($"{this.GetType().Name}".Colored(Colors.darkblue) + string.Format("Request RPC:::GET_REALTIME:[{0}]::data", WebRpc.GET_REALTIME).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.GET_REALTIME, data);
    }

    /// <summary>
    /// The reply stores the new flag and verification code in tableInfo and re-broadcasts the first
    /// record as an UPDATE_AUTHORIZED_TO_BUY_IN room event.
    /// </summary>
    public void UpdateAuthorizedToBuyIn(bool IsEnable = false)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.ClubId, tableInfo.ClubId);
        data.Add(PhotonFields.TableId, tableInfo.TableId);
        data.Add("AuthorizationToBuyIn", IsEnable.ToString());
        Debug.Log($"{this.GetType().Name}".Colored(Colors.darkblue) + string.Format("Request RPC:::UPDATE_AUTHORIZED_TO_BUY_IN:[{0}]::data", WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN, data);
    }

    /// <summary>
    /// A message of type "Wait" stays up until a later GAME_START_TIMER or a seating of the local
    /// user hides it. Every other type hides itself after three seconds.
    /// </summary>
    private IEnumerator ShowToast(ModelTeenPattiTable.MsgModel msgData)
    {
        viewTable.ShowToastMessage(msgData.Msg);
        if (msgData.MsgType == "Wait")
        {
            //stop animation when no loading happend when disconnection
        }
        else
        {
            yield return new WaitForSeconds(3f);
            viewTable.HideToastMessage();
        }
    }


    /// <summary>
    /// The value is multiplied by 60 before sending; for example, 1.5 becomes "90". The same number
    /// is stored through a web RPC and announced to the room as an EXTEND_TABLE_DURATION event.
    /// </summary>
    public void SetExtendDuration(float extendValue)
    {
        var minutes = extendValue * 60;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.ClubID, tableInfo.ClubId);
        data.Add(PhotonFields.TABLEID, tableInfo.TableId);
        data.Add(PhotonFields.TimeLine, minutes.ToString());
        Debug.Log(string.Format("Request RPC:::EXTEND_TABLE_DURATION:[{0}]::data", WebRpc.EXTEND_TABLE_DURATION).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.EXTEND_TABLE_DURATION, data);

        Dictionary<string, string> eventData = new Dictionary<string, string>();
        eventData.Add(PhotonFields.Minute, minutes.ToString());
        Debug.Log(string.Format("Raise Event:::HandleCallTime:[{0}]::data", PhotonEventCodes.EXTEND_TABLE_DURATION).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(eventData));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.EXTEND_TABLE_DURATION, PhotonEventCodes.EXTEND_TABLE_DURATION, eventData);
    }

    /// <summary>
    /// Counts down one unit per second, showing the remaining value in the wait message. For
    /// example, 3 shows 3, 2 and 1 and then hides the message, while 2.5 shows 2.5, 1.5 and 0.5.
    /// </summary>
    IEnumerator NextGameWaitTime(float NextGameStartTime)
    {
        while (NextGameStartTime > 0f)
        {
            viewTable.ShowWaitMessage("Next game start shortly, Please wait..." + NextGameStartTime);
            yield return new WaitForSeconds(1f);
            NextGameStartTime--;
        }
        viewTable.HideWaitMessage();
    }

    /// <summary>
    /// The call-time button and the watch belong to different states. The first argument controls
    /// the button, and the second controls both the watch icon and its countdown text.
    /// </summary>
    void CallTimeIconHandler(bool btnVisible, bool watchVisible)
    {
        Debug.Log("CallTimeIconHandler btnVisible : " + btnVisible + " , watchVisible : " + watchVisible);
        viewTable.BtnCallTime.gameObject.SetActive(btnVisible);
        viewTable.WatchIcon.gameObject.SetActive(watchVisible);
        viewTable.TextCallTimer.gameObject.SetActive(watchVisible);
    }

    /// <summary>
    /// Only a seated user can start call time. The server answers with CALL_TIME_RESPONSE, which
    /// starts the countdowns.
    /// </summary>
    public void StartCallTime()
    {
        var player = GetMePlayerController();
        if (player != null)
        {

            ModelGeneric.PlayerTableCallTime data = new ModelGeneric.PlayerTableCallTime();
            data.UserId = player.UserId.ToString();
            data.Pos = player.Position;
            Debug.Log(string.Format("Raise Event:::HandleCallTime:[{0}]::data", PhotonEventCodes.HandleCallTime).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
            PhotonManager.Instance.RaiseEvent(PhotonEvent.HandleCallTime, PhotonEventCodes.HandleCallTime, data);
        }
    }

    /// <summary>
    /// CallTime is parsed as seconds. On the local user's client the watch shows an hh:mm:ss
    /// countdown updated each second; for example, 3725 shows "01:02:05". At zero the text reads
    /// "00:00:00", stand-up is disabled and exit is re-enabled. Other clients pass the table's
    /// total CallTime and the remaining seconds to that seat's ShowCallTime.
    /// </summary>
    IEnumerator HandleCallTime(ModelGeneric.CallTimeModel data)
    {
        Debug.Log("HandleCallTime::::::\n" + JsonWriter.Serialize(data));
        var player = GetPlayerController_GlobalPostion(data.Pos);

        //calculate time
        double totalSeconds = double.Parse(data.CallTime);
        TimeSpan timespan = new TimeSpan();
        if (player.UserId == Preference.GetUserId())
        {
            CallTimeIconHandler(false, true);
            while (totalSeconds > 0)
            {
                timespan = TimeSpan.FromSeconds(totalSeconds);
                string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);

                //set hand for timer
                viewTable.TextCallTimer.text = timeText;
                yield return new WaitForSeconds(1f);
                totalSeconds--;
            }
            if (totalSeconds <= 0)
            {
                viewTable.TextCallTimer.text = "00:00:00";
            }
            // IsActiveStandUpButton also disables exit, so exit has to be re-enabled after it, in
            // this order.
            IsActiveStandUpButton(false);
            viewTable.ButtonExit.interactable = true;

        }
        else
        {
            //Update text for player
            if (totalSeconds > 0)
            {
                player.ShowCallTime(float.Parse(tableInfo.CallTime), float.Parse(totalSeconds.ToString()));
            }
        }
    }

    /// <summary>
    /// Requests the club member list using the club id saved in the lobby, not tableInfo.ClubId.
    /// The GET_MEMBER_IN_CLUB reply branch handles the answer.
    /// </summary>
    public void GetTimeBank()
    {
        Debug.Log("GetTimeBank:::::::".Colored(Colors.blue));
        Dictionary<string, string> GetClubMemberList = new Dictionary<string, string>();
        GetClubMemberList.Add(PhotonFields.ClubID, ControllerLobby.SelectedClubId);
        GetClubMemberList.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        Debug.Log(string.Format("Request RPC:::WebRpc.GET_MEMBER_IN_CLUB:[{0}]::data", WebRpc.GET_MEMBER_IN_CLUB).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(GetClubMemberList));
        PhotonManager.Instance.WebRPC(WebRpc.GET_MEMBER_IN_CLUB, GetClubMemberList);
    }

    /// <summary>
    /// Raises KICK_PLAYER naming the target user and the local user as the sender. No reply is
    /// handled in this class.
    /// </summary>
    public void KickPlayer(string UserId)
    {
        Dictionary<string, string> KickPlayer = new Dictionary<string, string>();
        KickPlayer.Add(PhotonFields.UserId, UserId);
        KickPlayer.Add(PhotonFields.FromUserID, Preference.GetUserProfile().UserId.ToString());
        Debug.Log(string.Format("PhotonEvent.KICK_PLAYER:[{0}]::data", PhotonEventCodes.KICK_PLAYER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(KickPlayer));
        PhotonManager.Instance.RaiseEvent(PhotonEvent.KICK_PLAYER, PhotonEventCodes.KICK_PLAYER, KickPlayer);
    }
    #endregion

    public delegate void DelegateClubTopUp(ModelTeenPattiTable.MakeTopUpResponse response);
    public event DelegateClubTopUp EventClubTopUp = null;

    #region PHOTON ENGINE

    /// <summary>
    /// Every case casts content to string and deserializes it with JsonFx. The GAME_START_TIMER
    /// case reads content.ToString() as a float instead.
    /// </summary>
    public void OnPhotonEventResponce(byte eventcode, object content, int senderid)
    {
        switch (eventcode)
        {
            case PhotonEventCodes.TABLE_INFO:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.TABLE_INFO:::[{0}]:::data\n", PhotonEventCodes.TABLE_INFO).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // The raw table info is saved to Preference before the layout is rebuilt, so later
                // Preference.GetTableInfo calls see the newest settings.
                Preference.SetTableInfo((string)content);

                ModelGeneric.TableInfoModel tableInfo_ = JsonReader.Deserialize<ModelGeneric.TableInfoModel>((string)content);
                SetTableStructure(tableInfo_);
                break;
            case PhotonEventCodes.SET_PLAYERS_POSITION:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SET_PLAYERS_POSITION:::[{0}]:::data\n", PhotonEventCodes.SET_PLAYERS_POSITION).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.PlayerPositionModel> playerPositions = JsonReader.Deserialize<List<ModelTeenPattiTable.PlayerPositionModel>>((string)content);
                // Positions are sorted by Pos first because InitialPositionSettingUP matches them
                // against the seats in ascending order.
                InitialPositionSettingUP(playerPositions.OrderBy(x => x.Pos).ToList());
                break;
            case PhotonEventCodes.PLACE_PLAYER_ON_POSITION:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.PLACE_PLAYER_ON_POSITION:::[{0}]:::data\n", PhotonEventCodes.PLACE_PLAYER_ON_POSITION).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // Every seat is reset before the snapshot is applied, so seats missing from the
                // new list end up empty.
                foreach (ControllerPlayer item in GetGamePlayerList())
                {
                    item.ResetMe();
                }
                List<ModelGeneric.PlayerInfoData> playerInfoDataList = JsonReader.Deserialize<List<ModelGeneric.PlayerInfoData>>((string)content);
                SetPlayerData(playerInfoDataList);
                break;
            case PhotonEventCodes.SET_NEW_PLAYER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SET_NEW_PLAYER:::[{0}]:::data\n", PhotonEventCodes.SET_NEW_PLAYER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                ModelGeneric.PlayerInfoData newPlayerInfo = JsonReader.Deserialize<ModelGeneric.PlayerInfoData>((string)content);
                SetNewPlayerInfo(newPlayerInfo);
                break;
            case PhotonEventCodes.INITIAL_BOOT_AMOUNT:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.INITIAL_BOOT_AMOUNT:::[{0}]:::data\n", PhotonEventCodes.INITIAL_BOOT_AMOUNT).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.InitialBootDeduction> initialBootDeductionList = JsonReader.Deserialize<List<ModelTeenPattiTable.InitialBootDeduction>>((string)content);
                BootDetection(initialBootDeductionList);
                break;
            case PhotonEventCodes.RESPO_STAND_UP_PLAYER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPO_STAND_UP_PLAYER:::[{0}]:::data\n", PhotonEventCodes.RESPO_STAND_UP_PLAYER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var playerStatusInfo = JsonReader.Deserialize<ModelTeenPattiTable.PlayerStandUpInfoModel>((string)content);

                // The vacated seat is reset. If it was the local user, stand-up and call time are
                // turned off and every empty seat, the user's own included, offers take-seat. A
                // spectator instead sees only the vacated seat offer take-seat. When exactly one
                // joined player remains, call time is switched off for the first active seat.
                foreach (ControllerPlayer item in GetGamePlayerList())
                {
                    if (playerStatusInfo.UserId == item.UserId)
                    {
                        item.ResetMe();
                        Debug.Log(VisitorPlayer.PlayerName + " Visitor player");
                    }

                }
                if (playerStatusInfo.UserId == Preference.GetUserId())
                {
                    IsActiveStandUpButton(false);
                    CallTimeIconHandler(false, false);
                    viewTable.OnStandup();
                    foreach (var item in GetGamePlayerList())
                    {
                        if (!item.IsPlayer || playerStatusInfo.UserId == item.UserId)
                        {
                            item.EnableTakeSeat();
                        }
                    }
                }

                if (GetPlayerController_UserId(UserProfile.UserId) == null)
                {
                    GetPlayerController_GlobalPostion(playerStatusInfo.Pos).EnableTakeSeat();
                }
                if (GetGameJoinedPlayers().Count == 1)
                {
                    Debug.Log("DisableCallTime".Colored(Colors.red));
                    DisableCallTime(GetActivePlayerList().FirstOrDefault());
                }

                break;
            case PhotonEventCodes.FLASH_MESSAGE:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.FLASH_MESSAGE:::[{0}]:::data\n", PhotonEventCodes.FLASH_MESSAGE).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var msg = JsonReader.Deserialize<ModelTeenPattiTable.MsgModel>((string)content);
                // Messages of type "Toast" use the short toast. Any other type uses the table
                // toast coroutine, and a previous one is stopped first so its delayed hide cannot
                // clear the new text.
                if (msg.MsgType == "Toast")
                {
                    MessageToast.instance.ShowMessage(msg.Msg);
                }
                else
                {
                    if (FlashMessage != null)
                    {
                        StopCoroutine(FlashMessage);
                    }
                    FlashMessage = StartCoroutine(ShowToast(msg));
                }
                break;
            case PhotonEventCodes.GAME_START_TIMER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.GAME_START_TIMER:::[{0}]:::data\n", PhotonEventCodes.GAME_START_TIMER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                viewTable.HideToastMessage();
                // The content is the number of seconds until the next game.
                StartCoroutine(NextGameWaitTime(float.Parse(content.ToString())));
                break;

            //Start the Game
            case PhotonEventCodes.ASSIGN_DEALER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.ASSIGN_DEALER:::[{0}]:::data\n", PhotonEventCodes.ASSIGN_DEALER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                ModelTeenPattiTable.AssignDealer dealer = JsonReader.Deserialize<ModelTeenPattiTable.AssignDealer>((string)content);
                // A dealer assignment means the hand has started, so the start button and the
                // start-waiting message are no longer needed.
                viewTable.BtnTableStart.gameObject.SetActive(false);
                viewTable.MessageForStartTable.SetActive(false);
                if (dealer != null)
                {
                    SetDealerToPlayer(dealer);
                }
                break;

            case PhotonEventCodes.CARD_DISTRIBUTION:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.CARD_DISTRIBUTION:::[{0}]:::data\n", PhotonEventCodes.CARD_DISTRIBUTION).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.PlayersChaalCards> assignCards = JsonReader.Deserialize<List<ModelTeenPattiTable.PlayersChaalCards>>((string)content);
                AssignCardsToPlayer(assignCards);
                break;

            case PhotonEventCodes.PLAYER_TURN:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.PLAYER_TURN:::[{0}]:::data\n", PhotonEventCodes.PLAYER_TURN).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                ModelTeenPattiTable.TurnData playerTurn = JsonReader.Deserialize<ModelTeenPattiTable.TurnData>((string)content);
                AssignPlayerTurn(playerTurn); //all turn on and off based on user condition all
                break;

            //POST TOPUP MONEY 
            case PhotonEventCodes.TOP_UP:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.TOP_UP:::[{0}]:::data\n", PhotonEventCodes.TOP_UP).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                ModelTeenPattiTable.TopUpParams topUpDetails = JsonReader.Deserialize<ModelTeenPattiTable.TopUpParams>((string)content);
                // The top-up popup opens only when result is true. The false argument and the 0
                // mark it as a plain top-up rather than the timed buy-in opened by AUTO_TOPUP.
                if (topUpDetails.result)
                {
                    ViewTable.Instance.TopUpPopUP.GetComponent<TopUp>().Init((int)tableInfo.MinBuyIn, (int)tableInfo.MaxBuyIn, topUpDetails.AvaibleBal, topUpDetails.Score,false, 0, "Top Up");
                }
                break;
            case PhotonEventCodes.TOP_UP_RESPONCE:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.TOP_UP:::[{0}]:::data\n", PhotonEventCodes.TOP_UP_RESPONCE).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var response = JsonReader.Deserialize<ModelTeenPattiTable.MakeTopUpResponse>((string)content);
                // On success the target user's seat score becomes the returned chips, parsed as an
                // int, so that user must still be seated. On failure only the targeted user sees
                // the toast.
                if(response.result)
                {
                    Debug.Log("makeTopUpResponse : " + response.chips);
                    var clubmember = GetPlayerController_UserId(response.userId);
                    clubmember.SetScore = int.Parse(response.chips);
                }else if (Preference.GetUserId() == response.userId)
                {
                    MessageToast.instance.ShowMessage("Unable to top Up try later");
                }    
                break;
            case PhotonEventCodes.RESPONSE_LEAVE_PLAYER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPONSE_LEAVE_PLAYER:::[{0}]:::data\n", PhotonEventCodes.RESPONSE_LEAVE_PLAYER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var leaveInfo = JsonReader.Deserialize<ModelTeenPattiTable.PlayerStandUpInfoModel>((string)content);
                // If the leaver is the local user, FlagExit is set and the room is left, and
                // RoomLeft then loads the lobby scene; this happens whether or not the user held a
                // seat. For another user, a spectator sees the freed seat offer take-seat, while a
                // seated user sees it reset. As with stand-up, call time turns off when one joined
                // player remains.
                ControllerPlayer Leaveplayer = GetPlayerController_UserId(leaveInfo.UserId);
                if (Leaveplayer != null)
                {
                    if (UserProfile.UserId == leaveInfo.UserId)
                    {
                        FlagExit = true;
                        HideWaitingOption();
                        PhotonNetwork.LeaveRoom(true);
                    }
                    else
                    {
                        if (GetPlayerController_UserId(UserProfile.UserId) == null)
                        {
                            Leaveplayer.EnableTakeSeat();
                        }
                        else
                        {
                            Leaveplayer.ResetMe();
                        }
                    }
                }
                else
                {
                    if (UserProfile.UserId == leaveInfo.UserId)
                    {
                        FlagExit = true;
                        PhotonNetwork.LeaveRoom(true);
                    }
                }
                if (GetGameJoinedPlayers().Count == 1)
                {
                    Debug.Log("DisableCallTime".Colored(Colors.red));
                    DisableCallTime(GetActivePlayerList().FirstOrDefault());
                }
                break;
            case PhotonEventCodes.RESPONSE_CARD_SEEN:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPONSE_CARD_SEEN:::[{0}]:::data\n", PhotonEventCodes.RESPONSE_CARD_SEEN).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // The card-seen confirmation reveals the local cards and notifies the other
                // clients. If the payload holds a TurnData, the turn passes on from it.
                ShowMyCards(false);
                ModelTeenPattiTable.TurnData nextPlayerTurn = JsonReader.Deserialize<ModelTeenPattiTable.TurnData>((string)content);
                if (nextPlayerTurn != null)
                {
                    AssignPlayerTurn(nextPlayerTurn); //my turn stop
                }
                break;

            case PhotonEventCodes.BOT_CARD_SEEN:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.BOT_CARD_SEEN:::[{0}]:::data\n", PhotonEventCodes.BOT_CARD_SEEN).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var cardSeen = JsonReader.Deserialize<ModelTeenPattiTable.PlayerPosModel>((string)content);
                // A bot looking at its cards only marks the seat. BotCardSeen takes the path that
                // does not show the card-seen button.
                BotCardSeen(cardSeen.Pos);
                break;

            case PhotonEventCodes.RESPONSE_PLAYER_CHAAL:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPONSE_PLAYER_CHAAL:::[{0}]:::data\n", PhotonEventCodes.RESPONSE_PLAYER_CHAAL).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var otherPlayerChal = JsonReader.Deserialize<ModelTeenPattiTable.ResponsePlayerChal>((string)content);
                HandlePlayerChal(otherPlayerChal);
                break;

            case PhotonEventCodes.RESPONSE_REALTIME_STATICS:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPONSE_REALTIME_STATICS:::[{0}]:::data\n", PhotonEventCodes.RESPONSE_REALTIME_STATICS).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var realTimeData = JsonReader.Deserialize<ModelTeenPattiTable.RealTimeModel>((string)content);
                HandleRealTimePlayer(realTimeData);
                break;

            case PhotonEventCodes.RETURN_CHIPS:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RETURN_CHIPS:::[{0}]:::data\n", PhotonEventCodes.RETURN_CHIPS).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var returnDataList = JsonReader.Deserialize<List<ModelTeenPattiTable.ReturnDataModel>>((string)content);
                ReturnAmount(returnDataList);
                break;

            case PhotonEventCodes.SHOW_GAME_SIDE_POT:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SHOW_GAME_SIDE_POT:::[{0}]:::data\n", PhotonEventCodes.SHOW_GAME_SIDE_POT).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));

                var sidePotList = JsonReader.Deserialize<ModelGeneric.GamePot>((string)content);
                // Side pots are sorted by PotNo so that ShowSidePot reveals them in panel order.
                sidePotList.SidePotList.Sort((ModelGeneric.SidePot x, ModelGeneric.SidePot y) => x.PotNo.CompareTo(y.PotNo));
                StartCoroutine(ShowSidePot(sidePotList));
                break;

            case PhotonEventCodes.FINAL_CARD_SHOW:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.FINAL_CARD_SHOW:::[{0}]:::data\n", PhotonEventCodes.FINAL_CARD_SHOW).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.PlayerPosModel> playerPosList = new List<ModelTeenPattiTable.PlayerPosModel>();
                playerPosList = JsonReader.Deserialize<List<ModelTeenPattiTable.PlayerPosModel>>((string)content);
                ShowFinalCard(playerPosList);

                break;

            case PhotonEventCodes.GAME_WINNER:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.GAME_WINNER:::[{0}]:::data\n", PhotonEventCodes.GAME_WINNER).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var winnerData = JsonReader.Deserialize<List<ModelTeenPattiTable.Winner>>((string)content);
                DeclareWinner(winnerData);
                break;

            case PhotonEventCodes.RESPONCE_GOT_SIDESHOW:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.GOT_SIDE_SHOW:::[{0}]:::data\n", PhotonEventCodes.RESPONCE_GOT_SIDESHOW).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var gotSideShow = JsonReader.Deserialize<ModelTeenPattiTable.SideShowAction>((string)content);
                SideShowRequest(gotSideShow);
                break;

            case PhotonEventCodes.FINISH_GAME:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.FINISH_GAME:::[{0}]:::data\n", PhotonEventCodes.FINISH_GAME).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.FinishModel> playerPropReset = new List<ModelTeenPattiTable.FinishModel>();
                playerPropReset = JsonReader.Deserialize<List<ModelTeenPattiTable.FinishModel>>((string)content);
                // The end-of-hand reset also clears the wait message shown by NextGameWaitTime.
                SetPlayerPropertiesOnGameStart(playerPropReset);
                viewTable.HideWaitMessage();
                break;
            case PhotonEventCodes.UPDATE_PLAYER_STATUS:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.UPDATE_PLAYER_STATUS:::[{0}]:::data\n", PhotonEventCodes.UPDATE_PLAYER_STATUS).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                List<ModelTeenPattiTable.FinishModel> players = new List<ModelTeenPattiTable.FinishModel>();
                players = JsonReader.Deserialize<List<ModelTeenPattiTable.FinishModel>>((string)content);
                // Each state update must name an existing seat, since the state is set without a
                // null check.
                foreach (ModelTeenPattiTable.FinishModel playerState in players)
                {
                    var player = GetPlayerController_GlobalPostion(playerState.Pos);
                    player.SetState = playerState.PState;
                }
                break;
            case PhotonEventCodes.SEND_EMOJI_REQUEST:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SEND_EMOJI_REQUEST:::[{0}]:::data\n", PhotonEventCodes.SEND_EMOJI_REQUEST).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var emojiResponse = JsonReader.Deserialize<ModelGeneric.EmojiDataResponse>((string)content);
                // A null payload shows a generic error toast. A refused emoji shows the server's
                // message only when there is one.
                if (emojiResponse != null)
                {
                    if (emojiResponse.Result)
                    {
                        RpcShowEmoji(emojiResponse.SenderId, emojiResponse.ReceiverId, emojiResponse.EmojiNumber);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(emojiResponse.Msg))
                        {
                            MessageToast.instance.ShowMessage(emojiResponse.Msg);
                        }
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later.");
                }
                break;

            //Time cost and addition

            case PhotonEventCodes.USE_TIME_BANK:
                // Time-bank events are logged here and nothing else.
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.USE_TIME_BANK:::[{0}]:::data\n", PhotonEventCodes.USE_TIME_BANK).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));

                break;

            case PhotonEventCodes.ENABLE_CALL_TIME:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.ENABLE_CALL_TIME:::[{0}]:::data\n", PhotonEventCodes.ENABLE_CALL_TIME).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // The call-time button appears and stand-up/exit lock only when no countdown is
                // already showing. While the watch is visible, the event is ignored.
                if (!viewTable.WatchIcon.gameObject.activeSelf)
                {
                    viewTable.BtnCallTime.gameObject.SetActive(true);
                    IsActiveStandUpButton(false);
                }
                break;

            case PhotonEventCodes.DISABLE_CALL_TIME:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.DISABLE_CALL_TIME:::[{0}]:::data\n", PhotonEventCodes.DISABLE_CALL_TIME).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // The reverse of ENABLE_CALL_TIME, skipped in the same way while a countdown is
                // running.
                if (!viewTable.WatchIcon.gameObject.activeSelf)
                {
                    viewTable.BtnCallTime.gameObject.SetActive(false);
                    IsActiveStandUpButton(true);
                }
                break;
            case PhotonEventCodes.TABLE_DISBANDED_NOTIFICATION:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.TABLE_DISBANDED_NOTIFICATION:::[{0}]:::data\n", PhotonEventCodes.USE_TIME_BANK).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // With statistics to show, leaving waits for the dialog callback; an empty list
                // leaves at once.
                List<ModelGeneric.GameStatsModel> statsList = JsonReader.Deserialize<List<ModelGeneric.GameStatsModel>>((string)content);
                if (statsList.Count > 0)
                {
                    GameStateDialog.SetData(statsList, () =>
                    {
                        LeaveTable();
                    });
                }
                else
                {
                    LeaveTable();
                }
                break;

            case PhotonEventCodes.GET_AUTHORIZED_TO_BUY_IN:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.GET_AUTHORIZED_TO_BUY_IN:::[{0}]:::data\n", PhotonEventCodes.GET_AUTHORIZED_TO_BUY_IN).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var Authorization = JsonReader.Deserialize<ModelGeneric.AuthorizedToBuyInMobel>((string)content);
                // Updates the stored flag and code, then re-evaluates whether the share button
                // should be shown.
                if (Authorization != null)
                {
                    tableInfo.AuthorizationToBuyIn = Authorization.IsEnable;
                    tableInfo.VerificationCode = Authorization.VerificationCode;
                    SetAuthorizedToBuyInSign();
                }
                break;

            case PhotonEventCodes.AUTO_TOPUP:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.AUTO_TOPUP:::[{0}]:::data\n", PhotonEventCodes.AUTO_TOPUP).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                // The local seat is set to inactive before the payload is read, so this event
                // assumes the user is seated. The buy-in popup passes true and the server's Time,
                // unlike the plain TOP_UP popup.
                var me = GetMePlayerController();
                me.SetState = Constant.PLAYERSTATE_INACTIVE;
                ModelTeenPattiTable.TopUpParams topupParams = JsonReader.Deserialize<ModelTeenPattiTable.TopUpParams>((string)content);
                if (topupParams.result)
                {
                    viewTable.TopUpPopUP.SetActive(true);
                    viewTable.TopUpPopUP.GetComponent<TopUp>().Init((int)tableInfo.MinBuyIn, (int)tableInfo.MaxBuyIn, topupParams.AvaibleBal, topupParams.Score, true, topupParams.Time, "Buy-In");
                }
                break;

            case PhotonEventCodes.TAKE_DELAY_RESPONSE:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.TAKE_DELAY_RESPONSE:::[{0}]:::data\n", PhotonEventCodes.TAKE_DELAY_RESPONSE).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));

                var takeDelayData = JsonReader.Deserialize<ModelTeenPattiTable.TakeDelayResponceModel>((string)content);

                // A granted delay marks the seat with IsDelay true, which keeps its chip pot
                // untouched, and restarts its turn timer from the full action time on every
                // client. For the local user the turn controls reopen and the delay panel
                // refreshes, hiding itself once the maximum is reached. A refusal shows the server
                // message.
                if (takeDelayData != null)
                {
                    if (takeDelayData.Status)
                    {
                        var player = GetPlayerController_GlobalPostion(takeDelayData.Pos);

                        if (player != null)
                        {
                            StatusEnabled(takeDelayData.Pos, Constant.DELAY, Constant.DELAY, "0", IsDelay: true);

                            IsTimerStart = false;
                            if (player.UserId == UserProfile.UserId)
                            {
                                SoundManager.instance.PlayTurnActionSound();
                                viewTable.TurnComponents.SetActive(true);
                                SetDelayPanel();
                            }

                            player.HideTimer();
                            player.ShowTimer(tableInfo.ActionTime, 0);
                        }
                    }
                    else
                    {
                        MessageToast.instance.ShowMessage(takeDelayData.Msg);
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server responce as null !");
                }
                break;


            case PhotonEventCodes.CALL_TIME_RESPONSE:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.CALL_TIME_RESPONSE:::[{0}]:::data\n", PhotonEventCodes.CALL_TIME_RESPONSE).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var data = JsonReader.Deserialize<List<ModelGeneric.CallTimeModel>>((string)content);

                // Other players' countdowns each get their own coroutine. The local user's
                // countdown replaces any running one through CalltimeCouritine, so only one local
                // timer exists at a time.
                if (data.Count > 0)
                {
                    foreach (ModelGeneric.CallTimeModel item in data)
                    {
                        var player = GetPlayerController_GlobalPostion(item.Pos);
                        if (player != null)
                        {
                            if (player.UserId != Preference.GetUserId()) { StartCoroutine(HandleCallTime(item)); continue; }
                            if (CalltimeCouritine != null)
                            {
                                StopCoroutine(CalltimeCouritine);
                            }
                            CalltimeCouritine = StartCoroutine(HandleCallTime(item));
                        }
                    }
                }
                break;

            case PhotonEventCodes.RESPONSE_SIDESHOW:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.RESPONSE_SIDE_SHOW:::[{0}]:::data\n", PhotonEventCodes.RESPONCE_SIDESHOW).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var sideShowResult = JsonReader.Deserialize<ModelTeenPattiTable.MsgModel>((string)content);
                if (sideShowResult != null)
                {
                    // A newer side-show result stops the previous message coroutine, so its
                    // delayed hide cannot cut the new one short.
                    if(sideshowresponse != null)
                    StopCoroutine(sideshowresponse);
                    sideshowresponse = StartCoroutine(SideShowResponse(sideShowResult.Msg));
                }
                break;
            case PhotonEventCodes.SHOW_WAITING_LIST_STATUS:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SHOW_WAITING_LIST_STATUS:::[{0}]:::data\n", PhotonEventCodes.SHOW_WAITING_LIST_STATUS).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var waitingListData = JsonReader.Deserialize<ModelGeneric.JoinWaitingModel>((string)content);
                // Accepting the waiting-list dialog raises JOIN_WAITING_LIST with IsWaiting
                // "true", and declining raises it with "false". A null payload opens nothing.
                if(waitingListData != null)
                JoinWaitingListDialog.Show(waitingListData,()=> {
                    //call join waiting list
                    Dictionary<string, string> UserIDPacket = new Dictionary<string, string>();
                    UserIDPacket.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
                    UserIDPacket.Add(PhotonFields.IsWaiting, "true");
                    Debug.Log(string.Format("PhotonEvent.JOIN_WAITING_LIST:[{0}]::data", PhotonEventCodes.JOIN_WAITING_LIST).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(UserIDPacket));
                    PhotonManager.Instance.RaiseEvent(PhotonEvent.JOIN_WAITING_LIST, PhotonEventCodes.JOIN_WAITING_LIST, UserIDPacket);

                }, () => 
                {
                    Dictionary<string, string> UserIDPacket = new Dictionary<string, string>();
                    UserIDPacket.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
                    UserIDPacket.Add(PhotonFields.IsWaiting, "false");
                    Debug.Log(string.Format("PhotonEvent.JOIN_WAITING_LIST:[{0}]::data", PhotonEventCodes.JOIN_WAITING_LIST).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(UserIDPacket));
                    PhotonManager.Instance.RaiseEvent(PhotonEvent.JOIN_WAITING_LIST, PhotonEventCodes.JOIN_WAITING_LIST, UserIDPacket);

                });
                break;

            case PhotonEventCodes.HIDE_WAITLING_LIST_OPTION:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.HIDE_WAITLING_LIST_OPTION:::[{0}]:::data\n", PhotonEventCodes.RESPONCE_SIDESHOW).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                HideWaitingOption();
                break;
            case PhotonEventCodes.SHOW_TAKE_SEAT_DIALOG:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SHOW_TAKE_SEAT_DIALOG:::[{0}]:::data\n", PhotonEventCodes.RESPONCE_SIDESHOW).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var takeSeatData = JsonReader.Deserialize<ModelGeneric.TakeSeatInfoModel>((string)content);
                // Accepting the take-seat offer goes through SitUpPlayer with the offered seat, so
                // the authorization and GPS checks still apply. Declining raises DECLINE_TAKE_SIT.
                if (takeSeatData != null)
                {
                    GameNotificationManager.Instance.TakeSitNotificationDialog.Show(takeSeatData, () => 
                    {
                        SitUpPlayer(takeSeatData.SeatPos);
                    }, () => 
                    {
                        Dictionary<string, string> UserIDPacket = new Dictionary<string, string>();
                        UserIDPacket.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
                        Debug.Log(string.Format("Raise Event:::DECLINE_TAKE_SIT:[{0}]::data", PhotonEventCodes.DECLINE_TAKE_SIT).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(UserIDPacket));
                        PhotonManager.Instance.RaiseEvent(PhotonEvent.DECLINE_TAKE_SIT, PhotonEventCodes.DECLINE_TAKE_SIT, UserIDPacket);
                    });
                }
                break;

            case PhotonEventCodes.SET_UPDATED_VIP_TYPE:
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce ::PhotonEvent.SET_UPDATED_VIP_TYPE:::[{0}]:::data\n", PhotonEventCodes.CALL_TIME_RESPONSE).Colored(Colors.green) + ((string.IsNullOrEmpty((string)content)) ? "Server Responce as Null Data!".Colored(Colors.red) : (string)content));
                var vipupdate = JsonReader.Deserialize<ModelGeneric.VipTypeModel>((string)content);
                // The VIP type is applied only to a seat found for the parsed user id.
                if (vipupdate != null)
                {
                    var user = GetPlayerController_UserId(Convert.ToInt64(vipupdate.UserId));
                    if (user != null)
                    {
                        user.SetVIPType = vipupdate.VipType;
                    }
                }
                break;

        }
    }
    /// <summary>
    /// Closes both the waiting-list dialog and the take-seat notification. It runs when the user is
    /// seated, is leaving, or the server asks.
    /// </summary>
    private void HideWaitingOption()
    {
        JoinWaitingListDialog.Hide();
        GameNotificationManager.Instance.TakeSitNotificationDialog.Hide();
    }
    /// <summary>
    /// Handle of the running SideShowResponse coroutine, used to stop it when a newer result
    /// arrives.
    /// </summary>
    private Coroutine sideshowresponse;
    /// <summary>
    /// Shows the side-show result in the next-round popup for two seconds, then hides the popup.
    /// </summary>
    public IEnumerator SideShowResponse(string msg)
    {
            viewTable.PopupForNextRound.SetActive(true);
            viewTable.PopupForNextRound.GetComponentInChildren<Text>().text = msg;
            yield return new WaitForSeconds(2f);
            viewTable.PopupForNextRound.SetActive(false);
    }
    /// <summary>
    /// Disable call time on less then two player
    /// </summary>
    public void DisableCallTime(ControllerPlayer player)
    {
        // Hides the call-time button, watch and countdown text, re-enables stand-up/exit, and
        // stops the local countdown if one was started. The seat argument may be null, in which
        // case no seat's call-time display is touched.
        viewTable.WatchIcon.gameObject.SetActive(false);
        viewTable.BtnCallTime.gameObject.SetActive(false);
        IsActiveStandUpButton(true);

        CallTimeIconHandler(false, false);
        if (CalltimeCouritine != null)
        {
            StopCoroutine(CalltimeCouritine);
        }
        if (player != null)
        {
            player.HideCallTime();
        }
    }

    /// <summary>
    /// PUN RPC target. The client that runs it asks the server to disband the table and raises
    /// DISBAND_TABLE with no payload. The web RPC reply fires HostPrivilegeResponseEvent with
    /// "TableDisband".
    /// </summary>
    [PunRPC]
    public void DisbandTable()
    {
        Debug.Log("Called DisbandTable");
        ModelGeneric.DisbandTable disbandTable = new ModelGeneric.DisbandTable();
        disbandTable.ClubID = tableInfo.ClubId;
        disbandTable.TableID = tableInfo.TableId;
        Debug.Log(string.Format("Request Rpc:::WebRpc.DISBAND_TABLE:[{0}]::data", WebRpc.DISBAND_TABLE).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(disbandTable));
        PhotonManager.Instance.WebRPC(WebRpc.DISBAND_TABLE, disbandTable);
        PhotonManager.Instance.RaiseEvent(PhotonEvent.DISBAND_TABLE, PhotonEventCodes.DISBAND_TABLE, null);
    }

    /// <summary>
    /// PUN RPC sent by ShowMyCards to the other clients. The IsOtherPlayer flag makes StatusEnabled
    /// show the card-seen button instead of the status image.
    /// </summary>
    [PunRPC]
    public void PlayerCardSee(int pos)
    {
        const string status = "Card Seen";
        StatusEnabled(pos, status, status, "0", IsOtherPlayer: true, IsDelay: false);
    }

    public delegate void HostPrivilegeResponse(string msg);
    /// <summary>
    /// Raised with "TableDisband" when the DISBAND_TABLE web RPC reply arrives.
    /// </summary>
    public event HostPrivilegeResponse HostPrivilegeResponseEvent = null;

    /// <summary>
    /// Callback of the most recent hand-history request; a newer request replaces it before the
    /// previous reply arrives.
    /// </summary>
    private Action<List<ModelGeneric.HandDetailModel>> OnGetHandHistory = null;

    /// <summary>
    /// PlayNow tables are identified by the Photon room name and all others by TableId. The
    /// GET_HAND_HISTORY reply passes the deserialized list to the stored callback.
    /// </summary>
    public void GetHandDetail(Action<List<ModelGeneric.HandDetailModel>> GetHandHistory)
    {
        OnGetHandHistory = GetHandHistory;
        Dictionary<string, string> HandDetail = new Dictionary<string, string>();
        HandDetail.Add(PhotonFields.UserId, Preference.GetUserProfile().UserId.ToString());
        HandDetail.Add(PhotonFields.ClubId, tableInfo.ClubId);
        if (tableInfo.LobbyName.ToLower().Contains("playnow"))
        {
            HandDetail.Add(PhotonFields.TableId, PhotonNetwork.room.name);
        }
        else
        {
            HandDetail.Add(PhotonFields.TableId, tableInfo.TableId);
        }

        Debug.Log(string.Format("Request Rpc:::WebRpc.GET_HAND_HISTORY:[{0}]::data", WebRpc.GET_HAND_HISTORY).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(HandDetail));
        PhotonManager.Instance.WebRPC(WebRpc.GET_HAND_HISTORY, HandDetail);
    }

    /// <summary>
    /// Callback of the most recent authorization check; SitUpPlayer sets it and the
    /// IS_AUTHORIZED_USER reply calls it with the first record's Status.
    /// </summary>
    private Action<bool> IsAuthorizedUser;
    public void GetIsOthorizedUser(Action<bool> _IsAuthorizedUser)
    {
        IsAuthorizedUser = _IsAuthorizedUser;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
        data.Add(PhotonFields.TableId, tableInfo.TableId.ToString());
        Debug.Log(string.Format("Request Rpc:::WebRpc.IS_AUTHORIZED_USER:[{0}]::data", WebRpc.IS_AUTHORIZED_USER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.IS_AUTHORIZED_USER, data);
    }

    /// <summary>
    /// Records the local user as authorized for this table after a correct verification code.
    /// </summary>
    public void SetIsOthorizedUser()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
        data.Add(PhotonFields.TableId, tableInfo.TableId.ToString());
        Debug.Log(string.Format("Request Rpc:::WebRpc.SET_AUTHORIZED_USER:[{0}]::data", WebRpc.SET_AUTHORIZED_USER).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(data));
        PhotonManager.Instance.WebRPC(WebRpc.SET_AUTHORIZED_USER, data);
    }

    /// <summary>
    /// Set by each GetUserProfile call. It decides whether the GET_PROFILE reply broadcasts a
    /// changed VIP type to the room.
    /// </summary>
    private bool IsPlayerUpdateRequare = false;
    /// <summary>
    /// The GET_PROFILE reply copies the server profile into the "profile" player property data and
    /// saves it to Preference.
    /// </summary>
    public void GetUserProfile(bool playerUpdateRequare = false)
    {
        IsPlayerUpdateRequare = playerUpdateRequare;
        ModelGeneric.UserProfileId _data = new ModelGeneric.UserProfileId();
        _data.UserId = Preference.GetUserProfile().UserId;
        Debug.Log(string.Format("Request RPC:::GET_PROFILE:[{0}]::data", WebRpc.GET_PROFILE).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(_data));
        PhotonManager.Instance.WebRPC(WebRpc.GET_PROFILE, _data);
    }

    /// <summary>
    /// Sends the shop request with a null payload. The reply hides the loading dialog and splits
    /// the items into Preference lists.
    /// </summary>
    public void GetShopItem()
    {
        Debug.Log(string.Format("Request RPC:::GET_SHOP_PLAN_LIST:[{0}]::data", WebRpc.SHOP).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(null));
        PhotonManager.Instance.WebRPC(WebRpc.SHOP, null);
    }

    /// <summary>
    /// The plan request always names "Android" as the platform, together with the running app
    /// version. The reply initializes store purchasing with the returned plans.
    /// </summary>
    private void GetDiamondsPlan()
    {
        string CurrentVersion = Application.version;
        string PlanFor = string.Empty;
        PlanFor = "Android";
        Dictionary<string, string> PlanForData = new Dictionary<string, string>();
        PlanForData.Add(CURRENT_VERSION, CurrentVersion);
        PlanForData.Add(PLAN_FORE, PlanFor);
        Debug.Log(string.Format("Request RPC:::GET_DIAMOND_PLAN_LIST:[{0}]::data", WebRpc.GET_DIAMOND_PLAN_LIST).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(PlanForData));
        PhotonManager.Instance.WebRPC(WebRpc.GET_DIAMOND_PLAN_LIST, PlanForData);
    }

    /// <summary>
    /// Raised with the club member list sorted by membertype when GET_MEMBER_IN_CLUB returns.
    /// </summary>
    public event ClubMemberdelegate ClubMembereventInGamePlay;

    /// <summary>
    /// Raised with the trade record list when TRADE_RECORD returns.
    /// </summary>
    public event TradeRecorddelegate TradeRecordevent;

    /// <summary>
    /// Raised with the first trade response, or with null when the list is empty.
    /// </summary>
    public event TradeResponseDelegate TradeResponseInGamePlayEvent;

    public delegate void ClubMemberdelegate(List<ModelGeneric.ClubMemberList> CML);
    public delegate void TradeRecorddelegate(List<ModelGeneric.TradeRecordList> TRL);
    public delegate void TradeResponseDelegate(ModelGeneric.TradeResponse TR);


    /// <summary>
    /// Same request as GetTimeBank plus the IsMember flag. A successful trade calls it with true to
    /// refresh the member list.
    /// </summary>
    public void GetMembersInClub(bool IsMember = false)
    {
        Dictionary<string, string> GetClubMemberList = new Dictionary<string, string>();
        GetClubMemberList.Add(PhotonFields.ClubID, ControllerLobby.SelectedClubId);
        GetClubMemberList.Add("UserID", Preference.GetUserProfile().UserId.ToString());
        GetClubMemberList.Add(PhotonFields.IsMember, (IsMember).ToString());
        Debug.Log(string.Format("Request Rpc:::WebRpc.GET_MEMBER_IN_CLUB:[{0}]::data", WebRpc.GET_MEMBER_IN_CLUB).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(GetClubMemberList));
        PhotonManager.Instance.WebRPC(WebRpc.GET_MEMBER_IN_CLUB, GetClubMemberList);
    }

    /// <summary>
    /// Parameter 0 holds a reply text whose JSON array ends at its last ']' and is followed by the
    /// method-name fields. The tail is wrapped in braces to read MethodNameModel, and responseJson
    /// is cut to the array. For example, a text ending in ]"MethodName":"X" yields
    /// {"MethodName":"X"}. Without any ']' the whole text becomes the tail and responseJson becomes
    /// empty. Names are compared case-insensitively.
    /// </summary>
    public void OnWebRpcResponse(OperationResponse response)
    {
        if (response != null)
        {
            string responseJson = (string)response.Parameters[(byte)0];
            Debug.Log("ResponseJson::::" + responseJson);
            ModelGeneric.MethodNameModel methodName = new ModelGeneric.MethodNameModel();
            string dataMethodName = "{" + responseJson.Substring(responseJson.LastIndexOf("]") + 1, responseJson.Length - responseJson.LastIndexOf("]") - 1) + "}";
            responseJson = responseJson.Substring(0, responseJson.LastIndexOf("]") + 1);
            methodName = JsonReader.Deserialize<ModelGeneric.MethodNameModel>(dataMethodName);

            if (methodName.MethodName.Equals(WebRpc.REQUEST_PROFLIE_DATA, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::REQUEST_PROFLIE_DATA:::[{0}]:::data\n", WebRpc.REQUEST_PROFLIE_DATA).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.PlayerProfileData> playerProfileList = JsonReader.Deserialize<List<ModelGeneric.PlayerProfileData>>(responseJson);
                // An empty profile list passes null to ProfileController and shows a toast.
                if (playerProfileList.Count > 0)
                {
                    ProfileController.instance.SetProfileData(playerProfileList[0]);
                }
                else
                {
                    ProfileController.instance.SetProfileData(null);
                    MessageToast.instance.ShowMessage("Server not responding! please try later.");
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.UPDATE_IS_TABLE_START, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::UPDATE_IS_TABLE_START:::[{0}]:::data\n", WebRpc.UPDATE_IS_TABLE_START).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                viewTable.BtnTableStart.gameObject.SetActive(false);
                // Marks the table as started locally, which SetTableStructure checks before
                // showing the start controls again.
                tableInfo.isTableStarted = true;
            }
            else if (methodName.MethodName.Equals(WebRpc.EXTEND_TABLE_DURATION, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::EXTEND_TABLE_DURATION:::[{0}]:::data\n", WebRpc.EXTEND_TABLE_DURATION).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                MessageToast.instance.ShowMessage("Table time extened successfully");
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_HAND_DETAIL, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::GET_HAND_DETAIL:::[{0}]:::data\n", WebRpc.GET_HAND_DETAIL).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.HandDetailModel> handDetailList = new List<ModelGeneric.HandDetailModel>();
                // Hand details are deserialized here and nothing is done with them.
                handDetailList = JsonReader.Deserialize<List<ModelGeneric.HandDetailModel>>(responseJson);
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_HAND_HISTORY, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::GET_HAND_HISTORY:::[{0}]:::data\n", WebRpc.GET_HAND_HISTORY).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.HandDetailModel> handHistoryList = new List<ModelGeneric.HandDetailModel>();
                handHistoryList = JsonReader.Deserialize<List<ModelGeneric.HandDetailModel>>(responseJson);
                // The hand history goes to whichever callback GetHandDetail stored most recently,
                // if any.
                if (OnGetHandHistory != null)
                {
                    OnGetHandHistory(handHistoryList);
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.DISBAND_TABLE, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::DISBAND_TABLE:::[{0}]:::data\n", WebRpc.DISBAND_TABLE).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                if (HostPrivilegeResponseEvent != null)
                {
                    HostPrivilegeResponseEvent("TableDisband");
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_REALTIME, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.GET_REALTIME:::[{0}]:::data\n", WebRpc.GET_REALTIME).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data Please Check responce!".Colored(Colors.red) : responseJson));
                var RealTimeData = JsonReader.Deserialize<List<ModelGeneric.ModelRealTime>>(responseJson);
                if (RealTimeData.Count > 0)
                {
                    RealTimeDataHandler.instance.SetTimer(RealTimeData[0]);
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN:::[{0}]:::data\n", WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data Please Check responce!".Colored(Colors.red) : responseJson));
                var response_ = JsonReader.Deserialize<List<ModelGeneric.AuthorizedToBuyInMobel>>(responseJson);
                // The first record updates tableInfo and is re-broadcast to the room. An empty
                // list changes nothing.
                if (response_.Count > 0)
                {
                    tableInfo.AuthorizationToBuyIn = response_[0].IsEnable;
                    tableInfo.VerificationCode = response_[0].VerificationCode;
                    //call photon raise event
                    PhotonManager.Instance.RaiseEvent(PhotonEvent.UPDATE_AUTHORIZED_TO_BUY_IN, PhotonEventCodes.UPDATE_AUTHORIZED_TO_BUY_IN, response_[0]);
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_MEMBER_IN_CLUB, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::GET_MEMBER_IN_CLUB:::[{0}]:::data\n", WebRpc.GET_MEMBER_IN_CLUB).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));

                List<ModelGeneric.ClubMemberList> CML = JsonReader.Deserialize<List<ModelGeneric.ClubMemberList>>(responseJson);

                // Subscribers get the members sorted by membertype. The local user's pendingchips
                // is then saved as club chips, stopping at the first match.
                if (ClubMembereventInGamePlay != null)
                {
                    ClubMembereventInGamePlay(CML.OrderBy(x => x.membertype).ToList());
                }
                for (int i = 0; i < CML.Count; i++)
                {
                    if (Preference.GetUserProfile().UserId == CML[i].UserID)
                    {
                        Preference.SetClubChips = CML[i].pendingchips.ToString();
                        break;
                    }
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.TRADE_RECORD, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.GET_TRADE_RECORD:::[{0}]:::data\n", WebRpc.TRADE_RECORD).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.TradeRecordList> TRL = JsonReader.Deserialize<List<ModelGeneric.TradeRecordList>>(responseJson);
                if (TradeRecordevent != null)
                {
                    TradeRecordevent(TRL);
                }
            }

            else if (methodName.MethodName.Equals(WebRpc.IN_APP_PURCHASE, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::IN_APP_PURCHASE:::[{0}]:::data\n", WebRpc.IN_APP_PURCHASE).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.ModelPurchaseDataResponse> data = JsonReader.Deserialize<List<ModelGeneric.ModelPurchaseDataResponse>>(responseJson);
                // The first record is read without a count check. Only the exact text "Success"
                // applies the new diamonds and chips, which are written both to the player's
                // "profile" custom property (read and written with JsonUtility) and to Preference.
                if (data[0].Msg == "Success")
                {
                    string userProfile = (string)PhotonNetwork.player.CustomProperties["profile"];
                    ModelGeneric.UserProfileModel profileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(userProfile);
                    profileData.Diamond = data[0].diamond;
                    profileData.Chips = data[0].Chips;

                    string ProfileData = JsonUtility.ToJson(profileData);
                    ExitGames.Client.Photon.Hashtable Profile = new ExitGames.Client.Photon.Hashtable();
                    Profile.Add("profile", ProfileData);
                    PhotonNetwork.player.SetCustomProperties(Profile);
                    Preference.SetUserProfile(profileData);
                }
             
            }
            else if (methodName.MethodName.Equals(WebRpc.PURCHASE_ITEM, StringComparison.OrdinalIgnoreCase))
            {
                // The purchase reply closes the tips panel and shows success without reading the
                // body.
                viewTable.FinancialTips.SetActive(false);
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::PURCHASE_ITEM:::[{0}]:::data\n", WebRpc.PURCHASE_ITEM).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                MessageToast.instance.ShowMessage("Your item is updated successfully !");
            }
            else if (methodName.MethodName.Equals(WebRpc.TRADE_REQUEST, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::TRADE_REQUEST:::[{0}]:::data\n", WebRpc.TRADE_REQUEST).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.TradeResponse> TRL = JsonReader.Deserialize<List<ModelGeneric.TradeResponse>>(responseJson);

                // A first record with msg exactly "Success" refreshes the member list, but only
                // when a trade subscriber exists. An empty list notifies subscribers with null and
                // shows a toast.
                if (TRL.Count > 0)
                {
                    if (TradeResponseInGamePlayEvent != null)
                    {
                        TradeResponseInGamePlayEvent(TRL[0]);
                        if (TRL[0].msg == "Success")
                        {
                            GetMembersInClub(true);
                        }
                    }
                }
                else
                {
                    if (TradeResponseInGamePlayEvent != null)
                    {
                        TradeResponseInGamePlayEvent(null);
                    }
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
                }
            }

            else if (methodName.MethodName.Equals(WebRpc.SEND_VIP, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.SEND_VIP:::[{0}]:::data\n", WebRpc.SEND_VIP).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                List<ModelGeneric.SendVIPResult> data = JsonReader.Deserialize<List<ModelGeneric.SendVIPResult>>(responseJson);
                if (data.Count > 0)
                {
                    // This check is for lowercase "success", while the in-app purchase branch
                    // checks "Success"; both comparisons are case-sensitive.
                    if (data[0].msg == "success")
                    {
                        string userProfile = (string)PhotonNetwork.player.CustomProperties["profile"];
                        ModelGeneric.UserProfileModel profileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(userProfile);
                        profileData.Diamond = data[0].Diamond;

                        string ProfileData = JsonUtility.ToJson(profileData);
                        ExitGames.Client.Photon.Hashtable Profile = new ExitGames.Client.Photon.Hashtable();
                        Profile.Add("profile", ProfileData);
                        PhotonNetwork.player.SetCustomProperties(Profile);
                        Preference.SetUserProfile(profileData);
                        MessageToast.instance.ShowMessage("Item Sent Successfully");
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Facing problem . try later !");
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_PROFILE, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.GET_PROFILE:::[{0}]:::data\n", WebRpc.GET_PROFILE).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                // Copies the server profile fields over the profile stored in the player
                // properties. A changed VIP type is broadcast only when it is not NONE, differs
                // from the stored value, and the request asked for an update. Preference is
                // written last, so the comparison sees the old VIP type.
                var data = JsonReader.Deserialize<List<ModelGeneric.GetProfile>>(responseJson);
                var item = data[0];
                string userProfile = (string)PhotonNetwork.player.CustomProperties["profile"];
                ModelGeneric.UserProfileModel profileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(userProfile);

                profileData.Diamond = item.Diamond;
                profileData.Chips = item.Chips;
                profileData.DayRemain = item.DayRemain;
                profileData.CardType = item.CardType;
                profileData.Emoji = item.Emoji;
                profileData.Rabbit = item.Rabbit;
                profileData.TimeBank = item.TimeBank;
                profileData.Pic = item.ProfilePic;
                profileData.NickName = item.NickName;
                profileData.CountryId = item.CountryId;
                profileData.CountryName = item.CountryName;
                profileData.CountryFlag = item.CountryFlag;
                profileData.IsCollect = item.IsCollect;
                profileData.IsProfileUpdate = item.IsProfileUpdate;
                profileData.isUserBinded = item.isUserBinded;
                profileData.isEmailBinded = item.isEmailBinded;
                profileData.HeartRate = item.HeartRate;
                profileData.VipType = item.VipType;

                if (item.VipType != EnumGeneric.VIP_TYPE.NONE.ToString() && Preference.GetVipType() != item.VipType)
                {
                    if (IsPlayerUpdateRequare)
                    {
                        //Photon raise event update vip type
                        Dictionary<string, string> VipTypePacket = new Dictionary<string, string>();
                        VipTypePacket.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
                        VipTypePacket.Add(PhotonFields.VipType, item.VipType);
                        Debug.Log(string.Format("Raise Event:::UPDATE_VIP_TYPE:[{0}]::data", PhotonEventCodes.UPDATE_VIP_TYPE).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(VipTypePacket));
                        PhotonManager.Instance.RaiseEvent(PhotonEvent.GAME_INIT, PhotonEventCodes.UPDATE_VIP_TYPE, VipTypePacket);
                    }
                }

                Preference.SetUserProfile(profileData);

            }
            else if (methodName.MethodName.Equals(WebRpc.IS_AUTHORIZED_USER, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::IS_AUTHORIZED_USER:::[{0}]:::data\n", WebRpc.IS_AUTHORIZED_USER).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null!".Colored(Colors.red) : responseJson));
                var data = JsonReader.Deserialize<List<ModelGeneric.AuthorizedUserModel>>(responseJson);
                // The stored authorization callback runs only when the reply holds at least one
                // record. An empty reply is logged and the sit attempt goes no further.
                if (data.Select(x => x).Count() > 0)
                {
                    IsAuthorizedUser(data[0].Status);
                }
                else
                {
                    Debug.Log($"{this.GetType().Name}" + "Server Responce as Null!".Colored(Colors.red));
                }
            }

            else if (methodName.MethodName.Equals(WebRpc.SHOP, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.GET_SHOP_PLAN_LIST:::[{0}]:::data\n", WebRpc.SHOP).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                GameDialogController.instance.HideLoadingDialog();
                // Items are sorted by ItemType in descending string order. VIP Card, Emoji and
                // TimeBank items, matched case-insensitively, go to Preference.Item, and only
                // items whose type is exactly "Chips" go to Preference.Chips. Both lists are
                // cleared first, so a repeated reply does not duplicate entries.
                IAPManager.Instance._ShopItemList = JsonReader.Deserialize<List<ModelGeneric.ShopItemList>>(responseJson).OrderByDescending(x => x.ItemType).ToList();
                Preference.Chips.Clear();
                Preference.Item.Clear();
                for (int i = 0; i < IAPManager.Instance._ShopItemList.Count; i++)
                {
                    if (IAPManager.Instance._ShopItemList[i].ItemType.Equals("VIP Card", StringComparison.OrdinalIgnoreCase) ||
                        IAPManager.Instance._ShopItemList[i].ItemType.Equals("Emoji", StringComparison.OrdinalIgnoreCase) ||
                        IAPManager.Instance._ShopItemList[i].ItemType.Equals("TimeBank", StringComparison.OrdinalIgnoreCase))
                    {
                        Preference.Item.Add(IAPManager.Instance._ShopItemList[i]);
                    }
                    if (IAPManager.Instance._ShopItemList[i].ItemType == ("Chips"))
                    {
                        Preference.Chips.Add(IAPManager.Instance._ShopItemList[i]);
                    }
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.GET_DIAMOND_PLAN_LIST, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.GET_DIAMOND_PLAN_LIST:::[{0}]:::data\n", WebRpc.GET_DIAMOND_PLAN_LIST).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                GameDialogController.instance.HideLoadingDialog();
                // Store purchasing is initialized with the new plans before
                // Preference.InAppPlanList is replaced with the same entries.
                IAPManager.Instance._PlanList = JsonReader.Deserialize<List<ModelGeneric.PlanList>>(responseJson);
                IAPManager.Instance.InitializePurchasing(IAPManager.Instance._PlanList);
                if (Preference.InAppPlanList.Count > 0)
                {
                    Preference.InAppPlanList.Clear();
                }
                for (int i = 0; i < IAPManager.Instance._PlanList.Count; i++)
                {
                    Preference.InAppPlanList.Add(IAPManager.Instance._PlanList[i]);
                }
            }
            else if (methodName.MethodName.Equals(WebRpc.ADD_CHIPS_IN_CLUB, StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log($"{this.GetType().Name}".Colored(Colors.green) + string.Format(" Responce WebRpc::WebRpc.ADD_CHIPS_IN_CLUB:::[{0}]:::data\n", WebRpc.ADD_CHIPS_IN_CLUB).Colored(Colors.green) + ((string.IsNullOrEmpty(responseJson)) ? "Server Responce as Null Data!".Colored(Colors.red) : responseJson));
                GameDialogController.instance.HideLoadingDialog();
                // A Result of 1 in the first record means the chips were added and updates the
                // club counter; any other value shows a failure toast.
                var data = JsonReader.Deserialize<ModelGeneric.ChipsAddInClub[]>(responseJson);
                if (data[0].Result == 1)
                {
                    viewTable.PopupCounter.GetComponent<ClubCounter>().UpdateClubChips(data[0].chips);
                    MessageToast.instance.ShowMessage("Chips Added successfully");
                }
                else
                {
                    MessageToast.instance.ShowMessage("Unable to add chips ! Try later");
                }
            }

        }
    }
    public void ConnectedToMaster() { Debug.Log(this.GetType().Name + ":::ConnectedToMaster()".Colored(Colors.green)); }
    /// <summary>
    /// After a drop flagged by DisconnectedFromPhoton, the next successful connection rejoins the
    /// previous room once and clears the flag.
    /// </summary>
    public void ConnectedToPhoton()
    {
        Debug.Log(this.GetType().Name + ":::ConnectedToPhoton()".Colored(Colors.green));
        GameDialogController.instance.HideLoadingDialog();
        if (CheckInternet)
        {
            CheckInternet = false;
            PhotonNetwork.ReconnectAndRejoin();
        }
    }
    /// <summary>
    /// Only marks that a reconnect-and-rejoin is due on the next connection.
    /// </summary>
    public void DisconnectedFromPhoton()
    {
        Debug.Log(this.GetType().Name + ":::DisconnectedFromPhoton()".Colored(Colors.red));
        CheckInternet = true;
    }
    public void ConnectionFailed(string Reason)
    {
        Debug.Log(this.GetType().Name + ":::ConnectionFailed()".Colored(Colors.red) + "\n" + Reason);
    }
    public void PlayerConnected(PhotonPlayer Player)
    {
        Debug.Log(this.GetType().Name + ":::PlayerConnected()".Colored(Colors.green) + "\n" + Player.name);
    }
    public void PlayerActivityChanged(PhotonPlayer Player)
    {
        Debug.Log(this.GetType().Name + ":::PlayerDisconnected()".Colored(Colors.red) + "\n" + Player.NickName);
    }
    public void RoomJoined() { Debug.Log(this.GetType().Name + ":::RoomJoined()".Colored(Colors.green) + "\n" + tableInfo.TableId); }
    public void RoomCreated() { Debug.Log(this.GetType().Name + ":::RoomCreated()".Colored(Colors.green) + "\n" + tableInfo.TableId); }
    public void RandomRoomJoinFailed() { Debug.Log(this.GetType().Name + ":::RandomRoomJoinFailed()".Colored(Colors.red) + "\nLobby Name :::" + tableInfo.LobbyName); }
    public void RoomJoinFailed() { Debug.Log(this.GetType().Name + ":::RoomJoinFailed()".Colored(Colors.red) + "\nLobby Name :::" + tableInfo.LobbyName); }
    /// <summary>
    /// Last step of the leave flow: once the room is left, the lobby scene loads asynchronously.
    /// </summary>
    public void RoomLeft()
    {
        Debug.Log("RoomLeftRoomLeftRoomLeft");
        SceneManager.LoadSceneAsync(Constant.SCENE_LOBBY);
    }
    #endregion
}
