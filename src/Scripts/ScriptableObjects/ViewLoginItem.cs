/*
 * Shows one saved login entry: its user name, a picture loaded by a coroutine from a URL, and its
 * stored password. Its close button asks ControllerLogin to delete the entry by user name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewLoginItem : MonoBehaviour
{
    public Text UserNameText;
    public Image Pic;
    public string password;
    public Button ButtonClose;

    private void OnEnable()
    {
        // The listener reads UserNameText.text at click time, so the deletion uses whatever name
        // is displayed then.
        ButtonClose.onClick.AddListener(() => ControllerLogin.instance.DeleteLoginItem(UserNameText.text));
    }

    private void OnDisable()
    {
        // Pairs with OnEnable, so re-enabling the item does not stack duplicate delete listeners.
        ButtonClose.onClick.RemoveAllListeners();
    }

    public void SetLoginData(ModelGeneric.LoginModel loginModel)
    {
        UserNameText.text = loginModel.UserName;
        StartCoroutine(Utility.GetImageFromURL(loginModel.PicUrl, Pic));
        this.password = loginModel.Password;
    }
}
