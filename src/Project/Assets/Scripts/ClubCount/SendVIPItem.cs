/*
 * Shows one VIP item and sends it to a member. SetSendVIPItemProperty stores the club, item and
 * receiver for a later Send press and fills the labels and icon. Send goes through
 * ControllerLobby.SendVIP when a ControllerLobby instance exists. Otherwise it builds a SendVIP
 * request itself, marked as a gift and carrying the selected union, and calls the club's web
 * method directly.
 */
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One VIP item (card, time bank, emoji) of the counter's Send VIP list; Send gifts it to the selected member.</summary>
public class SendVIPItem : MonoBehaviour
{
    [SerializeField] Image ItemImage;
    [SerializeField] Text ItemName;
    [SerializeField] Text Validity;
    [SerializeField] Text RequiredDiamond;
    [SerializeField] Button BtnSend;

    string ClubId;
    string ReceiverUserId;
    ModelGeneric.ShopItemList Item;

    void OnEnable()
    {
        BtnSend.onClick.AddListener(OnClickSend);
    }

    void OnDisable()
    {
        BtnSend.onClick.RemoveListener(OnClickSend);
    }

    public void SetSendVIPItemProperty(string clubId, ModelGeneric.ShopItemList item, string receiverUserId)
    {
        ClubId = clubId;
        Item = item;
        ReceiverUserId = receiverUserId;
        // The label falls back to ItemType when CardName is null or empty.
        ItemName.text = string.IsNullOrEmpty(item.CardName) ? item.ItemType : item.CardName;
        // For example, days = 30 gives "(Valid for 30 Days)".
        Validity.text = "(Valid for " + item.days.ToString() + " Days)";
        RequiredDiamond.text = item.requireddiamond.ToString();
        StartCoroutine(Utility.GetImageFromURL(item.ItemIcon, ItemImage));
    }

    /// <summary>
    /// SetSendVIPItemProperty must have run before this, because Item is read on both paths.
    /// </summary>
    void OnClickSend()
    {
        if (ControllerLobby.instance != null)
        {
            ControllerLobby.instance.SendVIP(ClubId, Item.ItemID, ReceiverUserId);
        }
        else
        {
            ModelGeneric.SendVIP req = new ModelGeneric.SendVIP();
            req.ClubID = ClubId;
            req.UserID = Preference.GetUserId().ToString();
            req.ReciverID = ReceiverUserId;
            req.ItemID = Item.ItemID;
            req.IsGift = true;
            // SelectedUnionId is static, so it can be read even though ControllerLobby.instance is
            // null on this path.
            req.UnionId = ControllerLobby.SelectedUnionId;
            Debug.Log(string.Format("Request RPC:::SEND_VIP:[{0}]::data", WebRpc.SEND_VIP).Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(req));
            PhotonManager.Instance.WebRPC(WebRpc.SEND_VIP, req);
        }
    }
}
