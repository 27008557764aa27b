/*
 * SetData stores the confirm action, writes the question, cost and icon, then shows or hides the
 * dialog according to isShow. Confirm hides the dialog and runs the action; Cancel only hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Asks the user to confirm buying a shop item with diamonds; Confirm runs the purchase.</summary>
public class ConfirmDialogHandler : MonoBehaviour
{
    [SerializeField]
    private Text TxtMessage;
    [SerializeField]
    private Text TxtCost;
    [SerializeField]
    private Image ImgItem;
    [SerializeField]
    private Button BtnConfirm;
    [SerializeField]
    private Button BtnCancel;

    /// <summary>
    /// May be null, and Confirm then only closes the dialog.
    /// </summary>
    private Action OnConfirm;

    private void OnEnable()
    {
        BtnConfirm.onClick.AddListener(OnClickConfirm);
        BtnCancel.onClick.AddListener(OnClickCancel);
    }

    private void OnDisable()
    {
        BtnConfirm.onClick.RemoveListener(OnClickConfirm);
        BtnCancel.onClick.RemoveListener(OnClickCancel);
    }

    public void SetData(string itemType, string amountOrName, string cost, Sprite icon, bool isShow, Action onConfirm)
    {
        OnConfirm = onConfirm;
        // For example, itemType "Diamonds" and amountOrName "100" give "Are you sure to buy 100
        // Diamonds ?".
        TxtMessage.text = "Are you sure to buy " + amountOrName + " " + itemType + " ?";
        TxtCost.text = cost;
        ImgItem.sprite = icon;
        gameObject.SetActive(isShow);
    }

    private void OnClickConfirm()
    {
        // Hiding first lets the action call SetData to show this dialog again, because OnEnable
        // re-adds the listeners.
        gameObject.SetActive(false);
        if (OnConfirm != null)
        {
            OnConfirm();
        }
    }

    private void OnClickCancel()
    {
        gameObject.SetActive(false);
    }
}
