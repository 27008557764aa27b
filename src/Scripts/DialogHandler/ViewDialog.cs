/*
 * Shows and hides a set of lobby dialog panels by switching their GameObjects on and off, and
 * exposes open and close methods that other views reach through the static Instance. Start
 * publishes that instance and wires four close buttons. Only the clubs close button is
 * null-checked, so the other three must be assigned. Some openers do more than show a panel: they
 * request the VIP privilege or the login reward from ControllerLobby, initialize the mail handler,
 * or block guest profiles with a toast.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewDialog : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so it stays null until this object's Start has run; ViewLobby
    /// reads it inside click lambdas, so it is only needed by the time of the first click.
    /// </summary>
    public static ViewDialog Instance;
    [Header("Dialogs")]
    public GameObject DialogNoticeDetails;
    public GameObject PrivilegeDialig;
    public GameObject DialogClubs;
    public GameObject DialogClubDetail;
    public GameObject DialogTutorial;
    public GameObject DialogEmail;
    public GameObject DialogTipsDisc;
    public GameObject DialogMission;
    public GameObject DialogJoinClub;
    public GameObject DialogDefination;
    public GameObject DialogFinancialTips;
    public GameObject DialogConfirm;
    public GameObject DialogBonusCollect;
    public GameObject DialogClubTutorial;
    public GameObject DialogGameNotice;
    public Transform DialogGameNoticeParent;

    [Header("Dialog Close Buttons")]
    public Button BtnCloseDialogNoticeDetails;
    public Button BtnCloseDialogClubs;
    public Button BtnCloseDialogClubDetail;
    public Button BtnCloseDialogTipsDisc;
    public Button BtnCloseDialogCounter;
    public Button BtnCloseDialogMission;
    public Button BtnCloseDialogJoinClub;

    // Start is called before the first frame update
    private void Start()
    {
        Instance = this;

        // Only listeners that close a panel are attached here; the opening buttons are wired by
        // ViewLobby.
        BtnCloseDialogNoticeDetails.onClick.AddListener(() => CloseDialogNoticeDetails());
        // The clubs close button may be left unassigned; the three other close buttons have no
        // such check.
        if(BtnCloseDialogClubs != null)
            BtnCloseDialogClubs.onClick.AddListener(() => CloseDialogClubs());
        BtnCloseDialogTipsDisc.onClick.AddListener(() => CloseDialogTipsDisc());
        BtnCloseDialogMission.onClick.AddListener(() => CloseDialogMission());

    }

    public void OpenDialogNoticeDetails()
    {
        DialogNoticeDetails.SetActive(true);
    }
    public void CloseDialogNoticeDetails()
    {
        DialogNoticeDetails.SetActive(false);
    }


    /// <summary>
    /// The day count goes to ControllerLobby before the panel becomes visible; callers that pass
    /// nothing request 30 days.
    /// </summary>
    public void OpenDialogPrivilege(int Days = 30)
    {
        ControllerLobby.instance.GetVipPrivilege(Days);
        PrivilegeDialig.SetActive(true);
    }
    public void CloseDialogPrivilege()
    {
        Debug.Log("CloseDialogPrivilege");
        PrivilegeDialig.SetActive(false);
    }

    public void OpenDialogClubs()
    {
        DialogClubs.SetActive(true);
    }
    public void CloseDialogClubs()
    {
        DialogClubs.SetActive(false);
    }

    public void ShowClubTutorial()
    {
        DialogClubTutorial.SetActive(true);
    }

    public void OpenDialogTutorial()
    {
        DialogTutorial.SetActive(true);
    }
    public void CloseDialogTutorial()
    {
        DialogTutorial.SetActive(false);
    }

    public void OpenDialogEmail()
    {
        DialogEmail.SetActive(true);
        // InitDialog is called after activation on every open, so the MailHandler reinitializes
        // each time the email dialog is shown.
        DialogEmail.GetComponent<MailHandler>().InitDialog();
    }

    public void OpenDialogTipsDisc()
    {
        DialogTipsDisc.SetActive(true);
    }
    public void CloseDialogTipsDisc()
    {
        DialogTipsDisc.SetActive(false);
    }

    public void OpenDialogMission()
    {
        // The login reward is requested with true on every open of the mission dialog, before the
        // panel is shown.
        ControllerLobby.instance.getLoginReward(true);
        DialogMission.SetActive(true);
    }
    public void CloseDialogMission()
    {
        DialogMission.SetActive(false);
    }

    public void OpenDialogJoinClub()
    {
        // Guest profiles never see the join-club panel; they get a toast message instead.
        if (Preference.GetUserProfile().IsGuest)
            MessageToast.instance.ShowMessage("You are guest player");
        else
            DialogJoinClub.SetActive(true);
    }

    public void OpenDialogDefination()
    {
        DialogDefination.SetActive(true);
    }

    public void ShowConfirmDialog()
    {
        DialogConfirm.SetActive(true);
    }
}
