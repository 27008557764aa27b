using System.Linq;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void TheLobbyAsksForItsDataAndShowsTheProfilesDiamondsAndChips()
    {
        var play = new Play().InLobby();
        Assert.Equal("Lobby", play.Scene);
        var names = play.Sent("WebRPC").Select(r => r.Name).SkipWhile(n => n != "getprofile").ToList();
        Assert.Equal(new[] { "getprofile", "currentclub", "getplanlist", "shop", "cdata", "getemail", "getcontactdetail", "notice", "previousgameinfo" }, names);
        Assert.Equal("35", play.Text("TextDiamond"));
        Assert.Equal("1200", play.Text("TextChips"));
        Assert.Empty(play.Errors);
    }
}
