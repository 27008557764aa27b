/*
 * Drives the lobby through a Play harness with queued server replies, pushes, clicks, dropped
 * connections and waits. It then checks the WebRPC requests sent, the texts, shown objects,
 * toasts, scene and stored preferences. Each test starts from InLobby, which can take extra
 * replies to queue before entering. Several tests call Sent once and drop the result, so that the
 * next request check covers only what the following steps cause.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Three canned tables: R1 and R2 are RoyalFlush and M1 is Muflis. R2 has a minimum buy-in of
    /// 50000, above the 1200 chips the default lobby profile shows, while R1 needs only 100.
    /// </summary>
    const string Tables = "[{\"TableId\":\"R1\",\"TableName\":\"Royal A\",\"LobbyName\":\"Lobby\",\"GameType\":\"RoyalFlush\",\"CurrentPlayers\":2,\"MaxPlayer\":6,\"BootAmount\":10,\"InitialBet\":10,\"MinBuyIn\":100,\"CallTime\":\"0\"},"
        + "{\"TableId\":\"R2\",\"TableName\":\"Royal B\",\"LobbyName\":\"Lobby\",\"GameType\":\"RoyalFlush\",\"CurrentPlayers\":0,\"MaxPlayer\":5,\"BootAmount\":5000,\"InitialBet\":5000,\"MinBuyIn\":50000,\"CallTime\":\"0\"},"
        + "{\"TableId\":\"M1\",\"TableName\":\"Muflis A\",\"LobbyName\":\"Lobby\",\"GameType\":\"Muflis\",\"CurrentPlayers\":3,\"MaxPlayer\":4,\"BootAmount\":20,\"InitialBet\":20,\"MinBuyIn\":200,\"CallTime\":\"0\"}]";
    /// <summary>
    /// One club, id 12, whose UserID 7 matches the default user; the ClubItem rows clicked in later
    /// tests come from this answer.
    /// </summary>
    const string OneClub = "reply currentclub [{\"ClubId\":\"12\",\"ClubName\":\"Aces\",\"MemberType\":1,\"UserID\":\"7\",\"CurrentTables\":\"1\",\"imgUrl\":\"\"}]";

    /// <summary>
    /// Builds a club notification push. For example, Push(7, "12") gives push
    /// {"NotificationResponse":7,"ClubId":"12","UserId":"7"}. The user id is sent quoted, and it
    /// defaults to 7 so that the push targets the logged-in player.
    /// </summary>
    static string Push(int code, string club, int user = 7)
    {
        return "push {\"NotificationResponse\":" + code + ",\"ClubId\":\"" + club + "\",\"UserId\":\"" + user + "\"}";
    }

    /// <summary>
    /// Used after a discarded Sent call, so the names are those of requests made since that
    /// baseline.
    /// </summary>
    static string[] Names(Play play) { return play.Sent("WebRPC").Select(r => r.Name).ToArray(); }

    [Fact]
    public void TheLobbyAsksForItsDataAndShowsTheProfilesDiamondsChipsAndVipStatus()
    {
        // With no extra replies, the profile values 35 diamonds, 1200 chips and an inactive VIP
        // status come from the harness defaults.
        var play = new Play().InLobby();
        Assert.Equal("Lobby", play.Scene);
        // SkipWhile drops requests sent before getprofile, so only the lobby's own startup order
        // is compared.
        var names = play.Sent("WebRPC").Select(r => r.Name).SkipWhile(n => n != "getprofile").ToList();
        Assert.Equal(new[] { "getprofile", "currentclub", "getplanlist", "shop", "cdata", "getemail", "getcontactdetail", "notice", "previousgameinfo" }, names);
        Assert.Equal("35", play.Text("TextDiamond"));
        Assert.Equal("1200", play.Text("TextChips"));
        Assert.Equal("Inactivated", play.Text("TextPlayerStatus"));
        Assert.False(play.Shown("LoadingDialog"));
        Assert.Empty(play.Errors);

        // The reply is queued before GetUserProfile is called directly, so the refetch reads it.
        // CardType 2 with DayRemain 12 turns the status into "12 days left".
        play.Do("reply getprofile [{\"Diamond\":40,\"Chips\":900,\"CardType\":2,\"DayRemain\":12,\"IsCollect\":true,\"IsCollectedReferralBonus\":true}]",
            "call ControllerLobby GetUserProfile");
        Assert.Equal("12 days left", play.Text("TextPlayerStatus"));
        Assert.Equal("900", play.Text("TextChips"));
    }

    [Fact]
    public void TheActiveNoticesPopUpAndTheContactDetailsAreStored()
    {
        // Notice 2 is inactive. Notice 1 has a NoticeURL and an empty BannerURL, and notice 3 has
        // only a BannerURL.
        var play = new Play().InLobby(
            "reply notice [{\"Id\":1,\"IsActive\":true,\"BannerURL\":\"\",\"NoticeURL\":\"http://news.example/1\"},{\"Id\":2,\"IsActive\":false},{\"Id\":3,\"IsActive\":true,\"BannerURL\":\"http://news.example/3.png\"}]",
            "reply getcontactdetail [{\"Email\":\"help@club.example\",\"ContactNo\":\"555\"}]");
        // All three notices are kept, including the inactive one, but only the two active ones get
        // a popup.
        Assert.Equal(3, ControllerLobby.instance._NoticeList.Length);
        var notices = play.Find("DialogGameNoticeParent").transform;
        Assert.Equal(2, notices.childCount);
        // The banner button is interactable for the notice with a NoticeURL and not for the one
        // with only a BannerURL.
        Assert.True(notices.GetChild(0).Find("BtnBanner").GetComponent<Button>().interactable);
        Assert.False(notices.GetChild(1).Find("BtnBanner").GetComponent<Button>().interactable);
        Assert.Contains("\"Email\":\"help@club.example\"", PlayerPrefs.GetString("ContactDetail"));

        // [1] picks the second DialogGameNotice clone, and closing it removes that clone from the
        // parent.
        play.Do("click DialogGameNotice(Clone)[1]/BtnClose");
        Assert.Equal(1, notices.childCount);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void PlayNowAsksForALobbyTableAndAnEmptyAnswerSaysGameNotFound()
    {
        // Opening and closing the club detail selects this club, whose UnionId U1 later appears in
        // the play-now request.
        var play = new Play().InLobby("reply currentclub [{\"ClubId\":\"314\",\"MemberType\":4,\"ClubName\":\"Pi\",\"CurrentTables\":\"0\",\"UnionId\":\"U1\"}]");
        play.Do("click ClubItem(Clone)", "click DialogClubDetail/BtnClose");
        play.Sent("WebRPC");
        // The null answer is queued before the click, so BtnPlayNow sees an empty result and stays
        // in the lobby with a toast.
        play.Do("reply gettableinfo null", "click BtnPlayNow");
        // The ClubId and TableId are sent empty even though a club was viewed; only the UnionId is
        // carried over.
        Assert.Equal("{\"LobbyName\":\"Lobby\",\"ClubId\":\"\",\"TableId\":\"\",\"UnionId\":\"U1\",\"UserId\":7}", play.Sent("WebRPC").Single(r => r.Name == "gettableinfo").Data);
        Assert.Equal("Game not found!", play.Toast);
        Assert.False(play.Shown("LoadingPanel"));
        Assert.Equal("Lobby", play.Scene);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheLobbyListShowsEachGameTypesTablesAndARowJoinsItsTable()
    {
        var play = new Play().InLobby();
        play.Sent("WebRPC");
        Assert.False(play.Shown("ContentMuflis"));
        // The list reply is queued before the dialog opens, so its rows are built from Tables.
        play.Do("reply lobbytablelist " + Tables, "click BtnOpenDialogLobbySelection");
        Assert.Equal("{\"UserId\":\"7\"}", play.Sent("WebRPC").Single(r => r.Name == "lobbytablelist").Data);
        Assert.True(play.Shown("DialogLobbySelection"));
        Assert.Equal("1200", play.Text("RFChipsText"));
        Assert.Equal(2, play.Find("ContentRoyalFlush").transform.childCount);
        // Row [1] is Royal B. Its cells hold the name, seats as CurrentPlayers/MaxPlayer (0/5),
        // the boot amount and the minimum buy-in.
        Assert.Equal("Royal B", play.Text("ContentRoyalFlush/PrefabItemRoyalFlush(Clone)[1]/Child0/Child1"));
        Assert.Equal("0/5", play.Text("ContentRoyalFlush/PrefabItemRoyalFlush(Clone)[1]/Child1/Child0"));
        Assert.Equal("5000", play.Text("ContentRoyalFlush/PrefabItemRoyalFlush(Clone)[1]/Child2/Child0"));
        Assert.Equal("50000", play.Text("ContentRoyalFlush/PrefabItemRoyalFlush(Clone)[1]/Child3"));

        // The Muflis tab hides the RoyalFlush content, and its rows reuse the PrefabItemRoyalFlush
        // prefab.
        play.Do("click ButtonMuflis");
        Assert.False(play.Shown("ContentRoyalFlush"));
        Assert.Equal("3/4", play.Text("ContentMuflis/PrefabItemRoyalFlush(Clone)/Child1/Child0"));
        // The wait lets the delayed join run. The room lobby name is LobbyName and GameType joined
        // by an underscore, and the room joined is M1.
        play.Do("click ContentMuflis/PrefabItemRoyalFlush(Clone)", "wait 1");
        var join = play.Sent("JoinRandomRoom").Single();
        Assert.Equal("LobbyName=Lobby_Muflis", join.Name);
        Assert.Equal("lobby Lobby_Muflis (SqlLobby)", join.Data);
        Assert.Equal("Game", play.Scene);
        Assert.Equal("M1", PhotonNetwork.room.Name);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheLobbyListRefillsOnEachAnswerAndATableAboveThePlayersChipsIsNotJoined()
    {
        var play = new Play().InLobby("reply lobbytablelist " + Tables);
        play.Do("click BtnOpenDialogLobbySelection", "click ButtonCloseDialogLobbySelection");
        // Closing the dialog hides the rows built by the first answer.
        Assert.False(play.Shown("ContentRoyalFlush/PrefabItemRoyalFlush(Clone)[0]"));
        // Splitting on "}," and taking index 1 yields R2 without its closing brace, which "}]"
        // restores. The new answer therefore lists only R2, and the rows are rebuilt from it
        // rather than added to.
        play.Do("reply lobbytablelist [" + Tables.Split("},")[1] + "}]", "click BtnOpenDialogLobbySelection");
        Assert.Equal(1, play.Find("ContentRoyalFlush").transform.childCount);
        Assert.Equal(0, play.Find("ContentMuflis").transform.childCount);

        // R2's buy-in of 50000 exceeds 1200 chips, so a low-balance popup appears, no room is
        // joined and the scene stays Lobby.
        play.Do("click ContentRoyalFlush/PrefabItemRoyalFlush(Clone)", "wait 1");
        Assert.True(play.Shown("LowBalancePopUp"));
        Assert.False(play.Shown("LoadingDialog"));
        Assert.Empty(play.Sent("JoinRandomRoom"));
        Assert.Equal("Lobby", play.Scene);
    }

    [Fact]
    public void TheLobbysButtonsOpenItsDialogsAndTheMenuAndCareerTabsSwitch()
    {
        var play = new Play().InLobby();
        // Each dialog starts hidden and opens from the button named BtnOpenDialog plus the same
        // suffix.
        foreach (var dialog in new[] { "Mission", "Tutorial", "JoinClub", "Clubs", "NoticeDetails", "Defination" })
        {
            Assert.False(play.Shown("Dialog" + dialog));
            play.Do("click BtnOpenDialog" + dialog);
            Assert.True(play.Shown("Dialog" + dialog));
        }
        // After the loop, the latest WebRPC request is loginreward.
        Assert.Equal("loginreward", play.Sent("WebRPC").Last().Name);
        play.Do("click BtnCloseDialogMission", "click BtnCloseDialogClubs", "click BtnCloseDialogNoticeDetails");
        Assert.False(play.Shown("DialogMission") || play.Shown("DialogClubs") || play.Shown("DialogNoticeDetails"));

        Assert.False(play.Shown("ViewLobby/MenuPanel") || play.Shown("GoSitAndGo") || play.Shown("GoNLHReport"));
        play.Do("click ButtonMenu");
        Assert.True(play.Shown("ViewLobby/MenuPanel"));
        play.Do("click BtnSitAndGo");
        // Choosing Sit and Go hides the NLH view and closes the menu panel.
        Assert.True(play.Shown("GoSitAndGo") && !play.Shown("GoNLH") && !play.Shown("ViewLobby/MenuPanel"));
        play.Do("click ButtonMenu");
        Assert.True(play.Shown("ViewLobby/MenuPanel"));
        play.Do("click BtnNLH", "click BtnNLHReport");
        // The report and data sub-tabs exclude each other within each game view.
        Assert.True(play.Shown("GoNLH") && play.Shown("GoNLHReport") && !play.Shown("GoNLHData"));
        play.Do("click ButtonMenu", "click BtnSitAndGo", "click BtnSitAndGoReport", "click BtnSitAndGoData");
        Assert.True(play.Shown("GoSitAndGoData") && !play.Shown("GoSitAndGoReport"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AGuestCannotOpenTheJoinClubDialog()
    {
        // The profile reply is the harness login text with IsGuest true inserted before
        // IsLoggedIn.
        var play = new Play().InLobby("reply createuserprofile " + Play.LoggedIn.Replace("\"IsLoggedIn\"", "\"IsGuest\":true,\"IsLoggedIn\""));
        Assert.False(play.Shown("MessageToastComponet"));
        play.Do("click BtnOpenDialogJoinClub");
        Assert.False(play.Shown("DialogJoinClub"));
        Assert.True(play.Shown("MessageToastComponet/Message"));
        Assert.Equal("You are guest player", play.Toast);
    }

    [Fact]
    public void AnAcceptedJoinRequestRefreshesTheClubsAndALogoutPushReturnsToLogin()
    {
        var play = new Play().InLobby();
        play.Sent("WebRPC");
        // Code 7 for the player's own id refreshes the club list and toasts the acceptance.
        play.Do(Push(7, "12"));
        Assert.Equal(new[] { "currentclub" }, Names(play));
        Assert.Equal("Your request accepted in club 12", play.Toast);

        Assert.False(play.Shown("NotificationDialog"));
        // A push with Logout true fills the notification text. Confirming it after a wait returns
        // to Login and resets RememberLogin to 0.
        play.Do("push {\"Logout\":true,\"Message\":\"Logged in elsewhere\"}");
        Assert.Equal("Logged in elsewhere", play.Text("TxtNotification"));
        play.Do("click BtnNotificationOk", "wait 1");
        Assert.Equal("Login", play.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("RememberLogin"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ClubPushesActByWhetherTheClubViewIsOpen()
    {
        var play = new Play().InLobby(OneClub);
        // Codes 8 and 9 toast a rejection and a removal. The code 9 push for user 8 is ignored, so
        // the earlier toast stays.
        play.Do(Push(8, "15"));
        Assert.Equal("Your request rejected in club 15", play.Toast);
        play.Do(Push(9, "16"));
        Assert.Equal("Admin/Manager remove you from club 16", play.Toast);
        play.Do(Push(9, "17", 8));
        Assert.Equal("Admin/Manager remove you from club 16", play.Toast);
        play.Sent("WebRPC");
        // With no club view open, code 3 only refreshes the club list.
        play.Do(Push(3, "16"));
        Assert.Equal(new[] { "currentclub" }, Names(play));

        play.Do("click ClubItem(Clone)");
        Assert.True(play.Shown("DialogClubDetail"));
        play.Sent("WebRPC");
        // With club 12's detail open, a push for another club and codes 7 and 3 send nothing.
        // Codes 13 and 1 for club 12 request its tables and its member list, in that order.
        play.Do(Push(13, "99"), Push(7, "12"), Push(3, "12"));
        Assert.Empty(Names(play));
        play.Do(Push(13, "12"), Push(1, "12"));
        Assert.Equal(new[] { "clubtables", "clubmembernewList" }, Names(play));

        // With Logout false, confirming the notification only closes it, and the player stays in
        // the lobby.
        play.Do("push {\"Logout\":false,\"Message\":\"Maintenance soon\"}", "click BtnNotificationOk");
        Assert.False(play.Shown("NotificationDialog"));
        Assert.Equal("Lobby", play.Scene);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AfterADroppedConnectionTheLobbyReloadsTheProfileAndTheSelectedClub()
    {
        var play = new Play().InLobby(OneClub);
        // This queued reply is the one the reconnect reads, which is why the chips show 700.
        play.Do("reply getprofile [{\"Diamond\":50,\"Chips\":700,\"IsCollect\":true,\"IsCollectedReferralBonus\":true}]");
        play.Sent("WebRPC");
        play.Do("drop", "wait 1");
        Assert.Equal(new[] { "getprofile" }, Names(play));
        Assert.Equal("700", play.Text("TextChips"));

        play.Do("click ClubItem(Clone)");
        play.Sent("WebRPC");
        // With club 12 selected, the reconnect also reloads that club's tables, notifications and
        // members, and every request after getprofile carries the club id "12".
        play.Do("drop", "wait 1");
        var sent = play.Sent("WebRPC");
        Assert.Equal(new[] { "getprofile", "clubtables", "cnotification", "clubmembers", "clubmembernewList" }, sent.Select(r => r.Name));
        Assert.All(sent.Skip(1), r => Assert.Contains(":\"12\"", r.Data));
    }
}
