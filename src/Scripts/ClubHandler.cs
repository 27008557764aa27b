/*
 * Builds the lobby's club list and reacts to club events from ControllerLobby. OnEnable subscribes
 * three handlers and OnDisable removes them, so updates arrive only while the object is active.
 * HandleClubsData puts clubs named in Preference.GetClubIndexList first, then destroys the
 * previous entries and creates one ClubItem per club. Start reopens the last joined club's detail
 * dialog when a positive club id is stored. HandleNewClub shows either the new-club dialog or a
 * toast with the server's error.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ClubHandler : MonoBehaviour
{
    public GameObject ClubItem;
    public Transform ClubItemParent;
    [SerializeField]
    private Transform ClubDialog;

    [SerializeField]
    Sprite[] MemberTypeIcons;

    /// <summary>
    /// Instances created by HandleClubsData, kept so the next refresh can destroy them.
    /// </summary>
    List<GameObject> ClubItems = new List<GameObject>();
    /// <summary>
    /// Ordered club data for the current refresh; cleared at the start of each refresh.
    /// </summary>
    List<ModelGeneric.BriefClubList> ClubItemList = new List<ModelGeneric.BriefClubList>();

    private void OnEnable()
    {
        ControllerLobby.instance.BriefClubEvent += HandleClubsData;
        ControllerLobby.instance.NewClubEvent += HandleNewClub;
        ControllerLobby.instance.ChangePermInClubEvent += SetMemberTypeInClub;
    }
    private void OnDisable()
    {
        ControllerLobby.instance.BriefClubEvent -= HandleClubsData;
        ControllerLobby.instance.NewClubEvent -= HandleNewClub;
        ControllerLobby.instance.ChangePermInClubEvent -= SetMemberTypeInClub;
    }
    private void Start()
    {
        // The empty check runs before int.Parse; only an id above 0 reopens the stored club.
        if (!string.IsNullOrEmpty(Preference.CurrentSelectedClub))
        {
            if (int.Parse(Preference.CurrentSelectedClub) > 0)
            {
                
                OpenDefaultLastClub(Preference.LastJoinedBriefClubList);
           
                
            }
        }
    }

    void OpenDefaultLastClub(ModelGeneric.BriefClubList BCL)
    {
        
        ControllerLobby.instance.GetTablesInClub(BCL.ClubId);
        ControllerLobby.instance.GetNotification(BCL.ClubId);
        ControllerLobby.instance.GetNewMembersInClub(BCL.ClubId);
        ControllerLobby.instance.GetEmail(BCL.ClubId);
        
        ViewDialog.Instance.DialogClubDetail.SetActive(true);
        ViewDialog.Instance.DialogClubDetail.GetComponent<Club>().UpdateClubInfo(BCL);
    }

    private void SetMemberTypeInClub(string clubID, string mbrType)
    {
        // Walks every sibling of the ClubItem template, skips children without a BriefClub and
        // updates the stored member type of each matching club.
        for (int i = 0; i < ClubItem.transform.parent.childCount; i++)
        {
            BriefClub briefClub = ClubItem.transform.parent.GetChild(i).GetComponent<BriefClub>();
            if (briefClub != null && briefClub.BCL.ClubId == clubID)
                briefClub.BCL.MemberType = int.Parse(mbrType);
        }
    }

    void HandleClubsData(List<ModelGeneric.BriefClubList> bcl)
    {
        ClubItemList.Clear();
        if (Preference.GetClubIndexList() != null)
        {
            if (Preference.GetClubIndexList().Count > 0)
            {
                // Walks the saved index list from the end, so the last saved id comes first: ids
                // [A, B, C] give C, B, A ahead of the rest. Matches are removed from the incoming
                // list, which changes the list passed in by the event, so they are not added
                // twice.
                for (int i = Preference.GetClubIndexList().Count - 1; i >= 0; i--)
                {
                    ModelGeneric.BriefClubList _find = bcl.Where(x => x.ClubId == Preference.GetClubIndexList()[i]).FirstOrDefault();
                    if (_find != null)
                    {
                        ClubItemList.Add(_find);
                        bcl.Remove(_find);
                    }

                }
            }
        }
       


        // Clubs missing from the saved order follow the ordered ones in their incoming order.
        foreach (ModelGeneric.BriefClubList _bcl in bcl)
            ClubItemList.Add(_bcl);

        foreach (GameObject item in ClubItems)
        {
            Destroy(item);
        }
        ClubItems.Clear();
        foreach (ModelGeneric.BriefClubList _bcl in ClubItemList)
        {
            // Clones copy the template's active state, so they are activated explicitly before
            // their data is set.
            GameObject _clubItem = Instantiate(ClubItem, ClubItemParent, false);
            _clubItem.SetActive(true);
            _clubItem.GetComponent<BriefClub>().SetProperties(_bcl);
            ClubItems.Add(_clubItem);
        }
    }

    public void OnClickCreateClub()
    {
        if (!Preference.GetUserProfile().IsGuest)
        {
            ControllerLobby.instance.CreateClub();
        }
        else
        {
            MessageToast.instance.ShowMessage("You are guest player ");
        }
    }

    void HandleNewClub(ModelGeneric.NewClub NL)
    {
        // A Success value of "0" counts as created here; any other value shows ErrorMSG as a
        // toast.
        if (NL.Success == "0")
        {
            ClubDialog.gameObject.SetActive(true);
            ClubDialog.GetComponent<Club>().UpdateNewClubInfo(NL);
        }
        else
            MessageToast.instance.ShowMessage(NL.ErrorMSG);
    }
}
