/*
 * Lets the player change their nickname from a profile popup. On enable it fills the input with
 * the stored nickname and listens for the lobby controller's edit cost. Confirming validates the
 * text, then pushes the new name to the lobby controller, the Photon player's profile property and
 * local preferences, and announces it through a static event.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditName : MonoBehaviour
{
	public delegate void NickNameEdited(string newName);
	/// <summary>
	/// Raised with the new name after a change is accepted, only if a handler is attached.
	/// </summary>
	public static event NickNameEdited NickNameEditedEvent;

	[SerializeField] private InputField NickName;
	[SerializeField] private Text NickNameCharges_text;
	/// <summary>
	/// Cost last reported by the lobby controller; keeps its default of 0 until a cost event
	/// arrives.
	/// </summary>
	private int RequireDiamond;

	private void OnEnable()
	{
		NickName.text = Preference.GetUserProfile().NickName;

		ControllerLobby.instance.PlayerProfileEditCostEvent += ProfileEditCost;
	}

	private void OnDisable()
	{
		ControllerLobby.instance.PlayerProfileEditCostEvent -= ProfileEditCost;
	}

	private void ProfileEditCost(int cost)
	{
		// A cost of 0 makes the change free; any other value, e.g. 50, is shown as "50 hearts" and
		// must be covered by the Diamond balance.
		if (cost == 0)
		{
			RequireDiamond = 0;
			NickNameCharges_text.text = "Free to change nickname for the first time";
		}
		else
		{
			RequireDiamond = cost;
			NickNameCharges_text.text = "Changing nickname require " + cost + " hearts";
		}
	}

	public void OnClickConfirmChangeName()
	{
		if (NickName.text == Preference.GetUserProfile().NickName)
		{
			Debug.Log("Name is Same as previous");
			MessageToast.instance.ShowMessage("Name is same as previous");
		}
		else
		{
			if (!string.IsNullOrEmpty(NickName.text))
			{
				// Needs at least 4 characters: "abc" is rejected, "abcd" passes.
				if (NickName.text.Length > 3)
				{
					Debug.Log("GetUserProfile().Diamond : " + Preference.GetUserProfile().Diamond + " RequireDiamond : " + RequireDiamond);
					if (Preference.GetUserProfile().Diamond >= RequireDiamond)
					{
						ControllerLobby.instance.UpdateNickName(NickName.text);
						// The Photon property holds the whole profile as JSON, so it is parsed,
						// given the new nickname and written back as one "profile" entry.
						string json = (string)PhotonNetwork.player.CustomProperties["profile"];
						ModelGeneric.UserProfileModel profileData = JsonUtility.FromJson<ModelGeneric.UserProfileModel>(json);
						profileData.NickName = NickName.text;
						string profileJson = JsonUtility.ToJson(profileData);
						ExitGames.Client.Photon.Hashtable playerProfile = new ExitGames.Client.Photon.Hashtable { { "profile", profileJson } };
						PhotonNetwork.player.SetCustomProperties(playerProfile, null, false);
						Preference.SetUserProfile(profileData);
						if (NickNameEditedEvent != null)
						{
							NickNameEditedEvent(NickName.text);
						}
						transform.parent.GetComponent<ProfileDilogHandler>().ClosePopUp(0);
					}
					else
					{
						MessageToast.instance.ShowMessage("You don't have enough hearts to change name");
					}
				}
				else
				{
					MessageToast.instance.ShowMessage("Minimum length of nick name is 4");
				}
            }
            else
            {
                MessageToast.instance.ShowMessage("please enter nick name");
            }
            Debug.Log("Name is not Same as previous");
		}	
	}
}
