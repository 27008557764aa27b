/*
 * Shows and hides the profile-area dialog panels by switching their GameObjects on and off. Each
 * Open method activates one dialog. OpenEditNickName also asks ControllerLobby for the name change
 * cost first. ClosePopUp turns an index into one dialog and deactivates it. For every index except
 * 2 it also deactivates that dialog's parent object, which closes the container that callers such
 * as ProfileHandler activate before calling an Open method.
 */
using UnityEngine;

public class ProfileDilogHandler : MonoBehaviour {

	[Header("Profile Dialoges")]
	[SerializeField] private GameObject DialogNickNameModification;
	[SerializeField] private GameObject DialogProfile;
	[SerializeField] private GameObject DialogSelectCountry;
	[SerializeField] private GameObject DialogHomeGameData;
	[SerializeField] private GameObject DialogSettings;
	[SerializeField] private GameObject DialogContact;
	[SerializeField] private GameObject DialogReferral;
	//============================ To Open Profile ========================//

	public void OpenProfile()
	{
		Debug.Log("OpenProfile");
		DialogProfile.SetActive(true);
	}
	
	public void OpenEditNickName()
	{
		Debug.Log("OpenEditNickName");
		// Asks the lobby controller for the name change cost before the nickname panel becomes
		// visible.
		ControllerLobby.instance.GetNameChangeCost();
        DialogNickNameModification.SetActive(true);
    }
	
	public void OpenEditCountry()
	{
		Debug.Log("OpenEditCountry");
		DialogSelectCountry.SetActive(true);
	}
	
	public void OpenReferral()
	{
		Debug.Log("OpenReferral");
		DialogReferral.SetActive(true);
	}
	
	public void OpenHomeGames()
	{
		Debug.Log("OpenHomeGames");
		DialogHomeGameData.SetActive(true);
	}
	
	public void OpenSetting()
	{
		Debug.Log("OpenSetting");
		DialogSettings.SetActive(true);
	}
	
	public void OpenContacts()
	{
		Debug.Log("OpenContacts");
		DialogContact.SetActive(true);
	}
	
	/// <summary>
	/// Indexes run 0 to 6 in this order: nickname, profile, country, home games, settings, contact,
	/// referral. Any other value matches no case, so nothing closes.
	/// </summary>
	public void ClosePopUp(int popUpNumb)
	{
		switch(popUpNumb)
		{
			case 0:
                DialogNickNameModification.SetActive(false);
                DialogNickNameModification.transform.parent.gameObject.SetActive(false);
				break;
			
			case 1:
				DialogProfile.SetActive(false);
				DialogProfile.transform.parent.gameObject.SetActive(false);
				break;
			
			// Only the country list is hidden here and its parent stays active, so the surrounding
			// dialog remains on screen.
			case 2:
				DialogSelectCountry.SetActive(false);
				break;

			case 3:
				DialogHomeGameData.SetActive(false);
				DialogHomeGameData.transform.parent.gameObject.SetActive(false);
				break;
			
			case 4:
				DialogSettings.SetActive(false);
				DialogSettings.transform.parent.gameObject.SetActive(false);
				break;

			case 5:
				DialogContact.SetActive(false);
				DialogContact.transform.parent.gameObject.SetActive(false);
				break;

			case 6:
				DialogReferral.SetActive(false);
				DialogReferral.transform.parent.gameObject.SetActive(false);
				break;

		}
	}
}
