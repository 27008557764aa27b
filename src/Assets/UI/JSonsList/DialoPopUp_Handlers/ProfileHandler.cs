/*
 * Fills the profile card from the stored user profile and opens the profile dialogs from it. When
 * ScrollSnapBase raises User_Profile, AssignProfile copies the nickname and ID from Preference. It
 * then starts coroutines that load the profile picture and country flag from their URLs. Country
 * and nickname edits raised by SelectCountry and EditName update the card directly through
 * handlers that are added in OnEnable and removed in OnDisable. Each OnClick method activates the
 * DialogsProfile container and then calls the matching Open method on its ProfileDilogHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ProfileHandler : MonoBehaviour
{
    /// <summary>
    /// Hands the card's profile image and flag image to listeners when the profile dialog opens.
    /// </summary>
    public delegate void EditProfiledelegate(Image profilepic, Image cntrypic);
    public static event EditProfiledelegate profiledata;

    [Header("Profile Dialoges Handler")]
    [SerializeField] GameObject DialogsProfile;
	[SerializeField] Image ProfilePic;
	[SerializeField] Image CountryImage;
	[SerializeField] Text UserName;
	[SerializeField] Text UserID;
	[SerializeField] Text CountryName_text;
    [SerializeField] private GameObject goNotificationName;

    void Start()
    {
        // This subscription is added once in Start, outside the OnEnable/OnDisable pairing, so it
        // stays attached while the object is disabled. ModifyProfilePic's activeSelf check then
        // skips the load.
        ControllerLobby.instance.eventProfilePicUpdated += ModifyProfilePic;
    }

    void OnEnable()
    {
        ScrollSnapBase.User_Profile += AssignProfile;
        SelectCountry.SetCountryEvent += SetCountryFlag;
        EditName.NickNameEditedEvent += SetPLayerNickName;

        // The lobby controller may not exist yet on the first enable; in that case the
        // picture-update subscription is skipped.
        if (ControllerLobby.instance != null)
        {
            ControllerLobby.instance.OnGetUpdatedProfilePic += ModifyProfilePic;
        }

        Utility.EnableNotificationAnimation(goNotificationName, "update_name_notification", false);
    }

    void OnDisable()
    {
        ControllerLobby.instance.OnGetUpdatedProfilePic -= ModifyProfilePic;
        ScrollSnapBase.User_Profile -= AssignProfile;
        SelectCountry.SetCountryEvent -= SetCountryFlag;
        EditName.NickNameEditedEvent -= SetPLayerNickName;
    }

    void ModifyProfilePic(string profilePicUrl)
    {
        // Unity cannot start a coroutine on an inactive object, so the download runs only while
        // this object is active and has a target image.
        if (ProfilePic != null && this.gameObject.activeSelf)
        {
            StartCoroutine(Utility.GetImageFromURL(profilePicUrl, ProfilePic));
        }
    }

    #region Profile_Controller
    void SetCountryFlag(Image flag, string CountryName)
    {
        CountryImage.sprite = flag.sprite;
        CountryName_text.text = CountryName;
    }

    void SetPLayerNickName(string name)
    {
        UserName.text=name;
    }

    void AssignProfile()
    {
        Debug.Log("AssignProfile");
        UserName.text = Preference.GetUserProfile().NickName;
        // For example, a NewUserId of 1234 is shown as "User ID : 1234".
        UserID.text = "User ID : " + Preference.GetUserProfile().NewUserId;
        DownloadProfile();
        DownloadCountry();
    }

    void DownloadProfile()
    {
        StartCoroutine(Utility.GetImageFromURL(Preference.GetUserProfile().Pic, ProfilePic));
    }

    void DownloadCountry()
    {
        StartCoroutine(Utility.GetImageFromURL(Preference.GetUserProfile().CountryFlag, CountryImage));
    }

	public void OnClickEditProfile()
	{
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenProfile();
		// The event is null when no listener is subscribed, so it is raised only if someone
		// listens.
		if(profiledata!=null)
		{
            profiledata(ProfilePic, CountryImage);
        }
		
	}
	
	public void OnClickEditName()
	{	
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenEditNickName();
        // Uses the same key passed in OnEnable, so both calls refer to the same name notification.
        Utility.UpdateNotificationStatus(goNotificationName, "update_name_notification");
    }
	
	public void OnClickEditCountry()
	{	
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenEditCountry();
	}

	public void OnClickReferral()
	{
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenReferral();
	}
	
	public void OnClickHomeGames()
	{
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenHomeGames();
	}
	
	public void OnClickSetting()
	{
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenSetting();
	}
	
	public void OnClickContact()
	{
		DialogsProfile.SetActive(true);
		DialogsProfile.GetComponent<ProfileDilogHandler>().OpenContacts();
	}

    #endregion
}
