/*
 * Shows a dialog where the user chooses whether only they or everyone may create tables in the
 * selected union. InitDialog stores the current setting in a shared flag, attaches listeners and
 * switches on the matching toggle. The two toggles rewrite the flag, and Confirm sends it to the
 * lobby controller. A successful response copies the flag into the club data, and OnDisable
 * removes every listener that InitDialog added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class AuthorityToCreateTableInUnionController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnClose;
    public Toggle ToggleSelf;
    public Toggle ToggleAll;
    public Button BtnConfirm;

    /// <summary>
    /// Pending choice: true means everyone may create tables. The toggles write it, and the request
    /// and the response handler read it.
    /// </summary>
    private bool IsAuthorizedToAll;

    /// <summary>
    /// Clearing listeners here keeps each later InitDialog call from stacking a second set of
    /// handlers on the same controls.
    /// </summary>
    private void OnDisable()
    {
        BtnOff.onClick.RemoveAllListeners();
        BtnClose.onClick.RemoveAllListeners();

        ToggleSelf.onValueChanged.RemoveAllListeners();
        ToggleAll.onValueChanged.RemoveAllListeners();

        BtnConfirm.onClick.RemoveAllListeners();
    }

    public void InitDialog(bool IsAuthorizedToAll)
    {

        this.IsAuthorizedToAll = IsAuthorizedToAll;
        gameObject.SetActive(true);

        BtnOff.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

        });

        BtnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

        });

        // Only a toggle turning on changes the flag; turning off is ignored. The flag therefore
        // follows whichever toggle was switched on last.
        ToggleSelf.onValueChanged.AddListener((bool a) =>
         {

             if (ToggleSelf.isOn)
             {
                 this.IsAuthorizedToAll = false;

             }
         });



        ToggleAll.onValueChanged.AddListener((bool a) =>
        {
            if (ToggleAll.isOn)
            {
                this.IsAuthorizedToAll = true;

            }
        });

        BtnConfirm.onClick.AddListener(() =>
        {
            AuthorizeToCreateTableInUnion(this.IsAuthorizedToAll);
        });
        // The listeners are already attached here, so turning a toggle on can fire its handler,
        // which writes the same value back.
        if (this.IsAuthorizedToAll)
        {
            ToggleAll.isOn = true;
        }
        else
        {
            ToggleSelf.isOn = true;
        }
    }
    void AuthorizeToCreateTableInUnion(bool status)
    {
        Dictionary<string, string> jsonData = new Dictionary<string, string>();
        jsonData.Add("UnionId", ControllerLobby.SelectedUnionId);
        // bool.ToString sends "True" or "False".
        jsonData.Add("IsEveryoneCreateTable", IsAuthorizedToAll.ToString());
        ControllerLobby.instance.AuthorizeToCreateTableInUnion(jsonData, OnResponseAuthorizeToCreateTableInUnion);
        gameObject.SetActive(false);
    }
    void OnResponseAuthorizeToCreateTableInUnion(bool status)
    {
        // The club data changes only on success; on failure the stored setting is left as it was.
        if (status)
            Club.instance._BCL.IsEveryoneCreateTable = IsAuthorizedToAll;
    }
}
