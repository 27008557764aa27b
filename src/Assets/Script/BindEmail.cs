/*
 * Runs the email-binding panel. On enable it picks a bound or unbound layout from the stored user
 * profile, attaches button listeners and subscribes to two ControllerLobby events. On disable it
 * removes all of them. The user first requests a code: GetVerificationCode checks the address
 * format and calls ControllerLobby.UserEmailValidate. BindEmailValidateResponse then either starts
 * a countdown that locks the resend button or shows the error. The user then submits the code
 * through bindAccount, and BindUserEmailResponse writes the bound email into both the Photon
 * "profile" property and Preference. SendEmailTimer is shared by the response handler and the two
 * buttons that stop it.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BindEmail : MonoBehaviour
{
    public Button ButtonBindNow;
    public Button ButtonConfirm;
    public Button ButtonCloseDialogEmailReminder;

    [Header("Bind EMail ")]
    [SerializeField] Text RegisteredEmail_text;
    [SerializeField] Text Title_text;
    [SerializeField] Text Notify_Text;
    [SerializeField] Text BoundBenifit_text;
    [SerializeField] GameObject UnBindButton;
    [SerializeField] GameObject UnBindPopUp;


    public GameObject DialogBindYourEmail;
    public GameObject DialogBindYourReminder;
    public Button ButtonBindEmail;
    public Button ButtonGetVerificationCode;
    public Button ButtonCloseDialogBindYourEmail;
    public InputField InputFieldEmail;
    public InputField InputFieldOTP;
    public Text TextUserEmailHint;
    public Text TextOTPHint;
    public GameObject DialogRegistrationSuccessful;
    [SerializeField] Text RegisteredEmail_Text;
    public Button ButtonCloseDialogRegistrationSuccessful;
    /// <summary>
    /// Holds the running resend countdown so that opening or closing the bind dialog can stop it.
    /// It is only assigned in BindEmailValidateResponse.
    /// </summary>
    private Coroutine SendEmailTimer;
    private string bindedEmail;

    /// <summary>
    /// Every runtime listener added here is removed in OnDisable, so handlers do not pile up when
    /// the panel is shown and hidden repeatedly.
    /// </summary>
    void OnEnable()
    {
        SetEmailComponent();
        ControllerLobby.instance.BindEmailValidateEvent += BindEmailValidateResponse;
        ControllerLobby.instance.BindEmailEvent += BindUserEmailResponse;

        ButtonCloseDialogRegistrationSuccessful.onClick.AddListener(() => {
            gameObject.SetActive(false);
            DialogRegistrationSuccessful.SetActive(false);
        });

        // Resets the bind dialog before showing it. The Bind button stays disabled until
        // OnChangeInOtp sees enough characters. Stopping a leftover countdown matters, because it
        // would otherwise keep rewriting the resend button label.
        ButtonBindNow.onClick.AddListener(() => {
            DialogBindYourReminder.SetActive(false);
            DialogBindYourEmail.SetActive(true);
            ButtonBindEmail.interactable = false;
            InputFieldEmail.text = string.Empty;
            InputFieldOTP.text = string.Empty;
            TextUserEmailHint.text = string.Empty;
            TextOTPHint.text = string.Empty;
            if (SendEmailTimer != null)
            {
                StopCoroutine(SendEmailTimer);
            }
            ButtonGetVerificationCode.interactable = true;
            ButtonGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Get a verification code").Colored(ErrorColor.lightgreen);
        });

        ButtonCloseDialogEmailReminder.onClick.AddListener(() => {
            gameObject.SetActive(false);
        });

        ButtonCloseDialogBindYourEmail.onClick.AddListener(() => {
            if (SendEmailTimer != null)
            {
                StopCoroutine(SendEmailTimer);
            }
            DialogBindYourEmail.SetActive(false);
            gameObject.SetActive(false);
        });

        ButtonBindEmail.onClick.AddListener(() => {
            bindAccount();
        });

        ButtonGetVerificationCode.onClick.AddListener(() => {
            GetVerificationCode();
        });

        // Any edit to the code field clears the red error left by a failed bind, so the user can
        // retry.
        InputFieldOTP.onValueChange.AddListener((_) => {
            TextOTPHint.text = string.Empty;
        });
    }

    /// <summary>
    /// Both branches show the reminder dialog and differ only in which controls are visible. A
    /// bound profile shows its stored email, Confirm and Unbind. An unbound profile shows Bind Now
    /// and the warning notice.
    /// </summary>
    private void SetEmailComponent()
    {
        if (Preference.GetUserProfile().isEmailBinded)  //user binded
        {
            DialogBindYourReminder.SetActive(true);
            RegisteredEmail_text.gameObject.SetActive(true);
            RegisteredEmail_text.text = Preference.GetUserProfile().Email;
            ButtonBindNow.gameObject.SetActive(false);
            ButtonConfirm.gameObject.SetActive(true);
            UnBindButton.gameObject.SetActive(true);
            Notify_Text.gameObject.SetActive(false);
            Title_text.text = "Bind Your Mailbox";
            BoundBenifit_text.gameObject.SetActive(true);
        }
        else     //user not binded
        {
            DialogBindYourReminder.SetActive(true);
            BoundBenifit_text.gameObject.SetActive(false);
            RegisteredEmail_text.gameObject.SetActive(false);
            ButtonBindNow.gameObject.SetActive(true);
            ButtonConfirm.gameObject.SetActive(false);
            UnBindButton.gameObject.SetActive(false);
            Notify_Text.gameObject.SetActive(true);
            Title_text.text = "Account Security Warning";
        }
    }

    /// <summary>
    /// Mirrors OnEnable by unsubscribing from ControllerLobby and clearing the listeners, so a
    /// hidden panel no longer reacts to lobby responses.
    /// </summary>
    void OnDisable()
    {
        ControllerLobby.instance.BindEmailValidateEvent -= BindEmailValidateResponse;
        ControllerLobby.instance.BindEmailEvent -= BindUserEmailResponse;
        ButtonCloseDialogRegistrationSuccessful.onClick.RemoveAllListeners();
        ButtonBindNow.onClick.RemoveAllListeners();
        ButtonCloseDialogEmailReminder.onClick.RemoveAllListeners();
        ButtonCloseDialogBindYourEmail.onClick.RemoveAllListeners();
        ButtonBindEmail.onClick.RemoveAllListeners();
        ButtonGetVerificationCode.onClick.RemoveAllListeners();
        InputFieldOTP.onValueChange.RemoveAllListeners();
    }

    /// <summary>
    /// ResendTime is the countdown length in seconds handed to StartTime. On failure the button is
    /// re-enabled, because GetVerificationCode disabled it before sending the request.
    /// </summary>
    void BindEmailValidateResponse(bool success, string Message,int ResendTime)
    {
        if (success)
        {
            TextUserEmailHint.text = Message.Colored(ErrorColor.lightgreen);
            ButtonGetVerificationCode.interactable = false;
            SendEmailTimer = StartCoroutine(StartTime(ResendTime));
        }
        else
        {
            TextUserEmailHint.text = Message.Colored(ErrorColor.red);
            ButtonGetVerificationCode.interactable = true;
        }
    }

    /// <summary>
    /// The label is updated before each one-second wait. For example, TotalSeconds 3 shows 3s, 2s
    /// and 1s, and after the third wait the count reaches 0 and the button is restored. A value of
    /// 0 or less skips the loop and re-enables the button at once.
    /// </summary>
    public IEnumerator StartTime(int TotalSeconds)
    {
        while (TotalSeconds > 0)
        {
            ButtonGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Resend after {0}s", TotalSeconds).Colored(ErrorColor.gray);
            yield return new WaitForSeconds(1f);
            TotalSeconds--;
        }
        if (TotalSeconds <= 0)
        {
            ButtonGetVerificationCode.interactable = true;
            ButtonGetVerificationCode.GetComponentInChildren<Text>().text = string.Format("Get a verification code").Colored(ErrorColor.lightgreen);
        }
    }


    /// <summary>
    /// The bindedEmail parameter shadows the field of the same name, hence the this. prefix. On
    /// failure only the red message under the code field changes, and the dialog stays open for
    /// another attempt.
    /// </summary>
    void BindUserEmailResponse(bool result, string bindedEmail,string Message)
    {
        Debug.Log("BindUserAccountResponse msg  : " + result);
        if (result)
        {
            RegisteredEmail_Text.text = bindedEmail;
            this.bindedEmail = bindedEmail;
            // Reads the profile JSON from the local Photon player, changes Email and
            // isEmailBinded, then writes it back. The hashtable holds only the "profile" key, so
            // SetCustomProperties replaces just that property. The same object is then stored in
            // Preference, so the next SetEmailComponent call shows the bound layout.
            string customProfileText = (string)PhotonNetwork.player.CustomProperties["profile"];
            ModelGeneric.UserProfileModel userProfileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(customProfileText);
            userProfileData.Email = bindedEmail;
            userProfileData.isEmailBinded = true;
            string profileJson = JsonUtility.ToJson(userProfileData);
            ExitGames.Client.Photon.Hashtable cp = new ExitGames.Client.Photon.Hashtable();
            cp.Add("profile", profileJson);
            PhotonNetwork.player.SetCustomProperties(cp);
            Preference.SetUserProfile(userProfileData);
            DialogBindYourEmail.SetActive(false);
            DialogRegistrationSuccessful.SetActive(true);
        }
        else
        {

            TextOTPHint.text = Message.Colored(ErrorColor.red);
        }
    }

    /// <summary>
    /// An empty code shows a required-field hint and sends nothing. Otherwise the entered code
    /// alone is passed to ControllerLobby.BindUserEmail, and the reply arrives through
    /// BindEmailEvent.
    /// </summary>
    public void bindAccount()
    {
        if (string.IsNullOrEmpty(InputFieldOTP.text))
        {
            TextOTPHint.text = string.Format("*Mndatory").Colored(ErrorColor.red);
            Debug.Log("InputFieldOTPInputFieldOTP empty");
        }
        else
        {
            TextOTPHint.color = Color.white;
            TextOTPHint.text = "Please check your verification code in your mailbox , \n it may be in the trashbox.";
            ControllerLobby.instance.BindUserEmail(InputFieldOTP.text);
        }
    }

    /// <summary>
    /// Enables Bind only when the code has at least 4 characters. For example, "123" keeps it
    /// disabled and "1234" enables it.
    /// </summary>
    public void OnChangeInOtp()
    {
        if (InputFieldOTP.text.Length > 3)
        {
            ButtonBindEmail.interactable = true;
        }
        else
        {
            ButtonBindEmail.interactable = false;
        }
    }

    /// <summary>
    /// The button is disabled before the request so repeated taps cannot send duplicate codes while
    /// waiting for BindEmailValidateResponse. An invalid address leaves the button enabled and only
    /// shows a red hint.
    /// </summary>
    public void GetVerificationCode()
    {
        if (EmailValidator.EmailIsValid(InputFieldEmail.text))
        {
            ButtonGetVerificationCode.interactable = false;
            TextUserEmailHint.color = Color.white;
            TextUserEmailHint.text = string.Empty;
            ControllerLobby.instance.UserEmailValidate(InputFieldEmail.text);
        }
        else
        {
            TextUserEmailHint.text = "Please enter valid Email".Colored(ErrorColor.red);
        }
    }
    public void OnClickConfirmToBindEMail()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the RememberLogin preference and loads the login scene asynchronously.
    /// </summary>
    public void OnClickConfirm()
    {
        PlayerPrefs.SetInt("RememberLogin", 0);
        SceneManager.LoadSceneAsync(Constant.SCENE_LOGIN);
    }

    /// <summary>
    /// Opens the UnbindEmail popup with the email stored in Preference, then hides this panel.
    /// </summary>
    public void OnClickUnbindMailBox()
    {
        UnBindPopUp.SetActive(true);
        UnBindPopUp.GetComponent<UnbindEmail>().SetData(Preference.GetUserProfile().Email);
        gameObject.SetActive(false);
    }
}
