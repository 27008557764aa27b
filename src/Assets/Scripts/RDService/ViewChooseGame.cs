using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The lobby's home view: mail button with its badge, add-diamond shortcut to the shop, the lobby's table list, and joining a chosen table.</summary>
public class ViewChooseGame : MonoBehaviour
{
    public static ViewChooseGame Instance;
    public static bool IsClickOnDimond;

    public GameObject goNotificationEmail;
    public Button BtnEmail;
    public Button BtnAddDiamond;
    public GameObject ShopPage;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        BtnEmail.onClick.AddListener(OnClickEmail);
        BtnAddDiamond.onClick.AddListener(OnClickAddDiamond);
    }

    void OnDisable()
    {
        BtnEmail.onClick.RemoveListener(OnClickEmail);
        BtnAddDiamond.onClick.RemoveListener(OnClickAddDiamond);
    }

    void OnClickEmail()
    {
        ViewDialog.Instance.OpenDialogEmail();
    }

    void OnClickAddDiamond()
    {
        IsClickOnDimond = true;
        ShopPage.SetActive(true);
        ShopPage.GetComponent<ShopHandler>().OnClickItem();
    }

    /// <summary>Asks for the lobby's open tables; the answer opens the lobby selection dialog with them.</summary>
    public void GetLobbyList()
    {
        GameDialogController.instance.ShowLoadingDialog(null);
        PhotonManager.Instance.WebRPC(WebRpc.GET_LOBBY_LIST, new Dictionary<string, string> { { "UserId", Preference.GetUserId().ToString() } });
    }

    public void GetTable(ModelGeneric.TableInfo tableInfo)
    {
        tableInfo.UserId = Preference.GetUserId();
        Debug.Log(string.Format("Request RPC:::TABLE_INFO:[{0}]::data", "gettableinfo").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(tableInfo));
        PhotonManager.Instance.WebRPC("gettableinfo", tableInfo);
    }
}
