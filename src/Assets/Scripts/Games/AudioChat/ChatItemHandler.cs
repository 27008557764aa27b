/*
 * Fills one chat row from a ChatMessageModel. It starts a coroutine to load the profile image from
 * its URL, sets the name, message and time texts, and shows or hides the visitor icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChatItemHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject goVisitorIcon;

    [SerializeField]
    private Image ImgProfile;

    [SerializeField]
    private Text txtName;

    [SerializeField]
    private Text txtMsgTime;

    [SerializeField]
    private Text txtMessage;

    public void SetData(ChatMessageModel data)
    {
        // A null model leaves the row's previous contents unchanged.
        if(data != null)
        {

            StartCoroutine(Utility.GetImageFromURL(data.ProfileUrl, ImgProfile));
            txtName.text = data.UserName;
            txtMessage.text = data.Message;
            txtMsgTime.text = data.Time;

            if (data.IsVisitor)
            {
                goVisitorIcon.SetActive(true);
            }
            else
            {
                goVisitorIcon.SetActive(false);
            }
        }    
    }
}
