using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemUnionMember : MonoBehaviour
{
    [SerializeField] public Text TxtMemberName;
    [SerializeField] public Text TxtMemberId;
    [SerializeField] public Image ImgIcon;
    [SerializeField] public Button BtnRemove;
    [SerializeField] public Button BtnAccept;
    [SerializeField] public Button BtnReject;

    ModelGeneric.UnionMemberModel unionMember;
    /// <summary>
    /// Kept so OnDisable knows which buttons SetData gave listeners to.
    /// </summary>
    string requestFor;

    /// <summary>
    /// Fills the row and picks its buttons by requestFor; any string other than the two checked
    /// leaves the buttons and their listeners as they were. Listeners are added on each call and
    /// cleared only in OnDisable.
    /// </summary>
    public void SetData(ModelGeneric.UnionMemberModel unionMember, string requestFor)
    {
        this.requestFor = requestFor;
        this.unionMember = unionMember;

        TxtMemberName.text = unionMember.JoinerName;
        TxtMemberId.text = "ID:" + unionMember.JoinerId;

        // The icon loads in a coroutine run on this component, so the object must be active when
        // SetData is called.
        StartCoroutine(Utility.GetImageFromURL(unionMember.PicUrl, ImgIcon));

        if (requestFor == "new_union_member")
        {
            BtnAccept.gameObject.SetActive(true);
            BtnReject.gameObject.SetActive(true);
            BtnRemove.gameObject.SetActive(false);
            // Each lambda captures the member passed in, not the stored field.
            BtnAccept.onClick.AddListener(() => { AcceptRejectUnionMembers(unionMember, true); });
            BtnReject.onClick.AddListener(() => { AcceptRejectUnionMembers(unionMember, false); });
        }
        else if(requestFor == "existing_union_member")
        {
            BtnAccept.gameObject.SetActive(false);
            BtnReject.gameObject.SetActive(false);
            // The owner's row hides Remove, but the listener below is still attached to it.
            if(unionMember.IsUnionOwner)
            {
                BtnRemove.gameObject.SetActive(false);
            }
            else
            {
                BtnRemove.gameObject.SetActive(true);
            }
            BtnRemove.onClick.AddListener(() => { RemoveMemberFromUnion(unionMember); });
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Clears only the buttons of the stored mode, matching what SetData wired.
    /// </summary>
    void OnDisable()
    {
        if (requestFor == "new_union_member")
        {
            BtnAccept.onClick.RemoveAllListeners();
            BtnReject.onClick.RemoveAllListeners();
        }
        else if(requestFor == "existing_union_member")
        {
            BtnRemove.onClick.RemoveAllListeners();
        }
    }

    void RemoveMemberFromUnion(ModelGeneric.UnionMemberModel unionMember)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // The union comes from the lobby's static selection, not from the member model.
        data.Add("UnionId", ControllerLobby.SelectedUnionId);
        data.Add("JoinerId", unionMember.JoinerId);
        data.Add("JoinerType", unionMember.JoinerType);

        ControllerLobby.instance.RemoveMemberFromUnion(data, OnResponseRemoveMemberFromUnion);
    }

    void OnResponseRemoveMemberFromUnion(bool status)
    {
        // The status is ignored; the member list is reloaded either way.
        UnionMembersDialogController.Instance.GetUnionMemberList();
    }

    void AcceptRejectUnionMembers(ModelGeneric.UnionMemberModel unionMember, bool status)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("UnionId", ControllerLobby.SelectedUnionId);
        data.Add("JoinerId", unionMember.JoinerId);
        data.Add("JoinerType", unionMember.JoinerType);
        // bool.ToString gives "True" or "False", so the request carries those capitalized strings.
        data.Add("Accept", status.ToString());

        ControllerLobby.instance.AcceptRejectUnionMembers(data, OnResponseAcceptRejectUnionMembers);

    }
    void OnResponseAcceptRejectUnionMembers(bool status)
    {
        // Reloads the pending request list after either answer, ignoring status.
        UnionMembersDialogController.Instance.GetUnionMemberRequestList();
    }
}
