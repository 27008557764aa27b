/*
 * Runs the panel that binds a guest account to a username and password. On enable it shows the
 * reminder, attaches listeners and subscribes to two ControllerLobby events. A username is checked
 * locally for length when editing ends, then checked on the server through bindUserValidate, whose
 * asynchronous reply sets IsUserNameTaken. bindAccount re-checks both fields and calls
 * bindUserAccount. BindUserAccountResponse then marks isUserBinded in the Photon "profile"
 * property and in Preference before showing the success dialog.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BindUser : MonoBehaviour
{
    public Button ButtonBindNow;
    public Button ButtonCloseDialogGuestLoginReminder;
    public GameObject DialogBindYourAccount;
    public GameObject DialogGuestLoginReminder;
    public Button ButtonBindAccount;
    public Button ButtonCloseDialogBindYourAccount;
    public InputField InputFieldUserName;
    public InputField InputFieldPassword;
    public Text TextUserNameHint;
    public Text TextPasswordHint;
    public GameObject DialogRegistrationSuccessful;
    public Button ButtonCloseDialogRegistrationSuccessful;
    /// <summary>
    /// Cleared before each server check and set by BindUserValidateResponse. Until the reply
    /// arrives it stays false, so a submit made in that window treats the name as free.
    /// </summary>
    private bool IsUserNameTaken;

    void OnEnable()
    {
        ControllerLobby.instance.DelegateBindUserValidateEvent += BindUserValidateResponse;
        ControllerLobby.instance.DelegateBindUserAccountEvent += BindUserAccountResponse;

        DialogGuestLoginReminder.SetActive(true);
        ButtonCloseDialogRegistrationSuccessful.onClick.AddListener(() => {
            DialogRegistrationSuccessful.SetActive(false);
            gameObject.SetActive(false);
        });

        ButtonBindNow.onClick.AddListener(() => {
            DialogGuestLoginReminder.SetActive(false);
            DialogBindYourAccount.SetActive(true);
            ResetHintText();
        });

        ButtonCloseDialogGuestLoginReminder.onClick.AddListener(() => {
            gameObject.SetActive(false);
        });

        ButtonCloseDialogBindYourAccount.onClick.AddListener(() => {
            DialogGuestLoginReminder.SetActive(true);
            DialogBindYourAccount.SetActive(false);
        });

        ButtonBindAccount.onClick.AddListener(() => {
            bindAccount();
        });

        // End-of-edit uses IsOnEnter false, the only path that sends a server availability check.
        InputFieldUserName.onEndEdit.AddListener((_) => {
            OnValidateUserName(false);
        });

        InputFieldPassword.onEndEdit.AddListener((_) => {
            OnValidatePassword(false);
        });
    }

    void OnDisable()
    {
        ButtonCloseDialogRegistrationSuccessful.onClick.RemoveAllListeners();
        ButtonBindNow.onClick.RemoveAllListeners();
        ButtonCloseDialogGuestLoginReminder.onClick.RemoveAllListeners();
        ButtonCloseDialogBindYourAccount.onClick.RemoveAllListeners();
        ButtonBindAccount.onClick.RemoveAllListeners();
        InputFieldUserName.onEndEdit.RemoveAllListeners();
        InputFieldPassword.onEndEdit.RemoveAllListeners();
        ControllerLobby.instance.DelegateBindUserValidateEvent -= BindUserValidateResponse;
        ControllerLobby.instance.DelegateBindUserAccountEvent -= BindUserAccountResponse;
    }

    /// <summary>
    /// Empties both fields and hides both hints so a reopened form starts clean.
    /// </summary>
    public void ResetHintText()
    {
        InputFieldUserName.text = null;
        InputFieldPassword.text = null;
        TextUserNameHint.gameObject.SetActive(false);
        TextPasswordHint.gameObject.SetActive(false);
    }

    /// <summary>
    /// A false success means the name is taken. Passing Message forces that text, because the
    /// Message branch is checked before every other case.
    /// </summary>
    void BindUserValidateResponse(bool success)
    {
        IsUserNameTaken = !success;
        if (!success)
        {
            OnValidateUserName(false,"Username already exists!");
        }
    }
    /// <summary>
    /// Apart from logging msg, any reply is treated as success. The profile's isUserBinded flag is
    /// updated in the Photon player property and in Preference, as in the email panel.
    /// </summary>
    void BindUserAccountResponse(string msg)
    {
        Debug.Log("BindUserAccountResponse msg  : " + msg);
        string customProfileText = (string)PhotonNetwork.player.CustomProperties["profile"];
        ModelGeneric.UserProfileModel userData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(customProfileText);
        userData.isUserBinded = true;
        string profileJson = JsonUtility.ToJson(userData);
        ExitGames.Client.Photon.Hashtable cp = new ExitGames.Client.Photon.Hashtable();
        cp.Add("profile", profileJson);
        PhotonNetwork.player.SetCustomProperties(cp);

        Preference.SetUserProfile(userData);
        DialogBindYourAccount.SetActive(false);
        DialogRegistrationSuccessful.SetActive(true);
    }

    void Start()
    {

    }

    public void bindAccount()
    {
        Debug.Log("on click bindAccount");
        // The username is checked with IsOnEnter true, so no new server request is sent and the
        // last IsUserNameTaken result decides. The && short-circuits, so a bad username leaves the
        // password hint unchanged.
        if (OnValidateUserName(true) && OnValidatePassword(false))
        {
            string userName = InputFieldUserName.text;
            string password = InputFieldPassword.text;
            ControllerLobby.instance.bindUserAccount(userName, password);
        }
    }

    public void OnClickUserNameInputField()
    {
        OnValidateUserName(true);
    }

    public void OnClickPasswordInputField()
    {
        OnValidatePassword(true);
    }

    /// <summary>
    /// Checks run in order: forced message, empty-on-enter guidance in green, length error in red,
    /// then either a server check (IsOnEnter false) or the cached availability (IsOnEnter true).
    /// Lengths 4 to 30 are accepted, so "abc" fails and "abcd" passes. Whenever Message is given
    /// the result is false.
    /// </summary>
    public bool OnValidateUserName(bool IsOnEnter,string Message =null)
    {
        bool IsValidUserName = false;
        
        if (Message != null)
        {
            TextUserNameHint.gameObject.SetActive(true);
            TextUserNameHint.text = Message.Colored(Colors.red);
        }
        else if (IsOnEnter && string.IsNullOrEmpty(InputFieldUserName.text))
        {
            TextUserNameHint.gameObject.SetActive(true);
            TextUserNameHint.text = "User name requires 4 to 30 English letter or number characters.".Colored(Colors.green);
        }
        else if (string.IsNullOrEmpty(InputFieldUserName.text) || InputFieldUserName.text.Length < 4 || InputFieldUserName.text.Length > 30)
        {
            TextUserNameHint.gameObject.SetActive(true);
            TextUserNameHint.text = "*User name requires 4 to 30 English letter or number characters.".Colored(Colors.red);
        }
        else if (!IsOnEnter)
        {
            IsUserNameTaken = false;
            ControllerLobby.instance.bindUserValidate(InputFieldUserName.text);
            TextUserNameHint.gameObject.SetActive(false);
            IsValidUserName = true;
        }
        else
        {
            IsValidUserName = !IsUserNameTaken;
        }
        return IsValidUserName;
    }

    /// <summary>
    /// Accepts 6 to 16 characters with at least one letter and one digit. For example, "abc123"
    /// passes and "abcdef" fails. An empty field gives green guidance when entering it, but a red
    /// error otherwise.
    /// </summary>
    public bool OnValidatePassword(bool IsOnEnter)
    {
        bool IsValidPassword = false;

        if (IsOnEnter && string.IsNullOrEmpty(InputFieldPassword.text))
        {
            TextPasswordHint.gameObject.SetActive(true);
            TextPasswordHint.text = "The password must contain both digits and letters with 6-16 characters.".Colored(Colors.green);
        }
        else if (string.IsNullOrEmpty(InputFieldPassword.text) || InputFieldPassword.text.Length < 6 || InputFieldPassword.text.Length > 16
            || !InputFieldPassword.text.Any(char.IsLetter) || !InputFieldPassword.text.Any(char.IsDigit))
        {
            TextPasswordHint.gameObject.SetActive(true);
            TextPasswordHint.text = "*The password must contain both digits and letters with 6-16 characters.".Colored(Colors.red);
        }
        else
        {
            TextPasswordHint.gameObject.SetActive(false);
            IsValidPassword = true;
        }
        return IsValidPassword;
    }
    /// <summary>
    /// Hides the panel, clears the RememberLogin preference and loads the login scene
    /// asynchronously.
    /// </summary>
    public void OnClickConfirm()
    {

        gameObject.SetActive(false);
        PlayerPrefs.SetInt("RememberLogin", 0);
        SceneManager.LoadSceneAsync(Constant.SCENE_LOGIN);

    }
}
