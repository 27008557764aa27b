/// <summary>
/// The names of the events the table raises (logged with their code), and of its RPCs between
/// players, which must stay the names of ControllerTable's [PunRPC] methods.
/// </summary>
public static class PhotonEvent
{
    public const string GAME_INIT = "GameInit";
    public const string REQUEST_TABLE_START = "RequestTableStart";
    public const string REQUEST_SIT_PLAYER = "RequestSitPlayer";
    public const string REQUEST_STAND_UP_PLAYER = "RequestStandUpPlayer";
    public const string REQUEST_LEAVE_PLAYER = "RequestLeavePlayer";
    public const string REQUEST_PLAYER_CHAAL = "RequestPlayerChaal";
    public const string REQUEST_CARD_SEEN = "RequestCardSeen";
    public const string RESPONCE_SIDESHOW = "ResponceSideShow";
    public const string TAKE_DELAY = "TakeDelay";
    public const string TOP_UP = "TopUp";
    public const string TOP_UP_RESPONCE = "TopUpResponce";
    public const string SEND_EMOJI_REQUEST = "SendEmojiRequest";
    public const string HandleCallTime = "HandleCallTime";
    public const string EXTEND_TABLE_DURATION = "ExtendTableDuration";
    public const string DISBAND_TABLE = "DisbandTable";
    public const string UPDATE_AUTHORIZED_TO_BUY_IN = "UpdateAuthorizedToBuyIn";
    public const string JOIN_WAITING_LIST = "JoinWaitingList";
    public const string DECLINE_TAKE_SIT = "DeclineTakeSit";
    public const string KICK_PLAYER = "KickPlayer";

    // RPCs between players (method names) and chat log labels
    public const string PlayerCardSee = "PlayerCardSee";
    public const string ChatMyTurn = "ChatMyTurn";
    public const string PlayerMessage = "PlayerMessage";
    public const string VisitorMessage = "VisitorMessage";
}
