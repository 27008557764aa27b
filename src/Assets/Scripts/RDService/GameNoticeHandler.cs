/*
 * Shows a notice banner loaded from its URL. The banner button works only when the notice has a
 * page address, and Close destroys the notice object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A game notice popped up in the lobby: its banner opens the notice page, Close removes it.</summary>
public class GameNoticeHandler : MonoBehaviour
{
    [SerializeField] Image ImgBanner;
    [SerializeField] Button BtnBanner;
    [SerializeField] Button BtnClose;

    ModelGeneric.NoticeModel Notice;

    /// <summary>
    /// Listeners are added on enable and removed on disable, so re-enabling the object never
    /// doubles a click.
    /// </summary>
    void OnEnable()
    {
        BtnBanner.onClick.AddListener(OnClickBanner);
        BtnClose.onClick.AddListener(OnClickClose);
    }

    void OnDisable()
    {
        BtnBanner.onClick.RemoveListener(OnClickBanner);
        BtnClose.onClick.RemoveListener(OnClickClose);
    }

    public void SetData(ModelGeneric.NoticeModel notice)
    {
        Notice = notice;
        BtnBanner.interactable = !string.IsNullOrEmpty(notice.NoticeURL);
        // SetData has to run while the object is active, since it starts the banner's download
        // coroutine.
        StartCoroutine(Utility.GetImageFromURL(notice.BannerURL, ImgBanner));
    }

    void OnClickBanner()
    {
        Debug.Log(("Open Notice ::: ").Colored(Colors.blue) + Notice.NoticeURL);
        Application.OpenURL(Notice.NoticeURL);
    }

    void OnClickClose()
    {
        Destroy(gameObject);
    }
}
