/*
 * Drives the lobby's profile, career, shop and reward screens through Play after a scripted login,
 * then checks the text shown, the WebRPCs sent and the state kept in Preference and PlayerPrefs.
 * Each test starts from Lobby, which queues the login, profile, shop and plan replies plus the
 * test's own, then runs commands that call handlers directly, click buttons or type. Sent reads
 * the last request of a name and, like Play.Sent, drains every sent WebRPC, so bare play.Sent
 * calls mark the point from which later checks count. Pictures are small temp files whose bytes
 * are their own names, so an upload's payload can be checked against them.
 */
using System;
using System.IO;
using System.Linq;
using Kakera;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileShopTests
{
    /// <summary>
    /// Like Play.LoggedIn, plus a NewUserId that the profile page shows as the user id.
    /// </summary>
    const string Login = "reply createuserprofile [{\"UserId\":7,\"NewUserId\":\"100007\",\"UserName\":\"player7\",\"NickName\":\"Seven\",\"RegistrationType\":\"Login\",\"IsLoggedIn\":true,\"IsValidUserName\":true,\"IsValidPassword\":true,\"Chips\":500,\"Diamond\":20}]";
    /// <summary>
    /// One picture file shared by every reply below.
    /// </summary>
    static readonly string Icon = Image("icon");
    /// <summary>
    /// The profile holds 35 diamonds, which decides which shop items and nickname changes can be
    /// afforded, and India as the country.
    /// </summary>
    static readonly string Profile = "reply getprofile [{\"Diamond\":35,\"Chips\":1200,\"NickName\":\"Seven\",\"CountryName\":\"India\",\"CountryFlag\":\"" + Icon + "\",\"ProfilePic\":\"" + Icon
        + "\",\"IsCollect\":true,\"IsCollectedReferralBonus\":true,\"VipType\":\"NONE\"}]";
    /// <summary>
    /// Three items priced 10, 100 and 50 diamonds; against the profile's 35 only the chips are
    /// affordable.
    /// </summary>
    static readonly string Shop = "reply shop [{\"ItemID\":\"I1\",\"ItemType\":\"Chips\",\"CardName\":\"Chips\",\"numbers\":1000,\"requireddiamond\":10,\"ItemIcon\":\"" + Icon + "\"},"
        + "{\"ItemID\":\"I2\",\"ItemType\":\"VIP Card\",\"CardName\":\"GoldCard\",\"days\":30,\"requireddiamond\":100,\"ItemIcon\":\"" + Icon + "\"},"
        + "{\"ItemID\":\"I3\",\"ItemType\":\"Emoji\",\"CardName\":\"Emoji pack\",\"numbers\":20,\"requireddiamond\":50,\"ItemIcon\":\"" + Icon + "\"}]";
    /// <summary>
    /// One diamond plan priced 0.99, bought through the store.
    /// </summary>
    static readonly string Plans = "reply getplanlist [{\"PlanId\":\"P1\",\"StoreKey\":\"diamonds10\",\"Diamond\":\"10\",\"PlanPrice\":\"0.99\",\"IconImageURL\":\"" + Icon + "\"}]";

    /// <summary>A picture file (its bytes are its name); its file:// address.</summary>
    static string Image(string name)
    {
        // The GUID keeps files of the same name apart across tests.
        string path = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N") + ".png");
        // The name written as the file's text makes an upload's base64 payload predictable.
        File.WriteAllText(path, name);
        return new Uri(path).AbsoluteUri;
    }

    /// <summary>
    /// InLobby queues its default replies first and these after them, so Login, Profile, Shop and
    /// Plans replace the defaults and each test's extras come last.
    /// </summary>
    static Play Lobby(params string[] replies) { return new Play().InLobby(new[] { Login, Profile, Shop, Plans }.Concat(replies).ToArray()); }
    static bool Interactable(Play play, string path) { return play.Find(path).GetComponent<Selectable>().interactable; }
    /// <summary>
    /// Takes every sent WebRPC, so it also drains; returns the Data of the last one with that name,
    /// or null when none was sent since the previous drain.
    /// </summary>
    static string Sent(Play play, string name) { return play.Sent("WebRPC").LastOrDefault(r => r.Name == name)?.Data; }
    /// <summary>
    /// The date form that the report requests and date fields use.
    /// </summary>
    static string Date(DateTime date) { return date.ToString("dd-MM-yyyy"); }

    /// <summary>
    /// Seven days of login rewards: day d gives d times 100, only day 1's IsCollected comes from
    /// the argument, and days 1 and 2 are eligible. With "0" the first day is still to collect;
    /// with "1" the second is.
    /// </summary>
    static string Rewards(string firstCollected)
    {
        return "[" + string.Join(",", Enumerable.Range(1, 7).Select(day => "{\"DDay\":\"Day " + day + "\",\"Reward\":\"" + day * 100 + "\",\"ItemIcon\":\"" + Icon + "\",\"IsCollected\":\""
            + (day == 1 ? firstCollected : "0") + "\",\"IsEligible\":\"" + (day <= 2 ? 1 : 0) + "\"}")) + "]";
    }

    [Fact]
    public void TheProfilePageShowsTheHeaderAndItsDialogsOpenAndClose()
    {
        var play = Lobby();
        // Shows the profile page, whose header reads the stored profile.
        play.Do("call ScrollSnapBase ShowPage User_Profile");
        Assert.Equal("Seven", play.Text("ProfileHandler/UserName"));
        Assert.Equal("User ID : 100007", play.Text("ProfileHandler/UserID"));
        play.Do("call ProfileHandler OnClickEditProfile");
        Assert.True(play.Shown("DialogsProfile/DialogProfile"));
        Assert.Equal("100007", play.Text("DialogProfile/Id"));
        // India from the profile reply appears as IND in the dialog.
        Assert.Equal("IND", play.Text("DialogProfile/ContryName_Text"));
        // ClosePopUp 1 hides the whole profile dialog group; ClosePopUp 2 below hides only the
        // country list and leaves the group shown.
        play.Do("call DialogsProfile ClosePopUp 1");
        Assert.False(play.Shown("DialogsProfile"));
        play.Do("reply countrylist []", "call ProfileHandler OnClickEditCountry", "call DialogsProfile ClosePopUp 2");
        Assert.False(play.Shown("DialogSelectCountry"));
        Assert.True(play.Shown("DialogsProfile"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ANewNicknameIsSentAndShownInTheHeader()
    {
        // A change cost of 0 gives the free first-change text, and the change reply reports
        // success.
        var play = Lobby("reply profilechangecost [{\"profilechangecost\":0}]", "reply changenickname [{\"result\":\"success\"}]");
        play.Do("call ScrollSnapBase ShowPage User_Profile", "call ProfileHandler OnClickEditName");
        Assert.Equal("Free to change nickname for the first time", play.Text("NickNameCharges_text"));
        // Drains, so the checks below see only the change and what followed it.
        play.Sent("WebRPC");
        play.Do("type DialogNickNameModification/NickName Sevenfold", "call DialogNickNameModification OnClickConfirmChangeName");
        var sent = play.Sent("WebRPC");
        // After success the client reloads the profile, updates the header and closes the dialogs.
        Assert.Equal("{\"UserID\":\"7\",\"newName\":\"Sevenfold\"}", sent.Single(r => r.Name == "changenickname").Data);
        Assert.Contains(sent, r => r.Name == "getprofile");
        Assert.Equal("Sevenfold", play.Text("ProfileHandler/UserName"));
        Assert.False(play.Shown("DialogsProfile"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void ANicknameIsRefusedWhenUnchangedEmptyTooShortOrTooDear()
    {
        // A cost of 50 against the profile's 35 diamonds.
        var play = Lobby("reply profilechangecost [{\"profilechangecost\":50}]");
        play.Do("call ProfileHandler OnClickEditName");
        Assert.Equal("Changing nickname require 50 hearts", play.Text("NickNameCharges_text"));
        // The checks run in this order: same name, empty, under 4 characters, then price; each
        // case fails only the check its message names, and each leaves that message in the toast.
        foreach (var (name, message) in new[] { ("Seven", "Name is same as previous"), ("", "please enter nick name"),
            ("Sev", "Minimum length of nick name is 4"), ("Sevenfold", "You don't have enough hearts to change name") })
        {
            play.Do("type DialogNickNameModification/NickName " + name, "call DialogNickNameModification OnClickConfirmChangeName");
            Assert.Equal(message, play.Toast);
        }
        // No refusal sent a change, and the dialog stays open for another try.
        Assert.Null(Sent(play, "changenickname"));
        Assert.True(play.Shown("DialogNickNameModification"));
    }

    [Fact]
    public void APickedPictureIsUploadedAndTheAnswersPictureShowsInTheHeaderAndIsKept()
    {
        string picked = Image("picked"), answer = Image("answer");
        var play = Lobby("reply updateprofilepic {\"picUrl\":\"" + answer + "\"}");
        play.Do("call ScrollSnapBase ShowPage User_Profile", "call ProfileHandler OnClickEditProfile");
        // The picker's source menu stays hidden until the edit-picture button is used.
        Assert.False(play.Shown("SelectFrom"));
        play.Do("call DialogsProfile/DialogProfile OnClickEditProfilePic");
        // Drains, so only an upload made from here on is found.
        play.Sent("WebRPC");
        try
        {
            // PickedImage is static and shared, so finally resets it; null stands for a cancelled
            // pick, which closes the menu and sends nothing.
            PickerController.PickedImage = null;
            play.Do("click BtnAlbum");
            Assert.False(play.Shown("SelectFrom"));
            Assert.Null(Sent(play, "updateprofilepic"));
            // The local path of the picked file, whose bytes the upload sends as base64.
            PickerController.PickedImage = new Uri(picked).LocalPath;
            play.Do("call DialogsProfile/DialogProfile OnClickEditProfilePic", "click BtnAlbum");
        }
        finally { PickerController.PickedImage = null; }
        // The payload is the base64 of the file's ASCII bytes, with the user id and an empty club
        // id.
        Assert.Equal("{\"ImagePath\":\"" + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("picked")) + "\",\"UserId\":\"7\",\"ClubId\":\"\",\"IsUpdateProfilePic\":true}",
            Sent(play, "updateprofilepic"));
        // The header shows the picture named in the reply, not the picked one, and keeps it when
        // the page is shown again.
        Assert.EndsWith(Path.GetFileName(answer), play.Find("ProfileHandler/ProfilePic").GetComponent<Image>().sprite.name);
        play.Do("call ScrollSnapBase ShowPage User_Profile");
        Assert.EndsWith(Path.GetFileName(answer), play.Find("ProfileHandler/ProfilePic").GetComponent<Image>().sprite.name);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void APickedCountryAndANewPasswordAreSentAndTheirAnswersHandedOn()
    {
        // Two countries; the second, id 44, is the one picked below.
        var play = Lobby("reply countrylist [{\"CountryId\":91,\"CountryName\":\"India\",\"CountryFlag\":\"" + Icon + "\"},{\"CountryId\":44,\"CountryName\":\"United Kingdom\",\"CountryFlag\":\"" + Icon + "\"}]",
            "reply updatecountry [{\"Result\":\"success\",\"CountryName\":\"United Kingdom\"}]", "reply changepassword {\"Message\":\"Password changed\"}");
        play.Do("call ScrollSnapBase ShowPage User_Profile", "call ProfileHandler OnClickEditCountry");
        Assert.Equal("United Kingdom", play.Text("CountryItem(Clone)[1]/Child1"));
        play.Do("click CountryItem(Clone)[1]");
        // Only the country id and the user id go out; the name shown comes from the updatecountry
        // reply and is written to the stored profile too.
        Assert.Equal("{\"CountryId\":44,\"UserID\":7}", Sent(play, "updatecountry"));
        Assert.Equal("United Kingdom", play.Text("ProfileHandler/CountryName_text"));
        Assert.Equal("United Kingdom", Preference.GetUserProfile().CountryName);
        // The change is sent, the profile reloaded, and the reply's Message shown as a toast.
        play.Do("call ControllerLobby ChangePassword newpass1");
        var sent = play.Sent("WebRPC");
        Assert.Equal("{\"UserId\":\"7\",\"Password\":\"newpass1\"}", sent.Single(r => r.Name == "changepassword").Data);
        Assert.Contains(sent, r => r.Name == "getprofile");
        Assert.Equal("Password changed", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AGuestBindsANameAndPasswordAndIsSentBackToLogIn()
    {
        Preference.ShowSettingReminderAtLobby = true; // as the app's start sets it
        // binduservalidate result 0 marks the name as taken, and binduser Result 1 is a success.
        var play = Lobby("reply binduservalidate [{\"result\":0}]", "reply binduser [{\"Result\":1}]");
        // With the reminder flag set, the guest reminder shows first and the bind dialog stays
        // closed.
        Assert.True(play.Shown("DialogGuestLoginReminder") && !play.Shown("DialogBindYourAccount"));
        play.Do("click ButtonBindNow");
        Assert.True(play.Shown("DialogBindYourAccount"));
        // Typing the name runs the availability check at once.
        play.Do("type InputFieldUserName taken7");
        Assert.Equal("Username already exists!", play.Text("TextUserNameHint"));
        // A second validation reply with result 1 lets the next name pass.
        play.Do("reply binduservalidate [{\"result\":1}]", "type InputFieldUserName player7x", "type InputFieldPassword secret77", "click ButtonBindAccount");
        Assert.Equal("{\"UserId\":\"7\",\"LoginId\":\"player7x\",\"Password\":\"secret77\"}", Sent(play, "binduser"));
        Assert.True(play.Shown("BindUserPanel/DialogRegistrationSuccessful"));
        // The stored profile is marked as bound before the player leaves.
        Assert.True(Preference.GetUserProfile().isUserBinded);
        // Confirming sends the guest back to Login with RememberLogin stored as 0.
        play.Do("call BindUserPanel OnClickConfirm", "wait 1");
        Assert.Equal("Login", play.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("RememberLogin"));
    }

    [Fact]
    public void BindingAGuestNeedsANameAndPasswordAndTellsOfARefusal()
    {
        var play = Lobby("reply binduser [{\"Result\":0}]");
        // Typing an empty name shows the rule with a leading asterisk; clicking Bind shows the
        // same rule without it.
        play.Do("call BindUserPanel SetActive True", "click ButtonBindNow", "type InputFieldUserName");
        Assert.Equal("*User name requires 4 to 30 English letter or number characters.", play.Text("TextUserNameHint"));
        play.Do("click ButtonBindAccount");
        Assert.Equal("User name requires 4 to 30 English letter or number characters.", play.Text("TextUserNameHint"));
        // With a free name but no password, nothing is sent.
        play.Do("reply binduservalidate [{\"result\":1}]", "type InputFieldUserName player7x", "click ButtonBindAccount");
        Assert.Equal("*The password must contain both digits and letters with 6-16 characters.", play.Text("TextPasswordHint"));
        Assert.Null(Sent(play, "binduser"));
        // binduser Result 0 gives a toast and no success dialog.
        play.Do("type InputFieldPassword secret77", "click ButtonBindAccount");
        Assert.Equal("Unable to bind user . try later !", play.Toast);
        Assert.False(play.Shown("BindUserPanel/DialogRegistrationSuccessful"));
    }

    [Fact]
    public void AnEmailIsBoundWithTheMailedCodeAndUnboundWithThePassword()
    {
        // ResendTime 30 sets the countdown on the code button; the other replies bind and unbind
        // successfully.
        var play = Lobby("reply getVerificationCode [{\"Result\":1,\"Msg\":\"Code sent\",\"ResendTime\":30}]",
            "reply confirmMailBind [{\"Result\":true,\"bindedEmail\":\"seven@example.com\",\"Msg\":\"Bound\"}]", "reply unbindmail [{\"Result\":true,\"Msg\":\"Mailbox unbound\"}]");
        play.Do("call BindEmailPanel SetActive True");
        // Before an email is bound, the panel opens on the warning title with the bind dialog
        // closed.
        Assert.Equal("Account Security Warning", play.Text("Title_text"));
        Assert.False(play.Shown("DialogBindYourEmail"));
        // An address that ends at the @ fails the email check, and no code is requested.
        play.Do("click BindEmailPanel/DialogBindYourReminder/ButtonBindNow", "type InputFieldEmail seven@", "click ButtonGetVerificationCode");
        Assert.Equal("Please enter valid Email", play.Text("TextUserEmailHint"));
        Assert.Null(Sent(play, "getVerificationCode"));
        play.Do("type InputFieldEmail seven@example.com", "click ButtonGetVerificationCode");
        // The code request carries the user id and the address as typed.
        Assert.Equal("{\"userId\":\"7\",\"email\":\"seven@example.com\"}", Sent(play, "getVerificationCode"));
        Assert.Equal("Code sent", play.Text("TextUserEmailHint"));
        // The countdown starts from the reply's ResendTime and re-enables the button after 30
        // seconds of waiting.
        Assert.Equal("Resend after 30s", play.Text("ButtonGetVerificationCode"));
        Assert.False(Interactable(play, "ButtonGetVerificationCode"));
        play.Do("wait 30");
        Assert.Equal("Get a verification code", play.Text("ButtonGetVerificationCode"));
        Assert.True(Interactable(play, "ButtonGetVerificationCode"));
        // A three-digit code keeps the bind button disabled; four digits enable it.
        play.Do("type InputFieldOTP 123", "call BindEmailPanel OnChangeInOtp");
        Assert.False(Interactable(play, "ButtonBindEmail"));
        play.Do("type InputFieldOTP 1234", "call BindEmailPanel OnChangeInOtp", "click ButtonBindEmail");
        Assert.Equal("{\"userId\":\"7\",\"otp\":\"1234\"}", Sent(play, "confirmMailBind"));
        Assert.Equal("seven@example.com", play.Text("RegisteredEmail_Text"));
        Assert.True(play.Shown("BindEmailPanel/DialogRegistrationSuccessful"));
        // Reopening after a bind shows the bound title, the address and the unbind button.
        play.Do("click BindEmailPanel/DialogRegistrationSuccessful/ButtonCloseDialogRegistrationSuccessful", "call BindEmailPanel SetActive True");
        Assert.Equal("Bind Your Mailbox", play.Text("Title_text"));
        Assert.Equal("seven@example.com", play.Text("RegisteredEmail_text"));
        Assert.True(play.Shown("RegisteredEmail_text") && play.Shown("UnBindButton"));
        play.Do("call BindEmailPanel OnClickUnbindMailBox");
        Assert.Equal("seven@example.com", play.Text("UnBindPopUp/TxtEmail"));
        // Unbinding sends the password with the user id; the reply's Msg is toasted, the popup
        // closes and the stored profile is marked unbound.
        play.Do("type UnBindPopUp/InputFieldPassword secret77", "click UnBindPopUp/ButtonConfirm");
        Assert.Equal("{\"userId\":\"7\",\"Password\":\"secret77\"}", Sent(play, "unbindmail"));
        Assert.Equal("Mailbox unbound", play.Toast);
        Assert.False(play.Shown("UnBindPopUp"));
        Assert.False(Preference.GetUserProfile().isEmailBinded);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void BindingAnEmailShowsTheServersRefusalsAndNeedsTheCodeAndPassword()
    {
        // Each reply refuses: a used email, a wrong code and a wrong password.
        var play = Lobby("reply getVerificationCode [{\"Result\":0,\"Msg\":\"Email already used\"}]", "reply confirmMailBind [{\"Result\":false,\"Msg\":\"Wrong code\"}]",
            "reply unbindmail [{\"Result\":false,\"Msg\":\"Wrong password\"}]");
        play.Do("call BindEmailPanel SetActive True", "click BindEmailPanel/DialogBindYourReminder/ButtonBindNow", "type InputFieldEmail seven@example.com", "click ButtonGetVerificationCode");
        // A refused code request shows the server's Msg and leaves the button usable, with no
        // countdown.
        Assert.Equal("Email already used", play.Text("TextUserEmailHint"));
        Assert.True(Interactable(play, "ButtonGetVerificationCode"));
        // Binding with no code shows the mandatory hint; with a code, the server's refusal
        // replaces it and no success dialog opens.
        play.Do("call BindEmailPanel bindAccount");
        Assert.Equal("*Mndatory", play.Text("TextOTPHint"));
        play.Do("type InputFieldOTP 9999", "call BindEmailPanel bindAccount");
        Assert.Equal("Wrong code", play.Text("TextOTPHint"));
        Assert.False(play.Shown("BindEmailPanel/DialogRegistrationSuccessful"));
        // Drains, so the null check below covers only the empty-password attempt.
        play.Sent("WebRPC");
        // An empty password shows the hint and sends nothing; a wrong one shows the server's Msg
        // and keeps the popup open.
        play.Do("call BindEmailPanel OnClickUnbindMailBox", "click UnBindPopUp/ButtonConfirm");
        Assert.Equal("*Mndatory", play.Text("UnBindPopUp/TxtPasswordHint"));
        Assert.Null(Sent(play, "unbindmail"));
        play.Do("type UnBindPopUp/InputFieldPassword nope", "click UnBindPopUp/ButtonConfirm");
        Assert.Equal("Wrong password", play.Text("UnBindPopUp/TxtPasswordHint"));
        Assert.True(play.Shown("UnBindPopUp"));
    }

    [Fact]
    public void CareerDataShowsTheFiguresOfTheChosenCategory()
    {
        // Two categories: Club RoyalFlush with a 40% win rate, shown first, and Lobby Muflis.
        var play = Lobby("reply cdata [{\"DataCatName\":\"Club\",\"DataTypeName\":\"RoyalFlush\",\"WinRate\":40,\"FoldRate\":20,\"TotalGames\":12,\"TotalHands\":300,\"ShowRate\":10,\"BiggestWin\":5000},"
            + "{\"DataCatName\":\"Lobby\",\"DataTypeName\":\"Muflis\",\"WinRate\":55,\"FoldRate\":30,\"TotalGames\":8,\"TotalHands\":90,\"ShowRate\":15,\"BiggestWin\":700}]");
        play.Do("call ScrollSnapBase ShowPage User_Career");
        // Rates get a percent sign, and counts stay plain.
        Assert.Equal(new[] { "40%", "20%", "12", "300", "10%", "5000" }, new[] { "txtWinRateTop", "txtFoldRateTop", "txtTotalGames", "txtTotalHands", "txtShowRate", "txtBiggestWin" }.Select(t => play.Text(t)));
        // The win rate of 40 fills the bar to 0.4.
        Assert.Equal(0.4f, play.Find("ProfileFiller").GetComponent<Image>().fillAmount, 3);
        Assert.False(play.Shown("CareerHandler/MenuPanel") || play.Find("LobbyMuflish").activeSelf);
        // Opens the menu and picks entries 3 and 5 with the lobby Muflish toggle set between them,
        // which switches the figures to the Lobby Muflis row.
        play.Do("call CareerHandler OnClickMenuButton", "call CareerHandler OnClickMenuSelectionButton 3", "set ToggelLobbyMuflish true", "call CareerHandler OnClickMenuSelectionButton 5");
        Assert.Equal("Muflis", play.Text("CareerHandler/txtTitle"));
        Assert.Equal("55%", play.Text("txtWinRate"));
        Assert.False(play.Shown("CareerHandler/MenuPanel"));
        // Reloading with new career data and showing the page again refreshes the figures, the
        // biggest win now being 900.
        play.Do("reply cdata [{\"DataCatName\":\"Lobby\",\"DataTypeName\":\"Muflis\",\"BiggestWin\":900}]", "call ControllerLobby LoadMainData True True", "call ScrollSnapBase ShowPage User_Career");
        Assert.Equal("900", play.Text("txtBiggestWin"));
        // Club Muflis has no row in the data, so its figures show as 0.
        play.Do("call CareerHandler OnClickMenuButton", "call CareerHandler OnClickMenuSelectionButton 0", "set ToggelClucbMuflish true", "call CareerHandler OnClickMenuSelectionButton 2");
        Assert.Equal("0", play.Text("txtTotalGames"));
        Assert.Empty(play.Errors);
    }

    /// <summary>
    /// Finds a calendar cell by the day number it shows; only children with a CalendarDateItem
    /// count, and the first match is used.
    /// </summary>
    static string CalendarCell(Play play, string day)
    {
        return play.Find("Calender").transform.Cast<Transform>()
            .First(t => t.gameObject.GetComponents<CalendarDateItem>().Any() && t.gameObject.GetComponents<Text>().Any(x => x.text == day)).name;
    }

    [Fact]
    public void TheCareerReportListsTheCategorysGamesOfTheChosenDays()
    {
        // Two rows of the same date: a Club RoyalFlush game without a table name and a Lobby one.
        var play = Lobby("reply getcareerreport [{\"DataCatName\":\"Club\",\"DataTypeName\":\"RoyalFlush\",\"GameDate\":\"05-03-2026\",\"GameTime\":\"20:15\",\"TimeLine\":\"7300.5\",\"TableConfig\":\"10/20\",\"Winning\":150},"
            + "{\"DataCatName\":\"Lobby\",\"DataTypeName\":\"RoyalFlush\",\"GameDate\":\"05-03-2026\",\"TableName\":\"Other\",\"TimeLine\":\"60\",\"Winning\":-20}]");
        // Drains, so the report request found below is the one this click sends.
        play.Sent("WebRPC");
        Assert.False(play.Shown("ReportComponent"));
        play.Do("call CareerHandler OnClickReport");
        // A new report asks for today alone, in day mode, using local time.
        string today = Date(DateTime.Now);
        Assert.Equal("{\"DateFrom\":\"" + today + "\",\"DateTo\":\"" + today + "\",\"IsMonthly\":false,\"UserId\":\"7\"}", Sent(play, "getcareerreport"));
        // The Club row shows Unnamed Table for its missing name, 2h for a TimeLine of 7300.5 and a
        // plus sign on its positive winning.
        Assert.Equal(new[] { "05-03-2026", "20:15", "Unnamed Table", "2h", "10/20", "+150" },
            new[] { "txtDate", "txtTime", "txtName", "txtTimeLine", "txtConfig", "txtWining" }.Select(t => play.Text("goReportDayItem(Clone)/" + t)));
        Assert.Equal("DAY", play.Text("BtnDay"));

        // picked is the 20th of last month; in last-week mode, choosing it sets the end date and
        // puts the start seven days earlier, on the 13th.
        var month = DateTime.Now.AddMonths(-1);
        var picked = new DateTime(month.Year, month.Month, 20);
        // MonthPrev moves the calendar to last month before the 20th is clicked.
        play.Do("click BtnLastWeek", "call goSelectDateDialog ShowCalender False", "call Calender MonthPrev");
        play.Do("call " + CalendarCell(play, "20") + " OnDateItemClick", "click Calender/ButtonConfirm");
        Assert.Equal(Date(picked.AddDays(-7)), play.Find("txtDateFrom").GetComponent<InputField>().text);
        // An empty report shows the no-data message.
        play.Do("reply getcareerreport []", "click BtnOk");
        Assert.Equal("{\"DateFrom\":\"" + Date(picked.AddDays(-7)) + "\",\"DateTo\":\"" + Date(picked) + "\",\"IsMonthly\":false,\"UserId\":\"7\"}", Sent(play, "getcareerreport"));
        Assert.True(play.Shown("ReportComponent/txtMessage"));

        // Monthly mode, with one month row queued.
        play.Do("reply getcareerreport [{\"DataCatName\":\"Club\",\"DataTypeName\":\"RoyalFlush\",\"GameDate\":\"Nov 2026\",\"TotalGames\":14,\"TotalHands\":420,\"Winning\":-300,\"IsMonthly\":true}]",
            "click BtnMonthly", "call goSelectDateDialog ShowCalender True");
        // Clicking the 5th selects its whole month and disables the end field; for a 30-day month
        // the request runs from the 1st to the 30th.
        play.Do("call " + CalendarCell(play, "5") + " OnDateItemClick", "click Calender/ButtonConfirm");
        Assert.False(Interactable(play, "txtDateTo"));
        play.Do("click BtnOk");
        // AddDays(1 - Day) goes back to the 1st; one month on, less a day, gives the month's last
        // day.
        Assert.Equal("{\"DateFrom\":\"" + Date(picked.AddDays(1 - picked.Day)) + "\",\"DateTo\":\"" + Date(picked.AddDays(1 - picked.Day).AddMonths(1).AddDays(-1))
            + "\",\"IsMonthly\":true,\"UserId\":\"7\"}", Sent(play, "getcareerreport"));
        // The monthly row shows the games, the hands and the negative winning as given.
        Assert.Equal(new[] { "Nov 2026", "14", "420", "-300" }, new[] { "txtMonth", "txtGames", "txtHands", "txtWining" }.Select(t => play.Text("goReportMonthItem(Clone)/" + t)));
        Assert.False(play.Shown("ReportComponent/txtMessage"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheReportsCalendarKeepsTheDayRulesAndTheFutureOut()
    {
        var play = Lobby("reply getcareerreport []");
        play.Do("call CareerHandler OnClickReport", "click BtnDay", "call goSelectDateDialog ShowCalender True");
        // Tomorrow's day number; the check is skipped at a month's end, when tomorrow falls in the
        // next month.
        string nextDay = (DateTime.Now.Day + 1).ToString();
        // In the current month a future day cannot be picked.
        if (DateTime.Now.AddDays(1).Month == DateTime.Now.Month) Assert.False(Interactable(play, CalendarCell(play, nextDay)));
        play.Do("call Calender YearPrev");
        // A year back, the same day number lies in the past and can be picked, if that month has
        // it.
        if (DateTime.Now.Day < DateTime.DaysInMonth(DateTime.Now.Year - 1, DateTime.Now.Month)) Assert.True(Interactable(play, CalendarCell(play, nextDay)));
        play.Do("call Calender YearNext");
        play.Do("call Calender MonthPrev");
        // In day mode, picking the 10th of last month sets the end date.
        play.Do("call " + CalendarCell(play, "10") + " OnDateItemClick", "click Calender/ButtonConfirm");
        var month = DateTime.Now.AddMonths(-1);
        Assert.Equal(Date(new DateTime(month.Year, month.Month, 10)), play.Find("txtDateTo").GetComponent<InputField>().text);
        // Picking the 12th through the other calendar leaves the start on the 10th and the end on
        // the 12th.
        play.Do("call goSelectDateDialog ShowCalender False", "call " + CalendarCell(play, "12") + " OnDateItemClick", "click Calender/ButtonConfirm");
        Assert.Equal(Date(new DateTime(month.Year, month.Month, 10)), play.Find("txtDateFrom").GetComponent<InputField>().text);
        Assert.Equal(Date(new DateTime(month.Year, month.Month, 12)), play.Find("txtDateTo").GetComponent<InputField>().text);
        // Back in the current month, today itself can be picked as the end of a last-week range.
        play.Do("click BtnLastWeek", "call goSelectDateDialog ShowCalender True", "call Calender MonthNext");
        play.Do("call " + CalendarCell(play, DateTime.Now.Day.ToString()) + " OnDateItemClick", "click Calender/ButtonConfirm");
        Assert.Equal(Date(DateTime.Now), play.Find("txtDateTo").GetComponent<InputField>().text);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheShopSellsItemsForDiamondsAndSendsDiamondPlansToTheStore()
    {
        // purchaseItem Result 1 is a success.
        var play = Lobby("reply purchaseItem [{\"Result\":1}]");
        play.Do("call ScrollSnapBase ShowPage Shop");
        // The shop lists the items as Chips, Emoji pack, GoldCard, not in reply order, so index 1
        // is the 50-diamond pack and index 2 the VIP card.
        Assert.Equal(new[] { "Chips", "Emoji pack", "GoldCard" }, Enumerable.Range(0, 3).Select(i => play.Text("ItemItem(Clone)[" + i + "]/NameOfItem")));
        Assert.Equal("30 Days", play.Text("ItemItem(Clone)[2]/ValidityInDays"));
        // The Emoji pack costs 50 against 35 diamonds: a toast and no confirm dialog.
        play.Do("click ItemItem(Clone)[1]/BtnBuy");
        Assert.Equal("Sorry ! You don't have enough diamond", play.Toast);
        Assert.False(play.Shown("DialogConfirm"));
        // The chips cost 10, within the 35 diamonds, so the confirm dialog names the 1000 chips.
        play.Do("click ItemItem(Clone)[0]/BtnBuy");
        Assert.Equal("Are you sure to buy 1000 Chips ?", play.Text("DialogConfirm/TxtMessage"));
        // Drains, so the purchase and its reload are the only requests checked.
        play.Sent("WebRPC");
        play.Do("click DialogConfirm/BtnConfirm");
        var sent = play.Sent("WebRPC");
        // After a purchase the profile is reloaded.
        Assert.Equal("{\"userID\":\"7\",\"ItemID\":\"I1\"}", sent.Single(r => r.Name == "purchaseItem").Data);
        Assert.Contains(sent, r => r.Name == "getprofile");
        Assert.Equal("Your item is updated successfully !", play.Toast);
        // Buying the VIP card opens the privilege dialog and asks for its plans with the card's 30
        // days.
        play.Do("click ItemItem(Clone)[2]/BtnBuy");
        Assert.True(play.Shown("PrivilegeDialig"));
        Assert.Equal("{\"Days\":30}", Sent(play, "vipprevilege"));
        // The diamond tab shows the store plan at its price and hides the items.
        play.Do("call ShopPage OnClickDiamond");
        Assert.Equal("0.99", play.Text("Itemdiamond(Clone)/PriceOfDiamond"));
        Assert.False(play.Shown("ItemItem(Clone)[0]"));
        // The store purchase fails with PaymentDeclined, shown as a toast, and no inapppurchase
        // request goes out.
        play.Do("click Itemdiamond(Clone)/ButtonBuy");
        Assert.Equal("Purchase failed: PaymentDeclined", play.Toast);
        Assert.Null(Sent(play, "inapppurchase"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void AVIPCardsPrivilegeDialogShowsItsPlansAndActivatesTheOneBought()
    {
        // Two plans: GoldCard with every figure and PlatinumCard with only its price and days; the
        // first purchase is refused with result 0.
        var play = Lobby("reply vipprevilege [{\"CardType\":\"GoldCard\",\"PlanID\":5,\"Days\":30,\"PriceOfVIPCards\":100,\"Emojis\":20,\"FreeDelay\":3,\"ClubCreationLimit\":2,"
            + "\"PlayersLimit\":50,\"ReportDetail\":\"Weekly\",\"RivalDataVisible\":\"Yes\",\"ClubLogo\":true},{\"CardType\":\"PlatinumCard\",\"PlanID\":6,\"Days\":30,\"PriceOfVIPCards\":200}]",
            "reply getvipprivilege [{\"result\":\"0\"}]");
        play.Do("call ScrollSnapBase ShowPage Shop", "click ItemItem(Clone)[2]/BtnBuy");
        var figures = new[] { "CardType", "Days", "Price", "Emojis", "FreeDelay", "ClubCreationLimit", "PlayersLimit", "ReportDetail", "RivalData", "ClubLogo" };
        // Days gain a Days suffix, and ClubLogo true reads Yes.
        Assert.Equal(new[] { "GoldCard", "30 Days", "100", "20", "3", "2", "50", "Weekly", "Yes", "Yes" }, figures.Select(f => play.Text("PlanItem(Clone)[0]/" + f)));
        // A missing ClubLogo reads No.
        Assert.Equal(new[] { "PlatinumCard", "200", "No" }, new[] { "CardType", "Price", "ClubLogo" }.Select(f => play.Text("PlanItem(Clone)[1]/" + f)));
        // Plan ids go out as strings; a refused purchase leaves the dialog open.
        play.Do("click PlanItem(Clone)[1]/BtnBuy");
        Assert.Equal("{\"userID\":\"7\",\"planID\":\"6\"}", Sent(play, "getvipprivilege"));
        Assert.True(play.Shown("PrivilegeDialig"));
        // Result 1 activates the card, toasts its name and closes the dialog.
        play.Do("reply getvipprivilege [{\"result\":\"1\"}]", "click PlanItem(Clone)[0]/BtnBuy");
        Assert.Equal("{\"userID\":\"7\",\"planID\":\"5\"}", Sent(play, "getvipprivilege"));
        Assert.Equal("Congratulation ! Your GoldCard activated successfully", play.Toast);
        Assert.False(play.Shown("PrivilegeDialig"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheLobbysShopDialogBuysChipsWithDiamondsAndRefusesWhatCostsMore()
    {
        var play = Lobby("reply purchaseItem [{\"Result\":1}]");
        // The lobby's tips dialog sells the same Chips item through the same confirm dialog and
        // request.
        play.Do("call DialogFinancialTips SetActive True", "call DialogFinancialTips OnClickChips", "call SetFinancialTipChipItem(Clone) OnPurchaseChips_Item");
        Assert.Equal("Are you sure to buy 1000 Chips ?", play.Text("DialogConfirm/TxtMessage"));
        play.Do("click DialogConfirm/BtnConfirm");
        Assert.Equal("{\"userID\":\"7\",\"ItemID\":\"I1\"}", Sent(play, "purchaseItem"));
        // Its 30 days match the GoldCard, whose 100 diamonds exceed the 35 held, so the purchase
        // is refused with a toast.
        play.Do("call DialogFinancialTips OnClickItem", "call SetFinancialTipVIPItem(Clone)[1] OnPurchaseChips_Item");
        Assert.Equal("(Valid for 30 Days)", play.Text("SetFinancialTipVIPItem(Clone)[1]/Validity"));
        Assert.Equal("You don't have sufficient diamond ", play.Toast);
        // The diamond plan shows with a dollar sign and fails at the store like the shop's.
        play.Do("call DialogFinancialTips OnClickDiamond", "call SetFinancialTipDiamondItem OnPurchaseHearts");
        Assert.Equal("$ 0.99", play.Text("SetFinancialTipDiamondItem/ItemValue"));
        Assert.Equal("Purchase failed: PaymentDeclined", play.Toast);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheDailyRewardShowsTheSevenDaysAndCollectsTodays()
    {
        // Rewards("1") plus the Replace marks day 2 collected as well, so no eligible day is left
        // and the dialog stays closed.
        var play = Lobby("reply loginreward " + Rewards("1").Replace("\"0\",\"IsEligible\":\"1\"", "\"1\",\"IsEligible\":\"1\""), "reply collectdailybonus [{\"Result\":\"1\"}]");
        // A profile with IsCollect false is queued before the reload that reads it.
        play.Do(Profile.Replace("\"IsCollect\":true", "\"IsCollect\":false"), "call ControllerLobby GetUserProfile");
        Assert.False(play.Shown("DialogConsecutiveLoginReward"));
        Assert.False(play.Shown("LoadingDialog"));
        // With day 2 eligible and uncollected, the dialog opens; day 7 shows its 700 reward.
        play.Do("reply loginreward " + Rewards("1"), "call ControllerLobby GetUserProfile");
        Assert.True(play.Shown("DialogConsecutiveLoginReward"));
        Assert.Equal("Day 7", play.Text("ContentLoginRewards/Child6/Child0"));
        Assert.Equal("700", play.Text("ContentLoginRewards/Child6/Child3"));
        // Which child objects are shown follows the days' flags: day 1 collected, day 2 eligible,
        // day 3 neither.
        Assert.True(play.Shown("ContentLoginRewards/Child0/Child4"));
        Assert.True(play.Shown("ContentLoginRewards/Child1/Child1"));
        Assert.False(play.Shown("ContentLoginRewards/Child2/Child1"));
        Assert.False(play.Shown("LoadingDialog"));
        // Collecting shows day 2's reward of 200; Profile is queued for the reload that follows.
        play.Do(Profile, "click ButtonCollect");
        Assert.Equal("200", play.Text("BonusAmount_Text"));
        play.Sent("WebRPC");
        play.Do("click DialogSuccessfullyCollectedReward/ButtonConfirm");
        var sent = play.Sent("WebRPC").Select(r => r.Name).ToList();
        // Confirming sends the collection and then a profile reload, in that order and nothing
        // else.
        Assert.Equal(new[] { "collectdailybonus", "getprofile" }, sent);
        Assert.False(play.Shown("DialogConsecutiveLoginReward"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheMissionShowsGoOrDoneAndGoOpensTheReward()
    {
        // Day 1 is not yet collected.
        var play = Lobby("reply loginreward " + Rewards("0"));
        play.Do("call ViewDialog OpenDialogMission");
        Assert.Equal("Go", play.Text("ButtonGo"));
        // Go offers day 1's reward of 100.
        Assert.Equal("100", play.Text("OfferAmtToGo_Text"));
        Assert.False(play.Shown("DialogConsecutiveLoginReward"));
        // Go closes the mission dialog and opens the reward dialog.
        play.Do("click ButtonGo");
        Assert.False(play.Shown("DialogMission"));
        Assert.True(play.Shown("DialogConsecutiveLoginReward"));
        Assert.Equal("Day 1", play.Text("ContentLoginRewards/Child0/Child0"));
        // Once day 1 is collected, the mission reads Done.
        play.Do("reply loginreward " + Rewards("1"), "call ViewDialog OpenDialogMission");
        Assert.Equal("Done", play.Text("ButtonGo"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void TheReferralBonusIsShownAndConfirmed()
    {
        // A profile whose referral bonus is still uncollected makes the lobby ask for the bonus
        // status at start.
        var play = Lobby(Profile.Replace("\"IsCollectedReferralBonus\":true", "\"IsCollectedReferralBonus\":false"),
            "reply referralbonusstatus [{\"Remark\":\"Your friend joined\",\"DiamondBonus\":5}]", "reply confirmreferralbonusstatus [{\"Result\":true}]");
        Assert.True(play.Shown("DialogBonusCollect"));
        Assert.Equal("Your friend joined", play.Text("DialogBonusCollect/txtMessage"));
        // The diamond bonus gains a plus sign.
        Assert.Equal("+5", play.Text("DialogBonusCollect/txtBonusDiamond"));
        // Drains, so the confirm request is found on its own.
        play.Sent("WebRPC");
        play.Do("click DialogBonusCollect/BtnConfirm");
        // Confirming sends only the user id and closes the dialog.
        Assert.Equal("{\"UserId\":\"7\"}", Sent(play, "confirmreferralbonusstatus"));
        Assert.False(play.Shown("DialogBonusCollect"));
        Assert.Empty(play.Errors);
    }
}
