/*
 * Keeps one set of shared dialogs alive across scene loads: a later copy destroys itself in Awake,
 * and the survivor is reached through the static instance. All dialogs start hidden. Each Show
 * method sets its texts and rewires its buttons through OnClickClose, so a click hides the dialog
 * and then runs the action from the latest call. It also prepares an Images folder under
 * persistent data and forwards picture uploads to the server through PhotonManager's WebRPC.
 */
using System;
using System.IO;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The dialogs every scene shares (loading, error, connection status), kept across scenes.</summary>
public class GameDialogController : MonoBehaviour
{
    public static GameDialogController instance;
    public static string FILE_PATH;

    public Canvas DialogCanvas;
    public GameObject LoadingDialog;
    public Text TxtLoading;
    public GameObject ErrorDialog;
    public Text TxtError;
    public Button BtnErrorOk;
    public GameObject ConfirmationDialog;
    public Text TxtConfirmationTitle, TxtConfirmationMessage;
    public Button BtnConfirmationYes, BtnConfirmationNo;
    public GameObject VerificationDialog;
    public InputField InputVerificationCode;
    public Button BtnVerificationOk, BtnVerificationCancel;
    public GameObject NotificationDialog;
    public Text TxtNotification;
    public Button BtnNotificationOk;
    public Texture2D FacebookImage;

    void Awake()
    {
        // A copy brought in by a reloaded scene leaves at once, before it can reset the shared
        // dialogs or the static fields.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // FILE_PATH ends in a separator so a file name can be appended directly; CreateDirectory
        // does nothing when the folder already exists.
        FILE_PATH = Path.Combine(Application.persistentDataPath, "Images") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(FILE_PATH);
        BtnErrorOk.onClick.AddListener(HideErrorDialog);
        LoadingDialog.SetActive(false);
        ErrorDialog.SetActive(false);
        ConfirmationDialog.SetActive(false);
        VerificationDialog.SetActive(false);
        NotificationDialog.SetActive(false);
    }

    public void SetDefaultCamera()
    {
        // Takes whichever camera is tagged main at the time of the call, so it has to be called
        // again once a new scene brings its own camera.
        DialogCanvas.worldCamera = Camera.main;
    }

    public void ShowLoadingDialog(string message)
    {
        TxtLoading.text = message;
        LoadingDialog.SetActive(true);
    }

    public void HideLoadingDialog()
    {
        LoadingDialog.SetActive(false);
    }

    public void ShowErrorDialog(string message)
    {
        TxtError.text = message;
        // The OK button is shown again because ShowInternetStatusDialog hides it.
        BtnErrorOk.gameObject.SetActive(true);
        ErrorDialog.SetActive(true);
    }

    public void HideErrorDialog()
    {
        ErrorDialog.SetActive(false);
    }

    /// <summary>The error dialog without its OK button: it stays until the connection is back.</summary>
    public void ShowInternetStatusDialog(string message)
    {
        ShowErrorDialog(message);
        BtnErrorOk.gameObject.SetActive(false);
    }

    public void ShowConfirmationDialog(Action onYes, Action onNo, string title, string message)
    {
        TxtConfirmationTitle.text = title;
        TxtConfirmationMessage.text = message;
        // Both buttons close the dialog, and the listeners from an earlier call are removed, so
        // its actions never run.
        OnClickClose(BtnConfirmationYes, ConfirmationDialog, onYes);
        OnClickClose(BtnConfirmationNo, ConfirmationDialog, onNo);
        ConfirmationDialog.SetActive(true);
    }

    /// <summary>Asks for a code; OK hands the typed code on.</summary>
    public void ShowVerificationDialog(Action<string> onCode)
    {
        InputVerificationCode.text = "";
        // The code is read and trimmed when OK is pressed; onCode is called without a null check.
        OnClickClose(BtnVerificationOk, VerificationDialog, delegate () { onCode(InputVerificationCode.text.Trim()); });
        OnClickClose(BtnVerificationCancel, VerificationDialog, null);
        VerificationDialog.SetActive(true);
    }

    /// <summary>Tells the player something; OK closes it and hands on the message.</summary>
    public void ShowNotificationDialog(Action<string> onClose, string message)
    {
        TxtNotification.text = message;
        // onClose is called without a null check and receives the message that was shown.
        OnClickClose(BtnNotificationOk, NotificationDialog, delegate () { onClose(message); });
        NotificationDialog.SetActive(true);
    }

    void OnClickClose(Button button, GameObject dialog, Action action)
    {
        // Removing all listeners first keeps one action per button; without it, each Show would
        // add another and a click would run every earlier action.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate ()
        {
            dialog.SetActive(false);
            if (action != null)
                action();
        });
    }

    /// <summary>Uploads a profile or club picture; the server answers with the picture's new address.</summary>
    public void UpdateProfilePic(Action<string> onSuccess, Action<string> onFail, ModelGeneric.UpdateInfoModel info)
    {
        PhotonManager.Instance.WebRPC("updateprofilepic", info, delegate (OperationResponse response)
        {
            // Return code 0 means success, and parameter 0 is cast to the new address; any other
            // code passes the server's debug message to onFail.
            if (response.ReturnCode == 0)
                onSuccess((string)response.Parameters[0]);
            else
                onFail(response.DebugMessage);
        });
    }
}
