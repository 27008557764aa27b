/*
 * Runs the login scene: it gathers credentials through guest, user-name/password, Facebook or
 * Google sign-in, checks the input fields locally, and sends every request to the server as a
 * Photon web RPC through PhotonManager. Replies arrive in OnWebRpcResponse, which picks a branch
 * by the RPC name the reply text contains and updates the popups, PlayerPrefs and shared flags.
 * Startup runs in a chain: OnEnable wires the UI listeners and attaches to PhotonManager, Start
 * asks for app-update details, and that reply either opens the update dialog or calls
 * OnValidateApk, which logs in again from the saved profile. The forgot-password flow asks for a
 * code by email, then validates that code, then sets a new password, carrying the server's user id
 * between the steps. User names from earlier successful logins are kept as a JSON list in
 * PlayerPrefs and offered in a drop-down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using DG.Tweening;
using com.om;
using DarkTonic.MasterAudio;
using Pathfinding.Serialization.JsonFx;
using ExitGames.Client.Photon;
using System.Linq;
using System;

public class ControllerLogin : MonoBehaviour, IPhotonCallbacks, IServerResponceCallBacks
{
    /// <summary>
    /// Set in OnEnable, so it points at the most recently enabled instance of this component.
    /// </summary>
    public static ControllerLogin instance;
    /// <summary>
    /// True while the registration popup is open. OnValidateInputBox demands both a letter and a
    /// digit in passwords only while this is true, and GameLoginFail uses it to choose the register
    /// error labels over the login ones.
    /// </summary>
    public bool IsRegistrationDialog = false;

    #region Login
    /*=====Login=====*/
    [Header("Buttons")]
    public Text TxtAppVersion;
    /// <summary>
    /// BtnRegisterLogin opens the login popup (see OnEnable), not the registration popup.
    /// </summary>
    public Button BtnFb, BtnGoogle, BtnRegisterLogin, BtnGuestLogin,
                  BtnPrivacyPolicy, BtnPrivacyPolicyLogin, BtnPrivacyPolicyRegister;

    /*=====Registration=======*/
    [Header("Registration Popup")]
    public Button ButtonShowPasswordRegister, BtnOnRegister, BtnCloseRegister;
    /// <summary>
    /// The register fields are validated on end-edit. The user name also goes to the server for a
    /// taken-name check.
    /// </summary>
    public InputField UserNameRegister;
    public InputField PasswordRegister, ReferralCode;
    /// <summary>
    /// Error labels are reused for green hints and red errors. The text colour, not the label,
    /// tells the two apart.
    /// </summary>
    public Text ErrorRegisterName, ErrorRegisterPassword, ErrorReferraCode;
    public Button BtnSwitchRegisterToLogin;
    /// <summary>
    /// Clear buttons for the register fields. OnValueChangeInputField shows them only while their
    /// field has text.
    /// </summary>
    public Button ButtonRegisterCancelInputUserName;
    public Button ButtonRegisterCancelInputPassword;


    /*=====LoginDialog=====*/
    [Header("Login Popup")]
    public Button BtnOnLogin;
    /// <summary>
    /// BtnOpenRegisterPopup switches from the login popup to the registration popup.
    /// BtnForgotPassword opens the forgot-password panel.
    /// </summary>
    public Button BtnOpenRegisterPopup, ButtonShowPasswordLogin, BtnForgotPassword, BtnCloseLogin;
    public InputField UserNameLogin, PasswordLogin;
    public Button ButtonLoginCancelInputUserName;
    public Button ButtonLoginCancelInputPassword;
    /// <summary>
    /// Toggles the drop-down of previously used user names. Start hides it when no saved names
    /// exist.
    /// </summary>
    public Button ButtonPreviousLogin;
    public Text ErrorLoginName, ErrorLoginPassword;
    /// <summary>
    /// Instantiated once per saved login in ShowPreviousLoginList. It needs ViewLoginItem and
    /// Button components, and DeleteLoginItem reads the Text on its third child to match a user
    /// name.
    /// </summary>
    public GameObject PrefabLoginItem;

    [Header("PopUps")]
    public GameObject RegisterPopup;
    public GameObject LoginPopup;
    /// <summary>
    /// PanelPreviousLogin is the drop-down shown and hidden by HandleLoginPanel.
    /// ContainerPreviousLogin is the parent the login items are created under and destroyed from.
    /// </summary>
    public GameObject PanelPreviousLogin, ContainerPreviousLogin;
    #endregion

    #region ForgotPassword
    /// <summary>
    /// Forgot-password panel: the user enters the bound email, requests a code, types the code,
    /// then presses Next.
    /// </summary>
    [Header("Forgot Password")]
    public GameObject ForgotPasswordPanel;
    public Button BtnClearBoundEmail, BtnCloseForgotPanel;
    /// <summary>
    /// The email is checked for emptiness and format in GetChangePasswordOTP before any request is
    /// sent.
    /// </summary>
    public InputField TxtBoundEmail;
    public Text TxtHintBoundEmail;
    public InputField TxtVerificationCode;
    public Text TxtHintVerificationCode;
    /// <summary>
    /// BtnGetVerificationCode is disabled while the resend countdown runs. BtnNext is enabled only
    /// when a code is typed and IsValidEmail is true.
    /// </summary>
    public Button BtnGetVerificationCode, BtnNext;
    #endregion

    #region ChangePassword
    /// <summary>
    /// Panel opened after a successful code validation, where the new password is entered and
    /// confirmed.
    /// </summary>
    [Header("Create Password")]
    public GameObject ChangePasswordPanel;
    public Button BtnCloseChangePasswordPanel, BtnChangePasswordConfirm, BtnShowNewPassword, BtnClearNewPassword;
    public InputField TxtNewPassword;
    public Text TxtHintNewPassword;
    /// <summary>
    /// Becomes true only inside StartValidateTime, which runs after the server reports the code was
    /// sent. It is reset when the forgot panel opens or the email is cleared.
    /// </summary>
    bool IsValidEmail = false;
    /// <summary>
    /// The server's user id from the code request, replaced by the one in the code-validation
    /// reply. It is sent with both validateotppassword and changepasswordnew.
    /// </summary>
    string _UserId;
    #endregion

    /// <summary>
    /// Dialog shown by the getappupdate reply when the server lists a newer version than
    /// Application.version.
    /// </summary>
    public AppUpdateDialogHandler UpdateDialog;


    /*======Data=======*/
    private List<ModelGeneric.LoginModel> PreviousLoginList = new List<ModelGeneric.LoginModel>();
    /// <summary>
    /// Tracks whether the previous-login drop-down is closed. CloseAllPopup and item clicks reset
    /// it to true.
    /// </summary>
    bool isPreviousLoginListHidden = true;
    /// <summary>
    /// Starts true, so registration is not blocked before any name check. A nameValidation reply
    /// with result 1 sets it false.
    /// </summary>
    bool IsValidateName = true;
    /// <summary>
    /// Handle of the running resend countdown, kept so ShowForgotPanel can stop it.
    /// </summary>
    Coroutine coroutineValidateTimer;

    /// <summary>
    /// Each flag records whether its password field is currently shown in plain text. The
    /// Enable*Password methods flip it.
    /// </summary>
    bool flagEnablePasswordLogin = false;
    bool flagEnablePasswordRegister = false;
    bool flagEnablePasswordNew = false;

    /// <summary>
    /// Starts false. It becomes true when the referral box is empty or the server accepts the code,
    /// and goes back to false whenever a new code is sent for checking.
    /// </summary>
    bool IsValidateReferral = false;
    /// <summary>
    /// Set by OnRegister so that a later nameValidation reply saying the name is free can submit
    /// registration again. Editing the register user name clears it, so an old reply cannot
    /// auto-submit.
    /// </summary>
    bool IsClickOnRegister = false;

    /// <summary>
    /// When true, a successful createuserprofile reply also downloads the Facebook picture and
    /// uploads it as the profile image.
    /// </summary>
    bool IsLoginWithFacebook = false;
    /// <summary>
    /// Uses GameDialogController.instance, which must already exist when this Awake runs.
    /// </summary>
    private void Awake()
    {
        GameDialogController.instance.SetDefaultCamera();
    }

    /// <summary>
    /// Listeners are added on every enable. OnDisable removes the ones it names, so those do not
    /// pile up across enable/disable cycles.
    /// </summary>
    private void OnEnable()
    {
        TxtAppVersion.text = "Version :" + Application.version;
        instance = this;

        // Registers this object for both the Photon and the server-response callbacks. Without it,
        // OnWebRpcResponse and the connection methods below are never called.
        PhotonManager.Instance.Attach(this, this);

        // Ending an edit runs the length check. Passing true sends the nameValidation RPC when
        // that check succeeds.
        UserNameRegister.onEndEdit.AddListener(delegate (string a)
        {
            OnEndTextUserNameInputField(UserNameRegister, ErrorRegisterName, true);
        });
        // The last two arguments keep the call to toggling the clear button and hiding the error,
        // with no hint text.
        UserNameRegister.onValueChange.AddListener(delegate (string a)
        {
            IsClickOnRegister = false;
            OnValueChangeInputField(UserNameRegister, ErrorRegisterName, ButtonRegisterCancelInputUserName.gameObject, true, true);
        });

        PasswordRegister.onEndEdit.AddListener(delegate (string a)
        {
            OnEndTextPasswordInputField(PasswordRegister, ErrorRegisterPassword);
        });
        PasswordRegister.onValueChange.AddListener(delegate (string a)
        {
            OnValueChangeInputField(PasswordRegister, ErrorRegisterPassword, ButtonRegisterCancelInputPassword.gameObject, true, true);
        });


        UserNameLogin.onEndEdit.AddListener(delegate (string a)
        {
            OnEndTextUserNameInputField(UserNameLogin, ErrorLoginName, false);
        });
        UserNameLogin.onValueChange.AddListener(delegate (string a)
        {
            OnValueChangeInputField(UserNameLogin, ErrorLoginName, ButtonLoginCancelInputUserName.gameObject, true, true);
        });

        PasswordLogin.onEndEdit.AddListener(delegate (string a)
        {
            OnEndTextPasswordInputField(PasswordLogin, ErrorLoginPassword);
        });
        PasswordLogin.onValueChange.AddListener(delegate (string a)
        {
            OnValueChangeInputField(PasswordLogin, ErrorLoginPassword, ButtonLoginCancelInputPassword.gameObject, true, true);
        });

        // Every finished edit of the referral box starts a new server check. An empty box is
        // accepted at once.
        ReferralCode.onEndEdit.AddListener(delegate (string a)
        {
            OnValidateReferral(ReferralCode.text);
        });


        BtnFb.onClick.AddListener(delegate
        {
            FbLogin();
        });
        BtnGoogle.onClick.AddListener(delegate
        {
            GoogleLogin();
        });

        BtnGuestLogin.onClick.AddListener(delegate
        {
            GuestLogin();
        });

        BtnPrivacyPolicy.onClick.AddListener(delegate
        {
            PrivacyPolicy();
        });
        BtnPrivacyPolicyLogin.onClick.AddListener(delegate
        {
            PrivacyPolicy();
        });
        BtnPrivacyPolicyRegister.onClick.AddListener(delegate
        {
            PrivacyPolicy();
        });

        BtnRegisterLogin.onClick.AddListener(delegate
        {
            OpenLoginPopup();
        });

        BtnOnLogin.onClick.AddListener(delegate
        {
            OnLogin();
        });

        BtnOnRegister.onClick.AddListener(delegate
        {
            OnRegister();
        });

        BtnOpenRegisterPopup.onClick.AddListener(delegate
        {
            OpenRegisterPopup();
        });

        BtnCloseLogin.onClick.AddListener(delegate
        {
            CloseAllPopup();
        });
        // Closing the register popup resets IsRegistrationDialog, so later login validation skips
        // the letter-and-digit rule.
        BtnCloseRegister.onClick.AddListener(delegate
        {
            IsRegistrationDialog = false;
            CloseAllPopup();
        });

        // IsDefault is false here, so the now-empty field shows its green hint.
        ButtonLoginCancelInputUserName.onClick.AddListener(delegate ()
        {
            UserNameLogin.text = string.Empty;
            OnValueChangeInputField(UserNameLogin, ErrorLoginName, ButtonLoginCancelInputUserName.gameObject, true, false);
        });
        ButtonLoginCancelInputPassword.onClick.AddListener(delegate ()
        {
            PasswordLogin.text = string.Empty;
            // IsUserName is false, so the password hint text is used.
            OnValueChangeInputField(PasswordLogin, ErrorLoginPassword, ButtonLoginCancelInputPassword.gameObject, false, false);
        });
        ButtonRegisterCancelInputUserName.onClick.AddListener(delegate ()
        {
            UserNameRegister.text = string.Empty;
            OnValueChangeInputField(UserNameRegister, ErrorRegisterName, ButtonRegisterCancelInputUserName.gameObject, true, false);
        });
        ButtonRegisterCancelInputPassword.onClick.AddListener(delegate ()
        {
            PasswordRegister.text = string.Empty;
            OnValueChangeInputField(PasswordRegister, ErrorRegisterPassword, ButtonRegisterCancelInputPassword.gameObject, false, false);
        });

        ButtonShowPasswordLogin.onClick.AddListener(delegate ()
        {
            EnablePasswordLogin();
        });

        ButtonShowPasswordRegister.onClick.AddListener(delegate ()
        {
            EnablePasswordRegister();
        });

        ButtonPreviousLogin.onClick.AddListener(delegate ()
        {
            HandleLoginPanel();
        });

        BtnSwitchRegisterToLogin.onClick.AddListener(delegate ()
        {
            SwitchRegisterToLogin();
        });

        BtnForgotPassword.onClick.AddListener(delegate ()
        {
            ShowForgotPanel();
        });

        BtnGetVerificationCode.onClick.AddListener(delegate ()
        {
            GetChangePasswordOTP();
        });

        TxtNewPassword.onEndEdit.AddListener(delegate (string a)
        {
            OnEndTextPasswordInputField(TxtNewPassword, TxtHintNewPassword);
        });

        TxtNewPassword.onValueChange.AddListener(delegate (string a)
        {
            OnValueChangeInputField(TxtNewPassword, TxtHintNewPassword, BtnClearNewPassword.gameObject, true, true);
        });

        /*= Validation Verification Code =*/
        BtnNext.interactable = false;
        // Re-evaluated on each keystroke. Typing a code before the server has confirmed sending
        // one leaves Next disabled, because IsValidEmail is still false.
        TxtVerificationCode.onValueChange.AddListener(delegate (string a)
        {
            if (!string.IsNullOrEmpty(TxtVerificationCode.text) && IsValidEmail)
            {
                BtnNext.interactable = true;
            }
            else
            {
                BtnNext.interactable = false;
            }
        });

        /* Next => Verification Code */
        BtnNext.onClick.AddListener(delegate ()
        {
            ValidateOTP();
        });

        BtnChangePasswordConfirm.onClick.AddListener(delegate ()
        {

        });

        /* Clear New Password */
        BtnClearNewPassword.onClick.AddListener(delegate ()
        {
            TxtNewPassword.text = string.Empty;
            OnValueChangeInputField(TxtNewPassword, TxtHintNewPassword, BtnClearNewPassword.gameObject, false, false);
        });

        /* Clear Bound Email */
        BtnClearBoundEmail.onClick.AddListener(delegate ()
        {
            TxtBoundEmail.text = string.Empty;
            BtnClearBoundEmail.gameObject.SetActive(false);
            IsValidEmail = false;
            TxtVerificationCode.text = string.Empty;
        });

        // Only shows the clear button. Hiding it is left to the clear button's own handler.
        TxtBoundEmail.onValueChange.AddListener(delegate (string a)
        {
            if (!string.IsNullOrEmpty(TxtBoundEmail.text))
            {
                BtnClearBoundEmail.gameObject.SetActive(true);
            }
        });


        BtnShowNewPassword.onClick.AddListener(delegate ()
        {
            EnableNewPassword();
        });

        BtnCloseForgotPanel.onClick.AddListener(delegate ()
        {
            HideForgotPanel();
        });

        BtnCloseChangePasswordPanel.onClick.AddListener(delegate ()
        {
            HideChangePasswordPanel();
        });

        BtnChangePasswordConfirm.onClick.AddListener(delegate ()
        {
            OnClickConfirmToChangePassword();
        });
    }

    /// <summary>
    /// Called only from the getappupdate reply. When RememberLogin is 1 it rebuilds a login request
    /// from the saved profile. Otherwise it does nothing and the login screen stays up.
    /// </summary>
    public void OnValidateApk()
    {
        int rememberLogin = PlayerPrefs.GetInt("RememberLogin");
        // Reset so a remembered login never starts the Facebook picture upload.
        IsLoginWithFacebook = false;
        if (rememberLogin == 1)
        {
            //Auto Login 
            GameDialogController.instance.ShowLoadingDialog(null);
            // Only the identity fields are copied into a fresh model. Fields such as the login
            // message are left at their defaults.
            ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
            ModelGeneric.UserProfileModel mCopyUserProfileModel = Preference.GetUserProfile();
            mUserProfileModel.IsGuest = mCopyUserProfileModel.IsGuest;
            mUserProfileModel.UserName = mCopyUserProfileModel.UserName;

            // Guest and Facebook profiles log in without a password, so only other profile types
            // send the stored one.
            if (!mCopyUserProfileModel.IsGuest && mCopyUserProfileModel.RegistrationType != "Facebook")
            {
                mUserProfileModel.Password = mCopyUserProfileModel.Password;
            }

            mUserProfileModel.RegistrationType = mCopyUserProfileModel.RegistrationType;
            // Device fields are read fresh from this device, not from the saved profile.
            mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
            mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
            mUserProfileModel.DeviceType = Application.platform.ToString();

            WebRPC_GameRegisterOrLogin(mUserProfileModel);
        }
    }

    #region FORGOT PASSWORD
    /// <summary>
    /// Resets the panel to its first step. Stopping the countdown matters because the button label
    /// and interactable state set below would otherwise be overwritten on its next tick.
    /// </summary>
    void ShowForgotPanel()
    {
        TxtVerificationCode.text = string.Empty;
        TxtBoundEmail.text = string.Empty;
        IsValidEmail = false;

        if (coroutineValidateTimer != null)
        {
            StopCoroutine(coroutineValidateTimer);
        }
        ForgotPasswordPanel.SetActive(true);
        TxtHintVerificationCode.gameObject.SetActive(false);
        TxtHintBoundEmail.gameObject.SetActive(false);

        BtnGetVerificationCode.interactable = true;
        BtnGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Get a verification code").Colored(ErrorColor.lightgreen);
    }

    /// <summary>
    /// Leaves the countdown coroutine running. It keeps updating the hidden button until it
    /// finishes.
    /// </summary>
    void HideForgotPanel()
    {
        ForgotPasswordPanel.SetActive(false);
        TxtHintVerificationCode.gameObject.SetActive(false);
        TxtHintBoundEmail.gameObject.SetActive(false);

        BtnGetVerificationCode.interactable = true;
        BtnGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Get a verification code").Colored(ErrorColor.lightgreen);
    }

    void ShowChangePasswordPanel()
    {
        TxtNewPassword.text = string.Empty;
        ChangePasswordPanel.SetActive(true);
    }

    void HideChangePasswordPanel()
    {
        ChangePasswordPanel.SetActive(false);
    }

    /// <summary>
    /// Checks that the email is not empty after trimming and that EmailValidator accepts it, then
    /// requests a code. The text is sent as typed, untrimmed.
    /// </summary>
    void GetChangePasswordOTP()
    {
        if (string.IsNullOrEmpty(TxtBoundEmail.text.Trim()))
        {
            TxtHintBoundEmail.gameObject.SetActive(true);
            TxtHintBoundEmail.text = "Content cannot be empty".Colored(ErrorColor.red);
            return;
        }
        if (!EmailValidator.EmailIsValid(TxtBoundEmail.text))
        {
            TxtHintBoundEmail.gameObject.SetActive(true);
            TxtHintBoundEmail.text = "Please enter valid Email".Colored(ErrorColor.red);
            return;
        }

        TxtHintBoundEmail.gameObject.SetActive(false);

        var mData = new Dictionary<string, string>();
        mData.Add("EmailId", TxtBoundEmail.text);

        Debug.Log(string.Format("Request RPC:::GET_FORGOT_OTP_CODE:[{0}]::data", "getverificationcodepassword").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(mData));
        PhotonManager.Instance.WebRPC("getverificationcodepassword", mData);
    }

    /// <summary>
    /// Sends the _UserId from the code-request reply together with the typed code. The reply is
    /// handled in the validateotppassword branch.
    /// </summary>
    void ValidateOTP()
    {
        var mData = new Dictionary<string, string>();
        mData.Add("UserId", _UserId);
        mData.Add("VerificationCode", TxtVerificationCode.text);

        Debug.Log(string.Format("Request RPC:::VALIDATE_FORGOT_OTP:[{0}]::data", "validateotppassword").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(mData));
        PhotonManager.Instance.WebRPC("validateotppassword", mData);
    }

    /// <summary>
    /// Counts down one second per step. With 60, the label reads 60s, 59s and so on down to 1s,
    /// about a minute in all, then the button is restored. If TotalSeconds starts at 0 or less the
    /// loop is skipped, the button is restored at once and IsValidEmail is not touched.
    /// </summary>
    public IEnumerator StartValidateTime(int TotalSeconds)
    {
        while (TotalSeconds > 0)
        {
            // Setting this on each tick keeps Next usable even if the email was cleared partway
            // through the countdown.
            IsValidEmail = true;
            BtnGetVerificationCode.interactable = false;
            BtnGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Resend after {0}s", TotalSeconds).Colored(ErrorColor.gray);
            yield return new WaitForSeconds(1f);
            TotalSeconds -= 1;
        }

        // Always true once the loop ends, since the loop exits only when TotalSeconds is 0 or
        // less.
        if (TotalSeconds <= 0)
        {
            BtnGetVerificationCode.interactable = true;
            BtnGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Get a verification code").Colored(ErrorColor.lightgreen);
        }
    }

    /// <summary>
    /// The new password is checked with the password rules, 6 to 16 characters, adding the
    /// letter-and-digit rule only when IsRegistrationDialog is true. A trimmed copy is sent with
    /// the stored _UserId.
    /// </summary>
    void OnClickConfirmToChangePassword()
    {
        if (OnValidateInputBox(TxtNewPassword, TxtHintNewPassword, false, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.red, false, false))
        {
            var mData = new Dictionary<string, string>();
            mData.Add("UserId", _UserId);
            mData.Add("Password", TxtNewPassword.text.Trim());

            Debug.Log(string.Format("Request RPC:::CHANGE_PASSWORD_NEW:[{0}]::data", "changepasswordnew").Colored(Colors.darkblue));
            PhotonManager.Instance.WebRPC("changepasswordnew", mData);
        }
    }
    #endregion

    /// <summary>
    /// Detaches from PhotonManager so replies stop reaching this object, then drops the UI
    /// listeners added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        PhotonManager.Instance.Detach();
        BtnFb.onClick.RemoveAllListeners();
        BtnGoogle.onClick.RemoveAllListeners();
        BtnGuestLogin.onClick.RemoveAllListeners();
        BtnPrivacyPolicy.onClick.RemoveAllListeners();
        BtnRegisterLogin.onClick.RemoveAllListeners();
        BtnOnLogin.onClick.RemoveAllListeners();
        BtnOnRegister.onClick.RemoveAllListeners();
        BtnOpenRegisterPopup.onClick.RemoveAllListeners();
        BtnCloseLogin.onClick.RemoveAllListeners();
        BtnCloseRegister.onClick.RemoveAllListeners();
        ButtonLoginCancelInputUserName.onClick.RemoveAllListeners();
        ButtonLoginCancelInputPassword.onClick.RemoveAllListeners();
        ButtonRegisterCancelInputUserName.onClick.RemoveAllListeners();
        ButtonRegisterCancelInputPassword.onClick.RemoveAllListeners();
        ButtonShowPasswordLogin.onClick.RemoveAllListeners();
        ButtonShowPasswordRegister.onClick.RemoveAllListeners();
        ButtonPreviousLogin.onClick.RemoveAllListeners();
        BtnSwitchRegisterToLogin.onClick.RemoveAllListeners();
        UserNameRegister.onEndEdit.RemoveAllListeners();
        PasswordRegister.onEndEdit.RemoveAllListeners();
        UserNameRegister.onValueChange.RemoveAllListeners();
        PasswordRegister.onValueChange.RemoveAllListeners();
        UserNameLogin.onEndEdit.RemoveAllListeners();
        PasswordLogin.onEndEdit.RemoveAllListeners();
        UserNameLogin.onValueChange.RemoveAllListeners();
        PasswordLogin.onValueChange.RemoveAllListeners();
    }
    /// <summary>
    /// Runs after OnEnable. The final update check starts the chain that may auto-login.
    /// </summary>
    void Start()
    {
        BtnRegisterLogin.gameObject.transform.DOShakeScale(0.5f, 1, 10, 90);
        BtnGuestLogin.gameObject.transform.DOShakeScale(0.5f, 1, 10, 90);
        ButtonPreviousLogin.gameObject.SetActive(false);

        // Each saved entry holds a user name and picture URL, written by AddLoginItem and
        // DeleteLoginItem.
        string mPreviousLoginList = PlayerPrefs.GetString("LoginStoreList");

        List<ModelGeneric.LoginModel> mLoginList = JsonReader.Deserialize<List<ModelGeneric.LoginModel>>(mPreviousLoginList);
        // The drop-down button appears only when at least one saved login exists.
        if (mLoginList != null && mLoginList.Count > 0)
        {
            ButtonPreviousLogin.gameObject.SetActive(true);
            ButtonPreviousLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("arrow_down");
        }

        Debug.Log("Device Location ::::Altitude:::" + DeviceManager.Instance.GetAltitude());
        Debug.Log("Device Location ::::Latitude:::" + DeviceManager.Instance.GetLatitude());
        Debug.Log("Device Location ::::Longitude:::" + DeviceManager.Instance.GetLongitude());

        // Shows a loading dialog that stays up until the getappupdate reply hides it.
        ValidateIsAPkUpdated();
    }

    /// <summary>
    /// Toggles the drop-down. Opening rebuilds the list from PlayerPrefs each time. The flag flips
    /// even when the stored list is empty and nothing is shown.
    /// </summary>
    public void HandleLoginPanel()
    {
        if (isPreviousLoginListHidden)
        {
            ShowPreviousLoginList();
            isPreviousLoginListHidden = false;
        }
        else
        {
            ButtonPreviousLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("arrow_down");
            PanelPreviousLogin.SetActive(false);
            isPreviousLoginListHidden = true;
        }
    }

    /// <summary>
    /// CloseAllPopup runs first because it clears every field. The registration flag is set only
    /// after that.
    /// </summary>
    public void OpenRegisterPopup()
    {
        CloseAllPopup();
        IsRegistrationDialog = true;
        RegisterPopup.SetActive(true);
    }

    /// <summary>
    /// The flag and the button sprite stay in step: show_password while the text is visible,
    /// hide_password while it is masked.
    /// </summary>
    void EnablePasswordLogin()
    {
        if (!flagEnablePasswordLogin)
        {
            flagEnablePasswordLogin = true;
            ShowPassword(PasswordLogin);
            ButtonShowPasswordLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("show_password");
        }
        else
        {
            flagEnablePasswordLogin = false;
            HidePassword(PasswordLogin);
            ButtonShowPasswordLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("hide_password");
        }
    }
    void EnablePasswordRegister()
    {
        if (!flagEnablePasswordRegister)
        {
            flagEnablePasswordRegister = true;
            ShowPassword(PasswordRegister);
            ButtonShowPasswordRegister.GetComponent<Image>().sprite = Resources.Load<Sprite>("show_password");
        }
        else
        {
            flagEnablePasswordRegister = false;
            HidePassword(PasswordRegister);
            ButtonShowPasswordRegister.GetComponent<Image>().sprite = Resources.Load<Sprite>("hide_password");
        }
    }
    void EnableNewPassword()
    {
        if (!flagEnablePasswordNew)
        {
            flagEnablePasswordNew = true;
            ShowPassword(TxtNewPassword);
            BtnShowNewPassword.GetComponent<Image>().sprite = Resources.Load<Sprite>("show_password");
        }
        else
        {
            flagEnablePasswordNew = false;
            HidePassword(TxtNewPassword);
            BtnShowNewPassword.GetComponent<Image>().sprite = Resources.Load<Sprite>("hide_password");
        }
    }
    public void OpenLoginPopup()
    {
        CloseAllPopup();
        LoginPopup.SetActive(true);
    }

    /// <summary>
    /// Masks both password fields and wipes every input. The show/hide flags and sprites are not
    /// reset here.
    /// </summary>
    public void CloseAllPopup()
    {
        LoginPopup.SetActive(false);
        PanelPreviousLogin.SetActive(false);
        isPreviousLoginListHidden = true;
        RegisterPopup.SetActive(false);

        PasswordLogin.contentType = InputField.ContentType.Password;
        PasswordLogin.ForceLabelUpdate();

        PasswordRegister.contentType = InputField.ContentType.Password;
        PasswordRegister.ForceLabelUpdate();

        ClearInputName();

        PasswordLogin.text = string.Empty;
    }

    /// <summary>
    /// ForceLabelUpdate redraws the field at once, so the new content type takes effect without
    /// further typing.
    /// </summary>
    void ShowPassword(InputField password)
    {
        password.contentType = InputField.ContentType.Standard;
        password.ForceLabelUpdate();
    }
    void HidePassword(InputField password)
    {
        password.contentType = InputField.ContentType.Password;
        password.ForceLabelUpdate();
    }
    /// <summary>
    /// Opens the privacy policy page in the system browser.
    /// </summary>
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://rftpadmin.example/PrivacyPolicy");
    }

    /// <summary>
    /// Guest requests carry the fixed name "Guest". Apart from that, the device id, token and
    /// platform are the only values that differ between devices.
    /// </summary>
    public void GuestLogin()
    {
        GameDialogController.instance.ShowLoadingDialog(null);
        Debug.Log("--------------------LOGIN WITH GUEST-----------------------");
        ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
        mUserProfileModel.IsGuest = true;
        mUserProfileModel.UserName = "Guest";
        mUserProfileModel.NickName = "Guest";
        mUserProfileModel.RegistrationType = "Guest";
        mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
        mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
        mUserProfileModel.DeviceType = Application.platform.ToString();
        WebRPC_GameRegisterOrLogin(mUserProfileModel);
    }

    /// <summary>
    /// Runs the user-name check and then the password check. Because of &amp;&amp;, a failed
    /// user-name check skips the password check and its error. For example, the user name "abc"
    /// fails the 4-to-30 length rule and nothing is sent.
    /// </summary>
    public void OnLogin()
    {
        if (OnValidateInputBox(UserNameLogin, ErrorLoginName, false, "User name requires 4 to 30 English letter or number characters.", ErrorColor.red, false, true)
            && OnValidateInputBox(PasswordLogin, ErrorLoginPassword, false, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.red, false, false))
        {
            GameDialogController.instance.ShowLoadingDialog(null);
            ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
            mUserProfileModel.IsGuest = false;
            mUserProfileModel.UserName = UserNameLogin.text;
            mUserProfileModel.Password = PasswordLogin.text;
            mUserProfileModel.RegistrationType = "Login";

            mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
            mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
            mUserProfileModel.DeviceType = Application.platform.ToString();

            WebRPC_GameRegisterOrLogin(mUserProfileModel);
        }
    }

    /// <summary>
    /// Empties all four fields and hides their errors. The value-change calls then hide the clear
    /// buttons, since every field is now empty.
    /// </summary>
    void ClearInputName()
    {
        UserNameLogin.text = string.Empty;
        PasswordLogin.text = string.Empty;
        UserNameRegister.text = string.Empty;
        PasswordRegister.text = string.Empty;

        ErrorLoginName.gameObject.SetActive(false);
        ErrorLoginPassword.gameObject.SetActive(false);
        ErrorRegisterName.gameObject.SetActive(false);
        ErrorRegisterPassword.gameObject.SetActive(false);

        OnValueChangeInputField(UserNameLogin, ErrorLoginName, ButtonLoginCancelInputUserName.gameObject, true, true);
        OnValueChangeInputField(PasswordLogin, ErrorLoginPassword, ButtonLoginCancelInputPassword.gameObject, true, true);
        OnValueChangeInputField(UserNameRegister, ErrorRegisterName, ButtonLoginCancelInputUserName.gameObject, true, true);
        OnValueChangeInputField(PasswordRegister, ErrorRegisterPassword, ButtonLoginCancelInputPassword.gameObject, true, true);
    }

    /// <summary>
    /// IsOnEnter is true, so this only shows a green hint when the field is empty and never reports
    /// the input as valid.
    /// </summary>
    public void OnClickUserNameInputField()
    {
        OnValidateInputBox(UserNameLogin, ErrorLoginName, true, "User name requires 4 to 30 English letter or number characters.", ErrorColor.green, false, true);
    }
    /// <summary>
    /// With IsOnEnter true the IsUserNameInput argument is never read, so passing true for a
    /// password changes nothing.
    /// </summary>
    public void OnClickPasswordInputField()
    {
        OnValidateInputBox(PasswordLogin, ErrorLoginPassword, true, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.green, false, true);
    }

    public void OnClickUserNameInputFieldRegister()
    {
        OnValidateInputBox(UserNameRegister, ErrorRegisterName, true, "User name requires 4 to 30 English letter or number characters.", ErrorColor.green, false, true);
    }
    public void OnClickPasswordInputFieldRegister()
    {
        OnValidateInputBox(PasswordRegister, ErrorRegisterPassword, true, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.green, false, true);
    }

    /// <summary>
    /// IsRegistration is true only for the register field. Only that field asks the server whether
    /// the name is taken, and only after the local length check passes.
    /// </summary>
    public void OnEndTextUserNameInputField(InputField userNameInput, Text errorText, bool IsRegistration = false)
    {
        if (OnValidateInputBox(userNameInput, errorText, false, "User name requires 4 to 30 English letter or number characters.", ErrorColor.red, false, true))
        {
            if (IsRegistration)
            {
                ModelGeneric.UserValidation mUserValidation = new ModelGeneric.UserValidation();
                mUserValidation.UserName = userNameInput.text;
                Debug.Log(string.Format("Request RPC:::NAME_VALIDATION:[{0}]::data", "nameValidation").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(mUserValidation));
                PhotonManager.Instance.WebRPC("nameValidation", mUserValidation);
            }
        }
    }

    public void OnEndTextPasswordInputField(InputField passwordInput, Text errorText)
    {
        OnValidateInputBox(passwordInput, errorText, false, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.red, false, false);
    }

    /// <summary>
    /// A non-empty code counts as invalid until the validatereferralcode reply arrives. An empty
    /// code is valid at once and hides the referral message.
    /// </summary>
    public void OnValidateReferral(string ReferralCode)
    {
        IsValidateReferral = false;
        if (!string.IsNullOrEmpty(ReferralCode))
        {
            var mReferralPostData = new Dictionary<string, string>();
            mReferralPostData.Add("ReferralCode", ReferralCode);

            Debug.Log(string.Format("Request RPC:::VALIDATE_REFERRAL:[{0}]::data", "validatereferralcode").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(mReferralPostData));
            PhotonManager.Instance.WebRPC("validatereferralcode", mReferralPostData);
        }
        else
        {
            ErrorReferraCode.gameObject.SetActive(false);
            IsValidateReferral = true;
        }
    }

    /// <summary>
    /// With text present it shows the clear button and hides the error. With an empty field it
    /// hides the button, and when IsDefault is false it also shows the green hint for a user name
    /// or a password.
    /// </summary>
    public void OnValueChangeInputField(InputField _inputField, Text _ErrorText, GameObject pButtonClearInput, bool IsUserName = true, bool IsDefault = true)
    {
        if (!string.IsNullOrEmpty(_inputField.text))
        {
            pButtonClearInput.SetActive(true);
            _ErrorText.gameObject.SetActive(false);
        }
        else
        {
            pButtonClearInput.SetActive(false);
            if (!IsDefault)
            {
                if (IsUserName)
                {
                    OnValidateInputBox(_inputField, _ErrorText, true, "User name requires 4 to 30 English letter or number characters.", ErrorColor.green, false, true);
                }
                else
                {
                    OnValidateInputBox(_inputField, _ErrorText, true, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.green, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when IsOnEnter is false, both references are set, the text is not empty
    /// and the length rule holds, plus the letter-and-digit rule for passwords while registering.
    /// Every failure writes Message in the given colour, prefixed with * except in the hint path.
    /// </summary>
    public bool OnValidateInputBox(InputField inputFieldName = null, Text txtErrorMessage = null, bool IsOnEnter = true, string Message = null, ErrorColor color = ErrorColor.green, bool IsDisableErrorText = false, bool IsUserNameInput = true)
    {
        bool IsValidate = false;
        // This early exit hides the label and reports the input as invalid whatever the text is.
        if (IsDisableErrorText)
        {
            txtErrorMessage.gameObject.SetActive(false);
            return false;
        }

        if (inputFieldName != null && txtErrorMessage != null)
        {
            // The hint path shows Message only for empty input and always returns false.
            if (IsOnEnter)
            {
                if (string.IsNullOrEmpty(inputFieldName.text))
                {
                    txtErrorMessage.gameObject.SetActive(true);
                    txtErrorMessage.text = Message.Colored(color);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(inputFieldName.text))
                {
                    txtErrorMessage.gameObject.SetActive(true);
                    txtErrorMessage.text = ("*" + Message).Colored(color);
                }
                else
                {
                    bool IsMatched = true;
                    if (IsUserNameInput)
                    {
                        // User Name Validate
                        if (inputFieldName.text.Length < 4 || inputFieldName.text.Length > 30)
                        {
                            txtErrorMessage.gameObject.SetActive(true);
                            txtErrorMessage.text = ("*" + Message).Colored(color);
                            IsMatched = false;
                        }
                    }
                    else
                    {
                        // Password Validate
                        if (inputFieldName.text.Length < 6 || inputFieldName.text.Length > 16)
                        {
                            txtErrorMessage.gameObject.SetActive(true);
                            txtErrorMessage.text = ("*" + Message).Colored(color);
                            IsMatched = false;
                        }
                        else
                        {
                            // Example: "abcdef" passes at login but fails while registering,
                            // because it has no digit. "abc123" passes both.
                            if (IsRegistrationDialog)
                            {
                                if (!inputFieldName.text.Any(char.IsLetter) || !inputFieldName.text.Any(char.IsDigit))
                                {
                                    txtErrorMessage.gameObject.SetActive(true);
                                    txtErrorMessage.text = ("*" + Message).Colored(color);
                                    IsMatched = false;
                                }
                            }
                        }
                    }
                    // if match
                    if (IsMatched)
                    {
                        txtErrorMessage.gameObject.SetActive(false);
                        IsValidate = true;
                    }
                }
            }
        }
        return IsValidate;
    }

    void ClearAllPanel()
    {
        PanelPreviousLogin.SetActive(false);
    }

    /// <summary>
    /// Unlike OpenLoginPopup, this swaps popups without CloseAllPopup, so the typed text stays in
    /// the fields.
    /// </summary>
    void SwitchRegisterToLogin()
    {
        IsRegistrationDialog = false;
        RegisterPopup.SetActive(false);
        LoginPopup.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the drop-down from PlayerPrefs and fills the user-name field with the first saved
    /// name. If nothing is saved, nothing changes.
    /// </summary>
    public void ShowPreviousLoginList()
    {
        Debug.Log("ShowPreviousLoginList............");
        string mPreviousLoginList = PlayerPrefs.GetString("LoginStoreList");
        List<ModelGeneric.LoginModel> mLoginList = JsonReader.Deserialize<List<ModelGeneric.LoginModel>>(mPreviousLoginList);
        if (mLoginList != null && mLoginList.Count > 0)
        {
            ButtonPreviousLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("arrow_up");
            PanelPreviousLogin.SetActive(true);
            UserNameLogin.text = mLoginList[0].UserName;
            // Destroy takes effect at the end of the frame, so the old items go while the new ones
            // are already added below.
            foreach (Transform child in ContainerPreviousLogin.transform)
                Destroy(child.gameObject);

            foreach (var loginModel in mLoginList)
            {
                GameObject mItem = Instantiate(PrefabLoginItem, ContainerPreviousLogin.transform, false);
                mItem.GetComponent<ViewLoginItem>().SetLoginData(loginModel);
                // Each item's listener captures its own loginModel, so clicking it puts that
                // entry's name into the field and closes the list.
                mItem.GetComponent<Button>().onClick.AddListener(delegate
                {
                    PanelPreviousLogin.SetActive(false);
                    isPreviousLoginListHidden = true;
                    UserNameLogin.text = loginModel.UserName;
                    ButtonPreviousLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("arrow_down");
                });
            }
        }
    }

    /// <summary>
    /// Submits registration once the name and password pass locally, the server has not reported
    /// the name as taken, and the referral is accepted. A pending referral check blocks submission
    /// with no retry. A name check that comes back free does resubmit through IsClickOnRegister.
    /// </summary>
    public void OnRegister()
    {
        if (string.IsNullOrEmpty(ReferralCode.text))
        {
            ErrorReferraCode.gameObject.SetActive(false);
            IsValidateReferral = true;
        }

        // Marks the click so a nameValidation reply that says the name is free can call this
        // method again.
        IsClickOnRegister = true;

        if (OnValidateInputBox(UserNameRegister, ErrorRegisterName, false, "User name requires 4 to 30 English letter or number characters.", ErrorColor.red, false, true)
           && OnValidateInputBox(PasswordRegister, ErrorRegisterPassword, false, "The password must contain both digits and letters with 6-16 characters.", ErrorColor.red, false, false)
           && IsValidateName && IsValidateReferral)
        {
            // Cleared before sending, so a late name-check reply cannot trigger a second
            // registration.
            IsClickOnRegister = false;
            GameDialogController.instance.ShowLoadingDialog(null);
            ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
            mUserProfileModel.IsGuest = false;
            mUserProfileModel.UserName = UserNameRegister.text;
            mUserProfileModel.Password = PasswordRegister.text;
            mUserProfileModel.RegistrationType = "UserId";
            mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
            mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
            mUserProfileModel.DeviceType = Application.platform.ToString();
            mUserProfileModel.ReferralCode = ReferralCode.text.Trim();
            WebRPC_GameRegisterOrLogin(mUserProfileModel);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// SocialLogin calls the first delegate with the Facebook profile. The user name sent is first
    /// name, a space, then last name, for example "Ann Lee".
    /// </summary>
    public void FbLogin()
    {
        SocialLogin.Instance.FacebookLogin(delegate (ModelSocialProfile.FbUserProfile Response)
        {
            GameDialogController.instance.ShowLoadingDialog(null);
            Debug.Log("--------------------LOGIN WITH FACEBOOK--------------------");
            ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
            mUserProfileModel.IsGuest = false;
            mUserProfileModel.RegistrationType = "Facebook";
            mUserProfileModel.FacebookId = Response.UserId;
            mUserProfileModel.GmailId = null;
            mUserProfileModel.UserName = Response.FName + " " + Response.LName;
            mUserProfileModel.Pic = Response.Pic;
            mUserProfileModel.Email = Response.Email;

            mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
            mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
            mUserProfileModel.DeviceType = Application.platform.ToString();
            // Tells the createuserprofile reply handler to download and upload this account's
            // picture.
            IsLoginWithFacebook = true;
            WebRPC_GameRegisterOrLogin(mUserProfileModel);
        },
        delegate (ModelSocialProfile.FbUserProfile Response)
        {

        });
    }

    /// <summary>
    /// A false status only logs. No loading dialog was shown, so none has to be hidden.
    /// </summary>
    public void GoogleLogin()
    {
        SGoogleLogin.login((User user) =>
        {
            if (user.status)
            {
                Debug.Log("Google Login Success::::" + user.toJson());
                GameDialogController.instance.ShowLoadingDialog(null);
                Debug.Log("--------------------LOGIN WITH Google--------------------");
                ModelGeneric.UserProfileModel mUserProfileModel = new ModelGeneric.UserProfileModel();
                mUserProfileModel.IsGuest = false;
                mUserProfileModel.RegistrationType = "Gmail";
                mUserProfileModel.FacebookId = null;
                mUserProfileModel.GmailId = user.id;
                mUserProfileModel.UserName = user.displayName;
                mUserProfileModel.Pic = user.photoUrl;
                mUserProfileModel.Email = user.email;

                mUserProfileModel.DeviceId = SystemInfo.deviceUniqueIdentifier;
                mUserProfileModel.DeviceToken = Preference.GetDeviceToken();
                mUserProfileModel.DeviceType = Application.platform.ToString();
                IsLoginWithFacebook = false;
                WebRPC_GameRegisterOrLogin(mUserProfileModel);
            }
            else
            {
                Debug.Log("Login Failed!");
            }
        });
    }

    /// <summary>
    /// Every login path ends here, including auto-login. The payload carries its own MethodName,
    /// and the reply is handled in the createuserprofile branch.
    /// </summary>
    public void WebRPC_GameRegisterOrLogin(ModelGeneric.UserProfileModel userprofiledata)
    {
        userprofiledata.MethodName = "createuserprofile";
        Debug.Log(string.Format("Request RPC:::CREATE_PROFILE:[{0}]::data", "createuserprofile").Colored(Colors.darkblue));
        PhotonManager.Instance.WebRPC("createuserprofile", userprofiledata);
    }

    /// <summary>
    /// Sends a null payload. The loading dialog shown here is hidden in the getappupdate branch
    /// whatever the reply holds.
    /// </summary>
    public void ValidateIsAPkUpdated()
    {
        GameDialogController.instance.ShowLoadingDialog(null);
        Debug.Log(string.Format("Request RPC:::GET_APPUPDATE_DETAIL:[{0}]::data", "getappupdate").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(null));
        PhotonManager.Instance.WebRPC("getappupdate", null);
    }

    /// <summary>
    /// LoadSceneAsync uses the default single mode, so the lobby replaces this scene.
    /// </summary>
    public void GameLoginSuccess()
    {
        Debug.Log(("Login Successfully Init Profile").Colored(Colors.green));
        SceneManager.LoadSceneAsync(Constant.SCENE_LOBBY);
    }

    /// <summary>
    /// The user-name label shows Message when the name is invalid. The password label shows it only
    /// when the name is valid and the password is not. When both are valid, nothing is shown here
    /// and the caller opens an error dialog.
    /// </summary>
    public void GameLoginFail(bool IsValidUserName, bool IsValidPassword, string Message)
    {
        Debug.Log(("Login Fail:::").Colored(Colors.red) + Message);
        Text mErrorName = IsRegistrationDialog ? ErrorRegisterName : ErrorLoginName;
        Text mErrorPassword = IsRegistrationDialog ? ErrorRegisterPassword : ErrorLoginPassword;
        if (!IsValidUserName)
        {
            mErrorName.gameObject.SetActive(true);
            mErrorName.text = ("*" + Message).Colored(ErrorColor.red);
        }
        if (!IsValidPassword && IsValidUserName)
        {
            mErrorPassword.gameObject.SetActive(true);
            mErrorPassword.text = ("*" + Message).Colored(ErrorColor.red);
        }
    }

    public void OnPhotonEventResponce(byte eventcode, object content, int senderid)
    {
        Debug.Log("Photon Event Code :" + eventcode + " Data :" + content + " Sender :" + senderid);
    }

    /// <summary>
    /// Appends to PreviousLoginList and writes the whole list back under LoginStoreList, replacing
    /// what was stored.
    /// </summary>
    public void AddLoginItem(ModelGeneric.LoginModel loginModel)
    {
        PreviousLoginList.Add(loginModel);
        string loginObject = JsonWriter.Serialize(PreviousLoginList);
        PlayerPrefs.SetString("LoginStoreList", loginObject);
    }

    /// <summary>
    /// Removes matching items from the drop-down and from the stored list. The list is then read
    /// back, and if it is now empty the drop-down and its button are hidden.
    /// </summary>
    public void DeleteLoginItem(string userName)
    {
        string mPreviousLoginList = PlayerPrefs.GetString("LoginStoreList");
        List<ModelGeneric.LoginModel> mLoginList = JsonReader.Deserialize<List<ModelGeneric.LoginModel>>(mPreviousLoginList);
        foreach (Transform child in ContainerPreviousLogin.transform)
        {
            // Matches on the text of the item's third child, which is expected to be the user name
            // set by ViewLoginItem.
            if (child.GetChild(2).GetComponent<Text>().text == userName)
            {
                Destroy(child.gameObject);
            }
        }

        if (mLoginList != null)
        {
            mLoginList.RemoveAll(x => x.UserName == userName);
            string loginObject = JsonWriter.Serialize(mLoginList);
            PlayerPrefs.SetString("LoginStoreList", loginObject);
        }

        string mGetUpdatedPreviousLoginList = PlayerPrefs.GetString("LoginStoreList");
        List<ModelGeneric.LoginModel> mGetUpdatedLoginlist = JsonReader.Deserialize<List<ModelGeneric.LoginModel>>(mGetUpdatedPreviousLoginList);
        if (mGetUpdatedLoginlist != null && mGetUpdatedLoginlist.Count <= 0)
        {
            PanelPreviousLogin.SetActive(false);
            ButtonPreviousLogin.gameObject.SetActive(false);
            ButtonPreviousLogin.GetComponent<Image>().sprite = Resources.Load<Sprite>("arrow_down");
        }
    }

    #region Photon Response

    /// <summary>
    /// The first reply parameter is read as a JSON string. The branches test in order whether it
    /// contains each RPC name, and the first match wins.
    /// </summary>
    public void OnWebRpcResponse(OperationResponse response)
    {
        if (response != null)
        {
            var data = (string)response.Parameters[0];
            if (data.Contains("createuserprofile"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.CREATE_PROFILE:::[{0}]:::data" + "\n", "createuserprofile")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.UserProfileModel> mUserModel = JsonReader.Deserialize<List<ModelGeneric.UserProfileModel>>(data);
                // An empty result list means no usable answer. The branch at the end of this block
                // then treats it as a server failure.
                if (mUserModel.Count > 0)
                {
                    if (mUserModel[0].IsLoggedIn)
                    {
                        // Saving the profile with RememberLogin 1 is what lets OnValidateApk log
                        // in automatically next launch.
                        Preference.SetUserProfile(mUserModel[0]);
                        PlayerPrefs.SetInt("RememberLogin", 1);

                        // Only user-name/password logins are added to the drop-down list, and a
                        // name already in the stored list is skipped.
                        if (mUserModel[0].RegistrationType == "Login" && !mUserModel[0].IsGuest)
                        {
                            ModelGeneric.LoginModel mLoggedIn = new ModelGeneric.LoginModel();
                            mLoggedIn.PicUrl = mUserModel[0].Pic;
                            mLoggedIn.UserName = mUserModel[0].UserName;

                            string mPreviousLoginListCheck = PlayerPrefs.GetString("LoginStoreList");

                            List<ModelGeneric.LoginModel> mLoginCheck = JsonReader.Deserialize<List<ModelGeneric.LoginModel>>(mPreviousLoginListCheck);
                            if (mLoginCheck != null)
                            {
                                bool IsAccountExists = mLoginCheck.Any(x => x.UserName == mLoggedIn.UserName);
                                if (!IsAccountExists)
                                {
                                    // Loads the stored entries into memory first, because
                                    // AddLoginItem overwrites the stored list with the in-memory
                                    // one.
                                    PreviousLoginList.AddRange(mLoginCheck);
                                    AddLoginItem(mLoggedIn);
                                }
                            }
                            else
                            {
                                AddLoginItem(mLoggedIn);
                            }
                        }

                        if (IsLoginWithFacebook)
                        {
                            Debug.Log("Constant.LOGIN_TYPE_FACEBOOK:::::::::::Download Image:".Colored(Colors.red));
                            // The upload coroutine is started before the lobby scene begins
                            // loading.
                            StartCoroutine(DownloadFBImage(mUserModel[0].Pic, mUserModel[0].UserId.ToString()));
                        }
                        GameLoginSuccess();
                    }
                    else
                    {
                        GameDialogController.instance.HideLoadingDialog();
                        // A failed auto-login turns auto-login off and shows the server message in
                        // a dialog. A failed manual attempt shows inline errors instead.
                        if (PlayerPrefs.GetInt("RememberLogin") == 1)
                        {
                            PlayerPrefs.SetInt("RememberLogin", 0);
                            GameDialogController.instance.ShowErrorDialog(mUserModel[0].LoginMessage);
                        }
                        else
                        {
                            GameLoginFail(mUserModel[0].IsValidUserName, mUserModel[0].IsValidPassword, mUserModel[0].LoginMessage);
                            // When the server says both name and password are valid but still
                            // refuses the login, the reason is shown in a dialog.
                            if (mUserModel[0].IsValidUserName && mUserModel[0].IsValidPassword)
                            {
                                GameDialogController.instance.ShowErrorDialog(mUserModel[0].LoginMessage);
                            }
                        }
                    }
                }
                else
                {
                    GameDialogController.instance.HideLoadingDialog();
                    // Turning RememberLogin off means the next launch does not retry automatic
                    // login.
                    PlayerPrefs.SetInt("RememberLogin", 0);
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }
            else if (data.Contains("nameValidation"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.NAME_VALIDATION:::[{0}]:::data" + "\n", "nameValidation")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.ValidationResult> mUserValidationModel = JsonReader.Deserialize<List<ModelGeneric.ValidationResult>>(data);
                // The Result string is parsed as an integer. 1 means the name is taken, and any
                // other number counts as free.
                int mValidationResult = int.Parse(mUserValidationModel[0].Result);
                if (mValidationResult == 1)
                {
                    ErrorRegisterName.gameObject.SetActive(true);
                    ErrorRegisterName.text = ("*" + "User name is taken.").Colored(ErrorColor.red);
                    IsValidateName = false;
                }
                else
                {
                    IsValidateName = true;
                    // A register click that was waiting on this check is resumed here.
                    if (IsClickOnRegister)
                    {
                        IsClickOnRegister = false;
                        OnRegister();
                    }
                }
            }
            else if (data.Contains("validatereferralcode"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.VALIDATE_REFERRAL:::[{0}]:::data" + "\n", "validatereferralcode")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.ReferralModel> mReferralContent = JsonReader.Deserialize<List<ModelGeneric.ReferralModel>>(data);
                if (mReferralContent.Count > 0)
                {
                    // The message is shown either way, green when the code is accepted and red
                    // when it is not.
                    if (mReferralContent[0].IsValid)
                    {
                        IsValidateReferral = true;
                        ErrorReferraCode.gameObject.SetActive(true);
                        ErrorReferraCode.text = mReferralContent[0].Message.Colored(ErrorColor.green);
                    }
                    else
                    {
                        IsValidateReferral = false;
                        ErrorReferraCode.gameObject.SetActive(true);
                        ErrorReferraCode.text = mReferralContent[0].Message.Colored(ErrorColor.red);
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }

            else if (data.Contains("getverificationcodepassword"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.GET_FORGOT_OTP_CODE:::[{0}]:::data" + "\n", "getverificationcodepassword")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.GetOtpModel> mOtpModel = JsonReader.Deserialize<List<ModelGeneric.GetOtpModel>>(data);
                if (mOtpModel.Count > 0)
                {
                    if (mOtpModel[0].IsStatus)
                    {
                        // Keeps the user id for the next steps and starts the 60-second resend
                        // countdown. Each tick of that countdown sets IsValidEmail, which unlocks
                        // Next.
                        _UserId = mOtpModel[0].UserId;
                        TxtHintVerificationCode.gameObject.SetActive(true);
                        TxtHintVerificationCode.text = "Verification code sent".Colored(ErrorColor.green);
                        coroutineValidateTimer = StartCoroutine(StartValidateTime(60));
                    }
                    else
                    {
                        TxtHintBoundEmail.gameObject.SetActive(true);
                        TxtHintBoundEmail.text = mOtpModel[0].Msg.Colored(ErrorColor.red);
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }

            else if (data.Contains("validateotppassword"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.VALIDATE_FORGOT_OTP:::[{0}]:::data" + "\n", "validateotppassword")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.GetOtpModel> mValidateOtpModel = JsonReader.Deserialize<List<ModelGeneric.GetOtpModel>>(data);
                if (mValidateOtpModel.Count > 0)
                {
                    if (mValidateOtpModel[0].IsStatus)
                    {
                        // On success the forgot panel closes and the new-password panel opens.
                        _UserId = mValidateOtpModel[0].UserId;
                        HideForgotPanel();
                        ShowChangePasswordPanel();
                    }
                    else
                    {
                        TxtHintVerificationCode.gameObject.SetActive(true);
                        TxtHintVerificationCode.text = mValidateOtpModel[0].Msg.Colored(ErrorColor.red);
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }

            else if (data.Contains("changepasswordnew"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.CHANGE_PASSWORD_NEW:::[{0}]:::data" + "\n", "changepasswordnew")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.GetOtpModel> mGetOtpModel = JsonReader.Deserialize<List<ModelGeneric.GetOtpModel>>(data);
                if (mGetOtpModel.Count > 0)
                {
                    // The server message is shown whatever the outcome. Only success closes the
                    // panel and returns to the login popup.
                    MessageToast.instance.ShowMessage(mGetOtpModel[0].Msg);
                    if (mGetOtpModel[0].IsStatus)
                    {
                        HideChangePasswordPanel();
                        OpenLoginPopup();
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }

            else if (data.Contains("getappupdate"))
            {
                Debug.Log((GetType().Name + string.Format(" Responce WebRpc::WebRpc.GET_APPUPDATE_DETAIL:::[{0}]:::data" + "\n", "getappupdate")).Colored(Colors.green) + (string.IsNullOrEmpty(data) ? "Server Responce as Null Data!".Colored(Colors.red) : data));

                List<ModelGeneric.AppUpdateModel> mAppUpdate = JsonReader.Deserialize<List<ModelGeneric.AppUpdateModel>>(data);
                // The loading dialog from ValidateIsAPkUpdated is hidden before the reply is
                // inspected.
                GameDialogController.instance.HideLoadingDialog();
                if (mAppUpdate.Count > 0)
                {
                    // The Android version is the default. iOS players compare against IosVersion
                    // instead. System.Version compares numerically, part by part, and an omitted
                    // part counts as lower: "1.2.0" is newer than "1.2", and "1.10" is newer than
                    // "1.9".
                    System.Version AvailableVersion = new System.Version(mAppUpdate[0].AndroidVersion); ;
                    if (Application.platform.ToString() == "Android")
                    {
                        AvailableVersion = new System.Version(mAppUpdate[0].AndroidVersion);
                    }
                    else if (Application.platform.ToString() == "IPhonePlayer")
                    {
                        AvailableVersion = new System.Version(mAppUpdate[0].IosVersion);
                    }

                    if (AvailableVersion > new System.Version(Application.version))
                    {

                        // The first callback continues to OnValidateApk. The second opens the
                        // store page, and when the update is forced it first runs the update check
                        // again, so the dialog comes back.
                        UpdateDialog.InitDialog(mAppUpdate[0].Msg, mAppUpdate[0].IsForceFully, delegate ()
                        {
                            OnValidateApk();
                        }, delegate ()
                        {
                            if (mAppUpdate[0].IsForceFully)
                            {
                                ValidateIsAPkUpdated();
                            }
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordemex.royalteenpatti");
                        });
                    }
                    else
                    {
                        // No newer version, so go straight to the auto-login check.
                        OnValidateApk();
                    }
                }
                else
                {
                    MessageToast.instance.ShowMessage("Server not responding! please try later");
                }
            }
        }
    }

    /// <summary>
    /// Downloads the image at url and stores the resulting texture on GameDialogController.
    /// </summary>
    IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        GameDialogController.instance.FacebookImage = www.texture;
    }

    /// <summary>
    /// After a successful download, encodes the image as JPEG at quality 50 and then Base64. It
    /// then sends the result through GameDialogController.UpdateProfilePic with an empty ClubId,
    /// and the reply handler only logs the returned picture URL.
    /// </summary>
    public IEnumerator DownloadFBImage(string URL, string UserId)
    {
        // The check for a null or empty URL means no request is made when the profile has no
        // picture.
        if (!string.IsNullOrEmpty(URL) && URL != string.Empty)
        {
            WWW www = new WWW(URL);
            yield return www;

            if (www.error == null)
            {
                if (www.texture != null)
                {
                    Debug.Log(("Constant.LOGIN_TYPE_FACEBOOK:::::::::::Update Image Using API:::::USERID:" + UserId).Colored(Colors.red));
                    string _ImgPath = System.Convert.ToBase64String(www.texture.EncodeToJPG(50));
                    ModelGeneric.UpdateInfoModel mUpdateInfoModel = new ModelGeneric.UpdateInfoModel
                    {
                        ClubId = string.Empty,
                        UserId = UserId,
                        IsUpdateProfilePic = true,
                        ImagePath = _ImgPath
                    };

                    GameDialogController.instance.UpdateProfilePic(delegate (string JsonResponce)
                    {
                        ModelGeneric.ModelModifyProfilePicResponse mResult = JsonReader.Deserialize<ModelGeneric.ModelModifyProfilePicResponse>(JsonResponce);
                        Debug.Log("UpdateProfilePic::::::::\n".Colored(Colors.green) + mResult.picUrl);
                    }, delegate (string a)
                    {
                    }, mUpdateInfoModel);
                    yield break;
                }
                else
                {
                    Debug.Log("WWW ERROR " + www.error.Colored(Colors.red));
                }
            }
            else
            {
                Debug.Log("Given Image Path Is Null".Colored(Colors.red));
            }
        }
    }

    #endregion

    /// <summary>
    /// Reaching the master server clears any error dialog still on screen.
    /// </summary>
    public void ConnectedToMaster()
    {
        GameDialogController.instance.HideErrorDialog();
        Debug.Log(GetType().Name + ":::ConnectedToMaster()".Colored(Colors.green));
    }

    public void ConnectedToPhoton()
    {
        Debug.Log(GetType().Name + ":::ConnectedToPhoton()".Colored(Colors.green));
    }

    /// <summary>
    /// Losing the connection shows the internet-status dialog.
    /// </summary>
    public void DisconnectedFromPhoton()
    {
        Debug.Log(GetType().Name + ":::DisconnectedFromPhoton()".Colored(Colors.red));
        GameDialogController.instance.ShowInternetStatusDialog("Disconnected from server!");
    }

    public void ConnectionFailed(string Reason)
    {
        Debug.Log(GetType().Name + ":::ConnectionFailed()".Colored(Colors.red) + "\n" + Reason);
    }

    /// <summary>
    /// The room callbacks below must exist for IPhotonCallbacks. This screen takes no action on
    /// them.
    /// </summary>
    public void PlayerConnected(PhotonPlayer Player)
    {
    }

    public void PlayerActivityChanged(PhotonPlayer Player)
    {
    }

    public void RoomJoined()
    {
    }

    public void RoomCreated()
    {
    }

    public void RandomRoomJoinFailed()
    {
    }

    public void RoomJoinFailed()
    {
    }

    public void RoomLeft()
    {

    }
}
