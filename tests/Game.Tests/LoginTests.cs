using System.Linq;
using Xunit;

public class LoginTests
{
    [Fact]
    public void StartReachesTheLoginScreen()
    {
        var play = new Play();
        Assert.Equal("Login", play.Scene);
        Assert.Equal("Version :1.0", play.Text("TxtAppVersion"));
        Assert.Contains(play.Sent("WebRPC"), r => r.Name == "getappupdate");
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void LoginSendsTheNameAndPasswordAndALoggedInReplyOpensTheLobby()
    {
        var play = new Play();
        play.Do("reply createuserprofile " + Play.LoggedIn, "click BtnRegisterLogin",
            "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin");
        var request = play.Sent("WebRPC").Single(r => r.Name == "createuserprofile");
        Assert.Contains("\"UserName\":\"player7\"", request.Data);
        Assert.Contains("\"Password\":\"secret77\"", request.Data);
        Assert.Equal(7, Preference.GetUserId());
        Assert.Equal("Lobby", play.Scene);
    }

    [Fact]
    public void AWrongPasswordReplyShowsItsMessageUnderThePassword()
    {
        var play = new Play();
        play.Do("reply createuserprofile [{\"IsLoggedIn\":false,\"IsValidUserName\":true,\"IsValidPassword\":false,\"LoginMessage\":\"Wrong password\"}]",
            "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin");
        Assert.Equal("*Wrong password", play.Text("ErrorLoginPassword"));
        Assert.Equal("Login", play.Scene);
    }

    [Fact]
    public void AShortNameOrPasswordIsRefusedWithoutAskingTheServer()
    {
        var play = new Play();
        play.Sent("WebRPC");
        play.Do("type UserNameLogin abc", "type PasswordLogin secret77", "click BtnOnLogin");
        Assert.Equal("*User name requires 4 to 30 English letter or number characters.", play.Text("ErrorLoginName"));
        play.Do("type UserNameLogin player7", "type PasswordLogin 12345", "click BtnOnLogin");
        Assert.Equal("*The password must contain both digits and letters with 6-16 characters.", play.Text("ErrorLoginPassword"));
        Assert.Empty(play.Sent("WebRPC"));
    }
}
