/// <summary>The server's web methods the lobby and the table call; their answers name the method they answer.</summary>
public static class WebRpc
{
    // Shop and profile
    public const string SHOP = "shop";
    /// <summary>
    /// Each value is sent unchanged as the method name. For example, ViewChooseGame.GetLobbyList
    /// passes GET_LOBBY_LIST straight to PhotonManager.WebRPC, so changing a value changes which
    /// server method a request reaches.
    /// </summary>
    public const string GET_DIAMOND_PLAN_LIST = "getplanlist";
    public const string PURCHASE_ITEM = "purchaseItem";
    public const string IN_APP_PURCHASE = "inapppurchase";
    public const string GET_PROFILE = "getprofile";
    public const string REQUEST_PROFLIE_DATA = "playerprofiledata";

    // The lobby
    public const string GET_LOBBY_LIST = "lobbytablelist";

    // The table
    public const string UPDATE_IS_TABLE_START = "updateistablestart";
    /// <summary>
    /// These table calls and the club calls below follow the same rule: the string itself is the
    /// contract with the server, not the constant's name.
    /// </summary>
    public const string EXTEND_TABLE_DURATION = "extendtableduration";
    public const string DISBAND_TABLE = "disbandtable";
    public const string GET_REALTIME = "getrealtime";
    public const string GET_HAND_HISTORY = "gethandhistory";
    public const string GET_HAND_DETAIL = "gethanddetail";
    public const string UPDATE_AUTHORIZED_TO_BUY_IN = "updateauthorizedtobuyin";
    public const string IS_AUTHORIZED_USER = "isauthorizeduser";
    public const string SET_AUTHORIZED_USER = "setauthorizeduser";

    // The club
    public const string GET_MEMBER_IN_CLUB = "clubmembers";
    public const string TRADE_REQUEST = "clubtraderequest";
    public const string TRADE_RECORD = "clubtraderecord";
    /// <summary>
    /// SendVIPItem sends to this method directly when there is no ControllerLobby instance to route
    /// the request through.
    /// </summary>
    public const string SEND_VIP = "clubvipsend";
    /// <summary>
    /// Unlike the other values, this one is mixed case, "ChipsAdd". Keep it exactly as written.
    /// </summary>
    public const string ADD_CHIPS_IN_CLUB = "ChipsAdd";
}
