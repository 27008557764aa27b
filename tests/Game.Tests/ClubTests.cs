/*
 * Drives the lobby's club screens with xUnit through the Play harness. Each test queues canned
 * server answers ("reply name json"), then clicks, types, sets controls, calls methods and waits,
 * and finally asserts on texts, shown objects, toasts and the WebRPC requests the game sent.
 * InClub is the common setup that enters the lobby and opens club 101. Sent turns recorded
 * requests into "name json" strings for exact comparison. Play.Sent is often called with its
 * result dropped, which clears earlier requests so the next assertion sees only the new ones. The
 * JSON constants are shared fixtures whose values are chosen so that sorts, caps and totals give
 * distinct, checkable results.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ClubTests
{
    /// <summary>
    /// The two clubs differ as follows. Club 101 (Aces) has MemberType 1 and rake options 0, 3 and
    /// 5. Club 102 (Kings) has MemberType 4 and a UnionId. The list test expects the member-type
    /// icon only on the first and the union icon on the second.
    /// </summary>
    const string Clubs = "reply currentclub [{\"ClubId\":\"101\",\"MemberType\":1,\"ClubName\":\"Aces\",\"CurrentTables\":\"2\",\"Clublevel\":2,\"RakeOption\":\"0,3,5\"},"
        + "{\"ClubId\":\"102\",\"MemberType\":4,\"ClubName\":\"Kings\",\"CurrentTables\":\"0\",\"UnionId\":\"U1\"}]";
    /// <summary>
    /// One running table of club 101. RunningTime 3600 feeds the countdown checked in the table
    /// test. MaxBlind, the player counts, CallTime and BootAmount feed the tile texts.
    /// </summary>
    const string Table = "{\"TableName\":\"Friday\",\"MaxBlind\":3,\"CurrentPlayers\":2,\"MaxPlayer\":6,\"RunningTime\":\"3600\",\"isTableStarted\":true,\"CallTime\":\"00:10:00\","
        + "\"AuthorizationToBuyIn\":true,\"BootAmount\":10,\"GameType\":\"RoyalFlush\",\"ClubId\":\"101\",\"TableId\":\"T1\"}";
    /// <summary>
    /// The three members are Seven (UserID 7, the ID the requests send as the player), Bob (8, type
    /// 4, with a remark) and Carl (9, type 3). Rack, Winning and Hands are ordered differently
    /// among them, so each sort in the members test gives a distinct order. pendingchips sets the
    /// claim-back cap.
    /// </summary>
    const string Members = "reply clubmembers [{\"ClubID\":\"101\",\"PlayerName\":\"Seven\",\"UserID\":7,\"NewUserId\":\"N7\",\"Rack\":5,\"Winning\":-20,\"Hands\":40,\"Chips\":\"900\",\"pendingchips\":300,\"membertype\":1},"
        + "{\"ClubID\":\"101\",\"PlayerName\":\"Bob\",\"UserID\":8,\"NewUserId\":\"N8\",\"Rack\":50,\"Winning\":100,\"Hands\":4,\"Chips\":\"100\",\"pendingchips\":60,\"membertype\":4,\"Remark\":\"Bobby\",\"remarkDef\":\"plays late\"},"
        + "{\"ClubID\":\"101\",\"PlayerName\":\"Carl\",\"UserID\":9,\"NewUserId\":\"N9\",\"Rack\":20,\"Winning\":0,\"Hands\":400,\"Chips\":\"50\",\"pendingchips\":40,\"membertype\":3}]";

    /// <summary>In the lobby with two clubs, the first (Aces, owned by the player) opened on its tables.</summary>
    static Play InClub(params string[] replies)
    {
        // Clubs goes first so the lobby's currentclub request finds its answer; any extra replies
        // follow it.
        var play = new Play().InLobby(new[] { Clubs }.Concat(replies).ToArray());
        // These replies are queued in another order than the requests go out (clubtables,
        // cnotification, clubmembernewList, getemail in the first test), so replies are paired
        // with requests by name. getemail gets no reply. The one-second wait lets the opened club
        // finish loading.
        play.Do("reply clubtables [" + Table + "]", "reply clubmembernewList []", "reply cnotification []", "click ClubItem(Clone)[0]", "wait 1");
        return play;
    }

    /// <summary>
    /// Each recorded WebRPC becomes "name json", so a test can compare whole request bodies.
    /// </summary>
    static string[] Sent(Play play) { return play.Sent("WebRPC").Select(r => r.Name + " " + r.Data).ToArray(); }

    [Fact]
    public void TheClubListShowsEachClubAndOpeningOneRequestsItsDataAndReopensAtTheNextLobbyStart()
    {
        var play = new Play().InLobby(Clubs);
        Assert.Equal("Aces", play.Text("ClubItem(Clone)[0]/ClubName"));
        Assert.Equal("Club ID : 101", play.Text("ClubItem(Clone)[0]/ClubID"));
        Assert.Equal("Tables : 2", play.Text("ClubItem(Clone)[0]/CurrentTable"));
        Assert.True(play.Shown("ClubItem(Clone)[0]/MemberTypeIcon"));
        Assert.False(play.Shown("ClubItem(Clone)[1]/MemberTypeIcon"));
        Assert.True(play.Shown("ClubItem(Clone)[1]/UnionIcon"));
        // The result is dropped: this clears the requests made while entering the lobby, as the
        // exact list asserted after the click shows.
        play.Sent("WebRPC");

        play.Do("click ClubItem(Clone)[0]");
        // Opening a club asks for its tables, notifications, join requests and mail, in this
        // order. It also stores the club ID as the selected club.
        Assert.Equal(new[] { "clubtables", "cnotification", "clubmembernewList", "getemail" }, play.Sent("WebRPC").Select(r => r.Name));
        Assert.Equal("Aces", play.Text("DialogClubDetail/ClubName"));
        Assert.Equal("101", ControllerLobby.SelectedClubId);

        // Reloading the lobby scene must reopen club 101 from SelectedClubId: its tables are
        // requested again and its detail dialog returns.
        SceneManager.LoadSceneAsync(Constant.SCENE_LOBBY);
        play.Do("wait 1");
        Assert.Contains(play.Sent("WebRPC"), r => r.Name == "clubtables" && r.Data.Contains("\"101\""));
        Assert.Equal("Club ID : 101", play.Text("DialogClubDetail/ClubID"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheLastOpenedClubComesFirstInTheNextList()
    {
        var play = new Play().InLobby(Clubs);
        // After Kings is opened, the list is rebuilt through ControllerLobby.CurrentClubs, and the
        // last opened club moves to the top.
        play.Do("click ClubItem(Clone)[1]", "call ControllerLobby CurrentClubs");
        Assert.Equal("Kings", play.Text("ClubItem(Clone)[0]/ClubName"));
        Assert.Equal("Aces", play.Text("ClubItem(Clone)[1]/ClubName"));
    }

    [Fact]
    public void CreatingAClubOpensItOrShowsTheServersErrorAndAGuestIsRefused()
    {
        var play = new Play().InLobby();
        // Success "1" is the failing answer here: its ErrorMSG appears as a toast and no club
        // opens. The later Success "0" opens the new club.
        play.Do("reply createclub [{\"Success\":\"1\",\"ErrorMSG\":\"You already own a club\"}]", "call ClubHandler OnClickCreateClub");
        Assert.Equal("You already own a club", play.Toast);
        play.Do("reply createclub [{\"Success\":\"0\",\"clubid\":\"103\",\"clubName\":\"New Club\",\"RakeOption\":\"0,2\"}]", "reply clubtables []",
            "call ClubHandler OnClickCreateClub");
        Assert.Equal("New Club", play.Text("DialogClubDetail/ClubName"));
        Assert.Equal("Create table", play.Text("ClubTableItem(Clone)/TableName"));
        // SkipWhile drops the requests made before the first createclub. The failed attempt is
        // still sent. The successful one is followed by the club's tables, a new club list and the
        // club info.
        Assert.Equal(new[] { "createclub", "createclub", "clubtables", "currentclub", "getclubinfo" },
            play.Sent("WebRPC").Select(r => r.Name).SkipWhile(n => n != "createclub"));

        // A text replace puts "IsGuest":true just before the IsLoggedIn key of the login answer,
        // giving a guest profile.
        var guest = new Play().InLobby("reply createuserprofile " + Play.LoggedIn.Replace("\"IsLoggedIn\"", "\"IsGuest\":true,\"IsLoggedIn\""));
        guest.Sent("WebRPC");
        guest.Do("call ClubHandler OnClickCreateClub");
        Assert.Equal("You are guest player ", guest.Toast);
        // The guest is refused on the device with a toast, and no request is sent.
        Assert.Empty(guest.Sent("WebRPC"));
    }

    [Fact]
    public void TheClubShowsItsTablesAndATableTileJoinsTheTable()
    {
        var play = InClub();
        // Index 0 is the create-table tile; the club's real tables start at index 1.
        Assert.Equal("Create table", play.Text("ClubTableItem(Clone)[0]/TableName"));
        Assert.Equal("Friday", play.Text("ClubTableItem(Clone)[1]/TableName"));
        Assert.Equal("Max Blinds : 3", play.Text("ClubTableItem(Clone)[1]/Blinds"));
        Assert.Equal("2/6", play.Text("ClubTableItem(Clone)[1]/CurrentPlayer_MaxPlayer"));
        Assert.Equal("CT : 00:10:00", play.Text("ClubTableItem(Clone)[1]/CallTime"));
        Assert.Equal("Boot : 10", play.Text("ClubTableItem(Clone)[1]/BootAmount"));
        string running = play.Text("ClubTableItem(Clone)[1]/StartingTime");
        play.Do("wait 3");
        // After three seconds the StartingTime text sorts before its earlier value, so it counts
        // down. The ordinal compare relies on the text keeping the same layout.
        Assert.True(string.CompareOrdinal(play.Text("ClubTableItem(Clone)[1]/StartingTime"), running) < 0);
        play.Sent("WebRPC");

        // The member-detail answer sets the profile's chips to 250, checked below, before the
        // table info moves the player into the Game scene.
        play.Do("reply getclubmemberdetail [{\"Chips\":250}]",
            "reply gettableinfo {\"TableId\":\"T1\",\"TableName\":\"Friday\",\"LobbyName\":\"Club_101\",\"ClubId\":\"101\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":6,\"BootAmount\":10,\"CallTime\":\"0\"}",
            "call ClubTableItem(Clone)[1] OnClickTable", "wait 1");
        // Take(2) checks only the first two requests and their order.
        Assert.Equal(new[] { "getclubmemberdetail", "gettableinfo" }, play.Sent("WebRPC").Select(r => r.Name).Take(2));
        Assert.Equal(250, Preference.GetUserProfile().Chips);
        Assert.Equal("Game", play.Scene);
    }

    [Fact]
    public void CreatingATableSendsTheFormAndRefreshesTheTables()
    {
        var play = InClub();
        // The create form sits inside the create-table tile and is hidden until that tile is
        // clicked.
        const string form = "ClubTableItem(Clone)[0]/CreateNewTableDialog";
        Assert.False(play.Shown(form));
        // This answer's msg is not Success, so confirming only shows it as a toast. No table
        // refresh follows, so Single finds exactly one request.
        play.Do("call ClubTableItem(Clone)[0] OnClickTable", "reply createctable [{\"ClubID\":\"101\",\"msg\":\"Table limit reached\"}]");
        play.Sent("WebRPC");
        play.Do("click " + form + "/BtnConfirm");
        // These are the defaults of an untouched form: Royal Flush, boot 1, 6 players, 30-second
        // actions, TableLife 60, no rake or cap, and all three restrictions off.
        Assert.Equal("createctable {\"clubid\":\"101\",\"TableName\":\"UnnamedTable\",\"GameType\":\"RoyalFlush\",\"MinBuyIn\":100,\"MaxBuyIn\":500,\"IsPotLimit\":true,"
            + "\"BootAmount\":1,\"MaxChaal\":4,\"MaxPot\":512,\"MaxPlayer\":6,\"ActionTime\":30,\"MaxBlind\":3,\"Rake\":0,\"Cap\":0,\"AuthorizationToBuyIn\":false,"
            + "\"GPSrestrict\":false,\"IPrestrict\":false,\"TableLife\":60.0,\"ShowValue\":1,\"CallTime\":0,\"IsSidePot\":true,\"UnionId\":null}", Sent(play).Single());
        Assert.Equal("Table limit reached", play.Toast);

        // Each control changes one field: BtnMuflish gives GameType Muflis, sMaxPlayer 0 gives 2
        // players, sCallTime 2 gives CallTime 20, sTableTimeLine 2 gives TableLife 180, the rake
        // and cap lists give Rake 5 and Cap 2, and the three on/off buttons turn their flags true.
        play.Do("type " + form + "/TxtTableName Friday", "click " + form + "/BtnMuflish", "set " + form + "/tBtnActionTime_15Sec true",
            "set " + form + "/tBtnMaxBlind_5 true", "set " + form + "/sMaxPlayer 0", "set " + form + "/sCallTime 2", "set " + form + "/sBootAmount 3",
            "set " + form + "/sMaxBuyIn 1", "set " + form + "/sTableTimeLine 2", "set " + form + "/dRakeList 5", "set " + form + "/dCapList 2xBoot",
            "click " + form + "/BtnAuthorizedToBuyInOnOff", "click " + form + "/BtnIPRestictionOnOff", "click " + form + "/BtnGPSRestrictionOnOff",
            "reply createctable [{\"ClubID\":\"101\",\"msg\":\"Success\"}]", "click " + form + "/BtnConfirm");
        var sent = Sent(play);
        // Boot slider 3 gives boot 4. MinBuyIn, MaxChaal and MaxPot keep the same multiples of the
        // boot as the defaults, 100, 4 and 512 times: boot 1 gives 100, 4 and 512, and boot 4
        // gives 400, 16 and 2048.
        Assert.Equal("createctable {\"clubid\":\"101\",\"TableName\":\"Friday\",\"GameType\":\"Muflis\",\"MinBuyIn\":400,\"MaxBuyIn\":2500,\"IsPotLimit\":true,"
            + "\"BootAmount\":4,\"MaxChaal\":16,\"MaxPot\":2048,\"MaxPlayer\":2,\"ActionTime\":15,\"MaxBlind\":5,\"Rake\":5,\"Cap\":2,\"AuthorizationToBuyIn\":true,"
            + "\"GPSrestrict\":true,\"IPrestrict\":true,\"TableLife\":180.0,\"ShowValue\":1,\"CallTime\":20,\"IsSidePot\":true,\"UnionId\":null}", sent[0]);
        // A Success answer makes the club's tables be requested again.
        Assert.StartsWith("clubtables", sent[1]);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheCreateFormSendsTheRakeItShowsAndKeepsNoLimitForANewBoot()
    {
        // This getclubinfo answer supplies the rake options 5, 0 and 3 for the form's rake list,
        // from which the test picks 3.
        var play = InClub("reply getclubinfo [{\"ClubId\":\"101\",\"MemberType\":1,\"ClubName\":\"Aces\",\"RakeOption\":\"5,0,3\"}]");
        const string form = "ClubTableItem(Clone)[0]/CreateNewTableDialog";
        play.Do("call ClubTableItem(Clone)[0] OnClickTable", "set " + form + "/dRakeList 3", "set " + form + "/sMaxChaal 13", "set " + form + "/sMaxPot 8");
        // Slider values 13 and 8 are shown as No Limit. Changing the boot afterwards keeps No
        // Limit rather than recomputing both limits from the new boot.
        Assert.Equal("No Limit", play.Text(form + "/TxtMaxChaal"));
        play.Do("set " + form + "/sBootAmount 1");
        Assert.Equal("No Limit", play.Text(form + "/TxtMaxChaal"));
        Assert.Equal("No Limit", play.Text(form + "/TxtMaxPot"));
        play.Sent("WebRPC");
        play.Do("click " + form + "/BtnConfirm");
        var request = Sent(play).Single();
        Assert.Contains("\"Rake\":3", request);
        // No Limit goes out as MaxChaal -1 for the chaal and as IsPotLimit false for the pot.
        Assert.Contains("\"MaxChaal\":-1", request);
        Assert.Contains("\"IsPotLimit\":false", request);
    }

    [Fact]
    public void TheMembersListSortsSearchesAndAnswersJoinRequests()
    {
        var play = InClub(Members);
        play.Do("click BtnMembers");
        Assert.Equal("Total Member : 3", play.Text("AdminMemberContainer/TotalMember"));
        // The default order is by Rack, lowest first: Seven 5, Carl 20, Bob 50.
        Assert.Equal(new[] { "Name : Seven", "Name : Carl", "Name : Bob" }, Rows(play, "MemberItemContainer", "Name"));
        Assert.Equal(new[] { "5", "20", "50" }, Rows(play, "MemberItemContainer", "FilterOn"));
        Assert.False(play.Shown("FilterObjects"));
        // The Winner filter sorts by Winning from high to low and marks gains with a plus sign:
        // Bob +100, Carl 0, Seven -20.
        play.Do("call DialogMembers OnClickFilterButton", "set FilterObjects/Winner true", "call DialogMembers OnSelectFilter 2");
        Assert.Equal("Winning", play.Text("AdminMemberContainer/FilterOutPut"));
        Assert.Equal(new[] { "+100", "0", "-20" }, Rows(play, "MemberItemContainer", "FilterOn"));
        play.Do("call DialogMembers OnClickFilterButton", "set FilterObjects/Hands true", "call DialogMembers OnSelectFilter 3");
        // The Hands filter sorts from high to low (Carl 400, Seven 40, Bob 4), and choosing it
        // switches the Winner toggle off.
        Assert.Equal(new[] { "Name : Carl", "Name : Seven", "Name : Bob" }, Rows(play, "MemberItemContainer", "Name"));
        Assert.False(play.Find("FilterObjects/Winner").GetComponent<Toggle>().isOn);

        // The search finds Bob by his member ID N8 although the typed text is lower case.
        play.Do("type txtSearchMemberAdmin n8");
        Assert.Equal(new[] { "Name : Bob" }, Rows(play, "MemberItemContainer", "Name"));
        play.Do("type txtSearchMemberAdmin zz");
        Assert.Empty(Rows(play, "MemberItemContainer", "Name"));
        Assert.Equal("No data found!", play.Toast);

        // Dan is kept as a constant because he is the request still left after Eve is answered.
        const string dan = "{\"ClubID\":\"101\",\"PlayerName\":\"Dan\",\"UserID\":11,\"NewUserId\":\"N11\",\"msg\":\"let me in\"}";
        play.Do("reply clubmembernewList [" + dan + ",{\"ClubID\":\"101\",\"PlayerName\":\"Eve\",\"UserID\":12,\"NewUserId\":\"N12\",\"msg\":\"me too\"}]",
            "call DialogMembers OnClickNewMember");
        Assert.Equal(new[] { "let me in", "me too" }, Rows(play, "NewMemberItemContainer", "TxtMessage"));
        Assert.False(play.Shown("MemberItemContainer"));
        play.Sent("WebRPC");
        // Eve, the second request (UserID 12), is answered with 1, which the toast shows is a
        // rejection. The join-request list is then fetched again, and only Dan remains.
        play.Do("reply clubmemberactive [{\"ActiveStatus\":\"1\"}]", "reply clubmembernewList [" + dan + "]", "call NewMemberItem(Clone)[1] AcceptOrRejectRequest 1");
        Assert.Equal(new[] { "clubmemberactive {\"ClubID\":\"101\",\"memberID\":\"12\",\"ActiveStatus\":\"1\"}", "clubmembernewList {\"ClubID\":\"101\"}" }, Sent(play));
        Assert.Equal("Member rejected successfully", play.Toast);
        Assert.Equal(new[] { "let me in" }, Rows(play, "NewMemberItemContainer", "TxtMessage"));
        // Answering Dan with 0 accepts him. The empty list that follows brings up the no-data
        // text.
        play.Do("reply clubmemberactive [{\"ActiveStatus\":\"0\"}]", "reply clubmembernewList []", "call NewMemberItem(Clone) AcceptOrRejectRequest 0");
        Assert.Equal(new[] { "clubmemberactive {\"ClubID\":\"101\",\"memberID\":\"11\",\"ActiveStatus\":\"0\"}", "clubmembernewList {\"ClubID\":\"101\"}" }, Sent(play));
        Assert.Equal("Member added to your club successfully", play.Toast);
        Assert.True(play.Shown("txtNoDataFound"));
        Assert.Empty(play.Errors);
    }

    static string[] Rows(Play play, string list, string text)
    {
        // This collects the active texts with the given name under the list, in hierarchy order.
        // includeInactive is false, so rows in hidden parts are left out.
        return play.Find(list).GetComponentsInChildren<Text>(false).Where(t => t.name == text).Select(t => Commands.Plain(t.text)).ToArray();
    }

    [Fact]
    public void AMembersDetailsEditTheRemarkGrantOrRevokeARoleAndDeleteTheMember()
    {
        var play = InClub(Members);
        play.Do("click BtnMembers");
        Assert.False(play.Shown("MemberDetails"));
        // Details open for Carl and then Bob, rows 1 and 2 of the Rack order, and the second call
        // decides what the panel shows.
        play.Do("call MemberItemContainer/MemberItem(Clone)[1] GetMemberDetails", "call MemberItemContainer/MemberItem(Clone)[2] GetMemberDetails",
            "click BtnAgentDownline");
        Assert.DoesNotContain(Sent(play), r => r.StartsWith("clubagentdownlineget")); // Bob, shown after the agent Carl, is no agent
        Assert.Equal("Bobby", play.Text("MemberDetails/Name"));
        // play.Shown serves as the predicate: none of these popups may be open right after the
        // details appear.
        Assert.DoesNotContain(new[] { "MemberEdit", "GrantAuthPopUp", "DeleteMemeberPopUp", "goAgentDataDialog", "goAgentDownlineDialog" }, play.Shown);
        Assert.Equal("Name : Bob ID : N8", play.Text("MemberDetails/Name_ID"));
        Assert.Equal("100", play.Text("MemberDetails/Winning"));
        play.Sent("WebRPC");
        // The Header text is sent as remark and the Body as remarkDef; the panel's Remark then
        // shows the body.
        play.Do("call MemberDetails EditMemberRemark", "type MemberEdit/Header Bobby B", "type MemberEdit/Body owes 50", "call MemberDetails UpdateMemberRemark");
        Assert.Equal("cbmemediting {\"clubid\":\"101\",\"UserID\":\"8\",\"remark\":\"Bobby B\",\"remarkDef\":\"owes 50\"}", Sent(play).Single());
        Assert.Equal("owes 50", play.Text("MemberDetails/Remark"));

        // Role codes, as the requests show them: granting authority makes Bob 3 and adds the
        // agent-data button. The manager toggle with its confirm popup makes him 2. Revoking
        // returns him to 4 and locks the agent toggle.
        play.Do("set AdminFunctionality/GrantAuthorityButton true");
        Assert.Equal("cbmemgrantauth {\"ClubID\":\"101\",\"UserID\":\"8\",\"MemberType\":\"3\"}", Sent(play).Single());
        Assert.True(play.Shown("AdminFunctionality/BtnAgentData"));
        play.Do("set AdminFunctionality/ManagerButton true");
        Assert.True(play.Shown("GrantAuthPopUp"));
        play.Do("call MemberDetails GrantAuthorityConfirm");
        Assert.Equal("cbmemgrantauth {\"ClubID\":\"101\",\"UserID\":\"8\",\"MemberType\":\"2\"}", Sent(play).Single());
        play.Do("set AdminFunctionality/GrantAuthorityButton false");
        Assert.Equal("cbmemgrantauth {\"ClubID\":\"101\",\"UserID\":\"8\",\"MemberType\":\"4\"}", Sent(play).Single());
        Assert.False(play.Find("AdminFunctionality/AgentButton").GetComponent<Toggle>().interactable);

        // Deletion needs a confirmation. FromUserId is the player's ID 7, and on success Bob
        // leaves the list.
        play.Do("reply clubmemdel []", "call MemberDetails OnClickDeleteMember", "call MemberDetails OnClickConfirmDelete");
        Assert.Equal("clubmemdel {\"clubid\":\"101\",\"UserID\":\"8\",\"FromUserId\":\"7\"}", Sent(play).Single());
        Assert.Equal("Member deleted successfully", play.Toast);
        Assert.Equal(new[] { "Name : Seven", "Name : Carl" }, Rows(play, "MemberItemContainer", "Name"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AnEditOrARoleChangeTouchesOnlyThatMember()
    {
        var play = InClub(Members);
        // Bob's remark is edited and then the player's own row is opened: it must show Seven, not
        // the edited member, and no admin controls.
        play.Do("click BtnMembers", "call MemberItemContainer/MemberItem(Clone)[2] GetMemberDetails",
            "call MemberDetails EditMemberRemark", "type MemberEdit/Body owes 50", "call MemberDetails UpdateMemberRemark",
            "call MemberItemContainer/MemberItem(Clone)[0] GetMemberDetails");
        Assert.Equal("Name : Seven ID : N7", play.Text("MemberDetails/Name_ID"));
        Assert.False(play.Shown("MemberDetails/AdminFunctionality"));
        // After Bob gets a role and the club is reopened, the player's own member type must still
        // be 1.
        play.Do("call MemberItemContainer/MemberItem(Clone)[2] GetMemberDetails", "set AdminFunctionality/GrantAuthorityButton true",
            "click DialogClubDetail/BtnClose", "click ClubItem(Clone)[0]");
        Assert.Equal(1, Preference.GetMemberType());
    }

    [Fact]
    public void TheCounterSendsOutAndClaimsBackChipsSendsAVipItemAndShowsTheTradeRecord()
    {
        var play = InClub(Members, "reply shop [{\"ItemID\":\"V30\",\"ItemType\":\"VIP Card\",\"CardName\":\"Gold VIP\",\"days\":30,\"requireddiamond\":10,\"ItemIcon\":\"\"},"
            + "{\"ItemID\":\"E7\",\"ItemType\":\"Emoji\",\"days\":7,\"requireddiamond\":2,\"ItemIcon\":\"\"}]");
        // Sending out with nobody selected is refused with a toast, and no trade panel opens.
        play.Do("click BtnCounter", "call DialogCounter onClickSendOutButton");
        Assert.Equal("Please select member", play.Toast);
        Assert.DoesNotContain(new[] { "ChipSendOutComponent", "SendVIPComponent", "TradeRecordComponent", "VIP_Item_Container", "AddChipsInClub" }, play.Shown);
        // The counter starts from Seven's club chips, 900.
        Assert.Equal("900", play.Text("ClubChips_Text"));

        play.Do("set TradeComponent/_ClubMember(Clone)[1]/SelectMember true", "set TradeComponent/_ClubMember(Clone)[2]/SelectMember true",
            "call DialogCounter onClickSendOutButton", "type EnterMoneyToSend 2000");
        Assert.Equal("900", play.Find("EnterMoneyToSend").GetComponent<InputField>().text);
        Assert.Equal("Total : 1890", play.Text("TradeCommision_Text"));
        play.Do("call DialogCounter onClickSendOutConfirmButton");
        Assert.Equal("Insufficient club balance", play.Toast);
        play.Sent("WebRPC");
        // A negative amount is refused before any request is made.
        play.Do("type EnterMoneyToSend -100", "call DialogCounter onClickSendOutConfirmButton");
        Assert.Equal("please enter the amount", play.Toast);
        // Sending 100 each to Bob and Carl sends both IDs with commission 10, which is 5 percent
        // of 200. The answer's 690 (900 − 210) becomes the shown balance.
        play.Do("type EnterMoneyToSend 100", "reply clubtraderequest [{\"msg\":\"Success\",\"transType\":\"0\",\"clubchips\":\"690\"}]",
            "call DialogCounter onClickSendOutConfirmButton");
        Assert.Equal("clubtraderequest {\"FromUserID\":\"7\",\"ClubID\":\"101\",\"UserID\":[\"8\",\"9\"],\"amount\":\"100\",\"commission\":\"10\",\"transType\":\"0\",\"IsClaimBack\":false,\"UnionId\":null}",
            Sent(play)[0]);
        Assert.Equal("Chips send out successfully", play.Toast);
        Assert.Equal("690", play.Text("RFChipBalance"));

        // Claim-back is capped per player at the smaller pending amount of those selected: Bob 60,
        // Carl 40, so 40. Typing 50 is refused, and 30 goes through with commission 0.
        play.Do("set TradeComponent/_ClubMember(Clone)[1]/SelectMember true", "set TradeComponent/_ClubMember(Clone)[2]/SelectMember true",
            "call DialogCounter onClickClaimBackButton", "type EnterMoneyToSend 50", "call DialogCounter onClickSendOutConfirmButton");
        Assert.Equal("Max claim-back per player: 40", play.Text("TxtMinClaimBackStatus"));
        Assert.Equal("Insufficient member balance", play.Toast);
        play.Do("type EnterMoneyToSend -30", "call DialogCounter onClickSendOutConfirmButton");
        Assert.Equal("please enter the amount", play.Toast);
        play.Do("type EnterMoneyToSend 30", "reply clubtraderequest [{\"msg\":\"Success\",\"transType\":\"1\",\"clubchips\":\"960\"}]",
            "call DialogCounter onClickSendOutConfirmButton");
        Assert.Contains("\"amount\":\"30\",\"commission\":\"0\",\"transType\":\"1\",\"IsClaimBack\":true", Sent(play)[0]);
        Assert.Equal("Chips claim back successfully", play.Toast);

        play.Do("call DialogCounter OnClickSendVIP", "call DialogCounter OnClickSendVIP_Button");
        Assert.Equal("Please select member", play.Toast);
        // A VIP item goes to one receiver only: selecting the second member clears the first, and
        // the item goes to Carl (9).
        play.Do("set SendVIP_Member(Clone)[1]/SelectMember true", "set SendVIP_Member(Clone)[2]/SelectMember true");
        Assert.False(play.Find("SendVIP_Member(Clone)[1]/SelectMember").GetComponent<Toggle>().isOn);
        play.Do("call DialogCounter OnClickSendVIP_Button");
        Assert.Equal("Gold VIP", play.Text("VIP_Items(Clone)/ItemName"));
        // The answer's Diamond 25 becomes the shown diamond count.
        play.Do("reply clubvipsend [{\"msg\":\"success\",\"Diamond\":25}]", "click VIP_Items(Clone)/BtnSend");
        Assert.Equal("clubvipsend {\"ClubID\":\"101\",\"UserID\":\"7\",\"ReciverID\":\"9\",\"ItemID\":\"V30\",\"IsGift\":true,\"UnionId\":null}", Sent(play).Single());
        Assert.Equal("Item Sent Successfully", play.Toast);
        Assert.Equal("25", play.Text("TextDiamond"));
        Assert.Equal("1200", play.Text("TextChips"));

        // Two trade records are supplied; the search below finds the VIP one by "n9" within its
        // narration.
        play.Do("reply clubtraderecord [{\"UserName\":\"Seven\",\"Narration\":\"Send out 100 chips to N8\",\"dtDate\":\"10-12-2026\",\"Amount\":100},"
            + "{\"UserName\":\"Seven\",\"Narration\":\"VIP card to N9\",\"IsVip\":true,\"VIPItemUrl\":\"\"}]", "call DialogCounter OnClickTradeRecord");
        Assert.Equal(new[] { "Send out 100 chips to N8", "VIP card to N9" }, Rows(play, "TradeRecordComponent", "Narration"));
        play.Do("type txtSearchTrade n9");
        Assert.Equal(new[] { "VIP card to N9" }, Rows(play, "TradeRecordComponent", "Narration"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void HeartsBecomeClubChipsAndAClubLevelIsBoughtWithDiamonds()
    {
        // The profile gives 350 hearts (its Diamond) at 50 chips per heart.
        var play = InClub(Members, "reply getprofile [{\"Diamond\":350,\"Chips\":1200,\"HeartRate\":50,\"IsCollect\":true,\"IsCollectedReferralBonus\":true}]");
        play.Do("click BtnCounter");
        Assert.False(play.Shown("AddChipsInClub"));
        // Typing 150 shows 150 × 50 = 7500 chips, but confirm then needs a multiple of 100. After
        // that, 0 is invalid and 400 exceeds the 350 held.
        play.Do("call DialogCounter OnClickPlusButton", "type InputHearts 150", "call AddChipsInClub OnEndEditDiamond");
        Assert.Equal("1 Heart = 50 Chips", play.Text("ConversionMsg"));
        Assert.Equal("350", play.Text("AvailableHearts"));
        Assert.Equal("7500", play.Text("ConvertedChips"));
        play.Do("call AddChipsInClub OnClickConfirm");
        Assert.Equal("Please enter an integral multiple of 100!", play.Toast);
        play.Do("type InputHearts 0", "call AddChipsInClub OnClickConfirm");
        Assert.Equal("Invelid value!", play.Toast);
        play.Do("type InputHearts 400", "call AddChipsInClub OnClickConfirm");
        Assert.Equal("insufficient hearts !", play.Toast);
        play.Sent("WebRPC");
        // 300 hearts pass all three checks. The answer's 5900 chips become the club balance on
        // screen and in Club.instance, and the dialog closes.
        play.Do("type InputHearts 300", "reply ChipsAdd [{\"Result\":1,\"chips\":5900,\"diamond\":50}]", "call AddChipsInClub OnClickConfirm");
        Assert.Equal("ChipsAdd {\"UserId\":\"7\",\"ClubId\":\"101\",\"Diamond\":\"300\"}", Sent(play).Single());
        Assert.Equal("Chips Added successfully", play.Toast);
        Assert.Equal("5900", play.Text("ClubChips_Text"));
        Assert.False(play.Shown("AddChipsInClub"));
        Assert.Equal(5900, Club.instance._BCL.chips);

        // Silver costs 500 diamonds and is refused with a toast; the request list below shows no
        // upgrade for level 2. Gold costs 200 and is sent as level 3 with that Cost. The answer's
        // Level 3 and UserDiamond 150 are then applied.
        play.Do("reply clubrating [{\"RatingLevel\":\"2\",\"LevelName\":\"Silver\",\"LevelVelidityDay\":30,\"Manager\":3,\"Member\":100,\"Diamond\":500},"
            + "{\"RatingLevel\":\"3\",\"LevelName\":\"Gold\",\"LevelVelidityDay\":60,\"Manager\":5,\"Member\":300,\"Diamond\":200}]",
            "call ControllerLobby ClubRating 101", "call ClubLevelOfferItem(Clone)[0] LevelPurchase");
        Assert.Equal("60", play.Text("ClubLevelOfferItem(Clone)[1]/LevelValidity"));
        Assert.Equal("You don't have sufficient diamond ", play.Toast);
        play.Do("reply clubupgraded [{\"Status\":true,\"msg\":\"Club upgraded\",\"Level\":3,\"UserDiamond\":150}]", "call ClubLevelOfferItem(Clone)[1] LevelPurchase");
        Assert.Equal(new[] { "clubrating {\"clubid\":\"101\"}", "clubupgraded {\"UserId\":\"7\",\"clubid\":\"101\",\"level\":\"3\",\"Cost\":\"200\"}" }, Sent(play));
        Assert.Equal("Club upgraded", play.Toast);
        Assert.Equal("150", play.Text("TextDiamond"));
        Assert.Equal(3, Club.instance._BCL.Clublevel);
        // The heart rate must still be known after the upgrade.
        play.Do("call DialogCounter OnClickPlusButton");
        Assert.Equal("1 Heart = 50 Chips", play.Text("ConversionMsg"));
    }

    /// <summary>
    /// Club figures plus two played tables. The second table has an empty name, which must show as
    /// Unnamed Table. The three report amounts add up to the export cost 5 + 3 + 2 = 10.
    /// </summary>
    const string ClubData = "reply clubdata {\"ClubData\":[{\"Game\":\"12\",\"Rack\":\"340\",\"Hands\":\"560\",\"TradeaRecordAmt\":5,\"DiamondStatementAmt\":3,\"EstimateRecordAmt\":2}],"
        + "\"TableList\":[{\"TableName\":\"Friday\",\"TableType\":\"6 Max\",\"Chaal\":\"4\",\"RakePercent\":\"5\",\"Rack\":\"40\"},{\"TableName\":\"\",\"Chaal\":\"8\"}]}";

    /// <summary>
    /// Today moved by days, in the dd-MM-yyyy form the requests carry; for example, -1 is
    /// yesterday.
    /// </summary>
    static string Date(int days) { return DateTime.Now.Date.AddDays(days).ToString("dd-MM-yyyy"); }

    [Fact]
    public void ClubDataShowsTheFiguresOfTheChosenDaysAndExportsThemByEmail()
    {
        var play = InClub(ClubData);
        play.Do("click BtnClubData");
        // Opening Club Data first asks for today only.
        Assert.Contains("clubdata {\"clubid\":\"101\",\"userID\":\"7\",\"FromDate\":\"" + Date(0) + "\",\"ToDate\":\"" + Date(0) + "\",\"UnionId\":null}", Sent(play));
        Assert.Equal(new[] { "12", "340", "560" }, new[] { "textGames", "textRake", "textHands" }.Select(play.Text));
        Assert.Equal(new[] { "Chaal : 4", "Chaal : 8" }, Rows(play, "GameData", "Chaal"));
        Assert.Equal("Unnamed Table", play.Text("GameData/PlayedTable(Clone)/TableName"));
        Assert.False(play.Shown("DialogCalender") || play.Shown("ExportPopUp"));

        play.Do("click ButtonYesterday", "click ButtonPrevious", "click ButtonNext", "click ButtonLast7Days");
        // Splitting on quotes, {"clubid":"101","userID":"7","FromDate":"A","ToDate":"B",...} has A
        // at index 11 and B at index 15. Previous and Next move the single day back and forth from
        // the one shown, and Last 7 Days spans -7 to today.
        Assert.Equal(new[] { Date(-1) + " " + Date(-1), Date(-2) + " " + Date(-2), Date(-1) + " " + Date(-1), Date(-7) + " " + Date(0) },
            play.Sent("WebRPC").Select(r => r.Data.Split('"')[11] + " " + r.Data.Split('"')[15]));
        Assert.Equal(Date(-7), play.Text("TextPrevDate"));

        // This is the first day of last month. For example, on 15 March, AddDays(1 - 15) gives 1
        // March and AddMonths(-1) gives 1 February.
        var month = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day).AddMonths(-1);
        play.Do("click ButtonSelect");
        // The 2nd to the 10th is nine days counting both ends, which is refused. Clicking the 8th
        // then makes a seven-day range that is accepted and sent.
        ClickDay(play, month.AddDays(1));
        ClickDay(play, month.AddDays(9));
        Assert.Equal("The range should be within 7 days", play.Toast);
        ClickDay(play, month.AddDays(7));
        play.Do("click BtnConfim");
        string from = month.AddDays(1).ToString("dd-MM-yyyy"), to = month.AddDays(7).ToString("dd-MM-yyyy");
        Assert.Contains("\"FromDate\":\"" + from + "\",\"ToDate\":\"" + to + "\"", play.Sent("WebRPC").Single().Data);

        play.Do("call DialogClubData OnClickExport");
        Assert.Equal("10", play.Text("TotalReportCost"));
        // Unticking the trade report removes its 5 from the cost and sends TradeaRecordAmt 0. An
        // address with nothing after the @ is refused.
        play.Do("set TradeReportBtn false", "call DialogClubData SetTotalAmount", "type EmailInput bob@", "call DialogClubData OnClickExportConfirm");
        Assert.Equal("5", play.Text("TotalReportCost"));
        Assert.Equal("Enter valid email address !", play.Toast);
        play.Do("type EmailInput bob@example.com", "reply exportdataclub [{\"result\":true,\"msg\":\"Report sent\"}]", "call DialogClubData OnClickExportConfirm");
        Assert.Equal("exportdataclub {\"clubid\":\"101\",\"UnionId\":null,\"userID\":\"7\",\"EmailID\":\"bob@example.com\",\"FromDate\":\"" + from + "\",\"ToDate\":\"" + to
            + "\",\"TradeaRecordAmt\":\"0\",\"DiamondStatementAmt\":\"3\",\"EstimateRecordAmt\":\"2\"}", Sent(play).Single());
        Assert.Equal("Report sent", play.Toast);

        // This calendar spans December 2025 and January 2026. It checks that a range across the
        // year end is kept and that the days between its ends are marked.
        play.Do("click ButtonSelect", "call calenderInstance SetCalendarData [{\"year\":2025,\"monthList\":[{\"month\":12,\"days\":31,\"monthWeekDayIndex\":2}]},"
            + "{\"year\":2026,\"monthList\":[{\"month\":1,\"days\":31,\"monthWeekDayIndex\":5}]}]");
        ClickDay(play, new DateTime(2025, 12, 30));
        ClickDay(play, new DateTime(2026, 1, 2));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Day>().Count(d => d.IsSelected && (d._Month == 12 && d._day == 31 || d._Month == 1 && d._day == 1)));
        play.Do("click BtnConfim");
        Assert.Contains("\"FromDate\":\"30-12-2025\",\"ToDate\":\"02-01-2026\"", play.Sent("WebRPC").Single().Data);
        Assert.Empty(play.Errors);
    }

    static void ClickDay(Play play, DateTime date)
    {
        // Days are matched by month and day only. Single throws if the shown calendar lacks that
        // day or holds it twice. The short wait lets the click's effects run.
        UnityEngine.Object.FindObjectsOfType<Day>().Single(d => d._Month == date.Month && d._day == date.Day).GetComponent<Button>().onClick.Invoke();
        play.Do("wait 0.1");
    }

    [Fact]
    public void TheLobbysOtherClubCallsSendTheirRequestsAndHandOnTheAnswers()
    {
        var play = InClub();
        ModelGeneric.ClubAdminDetailsList admin = null;
        // The handler captures the admin details handed on from the adminclubdetails answer.
        ControllerLobby.instance.ClubAdminDetailsEvent += a => admin = a;
        play.Sent("WebRPC");
        // Each controller call sends one request built from its arguments, listed below in call
        // order. The literal null argument arrives as a JSON null imgUrl.
        play.Do("reply joinclub [{}]", "call ControllerLobby JoinClub 105 please");
        Assert.Equal("Your request send successfully", play.Toast);
        play.Do("reply cadminnotification [{}]", "call ControllerLobby SendNotification 101 Title Hello");
        Assert.Equal("Your notification sended successfully", play.Toast);
        // result 0 is the failing answer, shown as the unable-to-update toast.
        play.Do("reply editclubdetails [{\"result\":0}]", "call ControllerLobby SaveClubDetails 101 Aces open null");
        Assert.Equal("Sorry ! Unable to update status", play.Toast);
        play.Do("reply ExchangeRequest [{\"result\":false,\"msg\":\"Not allowed\"}]", "call ControllerLobby GetChipsAddRequest 101");
        Assert.Equal("Not allowed", play.Toast);
        play.Do("reply adminclubdetails [{\"ClubName\":\"Aces\"}]", "call ControllerLobby GetAdminClubDetails 101",
            "call ControllerLobby GetSepecificClubDetails 105", "call ControllerLobby ClubEditCost 101", "call ControllerLobby GetNotification 101",
            "call ControllerLobby UpdateNotificationStatus 101 5", "call ControllerLobby GetMemberTrade 101", "call ControllerLobby UpdateEmailsStatusInClub 101 3",
            "call ControllerLobby ApplicationEmails", "call ControllerLobby GetClubData {\"clubid\":\"101\",\"userID\":\"7\"}", "call ControllerLobby GetClubInfo 101");
        Assert.NotNull(admin);
        Assert.Equal(new[] { "joinclub {\"ClubID\":\"105\",\"UserID\":\"7\",\"Msg\":\"please\"}", "cadminnotification {\"clubid\":\"101\",\"userID\":\"7\",\"Title\":\"Title\",\"Containt\":\"Hello\"}",
            "editclubdetails {\"clubid\":\"101\",\"name\":\"Aces\",\"status\":\"open\",\"userid\":\"7\",\"imgUrl\":null}", "ExchangeRequest {\"UserId\":\"7\",\"ClubId\":\"101\"}",
            "adminclubdetails {\"clubid\":\"101\",\"userID\":\"7\",\"UnionId\":null}", "joinclubdetail {\"ClubID\":\"105\",\"UserID\":\"7\"}", "clubeditcost {\"clubid\":\"101\"}",
            "cnotification {\"clubid\":\"101\",\"userID\":\"7\"}", "ucnotificationstatus {\"clubid\":\"101\",\"userID\":\"7\",\"notificatinID\":\"5\"}",
            "getmembertrans {\"clubid\":\"101\",\"userID\":\"7\"}", "updateemailstatus {\"clubid\":\"101\",\"userID\":\"7\",\"emailid\":\"3\"}", "appmailhis {\"UserID\":\"7\"}",
            "cmemjoindate {\"clubid\":\"101\",\"userID\":\"7\"}", "getclubinfo {\"ClubID\":\"101\",\"UserID\":\"7\"}" }, Sent(play));

        System.Collections.Generic.List<ModelGeneric.ExportRecordModel> records = null;
        play.Do("reply clubexporttradehistory [{}]");
        // GetExportRecords passes the parsed list to its callback; one empty object gives one
        // record.
        ControllerLobby.instance.GetExportRecords(r => records = r, "101");
        play.Do("wait 0.1");
        Assert.Single(records);

        // An unread mail of the open club shows the dialog's mail marker.
        play.Do("reply getemail [{\"ClubId\":\"101\",\"MailId\":\"9\",\"Title\":\"Club news\",\"IsRead\":false}]", "call ControllerLobby GetEmail 101");
        Assert.True(play.Shown("DialogClubDetail/EmailNotification"));
        play.Do("reply cagentquit [{\"msg\":\"You left the club\"}]", "call ControllerLobby QuitTheClub 101");
        Assert.Equal("You left the club", play.Toast);
        Assert.False(play.Shown("DialogClubDetail"));
        // The club is reopened before it is disbanded. Afterwards the dialog closes and the club
        // list is requested again.
        play.Do("click ClubItem(Clone)[0]", "reply clubdisband [{\"msg\":\"Disbanded\"}]", "reply currentclub []", "call ControllerLobby DisbandTheClub 101");
        Assert.Equal("Your club deleted successfully .", play.Toast);
        Assert.False(play.Shown("DialogClubDetail"));
        // UserID goes out as a number here, unlike the quoted IDs in the other requests.
        Assert.Contains("currentclub {\"UserID\":7}", Sent(play));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheMailboxListsOpensAndDeletesTheUsersMails()
    {
        var play = new Play().InLobby();
        play.Do("reply getemail [{\"ClubId\":\"0\",\"MailId\":\"3\",\"Title\":\"Welcome\",\"EmailMessage\":\"Hi there\",\"IsRead\":false},{\"ClubId\":\"0\",\"MailId\":\"4\",\"Title\":\"Bonus\",\"IsRead\":true}]",
            "call ViewDialog OpenDialogEmail");
        Assert.Equal(new[] { "Welcome", "Bonus" }, Rows(play, "MailItemParent", "Title"));
        play.Sent("WebRPC");
        Assert.False(play.Shown("MailDetail"));
        play.Do("click MailItem(Clone)[0]");
        Assert.Equal("Hi there", play.Text("TxtMailMessage"));
        play.Do("click BtnDeleteMail");
        // Opening and then deleting the first mail gives a status update and then deleteemail,
        // both for MailId 3. Afterwards only Bonus is left.
        Assert.Equal(new[] { "updateemailstatus {\"MailId\":\"3\",\"UserId\":\"7\"}", "deleteemail {\"MailId\":\"3\",\"UserId\":\"7\"}" }, Sent(play));
        Assert.Equal(new[] { "Bonus" }, Rows(play, "MailItemParent", "Title"));
    }
}
