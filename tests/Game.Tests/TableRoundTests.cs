using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableRoundTests
{
    /// <summary>Seven (me, seat 1) and Nine (seat 3) at a new game, both active.</summary>
    static Play InGame(string more = "", string seven = TableTests.Seven)
    {
        var play = TableTests.AtTable(TableTests.Nine + "," + seven, more);
        play.Do("event FINISH_GAME [{\"Pos\":1,\"PState\":\"active\"},{\"Pos\":3,\"PState\":\"active\"}]");
        return play;
    }

    /// <summary>
    /// ToPos is 4 - from, the other seated player: from 1 gives 3, from 3 gives 1. can is pasted in
    /// raw as JSON fields, for example "\"CanBlind\":true".
    /// </summary>
    static string Turn(int from, long amount, string can) { return "event PLAYER_TURN {\"FromPos\":" + from + ",\"ToPos\":" + (4 - from) + ",\"Amt\":" + amount + "," + can + ",\"Timer\":true}"; }
    static string Sprite(Play play, string path) { return play.Find(path).GetComponent<Image>().sprite.name; }
    static bool Interactable(Play play, string path) { return play.Find(path).GetComponent<Button>().interactable; }
    /// <summary>
    /// With IsCardAnimation false the cards land at once: Seven at seat 1 gets AS,KS,QS and Nine at
    /// seat 3 gets 2H,3H,4D. The round test swaps in true to animate.
    /// </summary>
    const string Deal = "event CARD_DISTRIBUTION [{\"Pos\":1,\"Cards\":\"AS,KS,QS\",\"IsCardAnimation\":false},{\"Pos\":3,\"Cards\":\"2H,3H,4D\",\"IsCardAnimation\":false}]";

    [Fact]
    public void ARoundCountsDownPlacesTheDealerTakesTheBootDealsToActivePlayersAndShowsMyCards()
    {
        var play = TableTests.AtTable(TableTests.Nine + "," + TableTests.Seven);
        Assert.False(play.Shown("WaitMessageDisplay"));
        play.Do("event GAME_START_TIMER 3");
        // The countdown text ends with the seconds left and drops by one each second.
        Assert.Equal("Next game start shortly, Please wait...3", play.Text("WaitMessage"));
        play.Do("wait 1");
        Assert.Equal("Next game start shortly, Please wait...2", play.Text("WaitMessage"));
        play.Do("event FINISH_GAME [{\"Pos\":1,\"PState\":\"active\"},{\"Pos\":3,\"PState\":\"active\"}]", "wait 2");
        Assert.False(play.Shown("WaitMessageDisplay"));

        // Each player pays the boot of 10, so 500 becomes 490 and 800 becomes 790. The pot shows
        // the last PotAmt, 20.
        play.Do("event ASSIGN_DEALER {\"Pos\":1}", "event INITIAL_BOOT_AMOUNT [{\"Pos\":1,\"BootAmt\":10,\"PotAmt\":10},{\"Pos\":3,\"BootAmt\":10,\"PotAmt\":20}]", "wait 1");
        Assert.True(play.Shown("ControllerPlayer[1]/Components/goImageDealer"));
        Assert.False(play.Shown("ControllerPlayer[3]/Components/goImageDealer"));
        Assert.Equal(new[] { "490", "790", "20" }, new[] { "ControllerPlayer[1]/Components/PlayerAmount_Text", "ControllerPlayer[3]/Components/PlayerAmount_Text", "goPotPanelList[0]/txtPotValue" }.Select(play.Text));

        // Nine is marked inactive before the deal, so seat 3 gets no hidden cards. The animated
        // deal finishes within the second.
        play.Do("event UPDATE_PLAYER_STATUS [{\"Pos\":3,\"PState\":\"inactive\"}]", Deal.Replace("false", "true"), "wait 1");
        Assert.True(play.Find("ControllerPlayer[1]/Components/ContainerHideCard/HiddenCards[2]").GetComponent<Image>().enabled);
        Assert.False(play.Find("ControllerPlayer[3]/Components/ContainerHideCard/HiddenCards[0]").GetComponent<Image>().enabled);
        Assert.True(play.Shown("ControllerPlayer[1]/Components/BtnShowCard"));

        Assert.False(play.Shown("ControllerPlayer[1]/Components/ContainerShowMyCard"));
        play.Do("click ControllerPlayer[1]/Components/BtnShowCard");
        Assert.Equal("{\"ANr\":1,\"UserId\":7,\"Pos\":1}", TableTests.Event(play, PhotonEventCodes.REQUEST_CARD_SEEN));
        // The reply carries no cards. The faces shown come from the earlier deal.
        play.Do("event RESPONSE_CARD_SEEN null");
        Assert.Equal(new[] { "rnbcards/AS", "rnbcards/KS", "rnbcards/QS" }, Enumerable.Range(0, 3).Select(i => Sprite(play, "ControllerPlayer[1]/Components/ContainerShowMyCard/SeenCardsMine[" + i + "]")));
        Assert.True(play.Shown("ControllerPlayer[1]/Components/ContainerShowMyCard"));
        // The other players are told by RPC that seat 1 has seen its cards.
        Assert.Equal("[1]", play.Sent("RPC").Single(r => r.Name == "PlayerCardSee Others").Data);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void MyTurnOffersTheBetsAndTheServersAnswerUpdatesScoreStatusAndPot()
    {
        var play = InGame();
        Assert.False(play.Shown("TurnComponents"));
        // A turn for seat 7, where nobody sits, shows nothing and raises no error.
        play.Do(Turn(7, 10, "\"CanBlind\":true"));
        Assert.False(play.Shown("TurnComponents"));
        Assert.Empty(play.Errors);
        play.Do(Turn(1, 10, "\"CanBlind\":true"));
        Assert.True(play.Shown("TurnComponents"));
        Assert.True(play.Shown("ControllerPlayer[1]/Components/imgTimerLayer"));
        Assert.Equal("Blind", play.Text("BtnBlind"));
        Assert.False(play.Shown("BtnShow"));
        Assert.True(Interactable(play, "BtnPlus"));
        // Plus doubles the 10 to 20 before the blind. My score drops from 500 to 480 as soon as
        // the request is sent, before any answer.
        play.Do("click BtnPlus", "click BtnBlind");
        Assert.Contains("\"FromPos\":1,\"ToPos\":0,\"ANr\":1,\"UserId\":7,\"Amt\":20,\"ChalType\":\"Blind\"", TableTests.Event(play, PhotonEventCodes.REQUEST_PLAYER_CHAAL));
        Assert.False(play.Shown("TurnComponents"));
        Assert.Equal("480", play.Text("ControllerPlayer[1]/Components/PlayerAmount_Text"));

        // Nine's answer sets Nine's score, chaal pot and the main pot from its own fields.
        play.Do("event RESPONSE_PLAYER_CHAAL {\"FromPos\":3,\"ToPos\":1,\"UserId\":9,\"Amt\":40,\"ChalType\":\"Chaal\",\"Score\":760,\"PotAmt\":60}", "wait 1");
        Assert.Equal(new[] { "760", "40", "60" }, new[] { "ControllerPlayer[3]/Components/PlayerAmount_Text", "ControllerPlayer[3]/Components/goPlayerChaalPot/TxtChaalValue", "goPotPanelList[0]/txtPotValue" }.Select(play.Text));
        Assert.Equal("action_chaal", Sprite(play, "ControllerPlayer[3]/Components/ImageActionStatus"));

        // Without CanBlind the bet button reads Chaal. Show 2x doubles the 40 to 80, because
        // ShowValue is 2.
        play.Do(Turn(1, 40, "\"CanShow\":true"));
        Assert.Equal("Chaal", play.Text("BtnBlind"));
        Assert.Equal("Show 2x", play.Text("BtnShow"));
        play.Do("click BtnShow");
        Assert.Contains("\"Amt\":80,\"ChalType\":\"Show\"", TableTests.Event(play, PhotonEventCodes.REQUEST_PLAYER_CHAAL));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheBetButtonsFollowMyScoreAndTheMaxChaalAndPackAndSideShowAreSent()
    {
        // The limits here are MaxChaal 80 and a score of 100.
        var play = InGame(",\"MaxChaal\":80", TableTests.Seven.Replace("500", "100"));
        play.Do(Turn(1, 30, "\"CanBlind\":true"));
        Assert.False(Interactable(play, "BtnPlus"));
        // At the same 30, plus is off for a blind and on for a chaal, where 30 doubled to 60 stays
        // under 80.
        play.Do(Turn(1, 30, "\"CanBlind\":false,\"CanSideShow\":true"));
        Assert.True(Interactable(play, "BtnPlus"));
        play.Do("click BtnShow");
        Assert.Contains("\"FromPos\":1,\"ToPos\":3,\"ANr\":1,\"UserId\":7,\"Amt\":30,\"ChalType\":\"Side Show\"", TableTests.Event(play, PhotonEventCodes.REQUEST_PLAYER_CHAAL));
        // Doubling 60 would give 120, past MaxChaal 80.
        play.Do(Turn(1, 60, "\"CanBlind\":false,\"CanShow\":true"));
        Assert.False(Interactable(play, "BtnPlus"));
        play.Do("click BtnShow");
        // Show 2x of 60 would be 120. The 70 sent matches the 100 start less the 30 side show.
        Assert.Contains("\"Amt\":70,\"ChalType\":\"Show\"", TableTests.Event(play, PhotonEventCodes.REQUEST_PLAYER_CHAAL));
        // An amount of 120 is more than the 70 left, so both bet buttons are off and only Pack
        // remains.
        play.Do(Turn(1, 120, "\"CanSideShow\":true"));
        Assert.False(Interactable(play, "BtnBlind"));
        Assert.False(Interactable(play, "BtnShow"));
        play.Do("click BtnPack");
        Assert.Contains("\"Amt\":0,\"ChalType\":\"Pack\"", TableTests.Event(play, PhotonEventCodes.REQUEST_PLAYER_CHAAL));
        Assert.True(play.Shown("ControllerPlayer[1]/Components/PackObject"));

        // An opponent's pack marks their seat and sets the controller's State to "pack".
        play.Do("event RESPONSE_PLAYER_CHAAL {\"FromPos\":3,\"ToPos\":1,\"UserId\":9,\"Amt\":0,\"ChalType\":\"Pack\"}");
        Assert.True(play.Shown("ControllerPlayer[3]/Components/PackObject"));
        Assert.Equal("pack", play.Find("ControllerPlayer[3]").GetComponent<ControllerPlayer>().State);
    }

    [Fact]
    public void ASideShowAskedOfMeIsAcceptedOrRejectedAndAnAcceptedOneShowsBothHands()
    {
        var play = InGame();
        // Time 10000 runs out inside the 11 s wait below.
        const string ask = "event RESPONCE_GOT_SIDESHOW {\"FromPos\":3,\"ToPos\":1,\"Score\":700,\"ChalType\":\"Side Show\",\"Amt\":40,\"PotAmt\":120,\"Time\":10000}";
        Assert.False(play.Shown("TurnSideShow"));
        // The deal comes first so that the accepted side show has cards to reveal.
        play.Do(Deal, ask);
        Assert.True(play.Shown("TurnSideShow"));
        Assert.Equal("Nine ask for side show with Seven", play.Text("RequestText"));
        Assert.Equal("700", play.Text("ControllerPlayer[3]/Components/PlayerAmount_Text"));
        play.Do("click BtnAccept");
        Assert.EndsWith("\"Action\":true}", TableTests.Event(play, PhotonEventCodes.RESPONCE_SIDESHOW));
        Assert.False(play.Shown("TurnSideShow"));
        play.Do(ask, "click BtnReject");
        Assert.EndsWith("\"Action\":false}", TableTests.Event(play, PhotonEventCodes.RESPONCE_SIDESHOW));
        // Letting the ask expire sends false, just as Reject does.
        play.Do(ask, "wait 11");
        Assert.EndsWith("\"Action\":false}", TableTests.Event(play, PhotonEventCodes.RESPONCE_SIDESHOW));
        Assert.False(play.Shown("TurnSideShow"));

        play.Do("event RESPONSE_SIDESHOW {\"Msg\":\"Nine won the side show\"}");
        Assert.Equal("Nine won the side show", play.Text("PopupForNextRound"));
        play.Do("wait 2");
        Assert.False(play.Shown("PopupForNextRound"));

        // An accepted side show reveals both hands. Nine's cards hide again within 4 s.
        play.Do("event RESPONSE_PLAYER_CHAAL {\"FromPos\":3,\"ToPos\":1,\"UserId\":9,\"ChalType\":\"SideShowAccept\"}");
        Assert.True(play.Shown("ControllerPlayer[1]/Components/ContainerShowMyCard"));
        Assert.True(play.Shown("ControllerPlayer[3]/Components/ContainerShowOtherCard"));
        Assert.Equal("rnbcards/4D", Sprite(play, "ControllerPlayer[3]/Components/ContainerShowOtherCard/SeenCardsOther[2]"));
        play.Do("wait 4");
        Assert.False(play.Shown("ControllerPlayer[3]/Components/ContainerShowOtherCard"));

        Assert.False(play.Shown("TurnSideShowForOther"));
        play.Do("event RESPONCE_GOT_SIDESHOW {\"FromPos\":1,\"ToPos\":3,\"ChalType\":\"Side Show\",\"Amt\":40,\"PotAmt\":120,\"Time\":10000}");
        Assert.Equal("Seven ask for side show with Nine", play.Text("RequestTextForOther"));
        Assert.True(play.Shown("TurnSideShowForOther"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TakingMoreTimeRestartsMyTimerOrToastsTheRefusalAndIsOfferedThreeTimesAGame()
    {
        var play = InGame();
        Assert.False(play.Shown("goTakeDelayPanel"));
        play.Do(Turn(1, 10, "\"CanBlind\":true"));
        Assert.True(play.Shown("goTakeDelayPanel"));
        // 15s is the table's ActionTime.
        Assert.Equal("15s", play.Text("TxtDelayActionTime"));
        play.Do("click goTakeDelayPanel");
        // Every field goes as a string, including DelayCost "0".
        Assert.Equal("{\"DelayCost\":\"0\",\"Pos\":\"1\",\"UserId\":\"7\"}", TableTests.Event(play, PhotonEventCodes.TAKE_DELAY));
        play.Do("event TAKE_DELAY_RESPONSE {\"Status\":false,\"Pos\":1,\"Msg\":\"Not enough diamonds\"}");
        Assert.Equal("Not enough diamonds", play.Toast);

        play.Do("event TAKE_DELAY_RESPONSE {\"Status\":true,\"Pos\":1}");
        Assert.Equal("action_delay", Sprite(play, "ControllerPlayer[1]/Components/ImageActionStatus"));
        Assert.True(play.Shown("TurnComponents"));
        Assert.True(play.Shown("ControllerPlayer[1]/Components/imgTimerLayer"));

        // After three clicks, the next turn no longer offers the panel. After a bet, the following
        // turn offers it again.
        play.Do("click goTakeDelayPanel", "click goTakeDelayPanel", Turn(1, 10, "\"CanBlind\":true"));
        Assert.False(play.Shown("goTakeDelayPanel"));
        play.Do("click BtnBlind", Turn(1, 10, "\"CanBlind\":true"));
        Assert.True(play.Shown("goTakeDelayPanel"));
    }

    [Fact]
    public void TheShowdownRevealsTheCardsLaysOutThePotsPaysTheWinnerAndReturnsChips()
    {
        var play = InGame();
        play.Do(Deal, "event FINAL_CARD_SHOW [{\"Pos\":1},{\"Pos\":3}]");
        Assert.True(play.Shown("ControllerPlayer[3]/Components/ContainerShowOtherCard"));
        Assert.Equal("rnbcards/2H", Sprite(play, "ControllerPlayer[3]/Components/ContainerShowOtherCard/SeenCardsOther[0]"));
        Assert.Equal("rnbcards/QS", Sprite(play, "ControllerPlayer[1]/Components/ContainerShowMyCard/SeenCardsMine[2]"));

        Assert.False(play.Shown("goPotPanelList[1]"));
        // Panels follow PotNo, not list order: panel 0 shows pot 0 with 80 and panel 1 shows pot 1
        // with 40.
        play.Do("event SHOW_GAME_SIDE_POT {\"SidePotList\":[{\"PotNo\":1,\"PotVal\":40},{\"PotNo\":0,\"PotVal\":80}],\"TotalPotVal\":120}", "wait 1");
        Assert.Equal(new[] { "80", "40", "Pot :120" }, new[] { "goPotPanelList[0]/txtPotValue", "goPotPanelList[1]/txtPotValue", "TxtTotalPotValue" }.Select(play.Text));

        // Winning pots 0 and 1 takes the whole 120. The side-pot panel and the total then hide.
        play.Do("event GAME_WINNER [{\"Pos\":1,\"PotNumber\":\"0,1\",\"Score\":620,\"WinAmt\":120}]", "wait 1");
        Assert.Equal("620", play.Text("ControllerPlayer[1]/Components/PlayerAmount_Text"));
        Assert.Equal("+120", play.Text("ControllerPlayer[1]/Components/TxtWinAmount"));
        Assert.False(play.Shown("goPotPanelList[1]"));
        Assert.False(play.Shown("TxtTotalPotValue"));

        // UpdatedScore is shown as given, and the main pot panel then hides.
        play.Do("event RETURN_CHIPS [{\"Pos\":3,\"ReturnScore\":10,\"UpdatedScore\":810}]", "wait 1");
        Assert.Equal("810", play.Text("ControllerPlayer[3]/Components/PlayerAmount_Text"));
        Assert.False(play.Shown("goPotPanelList[0]"));
        // A new game clears the revealed cards.
        play.Do("event FINISH_GAME [{\"Pos\":1,\"PState\":\"active\"},{\"Pos\":3,\"PState\":\"active\"}]");
        Assert.False(play.Shown("ControllerPlayer[3]/Components/ContainerShowOtherCard/SeenCardsOther[0]"));
        Assert.Empty(play.Errors);
    }
}
