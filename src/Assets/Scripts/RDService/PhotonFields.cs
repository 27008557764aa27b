/// <summary>The keys of the table's requests to the game server and its web methods.</summary>
public static class PhotonFields
{
    /// <summary>
    /// The same key text, "UserId", is written out literally in ViewChooseGame.GetLobbyList, so a
    /// change to this value must be made in both places.
    /// </summary>
    public const string UserId = "UserId";
    /// <summary>
    /// Keys are matched as exact strings, so ClubID and ClubId are two different keys, as are
    /// TableID and TableId below. A request has to use the spelling its receiver reads.
    /// </summary>
    public const string ClubID = "ClubID";
    public const string ClubId = "ClubId";
    public const string TABLEID = "TableID";
    public const string TableId = "TableId";
    public const string IsTableStart = "IsTableStart";
    public const string SenderId = "SenderId";
    public const string ReceiverId = "ReceiverId";
    public const string GameType = "GameType";
    public const string LobbyType = "LobbyType";
    public const string EmojiNumber = "EmojiNumber";
    public const string DelayCost = "DelayCost";
    public const string Pos = "Pos";
    public const string TimeLine = "TimeLine";
    public const string Minute = "Minute";
    public const string FromUserID = "FromUserID";
    public const string IsWaiting = "IsWaiting";
    public const string IsMember = "IsMember";
    public const string VipType = "VipType";
}
