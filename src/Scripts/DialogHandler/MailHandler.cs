/*
 * Runs the mailbox. InitDialog shows it, clears the rows and asks ControllerLobby.GetEmail for the
 * mails. The answer arrives through the static OnGetUserEmail while the box is enabled, and
 * ShowMails rebuilds the list from it. Mails and MailItems are parallel lists: one index names a
 * mail and its row, and SelectedMail indexes both or is -1. Opening an unread mail marks it read
 * locally and on the server, and deleting removes it from the server and from both lists. Once no
 * unread mail remains, the lobby's mail badge is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The user's mailbox: lists the mails, opens one (marking it read) and deletes it.</summary>
public class MailHandler : MonoBehaviour
{
    [Header("Mail List")]
    public GameObject MailItem;
    public Transform MailItemParent;
    public Text TxtNoMail;
    public Button BtnClose;

    [Header("Mail Detail")]
    public GameObject MailDetail;
    public Text TxtMailTitle;
    public Text TxtMailMessage;
    public Button BtnDeleteMail;
    public Button BtnCloseMail;

    List<ModelGeneric.EmailModel> Mails = new List<ModelGeneric.EmailModel>();
    List<GameObject> MailItems = new List<GameObject>();
    /// <summary>
    /// -1 means no mail is open, and delete then does nothing.
    /// </summary>
    int SelectedMail = -1;

    void OnEnable()
    {
        ControllerLobby.OnGetUserEmail += ShowMails;
        BtnClose.onClick.AddListener(OnClickClose);
        BtnDeleteMail.onClick.AddListener(OnClickDeleteMail);
        BtnCloseMail.onClick.AddListener(OnClickCloseMail);
    }

    void OnDisable()
    {
        ControllerLobby.OnGetUserEmail -= ShowMails;
        BtnClose.onClick.RemoveListener(OnClickClose);
        BtnDeleteMail.onClick.RemoveListener(OnClickDeleteMail);
        BtnCloseMail.onClick.RemoveListener(OnClickCloseMail);
    }

    public void InitDialog()
    {
        gameObject.SetActive(true);
        MailItem.SetActive(false);
        MailDetail.SetActive(false);
        ClearMails();
        // The no-mail text shows until the answer arrives, and ShowMails then sets it from the
        // count.
        TxtNoMail.gameObject.SetActive(true);
        ControllerLobby.instance.GetEmail(null);
    }

    void ClearMails()
    {
        foreach (GameObject item in MailItems)
        {
            Destroy(item);
        }
        MailItems.Clear();
        Mails.Clear();
        SelectedMail = -1;
    }

    void ShowMails(List<ModelGeneric.EmailModel> mails)
    {
        ClearMails();
        foreach (ModelGeneric.EmailModel mail in mails)
        {
            GameObject go = Instantiate(MailItem, MailItemParent, false);
            go.SetActive(true);
            go.transform.Find("Title").GetComponent<Text>().text = mail.Title;
            go.transform.Find("Unread").gameObject.SetActive(!mail.IsRead);
            // The row itself is captured, not its index, because indexes shift after a delete.
            // OnClickMail looks up the row's current position each time.
            go.GetComponent<Button>().onClick.AddListener(() => OnClickMail(go));
            Mails.Add(mail);
            MailItems.Add(go);
        }
        TxtNoMail.gameObject.SetActive(Mails.Count == 0);
    }

    void OnClickMail(GameObject item)
    {
        // For example, after the mail at index 0 is deleted, the row that was at 2 is found at 1.
        SelectedMail = MailItems.IndexOf(item);
        ModelGeneric.EmailModel mail = Mails[SelectedMail];
        TxtMailTitle.text = mail.Title;
        TxtMailMessage.text = mail.EmailMessage;
        MailDetail.SetActive(true);

        if (!mail.IsRead)
        {
            // The flag is set on the stored model, so a later UpdateNotification check sees this
            // mail as read.
            mail.IsRead = true;
            item.transform.Find("Unread").gameObject.SetActive(false);
            ControllerLobby.instance.UpdateEmail(mail.MailId);
            UpdateNotification();
        }
    }

    void OnClickDeleteMail()
    {
        if (SelectedMail < 0)
        {
            return;
        }
        ControllerLobby.instance.DeleteEmail(Mails[SelectedMail].MailId);
        Destroy(MailItems[SelectedMail]);
        // Both lists lose the same index, which keeps them parallel.
        MailItems.RemoveAt(SelectedMail);
        Mails.RemoveAt(SelectedMail);
        SelectedMail = -1;
        MailDetail.SetActive(false);
        TxtNoMail.gameObject.SetActive(Mails.Count == 0);
        UpdateNotification();
    }

    void UpdateNotification()
    {
        // Any finds no unread mail in an empty list as well, so deleting the last mail also clears
        // the badge.
        if (!Mails.Any(x => !x.IsRead))
        {
            // Stores 1 under "email_notification", so EnableNotificationAnimation keeps the badge
            // hidden until a new notification resets the key to 0.
            Utility.UpdateNotificationStatus(ViewChooseGame.Instance.goNotificationEmail, "email_notification");
        }
    }

    void OnClickCloseMail()
    {
        // This only closes the detail view. With the selection cleared, delete is ignored until
        // another mail is opened.
        SelectedMail = -1;
        MailDetail.SetActive(false);
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
