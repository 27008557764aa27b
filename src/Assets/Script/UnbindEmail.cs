/*
 * Asks the lobby controller to unbind the account's email once a password is entered, then applies
 * the answer. A successful answer clears the email from the player's Photon profile and the saved
 * profile. A failed answer shows the server's message under the password field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Unbinds the account's mailbox after the user confirms with the password.</summary>
public class UnbindEmail : MonoBehaviour
{
    [SerializeField] Text TxtEmail;
    [SerializeField] Text TxtPasswordHint;
    public InputField InputFieldPassword;
    public Button ButtonConfirm;
    public Button ButtonClose;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a closed popup ignores unbind answers,
    /// and reopening it does not add the listeners twice.
    /// </summary>
    void OnEnable()
    {
        ControllerLobby.instance.UnBindEmailEvent += UnBindEmailResponse;
        ButtonConfirm.onClick.AddListener(OnClickConfirm);
        ButtonClose.onClick.AddListener(OnClickClose);
    }

    void OnDisable()
    {
        ControllerLobby.instance.UnBindEmailEvent -= UnBindEmailResponse;
        ButtonConfirm.onClick.RemoveListener(OnClickConfirm);
        ButtonClose.onClick.RemoveListener(OnClickClose);
    }

    /// <summary>
    /// Resets what an earlier attempt left behind: the typed password, the hint and a disabled
    /// Confirm.
    /// </summary>
    public void SetData(string email)
    {
        TxtEmail.text = email;
        InputFieldPassword.text = string.Empty;
        TxtPasswordHint.text = string.Empty;
        ButtonConfirm.interactable = true;
    }

    void OnClickConfirm()
    {
        if (string.IsNullOrEmpty(InputFieldPassword.text))
        {
            TxtPasswordHint.text = "*Mndatory".Colored(ErrorColor.red);
            return;
        }
        TxtPasswordHint.text = string.Empty;
        // Confirm stays disabled until UnBindEmailResponse arrives, so one request is in flight at
        // a time; the response re-enables it on either outcome.
        ButtonConfirm.interactable = false;
        ControllerLobby.instance.UnBindUserEmail(InputFieldPassword.text);
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    void UnBindEmailResponse(bool result, string Message)
    {
        Debug.Log("UnBindEmailResponse result : " + result);
        ButtonConfirm.interactable = true;
        if (result)
        {
            // The profile lives as JSON in the "profile" custom property, so it is parsed,
            // stripped of its email, written back to the player and saved locally.
            string customProfileText = (string)PhotonNetwork.player.CustomProperties["profile"];
            ModelGeneric.UserProfileModel userProfileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(customProfileText);
            userProfileData.Email = string.Empty;
            userProfileData.isEmailBinded = false;
            ExitGames.Client.Photon.Hashtable cp = new ExitGames.Client.Photon.Hashtable();
            cp.Add("profile", JsonUtility.ToJson(userProfileData));
            PhotonNetwork.player.SetCustomProperties(cp);
            Preference.SetUserProfile(userProfileData);
            MessageToast.instance.ShowMessage(Message);
            gameObject.SetActive(false);
        }
        else
        {
            // The popup stays open with the server's reason so the user can retry.
            TxtPasswordHint.text = Message.Colored(ErrorColor.red);
        }
    }
}
