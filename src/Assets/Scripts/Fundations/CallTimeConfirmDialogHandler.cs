/*
 * Shows a modal message: InitDialog activates the object and fills in the text, and either button
 * hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallTimeConfirmDialogHandler : MonoBehaviour
{
    public Text txtDescription;
    public Button BtnClose;
    public Button BtnConfim;

    /// <summary>
    /// Listeners are added on enable and all removed on disable, so reopening the dialog does not
    /// pile up duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        BtnClose.onClick.AddListener(() => { this.gameObject.SetActive(false); });  
        BtnConfim.onClick.AddListener(() => { this.gameObject.SetActive(false); });  
    }

    void OnDisable()
    {
        BtnClose.onClick.RemoveAllListeners();  
        BtnConfim.onClick.RemoveAllListeners();  
    }
    public void InitDialog(string message)
    {
        this.gameObject.SetActive(true);
        txtDescription.text = message;
    }
}
