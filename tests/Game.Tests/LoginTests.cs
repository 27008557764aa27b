/*
 * Drives the login scene through Play with scripted player commands and canned server replies,
 * then checks the screen, the WebRPCs the client sent and the scene it ends on. Each test builds a
 * fresh Play, queues "reply" lines for the requests a step will make, then performs the clicks and
 * typing and reads results back through Play.Text, Play.Shown and Play.Sent. Play.Sent empties the
 * record of sent requests on each call, so a bare call clears earlier traffic and later calls see
 * only what followed it. Tests that remember a login share one PlayerPrefs file between successive
 * Play starts, so a later start reads back what an earlier one stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.om;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Runs the update check again after a getappupdate reply has been queued for it to receive.
    /// </summary>
    const string Recheck = "call ControllerLogin ValidateIsAPkUpdated";
    /// <summary>
    /// A login reply with a valid name but a bad password; the login popup shows its message under
    /// the password field, while a login made by itself at start shows it in the error dialog.
    /// </summary>
    const string Refused = "[{\"IsLoggedIn\":false,\"IsValidUserName\":true,\"IsValidPassword\":false,\"LoginMessage\":\"Wrong password\"}]";
    /// <summary>
    /// Play.LoggedIn with a Password field inserted before NickName, so the remembered reply
    /// carries the password that the next start logs in with.
    /// </summary>
    static readonly string LoggedInWithPassword = Play.LoggedIn.Replace("\"NickName\"", "\"Password\":\"secret77\",\"NickName\"");

    /// <summary>
    /// Builds a getappupdate reply naming the same version for Android and iOS; the app reports
    /// version 1.0, so "1.2" and "1.0.1" count as newer and "1.0" does not, and forced hides the
    /// Later button.
    /// </summary>
    static string Update(string version, bool forced)
    {
        return "[{\"AndroidVersion\":\"" + version + "\",\"IosVersion\":\"" + version + "\",\"Msg\":\"New version\",\"IsForceFully\":" + (forced ? "true" : "false") + "}]";
    }

    /// <summary>
    /// Single also checks that exactly one createuserprofile went out since the last drain; none or
    /// two make it throw.
    /// </summary>
    static string ProfileRequest(Play play) { return play.Sent("WebRPC").Single(r => r.Name == "createuserprofile").Data; }
    /// <summary>
    /// Reads the text as it is, keeping markup such as color tags, where Play.Text passes it
    /// through Commands.Plain first.
    /// </summary>
    static string Raw(Play play, string path) { return play.Find(path).GetComponent<Text>().text; }
    static InputField Input(Play play, string path) { return play.Find(path).GetComponent<InputField>(); }
    /// <summary>
    /// A new file name on each call, so each test's remembered logins start empty and never reach
    /// another test.
    /// </summary>
    static string TempPrefs() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"); }

    /// <summary>
    /// Collects every log message from now on; Application.OpenURL shows up here as a logged line,
    /// which is how the tests see which page was opened.
    /// </summary>
    static List<string> Logged()
    {
        var lines = new List<string>();
        Application.logMessageReceived += (message, stack, type) => lines.Add(message);
        return lines;
    }

    /// <summary>
    /// Logs player7 in with the given reply on a Play that keeps its PlayerPrefs in prefs, leaving
    /// behind what a later Play on the same file reads.
    /// </summary>
    static void LogIn(string prefs, string reply)
    {
        new Play(prefs).Do("reply createuserprofile " + reply, "click BtnRegisterLogin", "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin");
    }

    [Fact]
    public void StartShowsTheSplashThenTheLoginScreen()
    {
        var splash = new StringWriter();
        // The callback runs at the splash's first frame, before the login scene replaces it, and
        // writes what it shows into splash.
        Scenes.Start(atFirstFrame: () => new Commands(splash).Run("show textAppVersion"));
        Assert.Contains("\"App Ver : 1.0\"", splash.ToString());
        // A second start, checked once the login scene is up; its start-up sends the getappupdate
        // request asserted below.
        var play = new Play();
        Assert.Equal("Login", play.Scene);
        Assert.Equal("Version :1.0", play.Text("TxtAppVersion"));
        Assert.Contains(play.Sent("WebRPC"), r => r.Name == "getappupdate");
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ANewerVersionOpensTheUpdateDialogAndAForcedUpdateAsksAgain()
    {
        var play = new Play();
        var logged = Logged();
        // A newer version that is not forced shows the server's Msg in the update dialog and keeps
        // Later, which hides the dialog.
        play.Do("reply getappupdate " + Update("1.2", false), Recheck);
        Assert.Equal("New version", play.Text("UpdateDialog/TxtMessage"));
        play.Do("click BtnLater");
        Assert.False(play.Shown("UpdateDialog"));
        // 1.0.1 is newer than 1.0 only by its third part and still opens the dialog.
        play.Do("reply getappupdate " + Update("1.0.1", false), Recheck);
        Assert.True(play.Shown("UpdateDialog"));
        play.Do("click BtnLater");
        // Drains earlier requests, so the count below covers only the forced round.
        play.Sent("WebRPC");
        play.Do("reply getappupdate " + Update("1.2", true), Recheck);
        Assert.False(play.Shown("BtnLater"));
        play.Do("click BtnUpdate");
        Assert.True(play.Shown("UpdateDialog"));
        // The count of 2 since the drain covers the recheck and one more check made after Update
        // is clicked on the forced dialog, which stays open.
        Assert.Equal(2, play.Sent("WebRPC").Count(r => r.Name == "getappupdate"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.dordemex.royalteenpatti", logged);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void RegisterSendsTheFreeNameThePasswordAndTheAcceptedReferralCode()
    {
        var play = new Play();
        // Each reply is queued before the typing that triggers it: nameValidation Result "0" marks
        // the name as free, and the referral check accepts the code.
        play.Do("click BtnRegisterLogin", "click BtnOpenRegisterPopup", "reply nameValidation [{\"Result\":\"0\"}]", "type UserNameRegister fresh7",
            "reply validatereferralcode [{\"IsValid\":true,\"Message\":\"Code accepted\"}]", "type ReferralCode GOOD1",
            "type PasswordRegister secret77", "click BtnOnRegister");
        Assert.Equal("<color=green>Code accepted</color>", Raw(play, "ErrorReferraCode"));
        string request = ProfileRequest(play);
        // RegistrationType UserId marks a registration, where a login sends Login.
        Assert.Contains("\"RegistrationType\":\"UserId\"", request);
        Assert.Contains("\"UserName\":\"fresh7\",\"Password\":\"secret77\"", request);
        Assert.Contains("\"ReferralCode\":\"GOOD1\"", request);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void RegistrationWaitsForAFreeNameAValidCodeAndAPasswordOfLettersAndDigits()
    {
        var play = new Play();
        play.Do("click BtnRegisterLogin", "click BtnOpenRegisterPopup", "reply nameValidation [{\"Result\":\"1\"}]", "type UserNameRegister fresh7",
            "type PasswordRegister secret77", "click BtnOnRegister");
        // nameValidation Result "1" marks the name as taken; the error carries red color markup,
        // hence Raw.
        Assert.Equal("<color=red>*User name is taken.</color>", Raw(play, "ErrorRegisterName"));
        // A password of letters only is refused on registration, though the login popup accepts
        // one.
        play.Do("type PasswordRegister lettersonly", "click BtnOnRegister");
        Assert.Equal("*The password must contain both digits and letters with 6-16 characters.", play.Text("ErrorRegisterPassword"));
        play.Do("reply validatereferralcode [{\"IsValid\":false,\"Message\":\"Unknown code\"}]", "type ReferralCode BAD1",
            "type PasswordRegister secret77", "click BtnOnRegister");
        Assert.Equal("<color=red>Unknown code</color>", Raw(play, "ErrorReferraCode"));
        // None of the three refusals sent a createuserprofile.
        Assert.DoesNotContain(play.Sent("WebRPC"), r => r.Name == "createuserprofile");

        // The name check's answer goes on with the registration the player asked for, once.
        play.Do("reply nameValidation [{\"Result\":\"0\"}]", "reply createuserprofile " + Refused, "type ReferralCode ", "type UserNameRegister fresh7");
        // The cleared referral field goes out as an empty string.
        Assert.Contains("\"ReferralCode\":\"\"", ProfileRequest(play));
        Assert.True(play.Shown("ErrorRegisterPassword"));
        // The Refused reply's message lands under the registration password with a leading
        // asterisk.
        Assert.Equal("*Wrong password", play.Text("ErrorRegisterPassword"));
        play.Do("type UserNameRegister fresh7");
        Assert.DoesNotContain(play.Sent("WebRPC"), r => r.Name == "createuserprofile");
    }

    [Fact]
    public void LoginSendsTheNameAndPasswordAndALoggedInReplyOpensTheLobby()
    {
        var play = new Play();
        // Play.LoggedIn answers with UserId 7 and IsLoggedIn true, which the client stores and
        // follows to the lobby.
        play.Do("reply createuserprofile " + Play.LoggedIn, "click BtnRegisterLogin",
            "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin");
        string request = ProfileRequest(play);
        Assert.Contains("\"UserName\":\"player7\"", request);
        Assert.Contains("\"Password\":\"secret77\"", request);
        Assert.Contains("\"RegistrationType\":\"Login\"", request);
        Assert.Equal(7, Preference.GetUserId());
        Assert.Equal("Lobby", play.Scene);
    }

    [Fact]
    public void ARefusedLoginShowsItsMessageUnderTheNameOrPasswordOrInTheErrorDialog()
    {
        var play = new Play();
        play.Do("reply createuserprofile " + Refused, "click BtnRegisterLogin", "type UserNameLogin player7", "type PasswordLogin secret77", "click BtnOnLogin");
        Assert.Equal("*Wrong password", play.Text("ErrorLoginPassword"));
        // IsValidUserName false puts the message under the name field and leaves the error dialog
        // closed.
        play.Do("reply createuserprofile [{\"IsLoggedIn\":false,\"IsValidUserName\":false,\"LoginMessage\":\"No such user\"}]", "click BtnOnLogin");
        Assert.Equal("*No such user", play.Text("ErrorLoginName"));
        Assert.False(play.Shown("ErrorDialog"));
        // Name and password both valid but not logged in: the message goes to the error dialog
        // instead of under a field.
        play.Do("reply createuserprofile [{\"IsLoggedIn\":false,\"IsValidUserName\":true,\"IsValidPassword\":true,\"LoginMessage\":\"Account blocked\"}]", "click BtnOnLogin");
        Assert.True(play.Shown("ErrorDialog"));
        Assert.Equal("Account blocked", play.Text("TxtError"));
        // An empty reply array counts as no answer: a toast, the loading dialog hidden and the
        // scene unchanged.
        play.Do("reply createuserprofile []", "click BtnOnLogin");
        Assert.Equal("Server not responding! please try later", play.Toast);
        Assert.False(play.Shown("LoadingDialog"));
        Assert.Equal("Login", play.Scene);
    }

    [Fact]
    public void LoginRefusesAShortNameOrPasswordButTakesOneOfLettersOnly()
    {
        var play = new Play();
        // Drains start-up requests, so the emptiness check below sees only what the refused logins
        // sent.
        play.Sent("WebRPC");
        // abc has 3 characters, one under the 4 the name rule asks for.
        play.Do("click BtnRegisterLogin", "type UserNameLogin abc", "type PasswordLogin secret77", "click BtnOnLogin");
        Assert.Equal("*User name requires 4 to 30 English letter or number characters.", play.Text("ErrorLoginName"));
        // 12345 has 5 characters, one under the password minimum of 6, and no letters.
        play.Do("type UserNameLogin player7", "type PasswordLogin 12345", "click BtnOnLogin");
        Assert.Equal("*The password must contain both digits and letters with 6-16 characters.", play.Text("ErrorLoginPassword"));
        Assert.Empty(play.Sent("WebRPC"));
        play.Do("click BtnOpenRegisterPopup", "click BtnSwitchRegisterToLogin", "type UserNameLogin player7", "type PasswordLogin lettersonly", "click BtnOnLogin");
        // Letters only pass the login check, unlike on registration, and go out as typed.
        Assert.Contains("\"Password\":\"lettersonly\"", ProfileRequest(play));
    }

    [Fact]
    public void GuestLoginOpensTheLobby()
    {
        var play = new Play();
        // The stock reply with its RegistrationType switched to Guest.
        play.Do("reply createuserprofile " + Play.LoggedIn.Replace("\"Login\"", "\"Guest\""), "click BtnGuestLogin");
        Assert.Contains("\"RegistrationType\":\"Guest\",\"IsGuest\":true", ProfileRequest(play));
        Assert.Equal("Lobby", play.Scene);
    }

    [Fact]
    public void FacebookAndGoogleSendTheSignedInAccountAndACancelledSignInStays()
    {
        var play = new Play();
        // Drains start-up requests before the cancelled sign-ins.
        play.Sent("WebRPC");
        // The signed-in accounts are static and outlive this test, so finally clears them whatever
        // the outcome.
        try
        {
            // A null account stands for a cancelled sign-in: neither button sends anything.
            FB.SignedInAccount = null;
            SGoogleLogin.SignedInAccount = null;
            play.Do("click BtnFb", "click BtnGoogle");
            Assert.Empty(play.Sent("WebRPC"));
            // The Google account's picture, display name, email and id go into the request under
            // the Gmail type.
            SGoogleLogin.SignedInAccount = new User { status = true, id = "g22", displayName = "Bob Ray", email = "bob@example.com", photoUrl = "http://pics/bob.jpg" };
            play.Do("click BtnGoogle");
            string request = ProfileRequest(play);
            Assert.Contains("\"RegistrationType\":\"Gmail\"", request);
            Assert.Contains("\"Pic\":\"http://pics/bob.jpg\",\"UserName\":\"Bob Ray\"", request);
            Assert.Contains("\"Email\":\"bob@example.com\"", request);
            Assert.Contains("\"GmailId\":\"g22\"", request);

            string picture = Path.GetTempFileName();
            File.WriteAllText(picture, "jpeg");
            FB.SignedInAccount = new Dictionary<string, object> { { "id", "fb11" }, { "first_name", "Ann" }, { "last_name", "Lee" }, { "email", "ann@example.com" } };
            play.Do("reply createuserprofile " + Play.LoggedIn.Replace("\"UserId\":7", "\"UserId\":11,\"Pic\":\"file://" + picture + "\""),
                "reply updateprofilepic {\"picUrl\":\"http://pics/11.jpg\"}", "click BtnFb");
            var sent = play.Sent("WebRPC");
            request = sent.Single(r => r.Name == "createuserprofile").Data;
            Assert.Contains("\"RegistrationType\":\"Facebook\"", request);
            // The request builds the picture address from the Facebook id and joins the first and
            // last names into the user name.
            Assert.Contains("\"Pic\":\"https://graph.facebook.com/fb11/picture?type=large\",\"UserName\":\"Ann Lee\"", request);
            Assert.Contains("\"FacebookId\":\"fb11\",\"Email\":\"ann@example.com\"", request);
            // The upload carries UserId 11 from the login reply, not the Facebook id.
            Assert.Contains(sent, r => r.Name == "updateprofilepic" && r.Data.Contains("\"UserId\":\"11\""));
            Assert.Equal("Lobby", play.Scene);
        }
        finally
        {
            FB.SignedInAccount = null;
            SGoogleLogin.SignedInAccount = null;
        }
    }

    [Fact]
    public void ALoggedInReplyIsRememberedAndTheNextStartLogsInByItself()
    {
        string prefs = TempPrefs();
        // First start: logs in and stores the reply, password included, in the prefs file.
        LogIn(prefs, LoggedInWithPassword);
        var play = new Play(prefs);
        // Second start on the same file: the update check finds no newer version, and the client
        // logs in by itself with the stored name and password.
        play.Do("reply getappupdate " + Update("1.0", false), "reply createuserprofile " + Play.LoggedIn, Recheck);
        Assert.Contains("\"UserName\":\"player7\",\"Password\":\"secret77\"", ProfileRequest(play));
        Assert.Equal("Lobby", play.Scene);

        play = new Play(prefs);
        // Third start: the stored login is refused, so the message shows in the error dialog and
        // the scene stays on Login.
        play.Do("reply getappupdate " + Update("1.0", false), "reply createuserprofile " + Refused, Recheck);
        Assert.Equal("Wrong password", play.Text("TxtError"));
        Assert.True(play.Shown("ErrorDialog"));
        Assert.Equal("Login", play.Scene);
    }

    [Fact]
    public void ANameLoggedInWithIsListedPickedAndDeleted()
    {
        string prefs = TempPrefs();
        LogIn(prefs, LoggedInWithPassword);
        var play = new Play(prefs);
        // The list of remembered names is stored without the password.
        Assert.DoesNotContain("secret77", PlayerPrefs.GetString("LoginStoreList"));
        play.Do("click BtnRegisterLogin");
        // The previous-login panel stays closed until its button is clicked.
        Assert.False(play.Shown("PanelPreviousLogin"));
        // Picking the remembered entry replaces the name typed into the field and closes the
        // panel.
        play.Do("click ButtonPreviousLogin", "type UserNameLogin other", "click PrefabLoginItem(Clone)");
        Assert.Equal("player7", Input(play, "UserNameLogin").text);
        Assert.False(play.Shown("PanelPreviousLogin"));
        Assert.False(play.Shown("PrefabLoginItem(Clone)"));
        // Removing the only entry empties the list, hides its button and stores an empty JSON
        // array.
        play.Do("click ButtonPreviousLogin", "click PrefabLoginItem(Clone)/ButtonClose");
        Assert.Equal(0, play.Find("ContainerPreviousLogin").transform.childCount);
        Assert.False(play.Shown("ButtonPreviousLogin"));
        Assert.Equal("[]", PlayerPrefs.GetString("LoginStoreList"));
    }

    [Fact]
    public void AForgottenPasswordIsResetWithACodeSentByEmail()
    {
        var play = new Play();
        // Drains start-up requests, so the final sequence holds only the three reset steps.
        play.Sent("WebRPC");
        // The UserId in this first reply is what the later steps send, as the request list at the
        // end shows.
        play.Do("click BtnRegisterLogin", "click BtnForgotPassword", "reply getverificationcodepassword [{\"IsStatus\":true,\"UserId\":\"7\"}]",
            "type TxtBoundEmail ann@example.com", "click BtnGetVerificationCode");
        Assert.Equal("Verification code sent", play.Text("TxtHintVerificationCode"));
        play.Do("reply validateotppassword [{\"IsStatus\":true,\"UserId\":\"7\"}]", "type TxtVerificationCode 1234", "click BtnNext");
        Assert.True(play.Shown("ChangePasswordPanel"));
        Assert.False(play.Shown("ForgotPasswordPanel"));
        play.Do("reply changepasswordnew [{\"IsStatus\":true,\"Msg\":\"Password changed\"}]", "type TxtNewPassword newpass99", "click BtnChangePasswordConfirm");
        Assert.Equal("Password changed", play.Toast);
        Assert.False(play.Shown("ChangePasswordPanel"));
        Assert.True(play.Shown("LoginPopup"));
        // The whole sequence, in order and exactly three requests long.
        Assert.Equal(new[] { "getverificationcodepassword {\"EmailId\":\"ann@example.com\"}", "validateotppassword {\"UserId\":\"7\",\"VerificationCode\":\"1234\"}",
            "changepasswordnew {\"UserId\":\"7\",\"Password\":\"newpass99\"}" }, play.Sent("WebRPC").Select(r => r.Name + " " + r.Data));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheForgotPasswordStepsRefuseABadEmailCodeOrPasswordAndTheCodeWaitsAMinute()
    {
        var play = new Play();
        // Asking for a code with no email shows the empty-content hint.
        play.Do("click BtnRegisterLogin", "click BtnForgotPassword", "click BtnGetVerificationCode");
        Assert.Equal("Content cannot be empty", play.Text("TxtHintBoundEmail"));
        // The address typed here fails the email check.
        play.Do("type TxtBoundEmail ann@example", "click BtnGetVerificationCode");
        Assert.Equal("Please enter valid Email", play.Text("TxtHintBoundEmail"));
        // After 10 seconds of a 60-second wait the button counts down from 50 and stays disabled;
        // 50 more seconds restore it.
        play.Do("reply getverificationcodepassword [{\"IsStatus\":true,\"UserId\":\"7\"}]", "type TxtBoundEmail ann@example.com", "click BtnGetVerificationCode", "wait 10");
        var button = play.Find("BtnGetVerificationCode").GetComponent<Button>();
        Assert.Equal("Resend after 50s", play.Text("BtnGetVerificationCode"));
        Assert.False(button.interactable);
        play.Do("wait 50");
        Assert.Equal("Get a verification code", play.Text("BtnGetVerificationCode"));
        Assert.True(button.interactable);
        // A refused code shows the server's Msg and keeps the forgot panel open.
        play.Do("reply validateotppassword [{\"IsStatus\":false,\"Msg\":\"Wrong code\"}]", "type TxtVerificationCode 1234", "click BtnNext");
        Assert.Equal("Wrong code", play.Text("TxtHintVerificationCode"));
        Assert.True(play.Shown("ForgotPasswordPanel"));
        play.Do("reply validateotppassword [{\"IsStatus\":true,\"UserId\":\"7\"}]", "click BtnNext");
        // Drains, so the emptiness check below covers only the too-short new password.
        play.Sent("WebRPC");
        play.Do("type TxtNewPassword abc", "click BtnChangePasswordConfirm");
        Assert.Equal("*The password must contain both digits and letters with 6-16 characters.", play.Text("TxtHintNewPassword"));
        Assert.Empty(play.Sent("WebRPC"));
        play.Do("click BtnCloseChangePasswordPanel");
        Assert.False(play.Shown("ChangePasswordPanel"));
    }

    [Fact]
    public void ThePopupsOpenCloseAndSwitchAndTheFieldHelpersAct()
    {
        var play = new Play();
        var logged = Logged();
        // Checks that none of the five panels is shown at start.
        Assert.DoesNotContain(new[] { "LoginPopup", "RegisterPopup", "PanelPreviousLogin", "ForgotPasswordPanel", "ChangePasswordPanel" }, play.Shown);
        play.Do("click BtnRegisterLogin");
        Assert.True(play.Shown("LoginPopup"));
        Assert.False(play.Shown("RegisterPopup"));
        play.Do("click BtnOpenRegisterPopup");
        Assert.True(play.Shown("RegisterPopup"));
        Assert.False(play.Shown("LoginPopup"));
        play.Do("click BtnSwitchRegisterToLogin");
        Assert.True(play.Shown("LoginPopup"));
        Assert.False(play.Shown("RegisterPopup"));
        play.Do("click BtnForgotPassword");
        Assert.True(play.Shown("ForgotPasswordPanel"));
        play.Do("click BtnCloseForgotPanel");
        Assert.False(play.Shown("ForgotPasswordPanel"));

        // The eye button toggles the field between the Standard and Password content types.
        play.Do("type PasswordLogin secret77", "click ButtonShowPasswordLogin");
        Assert.Equal(InputField.ContentType.Standard, Input(play, "PasswordLogin").contentType);
        play.Do("click ButtonShowPasswordLogin");
        Assert.Equal(InputField.ContentType.Password, Input(play, "PasswordLogin").contentType);
        // Typing a name shows the clear button; clicking it empties the field and hides the button
        // again.
        play.Do("type UserNameLogin player7");
        Assert.True(play.Shown("ButtonLoginCancelInputUserName"));
        play.Do("click ButtonLoginCancelInputUserName");
        Assert.Equal("", Input(play, "UserNameLogin").text);
        Assert.False(play.Shown("ButtonLoginCancelInputUserName"));
        // The privacy button opens the policy page, seen here as a logged OpenURL line.
        play.Do("click BtnCloseLogin", "click BtnPrivacyPolicy");
        Assert.False(play.Shown("LoginPopup"));
        Assert.Contains("Application.OpenURL: http://rftpadmin.example/PrivacyPolicy", logged);
    }
}
