/*
 * Confirmation dialog for a club or union joining a union. SetData receives the target union and
 * fills the prompt, and Confirm builds the join request and hands it to ControllerLobby. Button
 * handlers are attached in OnEnable and removed in OnDisable, so each showing has one set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionJoinDetailController : MonoBehaviour
{
    [Header("Self")]
    public Button BtnOff;
    public Button BtnClose;
    public Button BtnConfirm;
    public Text TxtJoinNotification;
    public Text TxtJoinWarning;

    private string clubId;
    private string unionId;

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
        BtnConfirm.onClick.AddListener(() =>
        {
            JoinUnion();
            this.gameObject.SetActive(false);
        });

    }
    private void OnDisable()
    {
        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
        BtnConfirm.onClick.RemoveAllListeners();
    }

    void Start()
    {

    }

    public void SetData(ModelGeneric.JoinUnionDetailModel union)
    {
        // unionId feeds the request in JoinUnion, so SetData must run before Confirm is pressed.
        unionId = union.UnionId;
        clubId = union.ClubId;

        TxtJoinNotification.text = $"Your club is about to join {union.UnionName}";
    }

    void JoinUnion()
    {
        Dictionary<string, string> joinData = new Dictionary<string, string>();
        joinData.Add("UserId", Preference.GetUserId().ToString());

        // The joiner is the lobby's selected union when one is set, otherwise the selected club.
        // For example, an empty SelectedUnionId gives JoinerType Club with JoinerId
        // SelectedClubId.
        if (string.IsNullOrEmpty(ControllerLobby.SelectedUnionId))
        {
            joinData.Add("JoinerId", ControllerLobby.SelectedClubId);
            joinData.Add("JoinerType", "Club");
        }
        else
        {
            joinData.Add("JoinerId", ControllerLobby.SelectedUnionId);
            joinData.Add("JoinerType", "Union");
        }
        joinData.Add("UnionId", unionId);
        joinData.Add("Message", string.Empty);
        ControllerLobby.instance.JoinUnion(joinData, OnResponseJoinUnion);
    }

    void OnResponseJoinUnion(bool status, string message)
    {
        // Only a successful reply shows its message; a failed one gives no feedback here.
        if (status)
        {
            MessageToast.instance.ShowMessage(message);
        }
    }
}
