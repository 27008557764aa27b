/*
 * Drives the club lobby's union and agent screens end to end through the Play harness. Each test
 * queues server answers with "reply <method> <json>" ahead of the click, typing or call that makes
 * the request, then checks the WebRPC requests sent, which objects are shown, texts, toasts and
 * logged errors. Club() builds club rows by appending fields to the base club Aces; InClub opens
 * the lobby and enters the first club; AtAgent goes on to the details of that club's agent.
 * play.Sent("WebRPC") hands back only the requests made since its last call, so the helpers call
 * it after setup and later Single lookups see just the test's own steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnionAgentTests
{
    /// <summary>
    /// Base club row: club 101 seen by user 7, with no union fields. Requests made on the player's
    /// own behalf carry UserId "7". With MemberType 1 and no union, the union button offers join
    /// and create; club 104 in the role test, with MemberType 4, is refused instead.
    /// </summary>
    const string Aces = "{\"ClubId\":\"101\",\"UserID\":7,\"ClubName\":\"Aces\",\"chips\":5000,\"MemberType\":1,\"CurrentTables\":\"0\",\"imgUrl\":\"http://pics.example/c.png\"}";
    /// <summary>
    /// Starts with a comma so Club() can splice it inside a club object. The club then belongs to
    /// union U55 and IsUnionFounder is true, so later fragments append ",\"IsUnionFounder\":false"
    /// to override it.
    /// </summary>
    const string Union = ",\"UnionId\":\"U55\",\"UnionName\":\"Royal Union\",\"IsUnionFounder\":true";
    /// <summary>
    /// The agent's member row, served by the clubmembers reply in AtAgent. Its UserID 9 becomes the
    /// UserId or AgentId of every agent request. The key casing ("ClubID", "membertype") differs
    /// from the club row and is kept as the server sends it.
    /// </summary>
    const string AgentNine = "{\"ClubID\":\"101\",\"PlayerName\":\"Agent Nine\",\"PlayerPicURL\":\"http://pics.example/9.png\",\"UserID\":9,\"Rack\":40,\"Winning\":-5,\"Hands\":12,\"membertype\":3,\"NewUserId\":\"N9\"}";
    /// <summary>
    /// Downline rows carry their figures as strings. The first row starts as a member and the
    /// second does not; the downline test flips both, so only user 12 ends up saved as a member.
    /// </summary>
    const string Downline = "[{\"UserId\":\"11\",\"NewUserId\":\"B11\",\"PlayerName\":\"Bob\",\"PlayerPicURL\":\"http://pics.example/b.png\",\"MemberType\":4,\"Rack\":\"30\",\"Winning\":\"15\",\"Hands\":\"8\",\"IsMember\":true},"
        + "{\"UserId\":\"12\",\"NewUserId\":\"C12\",\"PlayerName\":\"Carl\",\"PlayerPicURL\":\"http://pics.example/c.png\",\"MemberType\":2,\"Rack\":\"10\",\"Winning\":\"-7\",\"Hands\":\"3\",\"IsMember\":false}]";

    /// <summary>Aces with some of its fields changed.</summary>
    static string Club(string fields) { return Aces.TrimEnd('}') + fields + "}"; }

    /// <summary>The lobby, the server's list of the player's clubs, and the first club opened from it.</summary>
    static Play InClub(params string[] clubs)
    {
        // Every flow starts from the lobby; the currentclub answer must be queued before
        // CurrentClubs is called.
        var play = new Play().InLobby();
        // Each argument to Club() or InClub() becomes one lobby row. Clicking the clone at index 0
        // opens the first club, and the [n] index picks among same-named clones.
        play.Do("reply currentclub [" + string.Join(",", clubs) + "]", "call ControllerLobby CurrentClubs", "click ClubItem(Clone)[0]");
        // Clears the lobby and club-opening requests so tests see only what their own steps send.
        play.Sent("WebRPC");
        return play;
    }

    /// <summary>Aces' members, then the details of its agent, Agent Nine.</summary>
    static Play AtAgent()
    {
        // AtAgent sits on the plain Aces club, with no union.
        var play = InClub(Aces);
        // The member list holds only the agent, so the single MemberItem clone is the one whose
        // details open.
        play.Do("reply clubmembers [" + AgentNine + "]", "click BtnMembers", "call MemberItem(Clone) GetMemberDetails");
        play.Sent("WebRPC");
        return play;
    }

    static string Sent(Play play, string method) { return play.Sent("WebRPC").Single(r => r.Name == method).Data; }

    /// <summary>The texts <paramref name="text"/> of the shown rows under <paramref name="list"/>.</summary>
    static string[] Rows(Play play, string list, string text)
    {
        // Only active direct children named "(Clone)" count, so the list's template row is left
        // out. Each text passes through Commands.Plain before comparison.
        return play.Find(list).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.EndsWith("(Clone)"))
            .Select(t => Commands.Plain(t.Find(text).GetComponent<Text>().text)).ToArray();
    }

    [Fact]
    public void TheUnionButtonOffersJoinOrCreateWithoutAUnionAndOpensTheUnionPanelWithOne()
    {
        // The second club repeats the ClubId key. It is seen as 102 later, so the later key wins.
        // That club also carries the union fields.
        var play = InClub(Aces, Club(",\"ClubId\":\"102\"" + Union));
        play.Do("click BtnUnion");
        // Club 101 has no union, so the join/create dialog opens instead of the union panel.
        Assert.True(play.Shown("DialogUnion/BtnJoinUnion") && play.Shown("DialogUnion/BtnCreateUnion"));
        Assert.False(play.Shown("UnionDialogController"));

        // Closes the dialog and opens club 102. The request-count answer is queued before
        // BtnUnion, the step that asks for it.
        play.Do("click DialogUnion/BtnOff", "click ClubItem(Clone)[1]", "reply requestcountnewmemberinunion {\"IsGetNewRequest\":true}", "click BtnUnion");
        Assert.False(play.Shown("DialogUnion"));
        Assert.Equal("Royal Union", play.Text("TxtUnionName"));
        Assert.Equal("Union ID: U55", play.Text("TxtUnionId"));
        // Opening a union panel asks for the new-request count with the player's id and the union
        // id. The true answer lights the notification icon.
        Assert.Equal("{\"UserId\":\"7\",\"UnionId\":\"U55\"}", Sent(play, "requestcountnewmemberinunion"));
        Assert.True(play.Shown("UnionDialogController/NotificationIcon"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void CreatingAUnionChecksEligibilityThenCreatesItOpensItsPanelAndRefreshesTheClub()
    {
        // Club 103 is a union founder with MemberType 2, and Aces is second. Its panel is opened
        // and closed first, then club 101 is entered, so the create flow runs after a union panel
        // has been shown.
        var play = InClub(Club(Union + ",\"ClubId\":\"103\",\"MemberType\":2"), Aces);
        play.Do("click BtnUnion", "click UnionDialogController/BtnClose", "click ClubItem(Clone)[1]");
        play.Sent("WebRPC");
        // The terms toggle must be on before the notice's confirm can be pressed (see the terms
        // test). The eligibility answer is consumed by that confirm.
        play.Do("click BtnUnion", "click BtnCreateUnion", "click ToggleTermsAndConditions",
            "reply iselligibleforunion {\"Status\":true,\"Msg\":\"ok\"}", "click UnionNoticeDialogController/BtnConfirm");
        // Eligibility is checked for the club now open, 101, not for the union club visited
        // before.
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":\"101\"}", Sent(play, "iselligibleforunion"));
        Assert.False(play.Shown("UnionNoticeDialogController"));
        Assert.Equal("Create A Union", play.Text("TxtTitle"));
        Assert.Equal("Create", play.Text("BtnCreateJoin"));

        // The answers are queued in the order the requests go out after the final confirmation:
        // create, new-request count, then the club refresh. The club refresh returns Aces with the
        // union fields, which feeds the club detail's union name.
        play.Do("type InputFieldUnionID Royal Union", "click BtnCreateJoin",
            "reply createunion {\"UnionId\":\"U55\",\"UnionName\":\"Royal Union\",\"Msg\":\"Union created\"}",
            "reply requestcountnewmemberinunion {\"IsGetNewRequest\":false}", "reply getclubinfo [" + Club(Union) + "]",
            "click CreateUnionConfirmationDialogController/BtnConfirm");
        var sent = play.Sent("WebRPC");
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":\"101\",\"UnionName\":\"Royal Union\"}", sent.Single(r => r.Name == "createunion").Data);
        Assert.Equal("Union created", play.Toast);
        Assert.Equal("Royal Union", play.Text("TxtUnionName"));
        Assert.Equal("Union ID: U55", play.Text("TxtUnionId"));
        // The creator is the union founder, so disband is both shown and pressable and quit is
        // hidden.
        Assert.True(play.Shown("BtnDisbandTheUnion") && play.Find("BtnDisbandTheUnion").GetComponent<Button>().interactable);
        Assert.False(play.Shown("BtnQuitTheUnion"));
        // The union's creation must also refresh the club, which is where
        // DialogClubDetail/UnionName gets its text.
        Assert.Contains(sent, r => r.Name == "getclubinfo");
        Assert.Equal("Royal Union", play.Text("DialogClubDetail/UnionName"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void JoiningAUnionShowsTheUnionFoundByItsIdThenSendsTheJoinAndToastsItsMessage()
    {
        var play = InClub(Aces);
        play.Do("click BtnUnion", "click BtnJoinUnion", "click ToggleTermsAndConditions",
            "reply iselligibleforunion {\"Status\":true,\"Msg\":\"ok\"}", "click UnionNoticeDialogController/BtnConfirm");
        Assert.Equal("Join A Union", play.Text("TxtTitle"));
        // The union lookup answer is queued before the typed id is submitted. The lookup reply
        // names a different union than the typed one would suggest, and its name is what the
        // notice shows.
        play.Do("reply getunionjoindetail {\"UnionId\":\"U77\",\"ClubId\":\"101\",\"UnionName\":\"Kings Union\"}",
            "type InputFieldUnionID U77", "click BtnCreateJoin");
        // The typed id is sent both as UnionId and as Message.
        Assert.Equal("{\"UserId\":\"7\",\"UnionId\":\"U77\",\"Message\":\"U77\"}", Sent(play, "getunionjoindetail"));
        Assert.False(play.Shown("JoinCreateUnionDialogController"));
        Assert.Equal("Your club is about to join Kings Union", play.Text("TxtJoinNotification"));

        play.Do("reply joinunion {\"Status\":true,\"Msg\":\"Join request sent\"}", "click UnionJoinDetailController/BtnConfirm");
        // The join is made by the club: JoinerId is club 101, JoinerType is "Club", and Message is
        // empty, unlike the lookup request.
        Assert.Equal("{\"UserId\":\"7\",\"JoinerId\":\"101\",\"JoinerType\":\"Club\",\"UnionId\":\"U77\",\"Message\":\"\"}", Sent(play, "joinunion"));
        Assert.Equal("Join request sent", play.Toast);
        Assert.False(play.Shown("UnionJoinDetailController"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheUnionPanelListsAndRemovesMembersAcceptsRequestsAndShowsTheUnionData()
    {
        var play = InClub(Club(Union));
        // The members JSON is left without its closing bracket so the test can close it after one
        // entry or after both.
        const string members = "[{\"JoinerName\":\"Aces\",\"JoinerId\":\"101\",\"JoinerType\":\"Club\",\"PicUrl\":\"http://pics.example/a.png\",\"IsUnionOwner\":true}";
        const string kings = "{\"JoinerName\":\"Kings\",\"JoinerId\":\"102\",\"JoinerType\":\"Club\",\"PicUrl\":\"http://pics.example/k.png\"}";
        play.Do("reply requestcountnewmemberinunion {\"IsGetNewRequest\":true}", "click BtnUnion",
            "reply getunionmemberlist " + members + "," + kings + "]", "click BtnUnionMembers");
        Assert.Equal(new[] { "Aces", "Kings" }, Rows(play, "ContentUnionMembers", "TxtMemberName"));
        Assert.Equal(new[] { "ID:101", "ID:102" }, Rows(play, "ContentUnionMembers", "TxtMemberId"));
        // The owner row (IsUnionOwner true) gets no remove button; the second row does.
        Assert.False(play.Shown("ItemUnionMember(Clone)[0]/BtnRemove"));
        play.Sent("WebRPC");
        // After a removal the list is requested again. This answer holds only the owner, so one
        // row remains.
        play.Do("reply removememberfromunion {\"Status\":true,\"Msg\":\"Club removed\"}", "reply getunionmemberlist " + members + "]",
            "click ItemUnionMember(Clone)[1]/BtnRemove");
        // The removal names the union and the removed joiner, with no user id.
        Assert.Equal("{\"UnionId\":\"U55\",\"JoinerId\":\"102\",\"JoinerType\":\"Club\"}", Sent(play, "removememberfromunion"));
        Assert.Equal("Club removed", play.Toast);
        Assert.Equal(new[] { "Aces" }, Rows(play, "ContentUnionMembers", "TxtMemberName"));

        // Pending requests are listed in the same ContentUnionMembers container as the members.
        play.Do("click UnionMembersDialog/BtnClose", "reply getunionmemberrequestlist [" + kings + "]", "click BtnNewUnionMembers");
        Assert.Equal(new[] { "Kings" }, Rows(play, "ContentUnionMembers", "TxtMemberName"));
        // Accepting sends, then reloads the request list (now empty) and the new-request count
        // (now false), in that order.
        play.Do("reply acceptrejectunionmembers {\"Status\":true,\"Msg\":\"Accepted\"}", "reply getunionmemberrequestlist []",
            "reply requestcountnewmemberinunion {\"IsGetNewRequest\":false}", "click ItemUnionMember(Clone)/BtnAccept");
        // Accept is sent as the string "True", not as a JSON boolean.
        Assert.Equal("{\"UnionId\":\"U55\",\"JoinerId\":\"102\",\"JoinerType\":\"Club\",\"Accept\":\"True\"}", Sent(play, "acceptrejectunionmembers"));
        Assert.Empty(Rows(play, "ContentUnionMembers", "TxtMemberName"));
        // With no pending requests left, the note text is shown in place of rows.
        Assert.True(play.Shown("UnionMembersDialog/TxtNote"));
        play.Do("click UnionMembersDialog/BtnClose");
        // The false count answered after accepting clears the icon once the dialog closes.
        Assert.False(play.Shown("UnionDialogController/NotificationIcon"));

        play.Do("reply getuniondatalist [{\"JoinerName\":\"Aces\",\"JoinerId\":\"101\",\"PicUrl\":\"http://pics.example/a.png\",\"HistoryClubEarnings\":\"900\",\"LastWeekJackPotPAndL\":\"-30\",\"ThisWeekInsuranceEarnings\":\"4\"}]",
            "click BtnUnionData");
        // Union data is requested with the player, the union and club 101 together.
        Assert.Equal("{\"UserId\":\"7\",\"UnionId\":\"U55\",\"ClubId\":\"101\"}", Sent(play, "getuniondatalist"));
        Assert.Equal(new[] { "Aces" }, Rows(play, "ContentUnionData", "TxtUnionName"));
        Assert.Equal(new[] { "900" }, Rows(play, "ContentUnionData", "TxtHistoryClubEarnings"));
        Assert.Equal(new[] { "-30" }, Rows(play, "ContentUnionData", "TxtLastWeekJackPotPAndL"));
        Assert.Equal(new[] { "4" }, Rows(play, "ContentUnionData", "TxtThisWeekInsuranceEarnings"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheChosenTableCreationAuthorityIsSentAndStoredOnTheClub()
    {
        // IsEveryoneCreateTable true on the club makes ToggleAll the initial choice.
        var play = InClub(Club(Union + ",\"IsEveryoneCreateTable\":true"));
        play.Do("click BtnUnion", "click BtnAuthorityToCreateTable");
        // Reads a toggle's state by the name of its object.
        bool On(string toggle) => play.Find(toggle).GetComponent<Toggle>().isOn;
        Assert.True(On("ToggleAll"));
        play.Do("click ToggleSelf");
        Assert.False(On("ToggleAll")); // one choice
        // A refused answer still shows its message as a toast.
        play.Do("reply tablepremissionforunion {\"Status\":false,\"Msg\":\"Not allowed\"}", "click AuthorityToCreateTableInUnionDialog/BtnConfirm");
        // Choosing ToggleSelf sends IsEveryoneCreateTable as the string "False".
        Assert.Equal("{\"UnionId\":\"U55\",\"IsEveryoneCreateTable\":\"False\"}", Sent(play, "tablepremissionforunion"));
        // The refused change is not stored on the club, so the everyone setting stays true.
        Assert.True(global::Club.instance._BCL.IsEveryoneCreateTable);
        Assert.Equal("Not allowed", play.Toast);
        play.Do("click BtnAuthorityToCreateTable");
        // Reopening the dialog rebuilds the toggles from the stored flag, not from the last pick.
        Assert.False(On("ToggleSelf")); // the stored choice, everyone, is on again
        play.Do("click ToggleSelf", "click ToggleSelf");
        Assert.True(On("ToggleSelf") && !On("ToggleAll")); // pressing the one that is on leaves it on
        play.Do("reply tablepremissionforunion {\"Status\":true,\"Msg\":\"Saved\"}", "click AuthorityToCreateTableInUnionDialog/BtnConfirm");
        // Only an accepted answer writes the choice to the club and closes the dialog.
        Assert.False(global::Club.instance._BCL.IsEveryoneCreateTable);
        Assert.Equal("Saved", play.Toast);
        Assert.False(play.Shown("AuthorityToCreateTableInUnionDialog"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void DisbandingOrQuittingAUnionIsConfirmedThenSentAndTheClubIsRefreshed()
    {
        // The second club, 102, is a non-founding member of union U77; the first is the founder of
        // U55.
        var play = InClub(Club(Union), Club(Union + ",\"ClubId\":\"102\",\"UnionId\":\"U77\",\"UnionName\":\"Kings Union\",\"IsUnionFounder\":false"));
        Assert.False(play.Shown("ConfirmationDialog"));
        play.Do("click BtnUnion", "click BtnDisbandTheUnion");
        Assert.Equal("Sure to disband union?", play.Text("TxtConfirmationMessage"));
        // Disbanding sends the request, then refreshes the club. The refresh answers with plain
        // Aces, so the union fields are gone.
        play.Do("reply disbandunion {\"Status\":true,\"Msg\":\"Union disbanded\"}", "reply getclubinfo [" + Aces + "]", "click BtnConfirmationYes");
        var sent = play.Sent("WebRPC");
        Assert.Equal("{\"UserId\":\"7\",\"UnionId\":\"U55\"}", sent.Single(r => r.Name == "disbandunion").Data);
        Assert.Contains(sent, r => r.Name == "getclubinfo");
        // After the refresh the club's tables are requested again, now with a null UnionId.
        Assert.Equal("{\"clubID\":\"101\",\"UnionId\":null}", sent.Single(r => r.Name == "clubtables").Data);
        Assert.Equal("Union disbanded", play.Toast);
        Assert.False(play.Shown("UnionDialogController"));
        // Without a union the club detail hides its union name and the union panel closes.
        Assert.False(play.Shown("DialogClubDetail/UnionName"));

        play.Do("click ClubItem(Clone)[1]", "click BtnUnion", "click BtnQuitTheUnion");
        Assert.Equal("Sure to quit union?", play.Text("TxtConfirmationMessage"));
        play.Do("reply quitunion {\"Status\":true,\"Msg\":\"Left the union\"}", "click BtnConfirmationYes");
        // Quitting, unlike disbanding, also names the leaving club and its JoinerType.
        Assert.Equal("{\"UserId\":\"7\",\"ClubId\":\"102\",\"UnionId\":\"U77\",\"JoinerType\":\"Club\"}", Sent(play, "quitunion"));
        Assert.Equal("Left the union", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheUnionPanelFollowsTheClubRoleAndOnlyAClubFounderMayCreateOrJoin()
    {
        // Four clubs: 101 with MemberType 1 and not founder; 102 with MemberType 2 and not
        // founder; 103 with MemberType 2 and founder; 104 with MemberType 4 and no union.
        var play = InClub(Club(Union + ",\"IsUnionFounder\":false"), Club(Union + ",\"ClubId\":\"102\",\"MemberType\":2,\"IsUnionFounder\":false"),
            Club(Union + ",\"ClubId\":\"103\",\"MemberType\":2"), Club(",\"ClubId\":\"104\",\"MemberType\":4"));
        string[] buttons = { "BtnUnionMembers", "BtnNewUnionMembers", "BtnUnionData", "BtnAuthorityToCreateTable", "BtnDisbandTheUnion", "BtnQuitTheUnion" };
        play.Do("click BtnUnion");
        // A non-founding club of MemberType 1 sees only union data and quit.
        Assert.Equal(new[] { "BtnUnionData", "BtnQuitTheUnion" }, buttons.Where(play.Shown));
        play.Do("click ClubItem(Clone)[1]", "click BtnUnion");
        Assert.Equal(new[] { "BtnUnionData", "BtnQuitTheUnion" }, buttons.Where(play.Shown));
        // Club 102 shows quit, but with MemberType 2 the button cannot be pressed.
        Assert.False(play.Find("BtnQuitTheUnion").GetComponent<Button>().interactable);
        play.Do("click ClubItem(Clone)[2]", "click BtnUnion");
        // The founder of MemberType 2 gets the first five buttons, everything but quit, yet
        // disband cannot be pressed.
        Assert.Equal(buttons.Take(5), buttons.Where(play.Shown));
        Assert.False(play.Find("BtnDisbandTheUnion").GetComponent<Button>().interactable);
        play.Do("click ClubItem(Clone)[0]", "click BtnUnion");
        // Back on club 101, the MemberType 1 club can press quit.
        Assert.True(play.Find("BtnQuitTheUnion").GetComponent<Button>().interactable);

        play.Do("click UnionDialogController/BtnClose", "click ClubItem(Clone)[3]", "click BtnUnion");
        // Club 104 has no union and MemberType 4, so the union button only toasts and no dialog
        // opens.
        Assert.Equal("Only Club founder can create a Union!", play.Toast);
        Assert.False(play.Shown("DialogUnion"));
    }

    [Fact]
    public void TheTermsMustBeAcceptedAndARefusedClubStaysOnTheNotice()
    {
        var play = InClub(Aces);
        play.Do("click BtnUnion", "click BtnCreateUnion");
        // Do returns text naming a disabled control when a click lands on it, here the confirm
        // before the terms are accepted.
        Assert.Contains("not interactable", play.Do("click UnionNoticeDialogController/BtnConfirm"));
        // A false Status keeps the notice open with the server's message, and the join/create
        // dialog stays hidden.
        play.Do("click ToggleTermsAndConditions", "reply iselligibleforunion {\"Status\":false,\"Msg\":\"Club level too low\"}",
            "click UnionNoticeDialogController/BtnConfirm");
        Assert.Equal("Club level too low", play.Toast);
        Assert.True(play.Shown("UnionNoticeDialogController"));
        Assert.False(play.Shown("JoinCreateUnionDialogController"));
        play.Do("click UnionNoticeDialogController/BtnClose", "click BtnUnion", "click BtnJoinUnion");
        // Reopening via join resets the terms toggle to off and disables confirm again.
        Assert.False(play.Find("ToggleTermsAndConditions").GetComponent<Toggle>().isOn);
        Assert.False(play.Find("UnionNoticeDialogController/BtnConfirm").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheAgentSummaryShowsTheAgentsRakeWinningsAndMembers()
    {
        var play = AtAgent();
        Assert.False(play.Shown("goAgentDataDialog"));
        play.Do("reply getclubagentdata [{\"TotalRake\":400,\"LastWeekRake\":100,\"ThisWeekRake\":50,\"TotalWin\":-20,\"LastWeekWin\":5,\"ThisWeekWin\":-25,\"TotalMember\":3}]",
            "click BtnAgentData");
        // Agent data is requested for club 101 and the agent, user 9, not for the viewing user 7.
        Assert.Equal("{\"ClubId\":\"101\",\"UserId\":\"9\"}", Sent(play, "getclubagentdata"));
        string[] texts = { "txtTotalRake", "txtLastWeekRake", "txtThisWeekRake", "txtTotalWinning", "txtLastWeekWinning", "txtThisWeekWinning", "txtMemberCount" };
        // Each figure is shown as its number, with signs kept on negative winnings.
        Assert.Equal(new[] { "400", "100", "50", "-20", "5", "-25", "3" }, texts.Select(t => play.Text("goAgentDataDialog/" + t)));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheAgentsMembersAreListedByTheChosenFigureAndFoundByNameOrId()
    {
        var play = AtAgent();
        // The summary answer only needs TotalMember for this test.
        play.Do("reply getclubagentdata [{\"TotalMember\":2}]", "click BtnAgentData");
        Assert.False(play.Shown("DialogAgentMembers"));
        play.Do("reply clubagentmembers [{\"PlayerName\":\"Bob\",\"PlayerPicURL\":\"http://pics.example/b.png\",\"Rack\":30,\"Winning\":15,\"Hands\":8,\"membertype\":4,\"NewUserId\":\"B11\"},"
            + "{\"PlayerName\":\"Carl\",\"PlayerPicURL\":\"http://pics.example/c.png\",\"Rack\":10,\"Winning\":-7,\"Hands\":3,\"membertype\":2,\"NewUserId\":\"C12\"}]",
            "click goAgentDataDialog/BtnMembers");
        // The member list is requested with the same club and agent ids as the summary.
        Assert.Equal("{\"ClubId\":\"101\",\"UserId\":\"9\"}", Sent(play, "clubagentmembers"));
        Assert.Equal("Member : 2", play.Text("TxtTotalMember"));
        const string list = "DialogAgentMembers/goMemberItemParent";
        Assert.Equal(new[] { "Name :Bob", "Name :Carl" }, Rows(play, list, "txtName"));
        // Rows default to the rake figure (30 and 10).
        Assert.Equal(new[] { "30", "10" }, Rows(play, list, "txtValue"));
        Assert.False(play.Shown("panelFilter"));
        play.Do("click DialogAgentMembers/BtnFilter", "click panelFilter/BtnWinning");
        Assert.Equal("Winning", play.Text("txtFilterText"));
        // Winnings gain a leading plus sign when positive, so 15 shows as "+15".
        Assert.Equal(new[] { "+15", "-7" }, Rows(play, list, "txtValue"));
        play.Do("click DialogAgentMembers/BtnFilter", "click panelFilter/BtnHand");
        Assert.Equal(new[] { "8", "3" }, Rows(play, list, "txtValue"));

        // "c1" appears in neither name, so the match comes from id C12, compared regardless of
        // case.
        play.Do("type DialogAgentMembers/TxtSearchMember c1");
        Assert.Equal(new[] { "Name :Carl" }, Rows(play, list, "txtName"));
        play.Do("type DialogAgentMembers/TxtSearchMember zz");
        Assert.Empty(Rows(play, list, "txtName"));
        // A search that matches nothing empties the list and toasts.
        Assert.Equal("No data found!", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheChosenDownlineIsSavedAndTheCurrentDownlineListsOnlyItByTheChosenFigure()
    {
        var play = AtAgent();
        Assert.False(play.Shown("goAgentDownlineDialog"));
        play.Do("reply clubagentdownlineget " + Downline, "click BtnAgentDownline");
        Assert.Equal("{\"ClubId\":\"101\",\"UserId\":\"9\"}", Sent(play, "clubagentdownlineget"));
        const string list = "panelSelectMembers/goMemberItemParent";
        Assert.Equal(new[] { "Name :Bob", "Name :Carl" }, Rows(play, list, "txtName"));
        Assert.Equal(new[] { "ID :B11", "ID :C12" }, Rows(play, list, "txtUserId"));
        // A toggle starts on for a row whose IsMember is true, here the first.
        Assert.True(play.Find(list + "/goMemberItem(Clone)[0]/BtnSelect").GetComponent<Toggle>().isOn);

        // Clicking both flips them: the first row turns off and the second turns on.
        play.Do("click " + list + "/goMemberItem(Clone)[0]/BtnSelect", "click " + list + "/goMemberItem(Clone)[1]/BtnSelect", "click panelSelectMembers/BtnConfirm");
        // The save lists only user 12 with IsMember true. The deselected user 11 is not sent at
        // all, and the agent id is AgentId 9.
        Assert.Equal("{\"ClubId\":\"101\",\"AgentId\":\"9\",\"ClubMember\":[{\"UserId\":\"12\",\"IsMember\":true}]}", Sent(play, "clubagentdownlineset"));
        Assert.False(play.Shown("panelCurrentMembers"));
        play.Do("click BtnCurrentDownline");
        const string current = "goCurrentMemberItemParent";
        // The current downline shows only the saved member, with its rake of 10 by default.
        Assert.Equal(new[] { "Name :Carl" }, Rows(play, current, "txtName"));
        Assert.Equal(new[] { "10" }, Rows(play, current, "txtValue"));
        Assert.False(play.Shown("goDialogFilter"));
        play.Do("click panelCurrentMembers/BtnFilter", "click goDialogFilter/BtnWinning");
        Assert.Equal(new[] { "-7" }, Rows(play, current, "txtValue"));
        // "b" matches neither the remaining name nor its id C12, so nothing is left.
        play.Do("type txtSearchCurrentMember b");
        Assert.Empty(Rows(play, current, "txtName"));
        Assert.Equal("No data found!", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheGrantCreditTabListsTheAgentsTradeRecords()
    {
        var play = AtAgent();
        // Opening the downline requests its list, so an empty answer is queued first.
        play.Do("reply clubagentdownlineget []", "click BtnAgentDownline");
        Assert.False(play.Shown("panelGrantCredit"));
        play.Do("reply getclubagentgrantrecord [{\"UserName\":\"Agent Nine\",\"Amount\":200,\"Narration\":\"Send out\",\"dtDate\":\"01-02-2026\"}]", "click BtnGrantCredit");
        // Grant records are requested with AgentId 9 rather than UserId.
        Assert.Equal("{\"ClubId\":\"101\",\"AgentId\":\"9\"}", Sent(play, "getclubagentgrantrecord"));
        Assert.Equal(new[] { "Agent Nine" }, Rows(play, "goTradeItemParent", "UserName"));
        Assert.Equal(new[] { "Send out" }, Rows(play, "goTradeItemParent", "Narration"));
        Assert.Equal(new[] { "200" }, Rows(play, "goTradeItemParent", "Amount"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ChipsAreSentOutToAndClaimedBackFromTheAgentWithinTheBalance()
    {
        var play = AtAgent();
        play.Do("reply clubagentdownlineget []", "click BtnAgentDownline", "click BtnGrantCredit");
        Assert.False(play.Shown("goDialogTransaction"));
        play.Do("reply clubagentgrandcreditscore [{\"ClubBalance\":1000}]", "click BtnSendOut");
        // The balance asked for on send-out is the player's (UserId 7), and IsClaimBack is false.
        Assert.Equal("{\"ClubID\":\"101\",\"IsClaimBack\":false,\"UserId\":\"7\"}", Sent(play, "clubagentgrandcreditscore"));
        // The caption text starts with a space.
        Assert.Equal(" Send Out", play.Text("txtDialogCaption"));
        Assert.Equal("Club :", play.Text("txtTagName"));
        Assert.Equal("1000", play.Text("txtChips"));
        // The transfer answer, then the grant-record reload, are queued before confirm in the
        // order the requests go out.
        play.Do("type txtTransChips 900", "reply clubagentsendoutclaimbackcredit [{\"ClubId\":\"101\",\"AgentId\":\"9\",\"Message\":\"Chips sent\"}]",
            "reply getclubagentgrantrecord [{\"UserName\":\"Agent Nine\",\"Amount\":900}]", "click goDialogTransaction/BtnConfirm");
        // The total shows 900 for a typed 900, the same figure with Commission 0 in the request.
        Assert.Equal("Total : 900", play.Text("TextTotalAmount"));
        // Chips is sent as a string. The chips go from user 7 to the agent, user 9, with
        // Commission 0 and a null UnionId.
        Assert.Equal("{\"Chips\":\"900\",\"ClubID\":\"101\",\"Commission\":0,\"FromUserId\":\"7\",\"IsClaimBack\":false,\"UserId\":\"9\",\"UnionId\":null}",
            Sent(play, "clubagentsendoutclaimbackcredit"));
        Assert.Equal("Chips sent", play.Toast);
        Assert.False(play.Shown("goDialogTransaction"));
        // After a transfer the grant records reload, showing the new 900 entry.
        Assert.Equal(new[] { "900" }, Rows(play, "goTradeItemParent", "Amount"));

        play.Do("reply clubagentgrandcreditscore [{\"ClubBalance\":300}]", "click BtnClaimBack");
        // Claim back asks for the agent's balance (UserId 9) instead of the player's.
        Assert.Equal("{\"ClubID\":\"101\",\"IsClaimBack\":true,\"UserId\":\"9\"}", Sent(play, "clubagentgrandcreditscore"));
        Assert.Equal(" Claim Back", play.Text("txtDialogCaption"));
        Assert.Equal("Agent Nine :", play.Text("txtTagName"));
        Assert.Equal("300", play.Text("txtChips"));
        // Claim back hides the total line.
        Assert.False(play.Shown("TextTotalAmount"));
        play.Do("type txtTransChips 250", "click goDialogTransaction/BtnConfirm");
        // Only the leading fields are checked, so the request may end differently from the
        // send-out one.
        Assert.Contains("\"Chips\":\"250\",\"ClubID\":\"101\",\"Commission\":0,\"FromUserId\":\"7\",\"IsClaimBack\":true,\"UserId\":\"9\"",
            Sent(play, "clubagentsendoutclaimbackcredit"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AnAmountIsRoundedAndRefusedWhenEmptyOrAboveTheBalanceWithItsCommission()
    {
        var play = AtAgent();
        play.Do("reply clubagentdownlineget []", "click BtnAgentDownline", "click BtnGrantCredit", "reply clubagentgrandcreditscore [{\"ClubBalance\":1000}]",
            "click BtnSendOut", "type txtTransChips 12.6");
        // 12.6 is rounded to 13 in the field itself, and the total follows.
        Assert.Equal("13", play.Find("txtTransChips").GetComponent<InputField>().text);
        Assert.Equal("Total : 13", play.Text("TextTotalAmount"));
        play.Do("type txtTransChips 0", "click goDialogTransaction/BtnConfirm");
        Assert.Equal("please enter the amount", play.Toast);
        // 960 is below the 1000 balance and is still refused.
        play.Do("type txtTransChips 960", "click goDialogTransaction/BtnConfirm");
        Assert.Equal("Insufficient club balance", play.Toast);

        // 301 exceeds the agent's 300 balance on claim back, which gives the member-balance
        // message.
        play.Do("click goDialogTransaction/BtnCloseDialog", "reply clubagentgrandcreditscore [{\"ClubBalance\":300}]", "click BtnClaimBack", "type txtTransChips 301", "click goDialogTransaction/BtnConfirm");
        Assert.Equal("Insufficient member balance", play.Toast);
        play.Do("type txtTransChips 0", "click goDialogTransaction/BtnConfirm");
        Assert.Equal("Please enter the amount", play.Toast);
        Assert.True(play.Shown("goDialogTransaction"));
        // No read since AtAgent, so this covers every refused attempt: none of them sent a
        // transfer.
        Assert.DoesNotContain(play.Sent("WebRPC"), r => r.Name == "clubagentsendoutclaimbackcredit");
    }
}
