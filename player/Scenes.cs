// What each scene of the game holds (the scenes themselves are Unity files that are not here): the
// root components to create. Objects that carry several components are given as one array.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(Constant.SCENE_SPLASH,
            new[] { typeof(PhotonManager), typeof(DeviceManager) },
            new[] { typeof(GameDialogController), typeof(MessageToast) },
            typeof(ControllerSplash));
        // The shared dialogs hold their parts (the controller closes them as it wakes); the toast starts closed,
        // its first child the background image its animation fades, then the message.
        Engine.SetInspectorValues<GameDialogController>(d =>
        {
            Hold(d, "LoadingDialog", "TxtLoading");
            Hold(d, "ErrorDialog", "TxtError BtnErrorOk");
            Hold(d, "ConfirmationDialog", "TxtConfirmationTitle TxtConfirmationMessage BtnConfirmationYes BtnConfirmationNo");
            Hold(d, "VerificationDialog", "InputVerificationCode BtnVerificationOk BtnVerificationCancel");
            Hold(d, "NotificationDialog", "TxtNotification BtnNotificationOk");
        });
        Engine.SetInspectorValues<MessageToast>(toast =>
        {
            Field(toast, "MessageToastComponet").transform.GetChild(0);
            Hold(toast, "MessageToastComponet", "Message");
        });
        Engine.RegisterScene(Constant.SCENE_LOGIN,
            typeof(ControllerLogin));
        // The login screen's popups and panels start closed, each holding the fields the controller lists under it.
        Engine.SetInspectorValues<ControllerLogin>(login =>
        {
            Hold(login, "LoginPopup", "BtnOnLogin BtnOpenRegisterPopup ButtonShowPasswordLogin BtnForgotPassword BtnCloseLogin UserNameLogin PasswordLogin " +
                "ButtonLoginCancelInputUserName ButtonLoginCancelInputPassword ButtonPreviousLogin ErrorLoginName ErrorLoginPassword BtnPrivacyPolicyLogin");
            Hold(login, "RegisterPopup", "ButtonShowPasswordRegister BtnOnRegister BtnCloseRegister UserNameRegister PasswordRegister ReferralCode ErrorRegisterName " +
                "ErrorRegisterPassword ErrorReferraCode BtnSwitchRegisterToLogin ButtonRegisterCancelInputUserName ButtonRegisterCancelInputPassword BtnPrivacyPolicyRegister");
            Hold(login, "PanelPreviousLogin", "ContainerPreviousLogin");
            Hold(login, "ForgotPasswordPanel", "BtnClearBoundEmail BtnCloseForgotPanel TxtBoundEmail TxtHintBoundEmail TxtVerificationCode TxtHintVerificationCode BtnGetVerificationCode BtnNext");
            Hold(login, "ChangePasswordPanel", "BtnCloseChangePasswordPanel BtnChangePasswordConfirm BtnShowNewPassword BtnClearNewPassword TxtNewPassword TxtHintNewPassword");
        });
        Engine.RegisterScene(Constant.SCENE_LOBBY,
            typeof(ControllerLobby), typeof(IAPManager), typeof(ViewLobby), typeof(ViewDialog), typeof(ViewChooseGame),
            typeof(ClubHandler), typeof(CalendarScript), typeof(ClubSmallDiscription), typeof(Basics), typeof(Sequences),
            typeof(UnionDialogController), typeof(CreateUnionConfirmationDialogController), typeof(UnionJoinDetailController),
            typeof(JoinCreateUnionDialogController), typeof(UnionNoticeDialogController),
            typeof(ScrollSnapBase), typeof(ProfileHandler), typeof(CareerHandler));
        Engine.SetInspectorValues<ViewChooseGame>(view => view.ShopPage.AddComponent<ShopHandler>());
        Engine.SetInspectorValues<ShopHandler>(shop => { Nest(shop, "ItemObject", "ItemItem"); Nest(shop, "DiamondObject", "Itemdiamond"); });
        Engine.SetInspectorValues<ProfileHandler>(profile => Hold(profile, "DialogsProfile").AddComponent<ProfileDilogHandler>());
        Engine.SetInspectorValues<ProfileDilogHandler>(dialogs =>
        {
            foreach (var dialog in new[] { "DialogHomeGameData", "DialogSettings", "DialogContact", "DialogReferral" }) Hold(dialogs, dialog);
            Hold(dialogs, "DialogNickNameModification").AddComponent<EditName>();
            Hold(dialogs, "DialogProfile").AddComponent<ProfileModification>();
            Hold(dialogs, "DialogSelectCountry").AddComponent<SelectCountry>();
        });
        // The shop dialog's rows stand in their own tab's list, which the shop empties and refills.
        Engine.SetInspectorValues<FinancialTips>(shop =>
        {
            Hold(shop, "Chips_Object", "SetFinancialTipChipItem", true);
            Hold(shop, "Diamond_Object", "SetFinancialTipDiamondItem", true);
            Hold(shop, "Item_Object", "SetFinancialTipVIPItem", true);
        });
        Engine.SetInspectorValues<ProfileModification>(profile => Hold(profile, "SelectFrom", "BtnAlbum BtnCancel"));
        // The career menu's categories each hold their toggle and open from the menu; the page opens on its Data tab.
        Engine.SetInspectorValues<CareerHandler>(career =>
        {
            Hold(career, "MenuPanel", "ClubRoyalFlush ClucbMuflish LobbyRoyalFlush LobbyMuflish");
            foreach (var game in new[] { "ClubRoyalFlush", "ClucbMuflish", "LobbyRoyalFlush", "LobbyMuflish" }) Hold(career, game, "Toggel" + game);
            Hold(career, "ReportComponent", "BtnDay BtnLastWeek BtnMonthly goReportItemParent txtMessage goButtonSeleted goSelectDateDialog");
            Hold(career, "goSelectDateDialog").AddComponent<DateFromToHandler>();
        });
        Engine.SetInspectorValues<CalendarController>(calendar =>
        {
            calendar.self = calendar.gameObject;
            calendar.self.SetActive(false);
            calendar._item.AddComponent<CalendarDateItem>();
        });
        Engine.RegisterScene(Constant.SCENE_GAME,
            new[] { typeof(ControllerTable), typeof(PhotonView) }, typeof(ViewTable), typeof(IAPManager), typeof(AnimationGame),
            typeof(SoundManager), typeof(TableUIHandler), typeof(RealTimeDataHandler), typeof(GameNotificationManager),
            typeof(ViewMainHandDetail), typeof(ViewOtherHandDetails), typeof(ViewHandDetail), typeof(ViewPlayerDetail), typeof(PlayerCallTimeController));
        // The lobby's dialogs and popups start closed; the lobby's club item is the club detail dialog,
        // and the lobby selection dialog holds the lobby's two table lists as its tabs.
        Engine.SetInspectorValues<ControllerLobby>(lobby =>
        {
            lobby.LowBalancePopUp.gameObject.SetActive(false);
            lobby.DialogLobbySelection.SetActive(false);
            foreach (var list in new[] { lobby.ContentRoyalFlush, lobby.ContentMuflis }) list.transform.SetParent(lobby.DialogLobbySelection.transform, false);
            var selection = lobby.DialogLobbySelection.AddComponent<DialogLobbySelectionScript>();
            selection.ScrollViewRoyalflush = lobby.ContentRoyalFlush;
            selection.ScrollViewMuflis = lobby.ContentMuflis;
            // the bind, unbind and reward dialogs carry their scripts
            var bindUser = Hold(lobby, "BindUserPanel").AddComponent<BindUser>();
            Hold(bindUser, "DialogGuestLoginReminder", "ButtonBindNow ButtonCloseDialogGuestLoginReminder");
            Hold(bindUser, "DialogBindYourAccount", "ButtonBindAccount ButtonCloseDialogBindYourAccount InputFieldUserName InputFieldPassword TextUserNameHint TextPasswordHint");
            Hold(bindUser, "DialogRegistrationSuccessful", "ButtonCloseDialogRegistrationSuccessful");
            var bindEmail = Hold(lobby, "BindEmailPanel").AddComponent<BindEmail>();
            // the reminder starts open: a bound user's panel shows the address, Confirm and Unbind in it without opening it
            Hold(bindEmail, "DialogBindYourReminder", "ButtonBindNow ButtonConfirm ButtonCloseDialogEmailReminder RegisteredEmail_text Title_text Notify_Text BoundBenifit_text UnBindButton", true);
            Hold(bindEmail, "DialogBindYourEmail", "ButtonBindEmail ButtonGetVerificationCode ButtonCloseDialogBindYourEmail InputFieldEmail InputFieldOTP TextUserEmailHint TextOTPHint");
            Hold(bindEmail, "DialogRegistrationSuccessful", "RegisteredEmail_Text ButtonCloseDialogRegistrationSuccessful");
            var unbind = Hold(bindEmail, "UnBindPopUp");
            unbind.transform.SetParent(lobby.transform, false); // beside the bind dialog, which closes as it opens
            unbind.AddComponent<UnbindEmail>();
            var reward = Hold(lobby, "DialogConsecutiveLoginReward").AddComponent<DialogConsecutiveLoginRewardScript>();
            reward.ContentLoginRewards.GetChild(6); // the seven days
            Hold(reward, "DialogSuccessfullyCollectedReward").AddComponent<DialogSuccessfullyCollectedRewardScript>();
        });
        // The menu holds the two career pages' buttons; a page holds its tabs, and the lobby opens on NLH's Data tab.
        Engine.SetInspectorValues<ViewLobby>(view =>
        {
            Hold(view, "MenuPanel", "BtnNLH BtnSitAndGo");
            Hold(view, "GoNLH", "BtnNLHData BtnNLHReport GoNLHData GoNLHReport", true);
            Hold(view, "GoSitAndGo", "BtnSitAndGoData BtnSitAndGoReport GoSitAndGoData GoSitAndGoReport");
            foreach (var report in new[] { "GoNLHReport", "GoSitAndGoReport" }) Hold(view, report);
        });
        // The dialogs start closed and carry their scripts (the definition dialog closes itself, the mission's Go
        // opens the login reward, the privilege dialog's plan row stands in its list); the calendar shows and hides itself.
        Engine.SetInspectorValues<ViewDialog>(view =>
        {
            foreach (var dialog in new[] { view.PrivilegeDialig, view.DialogTutorial, view.DialogEmail, view.DialogDefination, view.DialogFinancialTips,
                view.DialogConfirm, view.DialogBonusCollect, view.DialogClubTutorial })
                dialog.SetActive(false);
            foreach (var dialog in new[] { "NoticeDetails", "Clubs", "ClubDetail", "TipsDisc", "Mission", "JoinClub" }) Hold(view, "Dialog" + dialog, "BtnCloseDialog" + dialog);
            Hold(view, "BtnCloseDialogCounter"); // no counter here: the club's own closes by its scene-wired OnClickCloseCounter
            ControllerLobby.instance.ClubItem = view.DialogClubDetail.transform;
            view.DialogDefination.AddComponent<Defination>();
            var mission = view.DialogMission.AddComponent<DialogMissionScript>();
            typeof(DialogMissionScript).GetField("RewardObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mission, ControllerLobby.instance.DialogConsecutiveLoginReward);
            view.DialogBonusCollect.AddComponent<BonusHandler>();
            view.DialogConfirm.AddComponent<ConfirmDialogHandler>();
            view.DialogFinancialTips.AddComponent<FinancialTips>();
            Nest(view.PrivilegeDialig.AddComponent<DialogPrivilegeScript>(), "PlanContent", "PlanItem");
        });
        Engine.SetInspectorValues<MailHandler>(mail => Hold(mail, "MailDetail", "TxtMailTitle TxtMailMessage BtnDeleteMail BtnCloseMail"));
        Engine.SetInspectorValues<CalendarScript>(calendar => (calendar.self = calendar.gameObject).SetActive(false));
        // The table's seats, in the order the seat views stand around it; the pots carry PotPanelHandler and start closed; the call-time
        // button and watch start hidden; the popups and panels start closed holding their parts (the chat panel slides, open;
        // chat starts on), and the host's popup carries HostPrivilege.
        Engine.SetInspectorValues<ViewTable>(view =>
        {
            view.StaticLocalPosition = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            foreach (var pot in view.goPotPanelList) { pot.AddComponent<PotPanelHandler>(); pot.SetActive(false); }
            foreach (var hidden in new Component[] { view.BtnCallTime, view.WatchIcon }) hidden.gameObject.SetActive(false);
            Hold(view, "MenuPanel", "ButtonTopUp ButtonHostPrivilege ButtonCounter ButtonTableSettings ButtonExit ButtonCloseMenuPanel BtnStandUP");
            Hold(view, "PopupTableSettings", "ButtonRNB BUTTONDND ButtonClosePopupTableSettings");
            Hold(view, "PopupCounter", "ButtonClosePopupCounter");
            Hold(view, "TurnComponents", "BtnPlus BtnMinus BtnPack BtnBlind BtnShow TxtChaalAmount");
            Hold(view, "TurnSideShow", "BtnAccept BtnReject RequestText ImgSideShowWaiting");
            Hold(view, "TurnSideShowForOther", "RequestTextForOther ImgSideShowWaitingForOther");
            Hold(view, "goTakeDelayPanel", "goClock TxtDelayValue TxtDelayActionTime");
            Hold(view, "ToastDisplay", "ToastMessage");
            Hold(view, "WaitMessageDisplay", "WaitMessage");
            Hold(view, "DialogChatInner", "TextDialogChat");
            Hold(view, "RealTimeWinningPanel", "RealTimePlayerHolder VisitorPlayerHolder VisitorCount ButtonCloseNetwork");
            Hold(view, "ChatPanel", "BtnCloseChatPanel TextChatMessage ButtonSendMessage ChatScrollContainer ChatContentHolder", true);
            foreach (var dialog in new[] { "PopupBgLayer", "PopupForNextRound", "TopUpPopUP", "FinancialTips", "DialogConfirm", "CallTimeConfirmDialog", "ToggleMessageOff" })
                Hold(view, dialog);
            var host = Hold(view, "PopupHostPrivilege").AddComponent<HostPrivilege>();
            // the confirmation, which the host's answers open after the popup closed, stands beside it
            Hold(host, "ConfirmationPopUp", "Message_Text OkButton").transform.SetParent(view.transform, false);
        });
        // The real-time results' timer counts down on the results panel; the top-up's footers hold the manual and the buy-in's
        // buttons; the table's profile dialogs start closed.
        Engine.SetInspectorValues<RealTimeDataHandler>(timer => timer.transform.SetParent(UnityEngine.Object.FindObjectOfType<ViewTable>().RealTimeWinningPanel.transform, false));
        Engine.SetInspectorValues<TopUp>(topUp =>
        {
            Hold(topUp, "PanelFooter_01", "BtnConfirm", true);
            Hold(topUp, "PanelFooter_02", "BtnCancelTopup BtnAutoConfirm TxtAutoTopupTime");
        });
        Engine.SetInspectorValues<ControllerTable>(table =>
        {
            foreach (var dialog in new[] { "PlayerProfileMePlayer", "PlayerProfileMePlayer_Silver", "PlayerProfileMePlayer_Gold",
                "PlayerProfileOtherPlayer", "PlayerProfileOtherPlayer_Gold", "PlayerProfileOtherPlayer_Platinum" }) Hold(table, dialog);
        });
        // A seat shows its taken seat's parts (Components) only when taken; each of its containers and bubbles holds its own part.
        Engine.SetInspectorValues<ControllerPlayer>(seat =>
        {
            Hold(seat, "ContainerHideCard", "HiddenCards", true);
            Hold(seat, "ContainerShowMyCard", "SeenCardsMine");
            Hold(seat, "ContainerShowOtherCard", "SeenCardsOther");
            Hold(seat, "goPlayerChaalPot", "TxtChaalValue");
            Hold(seat, "DialogInner", "TextChatMessage");
            Hold(seat, "PlaceBetUI", "TxtBetAmount");
            Hold(seat, "ContainerWinnerParticle", "StarParticle WaveParticle");
            Hold(seat, "ContainerBetStatus", "ObjectBetStatus TxtBetStatus");
            Hold(seat, "Components", "PlayerName_Text PlayerAmount_Text PlayerProfilePic BtnProfileClick ProfileScorePlate ImgProfileFrame ImgVIPFrame imgTimerLayer " +
                "ImgCallTimeLayer ContainerHideCard ContainerShowMyCard ContainerShowOtherCard PackObject ImageActionStatus BtnShowCard BtnCardSeen goImageDealer " +
                "goPlayerChaalPot TxtWinAmount ContainerWinnerParticle ContainerBetStatus PlaceBetUI DialogInner");
        });
        // The profile dialogs' emoji buttons, numbered from 1 as the table's emoji animations.
        Engine.SetInspectorValues<ProfileController>(profile =>
        {
            for (int i = 0; i < profile.EmojiButtons.Length; i++) profile.EmojiButtons[i].EmojiId = i + 1;
        });
        // A previous-login row: picture, delete button, then the name, the third child, where ControllerLogin looks for it.
        Engine.SetInspectorValues<ViewLoginItem>(row => row.UserNameText.transform.SetParent(row.transform, false));
        // The union's dialogs stand hidden side by side in the lobby; each opens the next through its object.
        Engine.SetInspectorValues<UnionDialogController>(d =>
        {
            d.gameObject.SetActive(false);
            d.UnionDataDialog.AddComponent<UnionDataDialogController>();
            foreach (var g in new[] { d.UnionMembersDialog, d.UnionDataDialog, d.AuthorityToCreateTableInUnionDialog.gameObject }) g.SetActive(false);
            var authority = d.AuthorityToCreateTableInUnionDialog;
            authority.ToggleSelf.group = authority.ToggleAll.group = authority.gameObject.AddComponent<ToggleGroup>(); // one choice
        });
        Engine.SetInspectorValues<CreateUnionConfirmationDialogController>(d => { d.gameObject.SetActive(false); d.UnionDialog = Dialog<UnionDialogController>(); });
        Engine.SetInspectorValues<UnionJoinDetailController>(d => d.gameObject.SetActive(false));
        Engine.SetInspectorValues<JoinCreateUnionDialogController>(d =>
        {
            d.gameObject.SetActive(false);
            d.UnionJoinDetail = Dialog<UnionJoinDetailController>();
            d.CreateUnionConfirmationDialog = Dialog<CreateUnionConfirmationDialogController>();
        });
        Engine.SetInspectorValues<UnionNoticeDialogController>(d => { d.gameObject.SetActive(false); d.JoinCreateUnionDialog = Dialog<JoinCreateUnionDialogController>(); });
        // The club list's row stands in the list, and a new club opens in the club dialog.
        Engine.SetInspectorValues<ClubHandler>(clubs =>
        {
            Nest(clubs, "ClubItemParent", "ClubItem");
            Wire(clubs, "ClubDialog", UnityEngine.Object.FindObjectOfType<ViewDialog>().DialogClubDetail.transform);
        });
        // A table tile's game-type icon sits on its own background; its create-table form and the form's tips start closed.
        Engine.SetInspectorValues<ClubTable>(table => { Nest(table, "TableTypeBackground", "TableType", false); Hold(table, "CreateNewTableDialog"); });
        Engine.SetInspectorValues<CreateTableHandler>(form =>
        {
            foreach (var tips in new[] { "DialogTipsGpsRestriction", "DialogTipsAuthToBuyIn", "DialogTipsShowValue" }) Hold(form, tips);
        });
        // The Members dialog's rows stand in their tab's list, and all open the dialog's one member popup, closed until a row opens it;
        // the owner's and the agent's views each hold their own count, filter and search (the owner's view shows first).
        Engine.SetInspectorValues<ClubMemberHandler>(members =>
        {
            Nest(members, "MemberItemContainer", "MemberItem");
            Nest(members, "NewMemberItemContainer", "NewMemberItem");
            Nest(members, "AgentMemberContainer", "AgentMemberItem");
            members.transform.Find("MemberDetails").gameObject.SetActive(false);
            Hold(members, "FilterObjects", "Rake Winner Hands");
            Hold(members, "AgentFilterObjects", "AgentRake AgentWinner AgentHands");
            Hold(members, "NewMemberItemContainer", "txtNoDataFound");
            Hold(members, "AdminMemberContainer", "MemberButton NewMemberButton TotalMember FilterButton FilterOutPut FilterObjects txtSearchMemberAdmin " +
                "MemberItemContainer NewMemberItemContainer", true);
            Hold(members, "AgentMemberContainer", "AgentTotalMember AgentFilterButton AgentFilterOutPut AgentFilterObjects txtSearchMemberAgent");
        });
        // A member's details: the role toggles and the agent's buttons only in the admin part, the agent's name in the downline part.
        Engine.SetInspectorValues<ClubMemberDetails>(details =>
        {
            Hold(details, "AdminFunctionality", "GrantAuthorityButton ManagerButton AgentButton BtnAgentData BtnAgentDownline");
            Hold(details, "panelAgentMember", "txtAgentName");
            Hold(details, "MemberEdit", "Header Body");
            foreach (var popup in new[] { "DeleteMemeberPopUp", "GrantAuthPopUp", "goAgentDataDialog", "goAgentDownlineDialog" }) Hold(details, popup);
        });
        Engine.SetInspectorValues<AgentDataHandler>(data => Hold(data, "DialogAgentMembers"));
        Engine.SetInspectorValues<AgentMemberHandler>(agentMembers => Hold(agentMembers, "panelFilter", "BtnRake BtnWinning BtnHand"));
        // The downline dialog's three tabs (the select tab first) each hold their own list, search and buttons; the current tab its filter.
        Engine.SetInspectorValues<AgentDownlineHandler>(downline =>
        {
            Hold(downline, "goDialogFilter", "BtnRake BtnWinning BtnHand");
            Hold(downline, "panelSelectMembers", "goMemberItemParent txtSearchMember BtnConfirm", true);
            Hold(downline, "panelGrantCredit", "goTradeItemParent BtnSendOut BtnClaimBack");
            Hold(downline, "panelCurrentMembers", "goCurrentMemberItemParent txtSearchCurrentMember BtnFilter ImgFilterIcon txtFilter goDialogFilter");
            Hold(downline, "goDialogTransaction");
        });
        Engine.SetInspectorValues<ClubMember>(row =>
        {
            var members = UnityEngine.Object.FindObjectOfType<ClubMemberHandler>();
            if (members != null) Wire(row, "MemberDetails", members.transform.Find("MemberDetails"));
        });
        // The counter's rows stand in their tabs and popups.
        Engine.SetInspectorValues<ClubCounter>(counter =>
        {
            Nest(counter, "TradeComponent", "_ClubMember");
            Nest(counter, "SendVIPComponent", "SendVIP_Member");
            Nest(counter, "TradeRecordComponent", "TradeRecord_Member");
            Nest(counter, "ChipSendOutComponent", "ChipSendOutSelectedMember");
            Nest(counter, "VIP_Item_Container", "VIP_Items");
            // the trade tab shows first (the trade and VIP tabs are their row lists, every child a row, so their searches stand beside them);
            // the send-out popup holds its figures, the claim-back figure in its panel
            Hold(counter, "SendVIPComponent");
            Hold(counter, "TradeRecordComponent", "txtSearchTrade");
            Hold(counter, "ChipSendOutComponent", "ChipSendOutComponent_Header RFChipBalance SelectedPlayerNumber EnterMoneyToSend TradeCommision_Text " +
                "CommitionNotification_Text goSendOutPanel goClaimBackPanel");
            Hold(counter, "goClaimBackPanel", "TxtMinClaimBackStatus");
            Hold(counter, "VIP_Item_Container");
            Hold(counter, "AddChipsInClub");
        });
        // The club data's played tables and the exchange's heart plans are lists whose first row is the template itself, shown, and
        // whose other rows are cleared from the list. The calendar and the export popup start closed; the exchange's chips tab shows first.
        Engine.SetInspectorValues<DialogClubDataScript>(data =>
        {
            Nest(data, "GameData", "PlayedTable", false);
            Hold(data, "DialogCalender", "calenderInstance");
            Hold(data, "ExportPopUp", "EmailInput TotalReportCost TradeReportBtn DiamondStatementBtn EstimateRecordBtn BtnExport");
        });
        Engine.SetInspectorValues<ClubExchange>(exchange =>
        {
            Hold(exchange, "ChipsObjects", "InputHearts ConversionMsg AvailableHearts ConvertedChips", true);
            Hold(exchange, "HeartsObjects", "Item");
        });
    }

    /// <summary>Puts the child `item` inside the child `container`; a list's template row is hidden, as its copies are shown.</summary>
    static void Nest(Component owner, string container, string item, bool template = true)
    {
        Transform child = owner.transform.Find(item);
        child.SetParent(owner.transform.Find(container), false);
        child.gameObject.SetActive(!template);
    }

    /// <summary>Points a serialized field at an object elsewhere in the scene, as the inspector does (its filled child goes).</summary>
    static void Wire(Component owner, string field, Component value)
    {
        FieldInfo info = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        UnityEngine.Object.Destroy(((Component)info.GetValue(owner)).gameObject);
        info.SetValue(owner, value);
    }

    static GameObject Dialog<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>(true)[0].gameObject;
    }

    /// <summary>The object in the component's field (a GameObject, or a component's object).</summary>
    static GameObject Field(Component owner, string field) { return Objects(owner, field)[0]; }

    /// <summary>The objects in the component's field: a GameObject, a component's object, or each of an array's.</summary>
    static GameObject[] Objects(Component owner, string field)
    {
        object value = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        return (value as Array ?? new[] { value }).Cast<object>().Select(one => one as GameObject ?? ((Component)one).gameObject).ToArray();
    }

    /// <summary>Puts the parts (the objects in the component's fields named, space-separated, an array's each) inside its dialog field's object,
    /// which starts closed unless open; returns the dialog's object.</summary>
    static GameObject Hold(Component owner, string dialog, string parts = "", bool open = false)
    {
        var holder = Field(owner, dialog);
        holder.SetActive(open);
        foreach (var part in parts.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            foreach (var one in Objects(owner, part)) one.transform.SetParent(holder.transform, false);
        return holder;
    }

    /// <summary>A fresh start (PlayerPrefs kept in the file if one is given; beforeStart sets what the server answers): the Splash scene,
    /// then half a second of frames, atFirstFrame running after the first (while the splash shows).</summary>
    public static void Start(string prefsFile = null, Action beforeStart = null, Action atFirstFrame = null)
    {
        Engine.Reset();
        if (prefsFile != null) PlayerPrefs.Load(prefsFile);
        beforeStart?.Invoke();
        Register();
        Engine.StartScene(Constant.SCENE_SPLASH);
        Engine.Frame();
        atFirstFrame?.Invoke();
        Engine.Run(0.5f - Engine.FrameStep);
    }
}
