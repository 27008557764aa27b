/// <summary>
/// The codes of the events the table exchanges with the game server (RaiseEvent and OnEvent).
/// </summary>
public static class PhotonEventCodes
{
    // Joining the table and the seats
    public const byte GAME_INIT = 1;
    /// <summary>
    /// Each code is the byte given to RaiseEvent and handed back as the first argument of
    /// OnPhotonEventResponce, so every value must stay distinct and match the server's numbering; a
    /// changed number sends the event to another handler.
    /// </summary>
    public const byte TABLE_INFO = 2;
    public const byte SET_PLAYERS_POSITION = 3;
    public const byte PLACE_PLAYER_ON_POSITION = 4;
    public const byte REQUEST_SIT_PLAYER = 5;
    public const byte SET_NEW_PLAYER = 6;
    public const byte REQUEST_STAND_UP_PLAYER = 7;
    public const byte RESPO_STAND_UP_PLAYER = 8;
    public const byte REQUEST_LEAVE_PLAYER = 9;
    public const byte RESPONSE_LEAVE_PLAYER = 10;
    /// <summary>
    /// The joining codes end here at 11, and the round's codes go on from 12 with no gap.
    /// </summary>
    public const byte REQUEST_TABLE_START = 11;

    // A round
    public const byte GAME_START_TIMER = 12;
    public const byte FINISH_GAME = 13;
    public const byte UPDATE_PLAYER_STATUS = 14;
    public const byte ASSIGN_DEALER = 15;
    public const byte INITIAL_BOOT_AMOUNT = 16;
    public const byte CARD_DISTRIBUTION = 17;
    public const byte PLAYER_TURN = 18;
    public const byte REQUEST_PLAYER_CHAAL = 19;
    public const byte RESPONSE_PLAYER_CHAAL = 20;
    public const byte REQUEST_CARD_SEEN = 21;
    public const byte REQUEST_REALTIME_STATICS = 22;
    public const byte RESPONSE_REALTIME_STATICS = 23;
    public const byte RESPONSE_CARD_SEEN = 24;
    public const byte BOT_CARD_SEEN = 25;
    /// <summary>
    /// RESPONCE_GOT_SIDESHOW, RESPONCE_SIDESHOW and RESPONSE_SIDESHOW differ only in spelling, yet
    /// are three separate codes (26, 27 and 28); only the number tells them apart.
    /// </summary>
    public const byte RESPONCE_GOT_SIDESHOW = 26;
    public const byte RESPONCE_SIDESHOW = 27;
    public const byte RESPONSE_SIDESHOW = 28;
    public const byte FINAL_CARD_SHOW = 29;
    public const byte SHOW_GAME_SIDE_POT = 30;
    public const byte GAME_WINNER = 31;
    public const byte RETURN_CHIPS = 32;
    public const byte FLASH_MESSAGE = 33;
    public const byte TAKE_DELAY = 34;
    public const byte TAKE_DELAY_RESPONSE = 35;
    public const byte USE_TIME_BANK = 36;

    // Chips
    public const byte TOP_UP = 37;
    public const byte TOP_UP_RESPONCE = 38;
    public const byte AUTO_TOPUP = 39;

    // Players and the host
    public const byte SEND_EMOJI_REQUEST = 40;
    /// <summary>
    /// Spelled in mixed case, like PhotonEvent.HandleCallTime.
    /// </summary>
    public const byte HandleCallTime = 41;
    public const byte CALL_TIME_RESPONSE = 42;
    public const byte ENABLE_CALL_TIME = 43;
    public const byte DISABLE_CALL_TIME = 44;
    public const byte EXTEND_TABLE_DURATION = 45;
    public const byte DISBAND_TABLE = 46;
    public const byte TABLE_DISBANDED_NOTIFICATION = 47;
    public const byte UPDATE_AUTHORIZED_TO_BUY_IN = 48;
    public const byte GET_AUTHORIZED_TO_BUY_IN = 49;
    public const byte SHOW_WAITING_LIST_STATUS = 50;
    public const byte JOIN_WAITING_LIST = 51;
    public const byte HIDE_WAITLING_LIST_OPTION = 52;
    public const byte SHOW_TAKE_SEAT_DIALOG = 53;
    public const byte DECLINE_TAKE_SIT = 54;
    public const byte UPDATE_VIP_TYPE = 55;
    public const byte SET_UPDATED_VIP_TYPE = 56;
    /// <summary>
    /// Codes are bytes, and Photon keeps 200 and above for its own events, so new codes fit between
    /// 58 and 199.
    /// </summary>
    public const byte KICK_PLAYER = 57;
}
