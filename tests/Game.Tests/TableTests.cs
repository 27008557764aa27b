using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests
{
    internal const string Seven = "{\"ANr\":1,\"Pos\":1,\"UserId\":7,\"NickName\":\"Seven\",\"Score\":500,\"PState\":\"active\",\"IsPlayer\":true,\"VipType\":\"NONE\"}";
    internal const string Nine = "{\"ANr\":2,\"Pos\":3,\"UserId\":9,\"NickName\":\"Nine\",\"Score\":800,\"PState\":\"active\",\"IsPlayer\":true,\"VipType\":\"NONE\"}";

    internal static string Table(int seats = 6, string more = "")
    {
        return "{\"TableId\":\"T1\",\"TableName\":\"Royal Table\",\"LobbyName\":\"PlayNow\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":" + seats
            + ",\"BootAmount\":10,\"InitialBet\":10,\"MaxChaal\":-1,\"ActionTime\":15,\"CallTime\":\"0\",\"ShowValue\":2,\"MinBuyIn\":100,\"MaxBuyIn\":500" + more + "}";
    }

    /// <summary>The server lays out the table's seats and places its players.</summary>
    internal static Play Seat(Play play, int seats, string players)
    {
        play.Do("event SET_PLAYERS_POSITION [" + string.Join(",", Enumerable.Range(0, seats).Select(i => "{\"Pos\":" + i + "}")) + "]",
            "event PLACE_PLAYER_ON_POSITION [" + players + "]");
        play.Sent("Event");
        return play;
    }

    /// <summary>Play Now to a six-seat table (the lobby's table answer is also the table's own TABLE_INFO).</summary>
    internal static Play AtTable(string players, string more = "")
    {
        var play = new Play().InLobby();
        play.Do("reply gettableinfo " + Table(6, more), "click BtnPlayNow", "wait 1", "event TABLE_INFO " + Table(6, more));
        return Seat(play, 6, players);
    }

    /// <summary>Opens club 55 from the lobby, as a member of that type, and joins its table CT1.</summary>
    internal static Play AtClubTable(int memberType, string players, string more = "")
    {
        var play = new Play().InLobby("reply currentclub [{\"ClubId\":\"55\",\"ClubName\":\"Aces\",\"MemberType\":" + memberType + ",\"UnionId\":\"0\"}]");
        play.Do("reply clubtables [{\"TableId\":\"CT1\",\"TableName\":\"Club Table\",\"ClubId\":\"55\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":6,\"UnionId\":\"0\",\"RunningTime\":\"3600\",\"CallTime\":\"00:00:00\"}]",
            "click ClubItem(Clone)", "wait 1", "reply getclubmemberdetail [{\"Chips\":900}]",
            "reply gettableinfo " + Table(6, more).Replace("\"T1\"", "\"CT1\"").Replace("PlayNow", "club_55").Replace("\"MinBuyIn\"", "\"ClubId\":\"55\",\"MinBuyIn\""),
            "call ClubTableItem(Clone) OnClickTable", "wait 1");
        Assert.Equal("Game", play.Scene);
        play.Errors.Clear();
        return Seat(play, 6, players);
    }

    internal static string Event(Play play, byte code) { return play.Sent("Event").Single(e => e.Name == code.ToString()).Data; }
    internal static string Toast(Play play) { return play.Text("GameDialogController/Message"); }
    internal static bool TakeSeatShown(Play play, int seat) { return play.Find("ControllerPlayer[" + seat + "]/BtnTakeSeat").GetComponent<Image>().enabled; }

    [Theory, InlineData(2), InlineData(4), InlineData(6), InlineData(9)]
    public void EnteringATableShowsItsSettingsAndItsSeatsWithMeAtTheBottom(int seats)
    {
        var play = new Play().InLobby();
        play.Sent("WebRPC");
        play.Do("reply gettableinfo " + Table(seats), "click BtnPlayNow", "wait 1");
        Assert.Equal("Game", play.Scene);
        Assert.Equal("{\"UserId\":\"7\"}", Event(play, PhotonEventCodes.GAME_INIT));
        play.Do("event TABLE_INFO " + Table(seats));
        Seat(play, seats, Nine.Replace("\"Pos\":3", "\"Pos\":0") + "," + Seven.Replace("\"Pos\":1", "\"Pos\":" + (seats - 1)));

        Assert.Equal(new[] { "Royal Table", "Boot: 10", "Max Pot: No Limit", "Max Chaal: No Limit", "Game Type: Play Now" },
            new[] { "TxtTableName", "TxtInitialBet", "TxtMaxPot", "TxtMaxChal", "TxtGameVariation" }.Select(play.Text));
        Assert.Equal(Enumerable.Range(0, 9).Select(i => i < seats), Enumerable.Range(0, 9).Select(i => play.Shown("ControllerPlayer[" + i + "]")));
        var me = play.Find("ControllerPlayer[" + (seats - 1) + "]").GetComponent<ControllerPlayer>();
        Assert.Equal("Seven", me.PlayerName_Text.text);
        Assert.Equal(0, me.LocalPosition);
        Assert.Equal(1, play.Find("ControllerPlayer[0]").GetComponent<ControllerPlayer>().LocalPosition);
        Assert.Equal("800", play.Text("ControllerPlayer[0]/PlayerAmount_Text"));
        Assert.DoesNotContain(Enumerable.Range(0, seats), i => TakeSeatShown(play, i));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AVisitorTakesAnEmptySeatWhichTheServerFills()
    {
        var play = AtTable(Nine);
        Assert.True(TakeSeatShown(play, 1));
        Assert.False(TakeSeatShown(play, 3));
        play.Do("click ControllerPlayer[1]/BtnTakeSeat");
        Assert.Equal("{\"UserId\":7,\"Pos\":1,\"Latitude\":0.0,\"Longitude\":0.0,\"Altitude\":0.0,\"IpAddress\":null}", Event(play, PhotonEventCodes.REQUEST_SIT_PLAYER));

        play.Do("event SET_NEW_PLAYER " + Seven.Replace("active", "inactive"));
        Assert.Equal("Seven", play.Text("ControllerPlayer[1]/PlayerName_Text"));
        Assert.True(play.Shown("PopupForNextRound"));
        Assert.False(TakeSeatShown(play, 2));
        Assert.Contains("is not shown", play.Do("click ControllerPlayer[2]/BtnTakeSeat"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ATableAuthorizedToBuyInSeatsAMemberOnlyWithTheClubsVerificationCode()
    {
        var play = AtClubTable(4, Nine, ",\"AuthorizationToBuyIn\":true,\"VerificationCode\":\"4321\"");
        Assert.True(play.Shown("MessageForStartTable"));
        play.Do("reply isauthorizeduser [{\"Status\":false}]", "click ControllerPlayer[1]/BtnTakeSeat");
        Assert.Equal("{\"UserId\":\"7\",\"TableId\":\"CT1\"}", play.Sent("WebRPC").Single().Data);
        Assert.True(play.Shown("VerificationDialog"));

        play.Do("type InputVerificationCode 1111", "click BtnVerificationOk");
        Assert.Equal("Invelid verification code! Please contact to club Admin", Toast(play));
        Assert.Empty(play.Sent("Event"));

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
        play.Do("click ControllerPlayer[1]/BtnTakeSeat");
        Assert.True(play.Shown("ErrorDialog"));
        Assert.Equal("Please turn on location services", play.Text("TxtError"));
        Assert.Empty(play.Sent("Event"));
        try
        {
            Input.location.Configure(true, 12.5f, 77.5f, 900f);
            play.Do("click ControllerPlayer[1]/BtnTakeSeat", "wait 2");
            Assert.Contains("\"Latitude\":12.5,\"Longitude\":77.5,\"Altitude\":900.0", Event(play, PhotonEventCodes.REQUEST_SIT_PLAYER));
        }
        finally { Input.location.Configure(false, 0, 0, 0); }
    }

    [Fact]
    public void TheBuyInTopsUpOnConfirmAndStandsUpWhenItsTimeRunsOut()
    {
        var play = AtTable(Nine + "," + Seven.Replace("500", "0"));
        play.Do("event AUTO_TOPUP {\"result\":true,\"AvaibleBal\":1000,\"Score\":0,\"Time\":10}");
        Assert.Equal(new[] { "Buy-In", "1000", "100", "10s" }, new[] { "TxtDialogTitle", "TxtAvalBalance", "TxtTopupValue", "TxtAutoTopupTime" }.Select(play.Text));
        var slider = play.Find("SliderTopUp").GetComponent<Slider>();
        Assert.Equal(40, slider.maxValue);
        play.Do("set SliderTopUp 3", "call TopUpPopUP SliderTopUpButtonUp", "click BtnAutoConfirm");
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":null,\"TableId\":\"T1\",\"TopupAmount\":130}", Event(play, PhotonEventCodes.TOP_UP_RESPONCE));
        Assert.False(play.Shown("TopUpPopUP"));

        play.Do("event TOP_UP_RESPONCE {\"result\":true,\"chips\":\"130\",\"userId\":7}");
        Assert.Equal("130", play.Text("ControllerPlayer[1]/PlayerAmount_Text"));
        play.Do("event TOP_UP_RESPONCE {\"result\":false,\"userId\":7}");
        Assert.Equal("Unable to top Up try later", Toast(play));

        play.Do("event AUTO_TOPUP {\"result\":true,\"AvaibleBal\":1000,\"Score\":0,\"Time\":3}", "wait 3");
        Assert.Equal("{\"UserId\":7,\"Pos\":1}", Event(play, PhotonEventCodes.REQUEST_STAND_UP_PLAYER));
        Assert.False(play.Shown("TopUpPopUP"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TopUpAtAClubTableOffersWhatTheMaxBuyInLeavesAndConfirmsOnlyMoreThanNothing()
    {
        var play = AtClubTable(4, Nine + "," + Seven.Replace("500", "450"));
        play.Do("click ButtonMenu", "click ButtonTopUp");
        Assert.Contains("\"ClubId\":\"55\",\"TableId\":\"CT1\"", Event(play, PhotonEventCodes.TOP_UP));
        play.Do("event TOP_UP {\"result\":true,\"AvaibleBal\":1000,\"Score\":450}");
        Assert.Equal("Top Up", play.Text("TxtDialogTitle"));
        Assert.Equal("0", play.Text("TxtTopupValue"));
        Assert.Equal(5, play.Find("SliderTopUp").GetComponent<Slider>().maxValue);
        Assert.Contains("not interactable", play.Do("click TopUpPopUP/BtnConfirm"));

        play.Do("set SliderTopUp 5", "call TopUpPopUP SliderTopUpButtonUp", "click TopUpPopUP/BtnConfirm");
        Assert.Contains("\"TopupAmount\":50", Event(play, PhotonEventCodes.TOP_UP_RESPONCE));
    }

    [Fact]
    public void StandingUpFreesMySeatAndExitLeavesTheRoomForTheLobby()
    {
        var play = AtTable(Nine + "," + Seven);
        play.Do("click ButtonMenu", "click BtnStandUP");
        Assert.Equal("{\"UserId\":7,\"Pos\":1}", Event(play, PhotonEventCodes.REQUEST_STAND_UP_PLAYER));
        play.Do("event RESPO_STAND_UP_PLAYER {\"UserId\":7,\"Pos\":1}");
        Assert.Equal("", play.Text("ControllerPlayer[1]/PlayerName_Text"));
        Assert.True(TakeSeatShown(play, 1));

        play.Do("click ButtonMenu", "click ButtonExit");
        Assert.Equal("Exit To Lobby", play.Text("TxtLoading"));
        Assert.Equal("{\"UserId\":7,\"Pos\":-1}", Event(play, PhotonEventCodes.REQUEST_LEAVE_PLAYER));
        play.Do("event RESPONSE_LEAVE_PLAYER {\"UserId\":7,\"Pos\":-1}", "wait 1");
        Assert.Equal("Lobby", play.Scene);
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void TheClubOwnerStartsTheTableForEveryone()
    {
        var play = AtClubTable(1, Nine);
        Assert.True(play.Shown("BtnTableStart"));
        Assert.False(play.Shown("MessageForStartTable"));
        play.Do("reply updateistablestart []", "click BtnTableStart");
        var sent = GameServer.TakeSent();
        Assert.Contains(sent, r => r.Name == WebRpc.UPDATE_IS_TABLE_START && r.Data == "{\"ClubID\":\"55\",\"TableID\":\"CT1\",\"IsTableStart\":\"True\"}");
        Assert.Contains(sent, r => r.Kind == "Event" && r.Name == PhotonEventCodes.REQUEST_TABLE_START.ToString());
        Assert.Contains(sent, r => r.Kind == "RPC" && r.Name == "StartTable All");
        Assert.False(play.Shown("BtnTableStart"));
        Assert.True(ControllerTable.Instance.tableInfo.isTableStarted);
    }

    [Fact]
    public void ATableWhoseBootIsAboveThePlayersChipsIsNotJoined()
    {
        var play = new Play().InLobby();
        play.Find("LowBalancePopUp").SetActive(false);
        play.Do("reply gettableinfo " + Table().Replace("\"BootAmount\":10", "\"BootAmount\":5000"), "click BtnPlayNow", "wait 1");
        Assert.True(play.Shown("LowBalancePopUp"));
        Assert.Equal("Lobby", play.Scene);
        Assert.Empty(play.Sent("JoinRandomRoom"));
    }
}
