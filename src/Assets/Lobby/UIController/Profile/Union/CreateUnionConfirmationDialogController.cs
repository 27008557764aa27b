/*
 * Confirms creation of a union whose name arrived through InitDialog. Confirm sends a create
 * request for the current user and ControllerLobby.SelectedClubId and hides this dialog at once.
 * The response callback stores the new union as the selected one and opens the union dialog with
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateUnionConfirmationDialogController : MonoBehaviour
{

    public Button BtnOff, BtnClose, BtnConfirm, BtnCancel;

    public GameObject UnionDialog;
    string unionName;
    private void OnEnable()
    {
        BtnConfirm.onClick.AddListener(() =>
        {
            CreateUnion();
            gameObject.SetActive(false);
        });

        BtnCancel.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }
    private void OnDisable()
    {
        BtnConfirm.onClick.RemoveAllListeners();
        BtnCancel.onClick.RemoveAllListeners();
    }

    void CreateUnion()
    {
        var dictdata = new Dictionary<string, string>();

        dictdata.Add("UserId", Preference.GetUserId().ToString());
        dictdata.Add("ClubId", ControllerLobby.SelectedClubId);
        dictdata.Add("UnionName", unionName);

        ControllerLobby.instance.CreateUnion(dictdata, OnResponseCreateUnion);
    }
    /// <summary>
    /// Reads the union returned with the response without checking status.
    /// </summary>
    void OnResponseCreateUnion(bool status, ModelGeneric.UnionModel union)
    {
        ControllerLobby.SelectedUnionId = union.UnionId;
        ControllerLobby.SelectedUnionName = union.UnionName;
        UnionDialog.SetActive(true);
        UnionDialog.GetComponent<UnionDialogController>().InitDialogOnCreate( union);
    }

    /// <summary>
    /// Must run before Confirm is pressed; until then unionName is null and that null is what gets
    /// sent.
    /// </summary>
    public void InitDialog(string UnionName)
    {
        unionName = UnionName;
    }
}
