using System;
using System.Collections.Generic;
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
    public Texture2D FacebookImage;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        FILE_PATH = Path.Combine(Application.persistentDataPath, "Images") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(FILE_PATH);
        BtnErrorOk.onClick.AddListener(HideErrorDialog);
        LoadingDialog.SetActive(false);
        ErrorDialog.SetActive(false);
    }

    public void SetDefaultCamera()
    {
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

    /// <summary>Uploads a profile or club picture; the server answers with the picture's new address.</summary>
    public void UpdateProfilePic(Action<string> onSuccess, Action<string> onFail, ModelGeneric.UpdateInfoModel info)
    {
        PhotonManager.Instance.WebRPC("updateprofilepic", info, delegate (OperationResponse response)
        {
            if (response.ReturnCode == 0)
                onSuccess((string)response.Parameters[0]);
            else
                onFail(response.DebugMessage);
        });
    }
}
