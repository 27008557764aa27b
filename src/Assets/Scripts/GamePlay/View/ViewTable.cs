/*
 * Drives the table screen's UI. Start wires every button to a local panel method, to
 * ControllerTable.Instance for game actions, or to PhotonManager for the real-time stats request.
 * The remaining methods show, hide or tween the menu, chat, hand-history, real-time, popup, toast
 * and turn panels. Menu open/close state is shared through IsMenuVisible. Tooltip "seen" flags
 * persist in PlayerPrefs, and the chosen card art folder is stored in the global
 * Constant.PATHCARDS. Side-show Accept/Reject only work after OnSideShowAction has stored the two
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Pathfinding.Serialization.JsonFx;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class ViewTable : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable, so it refers to whichever ViewTable was enabled most recently.
    /// </summary>
    public static ViewTable Instance;

    [Header("Popup")]
    public GameObject PopupBgLayer;
    public GameObject PopupTableSettings;
    public GameObject PopupHostPrivilege;
    public GameObject PopupCounter;
    public GameObject TopUpPopUP;

    public Button ButtonRNB;
    public Button BUTTONDND;
    public Button ButtonClosePopupTableSettings;
    public Button ButtonClosePopupCounter;

    public GameObject ToastDisplay;
    public Text ToastMessage;

    public GameObject WaitMessageDisplay;
    public Text WaitMessage;

    public GameObject PopupForNextRound;

    [Header("Inner Components")]
    public Button ToggleMessageOff;
    public Button ToggleMessageOn;

    [Header("Chat Panel")]
    public Button BtnOpenChatPanel;
    public Button BtnCloseChatPanel;
    public GameObject ChatPanel;
    public GameObject ChatPanelDest;
    public GameObject ChatPanelSource;

    public GameObject DialogChatOuter;
    public GameObject DialogChatInner;
    public Text TextDialogChat;
    public GameObject ToolTipImageChat;

    public Vector3 DefaultPositionOfChatPanel;
    public InputField TextChatMessage;
    public Button ButtonSendMessage;

    public GameObject ChatContentHolder;
    public ScrollRect ChatScrollContainer;
    public GameObject MyMessagePrefab, OtherMessagePrefab;

    [Header("Menu Panel")]
    public Button ButtonMenu;
    public GameObject MenuPanel;
    public Button ButtonTopUp;
    public Button ButtonHostPrivilege;
    public Button ButtonCounter;
    public Button ButtonTableSettings;
    public Button ButtonExit;
    /// <summary>
    /// OpenMenuPanel's open/close switch. The menu button handler resets it to false before
    /// reopening, and ClosePanels resets it to false as well.
    /// </summary>
    public bool IsMenuVisible;
    public Button ButtonCloseMenuPanel;
    public GameObject ToolTipImageMenu;

    [Header("Hand Details Panel")]
    public Button BtnHandHistroy;
    public GameObject HandDetailsPanel;
    public GameObject HandDetailsPanelDest;
    public GameObject HandDetailsPanelSource;

    [Header("Real Time Details Panel")]
    public Button ButtonNetwork;
    public Button ButtonCloseNetwork;
    public GameObject RealTimeWinningPanel;
    public GameObject RealTimePlayerHolder;
    public GameObject VisitorPlayerHolder;
    public Text VisitorCount;
    public GameObject ToolTipImageReal;

    [Header("CardDistribution GameObjects")]
    public GameObject CardPrefabSource;
    public GameObject CardPrefabSourceParent;

    [Header("PlayerTurn GameObjects")]
    public GameObject TurnComponents;     // Chaal, Pack, Show, SideShow
    public Button BtnPlus;
    public Button BtnMinus;
    public Button BtnPack;
    public Button BtnBlind;
    public Button BtnShow;
    public Text TxtChaalAmount;

    [Header("Side Show GameObjects")]
    public GameObject TurnSideShow;           // Accetp, Reject Button
    public Image ImgSideShowWaiting;
    public Text RequestText;
    public GameObject TurnSideShowForOther;   // Waiting Response for Other Button
    public Image ImgSideShowWaitingForOther;
    public Text RequestTextForOther;

    public Button BtnAccept;
    public Button BtnReject;

    [Header("Table Panel")]
    //Table Panel
    public Text TxtTotalPotValue;

    public GameObject[] goPotPanelList;
    public Transform[] TransformPotPanel;
    public GameObject goReturnChip;
    public Transform UIPotParent;

    public int[] StaticLocalPosition;


    public GameObject[] StaticPositionFor2Table;
    public GameObject[] StaticPositionFor4Table;
    public GameObject[] StaticPositionFor6Table;
    public GameObject[] StaticPositionFor9Table;

    public Transform[] PositionFor9Table;
    public Transform CenterPosition;
    public GameObject SideShowPrefab;
    public Button BtnStandUP;
    public Button BtnTableStart;
    public Button BtnShareOTP;
    public GameObject MessageForStartTable;

    [Header("Call Time Component")]
    public Button BtnCallTime;
    public Image WatchIcon;
    public Text TextCallTimer;

    [Header("Shop Component")]
    [SerializeField]
    private Button ShopButton;
    [SerializeField]
    public GameObject FinancialTips;

    [Header("Table Properties")]
    public Text TxtTableName;
    public Text TxtInitialBet, TxtMaxPot, TxtMaxChal, TxtGameVariation, TxtCallTime, TxtIpGpsRestriction;
    public Image ImgGameType;
    public GameObject DialogConfirm;
    public CallTimeConfirmDialogHandler CallTimeConfirmDialog;

    public GameObject PrefabRealTimePlayer;
    public GameObject PrefabVisitor;

    public float ExtendValue;

    [Header("Take Dealy Components")]
    public GameObject goTakeDelayPanel;
    public GameObject goClock;
    public Text TxtDelayValue;
    public Text TxtDelayActionTime;

    /// <summary>
    /// OnEnable runs before Start, so Instance is already set when the listeners below are wired.
    /// </summary>
    void OnEnable() => Instance = this;

    void Start()
    {
        // The Dest and Source objects are only used for their positions as tween targets. Their
        // transforms can still be read while they are inactive.
        ChatPanelDest.SetActive(false);
        ChatPanelSource.SetActive(false);
        // PlayerPrefs.GetInt returns 0 for a missing key, so each tooltip stays visible until its
        // flag is saved as 1. OpenMenuPanel saves the menu flag and OpenRealTimePanel saves the
        // real-time flag.
        if (PlayerPrefs.GetInt("ToolTipImageMenu") == 1)
        {
            ToolTipImageMenu.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ToolTipImageChat") == 1)
        {
            ToolTipImageChat.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ToolTipImageReal") == 1)
        {
            ToolTipImageReal.SetActive(false);
        }

        ButtonClosePopupTableSettings.onClick.AddListener(() =>
        {
            CloseTableSettingsPopup();
        });

        ButtonClosePopupCounter.onClick.AddListener(() =>
        {
            CloseCounterPopup();
        });

        ButtonRNB.onClick.AddListener(() =>
        {
            SelectPathForCards(true);
        });

        BUTTONDND.onClick.AddListener(() =>
        {
            SelectPathForCards(false);
        });

        // If the panel is showing, only the GameObject is hidden and IsMenuVisible stays as it
        // was. Forcing the flag to false before OpenMenuPanel guarantees that call takes its open
        // branch, even when the flag is stale.
        ButtonMenu.onClick.AddListener(() =>
        {
            Debug.Log(" onClick ButtonMenu");
            if (MenuPanel.activeSelf)
            {
                MenuPanel.SetActive(false);
            }
            else
            {
                IsMenuVisible = false;
                OpenMenuPanel();
            }
        });

        ShopButton.onClick.AddListener(() =>
        {
            Debug.Log("ShopButtonShopButton");
            this.FinancialTips.SetActive(true);
            this.FinancialTips.GetComponent<FinancialTips>().InitDialog(ItemType.HEART);
        });

        // Acts only when the local player is seated, i.e. GetMePlayerController is non-null.
        ButtonTopUp.onClick.AddListener(() =>
        {
            if (ControllerTable.Instance.GetMePlayerController() != null)
            {
                TopUpPopUP.SetActive(true);
                Debug.Log(" onClick ButtonTopUp ");
                ControllerTable.Instance.GetTopUpDetails();
                // Menu items call OpenMenuPanel() after their action. While the menu is open
                // IsMenuVisible is true, so the call takes the else branch and closes the menu.
                OpenMenuPanel();
            }
        });

        ButtonTableSettings.onClick.AddListener(() =>
        {
            OpenTableSettingsPopup();
            OpenMenuPanel();
        });

        ButtonHostPrivilege.onClick.AddListener(() =>
       {
           OpenHostPrivilegePopup();
           OpenMenuPanel();
       });

        ButtonCounter.onClick.AddListener(() =>
        {
            OpenCounterPopup();
            OpenMenuPanel();
        });

        ButtonCloseMenuPanel.onClick.AddListener(() =>
        {
            ClosePanels();
        });

        ToggleMessageOff.onClick.AddListener(() =>
        {
            SwapToggleMessageValue();
        });

        ToggleMessageOn.onClick.AddListener(() =>
        {
            SwapToggleMessageValue();
        });

        // Captured in Start, before any DOMove tween has moved the chat panel.
        DefaultPositionOfChatPanel = ChatPanel.transform.position;

        BtnOpenChatPanel.onClick.AddListener(() =>
        {
            OpenChatPanel();
        });

        BtnCloseChatPanel.onClick.AddListener(() =>
        {
            CloseChatPanel();
        });

        ButtonSendMessage.onClick.AddListener(() =>
        {
            // Sends the input text as typed. The field is not cleared here; OpenChatPanel clears
            // it on the next open.
            ControllerTable.Instance.SendChatMessage(TextChatMessage.text);
        });

        ButtonExit.onClick.AddListener(() =>
        {
            Debug.Log("onClick ButtonExit");
            OpenMenuPanel();
            ControllerTable.Instance.LeaveTable();
        });

        ButtonNetwork.onClick.AddListener(() =>
        {
            Debug.Log("ButtonNetworkButtonNetwork");
            OpenRealTimePanel();
            // Club lobbies also ask ControllerTable for real-time data. Every lobby then raises
            // the REQUEST_REALTIME_STATICS Photon event carrying the user id.
            if (ControllerTable.Instance.tableInfo.LobbyName.Contains("club"))
            {
                ControllerTable.Instance.GetRealTime();
            }

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add(PhotonFields.UserId, Preference.GetUserId().ToString());
            Debug.Log("Raise Event:::REQUEST_REALTIME_STATICS:[22]::data".Colored(Colors.darkblue) + "\n"
                + JsonWriter.Serialize(data));
            PhotonManager.Instance.RaiseEvent("RealTimeStatics", PhotonEventCodes.REQUEST_REALTIME_STATICS, data);

        });

        BtnPack.onClick.AddListener(() =>
        {
            ControllerTable.Instance.SendPlayerChaal("Pack");
        });

        BtnMinus.onClick.AddListener(() =>
        {
            ControllerTable.Instance.DecreaseBet();
        });

        BtnPlus.onClick.AddListener(() =>
        {
            ControllerTable.Instance.IncreaseBet();
        });

        BtnBlind.onClick.AddListener(() =>
        {
            // The action name sent is whatever the blind button's label currently shows.
            ControllerTable.Instance.SendPlayerChaal(BtnBlind.GetComponentInChildren<Text>().text);
        });

        BtnShow.onClick.AddListener(() =>
        {
            // The label chooses the action. Exactly "Side Show" sends "Side Show", and any other
            // text, such as "Show", sends "Show".
            string chaal = BtnShow.GetComponentInChildren<Text>().text;
            if (chaal == "Side Show")
            {
                ControllerTable.Instance.SendPlayerChaal("Side Show");
            }
            else
            {
                ControllerTable.Instance.SendPlayerChaal("Show");
            }
        });

        // The lambda reads the delegate field at click time, so a later OnSideShowAction call
        // replaces the behaviour. Clicking before any registration invokes a null delegate and
        // throws.
        BtnAccept.onClick.AddListener(() =>
        {
            OnSideShowAccept();
        });

        BtnReject.onClick.AddListener(() =>
        {
            OnSideShowDecline();
        });

        BtnStandUP.onClick.AddListener(() =>
        {
            ControllerTable.Instance.StandUPRequest();
        });

        BtnCallTime.onClick.AddListener(() =>
        {
            ControllerTable.Instance.StartCallTime();
        });

        // RemoveAllListeners removes only listeners added from script, not ones set in the
        // Inspector. This leaves exactly one scripted handler.
        BtnTableStart.onClick.RemoveAllListeners();
        BtnTableStart.onClick.AddListener(() =>
        {
            ControllerTable.Instance.UpdateIsTableStart(true);
        });

        BtnShareOTP.onClick.RemoveAllListeners();
        BtnShareOTP.onClick.AddListener(() =>
        {
            ControllerTable.Instance.ShareOTPAuthorizedToBuyInTable();
        });

        // The take-delay panel must carry a Button component, or GetComponent returns null and
        // this line throws.
        goTakeDelayPanel.GetComponent<Button>().onClick.RemoveAllListeners();
        goTakeDelayPanel.GetComponent<Button>().onClick.AddListener(() =>
        {
            ControllerTable.Instance.TakeDelay();
        });

        BtnHandHistroy.onClick.AddListener(() =>
        {
            OpenHandHistoryPanel();
        });
    }

    void OpenTableSettingsPopup()
    {
        PopupBgLayer.SetActive(true);
        PopupTableSettings.SetActive(true);
    }

    void CloseTableSettingsPopup()
    {
        PopupBgLayer.SetActive(false);
        PopupTableSettings.SetActive(false);
    }

    void OpenCounterPopup()
    {
        PopupCounter.SetActive(true);
        PopupCounter.GetComponent<ClubCounter>().InitDialog(ControllerLobby.SelectedClubId, 0);
    }

    void CloseCounterPopup()
    {
        PopupCounter.SetActive(false);
    }

    /// <summary>
    /// true selects "rnbcards/" and false selects "colorcards/". The path is set before ChangeCards
    /// is called, so the controller sees the new folder.
    /// </summary>
    void SelectPathForCards(bool flag)
    {

        if (flag)
        {
            Constant.PATHCARDS = "rnbcards/";
        }
        else
        {
            Constant.PATHCARDS = "colorcards/";
        }
        ControllerTable.Instance.ChangeCards();
    }

    void OpenHostPrivilegePopup()
    {
        PopupHostPrivilege.SetActive(true);
    }

    /// <summary>
    /// Also records the real-time tooltip as seen, so Start hides that tooltip on later loads.
    /// </summary>
    public void OpenRealTimePanel()
    {
        Debug.Log("OpenRealTimePanelOpenRealTimePanel");
        ToolTipImageReal.SetActive(false);
        PlayerPrefs.SetInt("ToolTipImageReal", 1);
        RealTimeWinningPanel.SetActive(true);
    }

    public void CloseRealTimePanel()
    {
        RealTimeWinningPanel.SetActive(false);
    }

    /// <summary>
    /// Exactly one of the two toggle buttons is expected to be active. For example, if Off is
    /// showing, it hides, On appears and the chat-open button becomes interactable; the next call
    /// reverses this.
    /// </summary>
    public void SwapToggleMessageValue()
    {
        if (ToggleMessageOff.gameObject.activeSelf)
        {
            ToggleMessageOff.gameObject.SetActive(false);
            ToggleMessageOn.gameObject.SetActive(true);
            BtnOpenChatPanel.interactable = true;
        }
        else
        {
            ToggleMessageOff.gameObject.SetActive(true);
            ToggleMessageOn.gameObject.SetActive(false);
            BtnOpenChatPanel.interactable = false;
        }
    }

    /// <summary>
    /// With the default true, the method toggles the menu. Passing false forces IsMenuVisible to
    /// true so the else branch runs, which makes OpenMenuPanel(false) a plain close.
    /// </summary>
    public void OpenMenuPanel(bool IsEnable = true)
    {
        if (!IsEnable)
        {
            IsMenuVisible = true;
        }

        if (!IsMenuVisible)
        {
            // Hides the admin-only buttons first, so a menu reopened for a non-admin never keeps
            // them visible.
            ResetMenuPanel();
            MenuPanel.SetActive(true);
            IsMenuVisible = true;
            BtnStandUP.gameObject.SetActive(true);
            ButtonTableSettings.gameObject.SetActive(true);
            ToolTipImageMenu.SetActive(false);
            PlayerPrefs.SetInt("ToolTipImageMenu", 1);

            // Host privilege and counter entries appear only for ADMIN or CO_ADMIN member types.
            if (Preference.GetMemberType() == (int)Constant.MemberType.ADMIN || Preference.GetMemberType() == (int)Constant.MemberType.CO_ADMIN)
            {
                ButtonHostPrivilege.gameObject.SetActive(true);
                ButtonCounter.gameObject.SetActive(true);
            }

            // Someone who is not seated can always stand up and exit. For a seated player these
            // buttons keep their previous interactable state unless the call-time check below
            // applies.
            if (ControllerTable.Instance.GetMePlayerController() == null)
            {
                BtnStandUP.gameObject.SetActive(true);
                BtnStandUP.interactable = true;

                ButtonExit.gameObject.SetActive(true);
                ButtonExit.interactable = true;
            }

            // Checked after the seat check, so while the call-time button is showing it disables
            // stand up and exit for everyone, seated or not.
            if (BtnCallTime.gameObject.activeSelf)
            {
                BtnStandUP.gameObject.SetActive(true);
                BtnStandUP.interactable = false;

                ButtonExit.gameObject.SetActive(true);
                ButtonExit.interactable = false;

            }
        }

        else if (IsMenuVisible)
        {
            MenuPanel.SetActive(false);
            IsMenuVisible = false;
        }
    }

    public void ResetMenuPanel()
    {
        ButtonHostPrivilege.gameObject.SetActive(false);
        ButtonCounter.gameObject.SetActive(false);
        ButtonTableSettings.gameObject.SetActive(false);
    }

    public void OnStandup()
    {
        TurnComponents.SetActive(false);
        TurnSideShow.SetActive(false);
        PopupForNextRound.SetActive(false);
        TurnSideShowForOther.SetActive(false);
    }

    /// <summary>
    /// Clears more than OnStandup does: it also hides the take-delay panel and every pot panel, and
    /// resets the total pot label to "0" and hides it.
    /// </summary>
    public void ResetTurnComponents()
    {
        TurnComponents.SetActive(false);
        goTakeDelayPanel.SetActive(false);
        TurnSideShow.SetActive(false);
        PopupForNextRound.SetActive(false);
        TurnSideShowForOther.SetActive(false);

        foreach (GameObject go in goPotPanelList)
        {
            go.SetActive(false);
        }
        TxtTotalPotValue.text = "0";
        TxtTotalPotValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the menu without the OpenMenuPanel toggle, then slides both side panels back to their
    /// source positions.
    /// </summary>
    public void ClosePanels()
    {
        MenuPanel.SetActive(false);
        IsMenuVisible = false;
        CloseChatPanel();
        CloseHandHistoryPanel();
    }

    public void OpenHandHistoryPanel()
    {
        Debug.Log("MoveRightHandDetailsPanel GetHandDetail false ");
        // Hand details are requested before the panel starts its 0.2 s slide. Chat is then slid
        // away so the two side panels never overlap.
        HandDetailsPanel.GetComponent<ControllerHandList>().GetHandDetail();
        HandDetailsPanel.transform.DOMove(HandDetailsPanelDest.transform.position, 0.2f);
        CloseChatPanel();
    }

    public void CloseHandHistoryPanel()
    {
        HandDetailsPanel.transform.DOMove(HandDetailsPanelSource.transform.position, 0.2f);
    }

    public void CloseChatPanel()
    {
        // A normalized position of 0 is the bottom of the scroll content, so the newest messages
        // are in view when the panel reopens.
        ChatScrollContainer.verticalNormalizedPosition = 0;
        ChatPanel.transform.DOMove(ChatPanelSource.transform.position, 0.2f);
    }

    public void OpenChatPanel()
    {
        TextChatMessage.text = string.Empty;
        // Mirrors OpenHandHistoryPanel: opening chat slides the hand-history panel out first.
        CloseHandHistoryPanel();
        ChatScrollContainer.verticalNormalizedPosition = 0;
        ChatPanel.transform.DOMove(ChatPanelDest.transform.position, 0.2f);
    }

    public void ShowToastMessage(string message)
    {
        ToastDisplay.SetActive(true);
        ToastMessage.text = message;
    }

    public void HideToastMessage()
    {
        // The toast has no timer here and stays up until this method is called.
        if (ToastDisplay.activeSelf)
        {
            ToastDisplay.SetActive(false);
        }
    }

    public void ShowWaitMessage(string message)
    {
        WaitMessageDisplay.SetActive(true);
        WaitMessage.text = message;
    }

    public void HideWaitMessage()
    {
        WaitMessageDisplay.SetActive(false);
    }

    /// <summary>
    /// Toggles only Show, Blind and Plus. Pack and Minus stay usable whatever value is passed.
    /// </summary>
    public void SwapChalComponents(bool value)
    {
        BtnShow.interactable = value;
        BtnBlind.interactable = value;
        BtnPlus.interactable = value;
    }

    /// <summary>
    /// Set only through OnSideShowAction and invoked by the Accept and Reject buttons wired in
    /// Start.
    /// </summary>
    private Action OnSideShowAccept;
    private Action OnSideShowDecline;

    public void OnSideShowAction(Action _OnAcceptSideShow, Action _OnDeclineSideShow)
    {
        OnSideShowAccept = _OnAcceptSideShow;
        OnSideShowDecline = _OnDeclineSideShow;
    }
}
