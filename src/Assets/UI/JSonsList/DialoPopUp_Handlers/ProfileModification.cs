/*
 * Drives the profile dialog's picture, name, id and country display. On enable it registers itself
 * as the static instance, hooks profile, country and picture-update events and rewires the album
 * and cancel buttons. A picked image is shown at once, JPEG-encoded to Base64 and sent to the
 * lobby controller; when the controller reports the new picture URL, the Photon "profile" property
 * and local preferences are updated and the image is reloaded from that URL. The SelectFrom panel
 * holds the picker and is hidden after a pick, a failure or an update.
 */
using System.Collections;
using System;
using Kakera;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileModification : MonoBehaviour
{
    [SerializeField] private Image ProfilePic;
    [SerializeField] private Image MainProfilePic;
    [SerializeField] private Text Name;
    [SerializeField] private Text Id;
    [SerializeField] private Text ContryName_Text;
    [SerializeField] private Image CountryPic;
    [SerializeField] private GameObject SelectFrom;
    public static ProfileModification instance;

    public Button BtnAlbum;
    public Button BtnCancel;

    void OnEnable()
    {
        instance = this;
        ProfileHandler.profiledata += SetProfile;
        SelectCountry.SetCountryEvent += SetCountryFlag;
        ControllerLobby.instance.OnGetUpdatedProfilePic += UpdateProfilePic;

        // Listeners are cleared before adding so enabling the dialog again does not attach the
        // same handler twice.
        BtnAlbum.onClick.RemoveAllListeners();
        BtnAlbum.onClick.AddListener(GetProfilePicFromAlbum);

        BtnCancel.onClick.RemoveAllListeners();
        BtnCancel.onClick.AddListener(OnClickCloseProfilePic);

        SetCountryName();
    }

    void OnDisable()
    {
        ProfileHandler.profiledata -= SetProfile;
        SelectCountry.SetCountryEvent -= SetCountryFlag;
        ControllerLobby.instance.OnGetUpdatedProfilePic -= UpdateProfilePic;
    }

    public void GetProfilePicFromAlbum()
    {
        Debug.Log("GetProfilePicFromAlbum::::1".Colored(Colors.red));
        // The picker calls back one of the two handlers below, with the downloaded image or with
        // an error text.
        SelectFrom.GetComponent<PickerController>().OnPressShowPicker(OnDownloadImageSuccess, OnDownloadImageFalied);
    }

    public void OnDownloadImageSuccess(WWW www)
    {
        Debug.Log((this.GetType().Name + " OnDownloadImageSuccess::www::" + www).Colored(Colors.red));
        if (www.texture != null)
        {
            if (Utility.GetSpriteFromTexture(www.texture) != null)
            {
                Sprite profilePic = Utility.GetSpriteFromTexture(www.texture);
               ProfilePic.sprite = profilePic;
                MainProfilePic.sprite = profilePic;
                // JPEG quality 50 on the 0 to 100 scale shrinks the upload; the Base64 text
                // travels as ImagePath with an empty ClubId.
                string strBase64 = Convert.ToBase64String(profilePic.texture.EncodeToJPG(50));
                ModelGeneric.UpdateInfoModel updateInfoModel = new ModelGeneric.UpdateInfoModel()
                {
                    ClubId = string.Empty,
                    UserId = Preference.GetUserProfile().UserId.ToString(),
                    IsUpdateProfilePic = true,
                    ImagePath = strBase64
                };
                ControllerLobby.instance.SendUpdatePicRequest(updateInfoModel);
            }
        }
        // Runs whether or not a usable texture arrived, so the picker panel closes either way.
        SelectFrom.SetActive(false);
    }

    private void SetCountryName()
	{
		// Shows the first three characters of the stored country name, e.g. "India" becomes "Ind";
		// SetProfile shows the same prefix upper-cased.
		ContryName_Text.text = Preference.GetUserProfile().CountryName.Substring(0,3);
	}

    public void OnDownloadImageFalied(string Error)
    {
        SelectFrom.SetActive(false);
        Debug.Log(Error);
    }


    /// <summary>
    /// Serializable so JsonUtility can convert it; pairs a user id with a picture URL.
    /// </summary>
    [Serializable]
    public class ModelModifyProfilePic
    {
        public string UserId;
        public string PicUrl;
    }

    public void UpdateProfilePic(string UpdatedPicURL)
    {
        // Same read-modify-write of the Photon "profile" JSON as for nicknames, here replacing Pic
        // with the URL reported by the lobby controller.
        string json = (string)PhotonNetwork.player.CustomProperties["profile"];
        ModelGeneric.UserProfileModel profileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(json);
        profileData.Pic = UpdatedPicURL;
        string profileJson = JsonUtility.ToJson(profileData);
        ExitGames.Client.Photon.Hashtable playerProfile = new ExitGames.Client.Photon.Hashtable { { "profile", profileJson } };
        PhotonNetwork.player.SetCustomProperties(playerProfile, null, false);
        Preference.SetUserProfile(profileData);
        // The image is fetched from the URL in a coroutine and set on ProfilePic only, not on
        // MainProfilePic.
        StartCoroutine(Utility.GetImageFromURL(UpdatedPicURL, ProfilePic));
        SelectFrom.SetActive(false);
    }

    void SetProfile(Image pic,Image flag)
    {
       // Handler for the profile data event: copies the given picture and flag, and fills name, id
       // and country from the stored profile.
       Name.text=Preference.GetUserProfile().NickName;
       Id.text=Preference.GetUserProfile().NewUserId.ToString();
       ProfilePic.sprite= pic.sprite;
       SetCountryFlag(flag,Preference.GetUserProfile().CountryName.Substring(0,3).ToUpper());
    }

     void SetCountryFlag(Image flag,string CountryName)
    {
        CountryPic.sprite = flag.sprite;
        ContryName_Text.text = CountryName;
    }

    #region PrifilePic

    public void OnClickEditProfilePic()
    {
        SelectFrom.SetActive(true);
    }

    public void OnClickCloseProfilePic()
    {
        SelectFrom.SetActive(false);
    }

    #endregion
}
