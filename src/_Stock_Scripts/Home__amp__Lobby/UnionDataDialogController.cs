/*
 * Each time this dialog is enabled, it requests the selected union's data for the current user and
 * rebuilds its row list from the response. The request uses the union and club ids held statically
 * on ControllerLobby. The reply arrives through OnResponseGetUnionDataList, which destroys the
 * previous rows before creating new ones. Both buttons only hide the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionDataDialogController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnClose;
    public GameObject ContentUnionData;
    public GameObject ItemUnionData;

    private List<GameObject> itemList = new List<GameObject>();



    #region Layer Cycle
    private void OnEnable()
    {
        GetUnionDataList();

        // Listeners are added on every enable and removed in OnDisable, so they do not build up
        // across openings.
        BtnOff.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

        BtnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnDisable()
    {
        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
    }
    #endregion

    private void GetUnionDataList()
    {
        var body = new Dictionary<string, string>();
        body.Add("UserId", Preference.GetUserId().ToString());
        body.Add("UnionId", ControllerLobby.SelectedUnionId);
        body.Add("ClubId", ControllerLobby.SelectedClubId);

        ControllerLobby.instance.GetUnionDataList(body, OnResponseGetUnionDataList);
    }

    private void OnResponseGetUnionDataList(List<ModelGeneric.UnionDataModel> unionDataList)
    {
        ClearList();

        for (int i = 0; i < unionDataList.Count; i++)
        {
            // Each copy is activated explicitly, so the ItemUnionData template can itself stay
            // inactive.
            GameObject item = Instantiate(ItemUnionData, ContentUnionData.transform, false);
            item.SetActive(true);
            item.GetComponent<ItemUnionData>().SetData(unionDataList[i]);
            itemList.Add(item);
        }
    }

    public void ClearList()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i]);
        }
        itemList.Clear();
    }
}
