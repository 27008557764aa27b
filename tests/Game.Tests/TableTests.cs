using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Seven is the local player, UserId 7 as sent in GAME_INIT, at seat 1 with 500. Nine sits at
    /// seat 3 with 800.
    /// </summary>
    internal const string Seven = "{\"ANr\":1,\"Pos\":1,\"UserId\":7,\"NickName\":\"Seven\",\"Score\":500,\"PState\":\"active\",\"IsPlayer\":true,\"VipType\":\"NONE\"}";
    internal const string Nine = "{\"ANr\":2,\"Pos\":3,\"UserId\":9,\"NickName\":\"Nine\",\"Score\":800,\"PState\":\"active\",\"IsPlayer\":true,\"VipType\":\"NONE\"}";

    /// <summary>
    /// more is pasted before the closing brace, so it must start with a comma. Values read back by
    /// the tests: MaxChaal -1 shows "No Limit", ActionTime 15 gives "15s", ShowValue 2 gives "Show
    /// 2x", and MinBuyIn 100 and MaxBuyIn 500 bound the buy-in slider.
    /// </summary>
    internal static string Table(int seats = 6, string more = "")
    {
        return "{\"TableId\":\"T1\",\"TableName\":\"Royal Table\",\"LobbyName\":\"PlayNow\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":" + seats
            + ",\"BootAmount\":10,\"InitialBet\":10,\"MaxChaal\":-1,\"ActionTime\":15,\"CallTime\":\"0\",\"ShowValue\":2,\"MinBuyIn\":100,\"MaxBuyIn\":500" + more + "}";
    }

    /// <summary>The server lays out the table's seats and places its players.</summary>
    internal static Play Seat(Play play, int seats, string players)
    {
        // Seats 0 to seats - 1 are laid out before any player is placed.
        play.Do("event SET_PLAYERS_POSITION [" + string.Join(",", Enumerable.Range(0, seats).Select(i => "{\"Pos\":" + i + "}")) + "]",
            "event PLACE_PLAYER_ON_POSITION [" + players + "]");
        // Reading sent events clears them, so later Event calls see only what the test itself
        // triggers.
        play.Sent("Event");
        return play;
    }

    /// <summary>Play Now to a six-seat table (the lobby's table answer is also the table's own TABLE_INFO).</summary>
    internal static Play AtTable(string players, string more = "")
    {
        var play = new Play().InLobby();
        // Replies are queued ahead of the step that asks for them. The one-second wait loads the
        // Game scene before TABLE_INFO arrives.
        play.Do("reply gettableinfo " + Table(6, more), "click BtnPlayNow", "wait 1", "event TABLE_INFO " + Table(6, more));
        return Seat(play, 6, players);
    }

    /// <summary>Opens club 55 from the lobby, as a member of that type, and joins its table CT1.</summary>
    internal static Play AtClubTable(int memberType, string players, string more = "")
    {
        // Member type 1 gets the owner's start button. Type 4 sees the wait-for-start message
        // instead.
        var play = new Play().InLobby("reply currentclub [{\"ClubId\":\"55\",\"ClubName\":\"Aces\",\"MemberType\":" + memberType + ",\"UnionId\":\"0\",\"imgUrl\":\"http://pics.example/c.png\"}]");
        // The table answer is the six-seat table renamed CT1, with lobby club_55 and ClubId 55
        // added.
        play.Do("reply clubtables [{\"TableId\":\"CT1\",\"TableName\":\"Club Table\",\"ClubId\":\"55\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":6,\"UnionId\":\"0\",\"RunningTime\":\"3600\",\"CallTime\":\"00:00:00\"}]",
            "click ClubItem(Clone)", "wait 1", "reply getclubmemberdetail [{\"Chips\":900}]",
            "reply gettableinfo " + Table(6, more).Replace("\"T1\"", "\"CT1\"").Replace("PlayNow", "club_55").Replace("\"MinBuyIn\"", "\"ClubId\":\"55\",\"MinBuyIn\""),
            "call ClubTableItem(Clone) OnClickTable", "wait 1");
        Assert.Equal("Game", play.Scene);
        Assert.Empty(play.Errors);
        return Seat(play, 6, players);
    }

    /// <summary>
    /// There must be exactly one event with this code since the last read, or Single throws.
    /// </summary>
    internal static string Event(Play play, byte code) { return play.Sent("Event").Single(e => e.Name == code.ToString()).Data; }
    /// <summary>
    /// The take-seat button counts as shown when its Image is enabled, not when the object is
    /// active.
    /// </summary>
    internal static bool TakeSeatShown(Play play, int seat) { return play.Find("ControllerPlayer[" + seat + "]/BtnTakeSeat").GetComponent<Image>().enabled; }

    [Theory, InlineData(2), InlineData(4), InlineData(6), InlineData(9)]
    public void EnteringATableShowsItsSettingsAndItsSeatsWithMeAtTheBottom(int seats)
    {
        var play = new Play().InLobby();
        // Clears the web calls made in the lobby so that only the join's calls remain.
        play.Sent("WebRPC");
        play.Do("reply gettableinfo " + Table(seats), "click BtnPlayNow", "wait 1");
        Assert.Equal("Game", play.Scene);
        Assert.Equal("{\"UserId\":\"7\"}", Event(play, PhotonEventCodes.GAME_INIT));
        play.Do("event TABLE_INFO " + Table(seats));
        Seat(play, seats, Nine.Replace("\"Pos\":3", "\"Pos\":0") + "," + Seven.Replace("\"Pos\":1", "\"Pos\":" + (seats - 1)));

        // The table sends no max pot and MaxChaal -1, and both read "No Limit". LobbyName PlayNow
        // reads "Play Now".
        Assert.Equal(new[] { "Royal Table", "Boot: 10", "Max Pot: No Limit", "Max Chaal: No Limit", "Game Type: Play Now" },
            new[] { "TxtTableName", "TxtInitialBet", "TxtMaxPot", "TxtMaxChal", "TxtGameVariation" }.Select(play.Text));
        // Of the nine seat objects, those beyond the table's size stay hidden.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => i < seats), Enumerable.Range(0, 9).Select(i => play.Shown("ControllerPlayer[" + i + "]")));
        var me = play.Find("ControllerPlayer[" + (seats - 1) + "]").GetComponent<ControllerPlayer>();
        Assert.Equal("Seven", me.PlayerName_Text.text);
        // Seats are turned so that mine is local 0 at the bottom. With 6 seats, my seat 5 becomes
        // 0 and seat 0 becomes local 1.
        Assert.Equal(0, me.LocalPosition);
        Assert.Equal(1, play.Find("ControllerPlayer[0]").GetComponent<ControllerPlayer>().LocalPosition);
        Assert.Equal("800", play.Text("ControllerPlayer[0]/Components/PlayerAmount_Text"));
        Assert.DoesNotContain(Enumerable.Range(0, seats), i => TakeSeatShown(play, i));
        Assert.DoesNotContain(new[] { "MenuPanel", "PopupTableSettings", "TopUpPopUP", "TurnComponents", "TurnSideShow", "goTakeDelayPanel", "RealTimeWinningPanel",
            "CallTimeConfirmDialog", "ToastDisplay", "DialogChatInner", "PlayerProfileMePlayer", "ControllerPlayer[0]/Components/DialogInner" }, play.Shown);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AVisitorTakesAnEmptySeatWhichTheServerFills()
    {
        var play = AtTable(Nine);
        // Only Nine sits, so seat 1 is free and seat 3 is not.
        Assert.True(TakeSeatShown(play, 1));
        Assert.False(TakeSeatShown(play, 3));
        play.Do("click ControllerPlayer[1]/BtnTakeSeat");
        // Without GPS restriction the location fields are zero, and the IP goes as a dotted quad.
        Assert.Matches("^\\{\"UserId\":7,\"Pos\":1,\"Latitude\":0.0,\"Longitude\":0.0,\"Altitude\":0.0,\"IpAddress\":\"[0-9]+(\\.[0-9]+){3}\"\\}$", Event(play, PhotonEventCodes.REQUEST_SIT_PLAYER));

        Assert.False(play.Shown("PopupForNextRound"));
        play.Do("event SET_NEW_PLAYER " + Seven.Replace("active", "inactive"));
        Assert.Equal("Seven", play.Text("ControllerPlayer[1]/Components/PlayerName_Text"));
        Assert.True(play.Shown("PopupForNextRound"));
        Assert.False(TakeSeatShown(play, 2));
        Assert.Contains("is not shown", play.Do("click ControllerPlayer[2]/BtnTakeSeat"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ATableAuthorizedToBuyInSeatsAMemberOnlyWithTheClubsVerificationCode()
    {
        // Member type 4 sees the start message until the table is started.
        var play = AtClubTable(4, Nine, ",\"AuthorizationToBuyIn\":true,\"VerificationCode\":\"4321\"");
        Assert.True(play.Shown("MessageForStartTable"));
        Assert.False(play.Shown("VerificationDialog"));
        play.Do("reply isauthorizeduser [{\"Status\":false}]", "click ControllerPlayer[1]/BtnTakeSeat");
        Assert.Equal("{\"UserId\":\"7\",\"TableId\":\"CT1\"}", play.Sent("WebRPC").Single().Data);
        Assert.True(play.Shown("VerificationDialog"));

        // A wrong code shows a toast and sends no seat request.
        play.Do("type InputVerificationCode 1111", "click BtnVerificationOk");
        Assert.Equal("Invelid verification code! Please contact to club Admin", play.Toast);
        Assert.Empty(play.Sent("Event"));

        // The right code seats me and records the authorization with a web call.
        play.Do("click ControllerPlayer[1]/BtnTakeSeat", "type InputVerificationCode 4321", "click BtnVerificationOk");
        var sent = GameServer.TakeSent();
        Assert.Contains(sent, r => r.Kind == "Event" && r.Name == PhotonEventCodes.REQUEST_SIT_PLAYER.ToString() && r.Data.Contains("\"Pos\":1"));
        Assert.Contains(sent, r => r.Name == WebRpc.SET_AUTHORIZED_USER);

        play.Do("reply isauthorizeduser [{\"Status\":true}]", "click ControllerPlayer[2]/BtnTakeSeat");
        Assert.False(play.Shown("VerificationDialog"));
        Assert.Contains(play.Sent("Event"), e => e.Data.Contains("\"Pos\":2"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AGpsRestrictedTableAsksToTurnOnLocationOrSendsWhereThePhoneIs()
    {
        var play = AtTable(Nine, ",\"GPSRestrict\":true");
        Assert.Equal("GPS Restriction", play.Text("TxtIpGpsRestriction"));
        // With location services off, an error shows and nothing is sent.
        play.Do("click ControllerPlayer[1]/BtnTakeSeat");
        Assert.True(play.Shown("ErrorDialog"));
        Assert.Equal("Please turn on location services", play.Text("TxtError"));
        Assert.Empty(play.Sent("Event"));
        try
        {
            // Input.location is shared by every test, so the finally puts it back.
            Input.location.Configure(true, 12.5f, 77.5f, 900f);
            Input.location.NoFix = true;
            // With no fix, 25 s is long enough for the lookup to give up.
            play.Do("click ControllerPlayer[1]/BtnTakeSeat", "wait 25");
            Assert.Equal("Unable to determine your location.\nPlease check your location setting and restart this App", play.Text("TxtError"));
            Assert.Empty(play.Sent("Event"));
            Input.location.NoFix = false;
            play.Do("click ControllerPlayer[1]/BtnTakeSeat", "wait 2");
            // With a fix, the seat request carries the phone's position.
            Assert.Contains("\"Latitude\":12.5,\"Longitude\":77.5,\"Altitude\":900.0", Event(play, PhotonEventCodes.REQUEST_SIT_PLAYER));
        }
        finally { Input.location.Configure(false, 0, 0, 0); Input.location.NoFix = false; }
    }

    [Fact]
    public void TheBuyInTopsUpOnConfirmAndStandsUpWhenItsTimeRunsOut()
    {
        var play = AtTable(Nine + "," + Seven.Replace("500", "0"));
        Assert.False(play.Shown("TopUpPopUP"));
        play.Do("event AUTO_TOPUP {\"result\":true,\"AvaibleBal\":1000,\"Score\":0,\"Time\":10}");
        // Starting from a score of 0, the offer begins at MinBuyIn 100.
        Assert.Equal(new[] { "Buy-In", "1000", "100", "10s" }, new[] { "TxtDialogTitle", "TxtAvalBalance", "TxtTopupValue", "TxtAutoTopupTime" }.Select(play.Text));
        var slider = play.Find("SliderTopUp").GetComponent<Slider>();
        // (500 - 100) / 10 = 40 steps of 10.
        Assert.Equal(40, slider.maxValue);
        // Slider 3 adds 30 to the 100, giving 130. ButtonUp applies the slider before Confirm.
        play.Do("set SliderTopUp 3", "call TopUpPopUP SliderTopUpButtonUp", "click BtnAutoConfirm");
        // ClubId is null away from a club.
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":null,\"TableId\":\"T1\",\"TopupAmount\":130}", Event(play, PhotonEventCodes.TOP_UP_RESPONCE));
        Assert.False(play.Shown("TopUpPopUP"));

        play.Do("event TOP_UP_RESPONCE {\"result\":true,\"chips\":\"130\",\"userId\":7}");
        Assert.Equal("130", play.Text("ControllerPlayer[1]/Components/PlayerAmount_Text"));
        play.Do("event TOP_UP_RESPONCE {\"result\":false,\"userId\":7}");
        Assert.Equal("Unable to top Up try later", play.Toast);

        // Left unanswered for Time 3 seconds, the popup stands me up and closes.
        play.Do("event AUTO_TOPUP {\"result\":true,\"AvaibleBal\":1000,\"Score\":0,\"Time\":3}", "wait 3");
        Assert.Equal("{\"UserId\":7,\"Pos\":1}", Event(play, PhotonEventCodes.REQUEST_STAND_UP_PLAYER));
        Assert.False(play.Shown("TopUpPopUP"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TopUpAtAClubTableOffersWhatTheMaxBuyInLeavesAndConfirmsOnlyMoreThanNothing()
    {
        // A score of 450 against a 500 max leaves 50: the offer starts at 0 with 5 steps.
        var play = AtClubTable(4, Nine + "," + Seven.Replace("500", "450"));
        play.Do("click ButtonMenu", "click ButtonTopUp");
        Assert.Contains("\"ClubId\":\"55\",\"TableId\":\"CT1\"", Event(play, PhotonEventCodes.TOP_UP));
        play.Do("event TOP_UP {\"result\":true,\"AvaibleBal\":1000,\"Score\":450}");
        Assert.Equal("Top Up", play.Text("TxtDialogTitle"));
        Assert.False(play.Shown("BtnAutoConfirm"));
        Assert.Equal("0", play.Text("TxtTopupValue"));
        Assert.Equal(5, play.Find("SliderTopUp").GetComponent<Slider>().maxValue);
        // With nothing to add, Confirm is off.
        Assert.Contains("not interactable", play.Do("click PanelFooter_01/BtnConfirm"));

        // 5 steps of 10 give 50.
        play.Do("set SliderTopUp 5", "call TopUpPopUP SliderTopUpButtonUp", "click PanelFooter_01/BtnConfirm");
        Assert.Contains("\"TopupAmount\":50", Event(play, PhotonEventCodes.TOP_UP_RESPONCE));
    }

    [Fact]
    public void StandingUpFreesMySeatAndExitLeavesTheRoomForTheLobby()
    {
        var play = AtTable(Nine + "," + Seven);
        Assert.False(play.Shown("MenuPanel"));
        play.Do("click ButtonMenu", "click BtnStandUP");
        Assert.Equal("{\"UserId\":7,\"Pos\":1}", Event(play, PhotonEventCodes.REQUEST_STAND_UP_PLAYER));
        play.Do("event RESPO_STAND_UP_PLAYER {\"UserId\":7,\"Pos\":1}");
        // Standing up empties the name and offers the seat again.
        Assert.Equal("", play.Text("ControllerPlayer[1]/Components/PlayerName_Text"));
        Assert.True(TakeSeatShown(play, 1));

        play.Do("click ButtonMenu", "click ButtonExit");
        Assert.Equal("Exit To Lobby", play.Text("TxtLoading"));
        // A leave request carries Pos -1.
        Assert.Equal("{\"UserId\":7,\"Pos\":-1}", Event(play, PhotonEventCodes.REQUEST_LEAVE_PLAYER));
        play.Do("event RESPONSE_LEAVE_PLAYER {\"UserId\":7,\"Pos\":-1}", "wait 1");
        Assert.Equal("Lobby", play.Scene);
        // The room is left as well as the scene.
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void AfterADroppedConnectionTheTableIsBackInItsRoomAndStandsUpThere()
    {
        var play = AtTable(Nine + "," + Seven);
        // After a drop, the only thing sent is the rejoin to T1. Seat actions then go to that same
        // room.
        play.Do("drop", "wait 1");
        Assert.Equal(new[] { "ReconnectAndRejoin T1" }, GameServer.TakeSent().Select(r => r.ToString()));
        play.Do("click ButtonMenu", "click BtnStandUP");
        Assert.Equal("{\"UserId\":7,\"Pos\":1}", Event(play, PhotonEventCodes.REQUEST_STAND_UP_PLAYER));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheTableSwitchedOffAndOnAgainStillHearsTheServer()
    {
        var play = AtTable(Nine);
        // After being switched off and on, the table must still take TABLE_INFO from the server.
        play.Find("ControllerTable").SetActive(false);
        play.Find("ControllerTable").SetActive(true);
        play.Do("event TABLE_INFO " + Table().Replace("Royal Table", "Second Table"));
        Assert.Equal("Second Table", play.Text("TxtTableName"));
    }

    [Fact]
    public void TheClubOwnerStartsTheTableForEveryone()
    {
        var play = AtClubTable(1, Nine);
        Assert.True(play.Shown("BtnTableStart"));
        Assert.False(play.Shown("MessageForStartTable"));
        play.Do("reply updateistablestart []", "click BtnTableStart");
        var sent = GameServer.TakeSent();
        // IsTableStart is sent as the string "True".
        Assert.Contains(sent, r => r.Name == WebRpc.UPDATE_IS_TABLE_START && r.Data == "{\"ClubID\":\"55\",\"TableID\":\"CT1\",\"IsTableStart\":\"True\"}");
        Assert.Contains(sent, r => r.Kind == "Event" && r.Name == PhotonEventCodes.REQUEST_TABLE_START.ToString());
        Assert.Contains(sent, r => r.Kind == "RPC" && r.Name == "StartTable All");
        Assert.False(play.Shown("BtnTableStart"));
        // The started flag is also set locally.
        Assert.True(ControllerTable.Instance.tableInfo.isTableStarted);
    }

    [Fact]
    public void ChatShowsOverMySeatAndAProfileOpensWithItsStatisticsAndThrowsAnEmojiOrToastsItsRefusal()
    {
        var play = AtTable(Nine + "," + Seven.Replace("\"VipType\"", "\"Pic\":\"http://pics.example/7.png\",\"VipType\""));
        // An empty message sends nothing and shows no bubble.
        play.Do("click ButtonSendMessage");
        Assert.Empty(play.Sent("RPC"));
        Assert.False(play.Shown("ControllerPlayer[1]/Components/DialogInner"));
        play.Do("type ChatPanel/TextChatMessage Hello table", "click ButtonSendMessage");
        Assert.Equal("Hello table", play.Text("ChatContentHolder/MyMessagePrefab(Clone)/txtMessage"));
        Assert.Equal("Hello table", play.Text("ControllerPlayer[1]/Components/DialogInner/TextChatMessage"));
        // A message goes to my own chat list, the bubble over my seat, the other players by RPC,
        // and the room's ChatMessage property.
        Assert.Contains("Hello table", play.Sent("RPC").Single(r => r.Name == "ChatMyTurn Others").Data);
        Assert.Contains("Hello table", (string)PhotonNetwork.room.CustomProperties["ChatMessage"]);
        // The bubble is gone within 2 s.
        play.Do("wait 2");
        Assert.False(play.Shown("ControllerPlayer[1]/Components/DialogInner"));

        Assert.False(play.Shown("PlayerProfileOtherPlayer"));
        play.Do("reply playerprofiledata [{\"Name\":\"Nine N\",\"NewUserID\":\"900009\",\"TotalGames\":12,\"WinRate\":40}]", "click ControllerPlayer[3]/Components/BtnProfileClick");
        // The ids are sent as strings, with LobbyType "Lobby".
        Assert.Equal("{\"SenderId\":\"7\",\"ReceiverId\":\"9\",\"GameType\":\"RoyalFlush\",\"LobbyType\":\"Lobby\"}", play.Sent("WebRPC").Single().Data);
        Assert.Equal(new[] { "Nine N", "ID: 900009", "12", "40%" }, new[] { "TxtName", "TxtUserId", "TxtTotalGames", "TxtWinRate" }.Select(t => play.Text("PlayerProfileOtherPlayer/" + t)));
        play.Do("click PlayerProfileOtherPlayer/EmojiButtons[1]/btnEmoji");
        // Emoji buttons are indexed from 0 on screen but numbered from 1 when sent, so index 1
        // sends "2".
        Assert.Equal("{\"SenderId\":\"7\",\"ReceiverId\":\"9\",\"EmojiNumber\":\"2\"}", Event(play, PhotonEventCodes.SEND_EMOJI_REQUEST));
        Assert.False(play.Shown("PlayerProfileOtherPlayer"));
        // The server's echo plays the animation. Reopening the same profile sends no second
        // request.
        play.Do("event SEND_EMOJI_REQUEST {\"Result\":true,\"SenderId\":\"7\",\"ReceiverId\":\"9\",\"EmojiNumber\":2}", "click ControllerPlayer[3]/Components/BtnProfileClick");
        Assert.True(play.Shown("TableUIHandler/emojiAnimationPrefabs(Clone)"));
        Assert.Empty(play.Sent("WebRPC"));
        // Sender 11 is not seated, yet the animation still plays without error.
        play.Do("wait 3", "event SEND_EMOJI_REQUEST {\"Result\":true,\"SenderId\":\"11\",\"ReceiverId\":\"9\",\"EmojiNumber\":2}");
        Assert.True(play.Shown("TableUIHandler/emojiAnimationPrefabs(Clone)"));
        Assert.Empty(play.Errors);
        // A refusal plays nothing and shows Msg as a toast. The earlier animation is gone after 3
        // s.
        play.Do("wait 3", "event SEND_EMOJI_REQUEST {\"Result\":false,\"Msg\":\"Not enough emoji\"}");
        Assert.StartsWith("no object", play.Do("show TableUIHandler/emojiAnimationPrefabs(Clone)"));
        Assert.Equal("Not enough emoji", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void CallTimeShowsItsButtonAndCountsDownMineAndTheOtherPlayers()
    {
        var play = AtClubTable(4, Nine + "," + Seven, ",\"CallTime\":\"600\"");
        // CallTime 600 seconds shows as 10Min.
        Assert.Equal("Call Time: 10Min", play.Text("TxtCallTime"));
        Assert.Contains("after 10-minutes", play.Text("CallTimeConfirmDialog/txtDescription"));
        // Disabling right after enabling hides the button and leaves Stand Up open.
        play.Do("event ENABLE_CALL_TIME", "event DISABLE_CALL_TIME");
        Assert.False(play.Shown("BtnCallTime"));
        Assert.True(play.Find("BtnStandUP").GetComponent<Button>().interactable);
        play.Do("event ENABLE_CALL_TIME", "click ButtonMenu");
        // While call time is enabled, Exit is closed.
        Assert.Contains("not interactable", play.Do("click ButtonExit"));
        play.Do("click BtnCallTime");
        Assert.Equal("{\"UserId\":\"7\",\"Pos\":1}", Event(play, PhotonEventCodes.HandleCallTime));

        // CallTime is given per seat in seconds, so Nine's 300 reads 00:05:00.
        play.Do("event CALL_TIME_RESPONSE [{\"Pos\":1,\"CallTime\":\"5\"},{\"Pos\":3,\"CallTime\":\"300\"}]");
        Assert.True(play.Shown("WatchIcon"));
        Assert.False(play.Shown("BtnCallTime"));
        Assert.Equal("00:05:00", play.Find("ControllerPlayer[3]/Components/ImgCallTimeLayer/TxtTimer").GetComponent<TMPro.TMP_Text>().text);
        play.Do("wait 2");
        // Mine was 5, so it shows 3 after 2 s and 0 after 5 s. At 0, Exit opens and Stand Up
        // closes.
        Assert.Equal("00:00:03", play.Text("TextCallTimer"));
        play.Do("wait 3");
        Assert.Equal("00:00:00", play.Text("TextCallTimer"));
        Assert.True(play.Find("ButtonExit").GetComponent<Button>().interactable);
        Assert.False(play.Find("BtnStandUP").GetComponent<Button>().interactable);
    }

    [Fact]
    public void RealTimeResultsListBuyInsWinningsAndVisitorsAndTheHandHistoryPagesThroughHands()
    {
        var play = AtClubTable(4, Nine + "," + Seven);
        Assert.False(play.Shown("RealTimeWinningPanel"));
        // TimeLine 3661 s is 1 h 1 min 1 s.
        play.Do("reply getrealtime [{\"TimeLine\":\"3661\"}]", "click ButtonNetwork");
        var sent = GameServer.TakeSent();
        Assert.Contains(sent, r => r.Name == WebRpc.GET_REALTIME && r.Data == "{\"ClubId\":\"55\",\"TableId\":\"CT1\"}");
        // Event code 22 is sent alongside the web call.
        Assert.Contains(sent, r => r.Kind == "Event" && r.Name == "22" && r.Data == "{\"UserId\":\"7\"}");
        Assert.Equal("01:01:01", play.Text("RealTimeDataHandler/TxtTimer"));
        play.Do("event RESPONSE_REALTIME_STATICS {\"Players\":[{\"UserId\":\"7\",\"Name\":\"Seven\",\"BuyIn\":500,\"Winning\":90,\"IsActive\":true},"
            + "{\"UserId\":\"9\",\"Name\":\"Nine\",\"BuyIn\":800,\"Winning\":-90,\"IsActive\":true}],\"Visitors\":[{\"Pic\":\"\",\"Name\":\"Eleven\"}]}");
        // Row 1 is Nine, in the order of the reply.
        Assert.Equal(new[] { "Nine", "800", "-90" }, new[] { "TextName", "TextBuyin", "TextWinning" }.Select(t => play.Text("RealTimePlayerHolder/PrefabRealTimePlayer(Clone)[1]/" + t)));
        Assert.Equal("Eleven", play.Text("VisitorPlayerHolder/PrefabVisitor(Clone)/TextName"));
        Assert.Equal("Visitors ( 1 )", play.Text("VisitorCount"));

        play.Do("reply gethandhistory []", "click BtnHandHistroy");
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":\"55\",\"TableId\":\"CT1\"}", play.Sent("WebRPC").Single().Data);
        Assert.True(play.Shown("NoRecordFoundPanel"));
        // This reply holds two hands. H2 has no hand data.
        play.Do("reply gethandhistory [{\"HandId\":\"H1\",\"DateTime\":\"01-02-2024 10:00\",\"Blinds\":\"10/20\",\"HandDataList\":[{\"UserId\":\"9\",\"Name\":\"Nine\",\"Score\":\"-40\",\"Cards\":\"2H,3H,4D\",\"IsVisible\":\"0\"},"
            + "{\"UserId\":\"7\",\"Name\":\"Seven\",\"Score\":\"40\",\"Cards\":\"AS,KS,QS\",\"IsVisible\":\"1\"}]},{\"HandId\":\"H2\",\"HandDataList\":[]}]", "click BtnHandHistroy");
        Assert.False(play.Shown("NoRecordFoundPanel"));
        // The history opens on the last hand.
        Assert.Equal("H2 2/2", play.Text("TxtHandId") + " " + play.Text("TxtNoOfHand"));
        play.Do("click BtnNext", "click BtnPrevious", "click BtnPrevious");
        // The three clicks end on H1.
        Assert.Equal("H1 1/2 10/20", play.Text("TxtHandId") + " " + play.Text("TxtNoOfHand") + " " + play.Text("TxtBlinds"));
        // Seven is listed before Nine, although the reply lists Nine first.
        Assert.Equal(new[] { "Seven", "Nine" }, new[] { 0, 1 }.Select(i => play.Text("HandItemParent/HandItem(Clone)[" + i + "]/txtPlayerName")));
        Assert.Equal("rnbcards/KS", play.Find("HandItem(Clone)[0]/PlayerCard[1]").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheHostExtendsAuthorizesSharesAndDisbandsTheTableWhoseStatsLeadBackToTheLobby()
    {
        var play = AtClubTable(1, Nine);
        play.Do("click ButtonMenu", "click ButtonHostPrivilege", "click ToggleExtendTable", "reply extendtableduration []", "click ButtonConfirmExtendDuration");
        // Without touching the slider, the extension sends TimeLine 30.
        Assert.Contains(play.Sent("WebRPC"), r => r.Data == "{\"ClubID\":\"55\",\"TableID\":\"CT1\",\"TimeLine\":\"30\"}");
        // A slider value of 0.3 sends 120 minutes, and the event carries the same Minute.
        play.Do("click ToggleExtendTable", "set SliderExtendValue 0.3", "click ButtonConfirmExtendDuration");
        var sent = GameServer.TakeSent();
        Assert.Contains(sent, r => r.Name == WebRpc.EXTEND_TABLE_DURATION && r.Data == "{\"ClubID\":\"55\",\"TableID\":\"CT1\",\"TimeLine\":\"120\"}");
        Assert.Contains(sent, r => r.Kind == "Event" && r.Data == "{\"Minute\":\"120\"}");
        Assert.Equal("Table time extened successfully", play.Toast);

        play.Do("reply updateauthorizedtobuyin [{\"IsEnable\":true,\"VerificationCode\":\"8888\"}]", "set ToggleAuthorizeToBuyIn true");
        sent = GameServer.TakeSent();
        Assert.Contains(sent, r => r.Name == WebRpc.UPDATE_AUTHORIZED_TO_BUY_IN && r.Data.EndsWith("\"AuthorizationToBuyIn\":\"True\"}"));
        Assert.Contains(sent, r => r.Kind == "Event" && r.Name == PhotonEventCodes.UPDATE_AUTHORIZED_TO_BUY_IN.ToString() && r.Data.Contains("8888"));
        // Toggling off and then on sends one call each, in that order.
        play.Do("set ToggleAuthorizeToBuyIn false", "set ToggleAuthorizeToBuyIn true");
        Assert.Equal(new[] { false, true }.Select(on => "{\"ClubId\":\"55\",\"TableId\":\"CT1\",\"AuthorizationToBuyIn\":\"" + on + "\"}"), play.Sent("WebRPC").Select(r => r.Data));
        play.Do("event GET_AUTHORIZED_TO_BUY_IN {\"IsEnable\":true,\"VerificationCode\":\"8888\"}", "click BtnShareOTP");
        Assert.Equal("Sharing operation is working in the background", play.Toast);

        Assert.False(play.Shown("ConfirmationPopUp"));
        // The panel is closed and reopened first. The count of 1 shows the disband reply is
        // handled once.
        int answers = 0;
        Application.logMessageReceived += (message, stack, type) => { if (message == "HostPrivilegeResponse : TableDisband") answers++; };
        play.Do("click CloseHostPrivilege", "click ButtonMenu", "click ButtonHostPrivilege");
        play.Do("reply disbandtable []", "click ToggleDisbandTable", "click ButtonConfirmDisbandTable");
        Assert.Equal(1, answers);
        Assert.Equal("{\"ClubID\":\"55\",\"TableID\":\"CT1\"}", play.Sent("WebRPC").Single(r => r.Name == WebRpc.DISBAND_TABLE).Data);
        Assert.False(play.Shown("PopupHostPrivilege"));
        // The show step lists the popup's text.
        Assert.Contains("\"Your table will be disband when all player will leave table.\"", play.Do("show ConfirmationPopUp"));
        play.Do("click OkButton");
        Assert.False(play.Shown("ConfirmationPopUp"));
        play.Do("event TABLE_DISBANDED_NOTIFICATION [{\"UserId\":\"9\",\"NickName\":\"Nine\",\"BuyIn\":800,\"Winning\":-90}]");
        Assert.Equal("Nine -90", play.Text("GameStatsPlayerHolder/PrefabGameStatsPlayer(Clone)/TextName") + " " + play.Text("PrefabGameStatsPlayer(Clone)/TextWinning"));
        // The stats dialog does not leave the table until OK is pressed.
        Assert.Empty(play.Sent("Event"));
        play.Do("click GameStateDialog/BtnOk");
        Assert.Equal("{\"UserId\":7,\"Pos\":-1}", Event(play, PhotonEventCodes.REQUEST_LEAVE_PLAYER));
        // An empty notification leaves at once, without the dialog.
        play.Do("event TABLE_DISBANDED_NOTIFICATION []");
        Assert.Equal("{\"UserId\":7,\"Pos\":-1}", Event(play, PhotonEventCodes.REQUEST_LEAVE_PLAYER));
    }

    [Fact]
    public void TheTableShopListsChipsItemsAndHeartsAndBuysWhatTheDiamondsAfford()
    {
        // C1 costs 10 diamonds and C2 costs 90. The tests below rely on one being affordable and
        // the other not.
        var play = new Play().InLobby("reply getplanlist [{\"PlanId\":\"P1\",\"StoreKey\":\"diamonds10\",\"Diamond\":\"10\",\"PlanPrice\":\"0.99\"}]",
            "reply shop [{\"ItemID\":\"C1\",\"ItemType\":\"Chips\",\"numbers\":1000,\"requireddiamond\":10},{\"ItemID\":\"C2\",\"ItemType\":\"Chips\",\"numbers\":9000,\"requireddiamond\":90},"
            + "{\"ItemID\":\"V1\",\"ItemType\":\"VIP Card\",\"CardName\":\"Gold\",\"days\":30,\"requireddiamond\":20}]");
        play.Do("reply gettableinfo " + Table(), "click BtnPlayNow", "wait 1");
        Assert.False(play.Shown("FinancialTips"));
        play.Do("click ShopButton");
        Assert.Equal("$ 0.99", play.Text("SetFinancialTipDiamondItem/ItemValue"));
        play.Sent("WebRPC");
        // Buying hearts sends no web call.
        play.Do("call SetFinancialTipDiamondItem OnPurchaseHearts");
        Assert.Empty(play.Sent("WebRPC"));
        play.Do("call FinancialTips OnClickItem");
        Assert.Equal("(Valid for 30 Days)", play.Text("SetFinancialTipVIPItem(Clone)/Validity"));
        // C2 at 90 diamonds is refused with a toast and no confirm dialog.
        play.Do("call FinancialTips OnClickChips", "call SetFinancialTipChipItem(Clone)[1] OnPurchaseChips_Item");
        Assert.Equal("You don't have sufficient diamond ", play.Toast);
        Assert.False(play.Shown("DialogConfirm"));
        play.Do("call SetFinancialTipChipItem(Clone)[0] OnPurchaseChips_Item");
        Assert.Equal("Are you sure to buy 1000 Chips ?", play.Text("DialogConfirm/TxtMessage"));
        play.Sent("WebRPC");
        play.Do("reply purchaseItem []", "click DialogConfirm/BtnConfirm");
        Assert.Equal("{\"userID\":\"7\",\"ItemID\":\"C1\"}", play.Sent("WebRPC").Single().Data);
        Assert.Equal("Your item is updated successfully !", play.Toast);
        Assert.False(play.Shown("FinancialTips"));
    }

    [Fact]
    public void ServerMessagesWaitingListSeatOfferVipFrameAndCardStyleShowAtTheTable()
    {
        var play = AtTable(Nine);
        // MsgType Toast goes to the toast, not the ToastDisplay panel.
        play.Do("event FLASH_MESSAGE {\"Msg\":\"Server restarts soon\",\"MsgType\":\"Toast\"}");
        Assert.Equal("Server restarts soon", play.Toast);
        Assert.False(play.Shown("ToastDisplay"));
        // Info uses ToastDisplay instead, which is gone within 3 s.
        play.Do("event FLASH_MESSAGE {\"Msg\":\"Waiting for players\",\"MsgType\":\"Info\"}");
        Assert.Equal("Waiting for players", play.Text("ToastMessage"));
        play.Do("wait 3");
        Assert.False(play.Shown("ToastDisplay"));

        play.Do("event SHOW_WAITING_LIST_STATUS {\"IsWaiting\":false,\"Count\":2}");
        Assert.Equal("Waiting : 2", play.Text("JoinWaitingListDialog/TxtWaitingCount"));
        play.Do("click JoinWaitingListDialog/BtnJoin");
        // IsWaiting is sent as the string "true".
        Assert.Equal("{\"UserId\":\"7\",\"IsWaiting\":\"true\"}", Event(play, PhotonEventCodes.JOIN_WAITING_LIST));
        play.Do("event SHOW_TAKE_SEAT_DIALOG {\"SeatPos\":4,\"WaitTime\":10}", "click TakeSitNotificationDialog/BtnDecline");
        Assert.Equal("{\"UserId\":\"7\"}", Event(play, PhotonEventCodes.DECLINE_TAKE_SIT));
        play.Do("event SHOW_TAKE_SEAT_DIALOG {\"SeatPos\":4,\"WaitTime\":10}", "click TakeSitNotificationDialog/BtnAccept");
        Assert.Contains("\"Pos\":4", Event(play, PhotonEventCodes.REQUEST_SIT_PLAYER));

        // The VIP frame replaces the plain profile frame.
        play.Do("event SET_UPDATED_VIP_TYPE {\"UserId\":\"9\",\"VipType\":\"GoldCard\"}");
        Assert.Equal("frame_GoldCard", play.Find("ControllerPlayer[3]/Components/ImgVIPFrame").GetComponent<Image>().sprite.name);
        Assert.False(play.Shown("ControllerPlayer[3]/Components/ImgProfileFrame"));
        play.Do("event CARD_DISTRIBUTION [{\"Pos\":3,\"Cards\":\"2H,3H,4D\",\"IsCardAnimation\":false}]", "event FINAL_CARD_SHOW [{\"Pos\":3}]");
        Assert.False(play.Shown("PopupTableSettings"));
        // BUTTONDND and ButtonRNB switch the style of cards already on show.
        play.Do("click ButtonMenu", "click ButtonTableSettings", "click BUTTONDND");
        var card = play.Find("ControllerPlayer[3]/Components/ContainerShowOtherCard/SeenCardsOther[0]").GetComponent<Image>();
        Assert.Equal("colorcards/2H", card.sprite.name);
        play.Do("click ButtonRNB");
        Assert.Equal("rnbcards/2H", card.sprite.name);
    }

    [Fact]
    public void TheCounterOfAClubTableListsTheClubsMembers()
    {
        var play = AtClubTable(1, Nine);
        Assert.False(play.Shown("PopupCounter"));
        play.Do("reply clubmembers [{\"UserID\":7,\"PlayerName\":\"Seven\",\"membertype\":1,\"pendingchips\":300,\"Chips\":\"1500\",\"PlayerPicURL\":\"http://pics.example/7.png\"},"
            + "{\"UserID\":9,\"PlayerName\":\"Nine\",\"membertype\":4,\"pendingchips\":50,\"Chips\":\"200\",\"PlayerPicURL\":\"http://pics.example/9.png\"}]",
            "click ButtonMenu", "click ButtonCounter");
        // IsMember is sent as the string "False".
        Assert.Contains(play.Sent("WebRPC"), r => r.Name == WebRpc.GET_MEMBER_IN_CLUB && r.Data == "{\"ClubID\":\"55\",\"UserID\":\"7\",\"IsMember\":\"False\"}");
        Assert.Equal(new[] { "Name : Seven", "Name : Nine" }, new[] { 0, 1 }.Select(i => play.Text("_ClubMember(Clone)[" + i + "]/Name")));
        // The club chips shown come from my own row, UserID 7.
        Assert.Equal("1500", play.Text("PopupCounter/ClubChips_Text"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ATableWhoseBootIsAboveThePlayersChipsIsNotJoined()
    {
        var play = new Play().InLobby();
        // The popup is hidden first, so the check below proves the low balance opened it again.
        play.Find("LowBalancePopUp").SetActive(false);
        play.Do("reply gettableinfo " + Table().Replace("\"BootAmount\":10", "\"BootAmount\":5000"), "click BtnPlayNow", "wait 1");
        Assert.True(play.Shown("LowBalancePopUp"));
        Assert.Equal("Lobby", play.Scene);
        // With a boot of 5000 above the chips, no room join is attempted.
        Assert.Empty(play.Sent("JoinRandomRoom"));
    }
}
