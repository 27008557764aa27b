/*
 * Dialog listing either a union's current members or its pending join requests. SetData picks
 * which list to fetch from ControllerLobby. The reply handler replaces previously spawned rows
 * with new ItemUnionMember copies tagged with the same mode string. Hiding the dialog asks
 * ControllerLobby for a fresh request count before deactivating it. Button handlers are added in
 * OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionMembersDialogController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnClose;

    public GameObject ContentUnionMembers;
    public GameObject ItemUnionMember;
    public Text TxtNote;

    /// <summary>
    /// Points to the most recently enabled dialog and is not cleared on disable.
    /// </summary>
    public static UnionMembersDialogController Instance;

    /// <summary>
    /// Rows spawned by the reply handlers. ClearList destroys and empties it, so rows do not pile
    /// up across fetches.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    void OnEnable()
    {
        Instance = this;

        BtnOff.onClick.AddListener(() =>
        {
            HideDialog();
        });
        BtnClose.onClick.AddListener(() =>
        {
            HideDialog();
        });
    }

    void OnDisable()
    {
        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
    }

    public void HideDialog()
    {
        // The count is requested before the dialog is deactivated. This request and both list
        // requests send ControllerLobby.SelectedUnionId as the union.
        GetUnionNewMemberCount();
        this.gameObject.SetActive(false);
    }

    #region get member count
    public void GetUnionNewMemberCount()
    {
        Dictionary<string, string> memberCount = new Dictionary<string, string>();
        memberCount.Add("UserId", Preference.GetUserId().ToString());
        memberCount.Add("UnionId", ControllerLobby.SelectedUnionId);

        ControllerLobby.instance.GetUnionMemberRequestCount(memberCount);
    }
    #endregion

    #region member list
    public void GetUnionMemberList()
    {
        Dictionary<string, string> memberList = new Dictionary<string, string>();
        memberList.Add("UserId", Preference.GetUserId().ToString());
        memberList.Add("UnionId", ControllerLobby.SelectedUnionId);

        ControllerLobby.instance.GetUnionMemberList(memberList, OnResponseGetUnionMemberList);
    }

    void OnResponseGetUnionMemberList(List<ModelGeneric.UnionMemberModel> unionMemberList)
    {
        ClearList();
        // An empty reply shows the note and spawns no rows. For example, three members hide the
        // note and create three rows.
        if (unionMemberList.Count < 1)
        {
            TxtNote.gameObject.SetActive(true);
        }
        else
        {
            TxtNote.gameObject.SetActive(false);
        }
        foreach (ModelGeneric.UnionMemberModel member in unionMemberList)
        {
            // Instantiating with worldPositionStays false keeps the template's local layout under
            // the content parent. SetActive(true) makes each copy visible even if the template
            // itself is inactive.
            GameObject item = Instantiate(ItemUnionMember, ContentUnionMembers.transform, false);
            item.SetActive(true);
            item.GetComponent<ItemUnionMember>().SetData(member, "existing_union_member");
            itemList.Add(item);
        }
    }


    public void GetUnionMemberRequestList()
    {
        Dictionary<string, string> memberList = new Dictionary<string, string>();
        memberList.Add("UserId", Preference.GetUserId().ToString());
        memberList.Add("UnionId", ControllerLobby.SelectedUnionId);

        ControllerLobby.instance.GetUnionMemberRequestList(memberList, OnResponseGetUnionMemberRequestList);
    }

    void OnResponseGetUnionMemberRequestList(List<ModelGeneric.UnionMemberModel> unionMemberList)
    {
        if (unionMemberList.Count < 1)
        {
            TxtNote.gameObject.SetActive(true);
        }
        else
        {
            TxtNote.gameObject.SetActive(false);
        }
        ClearList();
        foreach (ModelGeneric.UnionMemberModel member in unionMemberList)
        {
            GameObject item = Instantiate(ItemUnionMember, ContentUnionMembers.transform, false);
            item.SetActive(true);
            item.GetComponent<ItemUnionMember>().SetData(member, "new_union_member");
            itemList.Add(item);
        }
    }

    #endregion
    public void ClearList()
    {
        foreach (GameObject g in itemList)
        {
            Destroy(g);
        }
        itemList.Clear();
    }

    public void SetData(string requestFor)
    {
        // Any other value fetches nothing and leaves the current rows in place.
        if (requestFor == "new_union_member")
        {
            GetUnionMemberRequestList();
        }
        else if (requestFor == "existing_union_member")
        {
            GetUnionMemberList();
        }
    }
}
