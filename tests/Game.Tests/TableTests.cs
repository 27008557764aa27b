using System.Linq;
using Xunit;

public class TableTests
{
    const string Table = "{\"TableId\":\"T1\",\"TableName\":\"Royal Table\",\"LobbyName\":\"PlayNow\",\"GameType\":\"RoyalFlush\",\"MaxPlayer\":6,\"BootAmount\":10,\"InitialBet\":10,\"ActionTime\":15,\"CallTime\":\"0\"}";

    [Fact]
    public void PlayNowJoinsTheTableWhichShowsItsNameAndSeatedPlayers()
    {
        var play = new Play().InLobby();
        play.Sent("WebRPC");
        play.Do("reply gettableinfo " + Table, "click BtnPlayNow", "wait 1");
        Assert.Equal("Game", play.Scene);
        Assert.Equal("T1", PhotonNetwork.room.Name);
        Assert.Equal("{\"UserId\":\"7\"}", play.Sent("Event").Single(e => e.Name == PhotonEventCodes.GAME_INIT.ToString()).Data);

        play.Do("event TABLE_INFO " + Table,
            "event SET_PLAYERS_POSITION [{\"Pos\":0},{\"Pos\":1},{\"Pos\":2},{\"Pos\":3},{\"Pos\":4},{\"Pos\":5}]",
            "event PLACE_PLAYER_ON_POSITION [{\"ANr\":1,\"Pos\":0,\"UserId\":7,\"NickName\":\"Seven\",\"Score\":500,\"PState\":\"active\",\"IsPlayer\":true},"
            + "{\"ANr\":2,\"Pos\":3,\"UserId\":9,\"NickName\":\"Nine\",\"Score\":800,\"PState\":\"active\",\"IsPlayer\":true}]");
        Assert.Equal("Royal Table", play.Text("TxtTableName"));
        Assert.Equal("Seven", play.Text("ControllerPlayer[0]/PlayerName_Text"));
        Assert.Equal("Nine", play.Text("ControllerPlayer[3]/PlayerName_Text"));
        Assert.Equal("800", play.Text("ControllerPlayer[3]/PlayerAmount_Text"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ATableWhoseBootIsAboveThePlayersChipsIsNotJoined()
    {
        var play = new Play().InLobby();
        play.Find("LowBalancePopUp").SetActive(false);
        play.Do("reply gettableinfo " + Table.Replace("\"BootAmount\":10", "\"BootAmount\":5000"), "click BtnPlayNow", "wait 1");
        Assert.True(play.Shown("LowBalancePopUp"));
        Assert.Equal("Lobby", play.Scene);
        Assert.Empty(play.Sent("JoinRandomRoom"));
    }
}
