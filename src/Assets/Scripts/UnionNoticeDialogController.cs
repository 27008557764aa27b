/*
 * Runs the notice a user must accept before joining or creating a union. The Confirm button stays
 * disabled until the terms toggle is on. Pressing it asks ControllerLobby whether the selected
 * club is eligible. If the answer is yes, the join/create dialog opens with the type passed to
 * InitDialog, and this dialog hides. Listeners are added in OnEnable and removed in OnDisable, so
 * opening the dialog again never stacks duplicate handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionNoticeDialogController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnClose;
    public Button BtnConfirm;

    public Toggle ToggleTermsAndConditions;
    public GameObject JoinCreateUnionDialog;

    private string type;

    void OnEnable()
    {
        // Confirm starts disabled on every opening, and only the toggle listener below turns it
        // on.
        BtnConfirm.interactable = false;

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
            IsElligibleForUnion();
        });

        //Toggle btn 
        ToggleTermsAndConditions.onValueChanged.AddListener((data) =>
        {
            if (ToggleTermsAndConditions.isOn)
            {
                BtnConfirm.interactable = true;
            }
            else
            {
                BtnConfirm.interactable = false;
            }
        });
    }

    void OnDisable()
    {
        // The toggle is cleared before its listener is removed, so the change still fires the
        // handler and disables Confirm; the next opening starts unticked.
        ToggleTermsAndConditions.isOn = false;

        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();
        BtnConfirm.onClick.RemoveAllListeners();
        ToggleTermsAndConditions.onValueChanged.RemoveAllListeners();
    }

    public void InitDialog(string type)
    {
        this.gameObject.SetActive(true);

        // The type is kept only so it can be passed to the join/create dialog after a successful
        // eligibility response.
        this.type = type;
    }

    void IsElligibleForUnion()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("UserId", Preference.GetUserId().ToString());
        data.Add("ClubId", ControllerLobby.SelectedClubId);

        ControllerLobby.instance.IsElligibleForUnion(data, OnResponseIsElligibleForUnion);
    }

    void OnResponseIsElligibleForUnion(bool status)
    {
        // A false response does nothing, and the notice stays open.
        if (status)
        {
            JoinCreateUnionDialog.SetActive(true);
            JoinCreateUnionDialog.gameObject.GetComponent<JoinCreateUnionDialogController>().InitDialog(type);
            this.gameObject.SetActive(false);
        }
    }
}
