/*
 * One dialog serves both creating and joining a union. InitDialog's type string ("createunion" or
 * "joinunion") sets the labels and decides what the action button does. Join asks ControllerLobby
 * for the union's details and opens UnionJoinDetail when the request succeeds. Create hands the
 * typed name to CreateUnionConfirmationDialogController and closes this dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JoinCreateUnionDialogController : MonoBehaviour
{

    [Header("Self")]
    
    public Button BtnClose;
    public Button BtnOff;
    public Button BtnCreateJoin;

    public Text TxtTitle;

    public InputField InputFieldUnionID;

    public GameObject UnionJoinDetail;
    public GameObject CreateUnionConfirmationDialog;

    /// <summary>
    /// Null until InitDialog runs. Any value other than the two known strings makes the action
    /// button do nothing.
    /// </summary>
    private string type;

    void OnEnable()
    {
        BtnClose.onClick.AddListener(() => {
            gameObject.SetActive(false);
        });

        BtnOff.onClick.AddListener(() => {
            gameObject.SetActive(false);
        });

        BtnCreateJoin.onClick.AddListener(() => {

            if (type == "joinunion")
            {
                GetUnionJoinDetail();
            }
            else if(type == "createunion")
            {
                CreateUnionConfirmationDialog.SetActive(true);
                CreateUnionConfirmationDialog.GetComponent<CreateUnionConfirmationDialogController>().InitDialog(InputFieldUnionID.text);
                gameObject.SetActive(false);
            }
        });
    }

    void OnDisable()
    {
        // Clearing the field here means the next opening, in either mode, starts with an empty
        // input.
        InputFieldUnionID.text = string.Empty;
        BtnClose.onClick.RemoveAllListeners();
        BtnOff.onClick.RemoveAllListeners();
        BtnCreateJoin.onClick.RemoveAllListeners();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// The typed text is sent both as UnionId and as Message, and the reply goes to
    /// OnResponseUnionJoinDetail.
    /// </summary>
    public void GetUnionJoinDetail()
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("UserId", Preference.GetUserId().ToString());
        param.Add("UnionId", InputFieldUnionID.text);
        param.Add("Message", InputFieldUnionID.text);

        ControllerLobby.instance.GetUnionJoinDetail(param, OnResponseUnionJoinDetail);
    }

    /// <summary>
    /// On failure the dialog stays open with the input intact and a toast is shown, so the user can
    /// correct the ID.
    /// </summary>
    void OnResponseUnionJoinDetail(bool status, ModelGeneric.JoinUnionDetailModel data)
    {
        if(status)
        {
            UnionJoinDetail.SetActive(true);
            UnionJoinDetail.GetComponent<UnionJoinDetailController>().SetData(data);
            gameObject.SetActive(false);
        }
        else
        {
            MessageToast.instance.ShowMessage("Union not found !");
        }
    }

    public void InitDialog(string type)
    {
        this.type = type;
        if(type == "createunion")
        {
            TxtTitle.text = "Create A Union";
            InputFieldUnionID.placeholder.GetComponent<Text>().text = "Enter Union Name";
            BtnCreateJoin.GetComponentInChildren<Text>().text = "Create";
        }
        else if(type == "joinunion")
        {
            TxtTitle.text = "Join A Union";
            InputFieldUnionID.placeholder.GetComponent<Text>().text = "Enter Union Id";
            BtnCreateJoin.GetComponentInChildren<Text>().text = "Join";
        }
    }

}
