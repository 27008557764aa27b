/*
 * Shows the club's union entry popup, which either forwards to the union dialog or offers join and
 * create choices. The choice depends on whether a union exists and on the caller's member type.
 * InitDialog wires the button handlers each time it is called, and OnDisable strips them, so
 * handlers from an earlier opening are gone once the popup has been hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnionPopupController : MonoBehaviour
{
    public Button BtnOff;
    public Button BtnJoinUnion;
    public Button BtnCreateUnion;

    public UnionNoticeDialogController UnionNoticeDialog;
    public UnionDialogController UnionDialog;

    void OnDisable()
    {
        BtnOff.onClick.RemoveAllListeners();
        BtnJoinUnion.onClick.RemoveAllListeners();
        BtnCreateUnion.onClick.RemoveAllListeners();
    }

    public void InitDialog(bool IsUnionCreated, bool IsUnionFounder = false, MemberType memberType = MemberType.MEMBER, string UnionName = null, string UnionId = null)
    {
        //Initialized the dialog every we clicked on the popup 

        BtnOff.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });

        // With a union already present, only admins and managers get the union dialog. Other
        // member types, including the default MEMBER, fall through with no visible change, and
        // this popup's own visibility is left as it was.
        if (IsUnionCreated)
        {
            if (memberType == MemberType.ADMIN || memberType == MemberType.MANAGER)
            {
                UnionDialog.InitDialog(IsUnionFounder, memberType, UnionName, UnionId);
            }
        }
        else
        {
            //Initialize two buttons for Joining and Creating Union 
            if (memberType == MemberType.ADMIN)
            {
                this.gameObject.SetActive(true);
                BtnJoinUnion.onClick.AddListener(() =>
                {
                    this.gameObject.SetActive(false);
                    UnionNoticeDialog.InitDialog("joinunion");
                });
                BtnCreateUnion.onClick.AddListener(() =>
                {
                    this.gameObject.SetActive(false);
                    UnionNoticeDialog.InitDialog("createunion");
                });
            }
            else
            {
                this.gameObject.SetActive(false);
                MessageToast.instance.ShowMessage("Only Club founder can create a Union!");
            }
        }
    }
}
