/*
 * Shows one club member's details in a popup and lets the viewer edit the remark, change the
 * member's role or delete the member. SetClubMember must run first: it stores the record in
 * _clubMemberList, fills the labels, picks which panel is shown and then re-attaches the role
 * toggle listeners. Toggle changes flow into OnClickPlayerPermission, which records selectedPerm
 * and sends it through ControllerLobby, either at once or after the grant popup is confirmed.
 * Static events tell other code about remark edits, role changes and deletions; IsAgent decides
 * whether the downline dialog may open.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class ClubMemberDetails : MonoBehaviour
{
	[SerializeField] private Text Name;
	[SerializeField] private Text Name_ID;
	[SerializeField] private Text Remark;
	[SerializeField] private Text Hands;
	[SerializeField] private Text Rack;
	[SerializeField] private Text ClaimBack;
	[SerializeField] private Text BuyIn;
	[SerializeField] private Text Winning;
	[SerializeField] private Transform MemberEdit;
	[SerializeField] private InputField Header;
	[SerializeField] private InputField Body;
	[SerializeField] private Transform AdminFunctionality;
	[SerializeField] private Transform DeleteMemeberPopUp;
	[SerializeField] private Transform GrantAuthorityButton;

	[SerializeField] private Sprite OnSprite;
	[SerializeField] private Sprite OffSprite;
	[SerializeField] private Toggle ManagerButton;
	[SerializeField] private Toggle AgentButton;

	
	private ModelGeneric.ClubMemberList _clubMemberList;
	[SerializeField] private Transform GrantAuthPopUp;

	[Header("Agent Option Properties")]
	[SerializeField] private Transform panelAgentMember;
	[SerializeField] private Text txtAgentName;
	[SerializeField] private Button BtnAgentDownline;
	[SerializeField] private GameObject goAgentDownlineDialog;
	[SerializeField] private Button BtnAgentData;
	[SerializeField] private GameObject goAgentDataDialog;
	[SerializeField] private  Image ImgClubImage;

	/// <summary>
	/// Set by SetClubMember and the permission handlers; ShowAgentMemberDialog does nothing while
	/// it is false.
	/// </summary>
	private bool IsAgent=false;
	

	/// <summary>
	/// Button listeners are added here and removed in OnDisable, so each enable leaves exactly one
	/// handler per button.
	/// </summary>
	private void OnEnable()
	{
		Debug.Log("Club Member Details");
		BtnAgentDownline.onClick.AddListener(delegate ()
		{
			ShowAgentMemberDialog();
		});

		BtnAgentData.onClick.AddListener(delegate ()
		{
			ShowAgentData();
		});
	}

	/// <summary>
	/// MemberType value that GrantAuthorityConfirm sends to the server; set just before each
	/// confirm or before the grant popup opens.
	/// </summary>
	int selectedPerm;

	private void OnDisable()
	{
		ManagerButton.onValueChanged.RemoveAllListeners();
		AgentButton.onValueChanged.RemoveAllListeners();
		GrantAuthorityButton.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();

		BtnAgentDownline.onClick.RemoveAllListeners();
		BtnAgentData.onClick.RemoveAllListeners();
	}

	private void ShowAgentData()
	{
		goAgentDataDialog.SetActive(true);
		goAgentDataDialog.GetComponent<AgentDataHandler>().InitDialog(_clubMemberList.ClubID, _clubMemberList.UserID.ToString());
	}

	public void ShowAgentMemberDialog()
    {
		if (IsAgent)
		{
			goAgentDownlineDialog.SetActive(true);
			goAgentDownlineDialog.GetComponent<AgentDownlineHandler>().InitDialog(_clubMemberList.ClubID,_clubMemberList.UserID.ToString(), _clubMemberList.PlayerName);
		}
    }


	/// <summary>
	/// Toggle listeners are removed before any isOn is set, because Unity's Toggle fires
	/// onValueChanged when isOn changes and the handlers would send permission changes to the
	/// server while the UI is only being filled in.
	/// </summary>
	public void SetClubMember(ModelGeneric.ClubMemberList clubMemberList)
	{
		Debug.Log("SetClubMember : " + clubMemberList.membertype);
		StartCoroutine(Utility.GetImageFromURL(clubMemberList.PlayerPicURL, ImgClubImage));

		GrantAuthorityButton.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		ManagerButton.onValueChanged.RemoveAllListeners();
		AgentButton.onValueChanged.RemoveAllListeners();

		_clubMemberList = clubMemberList;
		// The Name label shows Remark, which UpdateMemberRemark takes from the edit popup's Header
		// field.
		Name.text =$"{clubMemberList.Remark}";
		Name_ID.text = $"Name : {clubMemberList.PlayerName} ID : {clubMemberList.NewUserId}";
		Remark.text = clubMemberList.remarkDef;
		Hands.text = clubMemberList.Hands.ToString();
		Rack.text = clubMemberList.Rack.ToString();
		ClaimBack.text = clubMemberList.claimback.ToString();
		BuyIn.text = clubMemberList.buyIn.ToString();
		Winning.text = clubMemberList.Winning.ToString();
		BtnAgentData.gameObject.SetActive(false);
		IsAgent = false;

		// Viewing your own record hides all admin controls; a downline member shows only the agent
		// panel; anyone else gets the role controls.
		if (Preference.GetUserProfile().UserId == clubMemberList.UserID)
		{
			AdminFunctionality.gameObject.SetActive(false);
			panelAgentMember.gameObject.SetActive(false);
		}
		else if (clubMemberList.IsDownlineMember)
		{

			txtAgentName.text = clubMemberList.AgentName;
			AdminFunctionality.gameObject.SetActive(false);
			panelAgentMember.gameObject.SetActive(true);

        }
        else
				{
					panelAgentMember.gameObject.SetActive(false);
					AdminFunctionality.gameObject.SetActive(true);
					GrantAuthorityButton.GetComponent<Image>().sprite = OffSprite;
					GrantAuthorityButton.GetComponent<Toggle>().isOn = false;
					AgentButton.GetComponent<Toggle>().interactable = false;
					ManagerButton.GetComponent<Toggle>().interactable = false;
					// A membertype outside these four cases keeps the defaults set just above:
					// grant off and both role toggles non-interactable, while their isOn values
					// stay as the previous member left them.
					switch (clubMemberList.membertype)
					{
						case (int)MemberType.OWNER:
							AgentButton.GetComponent<Toggle>().isOn = false;
							ManagerButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Image>().sprite = OnSprite;

							AgentButton.GetComponent<Toggle>().interactable = false;
							ManagerButton.GetComponent<Toggle>().interactable = false;
							break;
						case (int)MemberType.MANAGER:
							AgentButton.GetComponent<Toggle>().isOn = false;
							ManagerButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Image>().sprite = OnSprite;
							AgentButton.GetComponent<Toggle>().interactable = true;
							ManagerButton.GetComponent<Toggle>().interactable = true;
							break;
						case (int)MemberType.CAPTAIN:
							IsAgent=true;
							ManagerButton.GetComponent<Toggle>().isOn = false;
							AgentButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Toggle>().isOn = true;
							GrantAuthorityButton.GetComponent<Image>().sprite = OnSprite;
							BtnAgentData.gameObject.SetActive(true);

							AgentButton.GetComponent<Toggle>().interactable = true;
							ManagerButton.GetComponent<Toggle>().interactable = true;
							break;
						case (int)MemberType.MEMBER:
							ManagerButton.GetComponent<Toggle>().isOn = false;
							AgentButton.GetComponent<Toggle>().isOn = false;
							GrantAuthorityButton.GetComponent<Toggle>().isOn = false;
							GrantAuthorityButton.GetComponent<Image>().sprite = OffSprite;
							BtnAgentData.gameObject.SetActive(false);

							AgentButton.GetComponent<Toggle>().interactable = false;
							ManagerButton.GetComponent<Toggle>().interactable = false;

							break;

					}
				}
				// Listeners go back on only after every isOn above has been set, so the next
				// change must come from the user.
				GrantAuthorityButton.GetComponent<Toggle>().onValueChanged.AddListener(a => OnClickGrantAuthorityButton());
				ManagerButton.onValueChanged.AddListener(a => OnClickPlayerPermission((int)MemberType.MANAGER));
				AgentButton.onValueChanged.AddListener(a => OnClickPlayerPermission((int)MemberType.CAPTAIN));
	}

	/// <summary>
	/// Turning grant on selects Agent; because AgentButton's listener is attached, that change runs
	/// the CAPTAIN path of OnClickPlayerPermission, which commits the change at once. Turning it
	/// off runs the MEMBER path.
	/// </summary>
	public void OnClickGrantAuthorityButton()
	{
		Debug.Log("OnClickGrantAuthorityButton : " + GrantAuthorityButton.GetComponent<Toggle>().isOn);
		if (GrantAuthorityButton.GetComponent<Toggle>().isOn)
		{
			GrantAuthorityButton.GetComponent<Image>().sprite = OnSprite;
			ManagerButton.GetComponent<Toggle>().isOn = false;
			AgentButton.GetComponent<Toggle>().isOn = true;
			AgentButton.GetComponent<Toggle>().interactable = true;
			ManagerButton.GetComponent<Toggle>().interactable = true;
			IsAgent =true;
		}
		else
		{
			GrantAuthorityButton.GetComponent<Image>().sprite = OffSprite;
			OnClickPlayerPermission((int)MemberType.MEMBER);
			IsAgent = false;
			BtnAgentData.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Prefills the edit popup with PlayerName and remarkDef; on save, the header becomes Remark.
	/// </summary>
	public void EditMemberRemark()
	{
		MemberEdit.gameObject.SetActive(true);
		Header.text = _clubMemberList.PlayerName;
		Body.text = _clubMemberList.remarkDef;
	}

	public delegate void UpdateMemberDelegate(ModelGeneric.ClubMemberList cml);
	public static event UpdateMemberDelegate UpdateMemberEvent;

	/// <summary>
	/// The server call is made first, then the local record is updated and redrawn through
	/// SetClubMember, which also reloads the picture and resets the toggles, before listeners are
	/// notified.
	/// </summary>
	public void UpdateMemberRemark()
	{
		ControllerLobby.instance.EditMemberRemarkInClub(_clubMemberList.ClubID, _clubMemberList.UserID.ToString(), Header.text, Body.text);
		_clubMemberList.Remark = Header.text;
		_clubMemberList.remarkDef = Body.text;
		SetClubMember(_clubMemberList);

		if (UpdateMemberEvent != null)
		{
			UpdateMemberEvent.Invoke(_clubMemberList);
		}

		CloseMemberEditPopUp();

	}


	public void CloseMemberEditPopUp()
	{
		MemberEdit.gameObject.SetActive(false);
	}

	public void CloseMemberDetailsPopUp()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Called from the popup's confirm button and directly from the CAPTAIN and MEMBER paths; the
	/// popup is hidden only if it is open.
	/// </summary>
	public void GrantAuthorityConfirm()
	{
		ControllerLobby.instance.ChangePermInClub(_clubMemberList.ClubID, _clubMemberList.UserID.ToString(),selectedPerm.ToString());

		if (GrantAuthPopUp.gameObject.activeSelf)
		{
			GrantAuthPopUp.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Receives the member's UserID and the MemberType value that was chosen.
	/// </summary>
	public delegate void ClubMemberChangeAuthddelegate(int mmberid, int playerType);
	public static event ClubMemberChangeAuthddelegate ClubMemberChangeAuthEvent;

	/// <summary>
	/// Choosing MANAGER waits for confirmation in GrantAuthPopUp, while CAPTAIN and MEMBER are sent
	/// at once. Turning a role toggle off does nothing here, so the cross-clearing of the other
	/// toggle does not loop: e.g. choosing Manager sets AgentButton off, and the call that change
	/// triggers finds Agent off and returns.
	/// </summary>
	public void OnClickPlayerPermission(int playerstatus)
	{
		Debug.Log("OnClickPlayerPermission : " + playerstatus);
		switch (playerstatus)
		{
			case (int)MemberType.MANAGER:
				if (ManagerButton.isOn == true)
				{
					BtnAgentData.gameObject.SetActive(false);
					IsAgent = false;
					selectedPerm = playerstatus;
					GrantAuthPopUp.gameObject.SetActive(true);
					Debug.Log("_clubMemberList.clubid : "+ _clubMemberList.ClubID);
					AgentButton.isOn = false;
					if (ClubMemberChangeAuthEvent != null)
					{
						ClubMemberChangeAuthEvent.Invoke(_clubMemberList.UserID, playerstatus);
					}
				}
				break;
			case (int)MemberType.CAPTAIN:
				Debug.Log("AgentButton.isOnAgentButton.isOn : " + AgentButton.isOn);
				if (AgentButton.isOn == true)
				{
					BtnAgentData.gameObject.SetActive(true);
					IsAgent = true;
					selectedPerm = playerstatus;
					ManagerButton.isOn = false;
					GrantAuthorityConfirm();
					if (ClubMemberChangeAuthEvent != null)
					{
						ClubMemberChangeAuthEvent.Invoke(_clubMemberList.UserID, playerstatus);
					}
				}
				break;

			// Clearing both toggles fires their listeners, but each of those calls finds its
			// toggle off and takes no action.
			case (int)MemberType.MEMBER://deny
				BtnAgentData.gameObject.SetActive(false);
				selectedPerm = playerstatus;
				AgentButton.interactable = false;
				ManagerButton.interactable = false;
				AgentButton.isOn = false;
				ManagerButton.isOn = false;
				GrantAuthorityConfirm();
				if (ClubMemberChangeAuthEvent != null)
				{
					ClubMemberChangeAuthEvent.Invoke(_clubMemberList.UserID, playerstatus);
				}
				break;
		}




	}

	public void OnClickDeleteMember()
	{
		DeleteMemeberPopUp.gameObject.SetActive(true);
	}

	/// <summary>
	/// Receives the deleted member's UserID.
	/// </summary>
	public delegate void ClubMemberDeleteddelegate(int mmberid);
	public static event ClubMemberDeleteddelegate ClubMemberDeletedevent;

	/// <summary>
	/// The popup is hidden before the event fires; the stored record remains, so its UserID is
	/// still available for the event.
	/// </summary>
	public void OnClickConfirmDelete()
	{
		
		ControllerLobby.instance.DeleteMemberFromClub(_clubMemberList.ClubID, _clubMemberList.UserID.ToString());
		DeleteMemeberPopUp.gameObject.SetActive(false);
		transform.gameObject.SetActive(false);
		if (ClubMemberDeletedevent != null)
		{
			ClubMemberDeletedevent.Invoke(_clubMemberList.UserID);
		}

	}

	public void OnClickCloseTipsPopUp()
	{
		DeleteMemeberPopUp.gameObject.SetActive(false);
	}

	/// <summary>
	/// Setting Agent on fires AgentButton's listener if it was off, as it is after the Manager path
	/// cleared it. That runs the CAPTAIN path, which sends the Agent role to the server, so closing
	/// the Manager prompt falls back to Agent.
	/// </summary>
	public void GrantAuthPopUpClose()
	{
		AgentButton.GetComponent<Toggle>().isOn = true;
		GrantAuthPopUp.gameObject.SetActive(false);
	}

}
