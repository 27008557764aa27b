/*
 * Shows a union's management dialog. InitDialog, or InitDialogOnCreate after a union is created,
 * fills in the name and ID and chooses which action buttons are visible and clickable. The choice
 * depends on the member type and on whether this club founded the union. OnEnable wires the
 * buttons and subscribes to the lobby's member-request-count event before requesting the count, so
 * the notification icon shows pending join requests. Disbanding and quitting first go through a
 * confirmation dialog, then send IDs read from ControllerLobby's selected club and union.
 * OnDisable removes every listener and the subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionDialogController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnClose;

    public Text TxtUnionName;
    public Text TxtUnionId;
    public Button BtnUnionMembers;
    public Button BtnNewUnionMembers;
    public Button BtnUnionData;
    public Button BtnAuthorityToCreateTable;
    public Button BtnDisbandTheUnion;
    public Button BtnQuitTheUnion;

    public GameObject UnionMembersDialog;
    public AuthorityToCreateTableInUnionController AuthorityToCreateTableInUnionDialog;
    public GameObject UnionDataDialog;
    public GameObject NotificationIcon;

    private void OnEnable()
    {
        BtnOff.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });
        BtnClose.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });
        BtnUnionMembers.onClick.AddListener(() =>
        {
            UnionMembersDialog.SetActive(true);
            // The same members dialog serves both buttons, and the string tells it which list to
            // show.
            UnionMembersDialog.GetComponent<UnionMembersDialogController>().SetData("existing_union_member");
        });
        BtnNewUnionMembers.onClick.AddListener(() =>
        {
            UnionMembersDialog.SetActive(true);
            UnionMembersDialog.GetComponent<UnionMembersDialogController>().SetData("new_union_member");
        });
        BtnUnionData.onClick.AddListener(() =>
        {
            UnionDataDialog.SetActive(true);
        });
        BtnAuthorityToCreateTable.onClick.AddListener(() =>
        {
            // The club's current everyone-may-create-table flag is passed so the authority dialog
            // opens with the existing setting.
            AuthorityToCreateTableInUnionDialog.InitDialog(Club.instance._BCL.IsEveryoneCreateTable);
        });
        BtnDisbandTheUnion.onClick.AddListener(() =>
        {
            GameDialogController.instance.ShowConfirmationDialog(() =>
            {
                DisbandUnion();
                this.gameObject.SetActive(false);
            }, () =>
            {
                // Cancel does nothing, and the union dialog stays open.
                return;
            }, "Tips", "Sure to disband union?");
        });
        BtnQuitTheUnion.onClick.AddListener(() =>
        {
            GameDialogController.instance.ShowConfirmationDialog(() =>
            {
                QuitUnion();
                this.gameObject.SetActive(false);
            }, () =>
            {
                return;
            }, "Tips", "Sure to quit union?");
        });

        // The handler subscribes before the request is sent, so the response cannot arrive
        // unheard. The matching -= in OnDisable keeps one handler per opening.
        ControllerLobby.instance.OnResponseGetUnionMemberRequestCount += OnResponseGetUnionMemberRequestCount;
        GetUnionNewMemberCount();
    }


    private void OnDisable()
    {
        ControllerLobby.instance.OnResponseGetUnionMemberRequestCount -= OnResponseGetUnionMemberRequestCount;

        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
        BtnUnionMembers.onClick.RemoveAllListeners();
        BtnNewUnionMembers.onClick.RemoveAllListeners();
        BtnUnionData.onClick.RemoveAllListeners();
        BtnAuthorityToCreateTable.onClick.RemoveAllListeners();
        BtnDisbandTheUnion.onClick.RemoveAllListeners();
        BtnQuitTheUnion.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Sets the founder layout used right after creating a union: every management action and
    /// Disband are shown, and Quit is hidden. Unlike InitDialog, this method does not activate the
    /// dialog.
    /// </summary>
    public void InitDialogOnCreate(ModelGeneric.UnionModel union)
    {
        TxtUnionName.text = union.UnionName;
        TxtUnionId.text = $"Union ID: {union.UnionId}";
        // Both buttons are made clickable again here because a manager layout from an earlier
        // opening may have disabled one of them.
        BtnQuitTheUnion.interactable = BtnDisbandTheUnion.interactable = true;

        BtnUnionData.gameObject.SetActive(true);
        BtnAuthorityToCreateTable.gameObject.SetActive(true);

        BtnUnionMembers.gameObject.SetActive(true);
        BtnNewUnionMembers.gameObject.SetActive(true);

        BtnDisbandTheUnion.gameObject.SetActive(true);
        BtnQuitTheUnion.gameObject.SetActive(false);
    }

    public void InitDialog(bool IsFounderClub, MemberType memberType, string UnionName, string UnionId)
    {
        this.gameObject.SetActive(true);
        TxtUnionName.text = UnionName;
        TxtUnionId.text = $"Union ID: {UnionId}";
        BtnQuitTheUnion.interactable = BtnDisbandTheUnion.interactable = true;

        // Founder-club admins get full management plus Disband, and non-founder admins get Data
        // plus Quit. Managers see the same buttons, but Disband or Quit is shown and not
        // clickable. For any other member type only the texts are set, and each button keeps its
        // visibility from the previous opening.
        if (memberType == MemberType.ADMIN)
        {
            if (!IsFounderClub)
            {
                BtnUnionData.gameObject.SetActive(true);

                BtnDisbandTheUnion.gameObject.SetActive(false);
                BtnAuthorityToCreateTable.gameObject.SetActive(false);

                BtnUnionMembers.gameObject.SetActive(false);
                BtnNewUnionMembers.gameObject.SetActive(false);

                BtnQuitTheUnion.gameObject.SetActive(true);
            }
            else
            {
                BtnUnionData.gameObject.SetActive(true);
                BtnAuthorityToCreateTable.gameObject.SetActive(true);

                BtnUnionMembers.gameObject.SetActive(true);
                BtnNewUnionMembers.gameObject.SetActive(true);

                BtnDisbandTheUnion.gameObject.SetActive(true);
                BtnQuitTheUnion.gameObject.SetActive(false);
            }
        }
        else if (memberType == MemberType.MANAGER)
        {
            if (!IsFounderClub)
            {
                //Only able to DATA
                BtnUnionMembers.gameObject.SetActive(false);
                BtnNewUnionMembers.gameObject.SetActive(false);

                BtnUnionData.gameObject.SetActive(true);
                BtnAuthorityToCreateTable.gameObject.SetActive(false);

                BtnDisbandTheUnion.gameObject.SetActive(false);
                BtnQuitTheUnion.gameObject.SetActive(true);
                // A non-founder manager sees Quit but cannot press it.
                BtnQuitTheUnion.interactable = false;
            }
            else
            {
                BtnUnionMembers.gameObject.SetActive(true);
                BtnNewUnionMembers.gameObject.SetActive(true);

                BtnUnionData.gameObject.SetActive(true);
                BtnAuthorityToCreateTable.gameObject.SetActive(true);

                BtnDisbandTheUnion.gameObject.SetActive(true);
                // A founder manager sees Disband but cannot press it.
                BtnDisbandTheUnion.interactable = false;
                BtnQuitTheUnion.gameObject.SetActive(false);
            }
        }
    }

    public void DisbandUnion()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("UserId", Preference.GetUserId().ToString());
        // Disbanding sends only the user and union IDs, and ControllerLobby handles the result.
        data.Add("UnionId", ControllerLobby.SelectedUnionId);

        ControllerLobby.instance.DisbandUnion(data);
        this.gameObject.SetActive(false);
    }

    public void QuitUnion()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("UserId", Preference.GetUserId().ToString());
        data.Add("ClubId", ControllerLobby.SelectedClubId);
        data.Add("UnionId", ControllerLobby.SelectedUnionId);
        // The joiner type marks that the club, not the individual user, is leaving the union.
        data.Add("JoinerType", "Club");

        ControllerLobby.instance.QuitUnion(data);
        this.gameObject.SetActive(false);
    }

    public void GetUnionNewMemberCount()
    {
        Dictionary<string, string> memberCount = new Dictionary<string, string>();
        memberCount.Add("UserId", Preference.GetUserId().ToString());
        memberCount.Add("UnionId", ControllerLobby.SelectedUnionId);

        // No callback is passed, so the count comes back through the event subscribed in OnEnable.
        ControllerLobby.instance.GetUnionMemberRequestCount(memberCount);
    }

    void OnResponseGetUnionMemberRequestCount(ModelGeneric.UnionNewRequestNotificationModel data)
    {
        // The icon follows only the flag, so it hides again once no request is pending.
        if (data.IsGetNewRequest)
        {
            NotificationIcon.SetActive(true);
        }
        else
        {
            NotificationIcon.SetActive(false);
        }
    }
}
