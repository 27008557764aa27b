/*
 * Drives the host-only panel of a Rummy table. It mirrors and updates the buy-in authorization
 * flag, lets the host pick an extension length on a stepped slider, and sends extend or disband
 * requests through ControllerTable.Instance. UI listeners are wired in OnEnable and removed in
 * OnDisable, so they do not pile up across enable cycles. ExtendValue is shared state: the slider
 * writes it, the confirm button sends it, and the server reply text repeats it. Closing hides both
 * sub-panels and the confirmation pop-up together with the root object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostPrivilege : MonoBehaviour
{
    #region Variable refrence
    public GameObject PanelExtendTable;
    public GameObject PanelDisbandTable;
    public Button CloseHostPrivilege;
    [Header("Authorize Components")]
    public Toggle ToggleAuthorizeToBuyIn;
    [Header("ExtendTable Components")]
    public Button ToggleExtendTable;
    public Button ButtonCloseExtendTable;
    public Button ButtonCancelExtendTable;
    public Button ButtonConfirmExtendDuration;
    public Slider SliderExtendValue;
    [Header("DisbandTable Components")]
    public Button ToggleDisbandTable;
    public Button ButtonCloseDisbandTable;
    public Button ButtonCancelDisbandTable;
    public Button ButtonConfirmDisbandTable;
    [Header("ConfirmationPanel Components")]
    public Transform ConfirmationPopUp;
    public Button OkButton;
    public Text Message_Text;
    /// <summary>
    /// Hours sent with the extend request and quoted in the confirmation text. Only
    /// SetSliderForExtend changes it, and always to one of 0.5, 1, 2, 3, 5, 8 or 12.
    /// </summary>
    private float ExtendValue = 0.5f;
    private bool IsDefalutEnable;
    #endregion

    #region Methods - Unity CallBack
    void OnEnable()
    {
        // The toggle is set from the table info before its listener is added below, so this
        // initial sync does not send an authorization update back.
        if (ControllerTable.Instance.tableInfo.AuthorizationToBuyIn)
        {
            ToggleAuthorizeToBuyIn.isOn = true;
        }
        else
        {
            ToggleAuthorizeToBuyIn.isOn = false;
        }
        ToggleAuthorizeToBuyIn.onValueChanged.AddListener((state) =>
        {
            if (!IsDefalutEnable)
            {
                EnableDisableAuthorizeToBuyIn();
            }
        });
        CloseHostPrivilege.onClick.AddListener(() =>
        {
            OnClickCloseHosePrivilege();
        });
        ToggleExtendTable.onClick.AddListener(() =>
        {
            OpenExtendTable();
        });
        ToggleDisbandTable.onClick.AddListener(() =>
        {
            OpenDisbandTable();
        });
        ButtonCloseExtendTable.onClick.AddListener(() =>
        {
            CloseExtendTable();
        });
        ButtonCloseDisbandTable.onClick.AddListener(() =>
        {
            CloseDisbandTable();
        });
        ButtonCancelExtendTable.onClick.AddListener(() =>
        {
            CloseExtendTable();
        });
        ButtonCancelDisbandTable.onClick.AddListener(() =>
        {
            CloseDisbandTable();
        });
        ButtonConfirmExtendDuration.onClick.AddListener(() =>
        {
            Debug.Log("On Click ButtonConfirmExtendDuration");
            // Sends the hours chosen on the slider. The panel closes at once without waiting for
            // the server; the reply arrives later through HostPrivilegeResponse.
            ControllerTable.Instance.SetExtendDuration(ExtendValue);
            CloseExtendTable();
        });
        SliderExtendValue.onValueChanged.AddListener((value) =>
        {
            SetSliderForExtend();
        });
        ButtonConfirmDisbandTable.onClick.AddListener(() =>
        {
            // The whole host panel is hidden before the disband request goes out.
            OnClickCloseHosePrivilege();
            ControllerTable.Instance.DisbandTable();
        });
        // OkButton is not cleared in OnDisable, so its listeners are removed here to keep a single
        // handler after each re-enable.
        OkButton.onClick.RemoveAllListeners();
        OkButton.onClick.AddListener(() =>
        {
            OnClickOkButton();
        });
        // Removing the handler before adding it keeps this instance from being subscribed twice
        // when the panel is enabled again, because OnDisable does not drop this subscription.
        ControllerTable.Instance.HostPrivilegeResponseEvent -= HostPrivilegeResponse;
        ControllerTable.Instance.HostPrivilegeResponseEvent += HostPrivilegeResponse;
    }
    #endregion
    #region MEthods - Minors
    public void EnableDisableAuthorizeToBuyIn()
    {
        if (ToggleAuthorizeToBuyIn.isOn)
        {
            ControllerTable.Instance.UpdateAuthorizedToBuyIn(true);
        }
        else
        {
            ControllerTable.Instance.UpdateAuthorizedToBuyIn(false);
        }
    }
    /// <summary>
    /// The sub-panels and the pop-up are hidden before the root, so none of them is still showing
    /// the next time the panel is enabled.
    /// </summary>
    private void OnClickCloseHosePrivilege()
    {
        Debug.Log("OnClickCloseHosePrivilege");
        PanelExtendTable.SetActive(false);
        PanelDisbandTable.SetActive(false);
        ConfirmationPopUp.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
    void HostPrivilegeResponse(string msg)
    {
        Debug.Log("HostPrivilegeResponse : " + msg);

        // Only the exact string "TableDisband" selects the disband text. Any other message is
        // treated as an extension reply and quotes the current ExtendValue, for example
        // "...Extended 3hrs.".
        if (msg == "TableDisband")
        {
            Debug.Log("in side if condition  : " + msg);
            ConfirmationPopUp.gameObject.SetActive(true);
            Message_Text.text = "Your table will be disband when all player will leave table.";
        }
        else
        {
            ConfirmationPopUp.gameObject.SetActive(true);
            Message_Text.text = "Your table time will be Extended " + ExtendValue+"hrs.";
        }

    }
    /// <summary>
    /// Removes the listeners added in OnEnable so the next enable does not register them a second
    /// time.
    /// </summary>
    void OnDisable()
    {
        ToggleAuthorizeToBuyIn.onValueChanged.RemoveAllListeners();
        CloseHostPrivilege.onClick.RemoveAllListeners();
        ToggleExtendTable.onClick.RemoveAllListeners();
        ToggleDisbandTable.onClick.RemoveAllListeners();
        ButtonCloseExtendTable.onClick.RemoveAllListeners();
        ButtonCloseDisbandTable.onClick.RemoveAllListeners();
        ButtonCancelExtendTable.onClick.RemoveAllListeners();
        ButtonCancelDisbandTable.onClick.RemoveAllListeners();
        ButtonConfirmExtendDuration.onClick.RemoveAllListeners();
        SliderExtendValue.onValueChanged.RemoveAllListeners();
        ButtonConfirmDisbandTable.onClick.RemoveAllListeners();
    }
    void OpenExtendTable()
    {
        PanelExtendTable.SetActive(true);
    }
    void CloseExtendTable()
    {
        PanelExtendTable.SetActive(false);
    }
    void OpenDisbandTable()
    {
        PanelDisbandTable.SetActive(true);
    }
    void CloseDisbandTable()
    {
        PanelDisbandTable.SetActive(false);
    }

    /// <summary>
    /// Snaps the slider to seven evenly spaced stops and maps each stop to an hour count. For
    /// example, a value of 0.3 gives val 30, which lies in (26, 43], so the slider jumps to 0.33
    /// and ExtendValue becomes 2.
    /// </summary>
    void SetSliderForExtend()
    {
        float val = SliderExtendValue.value * 100f;

        // Assigning value fires onValueChanged again. Each stop, scaled to 0, 16, 33, 50, 66, 83
        // or 100, lies inside its own band, so the nested call picks the same stop and the value
        // settles.
        if (val <= 10f)
        {
            SliderExtendValue.value = 0f;
            ExtendValue = 0.5f;
        }
        else if (val > 10f && val <= 26f)
        {
            SliderExtendValue.value = 0.16f;
            ExtendValue = 1;
        }
        else if (val > 26f && val <= 43f)
        {
            SliderExtendValue.value = 0.33f;
            ExtendValue = 2;
        }
        else if (val > 43f && val <= 60f)
        {
            SliderExtendValue.value = 0.50f;
            ExtendValue = 3;
        }
        else if (val > 60f && val <= 76f)
        {
            SliderExtendValue.value = 0.66f;
            ExtendValue = 5;
        }
        else if (val > 76f && val <= 92f)
        {
            SliderExtendValue.value = 0.83f;
            ExtendValue = 8;
        }
        else if (val > 92f)
        {
            SliderExtendValue.value = 1f;
            ExtendValue = 12f;
        }
    }
    /// <summary>
    /// Dismissing the confirmation closes the whole host panel, not just the pop-up.
    /// </summary>
    void OnClickOkButton()
    {
        Debug.Log("On click ok button");
        OnClickCloseHosePrivilege();
    }
    #endregion
}
