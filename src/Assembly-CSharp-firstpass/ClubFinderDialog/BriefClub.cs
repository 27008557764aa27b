/*
 * Shows one club summary as a clickable list entry and, when clicked, makes that club the current
 * selection. SetProperties must run first: it stores the entry in BCL and fills the texts, image,
 * level pips and background. OnClickClub then reads BCL to update Preference and ControllerLobby,
 * request the club's tables, notifications, new members and email, and open the club detail
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class BriefClub : MonoBehaviour
{
    [SerializeField]
    private Text ClubName;

    [SerializeField]
    private Text ClubID;

    [SerializeField]
    private Text CurrentTable;

    [SerializeField]
    private Image ClubImage;

    public Image MemberTypeIcon;

    [SerializeField]
    private Transform ClubLevel;

    [SerializeField]
    private Sprite ClubItemSprite;

    [SerializeField]
    private Sprite UnionItemSprite;

    [SerializeField]
    private GameObject UnionIcon;

    public ModelGeneric.BriefClubList BCL;

    private void OnEnable()
    {
        // Added on each enable and removed on disable, so repeated enable/disable cycles leave one
        // click listener from this component.
        gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            OnClickClub();
        });
    }

    private void OnDisable()
    {
        gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void SetProperties(ModelGeneric.BriefClubList bcl)
    {
        BCL = bcl;
        StartCoroutine(Utility.GetImageFromURL(bcl.imgUrl, ClubImage));
        // Only non-MEMBER types get a role icon; for MEMBER the icon object is hidden instead.
        if (bcl.MemberType != (int)MemberType.MEMBER)
        {
            MemberTypeIcon.sprite = Utility.GetClubMemberType(bcl.MemberType);
        }
        else
        {
            MemberTypeIcon.gameObject.SetActive(false);
        }
        ClubName.text = bcl.ClubName;
        ClubID.text = "Club ID : " + bcl.ClubId;
        CurrentTable.text = "Tables : " + bcl.CurrentTables;
        SetLevel(BCL.Clublevel);
        SetItemSprite();
    }

    /// <summary>
    /// Lights the first `level` pips by switching on each child's first child while level stays
    /// positive. Example: level 2 with five children turns on children 0 and 1 and turns off 2 to
    /// 4. A level above the child count lights every pip.
    /// </summary>
    private void SetLevel(int level)
    {
        for (int i = 0; i < ClubLevel.childCount; i++)
        {
            if (level > 0)
            {
                ClubLevel.GetChild(i).GetChild(0).gameObject.SetActive(true);
                level--;
            }
            else
            {
                ClubLevel.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void OnClickClub()
    {
        Preference.CurrentSelectedClub = BCL.ClubId;
        Preference.SetMemberType(BCL.MemberType);
        Preference.LastJoinedBriefClubList = BCL;
        ControllerLobby.SelectedClubId = BCL.ClubId;
        ControllerLobby.SelectedUnionId = BCL.UnionId;
        Debug.Log(("Current Selected Club ::: ").Colored(Colors.red) + Preference.CurrentSelectedClub);
        Debug.Log(("Current Selected MemberType:::::").Colored(Colors.red) + Preference.GetMemberType());
        ControllerLobby.instance.GetTablesInClub(BCL.ClubId);
        ControllerLobby.instance.GetNotification(BCL.ClubId);
        ControllerLobby.instance.GetNewMembersInClub(BCL.ClubId);
        ControllerLobby.instance.GetEmail(BCL.ClubId);
        ViewDialog.Instance.DialogClubDetail.SetActive(value: true);
        // Passes whatever sprite ClubImage holds now, which may be the earlier sprite if the
        // download coroutine hasn't finished yet.
        ViewDialog.Instance.DialogClubDetail.GetComponent<Club>().UpdateClubInfo(BCL, ClubImage.sprite);
    }

    public void SetItemSprite()
    {
        // A non-null UnionId selects the union background and shows the union badge; otherwise the
        // club background is used and the badge is hidden.
        if (BCL.UnionId != null)
        {
            gameObject.GetComponent<Image>().sprite = UnionItemSprite;
            UnionIcon.SetActive(value: true);
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = ClubItemSprite;
            UnionIcon.SetActive(value: false);
        }
    }
}
