/*
 * Fills one row of a club member list, either for an existing member or for a pending join
 * request. SetMemberProperties shows name, id, downline count, pending chips and a role icon,
 * while SetNewMemberProperties shows the request message instead. While enabled, the row listens
 * to ClubMemberDetails.UpdateMemberEvent so its stored member stays current. Its toggle raises the
 * static selectMemberevent with the member and the toggle's state. Button handlers open the
 * details panel or send an accept or reject for the pending request.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ModelGeneric;

public class ClubMember : MonoBehaviour
{
    [SerializeField]
    private Transform PandingChipObj;
    [SerializeField]
    private Text Name;
    [SerializeField]
    private Text ID;
    [SerializeField]
    private Text FilterOn;
    [SerializeField]
    private Text pandingChips;
    [SerializeField]
    private Text txtDownlineCount;
    [SerializeField]
    private GameObject goDownlinePanel;





    [SerializeField]
    private Image Pic;
    [SerializeField]
    private Transform MemberDetails;

    [SerializeField]
    private Sprite[] MemberTypeIconSprite;

    [SerializeField]
    private Image MemberTypeIcon;

    [SerializeField]
    private Text TxtMessage;

    public Toggle SelectMember;



    /// <summary>
    /// Member shown by this row; replaced by SetMemberProperties or by a matching update event, and
    /// passed on by the toggle and the details panel.
    /// </summary>
    public ClubMemberList _clubMemberList;
    /// <summary>
    /// Pending request set by SetNewMemberProperties; AcceptOrRejectRequest reads its club and user
    /// ids.
    /// </summary>
    private ClubNewMemberList _ClubNewMemberList;
    public delegate void selectMember(ClubMemberList clubMemberList, bool select);
    /// <summary>
    /// Static, so one subscription receives selection changes from every row.
    /// </summary>
    public static event selectMember selectMemberevent;
    private void OnEnable()
    {
        ClubMemberDetails.UpdateMemberEvent += ClubMemberDetails_UpdateMemberEvent;

        if (SelectMember != null)
        {
            // Clearing listeners before adding one keeps a re-enabled row from raising the event
            // more than once per toggle change.
            SelectMember.onValueChanged.RemoveAllListeners();
        }
        if (SelectMember != null)
        {
            SelectMember.onValueChanged.AddListener((bool a) =>
            {
                // Reports the toggle's current isOn value together with this row's member.
                selectMemberevent.Invoke(_clubMemberList, SelectMember.isOn); return;
            });
        }
    }

    private void OnDisable()
    {
        ClubMemberDetails.UpdateMemberEvent -= ClubMemberDetails_UpdateMemberEvent;
    }

    private void ClubMemberDetails_UpdateMemberEvent(ClubMemberList cml)
    {
        // Matching by UserID means only the row for the updated member takes the new data.
        if (cml.UserID == _clubMemberList.UserID)
            _clubMemberList = cml;
    }

    public void SetMemberProperties(ClubMemberList clubMemberList, string filtervalue)
    {
        _clubMemberList = clubMemberList;
        Name.text = "Name : " + clubMemberList.PlayerName;
        ID.text = "ID : " + clubMemberList.NewUserId;
        
        if (txtDownlineCount != null)
        {
         
                // The downline panel shows only for a positive count; zero or less hides it.
                if (clubMemberList.DownlineClunt > 0)
                {
                    goDownlinePanel.SetActive(true);
                    txtDownlineCount.text = clubMemberList.DownlineClunt.ToString();
                }
                else {
                    goDownlinePanel.SetActive(false);
                }
            
        }
        if (FilterOn != null)
            FilterOn.text = filtervalue;
        // The picture loads through a coroutine started on this component and is written into Pic.
        StartCoroutine(Utility.GetImageFromURL(clubMemberList.PlayerPicURL, Pic));
        if (PandingChipObj != null)
        {
            PandingChipObj.gameObject.SetActive(true);
            if (pandingChips != null)
                pandingChips.text = clubMemberList.pendingchips.ToString();
        }
        // Shown roles use the sprite at index membertype - 1, so a membertype of 2 uses the second
        // sprite. MEMBER hides the icon, and a type that matches no case leaves the icon
        // unchanged.
        switch (clubMemberList.membertype)
        {
            case (int)MemberType.OWNER:
                MemberTypeIcon.gameObject.SetActive(true);
                MemberTypeIcon.sprite = MemberTypeIconSprite[clubMemberList.membertype - 1];
                break;
            case (int)MemberType.MANAGER:
                MemberTypeIcon.gameObject.SetActive(true);
                MemberTypeIcon.sprite = MemberTypeIconSprite[clubMemberList.membertype - 1];
                break;
            case (int)MemberType.CAPTAIN:
                MemberTypeIcon.gameObject.SetActive(true);
                MemberTypeIcon.sprite = MemberTypeIconSprite[clubMemberList.membertype - 1];
                break;
            case (int)MemberType.MEMBER:
                MemberTypeIcon.gameObject.SetActive(false);
                break;
        }
    }

    public void SetNewMemberProperties(ClubNewMemberList clubMemberList)
    {
        _ClubNewMemberList = clubMemberList;
        Name.text = "Name : " + clubMemberList.PlayerName;
        ID.text = "ID : " + clubMemberList.NewUserId;
        TxtMessage.text = clubMemberList.msg;
        StartCoroutine(Utility.GetImageFromURL(clubMemberList.PlayerPicURL, Pic));

    }

    public void GetMemberDetails()
    {
        Debug.Log("GetMemberDetails ");
        MemberDetails.gameObject.SetActive(true);
        MemberDetails.GetComponent<ClubMemberDetails>().SetClubMember(_clubMemberList);

    }

    /// <summary>
    /// An id of 0 sends "0" and any other value sends "1", both for the pending request's club and
    /// user.
    /// </summary>
    public void AcceptOrRejectRequest(int id)
    {
        Debug.Log("AcceptOrRejectRequest : " + id + " , _clubMemberList.clubid : " + _clubMemberList.ClubID);
        if (id == 0)
            ControllerLobby.instance.NewMemberRequestAcceptOrReject(_ClubNewMemberList.ClubID, _ClubNewMemberList.UserID.ToString(), "0");
        else
            ControllerLobby.instance.NewMemberRequestAcceptOrReject(_ClubNewMemberList.ClubID, _ClubNewMemberList.UserID.ToString(), "1");
    }
}
